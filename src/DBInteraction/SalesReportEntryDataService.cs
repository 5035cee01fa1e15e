/*
 * Writes SalesReportEntry records as rows of the `SalesReportEntry` table and reads them all back
 * as a DataTable or as a list of entries, using the shared DBManager for each call. Create turns
 * every field into text in a fixed column order, using invariant culture for numbers and fixed
 * date formats. Reading reverses that mapping and fills defaults for columns that may be NULL.
 */
using EigenbelegToolAlpha.Services.bg_workers.Finance;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class SalesReportEntryDataService
    {
        /// <summary>
        /// Set once in the constructor and used for every query and write.
        /// </summary>
        private readonly DBManager dbManager;
        /// <summary>
        /// Thirty column names; CreateSalesReportEntry builds exactly thirty values in this same
        /// order, so adding or moving a column means editing both lists.
        /// </summary>
        private readonly List<string> attributes = new List<string>
        {
            "SaleDate","SalesChannel","ExternalOrderNumber","SalesMarket","Brand","Product","Storage","SalesCondition","SalesPrice","RepairId","PurchasePrice","PurchasePriceVariable","PurchasePriceTotal","SourcingChannel","SourcingExternalOrderId","SourcingGrade","SourcingMarket","IsCounterOffer","VariableCosts","ContributionMarginI","ContributionMarginRate","SalesTax","Profit","ProfitMargin","SalesCycle","ProcessingCycle","UsedSpareParts","RepairType","RepairTime","SyncedAt"
        };

        public SalesReportEntryDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateSalesReportEntry(SalesReportEntry entry)
        {
            // Null strings become empty strings so every position holds text.
            List<string> content = new List<string>
            {
                entry.SaleDate.ToString("yyyy-MM-dd"),
                entry.SalesChannel ?? string.Empty,
                entry.ExternalOrderNumber ?? string.Empty,
                entry.SalesMarket ?? string.Empty,
                entry.Brand ?? string.Empty,
                entry.Product ?? string.Empty,
                entry.Storage.ToString(CultureInfo.InvariantCulture),
                entry.SalesCondition ?? string.Empty,
                entry.SalesPrice.ToString(CultureInfo.InvariantCulture),
                entry.RepairId.ToString(CultureInfo.InvariantCulture),
                entry.PurchasePrice.ToString(CultureInfo.InvariantCulture),
                entry.PurchasePriceVariable.ToString(CultureInfo.InvariantCulture),
                entry.PurchasePriceTotal.ToString(CultureInfo.InvariantCulture),
                entry.SourcingChannel ?? string.Empty,
                entry.SourcingExternalOrderId ?? string.Empty,
                entry.SourcingGrade ?? string.Empty,
                entry.SourcingMarket ?? string.Empty,
                entry.IsCounterOffer ? "1" : "0",
                entry.VariableCosts.ToString(CultureInfo.InvariantCulture),
                entry.ContributionMarginI.ToString(CultureInfo.InvariantCulture),
                entry.ContributionMarginRate.ToString(CultureInfo.InvariantCulture),
                entry.SalesTax.ToString(CultureInfo.InvariantCulture),
                entry.Profit.ToString(CultureInfo.InvariantCulture),
                entry.ProfitMargin.ToString(CultureInfo.InvariantCulture),
                entry.SalesCycle.ToString(CultureInfo.InvariantCulture),
                entry.ProcessingCycle.ToString(CultureInfo.InvariantCulture),
                entry.UsedSpareParts ?? string.Empty,
                entry.RepairType ?? string.Empty,
                entry.RepairTime.ToString(CultureInfo.InvariantCulture),
                entry.SyncedAt.ToString("yyyy-MM-dd HH:mm:ss")
            };

            // Positions pair attribute names with values, so the order above decides which column
            // receives which value.
            dbManager.CreateEntry("SalesReportEntry", attributes.ToArray(), content.ToArray());
        }

        public DataTable GetAllSalesReportEntries()
        {
            string query = "SELECT * FROM `SalesReportEntry`";
            // Loads the whole table with no filter; GetAllSalesReportEntriesAsList converts this
            // result.
            return dbManager.GetDataTable(query);
        }

        public List<SalesReportEntry> GetAllSalesReportEntriesAsList()
        {
            DataTable dataTable = GetAllSalesReportEntries();
            var list = new List<SalesReportEntry>();

            // No rows yields an empty list.
            foreach (DataRow row in dataTable.Rows)
            {
                // The entry's Id is not set here; only the mapped data columns are read.
                var entry = new SalesReportEntry
                {
                    SaleDate = Convert.ToDateTime(row["SaleDate"]),
                    SalesChannel = row["SalesChannel"].ToString(),
                    ExternalOrderNumber = row["ExternalOrderNumber"].ToString(),
                    SalesMarket = row["SalesMarket"].ToString(),
                    Brand = row["Brand"].ToString(),
                    Product = row["Product"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    SalesCondition = row["SalesCondition"].ToString(),
                    SalesPrice = Convert.ToDecimal(row["SalesPrice"]),
                    RepairId = row["RepairId"] != DBNull.Value ? Convert.ToInt32(row["RepairId"]) : 0,
                    PurchasePrice = Convert.ToDecimal(row["PurchasePrice"]),
                    PurchasePriceVariable = Convert.ToDecimal(row["PurchasePriceVariable"]),
                    PurchasePriceTotal = Convert.ToDecimal(row["PurchasePriceTotal"]),
                    SourcingChannel = row["SourcingChannel"].ToString(),
                    SourcingExternalOrderId = row["SourcingExternalOrderId"].ToString(),
                    SourcingGrade = row["SourcingGrade"].ToString(),
                    SourcingMarket = row["SourcingMarket"].ToString(),
                    IsCounterOffer = row["IsCounterOffer"] != DBNull.Value && Convert.ToBoolean(row["IsCounterOffer"]),
                    VariableCosts = Convert.ToDecimal(row["VariableCosts"]),
                    ContributionMarginI = Convert.ToDecimal(row["ContributionMarginI"]),
                    ContributionMarginRate = Convert.ToDecimal(row["ContributionMarginRate"]),
                    SalesTax = Convert.ToDecimal(row["SalesTax"]),
                    Profit = Convert.ToDecimal(row["Profit"]),
                    ProfitMargin = Convert.ToDecimal(row["ProfitMargin"]),
                    SalesCycle = row["SalesCycle"] != DBNull.Value ? Convert.ToInt32(row["SalesCycle"]) : 0,
                    ProcessingCycle = row["ProcessingCycle"] != DBNull.Value ? Convert.ToInt32(row["ProcessingCycle"]) : 0,
                    UsedSpareParts = row["UsedSpareParts"].ToString(),
                    RepairType = row["RepairType"].ToString(),
                    RepairTime = row["RepairTime"] != DBNull.Value ? Convert.ToInt32(row["RepairTime"]) : 0,
                    SyncedAt = row["SyncedAt"] != DBNull.Value ? Convert.ToDateTime(row["SyncedAt"]) : DateTime.MinValue
                };

                list.Add(entry);
            }

            return list;
        }

        public void DeleteSalesReportEntry(int id)
        {
            // Removes a row by its database id through DBManager's shared delete call.
            dbManager.deleteEntry(id, "SalesReportEntry");
        }
    }
}
