/*
 * Static helpers for the goods-arrival workflow. They split the Back Market listing title into
 * model and storage and fill DataCollection.workflowData with these and the translated grade. They
 * also carry out side processes through the Back Market API: suspending orders, messaging
 * customers and printing a SIM-card notice. Most helpers read DataCollection.buybackOrder, so it
 * must be set before they are called. Customer messages pass through AdaptTranslation, which
 * translates them with DeepL only for French return addresses.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.FileHandling;
using EigenbelegToolAlpha.GlobalConsts;
using EigenbelegToolAlpha.APIHandler.DeepL;
using System;
using System.Linq;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Calculation;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class LogicHelper
    {
        // Methode um zwischen Smartphone und Tablet zu unterscheiden
        // Methode eingefügt am 07.05.2024
        public static bool IsSmartphoneBySerialNo(string imei)
        {
            // Any ASCII letter makes the result false. For example, "123456" gives true, "AB12"
            // gives false, and an empty string gives true.
            Regex letterCheck = new Regex(@"[a-zA-Z]");
            if (letterCheck.IsMatch(imei))
            {
                return false; // IMEIs enthalten keine Buchstaben
            }
            return true;
        }

        // Process einfügen: IMEI konnte nicht ermittelt werden
        public static void IMEINotIdentifiable()
        {
            // The order is suspended with the reason code "customer_account_present" before the
            // customer message is sent. LockedDeviceProcess uses the same code.
            BackMarketAPIHandler.SuspendBuyBackOrder(new string[] { "customer_account_present" }, DataCollection.buybackOrder.OrderPublicId);
            BackMarketAPIHandler.SendMessageToBuyBackCustomer(AdaptTranslation(BuyBackCommunication.imeiNotIdentifiableMessage), new string[0], DataCollection.buybackOrder.OrderPublicId);
        }

        // Process einfügen: SIM Karte wurde mit der Ware empfangen
        public static void SimCardProcess()
        {
            BackMarketAPIHandler.SendMessageToBuyBackCustomer(AdaptTranslation(BuyBackCommunication.receivedSimCardMessage), new string[0], DataCollection.buybackOrder.OrderPublicId);
            // The SIM-card notice is printed for the same order after the message has been sent.
            RepEditQuickActions repEditQuickActions = new RepEditQuickActions();
            repEditQuickActions.PrintReceivedSimCard(DataCollection.buybackOrder.OrderPublicId);
        }

        // Methode um den Text in die Zielsprache zu übersetzen.
        private static string AdaptTranslation(string message)
        {
            // Bei französischer Rücksendeadresse wird die Nachricht auf Französisch übermittelt
            DeepLAPIHandler deepLAPIHandler = new DeepLAPIHandler();
            // Only the exact value "FR" triggers translation. Any other country code returns the
            // message unchanged, and only the first translation result's Text is used.
            if (DataCollection.buybackOrder.ReturnAddress.Country == "FR")
            {
                return deepLAPIHandler.TranslateText(new string[] { message }, "FR")[0].Text;
            }
            return message;
        }

        public static void LockedDeviceProcess()
        {
            BackMarketAPIHandler.SuspendBuyBackOrder(new string[] { "customer_account_present" }, DataCollection.buybackOrder.OrderPublicId);
            // The locked event is recorded against NewArrivalOfGoods.nextRepairId, not an id read
            // back from the database, so that field must be set before this call.
            RepairOrderHistory repairOrderHistory = new RepairOrderHistory()
            {
                RepairNumber = NewArrivalOfGoods.nextRepairId,
                Event = RepairStates.locked,
                MadeByUser = UserFileManagement.currentUser,
                Time = DateTime.Now,
            };
            RepairOrderHistoryService repairOrderHistoryService = new RepairOrderHistoryService(new DBManager());
            repairOrderHistoryService.CreateRepairOrderHistory(repairOrderHistory);
        }

        // Fall 2: Gerät hat True Tone
        public static bool HasTrueTone(string model)
        {
            return ApplePhoneCatalog.SupportsTrueTone(model);
        }

        // Check ob Gerät bereits geladen beim Eingang war
        // Eingefügt am 15.03.2025
        public static bool DeviceChargedBefore(string shippingNumber)
        {
            DBManager dbManager = new DBManager();
            // Reads the DeviceChargedBefore column of the WorkflowArrivalGoods row for this
            // shipping number. Only the value 1 counts as charged.
            int value =  dbManager.ExecuteQueryWithResult("WorkflowArrivalGoods", "DeviceChargedBefore", "ShippingNumber", shippingNumber);
            return value == 1;
        }

        // Determinieren der Kernaussagen des Workflows
        public static void DetermineWorkflowData()
        {
            var buybackOrder = DataCollection.buybackOrder;
            // Example: the title "Apple iPhone 12 Pro 128 GB" gives Model "iPhone 12 Pro", Storage
            // "128" and Brand "Apple".
            string[] modelAndStorage = SeparateModelAndStorage(buybackOrder.Listing.Title);

            DataCollection.workflowData = new WorkflowData()
            {
                Model = modelAndStorage[0],
                Storage = modelAndStorage[1],
                Brand = GetBrand(modelAndStorage[0]),
                Grade = GetGrade(buybackOrder.Listing.Grade)
            };

            DataCollection.modelIMEICheck = modelAndStorage[0]; // prefill iSource Modell
            // The title must match the pattern. Otherwise Storage is "" and Convert.ToInt32 throws
            // a FormatException.
            DataCollection.storageIMEICheck = Convert.ToInt32(modelAndStorage[1]); // prefill iSource Speicher
        }

        // Für die Trennung von Modell & Speicher
        public static string[] SeparateModelAndStorage(string mainValue)
        {
            // The greedy group backtracks until only the last whitespace-separated number before
            // "GB" is left for the storage group. A title ending in "1 TB" does not match and
            // yields two empty strings.
            var match = Regex.Match(mainValue, @"Apple\s+(.*)\s+(\d+)\s*GB$", RegexOptions.IgnoreCase);

            if (match.Success)
            {
                return new string[] { match.Groups[1].Value.Trim(), match.Groups[2].Value.Trim() };
            }
            return new string[] { "", "" };
        }

        // Determinieren des Deadlinezeitpunkts für ein verschlossenes Gerät
        public static DateTime GetDeadlineForLockedDevice()
        {
            // Always 60 days after the current local time, measured from the moment of the call.
            return DateTime.Now.AddDays(60);
        }

        // Methode zum determinieren der Brand
        private static string GetBrand(string model)
        {
            // Contains is case-sensitive, so "iphone 12" gives "Unbekannt".
            if (model.Contains("iPhone") || model.Contains("iPad"))
            {
                return "Apple";
            }
            return "Unbekannt";
        }

        // Methode zur Codierung der Gradeangabe von Back Market
        private static BuyBackGradeDefinition.Grade GetGrade(string backMarketValue)
        {
            // The Back Market grade text is used directly as the lookup key in
            // GradeCodeTranslation.buyBackGrades.
            var grade = GradeCodeTranslation.buyBackGrades[backMarketValue];
            return grade;
        }
    }
}
