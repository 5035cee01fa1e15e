using EigenbelegToolAlpha.APIs;
using EigenbelegToolAlpha.ConstsAndEnums;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    // Klasse zum checken, ob es Abweichungen gegenüber der letztendlichen Ware gibt (--> Gegenangebot)
    public class CounterOfferChecker
    {
        // die Gründe und ggf. auch Bilder, warum ein Gegenangebot erstellt werden soll
        public static List<string> _counterOfferReasons;
        /// <summary>
        /// Each checker instance owns its own handler, while the reason list and flags below are
        /// static and shared by all instances.
        /// </summary>
        private iFreeiCloudAPIHandler iFreeiCloudAPIHandler;
        public static bool isCounterOfferRequired;

        public static string counterOfferIdentifier;

        public CounterOfferChecker()
        {
            // Constructing a checker clears the shared reason list, so reasons collected by an
            // earlier instance are lost.
            CounterOfferChecker._counterOfferReasons = new List<string>();
            iFreeiCloudAPIHandler = new iFreeiCloudAPIHandler();
        }

        // Methode zum checken, ob es eine Speicherplatzabweichung gibt
        public void CheckDeviationStorage()
        {
            // The flag is reset at the start of every check, so after several checks it only
            // reflects the last one run.
            isCounterOfferRequired = false;
            var originProductAttributes = iFreeiCloudAPIHandler.GetProductAttributes(NewArrivalOfGoods._imeiInput);
            // A storage of 0 is taken as a failed lookup; the user is asked to check manually and
            // no counter-offer is raised.
            if (originProductAttributes.Storage == 0)
            {
                System.Windows.Forms.MessageBox.Show("Die automatische Abfrage des Speichers anhand der IMEI schlug fehl.\r\n" +
                      "Bitte prüfe  manuell, ob der angegebene Speicher " + DataCollection.workflowData.Storage + " stimmt.");
                return;
            }
            // Throws if the listing storage is not numeric, since Convert.ToInt32 does not fall
            // back to a default.
            var compareValueStorage = Convert.ToInt32(DataCollection.workflowData.Storage);
            // Kept as reference value for comparing against the user's entry later.
            DataCollection.storageIMEICheck = originProductAttributes.Storage; // erstellen von Prüfwerten für Speicher und Modell zum vergleichen gegen User-eingabe
            // Only less storage than listed triggers a counter-offer; e.g. 64 found against 128
            // listed does, 256 against 128 does not.
            if (originProductAttributes.Storage < compareValueStorage)
            {
                isCounterOfferRequired = true;
                counterOfferIdentifier = CounterOfferCatalog.storage;
                _counterOfferReasons.Add($"Angegeben: {compareValueStorage}; Tatsächlich: {originProductAttributes.Storage}");
            }
        }

        // Methode zum checken, ob es eine Model-Abweichung gibt
        public void CheckDeviationModel()
        {
            isCounterOfferRequired = false;
            var originProductAttributes = iFreeiCloudAPIHandler.GetProductAttributes(NewArrivalOfGoods._imeiInput);
            // A null model means the lookup failed; the user checks manually and no counter-offer
            // is raised.
            if (originProductAttributes.Model == null)
            {
                System.Windows.Forms.MessageBox.Show("Die automatische Abfrage des Modells anhand der IMEI schlug fehl.\r\n" +
                      "Bitte prüfe  manuell, ob das angegebene Modell " + DataCollection.workflowData.Model + " stimmt.");
                return;
            }
            DataCollection.modelIMEICheck = originProductAttributes.Model;
            // Exact, case-sensitive string comparison, so any spelling difference from the listing
            // counts as a deviation.
            if (DataCollection.workflowData.Model != originProductAttributes.Model)
            {
                isCounterOfferRequired = true;
                counterOfferIdentifier = CounterOfferCatalog.model;
                _counterOfferReasons.Add($"Angegeben: {DataCollection.workflowData.Model}; Tatsächlich: {originProductAttributes.Model}");
            }
        }

        // Methode zum checken, ob es eine Abweichung beim Grading gibt. Liegt nur eine gewisse Anzahl über dem angegebenem Grade, ergibt sich ein Gegenangebot
        // Bsp: Angegebener Grade "G2-G4". Stellt sich heraus die Ware ist eigentlich "G5", dann muss man ein Gegenangebot erstellen, da es das Limit von "1" (also 1 Grade über Max der Range)
        // überschritten wird. Ist der optische Grade aber "G4", wird kein Gegenangebot ausgelöst, da die Range von "G2-G4" das Limit (1 Grade über Max der Range) nicht überschreitet
        public void CheckOpticalDeviation()
        {
            isCounterOfferRequired = false;
            if(BuyBackGradeDefinition.IsConditionDeviation(NewArrivalOfGoods.opticalCondition, DataCollection.workflowData.Grade))
            {
                isCounterOfferRequired = true;
                counterOfferIdentifier = CounterOfferCatalog.optical;
                _counterOfferReasons.Add("Optischer Zustand " + NewArrivalOfGoods.opticalCondition + " " + $"anstatt {DataCollection.workflowData.Grade}");
            }
        }

        // Methode zum checken, ob es eine Abweichung beim Grading gibt das vom User angegebene letzte grade in Enum Zusammenhang gebracht wird.
        public bool CheckTechnicalDeviation(string lastSelectedItem, BuyBackGradeDefinition.Grade actualGrade)
        {
            // Unlike the other checks this one does not reset isCounterOfferRequired first, so an
            // earlier true stays true when no deviation is found.
            if(BuyBackGradeDefinition.IsCounterOfferRequired(lastSelectedItem, actualGrade))
            {
                isCounterOfferRequired= true;
                counterOfferIdentifier= CounterOfferCatalog.technical;
                _counterOfferReasons.Add(lastSelectedItem);
                return true;
            }
            return false;
        }
    }
}
