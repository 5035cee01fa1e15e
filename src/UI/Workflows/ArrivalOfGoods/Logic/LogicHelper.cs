/*
 * Static helpers for the goods-arrival workflow. They parse the marketplace listing title into
 * model, storage, brand and grade, send Back Market messages and suspensions (translated with
 * DeepL for French return addresses), log a locked-device event, and do small lookups. Most
 * methods read the current order from DataCollection.BuybackOrder, so it must be set before they
 * run. DetermineWorkflowData fills DataCollection.WorkflowData and the IMEI-check defaults that
 * the counter-offer checks later compare against.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.BackMarket;
using EigenbelegToolAlpha.APIHandler.DeepL;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using MySql.Data.MySqlClient;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.APIHandler;
using static EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.ArrivalOfGoodsWorkflow;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.Consts.ProductDetails.Models;
using System.Text.RegularExpressions;


namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class LogicHelper
    {
        /// <summary>
        /// Any ASCII letter makes the value a serial number rather than an IMEI: all digits gives
        /// true, and letters mixed with digits give false. An empty string has no letters and
        /// returns true.
        /// </summary>
        public static bool IsSmartphoneBySerialNo(string imei)
        {
            Regex regexPattern = new Regex("[a-zA-Z]");
            if (regexPattern.IsMatch(imei))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Suspends the order with the tag customer_account_present, then sends the IMEI message,
        /// translated when needed, with no attachments.
        /// </summary>
        public static void IMEINotIdentifiable()
        {
            BackMarketAPIHandler bmAPIHandler = new BackMarketAPIHandler();
            string[] tags = new[] { "customer_account_present" };
            bmAPIHandler.SuspendBuyBackOrder(DataCollection.BuybackOrder.OrderPublicId, tags);
            bmAPIHandler.SendMessageBuyBack(DataCollection.BuybackOrder.OrderPublicId,
                AdaptTranslation(BuyBackCommunication.imeiNotIdentifiableMessage), new List<FileStructure>());
        }

        /// <summary>
        /// Sends the SIM-card message, then prints the SIM-card notice for the same order id.
        /// </summary>
        public static void SimCardProcess()
        {
            BackMarketAPIHandler bmAPIHandler = new BackMarketAPIHandler();
            bmAPIHandler.SendMessageBuyBack(DataCollection.BuybackOrder.OrderPublicId,
                AdaptTranslation(BuyBackCommunication.receivedSimCardMessage), new List<FileStructure>());
            RepEditQuickActions rpEditQuickActions = new RepEditQuickActions();
            rpEditQuickActions.PrintReceivedSimCard(DataCollection.BuybackOrder.OrderPublicId);
        }

        /// <summary>
        /// Translates only when the return country is exactly "FR" (case-sensitive) and takes the
        /// text of the first result; every other country gets the message unchanged.
        /// </summary>
        private static string AdaptTranslation(string message)
        {
            DeepLAPIHandler deppLAPiHandler = new DeepLAPIHandler();
            if (DataCollection.BuybackOrder.ReturnAddress.Country == "FR")
            {
                return deppLAPiHandler.TranslateText(new[] { message }, "FR")[0].Text;
            }
            else
            {
                return message;
            }
        }

        /// <summary>
        /// Suspends the order the same way as IMEINotIdentifiable but sends no message. Instead it
        /// logs a Locked history event under nextRepairId, which comes from the
        /// ArrivalOfGoodsWorkflow static import.
        /// </summary>
        public static void LockedDeviceProcess()
        {
            BackMarketAPIHandler bmAPIHandler = new BackMarketAPIHandler();
            string[] tags = new string[] { "customer_account_present" };
            bmAPIHandler.SuspendBuyBackOrder(
                DataCollection.BuybackOrder.OrderPublicId,
                tags
            );

            RepairOrderHistory repairOrderHistory = new RepairOrderHistory
            {
                RepairNumber = nextRepairId,
                Event = RepairStates.Locked.Value,
                MadeByUser = UserFileManagement.CurrentUser,
                Time = DateTime.Now
            };

            RepairOrderHistoryService repairOrderHistoryService = new RepairOrderHistoryService(new DBManager());
            repairOrderHistoryService.CreateRepairOrderHistory(repairOrderHistory);
        }

        public static bool HasTrueTone(string model)
        {
            return ConstsAndEnums.ProductDetails.Models.ModelCatalog.SupportsTrueTone(model);
        }


        /// <summary>
        /// True only when the DeviceChargedBefore column for this shipping number reads 1.
        /// </summary>
        public static bool DeviceChargedBefore(string shippingNumber)
        {
            DBManager dbManager = new DBManager();
            return dbManager.ExecuteQueryWithResult("WorkflowArrivalGoods", "DeviceChargedBefore",
                       "ShippingNumber", shippingNumber) == 1;
        }

        /// <summary>
        /// Parses the listing title and stores the result as WorkflowData. Example: "Apple iPhone
        /// 13 128 GB" splits into "Apple iPhone 13" and "128", the brand "Apple" is found, and
        /// removing that whole word gives the model "iPhone 13". The parsed model and storage also
        /// become the initial ModelIMEICheck and StorageIMEICheck, with storage 0 if it is not
        /// numeric.
        /// </summary>
        public static void DetermineWorkflowData()
        {
            var currentBuyBackOrder = DataCollection.BuybackOrder;
            string title = currentBuyBackOrder.Listing.Title ?? string.Empty;

            string[] modelAndStorage = SeparateModelAndStorage(title);
            string model = modelAndStorage[0];

            string brand = DetectBrandFromTitle(title);

            // If the title names no known brand, the model text decides. That fallback yields
            // "Unbekannt" for non-Apple models, and the word is then removed from the model only
            // if it appears there.
            if (string.IsNullOrWhiteSpace(brand))
            {
                brand = GetBrand(model);
            }

            if (!string.IsNullOrWhiteSpace(brand))
            {
                model = Regex.Replace(
                    model,
                    @"\b" + Regex.Escape(brand) + @"\b",
                    "",
                    RegexOptions.IgnoreCase
                ).Trim();
            }

            DataCollection.WorkflowData = new WorkflowData
            {
                Model = model,
                Storage = modelAndStorage[1],
                Brand = brand,
                Grade = GetGrade(currentBuyBackOrder.Listing.Grade),
            };

            DataCollection.ModelIMEICheck = model;
            DataCollection.StorageIMEICheck = int.TryParse(modelAndStorage[1], out int storage) ? storage : 0;
        }

        /// <summary>
        /// Lower-cases the title and returns the first listed brand whose name occurs anywhere in
        /// it, so the order of the checks decides ties; "iphone" alone counts as Apple.
        /// </summary>
        private static string DetectBrandFromTitle(string title)
        {
            if (string.IsNullOrWhiteSpace(title)) return string.Empty;

            title = title.ToLowerInvariant();

            if (title.Contains("apple") || title.Contains("iphone")) return "Apple";
            if (title.Contains("samsung")) return "Samsung";
            if (title.Contains("google")) return "Google";
            if (title.Contains("xiaomi")) return "Xiaomi";
            if (title.Contains("huawei")) return "Huawei";
            if (title.Contains("oneplus")) return "OnePlus";
            if (title.Contains("sony")) return "Sony";
            if (title.Contains("nokia")) return "Nokia";
            if (title.Contains("motorola")) return "Motorola";
            if (title.Contains("oppo")) return "Oppo";
            if (title.Contains("vivo")) return "Vivo";

            return string.Empty;
        }

        /// <summary>
        /// Splits off a trailing size in GB, case-insensitive, with spaces optional before GB:
        /// "Galaxy S21 256GB" gives "Galaxy S21" and "256". Any other ending, such as TB, yields
        /// two empty strings.
        /// </summary>
        public static string[] SeparateModelAndStorage(string mainValue)
        {
            var match = Regex.Match(mainValue, @"(.*?)\s+(\d+)\s*GB$", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                return new string[] { match.Groups[1].Value.Trim(), match.Groups[2].Value.Trim() };
            }

            return new string[] { "", "" };
        }

        /// <summary>
        /// Sixty days from now, in local time.
        /// </summary>
        public static DateTime GetDeadlineForLockedDevice()
        {
            return DateTime.Now.AddDays(60);
        }

        /// <summary>
        /// The check is case-sensitive, so "iphone 12" gives "Unbekannt".
        /// </summary>
        private static string GetBrand(string model)
        {
            if (model.Contains("iPhone") || model.Contains("iPad"))
            {
                return "Apple";
            }
            else
            {
                return "Unbekannt";
            }
        }

        /// <summary>
        /// Maps the Back Market grade text through the translation dictionary; an unknown text
        /// throws KeyNotFoundException.
        /// </summary>
        private static BuyBackGradeDefinition.Grade GetGrade(string backMarketValue)
        {
            return GradeCodeTranslation.buyBackGrades[backMarketValue];
        }
    }
}
