/*
 * Drives the goods-arrival workflow end to end and checks the rows and Back Market state it leaves
 * behind. Receive fills the static workflow state in order: current user, buy-back order, derived
 * workflow data, optical condition, color and repair state. It then runs the technical
 * counter-offer check per defect and books the device through DBCreator. The tests read the stored
 * order, device, repair, transaction, history, time and image rows back through the services and
 * DBManager. The theories at the end call the grade rules directly. Because the workflow state is
 * static, each test relies on Receive or its own setup overwriting it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods;
using EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic;
using EigenbelegToolAlpha.UI.Workflows.CounterOffer;
using OfficeOpenXml;
using MySql.Data.MySqlClient;
using Xunit;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so tests sharing the database and the
    /// static workflow fields here and in CustomerSupportRequestTests do not interleave.
    /// </summary>
    [Collection("Database")]
    public class ArrivalOfGoodsTests
    {
        /// <summary>Loads the buy-back order as the workflow does and books the device through DBCreator.</summary>
        private static int Receive(string orderPublicId, string condition, string[] defects, string imei)
        {
            UserFileManagement.CurrentUser = "Tester";
            DataCollection.BuybackOrder = new BackMarketAPIHandler().GetBuyBackOrder(orderPublicId);
            // Must follow the BuybackOrder assignment, because the grade, model, brand and storage
            // used below are read from the WorkflowData it produces.
            LogicHelper.DetermineWorkflowData();
            ArrivalOfGoodsWorkflow.opticalCondition = condition;
            ArrivalOfGoodsWorkflow.color = "Blau";
            ArrivalOfGoodsWorkflow.repairState = RepairStates.Tested.Value;
            var checker = new CounterOfferChecker();
            // Each defect is checked against the grade the order was listed with. Hits accumulate
            // in the static CounterOfferChecker.DetectedCounterOffers, not on the instance.
            foreach (string defect in defects)
                checker.CheckTechnicalDeviation(defect, DataCollection.WorkflowData.Grade);
            // Each detected item becomes a CounterOfferReason carrying its identifier, its Reason
            // as the name, and three image bytes. With one defect, the arrival test expects
            // exactly one Images row for the order.
            DataCollection.CounterOfferReasons = CounterOfferChecker.DetectedCounterOffers
                .ConvertAll(item => new UI.Workflows.ArrivalOfGoods.Logic.CounterOfferReason { Identifier = item.Identifier, Name = item.Reason, ImageData = new byte[] { 1, 2, 3 } });

            // The arrival time is five minutes back; the battery is passed as the text "87 %",
            // which the first test expects stored as the number 87.
            new DBCreator().CreateObjectsDB(DateTime.Now.AddMinutes(-5), "Kratzer am Rahmen", defects, imei,
                DataCollection.WorkflowData.Model, DataCollection.WorkflowData.Brand, DataCollection.WorkflowData.Storage, "87 %", 120, true);
            // The repair id is read from the static DBCreator.device that CreateObjectsDB left
            // behind.
            return DBCreator.device.RepairId;
        }

        [Fact]
        public void ArrivalStoresOrderTransactionDeviceRepairHistoryTimeAndImages()
        {
            int repairId = Receive("BB-2026-000301", "Gut", new[] { "Lautsprecher" }, "356000000000301");
            var db = new DBManager();

            var buyBack = new BuyBackOrderService(db).GetBuyBackOrderByOrderId("BB-2026-000301");
            Assert.Equal(Grade.C, buyBack.BuyBackGrade);
            Assert.Equal("technical", buyBack.CounterOfferReasons);
            var device = new DeviceService(db).GetDeviceByRepairId(repairId);
            Assert.Equal(("iPhone 12", "Apple", 64, "Gut", 87), (device.Model, device.Brand, device.Storage, device.Condition, device.BatteryCapacity));
            Assert.Equal(buyBack.TransactionId, device.TransactionId);
            var repair = new RepairService(db).GetRepairById(repairId);
            Assert.Equal(new List<string> { "Lautsprecher" }, repair.Defects);
            Assert.Equal(RepairStates.Tested.Value, repair.State);
            // Exactly one purchase transaction of type 'Einkauf' must carry the order reference,
            // and its id must be the one stored on the order.
            Assert.Equal(1, db.CountQuery("SELECT COUNT(*) FROM `Transaction` WHERE `Id` = @id AND `Reference` = 'BB-2026-000301' AND `Type` = 'Einkauf'", new MySqlParameter("@id", buyBack.TransactionId)));
            Assert.Equal(1, db.CountQuery("SELECT COUNT(*) FROM `RepairOrderHistory` WHERE `RepairNumber` = @repair AND `Event` = @event", new MySqlParameter("@repair", repairId), new MySqlParameter("@event", RepairStates.Tested.Value)));
            Assert.Equal(1, db.CountQuery("SELECT COUNT(*) FROM `TimeTracking` WHERE `RepairId` = @repair AND `Task` = 'Warenannahme'", new MySqlParameter("@repair", repairId)));
            Assert.Equal(1, db.CountQuery("SELECT COUNT(*) FROM `Images` WHERE `BuyBackOrderId` = @id", new MySqlParameter("@id", buyBack.Id)));
            // After a completed arrival, the WorkflowBlockedStatus entry in Config is expected to
            // read 0.
            Assert.Equal(0, db.ExecuteQueryWithResult("Config", "Nummer", "Typ", "WorkflowBlockedStatus"));
        }

        [Fact]
        public void DefectiveDeviceGetsCounterOfferAtPriceOfRealGrade()
        {
            // The catalog file must exist before the decision is made, since its row describes the
            // test device.
            WriteTradeInCatalog();
            int repairId = Receive("BB-2026-000350", "Sehr Gut", new[] { "Lautsprecher" }, "356000000000350");

            // A decision is made for the single repair id; the expected result pairs purchase
            // grade C at 260 with downrank grade E at 120.
            CounterOfferDecision decision = new CounterOfferDecisionMaker().ProcessPotentialCounterOffers(new List<int> { repairId })[0];
            Assert.Equal((Grade.C, Grade.E, 260m, 120m, true),
                (decision.PurchaseGrade, decision.DownrankGrade, decision.PurchasePrice, decision.DownrankPrice, decision.IsCounterOffer));

            // Proposing the counter offer must set the order's status to COUNTER_OFFER at the
            // downrank price, both at Back Market and in the local BuyBackOrder row.
            Assert.True(ArrivalOfGoodsWorkflow.ProposeCounterOffer(decision));
            var order = new BackMarketAPIHandler().GetBuyBackOrder("BB-2026-000350");
            Assert.Equal(("COUNTER_OFFER", 120m), (order.Status, order.CounterOfferPrice.Value));
            Assert.Equal(120, new BuyBackOrderService(new DBManager()).GetBuyBackOrderByOrderId("BB-2026-000350").CounterOfferPrice);
        }

        [Fact]
        public void EachSelectedOpticalDefectGetsItsOwnCounterOfferAndCancellingGetsNone()
        {
            // No order is loaded here; the listed grade A and the optical condition are set
            // directly.
            DataCollection.WorkflowData = new WorkflowData { Grade = Grade.A };
            ArrivalOfGoodsWorkflow.opticalCondition = "Sehr Gut";
            var checker = new CounterOfferChecker();

            // The callback selects the first two list entries and presses OK. The expected
            // identifiers come back in that order, one counter offer per selected entry.
            FormDriver.Click(checker.CheckOpticalDeviation, dialog =>
            {
                var list = FormDriver.Field<System.Windows.Forms.ListBox>(dialog, "listBox");
                list.SetSelected(0, true);
                list.SetSelected(1, true);
                FormDriver.Field<System.Windows.Forms.Button>(dialog, "btn_OK").PerformClick();
                return true;
            });
            Assert.Equal(new[] { CounterOfferCatalog.OpticalCase, CounterOfferCatalog.OpticalDisplay }, CounterOfferChecker.DetectedCounterOffers.ConvertAll(item => item.Identifier));

            // Clicking without a dialog callback is the case the test name calls cancelling. The
            // static list must then be empty, so the earlier two entries must not survive the new
            // checker or the cancel.
            checker = new CounterOfferChecker();
            FormDriver.Click(checker.CheckOpticalDeviation);
            Assert.Empty(CounterOfferChecker.DetectedCounterOffers);
        }

        /// <summary>Back Market's trade-in catalog (sheet "Smartphones", data from row 5) with the row of the test device.</summary>
        private static void WriteTradeInCatalog()
        {
            // The path is relative to the working directory of the test run.
            Directory.CreateDirectory("Resources");
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Smartphones");
                sheet.Cells[1, 1].Value = "Trade-in Catalog EU";
                // The twelve values fill row 5, columns 1 to 12; EPPlus counts cells from 1, hence
                // row[column - 1].
                object[] row = { "EU", "Smartphones", "Apple", "iPhone 13", "128", "4", "", "EUR", "", "", "bbbb0000-0000-0000-0000-000000000350", "NOT_FUNCTIONAL_USED" };
                for (int column = 1; column <= row.Length; column++)
                    sheet.Cells[5, column].Value = row[column - 1];
                package.SaveAs(new FileInfo(Path.Combine("Resources", "Trade-in_Catalog_EU.xlsx")));
            }
        }

        /// <summary>
        /// A deviation exists only when the condition is worse than the listed grade. "Sehr Gut"
        /// falls below A, while "Akzeptabel" does not fall below D.
        /// </summary>
        [Theory]
        [InlineData("Wie Neu", Grade.A, false)]
        [InlineData("Sehr Gut", Grade.A, true)]
        [InlineData("Akzeptabel", Grade.D, false)]
        public void ConditionDeviatesWhenWorseThanListedGrade(string condition, Grade listed, bool deviation)
        {
            Assert.Equal(deviation, IsConditionDeviation(condition, listed));
        }

        /// <summary>
        /// The speaker defect needs a counter offer at listed grades C and D but not E. Broken
        /// display glass needs one at E but not at D or F.
        /// </summary>
        [Theory]
        [InlineData("Lautsprecher", Grade.C, true)]
        [InlineData("Display Glas Bruch", Grade.D, false)]
        [InlineData("Lautsprecher", Grade.D, true)]
        [InlineData("Lautsprecher", Grade.E, false)]
        [InlineData("Display Glas Bruch", Grade.E, true)]
        [InlineData("Display Glas Bruch", Grade.F, false)]
        public void DefectRequiresCounterOfferWhenListedGradeExcludesIt(string defect, Grade listed, bool required)
        {
            Assert.Equal(required, IsCounterOfferRequired(defect, listed));
        }

        /// <summary>
        /// Defects are split on ';' with empty parts dropped, so "" yields an empty list and the
        /// grade follows the condition alone. Any listed defect decides the grade whatever the
        /// condition: backcover glass gives D, Face ID E, and Face ID with display glass F.
        /// </summary>
        [Theory]
        [InlineData("", "Sehr Gut", Grade.B)]
        [InlineData("", "Akzeptabel", Grade.C)]
        [InlineData("Backcover Glas", "Wie Neu", Grade.D)]
        [InlineData("Face ID", "Wie Neu", Grade.E)]
        [InlineData("Face ID;Display Glas Bruch", "Gut", Grade.F)]
        public void RealGradeFollowsDefectsThenCondition(string defects, string condition, Grade grade)
        {
            Assert.Equal(grade, GetDropdownGrade(new List<string>(defects.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)), condition));
        }
    }
}
