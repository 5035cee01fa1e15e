/*
 * For one purchase price, evaluates every sale price with the same model, storage and matching
 * sale condition, and adds one evaluation record per match to a shared bag. Each record carries
 * the costs, profit, margin and buy decision worked out from that price pair. The bag type allows
 * several threads to add records at once.
 */
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Calculation;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using static EigenbelegToolAlpha.Calculation.ProcurementCalculator;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha
{
    public partial class ServiceCalculateProcurement
    {
        private void WriteGewinnDatensaetze(List<Verkaufspreis> verkaufspreise, Einkaufspreis einkaufspreis, ConcurrentBag<Ankaufbewertung> gewinnDatensaetze)
        {
            // The purchase grade code is translated into a sale condition before comparing. If no
            // sale price matches, nothing is added.
            foreach(var vp in verkaufspreise.Where(v => v.Model == einkaufspreis.Model && v.Storage == einkaufspreis.Storage && v.Zustand == GradeCodeTranslation.sale[einkaufspreis.GradeCode]))
            {
                CostStructure costs = new CostStructure();

                var vk = vp.Preis;
                var ek = einkaufspreis.BuyboxPrice;

                // The marketplace and tax scheme are fixed, so the costs are always computed for
                // that one setting.
                var kosten = costs.GetAllCosts("BackMarket", einkaufspreis.Model, vk, ek, "Differenzbesteuerung", einkaufspreis.GradeCode);

                var gewinn = BusinessLogicCalculation.GetProfit(ek, vk, kosten);

                var marge = BusinessLogicCalculation.GetMargin(gewinn, vk);

                // Whether to buy depends on both the grade and the margin.
                bool ankauf = IsPurchase(einkaufspreis.GradeCode, marge);

                // The minimum sales volume is stored as zero for every record.
                var mindestordermenge = 0d;

                // Each record is stamped with the local current time and starts with an empty
                // action list.
                gewinnDatensaetze.Add(new Ankaufbewertung()
                {
                    DateCreated = DateTime.Now,
                    Model = einkaufspreis.Model,
                    Storage = einkaufspreis.Storage,
                    GradeLevel = einkaufspreis.GradeCode,
                    Einkaufspreis = einkaufspreis.BuyboxPrice,
                    Verkaufspreis = vp.Preis,
                    Profit = gewinn,
                    Marge = marge,
                    Costs = kosten,
                    MinimumSalesVolume = mindestordermenge,
                    IsPurchase = ankauf,
                    Actions = new List<AnkaufbewertungActionItem>(),
                    ListingId = einkaufspreis.ListingId
                });
            }
        }
    }
}
