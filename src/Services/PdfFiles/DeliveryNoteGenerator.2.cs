/*
 * Renders a German-language delivery note for one order as a PDF. The constructor opens one
 * database manager, builds customer, address and orderline services on it, and loads the order's
 * customer, address and orderlines once. CreateDeliveryNote draws top to bottom on a running y
 * coordinate: logo, seller block, note details, greeting, an item table whose name column is
 * wrapped by SplitTextToLines, a closing text and a footer. It adds pages when a block would reach
 * the footer area, then saves to the given path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Properties;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace EigenbelegToolAlpha.Services.PdfFiles
{
    /// <summary>
    /// Generates a delivery note (Lieferschein) for the given order
    /// using PdfSharp. The document is in German.
    /// </summary>
    public class DeliveryNoteGenerator
    {
        /// <summary>
        /// Seller and bank details printed in the header and footer; they are assigned only in the
        /// constructor and are the same for every note.
        /// </summary>
        private readonly string bankName;
        private readonly string iban;
        private readonly string bic;
        private readonly string contactPhone;
        private readonly string contactEmail;
        private readonly string companyName;
        private readonly string companyAddressStreet;
        private readonly string companyAddressPostalCity;
        private readonly string taxId;

        /// <summary>
        /// Order data is loaded in the constructor, so CreateDeliveryNote prints what the database
        /// held at construction time, not at rendering time.
        /// </summary>
        private readonly Order _order;
        private readonly Customer _customer;
        private readonly Address _address; // Customer's address
        /// <summary>
        /// One manager instance is handed to all three services created in the constructor.
        /// </summary>
        private DBManager _dbManager;

        private readonly List<Orderline> _orderlines;

        private CustomerService _customerService;
        private AddressService _addressService;
        private OrderlineService _orderlineService;

        /// <summary>
        /// Creates a delivery note generator for the given order.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="orderNumber">The order number.</param>
        public DeliveryNoteGenerator(Order order, string orderNumber)
        {
            // The services must exist before the lookups at the end of the constructor, which run
            // in order: the customer comes from the order's CustomerId, and the address from that
            // customer's AddressId.
            _dbManager = new DBManager();
            _customerService = new CustomerService(_dbManager);
            _addressService = new AddressService(_dbManager);
            _orderlineService = new OrderlineService(_dbManager);

            this.bankName = "Muster & Beispiel GbR";
            this.iban = "DE00000000000000000000";
            this.bic = "QNTODEB2XXX";
            this.contactPhone = "0170 0000000";
            this.contactEmail = "support@shop.example";
            this.companyName = "Muster & Beispiel Online Handel GbR";
            this.companyAddressStreet = "Musterstr. 1";
            this.companyAddressPostalCity = "12345 Musterstadt";
            this.taxId = "DE000000000";

            _order = order;
            _customer = _customerService.GetCustomerById(_order.CustomerId);
            _address = _addressService.GetAddressById(_customer.AddressId);
            // Orderlines are fetched by the order's Id, while the heading printed later uses the
            // separate OrderId property.
            _orderlines = _orderlineService.GetAllOrderlinesByOrderId(_order.Id);
        }

        /// <summary>
        /// Creates the delivery note PDF at the specified output file path.
        /// </summary>
        /// <param name="outputFilePath">The file path where the PDF will be saved.</param>
        public void CreateDeliveryNote(string deliveryNoteNo, string paymentType, string outputFilePath)
        {
            // Erstelle ein neues PDF-Dokument
            PdfDocument document = new PdfDocument();
            // The first page is created here; page and gfx are reassigned at every page break, so
            // each later draw call targets the most recent page.
            PdfPage page = document.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Fonts definieren
            XFont titleFont = new XFont("Arial", 14, XFontStyleEx.Bold);
            XFont normalFont = new XFont("Verdana", 12, XFontStyleEx.Regular);
            XFont boldFont = new XFont("Verdana", 12, XFontStyleEx.Bold);

            // Logo aus den eingebetteten Ressourcen laden und auf der rechten Seite einfügen
            using (Bitmap bitmap = Resources.lenorepair)
            {
                // The embedded bitmap is re-encoded as PNG into memory because XImage is loaded
                // from a stream here.
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    // Saving leaves the stream position at the end; rewinding lets
                    // XImage.FromStream read the image from its first byte.
                    ms.Position = 0;
                    XImage logo = XImage.FromStream(ms);
                    double logoWidth = 200.0; // Zielbreite des Logos
                    // Height is scaled to keep the pixel aspect ratio at 200 points wide, e.g. a
                    // 400 x 100 pixel image becomes 200 x 50 points.
                    double logoHeight = logo.PixelHeight * logoWidth / logo.PixelWidth;
                    // Position: rechte obere Ecke (mit 40 Punkten Rand)
                    gfx.DrawImage(logo, page.Width - logoWidth - 40, 40, logoWidth, logoHeight);
                }
            }

            // Adresse
            double margin = 40;
            // y is the running top edge of the next row, starting 40 points from the top; each row
            // is 20 points, and the double steps leave one empty row between blocks.
            double y = margin;
            double lineHeight = 20;

            // Each text row spans the full width between the side margins with top-left alignment;
            // DrawString does not wrap, so long text runs on in one line.
            gfx.DrawString("Musterladen", boldFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString(companyName, normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString(companyAddressStreet, normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString(companyAddressPostalCity, normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += 2 * lineHeight;

            // Bestellinformationen
            gfx.DrawString("Delivery note no.: " + deliveryNoteNo, normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            // The shipping date is the moment of rendering, formatted with the current culture's
            // short date pattern; it is not taken from the order.
            gfx.DrawString("Versanddatum: " + DateTime.Now.ToShortDateString(), normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString("Payment type: "+ paymentType, normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString("Bestellnummer: "+ _order.OrderId, normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += 2 * lineHeight;

            // Grußtext und Hinweise
            gfx.DrawString("Sehr geehrte(r) " + _customer.Name + ",", normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString("Vielen Dank für Ihren Auftrag.", normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString("Dieses Dokument dient ausschlie\u00DFlich als Lieferschein.", normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += 2 * lineHeight;

            // Produktliste
            // Wir verwenden feste Spaltenpositionen:
            // - "Pos" bei margin
            // - "Anzahl" etwas weiter
            // - "Artikel" mit ausreichend Breite (300 Punkte)
            // - "Preis" am rechten Rand
            double posX = margin;
            double qtyX = posX + 50;    // z. B. 90
            double nameX = qtyX + 60;     // z. B. 150
            double priceX = nameX + 300;   // z. B. 450 (300 Punkte Breite für den Artikelnamen)
            // Each wrapped line of an item name advances y by 24 points (20 x 1.2), a little more
            // than the 20-point rows elsewhere.
            double rowSpacingFactor = 1.2; // Faktor für zusätzliche Zeilenabstände im Artikel

            // Zeichne den Tabellenkopf
            gfx.DrawString("Pos", boldFont, XBrushes.Black, new XRect(posX, y, 40, lineHeight), XStringFormats.TopLeft);
            gfx.DrawString("Anzahl", boldFont, XBrushes.Black, new XRect(qtyX, y, 60, lineHeight), XStringFormats.TopLeft);
            gfx.DrawString("Artikel", boldFont, XBrushes.Black, new XRect(nameX, y, 300, lineHeight), XStringFormats.TopLeft);
            gfx.DrawString("Preis", boldFont, XBrushes.Black, new XRect(priceX, y, 60, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;

            // Positions are numbered from 1 in the order the service returned the orderlines.
            int posIndex = 1;
            foreach (var item in _orderlines)
            {
                // The name and SKU are wrapped first, so the line count is known before the
                // page-break check and before the price row position is computed.
                List<string> nameLines = SplitTextToLines(item.ProductName + " (SKU: " + item.SKU + ")", gfx, normalFont, 300);
                // A position that would reach the footer area starts a new page.
                if (y + (lineHeight * rowSpacingFactor) * nameLines.Count > page.Height - margin - 120)
                {
                    // The threshold keeps item rows above the footer area, which starts 120 points
                    // plus the margin above the page bottom; e.g. a position with 3 name lines
                    // needs 72 points, so on a page 842 points high it moves to a new page once y
                    // exceeds 610. Disposing the old XGraphics first ends drawing on the full page
                    // before a new one is opened.
                    gfx.Dispose();
                    page = document.AddPage();
                    gfx = XGraphics.FromPdfPage(page);
                    y = margin;
                }

                // Position und Anzahl
                gfx.DrawString(posIndex.ToString(), normalFont, XBrushes.Black,
                    new XRect(posX, y, 40, lineHeight), XStringFormats.TopLeft);
                gfx.DrawString(item.Quantity.ToString(), normalFont, XBrushes.Black,
                    new XRect(qtyX, y, 60, lineHeight), XStringFormats.TopLeft);

                // Artikelname mit automatischem Zeilenumbruch innerhalb der Spalte (Breite: 300 Punkte)
                XRect nameRect = new XRect(nameX, y, 300, lineHeight);

                // Each line is drawn in the 300-point name column and moves y down 24 points, so
                // after the loop y sits below the last name line.
                foreach (string line in nameLines)
                {
                    gfx.DrawString(line, normalFont, XBrushes.Black, nameRect, XStringFormats.TopLeft);
                    y += (lineHeight * rowSpacingFactor); // Erhöhte Zeilenhöhe für den Artikel
                    nameRect.Y = y;
                }

                // Preis: Für die erste Zeile des Artikels
                gfx.DrawString(item.Price + "€", normalFont, XBrushes.Black,
                    new XRect(priceX, y - ((lineHeight * rowSpacingFactor) * nameLines.Count), 60, lineHeight), XStringFormats.TopLeft);

                // A further 30 points separate positions, on top of the last name line's 24.
                y += lineHeight * 1.5; // Abstand zum nächsten Artikel
                posIndex++;
            }

            y += lineHeight;

            // The closing block occupies four 20-point rows (text, gap, greeting, company name),
            // so it moves to a new page if it would reach the footer area.
            if (y + 4 * lineHeight > page.Height - margin - 120)
            {
                gfx.Dispose();
                page = document.AddPage();
                gfx = XGraphics.FromPdfPage(page);
                y = margin;
            }

            // Abschließender Hinweis
            gfx.DrawString("Bei Rückfragen stehen wir selbstverständlich jederzeit gerne zur Verfügung.", normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += 2 * lineHeight;
            gfx.DrawString("Mit freundlichen Grüßen,", normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += lineHeight;
            gfx.DrawString(companyName, normalFont, XBrushes.Black,
                new XRect(margin, y, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            y += 2 * lineHeight;

            // Footer: Kontaktdaten und Bankverbindung am unteren Rand
            double footerStartY = page.Height - margin - 120; // 120 Punkte vom unteren Seitenrand
            // The footer starts at a fixed 160 points above the page bottom regardless of y and is
            // drawn only on the current, last page; its five 20-point rows end 60 points above the
            // bottom edge.
            gfx.DrawString("Phone: " + contactPhone, normalFont, XBrushes.Black,
                new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            footerStartY += lineHeight;
            gfx.DrawString("Email: " + contactEmail, normalFont, XBrushes.Black,
                new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            footerStartY += lineHeight;
            // The PayPal row reuses the contact email address.
            gfx.DrawString("Paypal: " + contactEmail, normalFont, XBrushes.Black,
                new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            footerStartY += lineHeight;
            gfx.DrawString("IBAN: " + iban, normalFont, XBrushes.Black,
                new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);
            footerStartY += lineHeight;
            gfx.DrawString("BIC: " + bic, normalFont, XBrushes.Black,
                new XRect(margin, footerStartY, page.Width - 2 * margin, lineHeight), XStringFormats.TopLeft);

            // Speichere das PDF
            document.Save(outputFilePath);
        }

        /// <summary>
        /// Splits a text into lines that fit within a specified width (maxWidth).
        /// </summary>
        /// <param name="text">The text to split.</param>
        /// <param name="gfx">The graphics object for measuring text.</param>
        /// <param name="font">The font used.</param>
        /// <param name="maxWidth">Maximum width per line.</param>
        /// <returns>List of lines.</returns>
        private List<string> SplitTextToLines(string text, XGraphics gfx, XFont font, double maxWidth)
        {
            // Greedy word wrap: words split on single spaces are appended while the measured line
            // still fits maxWidth; otherwise the current line is closed and the word starts a new
            // one. Words are never broken, so a word wider than maxWidth sits on a line of its own
            // that overflows the column. Example with maxWidth 300: if "A B" measures 280 and "A B
            // C" 320, the lines are "A B" then "C".
            List<string> lines = new List<string>();
            string[] words = text.Split(' ');
            StringBuilder currentLine = new StringBuilder();

            foreach (var word in words)
            {
                // The candidate is measured with the same font and graphics used for drawing, so
                // the wrap matches the rendered width.
                string testLine = currentLine.Length > 0 ? currentLine + " " + word : word;
                double testWidth = gfx.MeasureString(testLine, font).Width;
                if (testWidth <= maxWidth)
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
            // The last open line is added after the loop; an empty builder adds nothing, so text
            // with no characters returns an empty list.
            if (currentLine.Length > 0)
                lines.Add(currentLine.ToString());
            return lines;
        }

    }
}
