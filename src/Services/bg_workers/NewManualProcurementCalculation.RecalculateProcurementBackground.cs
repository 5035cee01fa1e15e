/*
 * Values purchase prices against sale prices. All sale prices are loaded once, then purchase-price
 * rows are read in pages of 10000 and each row is processed in parallel. Every sale price with the
 * same model, storage and condition produces one Ankaufbewertung with costs, profit, margin and a
 * purchase flag. The results are collected in a thread-safe bag and then appended to
 * _ankaufBewertungen. RecalculateProcurementBackgroundOld pages the same way but hands each page
 * to a bulk procurement method from ProcurementMethodFactory.
 */
using ClosedXML.Excel;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.Calculation.BusinessLogicCalculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.db_stuff;
using EigenbelegToolAlpha.Objects.Calculation;
using EigenbelegToolAlpha.Services.db_stuff;
using EigenbelegToolAlpha.Views.Custom;
using Google.Apis.Sheets.v4.Data;
using Ixritor_Software.Objects.MercuryTraceLog;
using MySql.Data.MySqlClient;
using Syncfusion.WinForms.DataGrid.Events;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class NewManualProcurementCalculation
    {
        public void RecalculateProcurementBackground(string connectionString)

        {

            DbConnectionPool dbPool = DbConnectionPool.Instance;

            DbProductsBatchDao dbProductsBatchDao = new DbProductsBatchDao(dbPool);
            DbVerkaufsPreisDao dbVerkaufsPreisDao = new DbVerkaufsPreisDao(dbPool);

            var verkaufspreise = dbVerkaufsPreisDao.LadeVerkaufspreise();

            // A ConcurrentBag is used because the Parallel.ForEach body adds from several threads
            // at once, so the order of the records is not fixed.
            var gewinnDatensaetze = new ConcurrentBag<Ankaufbewertung>();

            const int batchSize = 10000;
            int offset = 0;
            // The count is read once before paging. For example, 25000 rows give offsets 0, 10000
            // and 20000, which is three pages.
            int totalCount = dbProductsBatchDao.EinkaufspreiseTotalCount();

            while (offset < totalCount)
            {
                var einkaufspreisBatch = dbProductsBatchDao.LadeEinkaufspreiseBatch(batchSize, offset);

                // Stops early if the table returns fewer rows than the count promised; otherwise
                // the loop would keep asking for empty pages until the offset passed the count.
                if (einkaufspreisBatch.Count == 0)
                {
                    break;
                }

                Parallel.ForEach(einkaufspreisBatch, einkaufspreis =>
                {
                    // The purchase grade is mapped to a sale condition through
                    // GradeCodeTranslation.sale. Each purchase row is then compared against the
                    // whole sale-price list. No match yields no record, and several matches yield
                    // one record each.
                    var matches = verkaufspreise.Where(v =>
                        v.Model == einkaufspreis.Model && v.Storage == einkaufspreis.Storage && v.Zustand == GradeCodeTranslation.sale[einkaufspreis.GradeCode]);


                    foreach (var verkaufspreis in matches)
                    {
                        CostStructure costStructure = new CostStructure();

                        double revenue = verkaufspreis.Preis;
                        double buyPrice = einkaufspreis.BuyboxPrice;

                        var Marktplatz = "BackMarket";
                        var model = einkaufspreis.Model;
                        var steuer = "Differenzbesteuerung";
                        var gradeCode = einkaufspreis.GradeCode;
                        // Costs are always calculated with marketplace "BackMarket" and tax mode
                        // "Differenzbesteuerung", whatever the row holds.
                        double costs = costStructure.GetAllCosts(Marktplatz, model, revenue, buyPrice, steuer, gradeCode);

                        double profit = BusinessLogicCalculation.GetProfit(buyPrice, revenue, costs);

                        double marge = BusinessLogicCalculation.GetMargin(profit, revenue);

                        // Prüfung, ob es sich um einen Ankauf handelt (C, D, E, F oder ausreichende Marge)
                        bool isPurchase = IsPurchase(einkaufspreis.GradeCode, marge);

                        // v is never changed, so every record gets MinimumSalesVolume 0.
                        double v = 0;


                        // Neuen Datensatz erstellen
                        var neuerDatensatz = new Ankaufbewertung
                        {
                            DateCreated = DateTime.Now,
                            Model = einkaufspreis.Model,
                            Storage = einkaufspreis.Storage,
                            GradeLevel = einkaufspreis.GradeCode,
                            Einkaufspreis = einkaufspreis.BuyboxPrice,
                            Verkaufspreis = verkaufspreis.Preis,
                            Profit = profit,
                            Marge = marge,
                            Costs = costs,
                            MinimumSalesVolume = v,
                            IsPurchase = isPurchase,
                            Actions = new List<AnkaufbewertungActionItem>(),
                            ListingId = einkaufspreis.ListingId,
                        };

                        gewinnDatensaetze.Add(neuerDatensatz);
                    }

                });

                // Offset für den nächsten Batch aktualisieren
                offset += batchSize;
            }

            // Keeps the valuations for WriteToExcel.
            _ankaufBewertungen.AddRange(gewinnDatensaetze);
        }
        public void RecalculateProcurementBackgroundOld(string connectionString)

        {

            DbConnectionPool dbPool = DbConnectionPool.Instance;

            DbProductsBatchDao dbProductsBatchDao = new DbProductsBatchDao(dbPool);
            DbVerkaufsPreisDao dbVerkaufsPreisDao = new DbVerkaufsPreisDao(dbPool);


            var verkaufspreise = dbVerkaufsPreisDao.LadeVerkaufspreise();

            int batchSize = 10000;
            int offset = 0;
            int totalCount = dbProductsBatchDao.EinkaufspreiseTotalCount();

            while (offset < totalCount)
            {
                // A factory and a "BackMarket"/"Bulk" method are fetched again on every page. Each
                // call processes the page at the current offset, and nothing is collected here.
                var procurementMethodFactory = ProcurementMethodFactory.GetProcurementMethodFactory(connectionString);

                var method = procurementMethodFactory.GetProcurementMethod("BackMarket", "Bulk");

                method.CalculateItemsProfitProcurementBulkMerge(connectionString, verkaufspreise, batchSize, offset);

                offset += batchSize;
        }

    }
        // Hilfsmethode zur Prüfung, ob es sich um einen Ankauf handelt
        private static bool IsPurchase(GradeCodeEnum? gradeCode, double marge)
        {
            // Grades C to F count as a purchase whatever the margin. For other grades, or a null
            // grade, only the margin decides: 25 gives false and 30 gives true.
            return gradeCode == GradeCodeEnum.C ||
                   gradeCode == GradeCodeEnum.D ||
                   gradeCode == GradeCodeEnum.E ||
                   gradeCode == GradeCodeEnum.F ||
                   marge >= 30;
        }

    }
}
