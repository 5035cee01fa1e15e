/*
 * Builds a one-page return delivery note for a repaired or exchanged device and returns the PDF as
 * a Base64 string. The constructor stores the inputs, and GeneratePdf chooses an English or a
 * German layout from the address country. Both generators draw the same layout at fixed positions
 * in points from the top-left corner. The layout has a logo at top right and sender lines and the
 * recipient at left. Below come a one-row item table, the wrapped processing details and a contact
 * footer anchored to the page bottom. The document is built and saved only in memory.
 */
namespace EigenbelegToolAlpha.Services.Rest
{
    using EigenbelegToolAlpha.Objects;
    using PdfSharp.Pdf;
    using PdfSharp.Drawing;
    using System.IO;
    using EigenbelegToolAlpha.Properties;
    using System;
    using System.Drawing.Imaging;
    using PdfSharp.Drawing.Layout;

    public class ReturnDeliveryNotePDF
    {
        /// <summary>
        /// Inputs are kept read-only; each GeneratePdf call reads them again, so repeated calls
        /// give the same page except for the current date.
        /// </summary>
        private readonly Customer customer;
        private readonly Return returnObject;
        private readonly Order order;
        private readonly Device device;
        private readonly Address address;
        /// <summary>
        /// Printed verbatim after the "Processed" or "Durchgeführt" label.
        /// </summary>
        private readonly string typeRepairOrExchange;
        /// <summary>
        /// Free text that is word-wrapped into the details box.
        /// </summary>
        private readonly string detailsProcessing;

        /// <summary>
        /// Nothing is checked here; a null customer, order, device or address makes generation
        /// throw when the value is read.
        /// </summary>
        public ReturnDeliveryNotePDF(Customer customer, Return returnObject, Order order, Device device, Address address, string typeRepairOrExchange, string detailsProcessing)
        {
            this.customer = customer;
            this.returnObject = returnObject;
            this.order = order;
            this.device = device;
            this.address = address;
            this.typeRepairOrExchange = typeRepairOrExchange;
            this.detailsProcessing = detailsProcessing;
        }

        public string GeneratePdf()
        {
            // The comparison is exact and case-sensitive, so "de", " DE" or a null country all
            // produce the English note.
            if(address.Country != "DE")
            {
                return ENGGeneration();
            }
            else
            {
                return DEGeneration();
            }



        }
        private string ENGGeneration()
        {
            // Erstellen Sie eine PDF
            PdfDocument document = new PdfDocument();
            // Sets document metadata only; the title is not drawn on the page.
            document.Info.Title = "Return for Repair";

            PdfPage page = document.AddPage();
            // All drawing below goes through this graphics object, and each position is measured
            // in points from the top-left corner.
            XGraphics gfx = XGraphics.FromPdfPage(page);
            // Both fonts are 12 points, and text rows are placed 20 points apart.
            XFont font = new XFont("Verdana", 12, XFontStyleEx.Regular);
            XFont fontBold = new XFont("Verdana", 12, XFontStyleEx.Bold);

            // Lade das Logo
            using (System.Drawing.Bitmap bmpLogo = Resources.lenorepair)
            {
                // The resource bitmap is saved as PNG into memory because XImage.FromStream needs
                // a stream.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    bmpLogo.Save(memoryStream, ImageFormat.Png);
                    // Rewinding is required: after Save the position is at the end, and FromStream
                    // would read nothing.
                    memoryStream.Position = 0;

                    XImage logo = XImage.FromStream(memoryStream);
                    // Berechne die Größe des Bildes
                    double logoWidth = 200; // Breite in Pixeln
                    // The height keeps the aspect ratio; a 800 by 400 pixel logo gives 200 * 400 /
                    // 800 = 100 points.
                    double logoHeight = logo.PixelHeight * logoWidth / logo.PixelWidth; // Höhe proportional zur Breite

                    // Zeichne das Logo im Header
                    gfx.DrawImage(logo, page.Width - logoWidth - 40, 40, logoWidth, logoHeight);
                }
            }

            // Each rectangle spans the full page size and serves only to place the text's top-left
            // corner at (40, y); nothing is clipped to it.
            gfx.DrawString("Ixritor Repair", fontBold, XBrushes.Black, new XRect(40, 40, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Sample & Example Online Trade Ltd.", font, XBrushes.Black, new XRect(40, 60, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Musterstr. 1", font, XBrushes.Black, new XRect(40, 80, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("00000 Musterstadt", font, XBrushes.Black, new XRect(40, 100, page.Width, page.Height), XStringFormats.TopLeft);
            // The gap from 100 to 140 separates the sender block from the recipient line.
            gfx.DrawString("To: " + customer.Name, fontBold, XBrushes.Black, new XRect(40, 140, page.Width, page.Height), XStringFormats.TopLeft);
            // RepairId is appended directly after "REP:" with no separator.
            gfx.DrawString($"Your return fixed: {order.SalesChannel} REP:" + device.RepairId, fontBold, XBrushes.Black, new XRect(40, 180, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Order Number: " + order.OrderId, font, XBrushes.Black, new XRect(40, 200, page.Width, page.Height), XStringFormats.TopLeft);
            // The printed date is the time of generation in the current culture's short format,
            // not a date taken from the order.
            gfx.DrawString("Order Date: " + DateTime.Now.ToShortDateString(), font, XBrushes.Black, new XRect(40, 220, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Processed: " + typeRepairOrExchange, font, XBrushes.Black, new XRect(40, 240, page.Width, page.Height), XStringFormats.TopLeft);

            // Bestellpositionen
            gfx.DrawString("No.", fontBold, XBrushes.Black, new XRect(40, 280, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Item", fontBold, XBrushes.Black, new XRect(80, 280, page.Width, page.Height), XStringFormats.TopLeft);
            // The table columns sit at x = 40, 80 and 300, and the rows below reuse the same x
            // values.
            gfx.DrawString("Quantity", fontBold, XBrushes.Black, new XRect(300, 280, page.Width, page.Height), XStringFormats.TopLeft);

            // Produkte
            string[,] products = { { "1", device.Brand + " " + device.Model, "1" } };
            // The single row starts at 300, below the header row at 280.
            int yPosition = 300;
            // GetLength(0) counts rows; with one row the loop runs once and leaves yPosition at
            // 320.
            for (int i = 0; i < products.GetLength(0); i++)
            {
                gfx.DrawString(products[i, 0], font, XBrushes.Black, new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(products[i, 1], font, XBrushes.Black, new XRect(80, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(products[i, 2], font, XBrushes.Black, new XRect(300, yPosition, page.Width, page.Height), XStringFormats.TopLeft);

                yPosition += 20;
            }

            // The heading lands at 340 and the details text at 360.
            yPosition += 20;
            gfx.DrawString("Service Details", fontBold, XBrushes.Black, new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);

            yPosition += 20;
            // The details box below is page width minus 80 wide and page height minus yPosition
            // minus 200 tall; on a page 842 points high with yPosition 360 that is 282 points.
            string text = detailsProcessing;

            // XTextFormatter-Objekt erstellen
            XTextFormatter tf = new XTextFormatter(gfx);

            // Rechteck für den Rahmen definieren
            XRect rect = new XRect(40, yPosition, page.Width - 80, page.Height - yPosition - 200); // 200 wegen üblicher Ansprache

            // Text mit Randumbruch in das Rechteck zeichnen
            tf.DrawString(text, font, XBrushes.Black, rect, XStringFormats.TopLeft);
            // Höhe des gezeichneten Textes ermitteln
            XSize textsize = gfx.MeasureString(text, font);
            yPosition += (int)textsize.Height + 40;

            // The footer is fixed at 120 points above the bottom edge, so the details box leaves
            // 200 points free to keep clear of it.
            double yPositionFOOTER = page.Height - 120;
            gfx.DrawString("If you have any questions, please feel free to contact us by phone or WhatsApp.", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("Phone: 0000 00000000", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            // The contact lines are literal text, so a change must be made in both generators.
            gfx.DrawString("Email: support@repair-shop.example", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("Paypal: support@repair-shop.example", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("IBAN: DE00000000000000000000", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("BIC: QNTODEB2XXX", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);



            // Passing false leaves the stream open after saving, so ToArray can read the finished
            // bytes.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                document.Save(memoryStream, false);
                // Convert the PDF file to a Base64 string
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
        /// <summary>
        /// Same layout and coordinates as the English version with German labels and a different
        /// sender line, so any layout change must be made in both methods.
        /// </summary>
        private string DEGeneration()
        {
            // Erstellen Sie eine PDF
            PdfDocument document = new PdfDocument();
            // Only the metadata title differs here; the page has no visible title.
            document.Info.Title = "Retoure Nachbesserung";

            PdfPage page = document.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);
            XFont font = new XFont("Verdana", 12, XFontStyleEx.Regular);
            XFont fontBold = new XFont("Verdana", 12, XFontStyleEx.Bold);

            // Lade das Logo
            using (System.Drawing.Bitmap bmpLogo = Resources.lenorepair)
            {
                // PNG round trip through memory, as in the English version.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    bmpLogo.Save(memoryStream, ImageFormat.Png);
                    // Must be reset to 0 before FromStream, otherwise the stream is read from its
                    // end.
                    memoryStream.Position = 0;

                    XImage logo = XImage.FromStream(memoryStream);
                    // Berechne die Größe des Bildes
                    double logoWidth = 200; // Breite in Pixeln
                    // Height follows the logo's pixel ratio at a fixed 200-point width; the logo
                    // is drawn 40 points from the right edge.
                    double logoHeight = logo.PixelHeight * logoWidth / logo.PixelWidth; // Höhe proportional zur Breite

                    // Zeichne das Logo im Header
                    gfx.DrawImage(logo, page.Width - logoWidth - 40, 40, logoWidth, logoHeight);
                }
            }

            gfx.DrawString("Ixritor Repair", fontBold, XBrushes.Black, new XRect(40, 40, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Sample & Example Online Handel GbR", font, XBrushes.Black, new XRect(40, 60, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Musterstr. 1", font, XBrushes.Black, new XRect(40, 80, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("00000 Musterstadt", font, XBrushes.Black, new XRect(40, 100, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Für: " + customer.Name, fontBold, XBrushes.Black, new XRect(40, 140, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString($"Nachbesserung Retoure {order.SalesChannel} REP:" + device.RepairId, fontBold, XBrushes.Black, new XRect(40, 180, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Bestellnummer: " + order.OrderId, font, XBrushes.Black, new XRect(40, 200, page.Width, page.Height), XStringFormats.TopLeft);
            // This is the generation date in the current culture's format, not the order's own
            // date.
            gfx.DrawString("Auftragsdatum: " + DateTime.Now.ToShortDateString(), font, XBrushes.Black, new XRect(40, 220, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Durchgeführt: " + typeRepairOrExchange, font, XBrushes.Black, new XRect(40, 240, page.Width, page.Height), XStringFormats.TopLeft);

            // Bestellpositionen
            gfx.DrawString("Pos.", fontBold, XBrushes.Black, new XRect(40, 280, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Artikel", fontBold, XBrushes.Black, new XRect(80, 280, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Anzahl", fontBold, XBrushes.Black, new XRect(300, 280, page.Width, page.Height), XStringFormats.TopLeft);

            // Produkte
            string[,] products = { { "1", device.Brand + " " + device.Model, "1" } };
            // One row at y = 300 gives the item number 1, brand plus model, and a quantity of 1.
            int yPosition = 300;
            for (int i = 0; i < products.GetLength(0); i++)
            {
                gfx.DrawString(products[i, 0], font, XBrushes.Black, new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(products[i, 1], font, XBrushes.Black, new XRect(80, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(products[i, 2], font, XBrushes.Black, new XRect(300, yPosition, page.Width, page.Height), XStringFormats.TopLeft);

                yPosition += 20;
            }

            yPosition += 20;
            // After the table, yPosition is 340 here, and the text starts at 360.
            gfx.DrawString("Details zur Bearbeitung", fontBold, XBrushes.Black, new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);

            yPosition += 20;
            // Wrapped inside a box that leaves 200 points free at the bottom for the footer.
            string text = detailsProcessing;

            // XTextFormatter-Objekt erstellen
            XTextFormatter tf = new XTextFormatter(gfx);

            // Rechteck für den Rahmen definieren
            XRect rect = new XRect(40, yPosition, page.Width - 80, page.Height - yPosition - 200); // 200 wegen üblicher Ansprache

            // Text mit Randumbruch in das Rechteck zeichnen
            tf.DrawString(text, font, XBrushes.Black, rect, XStringFormats.TopLeft);
            // Höhe des gezeichneten Textes ermitteln
            XSize textsize = gfx.MeasureString(text, font);
            yPosition += (int)textsize.Height + 40;

            // The footer is fixed at 120 points above the bottom edge, so the details box leaves
            // 200 points free to keep clear of it.
            double yPositionFOOTER = page.Height - 120;
            // The footer starts at a fixed 120 points above the bottom, no matter how long the
            // details text is.
            gfx.DrawString("Bei Rückfragen melden Sie sich gerne telefonisch oder per WhatsApp.", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("Tel.: 0000 00000000", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("E-Mail: support@repair-shop.example", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("Paypal: support@repair-shop.example", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("IBAN: DE00000000000000000000", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);
            yPositionFOOTER += 20;
            gfx.DrawString("BIC: QNTODEB2XXX", font, XBrushes.Black, new XRect(40, yPositionFOOTER, page.Width, page.Height), XStringFormats.TopLeft);



            // The PDF is returned Base64-encoded instead of as raw bytes, so callers get a string.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                document.Save(memoryStream, false);
                // Convert the PDF file to a Base64 string
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
    }
}
