/*
 * Holds the fixed list of counter-offer reasons and runs the checks that decide whether an
 * incoming buy-back device differs from what was offered. Each check in CounterOfferChecker
 * compares the listed values in DataCollection.WorkflowData against an IMEI lookup, the measured
 * optical condition or a test result. On a deviation it copies the matching catalog entry, fills
 * its Details and appends it to the static DetectedCounterOffers list. The static flags
 * isCounterOfferRequired and counterOfferIdentifier are shared by all checker instances and
 * describe only the most recent check. Constructing a new CounterOfferChecker replaces the static
 * list, so entries from earlier checks are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.APIs;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Consts.ProductDetails.Models;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    /// <summary>
    /// One counter-offer reason: a fixed identifier, German texts for the reason and for the kind
    /// of evidence required, and a Details text that is set only when a deviation is detected.
    /// </summary>
    public class CounterOfferCatalogItem
    {
        public string Identifier { get; set; }
        public string Reason { get; set; }
        public string MethodImage { get; set; }
        public byte[] ExampleImage { get; set; }

        /// <summary>
        /// Left null in the catalog; each check writes what was listed and what was found here, for
        /// example "Angegeben: 256; Tatsächlich: 128".
        /// </summary>
        public string Details { get; set; }
    }

    /// <summary>
    /// Identifier constants plus a freshly built list of the five reasons. Every construction
    /// yields new item objects, so writing Details on one item does not touch another catalog
    /// instance.
    /// </summary>
    public class CounterOfferCatalog
    {
        /// <summary>
        /// Identifiers shared by the catalog entries and the checks; each check finds its entry by
        /// comparing against one of these values.
        /// </summary>
        public static string Storage = "storage";
        public static string Model = "model";
        public static string OpticalDisplay = "optical-display";
        public static string OpticalCase = "optical-case";
        public static string Technical = "technical";


        /// <summary>
        /// Five entries, one per identifier above, so the First lookups in CounterOfferChecker
        /// always find a match for these constants.
        /// </summary>
        public List<CounterOfferCatalogItem> Catalog;

        public CounterOfferCatalog()
        {
            this.Catalog = new List<CounterOfferCatalogItem>
            {
                new CounterOfferCatalogItem
                {
                    Identifier = Storage,
                    Reason = "Speicher weicht ab",
                    MethodImage = "Screenshot von M360"
                },
                new CounterOfferCatalogItem
                {
                    Identifier = Model,
                    Reason = "Modell weicht ab",
                    MethodImage = "Screenshot von M360"
                },
                new CounterOfferCatalogItem
                {
                    Identifier = OpticalDisplay,
                    Reason = "Optischer Zustand des Displays weicht ab.",
                    MethodImage = "Bilder vom optischen Zustand vom Gerät"
                },
                new CounterOfferCatalogItem
                {
                    Identifier = OpticalCase,
                    Reason = "Optischer Zustand des Gehäuses weicht ab.",
                    MethodImage = "Bilder vom optischen Zustand vom Gerät"
                },
                new CounterOfferCatalogItem
                {
                    Identifier = Technical,
                    Reason = "Technischer Defekt",
                    MethodImage = "Roter Test"
                }
            };
        }
    }

    /// <summary>
    /// Runs the individual deviation checks; results go into static members rather than into
    /// instance state.
    /// </summary>
    public class CounterOfferChecker
    {
        /// <summary>
        /// Accumulates one copied catalog item per detection, in the order the checks ran; the
        /// optical check can add two items.
        /// </summary>
        public static List<CounterOfferCatalogItem> DetectedCounterOffers;

        private iFreeiCloudAPIHandler iFreeiCloudAPIHandler;

        /// <summary>
        /// Reset to false at the start of the storage, model and optical checks but not by the
        /// technical check, which only ever sets it to true.
        /// </summary>
        public static bool isCounterOfferRequired;
        /// <summary>
        /// Holds the identifier of the last detected deviation; no check clears it.
        /// </summary>
        public static string counterOfferIdentifier;

        /// <summary>
        /// Replaces the shared list, discarding entries from any earlier instance, and creates the
        /// API client used for the IMEI lookups.
        /// </summary>
        public CounterOfferChecker()
        {
            DetectedCounterOffers = new List<CounterOfferCatalogItem>();
            iFreeiCloudAPIHandler = new iFreeiCloudAPIHandler();
        }

        /// <summary>
        /// Compares the storage from the IMEI lookup with the listed storage and records the
        /// looked-up value in DataCollection.StorageIMEICheck. Only a smaller actual size counts as
        /// a deviation; a larger one passes.
        /// </summary>
        public void CheckDeviationStorage()
        {
            isCounterOfferRequired = false;
            var productAttributes = GetProductAttributesWithRetry();

            // A Storage of 0 is treated as a failed lookup. The user is asked to check manually,
            // the listed value (0 if it is not a plain integer) becomes the checked one, and no
            // counter offer is raised.
            if (productAttributes == null || productAttributes.Storage == 0)
            {
                MessageBox.Show(
                    "Die automatische Abfrage des Speichers anhand der IMEI schlug erneut fehl.\r\n" +
                    "Bitte prüfe manuell, ob der angegebene Speicher " + DataCollection.WorkflowData.Storage + " stimmt."
                );
                DataCollection.StorageIMEICheck = int.TryParse(DataCollection.WorkflowData.Storage, out int listedStorage) ? listedStorage : 0;
                return;
            }

            // A listing storage that is not a plain integer becomes 0, which a positive looked-up
            // size never falls below, so no deviation is reported.
            var storageOffer = int.TryParse(DataCollection.WorkflowData.Storage, out int offeredStorage) ? offeredStorage : 0;
            DataCollection.StorageIMEICheck = productAttributes.Storage;

            // Example: listed "256" with 128 looked up is flagged with Details "Angegeben: 256;
            // Tatsächlich: 128"; listed "128" with 256 looked up is not flagged.
            if (productAttributes.Storage < storageOffer)
            {
                isCounterOfferRequired = true;
                counterOfferIdentifier = CounterOfferCatalog.Storage;
                var item = new CounterOfferCatalog().Catalog.First(
                    (c) => c.Identifier == CounterOfferCatalog.Storage
                );
                item.Details =
                    String.Format("Angegeben: {0}; Tatsächlich: {1}", storageOffer, productAttributes.Storage);
                DetectedCounterOffers.Add(item);
            }
        }

        /// <summary>
        /// Decides whether the listed model matches the IMEI lookup and returns true on a match.
        /// False means either a mismatch (the flag is true and an item was added) or a failed
        /// lookup (the flag stays false and nothing is added).
        /// </summary>
        public bool CheckDeviationModel()
        {
            isCounterOfferRequired = false;
            var productAttributes = GetProductAttributesWithRetry();

            if (productAttributes == null || productAttributes.Model == null)
            {
                MessageBox.Show(
                    "Die automatische Abfrage des Modells anhand der IMEI schlug erneut fehl.\r\n" +
                    "Bitte prüfe manuell, ob das angegebene Modell " + DataCollection.WorkflowData.Model + " stimmt."
                );
                // On a failed lookup the listed model is kept as the checked model.
                DataCollection.ModelIMEICheck = DataCollection.WorkflowData.Model;
                return false;
            }

            string userModel = DataCollection.WorkflowData.Model;
            string iCloudModel = productAttributes.Model;

            // First of three tests that accept the model, tried in order; the first test to pass
            // ends the method.
            if (string.Equals(userModel, iCloudModel, StringComparison.OrdinalIgnoreCase))
            {
                DataCollection.ModelIMEICheck = iCloudModel;
                return true;
            }

            // Mapping versuchen (bestehende Logik)
            if (ModelNameMapper.iFreeiCloudToInternalName.TryGetValue(iCloudModel, out var mappedInternalName) &&
                userModel.IndexOf(mappedInternalName, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Second test: the looked-up name maps to an internal name that appears anywhere
                // in the listed model, ignoring case. The internal name then becomes the checked
                // model.
                DataCollection.ModelIMEICheck = mappedInternalName;
                return true;
            }

            // Third test: any mapping key contained in the looked-up name accepts the device with
            // that key's internal name, without comparing it to the listed model. The first
            // matching key in enumeration order wins.
            foreach (var kvp in ModelNameMapper.iFreeiCloudToInternalName)
            {
                if (iCloudModel.IndexOf(kvp.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    DataCollection.ModelIMEICheck = kvp.Value;
                    return true;
                }
            }

            // Didn't match: Counter offer
            isCounterOfferRequired = true;
            counterOfferIdentifier = CounterOfferCatalog.Model;
            var item = new CounterOfferCatalog().Catalog.First((c) => c.Identifier == CounterOfferCatalog.Model);
            item.Details = "Angegeben: " + userModel + "; Tatsächlich: " + iCloudModel;
            DetectedCounterOffers.Add(item);

            // On a mismatch the looked-up model, not the listed one, is recorded as the checked
            // model.
            DataCollection.ModelIMEICheck = iCloudModel;
            return false;
        }

        /// <summary>
        /// Queries the lookup service once. If the result is null or holds neither storage nor
        /// model, it waits 500 ms, blocking the calling thread, and queries exactly once more. The
        /// second result is returned whatever it holds, so callers still test for null.
        /// </summary>
        private ProductAttributes GetProductAttributesWithRetry()
        {
            var productAttributes = iFreeiCloudAPIHandler.GetProductAttributes(ArrivalOfGoodsWorkflow._imeiInput);
            if (productAttributes == null || (productAttributes.Storage == 0 && productAttributes.Model == null))
            {
                System.Threading.Tasks.Task.Delay(500).Wait();
                productAttributes = iFreeiCloudAPIHandler.GetProductAttributes(ArrivalOfGoodsWorkflow._imeiInput);
            }

            return productAttributes;
        }


        /// <summary>
        /// Runs only when IsConditionDeviation reports that the measured optical condition differs
        /// from the listed grade; the user then names where the wear is.
        /// </summary>
        public void CheckOpticalDeviation()
        {
            isCounterOfferRequired = false;
            if (BuyBackGradeDefinition.IsConditionDeviation(ArrivalOfGoodsWorkflow.opticalCondition,
                    DataCollection.WorkflowData.Grade))
            {
                string defects = "";
                using (OpticalDefectSelectorForm dlg = new OpticalDefectSelectorForm())
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // One item per selected defect; a cancelled or empty selection adds none.
                        foreach (string str in dlg.SelectedDefects)
                        {
                            // Any entry other than "Gehäuse" is treated as display wear. When both
                            // entries are chosen, two items are added and counterOfferIdentifier
                            // keeps the one handled last.
                            if (str == "Gehäuse")
                            {
                                counterOfferIdentifier = CounterOfferCatalog.OpticalCase;
                            }
                            else
                            {
                                counterOfferIdentifier = CounterOfferCatalog.OpticalDisplay;
                            }

                            defects = str;

                            isCounterOfferRequired = true;
                            // Details read as the measured condition, "statt", the listed grade,
                            // and the single defect in parentheses.
                            var item = new CounterOfferCatalog().Catalog.First((c) => c.Identifier == counterOfferIdentifier);
                            item.Details = String.Format("Optischer Zustand {0} statt {1} ({2})",
                                ArrivalOfGoodsWorkflow.opticalCondition, DataCollection.WorkflowData.Grade, defects);
                            DetectedCounterOffers.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the decision to BuyBackGradeDefinition.IsCounterOfferRequired for the last
        /// selected test item and the actual grade. On true it adds the technical item with that
        /// item text as Details. On false it returns without resetting isCounterOfferRequired, so a
        /// true from an earlier check survives.
        /// </summary>
        public bool CheckTechnicalDeviation(string lastSelectedItem, BuyBackGradeDefinition.Grade actualGrade)
        {
            if (BuyBackGradeDefinition.IsCounterOfferRequired(lastSelectedItem, actualGrade))
            {
                isCounterOfferRequired = true;
                counterOfferIdentifier = CounterOfferCatalog.Technical;
                var item = new CounterOfferCatalog().Catalog.First((c) => c.Identifier == CounterOfferCatalog.Technical);
                item.Details = lastSelectedItem;
                DetectedCounterOffers.Add(item);

                return true;
            }

            return false;
        }
    }
}
