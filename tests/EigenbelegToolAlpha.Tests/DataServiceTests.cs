using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Analytics;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.CashflowNewApproach;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Round trips through the data services, run under de-DE as the program is.
    /// </summary>
    [Collection("Database")]
    public class DataServiceTests : IDisposable
    {
        private readonly DBManager _db = new DBManager();
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public DataServiceTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        [Fact]
        public void BuyBackOrderIsFoundByTransactionIdWithItsGrade()
        {
            var service = new BuyBackOrderService(_db);
            service.AddBuyBackOrder(new BuyBackOrderOwnSystem { TransactionId = 4711, BuyBackGrade = BuyBackGradeDefinition.Grade.E, OriginalPrice = 123.45, OrderId = "BB-4711", CounterOfferReasons = "" });

            var order = service.GetBuyBackOrderByTransactionId(4711);

            Assert.Equal(BuyBackGradeDefinition.Grade.E, order.BuyBackGrade);
            Assert.Equal(123.45, order.OriginalPrice);
            Assert.Equal(order.Id, service.GetBuyBackOrderByOrderId("BB-4711").Id);
            Assert.Null(service.GetBuyBackOrderByTransactionId(4712));
        }

        [Fact]
        public void PurchasePriceKeepsGradeNameAndDecimals()
        {
            var service = new BackMarketPurchasePriceFetchingService(_db);
            service.AddPriceEntry(new BackMarketPurchasePriceFetching { Model = "iPhone DS", Storage = 128, Grade = BuyBackGradeDefinition.Grade.B, Price = 199.99m, Market = "de-de", Date = DateTime.Now });

            var stored = service.GetAllPrices().Single(p => p.Model == "iPhone DS");

            Assert.Equal(BuyBackGradeDefinition.Grade.B, stored.Grade);
            Assert.Equal(199.99m, stored.Price);
            Assert.Equal(199.99m, service.GetPriceByModelStorageAndGrade("iPhone DS", 128, BuyBackGradeDefinition.Grade.B).Price);
        }

        [Fact]
        public void InventoryWithoutCategoryReadsAsUncategorized()
        {
            var service = new InventoryService(_db);
            service.AddInventory(new Inventory { SKU = "DS-INV-1", Quantity = 2, Category = "Recommerce", Price = 12.5m });
            _db.ExecuteQuery("INSERT INTO `Inventory` (`Quantity`, `SKU`, `Price`) VALUES (1, 'DS-INV-2', 3)");

            Inventory withCategory = service.GetInventoryBySKU("DS-INV-1");
            Assert.Equal("Recommerce", withCategory.Category);
            Assert.Equal(12.5m, withCategory.Price);
            Assert.Equal("Uncategorized", service.GetInventoryBySKU("DS-INV-2").Category);
        }

        [Fact]
        public void ListingIsFoundBySkuOfItsInventoryAndSalesChannel()
        {
            new InventoryService(_db).AddInventory(new Inventory { SKU = "DS-IX-1", Quantity = 1, Category = "Recommerce", Price = 10m });
            int inventoryId = new InventoryService(_db).GetInventoryBySKU("DS-IX-1").Id;
            var service = new IxritorListingService(_db);
            service.AddIxritorListing(new IxritorListing { SalesChannel = SalesChannel.ebay, MarketplaceIdentifier = "EB-1", InventoryId = inventoryId });
            service.AddIxritorListing(new IxritorListing { SalesChannel = SalesChannel.backMarket, MarketplaceIdentifier = "BM-1", InventoryId = inventoryId });

            IxritorListing listing = service.GetIxritorListingBySKU("DS-IX-1", SalesChannel.backMarket);
            listing.MarketplaceIdentifier = "BM-2";
            service.UpdateIxritorListing(listing);

            Assert.Equal("BM-2", service.GetIxritorListingById(listing.Id).MarketplaceIdentifier);
            Assert.Equal(2, service.GetAllIxritorListingsByInventoryId(inventoryId).Count);
            Assert.Null(service.GetIxritorListingBySKU("DS-IX-unknown", SalesChannel.backMarket));
        }

        [Fact]
        public void EmployeeOvertimeBeyondADayAndNegativeRoundTrips()
        {
            var service = new EmployeeService(_db);
            service.AddEmployee(new Employee { Name = "DS Mitarbeiter", Department = "Refurbishment", HasOvertimeAccount = true, OverTimeBalance = new TimeSpan(1, 2, 5, 0), FixHoursPerMonth = 12.5m });
            int id = _db.GetLastInsertedId("Employee");

            Employee employee = service.GetEmployeeById(id);
            Assert.Equal(new TimeSpan(26, 5, 0), employee.OverTimeBalance);
            Assert.Equal(12.5m, employee.FixHoursPerMonth);

            employee.OverTimeBalance = TimeSpan.FromMinutes(-90);
            service.UpdateEmployee(employee);
            Assert.Equal(TimeSpan.FromMinutes(-90), service.GetEmployeeById(id).OverTimeBalance);
        }

        [Fact]
        public void LatestRefurbishmentIsTheNewestRefurbishmentOfTheRepair()
        {
            var service = new TimeTrackingService(_db);
            service.AddTimeTracking(new TimeTracking { User = "DS", Task = "Refurbishment", Time = TimeSpan.FromMinutes(30), DateCreated = new DateTime(2024, 1, 1), RepairId = 9001 });
            service.AddTimeTracking(new TimeTracking { User = "DS", Task = "Refurbishment", Time = TimeSpan.FromMinutes(45), DateCreated = new DateTime(2024, 2, 1), RepairId = 9001 });
            service.AddTimeTracking(new TimeTracking { User = "DS", Task = "Warenannahme", Time = TimeSpan.FromMinutes(5), DateCreated = new DateTime(2024, 3, 1), RepairId = 9001 });

            Assert.Equal(45, service.GetLatestRefurbishmentByRepairId(9001).Time.TotalMinutes);
            Assert.Null(service.GetLatestRefurbishmentByRepairId(9002));
        }

        [Fact]
        public void QontoTransactionIsStoredAndDeletedByItsTransactionId()
        {
            var service = new QontoTransactionService(_db);
            service.AddQontoTransaction(new QontoTransaction { TransactionId = "ds-tx-1", Amount = 1234.56f, AmountCents = 123456, Side = "debit", Label = "Rundfunk", SettledAt = new DateTime(2024, 5, 2, 10, 0, 0), Reference = "Beitrag" });

            QontoTransaction stored = service.GetAllQontoTransactions().Single(t => t.TransactionId == "ds-tx-1");
            Assert.Equal(1234.56f, stored.Amount);
            Assert.Equal("debit", service.GetQontoTransactionById(stored.OwnId).Side);

            service.DeleteQontoTransaction("ds-tx-1");
            Assert.DoesNotContain(service.GetAllQontoTransactions(), t => t.TransactionId == "ds-tx-1");
        }

        [Fact]
        public void ProductIsFoundByEan()
        {
            var service = new ProductService(_db);
            service.AddProduct(new Product { Title = "DS Hülle", EAN = "4000000000001", PurchasePrice = 2.35m, Category = "Accessoires" });

            Product product = service.GetProductByEAN("4000000000001");

            Assert.Equal(service.GetLatestId(), product.Id);
            Assert.Equal(2.35m, product.PurchasePrice);
            Assert.Contains(service.GetProductList(), p => p.EAN == "4000000000001");
        }

        [Fact]
        public void CashflowCalculationIsUpdatedByItsPeriod()
        {
            var service = new CashflowCalculationService(_db);
            DateTime start = new DateTime(2030, 1, 1), end = new DateTime(2030, 1, 31);
            service.AddCashflowCalculation(new CashflowCalculation { StartDate = start, EndDate = end, BudgetPurchaseDevices = 1000.5, Comment = "Plan" });

            CashflowCalculation calculation = service.GetCashflowCalculationByDateRange(start, end);
            calculation.ActualPurchaseDevices = 250.25;
            service.UpdateCashflowCalculation(calculation);

            CashflowCalculation updated = service.GetCashflowCalculationByDateRange(start, end);
            Assert.Equal(1000.5, updated.BudgetPurchaseDevices);
            Assert.Equal(250.25, updated.ActualPurchaseDevices);
            Assert.Null(service.GetCashflowCalculationByDateRange(start, end.AddDays(1)));
        }

        [Fact]
        public void BuyBackOrderCashflowIsFoundByOrderId()
        {
            var service = new BuyBackOrderCashflowService(_db);
            service.AddBuyBackOrderCashflow(new BuyBackOrderCashflow { OrderId = "DS-CF-1", State = "SENT", PriceWithFees = 87.9m, LastModification = new DateTime(2024, 4, 1), ShippingDate = new DateTime(2024, 4, 2) });

            BuyBackOrderCashflow cashflow = service.GetBuyBackOrderCashflowById("DS-CF-1");

            Assert.Equal(87.9m, cashflow.PriceWithFees);
            Assert.Equal(new DateTime(2024, 4, 2), cashflow.ShippingDate);
        }

        [Fact]
        public void RepairServicePriceKeepsDecimals()
        {
            var service = new RepairServiceDetailsService(_db);
            service.AddRepairServiceDetails(new RepairServiceDetails { Model = "DS Modell", Name = "Display", Quality = "Original", Details = "", Price = 89.9m, SpecialInformation = "" });

            RepairServiceDetails details = service.GetAllRepairServiceDetails().Single(d => d.Model == "DS Modell");

            Assert.Equal(89.9m, service.GetRepairServiceDetailsById(details.Id).Price);
        }

        [Fact]
        public void ReturnDocumentsAreListedByReturnId()
        {
            var service = new ReturnDocumentService(_db);
            service.AddReturnDocument(new ReturnDocument { ReturnId = 777, FileName = "retoure.pdf", Base64EncodedString = "JVBERi0=" });

            var rows = service.GetAllReturnDocumentsByReturnId(777);

            Assert.Single(rows.Rows);
            Assert.Equal("retoure.pdf", service.GetReturnDocumentById(Convert.ToInt32(rows.Rows[0]["Id"])).FileName);
        }

        [Fact]
        public void ServiceOrderCostKeepsDecimals()
        {
            var service = new ServiceOrderService(_db);
            service.AddServiceOrder(new ServiceOrder { PIN = "1234", DateCreated = DateTime.Now, Service = "Akkutausch", ServiceCost = 49.9m, CustomerAcquisitionChannel = "Google" });

            Assert.Equal(49.9m, service.GetServiceOrderById(service.GetLastServiceOrderId()).ServiceCost);
        }

        [Fact]
        public void ProductDetailsFoundByModelCanBeUpdated()
        {
            var service = new ProductDetailsService(_db);
            service.AddProduct(new ProductDetails { Model = "DS Phone", RAM = "4 GB" });

            ProductDetails details = service.GetProductByModel("DS Phone");
            details.RAM = "6 GB";
            service.UpdateProduct(details);

            Assert.Equal("6 GB", service.GetProductByModel("DS Phone").RAM);
        }

        [Fact]
        public void ReturnPriorInformationIsFoundByOrderId()
        {
            var service = new ReturnPriorInformationService(_db);
            service.AddReturnPriorInformation(new ReturnPriorInformation { OrderId = "DS-RET-1", Comment = "Kunde meldet Rücksendung" });

            Assert.Equal("Kunde meldet Rücksendung", service.GetReturnPriorInformationById("DS-RET-1").Comment);
        }

        [Fact]
        public void WorkTimeRoundTrips()
        {
            var service = new WorkTimeService(_db);
            service.AddWorkTime(new WorkTime { StartTime = new DateTime(2024, 6, 3, 8, 0, 0), EndTime = new DateTime(2024, 6, 3, 16, 30, 0), EmployeeId = 42 });

            WorkTime workTime = service.GetAllWorkTimes().Single(w => w.EmployeeId == 42);

            Assert.Equal(new DateTime(2024, 6, 3, 16, 30, 0), service.GetWorkTimeById(workTime.Id).EndTime);
        }

        [Fact]
        public void SyncedOrderCountsAsProcessed()
        {
            var service = new OrderSyncedInventoryService(_db);
            service.AddSyncedOrder(new OrderSyncedInventory { OrderId = "DS-SYNC-1", DateSynced = DateTime.Now });

            Assert.True(service.IsOrderProcessed("DS-SYNC-1"));
            Assert.False(service.IsOrderProcessed("DS-SYNC-2"));
        }
    }
}
