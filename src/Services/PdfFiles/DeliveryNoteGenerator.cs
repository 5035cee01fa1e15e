/*
 * Builds a delivery note for one order as a PDF with PdfSharp. The constructor loads the customer,
 * that customer's address and the order lines through the services. CreateDeliveryNote then draws
 * everything from top to bottom using one running y position: the logo at the top right, the
 * sender block, the order details, the greeting and an item table. A new page is added whenever
 * content would reach the footer band. The closing text and the contact footer go on whichever
 * page is current at the end, so with several pages only the last one carries the footer.
 * SplitTextToLines wraps item names to the width of the table column.
 */
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.IO;
using EigenbelegToolAlpha.Properties;
using PdfSharp.Drawing.Layout;
using System;
using System.Text;

namespace EigenbelegToolAlpha.Services.PdfFiles
{
    /// <summary>
    /// Renders a delivery note for a single order and saves it as a PDF.
    /// </summary>
    public class DeliveryNoteGenerator
    {
        private readonly string bankName;
        private readonly string iban;
        private readonly string bic;

        private readonly Order _order;
        private readonly Customer _customer;
        private readonly Address _address;
        private DBManager _dbManager;
        private readonly List<Orderline> _orderlines;

        private CustomerService _customerService;
        private AddressService _addressService;
        private OrderlineService _orderlineService;



        /// <summary>
        /// Loads all data up front: the customer from the order's CustomerId, the address from that
        /// customer's AddressId and the lines from the order's Id. CreateDeliveryNote draws from
        /// this snapshot and sees no later database changes.
        /// </summary>
        public DeliveryNoteGenerator(Order order, string orderNumber)
        {

            // Each generator creates its own DBManager and shares it with the three services built
            // below.
            _dbManager = new DBManager();

            _customerService = new CustomerService(_dbManager);
            _addressService = new AddressService(_dbManager);
            _orderlineService = new OrderlineService(_dbManager);

            bankName = "Muster & Beispiel GbR";
            iban = "DE00000000000000000000";
            bic = "XXXXDEXXXXX";

            // Customer
            _order = order;
            _customer = _customerService.GetCustomerById(_order.CustomerId);
            // The address lookup depends on the customer loaded on the line above, so these two
            // calls must stay in this order.
            _address = _addressService.GetAddressById(_customer.AddressId);

            _orderlines = _orderlineService.GetAllOrderlinesByOrderId(_order.Id);
        }

        /// <summary>
        /// Draws the whole document and writes it to outputFilePath, printing paymentType as given.
        /// Pages are added while layout runs, and invoice.Save is only reached after the footer, so
        /// an exception at any earlier step saves nothing.
        /// </summary>
        public void CreateDeliveryNote(string paymentType, string outputFilePath)
        {
            PdfDocument invoice = new PdfDocument();
            PdfPage page = invoice.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);

            var fontHeader = new XFont("Arial", 14, XFontStyleEx.Bold);
            var fontSegoe = new XFont("Verdana", 12, XFontStyleEx.Regular);
            var fontSegoeBold = new XFont("Verdana", 12, XFontStyleEx.Bold);

            // The logo resource is re-encoded as PNG into memory because the XImage is created
            // here from a stream.
            using (var bmp = Resources.lenorepair)
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // Saving leaves the stream at its end; rewinding lets XImage.FromStream read the
                // PNG from its first byte.
                ms.Position = 0;

                var imgRepair = XImage.FromStream(ms);
                double targetWidth = 200;
                // Keeps the aspect ratio at a fixed width of 200 points: an 800 x 400 pixel logo
                // becomes 200 x 100.
                double targetHeight = imgRepair.PixelHeight * targetWidth / imgRepair.PixelWidth;

                // Right-aligned, with its right edge 40 points from the page edge and its top 40
                // points down. The sender text starts at the left margin on the same y, so the
                // logo and the sender block share the top rows.
                gfx.DrawImage(
                    imgRepair,
                    page.Width - targetWidth - 40, // X
                    40,                            // Y
                    targetWidth,
                    targetHeight
                );
            }

            // General Stuff
            double margin = 40;
            // Every drawn row advances positionY by lineHeigth (20 points) or a multiple of it.
            double y = margin, x = margin, lineHeigth = 20;
            // Lowest usable y. The body stops 120 points above it, which is exactly where the
            // footer starts.
            double maxTextHeight = page.Height - margin;

            double positionX = x;
            double positionY = y;

            // Sender block from UserFileManagement master data; each row is a full-width box 20
            // points high.
            gfx.DrawString(UserFileManagement.MasterData.CompanyName, fontSegoeBold, XBrushes.Black,
                      new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            positionY += lineHeigth;

            gfx.DrawString(UserFileManagement.MasterData.CompanyNameOfficial, fontSegoe, XBrushes.Black,
                          new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            positionY += lineHeigth;

            gfx.DrawString(UserFileManagement.MasterDataAddress.Street, fontSegoe, XBrushes.Black,
                          new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            positionY += lineHeigth;

            gfx.DrawString(UserFileManagement.MasterDataAddress.ZipCode + " " + UserFileManagement.MasterDataAddress.City, fontSegoe, XBrushes.Black,
                          new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            positionY += 2 * lineHeigth;


            // DeliveryNote related
            gfx.DrawString(
                "Verkaufskanal: " + _order.SalesChannel,
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += lineHeigth;

            // The shipping date printed is the date the PDF is generated, in the current culture's
            // short date pattern.
            gfx.DrawString(
                "Versanddatum: " + System.DateTime.Now.ToShortDateString(),
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += lineHeigth;

            gfx.DrawString(
                "Payment type: " + paymentType,
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += lineHeigth;
            
            gfx.DrawString(
                "Bestellnummer: " + _order.OrderId,
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += 2 * lineHeigth;
            // DeliveryNote related

            // Customer Hello Text
            gfx.DrawString(
                "Sehr geehrte(r) " + _customer.Name + ",",
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += lineHeigth;

            gfx.DrawString(
                "Vielen Dank für Ihren Auftrag.",
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += lineHeigth;

            gfx.DrawString(
                "Dieses Dokument dient ausschließlich als Lieferschein.",
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += 2 * lineHeigth;
            // Customer Hello Text

            // Article List
            double posX = margin, nrX = posX + 50, itemX = nrX + 60, priceX = itemX + 300;
            // Wrapped item lines are 24 points apart (20 times 1.2), wider spacing than the header
            // rows.
            double imageMultiplyer = 1.2;

            gfx.DrawString("Pos", fontSegoeBold, XBrushes.Black, new XRect(posX, positionY, 40, lineHeigth), XStringFormats.TopLeft);
            gfx.DrawString("Anzahl", fontSegoeBold, XBrushes.Black, new XRect(nrX, positionY, 60, lineHeigth), XStringFormats.TopLeft);
            gfx.DrawString("Artikel", fontSegoeBold, XBrushes.Black, new XRect(itemX, positionY, 300, lineHeigth), XStringFormats.TopLeft);
            gfx.DrawString("Preis", fontSegoeBold, XBrushes.Black, new XRect(priceX, positionY, 60, lineHeigth), XStringFormats.TopLeft);
            positionY += lineHeigth;

            // Running position number shown in the Pos column, starting at 1.
            int count = 1;
            // A position that would reach the footer area starts a new page. The body and the
            // footer use separate y values.
            foreach (var position in _orderlines)
            {
                // Wraps name plus SKU to the 300-point Artikel column; the height of this item
                // depends on how many lines come back.
                var itemLines = SplitTextToLines(position.ProductName + " (SKU: " + position.SKU + ")", gfx, fontSegoe, 300);
                // The break test counts only the wrapped text, not the 30-point gap drawn after
                // it. On a page 842 points tall the limit is 842 - 40 - 120 = 682, so at y 640 a
                // two-line item needing 48 points moves to a new page.
                if (positionY + (lineHeigth * imageMultiplyer) * itemLines.Count > maxTextHeight - 120)
                {
                    // The old page's graphics are disposed before a fresh XGraphics is made for
                    // the new page. That page restarts at the top margin and does not repeat the
                    // column header.
                    gfx.Dispose();
                    page = invoice.AddPage();
                    gfx = XGraphics.FromPdfPage(page);
                    positionY = margin;
                }

                gfx.DrawString(count.ToString(), fontSegoe, XBrushes.Black, new XRect(posX, positionY, 40, lineHeigth), XStringFormats.TopLeft);
                gfx.DrawString(position.Quantity.ToString(), fontSegoe, XBrushes.Black, new XRect(nrX, positionY, 60, lineHeigth), XStringFormats.TopLeft);

                var itemRect = new XRect(itemX, positionY, 300, lineHeigth);

                foreach (string itemLine in itemLines)
                {
                    gfx.DrawString(itemLine, fontSegoe, XBrushes.Black, itemRect, XStringFormats.TopLeft);
                    positionY += (lineHeigth * imageMultiplyer);
                    itemRect.Y = positionY;
                }

                // The price is drawn after the lines but lifted back by their total height, so it
                // lines up with the item's first line.
                gfx.DrawString(position.Price + "€", fontSegoe, XBrushes.Black, new XRect(priceX, positionY - (lineHeigth * imageMultiplyer) * itemLines.Count, 60, lineHeigth), XStringFormats.TopLeft);
                // Adds a 30-point gap before the next item.
                positionY += lineHeigth * 1.5;
                count++;
            }
            positionY += lineHeigth;
            // Article List

            if (positionY + 4 * lineHeigth > maxTextHeight - 120)
            {
                gfx.Dispose();
                page = invoice.AddPage();
                gfx = XGraphics.FromPdfPage(page);
                positionY = margin;
            }

            gfx.DrawString(
                "Bei Rückfragen stehen wir selbstverständlich jederzeit gerne zur Verfügung.",
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += 2 * lineHeigth;

            gfx.DrawString(
                "Mit freundlichen Grüßen,",
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += lineHeigth;

            gfx.DrawString(
                UserFileManagement.MasterData.CompanyName,
                fontSegoe,
                XBrushes.Black,
                new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth),
                XStringFormats.TopLeft);
            positionY += 2 * lineHeigth;


            //Footer
            double footerStartY = page.Height - margin - 120;

            gfx.DrawString("Phone: " + UserFileManagement.MasterData.Phone, fontSegoe, XBrushes.Black,
                          new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            footerStartY += lineHeigth;

            gfx.DrawString("Email: " + UserFileManagement.MasterData.Email, fontSegoe, XBrushes.Black,
                          new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            footerStartY += lineHeigth;

            gfx.DrawString("Paypal: support@repair-shop.example", fontSegoe, XBrushes.Black,
                           new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            footerStartY += lineHeigth;

            gfx.DrawString("IBAN: DE00000000000000000000", fontSegoe, XBrushes.Black,
                          new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
            footerStartY += lineHeigth;

            gfx.DrawString("BIC: XXXXDEXXXXX", fontSegoe, XBrushes.Black,
                          new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);

            invoice.Save(outputFilePath);
        }

        /// <summary>
        /// Greedy word wrap on single spaces: words are added while the measured line stays within
        /// maxWidth; otherwise the line is closed and the word starts the next one. A word wider
        /// than maxWidth is never broken and stays whole on its own line, and an empty text gives
        /// an empty list.
        /// </summary>
        private List<string> SplitTextToLines(string text, XGraphics gfx, XFont font, double maxWidth)
        {
            var lines = new List<string>();
            var words = text.Split(' ');
            var currentLine = new StringBuilder();

            foreach (var word in words)
            {
                string testLine = currentLine.Length > 0
                    ? $"{currentLine} {word}"
                    : word;

                // Measuring with the same graphics and font used for drawing makes the wrap points
                // match the rendered width.
                if (gfx.MeasureString(testLine, font).Width <= maxWidth)
                {
                    currentLine.Append(currentLine.Length > 0 ? " " + word : word);
                }
                else
                {
                    lines.Add(currentLine.ToString());
                    currentLine.Clear();
                    currentLine.Append(word);
                }
            }
            // Adds the last partial line, which the loop never flushes.
            if (currentLine.Length > 0)
            {
                lines.Add(currentLine.ToString());
            }
            return lines;
        }
    }
}
