/*
 * Computes, for each purchase price and each defined grade, the profit and margin against the
 * first sale price listed for that grade. It keeps only pairs whose margin exceeds the grade's
 * threshold and turns them into review records. A record's condition label, recommendation and
 * check fields come from the grade catalog, with fixed German labels as fallback for the label.
 * Purchase prices are processed in parallel, so results are gathered in a thread-safe bag.
 * BerechneGewinn and IsPurchase read the same threshold table, each defaulting to zero for a
 * missing grade.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EigenbelegToolAlpha.Objects.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Services.Calculation;
using EigenbelegToolAlpha.Services.bg_workers;
using EigenbelegToolAlpha.Services.COMLayer.SfDataGridService;
using EigenbelegToolAlpha.Services.COMLayer;
using EigenbelegToolAlpha.Objects.Customs;
using System.Windows.Forms;
using EigenbelegToolAlpha.Services.Helpers;

namespace EigenbelegToolAlpha.Services.bg_workers
{
	public partial class NewManualProcurementCalculation
	{
		/// <summary>
		/// Yields at most one record per purchase price and grade; empty input lists yield an empty
		/// result.
		/// </summary>
		private static List<Ankaufbewertung> BerechneGewinn(List<Einkaufspreis> einkaufspreise, List<Verkaufspreis> verkaufspreise)
		{
			// The parallel loop bodies add concurrently, which a plain List would not tolerate
			// without locking.
			var gewinnDatensaetze = new ConcurrentBag<Ankaufbewertung>();

			Parallel.ForEach(einkaufspreise, einkaufspreis =>
			{
				// Für den Einkaufpreisdatensatz haben wir alle Gewinne je definiertem Zustand auszurechnen
				foreach (BuyBackGradeDefinition.Grade zustand in Enum.GetValues(typeof(BuyBackGradeDefinition.Grade)))
				{
					// Only the first match is used later, so further sale prices for the same
					// grade are ignored.
					var verkaufspreis = verkaufspreise.Where(x => x.Zustand == zustand).ToList();
					// Sicherstellen, dass es einen Preis für den Zustand gibt und der Preis nicht Null ist
					if (verkaufspreis.Count > 0 && verkaufspreis[0].Preis != 0)
					{
						// Example: sale 200 and purchase 150 give profit 50 and margin 50 / 200 =
						// 0.25; the zero-price check above keeps this division defined.
						double gewinn = verkaufspreis[0].Preis - einkaufspreis.Preis;
						// The margin turns negative when the purchase price exceeds the sale
						// price, so such pairs fail any threshold of zero or more.
						double marge = gewinn / verkaufspreis[0].Preis;

						// Annahmeempfehlung-String anhand der Marge bestimmen.
						bool bestandteilAnAnkaufbewertungen = IsPurchase(zustand, marge);

						// Grades are matched by comparing enum names as text; null when the
						// catalog has no entry.
						var buyBackGradeDefinitions = BuyBackGradeDefinition.GetCatalog().ToList().Where(e => e.Grade.ToString() == zustand.ToString()).ElementAtOrDefault(0);
						
						// Datensatz für die Anknaufbewertungsseite aufbereiten
						if (bestandteilAnAnkaufbewertungen)
						{
							// Nur Datensätze, welche Bestandteil der Anknaufbewertung sind, werden gesammelt.
							Ankaufbewertung ankaufbewertungsDatensatz = new Ankaufbewertung();

							// Anhand des Zustandes der Ware den Grenzwert bestimmen.
							// <see cref="Services.Calculation.MarginTreshold"/>. 
							double grenzwert = 0;
							// Same zero default as IsPurchase, so the stored Grenzmarge equals the
							// threshold the margin was tested against.
							if (MarginTreshold.values.ContainsKey(zustand))
							{
								grenzwert = MarginTreshold.values[zustand];
							}
							ankaufbewertungsDatensatz.Grenzmarge = grenzwert;

							ankaufbewertungsDatensatz.ArtikelId = einkaufspreis.ArtikelId;
							ankaufbewertungsDatensatz.ProduktNr = einkaufspreis.ProduktNr;

							if (buyBackGradeDefinitions != null)
							{
								ankaufbewertungsDatensatz.Artikelzustand = buyBackGradeDefinitions.GradeTranslation;
							}
							else
							{
								// Grades without a catalog entry and without a branch here leave
								// Artikelzustand unset.
								if (zustand == BuyBackGradeDefinition.Grade.ProperEmpty)
								{
									ankaufbewertungsDatensatz.Artikelzustand = "Gut erhalten, keine Mängel";
								}
								else if (zustand == BuyBackGradeDefinition.Grade.LeaseReturn)
								{
									ankaufbewertungsDatensatz.Artikelzustand = "Leasingrückläufer";
								}
								else if (zustand == BuyBackGradeDefinition.Grade.Flawless)
								{
									ankaufbewertungsDatensatz.Artikelzustand = "Gebraucht, keine Mängel";
								}
								else if (zustand == BuyBackGradeDefinition.Grade.SmallDefects)
								{
									ankaufbewertungsDatensatz.Artikelzustand = "Gebraucht, kleine Mängel";
								}
								else if (zustand == BuyBackGradeDefinition.Grade.BigDefects)
								{
									ankaufbewertungsDatensatz.Artikelzustand = "Gebraucht, große Mängel";
								}
								else if (zustand == BuyBackGradeDefinition.Grade.Parts)
								{
									ankaufbewertungsDatensatz.Artikelzustand = "Ersatzteile, Irreparabel";
								}
							}

							ankaufbewertungsDatensatz.Marge = marge;
							ankaufbewertungsDatensatz.VerkaufspreisSum = verkaufspreis[0].Preis;
							ankaufbewertungsDatensatz.Ankaufspreis = einkaufspreis.Preis;
							// These reads dereference the catalog entry, so they run only when
							// the catalog has an entry for the grade.
							if (buyBackGradeDefinitions != null)
							{
								ankaufbewertungsDatensatz.Annahmeempfehlung = AnkaufbewertungsDatensatzNeu.Annahmeempfehlung.GetTranslation(buyBackGradeDefinitions.AnnahmeempfehlungKuerzel);
								ankaufbewertungsDatensatz.AnnahmeempfehlungKuerzel = buyBackGradeDefinitions.AnnahmeempfehlungKuerzel;

								ankaufbewertungsDatensatz.Prüf1 = buyBackGradeDefinitions.Prüf1;
								ankaufbewertungsDatensatz.Prüf2 = buyBackGradeDefinitions.Prüf2;
							}

							gewinnDatensaetze.Add(ankaufbewertungsDatensatz);
						}
					}
				}
			});

			// Record order depends on thread scheduling, not on the input order.
			return gewinnDatensaetze.ToList();
		}

		/// <summary>
		/// The comparison is strict: with threshold 0.2, a margin of exactly 0.2 returns false,
		/// while 0.25 returns true.
		/// </summary>
		private static bool IsPurchase(BuyBackGradeDefinition.Grade gradeCodeTranslation, double marge)
		{
			// Grenzwert bestimmen
			double grenzwert = 0;

			if (MarginTreshold.values.ContainsKey(gradeCodeTranslation))
			{
				grenzwert = MarginTreshold.values[gradeCodeTranslation];
			}

			// Prüfung, ob der aktuelle Gewinn den Grenzwert übersteigt.
			if (marge > grenzwert) return true;

			return false;
		}
	}
}
