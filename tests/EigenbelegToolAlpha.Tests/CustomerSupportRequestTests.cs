/*
 * Tests answering customer support requests per sales channel and the buy-back actions of the
 * support logic. Back Market care-folder replies go through the HandlingCustomerSupportRequest
 * form. eBay and Kaufland replies go straight through CustomerSupportLogic.SendMessage. Results
 * are checked by reading the ticket back through the API handlers and by checking whether the
 * inbox still lists the request. FormDriver.Click runs an action and returns the message texts
 * shown meanwhile, optionally handing each dialog to a callback. The buy-back tests first create a
 * transaction, repair and device through AddBuyBackDevice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.UI.Customers.CustomerSupport;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class CustomerSupportRequestTests
    {
        [Fact]
        public void CareFolderReplyReachesBackMarketAndClosingHidesTheCase()
        {
            // The same inbox is queried again after the reply, to show the case has left the open
            // list.
            var inbox = new CustomerSupportInbox();
            var request = inbox.GetOpenRequests(SalesChannel.backMarket).Single(r => r.TicketIdAPI == "601");

            using (var form = new HandlingCustomerSupportRequest(request))
            {
                // Showing the form through FormDriver loads the chat history; the case is expected
                // to hold one client message.
                FormDriver.Click(form.Show);
                Assert.Equal("Der Bildschirm flackert seit gestern.", request.ChatHistory.Single().Body);
                FormDriver.Field<TextBox>(form, "textBox_message").Text = "Bitte schicken Sie uns das Gerät.";
                var messages = FormDriver.Click(FormDriver.Field<Button>(form, "btn_SendMessage"));
                Assert.Contains(messages, m => m.StartsWith("Nachricht erfolgreich gesendet."));
            }

            // The reply must arrive as the last message of care folder 601.
            Assert.Equal("Bitte schicken Sie uns das Gerät.", new BackMarketAPIHandler(false).GetCareFolderDetail(601).Messages.Last().Message);
            // A tracking entry for orderline 2001 is expected once the reply has been sent.
            Assert.Contains(new BackMarketSupportCaseTrackingService(new DBManager()).GetAllTrackingsList(), t => t.OrderlineId == "2001");
            Assert.DoesNotContain(inbox.GetOpenRequests(SalesChannel.backMarket), r => r.TicketIdAPI == "601");
        }

        [Fact]
        public void FailedCareFolderReplyLeavesTheCaseOpen()
        {
            // Built directly instead of taken from the inbox. Sending to it is expected to fail
            // and to add no tracking entry for its order.
            var request = new CustomerSupportRequest
            {
                Channel = SalesChannel.backMarket,
                OrderId = "2999",
                TicketIdAPI = "699",
                ChatHistory = new System.Collections.Generic.List<ChatEntry> { new ChatEntry { Author = "client", Body = "Wo bleibt mein Gerät?", Date = DateTime.Now } }
            };

            using (var form = new HandlingCustomerSupportRequest(request))
            {
                FormDriver.Click(form.Show);
                FormDriver.Field<TextBox>(form, "textBox_message").Text = "Es ist unterwegs.";
                var messages = FormDriver.Click(FormDriver.Field<Button>(form, "btn_SendMessage"));
                Assert.Contains(messages, m => m.StartsWith("Fehler beim Senden"));
            }

            Assert.DoesNotContain(new BackMarketSupportCaseTrackingService(new DBManager()).GetAllTrackingsList(), t => t.OrderlineId == "2999");
        }

        [Fact]
        public void EbayAnswerWithAPictureGoesThroughFirebaseAndAnswersTheQuestion()
        {
            var inbox = new CustomerSupportInbox();
            var request = inbox.GetOpenRequests(SalesChannel.ebay).Single(r => r.TicketIdAPI == "EB-MSG-5001");
            // The reply carries one three-byte attachment named as a PNG file.
            request.SendMessage = new SendSupportMessageCommand { Body = "Die Akkukapazität liegt bei 91 %.", Files = new System.Collections.Generic.List<UploadFile> { new UploadFile { FileName = "akku.png", Content = new byte[] { 1, 2, 3 } } } };

            var result = new CustomerSupportLogic().SendMessage(request);

            // ErrorMessage is passed as the assertion message so a failure shows the reason.
            Assert.True(result.Success, result.ErrorMessage);
            Assert.DoesNotContain(inbox.GetOpenRequests(SalesChannel.ebay), r => r.TicketIdAPI == "EB-MSG-5001");
        }

        [Fact]
        public void KauflandTicketReplyIsPostedToTheTicket()
        {
            var request = new CustomerSupportInbox().GetOpenRequests(SalesChannel.kaufland).Single(r => r.TicketIdAPI == "KT-3001");
            Assert.Equal("Jonas Becker", request.CustomerName);
            request.SendMessage = new SendSupportMessageCommand { Body = "Bitte senden Sie uns das Gerät zurück." };

            Assert.True(new CustomerSupportLogic().SendMessage(request).Success);
            // The reply must be the last message of the Kaufland ticket.
            Assert.Equal("Bitte senden Sie uns das Gerät zurück.", new KauflandAPIHandler().GetKauflandTicketDetail("KT-3001").Messages.Last().Text);
        }

        [Fact]
        public void UnknownChannelIsRefused()
        {
            // A channel outside those handled is answered with this exact error message.
            var result = new CustomerSupportLogic().SendMessage(new CustomerSupportRequest { Channel = "amazon", SendMessage = new SendSupportMessageCommand { Body = "x" } });

            Assert.Equal("Channel unsupported", result.ErrorMessage);
        }

        [Fact]
        public void FindMyPhoneCheckShowsTheLookupOfTheBuyBackDevice()
        {
            var request = new CustomerSupportRequest { Channel = "BuyBack", OrderId = "BB-2026-000391" };
            AddBuyBackDevice(request.OrderId, "356789012345678");
            var logic = new CustomerSupportLogic();

            // The "Loading..." box closes itself once the lookup had its 7 seconds.
            var messages = FormDriver.Click(() => logic.FindMyPhoneCheck(request), dialog => dialog.Text == "Loading...");

            // All three lookup lines must appear together in a single message.
            Assert.Contains(messages, m => m.Contains("- IMEI: 356789012345678") && m.Contains("- Find My iPhone: On") && m.Contains("- Blacklist Status: Off"));
        }

        [Fact]
        public void PayingTheBuyBackOrderValidatesItAndWritesTheRepairHistory()
        {
            var request = new CustomerSupportInbox().GetOpenRequests("BuyBack").Single(r => r.OrderId == "BB-2026-000390");
            int repairId = AddBuyBackDevice(request.OrderId, "356789012345679");
            // The current user is set before paying, as the repair history entry is written under
            // it.
            UserFileManagement.CurrentUser = "Alex";

            var messages = FormDriver.Click(() => new CustomerSupportLogic().PayBuyBackOrder(request));

            Assert.Contains("Erfolgreich freigesetzt.", messages);
            Assert.Equal("PAID", new BackMarketAPIHandler(false).GetBuyBackOrder(request.OrderId).Status);
            // The history event read for the repair must be BuybackPaid.
            Assert.Equal(RepairStates.BuybackPaid.Value, new DBManager().ExecuteQueryWithResultString("RepairOrderHistory", "Event", "RepairNumber", repairId.ToString()));
        }

        [Fact]
        public void PayingAnOrderUnknownHereIsRefused()
        {
            var messages = FormDriver.Click(() => new CustomerSupportLogic().PayBuyBackOrder(new CustomerSupportRequest { Channel = "BuyBack", OrderId = "BB-UNBEKANNT" }));

            // Without a local entry for the order, exactly one message is shown and payment is
            // refused.
            Assert.Equal(new[] { "Zu der BuyBack Order wurde kein Eintrag in unserem System gefunden.\r\nBezahlung zurückgewiesen." }, messages);
        }

        /// <summary>
        /// Creates the transaction with the order as its reference, reads its id back by that
        /// reference, then adds a repair in state Arrived and takes the last repair id. The device
        /// links both and carries the IMEI. The ids are read right after their inserts; tests in
        /// this collection run one at a time, so their inserts cannot come between.
        /// </summary>
        private static int AddBuyBackDevice(string reference, string imei)
        {
            var db = new DBManager();
            new TransactionService(db).AddTransaction(new Transaction { Reference = reference, Date = DateTime.Now, BankTransactionDate = DateTime.Now, Type = "Ankauf" });
            int transactionId = new TransactionService(db).GetTransactionByReference(reference).Id;
            new RepairService(db).AddRepair(new Repair { State = RepairStates.Arrived.Value, Type = "BuyBack", Defects = new System.Collections.Generic.List<string>() });
            int repairId = new RepairService(db).GetLastRepairId();
            new DeviceService(db).AddDevice(new Device { RepairId = repairId, TransactionId = transactionId, IMEI = imei, Model = "iPhone 12", Brand = "Apple" });
            return repairId;
        }
    }
}
