/*
 * Drives the purchase-order and return-note screens through FormDriver. Forms are shown, private
 * controls and fields are fetched by name, and a button click returns the messages the screen
 * would have displayed. The counter test reads the three labels before and after adding orders, so
 * rows already in the table don't change the result. The image test saves an order with a PNG and
 * reopens it for editing. The return-note test checks which notes the screen refuses and that only
 * one is stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.ConstsAndEnums.PurchaseOrder;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.UI.Purchase_Orders;
using EigenbelegToolAlpha.UI.Returns;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class PurchaseOrderAndReturnNoteTests
    {
        /// <summary>
        /// Every column the service writes gets a value, with empty strings rather than nulls. Only
        /// tracking number, status and creation time vary, since those decide the counters.
        /// </summary>
        private static void AddPurchaseOrder(string trackingNumber, string status, DateTime created)
        {
            new PurchaseOrderService(new DBManager()).AddPurchaseOrder(new PurchaseOrder
            {
                CustomerName = "Zähler Test", TrackingNumber = trackingNumber, PaymentMethod = PurchaseOrderPaymentMethod.PayPal,
                Price = 100, PriceWithoutCommission = 95, LinkChat = "", LinkListing = "", Comment = "", Status = status, DateCreated = created
            });
        }

        /// <summary>The three counters of the screen: missing tracking number, Problemfall, Unterwegs older than 10 days.</summary>
        private static int[] Counters()
        {
            // The using block disposes each form after its labels are read.
            using (var form = new PurchaseOrderManagement())
            {
                form.Show();
                // Each label reads "caption: number", and the text after the first colon is
                // parsed. A caption with a colon of its own would make int.Parse fail.
                return new[] { "lbl_missingTrackingNo", "lbl_problemCases", "lbl_notReceivedTenDays" }
                    .Select(name => int.Parse(FormDriver.Field<Label>(form, name).Text.Split(':')[1].Trim())).ToArray();
            }
        }

        [Fact]
        public void CountersCountOnlyOrdersPastTheirBoundary()
        {
            // With an empty table the screen shows a message box on load, so one order is there first.
            AddPurchaseOrder("00340434", PurchaseOrderStatus.Done, DateTime.Now);
            int[] before = Counters();

            // A tracking number of a single space is expected to count as missing, which raises
            // the first counter. The later orders all have a tracking number.
            AddPurchaseOrder(" ", PurchaseOrderStatus.Done, DateTime.Now);
            AddPurchaseOrder("1", PurchaseOrderStatus.Done, DateTime.Now);
            AddPurchaseOrder("2", PurchaseOrderStatus.Problem, DateTime.Now);
            // Sent 10 days and 5 minutes ago is past the 10-day boundary and counted. The next
            // order, sent 9 days 23 hours 55 minutes ago, is not, so the third counter rises by
            // one.
            AddPurchaseOrder("4", PurchaseOrderStatus.Sent, DateTime.Now.AddDays(-10).AddMinutes(-5));
            AddPurchaseOrder("5", PurchaseOrderStatus.Sent, DateTime.Now.AddDays(-10).AddMinutes(5));

            int[] after = Counters();
            // The change is taken element by element as after minus before. For example, before
            // {3, 2, 0} and after {4, 3, 1} give {1, 1, 1}.
            Assert.Equal(new[] { 1, 1, 1 }, after.Zip(before, (a, b) => a - b).ToArray());
        }

        [Fact]
        public void PurchaseOrderWithImageIsSavedAndShownAgainOnEdit()
        {
            byte[] png;
            // A blank 40×30 PNG is built in memory, so its exact bytes and size can be compared
            // after the save and reload.
            using (var bitmap = new Bitmap(40, 30))
            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }

            List<string> messages;
            using (var form = new CreateEditPurchaseOrder())
            {
                form.Show();
                FormDriver.Field<TextBox>(form, "textBox_customerName").Text = "Bild Test";
                // The price uses a decimal comma, and the edit form must show the same "120,50"
                // text again.
                FormDriver.Field<TextBox>(form, "textBox_price").Text = "120,50";
                FormDriver.Field<TextBox>(form, "textBox_priceWithoutCommission").Text = "115";
                // The image goes straight into the form's _tempImages list, which Save is expected
                // to store together with the order.
                FormDriver.Field<List<PurchaseOrderImage>>(form, "_tempImages").Add(new PurchaseOrderImage { Data = png });
                messages = FormDriver.Click(FormDriver.Field<Button>(form, "btn_Save"));
            }
            Assert.Equal("Ankauf erfolgreich gespeichert.", messages.Single());

            // The newest purchase order id is taken as the one just saved, which holds because the
            // Database collection keeps other tests from inserting in between.
            int id = new PurchaseOrderService(new DBManager()).GetLastId();
            // Show is never called here, so the fields and the image panel must already be filled
            // when the edit constructor returns.
            using (var form = new CreateEditPurchaseOrder(id))
            {
                Assert.Equal("Bild Test", FormDriver.Field<TextBox>(form, "textBox_customerName").Text);
                Assert.Equal("120,50", FormDriver.Field<TextBox>(form, "textBox_price").Text);
                Assert.Equal(png, FormDriver.Field<List<PurchaseOrderImage>>(form, "_tempImages").Single().Data);
                var shown = FormDriver.Field<FlowLayoutPanel>(form, "_imagePanel").Controls.OfType<PictureBox>().Single();
                Assert.Equal(new Size(40, 30), shown.Image.Size);
            }
        }

        /// <summary>
        /// Enters the order id and a comment, clicks Create, and returns the messages of that
        /// click. Each call uses a fresh form.
        /// </summary>
        private static List<string> CreateNote(string orderId)
        {
            using (var form = new ReturnPriorInformationManagement())
            {
                form.Show();
                FormDriver.Field<TextBox>(form, "textBox_OrderId").Text = orderId;
                FormDriver.Field<TextBox>(form, "textBox_comment").Text = "Kunde kündigt Rücksendung an";
                return FormDriver.Click(FormDriver.Field<Button>(form, "btn_Create"));
            }
        }

        [Fact]
        public void ReturnNoteIsRefusedForAnUnknownOrderAndForASecondNote()
        {
            new OrderService(new DBManager()).AddOrder(new Order { OrderId = "RPI-2001", SalesChannel = "BackMarket", DateShipped = DateTime.Now, TrackingNumber = "", State = "Neu" });
            // The same refusal text is used both for an unknown order and for a second note on an
            // order that already has one.
            string refused = "Die Eingabe ist nicht gültig.\r\nEntweder existiert die angegebene Bestellnummer nicht\r\noder es gibt bereits einen Eintrag zu dieser Bestellnummer.";

            // The order of the calls matters: an unknown id is refused, the first note for
            // RPI-2001 succeeds, and a repeat for it is refused.
            Assert.Equal(refused, CreateNote("RPI-9999").Single());
            Assert.Equal("Erfolgreich erstellt.", CreateNote("RPI-2001").Single());
            Assert.Equal(refused, CreateNote("RPI-2001").Single());

            using (var form = new ReturnPriorInformationManagement())
            {
                form.Show();
                var rows = FormDriver.Field<DataGridView>(form, "returnPriorInformationDGV").Rows.Cast<DataGridViewRow>();
                // Column 1 holds the order id. Exactly one row for RPI-2001 shows that the refused
                // second note was not stored.
                Assert.Single(rows, r => (string)r.Cells[1].Value == "RPI-2001");
            }
        }
    }
}
