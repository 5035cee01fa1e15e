-- EigenbelegToolAlpha: MariaDB schema of every table and view the code names.
-- Loaded into a fresh database by the test fixture (MySqlScript) and by .ci/run (mysql client)
-- into the databases eigenbeleg and app_database. It can be loaded twice.
-- Types follow the readers: DOUBLE where Field<double>/Convert.ToDouble reads, DECIMAL where
-- Convert.ToDecimal reads, TINYINT(1) for bools, TIME where a TimeSpan is read, LONGTEXT for
-- Base64 text and LONGBLOB where the reader casts to byte[].

-- ---------------------------------------------------------------------------------------------
-- Settings and job status
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS `Config` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Typ` VARCHAR(255),
    `Nummer` TEXT
);

CREATE TABLE IF NOT EXISTS `BgWorkerStatus` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Name` VARCHAR(255),
    `Status` VARCHAR(255)
);

-- ---------------------------------------------------------------------------------------------
-- Company, staff and time
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS `Address` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `FirstName` VARCHAR(255),
    `LastName` VARCHAR(255),
    `CompanyName` VARCHAR(255),
    `Street` VARCHAR(255),
    `HouseNumber` INT,
    `AdditionalInfo` VARCHAR(255),
    `ZipCode` VARCHAR(255),
    `City` VARCHAR(255),
    `Country` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `MasterData` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `CompanyName` VARCHAR(255),
    `CompanyNameOfficial` VARCHAR(255),
    `VatId` VARCHAR(255),
    `AddressId` INT,
    `Phone` VARCHAR(255),
    `Email` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `Employee` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Name` VARCHAR(255),
    `Department` VARCHAR(255),
    `HasOvertimeAccount` TINYINT(1) DEFAULT 0,
    `OverTimeBalance` TIME DEFAULT '00:00:00',
    `FixHoursPerMonth` DECIMAL(12,2) DEFAULT 0
);

CREATE TABLE IF NOT EXISTS `WorkTime` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `StartTime` DATETIME,
    `EndTime` DATETIME,
    `EmployeeId` INT
);

-- Volume is read only by TimeTrackingAnalyzer.GetVolumeAndAverageTimeForSusanne (Field<int>)
-- and written by nothing.
CREATE TABLE IF NOT EXISTS `TimeTracking` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `User` VARCHAR(255),
    `Task` VARCHAR(255),
    `Time` TIME,
    `DateCreated` DATETIME,
    `RepairId` INT,
    `Volume` INT
);

CREATE TABLE IF NOT EXISTS `WorkClaim` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `RepairId` INT,
    `Task` VARCHAR(255),
    `Reason` TEXT,
    `Comment` TEXT,
    `EmployeeId` INT,
    `Date` DATETIME,
    `IsRead` TINYINT(1) DEFAULT 0
);

CREATE TABLE IF NOT EXISTS `WorkClaimComments` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `PostedBy` INT,
    `Date` DATETIME,
    `Comment` TEXT,
    `WorkClaimId` INT
);

CREATE TABLE IF NOT EXISTS `WorkClaimImages` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Image` LONGTEXT,
    `WorkClaimId` INT
);

-- KPIHandling writes MonthFK, Monat and one INT column per user of MainUserConsts.possibleUsers.
-- The user columns follow MainUserConsts.possibleUsers.
CREATE TABLE IF NOT EXISTS `KPIOrderCreated` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `MonthFK` VARCHAR(255),
    `Monat` VARCHAR(255),
    `Alex` INT,
    `Jordan` INT,
    `Sam` INT
);

CREATE TABLE IF NOT EXISTS `KPIOrderFinished` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `MonthFK` VARCHAR(255),
    `Monat` VARCHAR(255),
    `Alex` INT,
    `Jordan` INT,
    `Sam` INT
);

-- TimeTracking_AnalysisPerDay and TimeTracking_AnalysisPerMonth are dropped and created at run
-- time by DBManager.FillTableWithDataTable (HRStatistics).

-- ---------------------------------------------------------------------------------------------
-- Customers, orders, buy-back, repairs
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS `Customer` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Name` VARCHAR(255),
    `Email` VARCHAR(255),
    `Phone` VARCHAR(255),
    `AddressId` INT,
    `InvoiceAddressId` INT
);

CREATE TABLE IF NOT EXISTS `Order` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderId` VARCHAR(255),
    `SalesChannel` VARCHAR(255),
    `DateShipped` DATETIME,
    `CustomerId` INT,
    `Price` DOUBLE,
    `ShippingCost` DOUBLE,
    `TrackingNumber` VARCHAR(255),
    `State` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `Orderline` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Price` DOUBLE,
    `Quantity` INT,
    `ProductName` VARCHAR(255),
    `SKU` VARCHAR(255),
    `OrderId` INT,
    `DeviceId` INT
);

CREATE TABLE IF NOT EXISTS `OrderShipment` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `TrackingNo` VARCHAR(255),
    `LabelData` LONGTEXT,
    `Shipper` VARCHAR(255),
    `DateCreated` DATETIME,
    `OrderId` INT
);

CREATE TABLE IF NOT EXISTS `OrderSyncedInventory` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderId` VARCHAR(255),
    `DateSynced` DATETIME
);

CREATE TABLE IF NOT EXISTS `ShippingDocument` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `FileName` VARCHAR(255),
    `Base64EncodedString` LONGTEXT,
    `DateUploaded` DATETIME,
    `UploadedBy` VARCHAR(255),
    `Category` VARCHAR(255),
    `DocumentType` VARCHAR(255),
    `AlreadyHandledShippingCreation` TINYINT(1) DEFAULT 0
);

CREATE TABLE IF NOT EXISTS `Transaction` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Date` DATETIME,
    `BankTransactionDate` DATETIME,
    `Reference` VARCHAR(255),
    `TransactionText` TEXT,
    `Amount` DOUBLE,
    `Type` VARCHAR(255),
    `Taxation` VARCHAR(255),
    `SourcingChannel` VARCHAR(255),
    `CustomerId` INT,
    `IsPricePostProcessed` TINYINT(1) DEFAULT 0
);

CREATE TABLE IF NOT EXISTS `Eigenbeleg` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `FileName` VARCHAR(255),
    `TransactionId` INT,
    `Base64EncodedString` LONGTEXT
);

-- BuyBackGrade holds the enum name (A..F).
CREATE TABLE IF NOT EXISTS `BuyBackOrderOwnSystem` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `TransactionId` INT,
    `BuyBackGrade` VARCHAR(255),
    `OriginalPrice` DOUBLE,
    `CounterOfferPrice` DOUBLE,
    `OrderId` VARCHAR(255),
    `CounterOfferReasons` TEXT
);

CREATE TABLE IF NOT EXISTS `BuyBackOrderCashflow` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderId` VARCHAR(255),
    `State` VARCHAR(255),
    `PriceWithFees` DECIMAL(12,2),
    `LastModification` DATETIME,
    `ShippingDate` DATETIME
);

-- Images of the arrival-of-goods workflow (DBCreator, parameterised LongBlob insert).
CREATE TABLE IF NOT EXISTS `Images` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `BuyBackOrderId` INT,
    `ImageData` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `WorkflowArrivalGoods` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `ShippingNumber` VARCHAR(255),
    `DeviceChargedBefore` TINYINT(1) DEFAULT 0
);

CREATE TABLE IF NOT EXISTS `Repair` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `CommentRefurbisher` TEXT,
    `CommentArrivalOfGoods` TEXT,
    `CommentExternal` TEXT,
    `ExternalCosts` DOUBLE DEFAULT 0,
    `State` VARCHAR(255),
    `Type` VARCHAR(255),
    `PreviousExternalRepair` TINYINT(1) DEFAULT 0,
    `Waterdamage` TINYINT(1) DEFAULT 0,
    `AllNsysTestChecked` TINYINT(1) DEFAULT 0,
    `CustomerId` INT
);

CREATE TABLE IF NOT EXISTS `RepairDefect` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `RepairId` INT,
    `Defect` VARCHAR(255)
);

-- Time is text: the program writes yyyy-MM-dd HH:mm:ss, which the monthly report compares with date bounds;
-- KPIHandling finds the OrderCreated/OrderFinished entries, held as dd.MM.yyyy HH:mm:ss, with LIKE '%.MM.yyyy%'.
CREATE TABLE IF NOT EXISTS `RepairOrderHistory` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `RepairNumber` INT,
    `Event` VARCHAR(255),
    `MadeByUser` VARCHAR(255),
    `Time` VARCHAR(255)
);

-- FirstOrderLineId is a string on Objects.Device and is compared with Orderline.Id in SQL.
CREATE TABLE IF NOT EXISTS `Device` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `RepairId` INT,
    `IMEI` VARCHAR(255),
    `Model` VARCHAR(255),
    `Brand` VARCHAR(255),
    `Color` VARCHAR(255),
    `Storage` INT,
    `OpticalCondition` VARCHAR(255),
    `BatteryCapacity` INT,
    `ChargingCycles` INT,
    `TransactionId` INT,
    `FirstOrderLineId` VARCHAR(255),
    `Taxation` VARCHAR(255),
    `IsCellular` TINYINT(1) DEFAULT 0,
    `IsResellable` TINYINT(1) DEFAULT 0
);

-- Price of the preferred spare part per model (MaterialPreferredPart; Part = Battery, Display, Backcover).
CREATE TABLE IF NOT EXISTS `MaterialPreferredPart` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Model` VARCHAR(255),
    `Part` VARCHAR(255),
    `Price` DOUBLE
);

-- Spare parts built into a device (DeviceService.GetSparePartsForDevice reads Type, Brand, Quality).
CREATE TABLE IF NOT EXISTS `SparePart` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Type` VARCHAR(255),
    `Brand` VARCHAR(255),
    `Quality` VARCHAR(255),
    `DeviceId` INT
);

CREATE TABLE IF NOT EXISTS `Return` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderId` INT,
    `DeviceId` INT,
    `MainReturnReason` VARCHAR(255),
    `State` VARCHAR(255),
    `DateCreated` DATETIME,
    `ExternalCosts` DOUBLE DEFAULT 0,
    `IsFMIOn` TINYINT(1) DEFAULT 0,
    `CommentCommissionRefund` TEXT,
    `ProofLinkCommissionRefund` TEXT
);

CREATE TABLE IF NOT EXISTS `ReturnDocument` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `ReturnId` INT,
    `FileName` VARCHAR(255),
    `Base64EncodedString` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `ReturnPriorInformation` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderId` VARCHAR(255),
    `Comment` TEXT
);

CREATE TABLE IF NOT EXISTS `PayLaterInvoice` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `InvoiceNo` VARCHAR(255),
    `PeriodStartDate` DATETIME,
    `InvoiceAmount` DECIMAL(12,2),
    `Type` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `PayLaterIxritorClaimed` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderId` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `PurchaseOrder` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `CustomerName` VARCHAR(255),
    `TrackingNumber` VARCHAR(255),
    `PaymentMethod` VARCHAR(255),
    `Price` DOUBLE,
    `PriceWithoutCommission` DOUBLE,
    `LinkChat` TEXT,
    `LinkListing` TEXT,
    `Comment` TEXT,
    `Status` VARCHAR(255),
    `DateCreated` DATETIME
);

-- Data is Base64 text read back with ToString.
CREATE TABLE IF NOT EXISTS `PurchaseOrderImage` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Data` LONGTEXT,
    `PurchaseOrderId` INT
);

CREATE TABLE IF NOT EXISTS `ServiceOrder` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `PIN` VARCHAR(255),
    `DateCreated` DATETIME,
    `Service` VARCHAR(255),
    `ServiceCost` DECIMAL(12,2),
    `CustomerAcquisitionChannel` VARCHAR(255),
    `DateFinalized` DATETIME
);

CREATE TABLE IF NOT EXISTS `ServiceOrderCustomerAlreadyContactedUs` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Make` VARCHAR(255),
    `ProductType` VARCHAR(255),
    `Model` VARCHAR(255),
    `FallDamage` TINYINT(1) DEFAULT 0,
    `WaterDamage` TINYINT(1) DEFAULT 0,
    `Defects` TEXT,
    `SelectedServices` TEXT,
    `Comment` TEXT,
    `DeviceHistory` TEXT,
    `CustomerName` VARCHAR(255),
    `Phone` VARCHAR(255),
    `DateContacted` DATETIME
);

CREATE TABLE IF NOT EXISTS `RepairServiceDetails` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Model` VARCHAR(255),
    `Name` VARCHAR(255),
    `Quality` VARCHAR(255),
    `Details` TEXT,
    `Price` DECIMAL(12,2),
    `SpecialInformation` TEXT
);

-- ---------------------------------------------------------------------------------------------
-- Customer support
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS `CustomerSupportNote` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `CreatedAt` DATETIME,
    `Author` VARCHAR(255),
    `Text` TEXT,
    `OrderId` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `CustomerSupportTemplate` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Name` VARCHAR(255),
    `Text` TEXT,
    `Case` VARCHAR(255),
    `Action` VARCHAR(255),
    `SalesChannel` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `BackMarketSupportCaseTracking` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderlineId` VARCHAR(255),
    `ClosedManuallyAt` DATETIME
);

-- ---------------------------------------------------------------------------------------------
-- Stock, products, listings
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS `Inventory` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Quantity` INT DEFAULT 0,
    `SKU` VARCHAR(255),
    `Category` VARCHAR(255),
    `Price` DECIMAL(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS `InventoryMovement` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Trigger` VARCHAR(255),
    `Change` INT,
    `InventoryId` INT,
    `DateCreated` DATETIME
);

CREATE TABLE IF NOT EXISTS `InventoryNeedToBeListed` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `SKU` VARCHAR(255),
    `IsListed` TINYINT(1) DEFAULT 0
);

CREATE TABLE IF NOT EXISTS `IxritorListing` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `SalesChannel` VARCHAR(255),
    `MarketplaceIdentifier` VARCHAR(255),
    `InventoryId` INT
);

CREATE TABLE IF NOT EXISTS `Product` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Title` VARCHAR(255),
    `ModelCompatibility` TEXT,
    `Brand` VARCHAR(255),
    `Supplier` VARCHAR(255),
    `EAN` VARCHAR(255),
    `ProductDescription` TEXT,
    `ProductDescriptionShort` TEXT,
    `Category` VARCHAR(255),
    `SubCategory` VARCHAR(255),
    `Link` TEXT,
    `PurchasePrice` DECIMAL(12,2) DEFAULT 0,
    `ShippingProduct` VARCHAR(255),
    `InventoryId` INT
);

CREATE TABLE IF NOT EXISTS `ProductAttribute` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Identifier` VARCHAR(255),
    `Value` TEXT,
    `ProductId` INT
);

-- Data is Base64 text stored as bytes: the reader casts it to byte[].
CREATE TABLE IF NOT EXISTS `ProductImage` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Data` LONGBLOB,
    `ProductId` INT,
    `Position` INT,
    `HostingLink` TEXT
);

CREATE TABLE IF NOT EXISTS `ProductDetails` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Model` VARCHAR(255),
    `Connectivity` TEXT,
    `RAM` TEXT,
    `Features` TEXT,
    `ScreenSize` TEXT,
    `SIMSlot` TEXT,
    `ModelNumber` TEXT,
    `StorageCardFormat` TEXT,
    `FrequencyBand` TEXT,
    `CameraResolution` TEXT,
    `Style` TEXT,
    `ChipsetModel` TEXT
);

CREATE TABLE IF NOT EXISTS `Product_EAN_MPN` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Modell` VARCHAR(255),
    `Farbe` VARCHAR(255),
    `Speicher` INT,
    `MPN` VARCHAR(255),
    `EAN` VARCHAR(255),
    `Region` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `ProductImageHosting` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Model` VARCHAR(255),
    `Color` VARCHAR(255),
    `Link` TEXT
);

CREATE TABLE IF NOT EXISTS `EbayHtmlTemplate` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Name` VARCHAR(255),
    `HtmlContent` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `EbayOAuthState` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `AuthorizationCode` TEXT,
    `AcccessToken` TEXT,
    `ExpiresOn` DATETIME,
    `RefreshToken` TEXT,
    `RefreshTokenExiresOn` DATETIME,
    `TokenType` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `EbaySingleListing` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Defect` TEXT,
    `ImagesRelevant` VARCHAR(255),
    `BatteryCapacity` VARCHAR(255),
    `Price` DOUBLE
);

CREATE TABLE IF NOT EXISTS `MatchingTableSparePartSupplierLink` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Modell` VARCHAR(255),
    `Part` VARCHAR(255),
    `Link` TEXT,
    `MinQuantity` INT
);

-- ---------------------------------------------------------------------------------------------
-- Prices and sales analysis
-- ---------------------------------------------------------------------------------------------

-- Grade holds the enum name (A..F).
CREATE TABLE IF NOT EXISTS `BackMarketPurchasePriceFetching` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Model` VARCHAR(255),
    `Storage` INT,
    `Grade` VARCHAR(255),
    `Price` DECIMAL(12,2),
    `Market` VARCHAR(255),
    `Date` DATETIME
);

CREATE TABLE IF NOT EXISTS `BackMarketSalesPricesFetching` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Model` VARCHAR(255),
    `Storage` INT,
    `OpticalCondition` VARCHAR(255),
    `Price` DECIMAL(12,2),
    `Sku` VARCHAR(255),
    `Date` DATETIME
);

CREATE TABLE IF NOT EXISTS `OrderlinePerformance` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderDate` DATETIME,
    `PurchasePrice` DOUBLE,
    `PurchasePriceFees` DOUBLE,
    `PurchasePriceWithFees` DOUBLE,
    `SalesPrice` DOUBLE,
    `Profit` DOUBLE,
    `Marge` DOUBLE,
    `CostsTotal` DOUBLE,
    `SalesCycle` INT,
    `ProcessingCycle` INT,
    `OrderlineId` INT,
    `DeviceId` INT,
    `OrderId` INT
);

CREATE TABLE IF NOT EXISTS `SalesCycle` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Model` VARCHAR(255),
    `Storage` INT,
    `Color` VARCHAR(255),
    `SalesCycleInDays` INT,
    `DeviceId` INT,
    `OrderlineId` INT,
    `DateShipped` DATETIME
);

CREATE TABLE IF NOT EXISTS `SalesReportEntry` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `SaleDate` DATETIME,
    `SalesChannel` VARCHAR(255),
    `ExternalOrderNumber` VARCHAR(255),
    `SalesMarket` VARCHAR(255),
    `Brand` VARCHAR(255),
    `Product` VARCHAR(255),
    `Storage` INT,
    `SalesCondition` VARCHAR(255),
    `SalesPrice` DECIMAL(12,2),
    `RepairId` INT,
    `PurchasePrice` DECIMAL(12,2),
    `PurchasePriceVariable` DECIMAL(12,2),
    `PurchasePriceTotal` DECIMAL(12,2),
    `SourcingChannel` VARCHAR(255),
    `SourcingExternalOrderId` VARCHAR(255),
    `SourcingGrade` VARCHAR(255),
    `SourcingMarket` VARCHAR(255),
    `IsCounterOffer` TINYINT(1),
    `VariableCosts` DECIMAL(12,2),
    `ContributionMarginI` DECIMAL(12,2),
    `ContributionMarginRate` DECIMAL(12,2),
    `SalesTax` DECIMAL(12,2),
    `Profit` DECIMAL(12,2),
    `ProfitMargin` DECIMAL(12,2),
    `SalesCycle` INT,
    `ProcessingCycle` INT,
    `UsedSpareParts` TEXT,
    `RepairType` VARCHAR(255),
    `RepairTime` INT,
    `SyncedAt` DATETIME
);

-- ---------------------------------------------------------------------------------------------
-- Bank and cash flow
-- ---------------------------------------------------------------------------------------------

-- Scalar fields of APIHandler/Qonto/QontoModels.cs QontoTransaction (OwnId = Id).
CREATE TABLE IF NOT EXISTS `QontoTransaction` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `TransactionId` VARCHAR(255),
    `Amount` DOUBLE,
    `AmountCents` INT,
    `Currency` VARCHAR(255),
    `SettledBalance` DOUBLE,
    `SettledBalanceCents` INT,
    `LocalAmount` DOUBLE,
    `LocalAmountCents` INT,
    `Side` VARCHAR(255),
    `OperationType` VARCHAR(255),
    `LocalCurrency` VARCHAR(255),
    `Label` VARCHAR(255),
    `SettledAt` DATETIME,
    `EmittedAt` DATETIME,
    `UpdatedAt` DATETIME,
    `Status` VARCHAR(255),
    `Note` TEXT,
    `Reference` TEXT,
    `VatAmount` DOUBLE,
    `VatAmountCents` INT,
    `VatRate` DOUBLE,
    `InitiatorId` VARCHAR(255),
    `AttachmentLost` TINYINT(1) DEFAULT 0,
    `AttachmentRequired` TINYINT(1) DEFAULT 0,
    `CardLastDigits` VARCHAR(255),
    `Category` VARCHAR(255),
    `SubjectType` VARCHAR(255),
    `BankAccountId` VARCHAR(255),
    `IsExternalTransaction` TINYINT(1) DEFAULT 0
);

-- Fields of Services/CashflowNewApproach/CashflowCalculation.cs.
CREATE TABLE IF NOT EXISTS `CashflowCalculation` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `StartDate` DATETIME,
    `EndDate` DATETIME,
    `BudgetPurchaseDevices` DOUBLE,
    `BudgetPurchaseSpareParts` DOUBLE,
    `MonthlyCosts` DOUBLE,
    `Puffer` DOUBLE,
    `AveragePayout` DOUBLE,
    `SparePartRate` DOUBLE,
    `ActualPurchaseDevices` DOUBLE,
    `ActualPurchaseSpareParts` DOUBLE,
    `Comment` TEXT
);

-- ---------------------------------------------------------------------------------------------
-- Monthly reporting (written by ReportingObjectService, read by DataFetcher/FormatDataTable)
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS `CostEntry` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `Name` VARCHAR(255),
    `Category` VARCHAR(255),
    `Amount` DOUBLE
);

CREATE TABLE IF NOT EXISTS `RevenueStream` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `SalesChannel` VARCHAR(255),
    `Revenue` DOUBLE
);

CREATE TABLE IF NOT EXISTS `Sourcing` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `SourcingChannel` VARCHAR(255),
    `PurchasedDevices` INT
);

CREATE TABLE IF NOT EXISTS `RelationProfitRevenue` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `Profit` DOUBLE,
    `Revenue` DOUBLE
);

CREATE TABLE IF NOT EXISTS `ProfitStream` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `ProfitSource` VARCHAR(255),
    `Profit` DOUBLE
);

CREATE TABLE IF NOT EXISTS `Margin` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `Value` DOUBLE
);

CREATE TABLE IF NOT EXISTS `DebtCapital` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `Institute` VARCHAR(255),
    `BorrowedAmount` DOUBLE
);

CREATE TABLE IF NOT EXISTS `DeviceSoldProfitCost` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `SoldDevices` INT,
    `CostsPerDevice` DOUBLE,
    `ProfitPerDevice` DOUBLE
);

CREATE TABLE IF NOT EXISTS `StoragedDevices` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `User` VARCHAR(255),
    `Count` INT
);

CREATE TABLE IF NOT EXISTS `RepairFinishedDevice` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `User` VARCHAR(255),
    `Count` INT
);

-- ReimbursementRate is the percentage of returned devices. Reimbursements and Revenue are
-- set only by the old UploadData.
CREATE TABLE IF NOT EXISTS `RelationReimbursementsRevenue` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `DevicesSold` INT DEFAULT 0,
    `DevicesReturned` INT DEFAULT 0,
    `ReimbursementRate` DOUBLE DEFAULT 0,
    `Reimbursements` DOUBLE,
    `Revenue` DOUBLE
);

-- Report objects of Models/Reporting with no reader yet: tables named after their classes.
CREATE TABLE IF NOT EXISTS `BusinessRevenueStream` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `Stream` VARCHAR(255),
    `Value` DOUBLE
);

CREATE TABLE IF NOT EXISTS `TotalProfit` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `ProfitBeforeCosts` DOUBLE,
    `ProfitAfterCosts` DOUBLE
);

CREATE TABLE IF NOT EXISTS `MonthlyReport_Services_OrderVolumeAcquisitionChannel` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `AcquisitionChannel` VARCHAR(255),
    `Count` INT
);

CREATE TABLE IF NOT EXISTS `MonthlyReport_Services_AvgSalesAndProfit` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `AvgSales` DOUBLE,
    `AvgProfit` DOUBLE
);

CREATE TABLE IF NOT EXISTS `MonthlyReport_Services_Margin` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `Value` DOUBLE
);

CREATE TABLE IF NOT EXISTS `MonthlyReport_Services_ProfitVsSales` (
    `Id` INT AUTO_INCREMENT PRIMARY KEY,
    `Year` INT,
    `Month` INT,
    `Profit` DOUBLE,
    `Sales` DOUBLE
);

-- Quarterly views for DataFetcher (filter on Year and Quarter): counts and amounts are summed,
-- rates are recomputed or averaged, debt capital is the value of the quarter's last month.

CREATE OR REPLACE VIEW `QuarterRevenueStream` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, `SalesChannel`, SUM(`Revenue`) AS `Revenue`
    FROM `RevenueStream`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1, `SalesChannel`;

CREATE OR REPLACE VIEW `QuarterSourcing` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, `SourcingChannel`, SUM(`PurchasedDevices`) AS `PurchasedDevices`
    FROM `Sourcing`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1, `SourcingChannel`;

CREATE OR REPLACE VIEW `QuarterRelationProfitRevenue` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, SUM(`Profit`) AS `Profit`, SUM(`Revenue`) AS `Revenue`
    FROM `RelationProfitRevenue`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1;

CREATE OR REPLACE VIEW `QuarterProfitStream` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, `ProfitSource`, SUM(`Profit`) AS `Profit`
    FROM `ProfitStream`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1, `ProfitSource`;

CREATE OR REPLACE VIEW `QuarterMargin` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, AVG(`Value`) AS `Value`
    FROM `Margin`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1;

CREATE OR REPLACE VIEW `QuarterDebtCapital` AS
    SELECT d.`Year`, (d.`Month` - 1) DIV 3 + 1 AS `Quarter`, d.`Institute`, d.`BorrowedAmount`
    FROM `DebtCapital` d
    WHERE d.`Month` = (SELECT MAX(d2.`Month`) FROM `DebtCapital` d2
                       WHERE d2.`Year` = d.`Year` AND d2.`Institute` = d.`Institute`
                         AND (d2.`Month` - 1) DIV 3 = (d.`Month` - 1) DIV 3);

CREATE OR REPLACE VIEW `QuarterDeviceSoldProfitCost` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, SUM(`SoldDevices`) AS `SoldDevices`,
           COALESCE(SUM(`CostsPerDevice` * `SoldDevices`) / NULLIF(SUM(`SoldDevices`), 0), 0) AS `CostsPerDevice`,
           COALESCE(SUM(`ProfitPerDevice` * `SoldDevices`) / NULLIF(SUM(`SoldDevices`), 0), 0) AS `ProfitPerDevice`
    FROM `DeviceSoldProfitCost`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1;

CREATE OR REPLACE VIEW `QuarterStoragedDevices` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, `User`, SUM(`Count`) AS `Count`
    FROM `StoragedDevices`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1, `User`;

CREATE OR REPLACE VIEW `QuarterRepairFinishedDevice` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, `User`, SUM(`Count`) AS `Count`
    FROM `RepairFinishedDevice`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1, `User`;

CREATE OR REPLACE VIEW `QuarterRelationReimbursementsRevenue` AS
    SELECT `Year`, (`Month` - 1) DIV 3 + 1 AS `Quarter`, SUM(`DevicesSold`) AS `DevicesSold`,
           SUM(`DevicesReturned`) AS `DevicesReturned`,
           COALESCE(ROUND(SUM(`DevicesReturned`) / NULLIF(SUM(`DevicesSold`), 0) * 100, 2), 0) AS `ReimbursementRate`
    FROM `RelationReimbursementsRevenue`
    GROUP BY `Year`, (`Month` - 1) DIV 3 + 1;

-- ---------------------------------------------------------------------------------------------
-- Rows the program expects to exist
-- ---------------------------------------------------------------------------------------------

INSERT INTO `Config` (`Typ`, `Nummer`)
    SELECT 'WorkflowBlockedStatus', '0' FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM `Config` WHERE `Typ` = 'WorkflowBlockedStatus');

INSERT INTO `Config` (`Typ`, `Nummer`)
    SELECT 'IsPurchaseOnline', 'yes' FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM `Config` WHERE `Typ` = 'IsPurchaseOnline');

INSERT INTO `Config` (`Typ`, `Nummer`)
    SELECT 'EbayApiToken', '' FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM `Config` WHERE `Typ` = 'EbayApiToken');

-- CreationShippingDocuments rewrites the name to 'Versanddokumente dd.MM HH:mm' on each run.
INSERT INTO `BgWorkerStatus` (`Name`, `Status`)
    SELECT 'Versanddokumente', '0' FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM `BgWorkerStatus` WHERE `Name` LIKE 'Versanddokumente%');

-- Company master data (row 1 and its address), loaded at program start.
INSERT IGNORE INTO `Address` (`Id`, `FirstName`, `LastName`, `CompanyName`, `Street`, `HouseNumber`, `AdditionalInfo`, `ZipCode`, `City`, `Country`)
    VALUES (1, '', '', 'Muster Recommerce GmbH', 'Musterstraße 1', 0, '', '12345', 'Musterstadt', 'DE');

INSERT IGNORE INTO `MasterData` (`Id`, `CompanyName`, `CompanyNameOfficial`, `VatId`, `AddressId`, `Phone`, `Email`)
    VALUES (1, 'Muster Recommerce', 'Muster Recommerce GmbH', 'DE123456789', 1, '+49 30 1234567', 'info@muster-recommerce.example');

-- The employees whose work times the dashboard lists: the users of MainUserConsts.
INSERT IGNORE INTO `Employee` (`Id`, `Name`, `Department`, `HasOvertimeAccount`, `OverTimeBalance`, `FixHoursPerMonth`)
    VALUES (1, 'Alex', 'Verwaltung', 1, '00:00:00', 160), (2, 'Jordan', 'Fulfillment', 1, '00:00:00', 160), (3, 'Sam', 'Refurbishment', 0, '00:00:00', 80);

-- Accessory listing description read by EbayListingDescription (template Id 2).
INSERT IGNORE INTO `EbayHtmlTemplate` (`Id`, `Name`, `HtmlContent`)
    VALUES (2, 'Zubehör', '<html><body><h1>{title}</h1><p>{shortDescription}</p><div>{description}</div><!-- DYNAMISCHE_BILDER --><p>Preis: {price} EUR</p></body></html>');
