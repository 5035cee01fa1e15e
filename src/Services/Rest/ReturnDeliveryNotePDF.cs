/*
 * Builds a one-page return delivery note PDF for a repaired or exchanged device and returns it as
 * a Base64 string. The constructor only stores the customer, order, device, address and free text.
 * GeneratePdf chooses German labels when the address country is "DE" and English labels otherwise,
 * then hands them to GenerateDocument. GenerateDocument draws the logo, a Code 128 barcode of the
 * id, the company master data from UserFileManagement, customer and order lines, a one-row item
 * table, a wrapped details box and a fixed footer, then saves everything to memory. All positions
 * are absolute points measured from the top-left corner of the page.
 */
using System;
using System.Linq;
using EigenbelegToolAlpha.Objects;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf; // Hinzugefügt für PdfSharp
using System.Drawing;
using PdfSharp.Fonts;
using WinFormsGraphics = System.Drawing.Graphics;
using ZXing;
using ZXing.Common;
using System.Drawing.Imaging;
using PdfSharp.Drawing.Layout;
using EigenbelegToolAlpha.Properties;
using PdfSharp.Pdf.IO;

namespace EigenbelegToolAlpha.Services.Rest
{
    public class ReturnDeliveryNotePDF
    {
        Customer customer;
        Return returnObject;
        Order order;
        Device device;
        Address address;
        string typeRepairOrExchange;
        string detailsProcessing;
        /// <summary>
        /// The barcode encodes this value as "R-" plus the number, so id 57 becomes "R-57".
        /// </summary>
        private int _id;

        /// <summary>
        /// customer, order, device and address are dereferenced while the document is generated, so
        /// they must be set before GeneratePdf is called.
        /// </summary>
        public ReturnDeliveryNotePDF(Customer customer, Return returnObject, Order order, Device device, Address address, string typeRepairOrExchange, string detailsProcessing, int id)
        {
            this.customer = customer;
            this.returnObject = returnObject;
            this.order = order;
            this.device = device;
            this.address = address;
            this.typeRepairOrExchange = typeRepairOrExchange;
            this.detailsProcessing = detailsProcessing;
            _id = id;
        }

        /// <summary>
        /// The country check is an exact, case-sensitive comparison, so "de" or a null country
        /// falls through to the English version.
        /// </summary>
        public string GeneratePdf()
        {


            // Prüfen, ob das Land "DE" ist
            if (address.Country == "DE")
            {
                // Every argument is a string, so the order must match GenerateDocument's parameter
                // list; a swapped pair would still compile and would print the wrong label.
                return GenerateDocument(
                    "Retoure Nachbesserung",
                    "Für",
                    "Nachbesserung Retoure",
                    "Bestellnummer:",
                    "Auftragsdatum:",
                    "Durchgeführt:",
                    "Pos.",
                    "Artikel",
                    "Anzahl",
                    "Details zur Bearbeitung",
                    "Bei Rückfragen melden Sie sich gerne telefonisch oder per WhatsApp.",
                    "Tel.:",
                    "E-Mail:",
                    "Paypal:",
                    "IBAN:",
                    "BIC:"
                );
            }

            return GenerateDocument(
                "Return for Repair",
                "To",
                "Your return fixed:",
                "Order Number:",
                "Order Date:",
                "Processed:",
                "No.",
                "Item",
                "Quantity",
                "Service Details",
                "If you have any questions, please feel free to contact us by phone or WhatsApp.",
                "Phone:",
                "Email:",
                "Paypal:",
                "IBAN:",
                "BIC:"
            );
        }

        /// <summary>
        /// Only labels are passed in; the data comes from the fields and from UserFileManagement
        /// master data.
        /// </summary>
        private string GenerateDocument(
            string title,
            string customerLabel,
            string headline,
            string orderIdLabel,
            string dateLabel,
            string processedLabel,
            string col1,
            string col2,
            string col3,
            string sectionTitle,
            string footerText,
            string phoneLabel,
            string mailLabel,
            string paypalLabel,
            string ibanLabel,
            string bicLabel
        )
        {
            PdfDocument pdfDocument = new PdfDocument();
            pdfDocument.Info.Title = title;

            PdfPage page = pdfDocument.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);
            // Both fonts are 12 pt Verdana and differ only in style, bold for headings and regular
            // for body text.
            XFont font = new XFont("Verdana", 12, XFontStyleEx.Regular);
            XFont fontBold = new XFont("Verdana", 12, XFontStyleEx.Bold);

            // Logo and barcode sit at the top right, while the company block below starts at x 40
            // on the left.
            DrawLogo(gfx, page);
            DrawBarcode(gfx, page, $"R-{_id}");

            // Firma
            gfx.DrawString(UserFileManagement.MasterData.CompanyName, fontBold, XBrushes.Black,
                new XRect(40, 40, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString(UserFileManagement.MasterData.CompanyNameOfficial, font, XBrushes.Black,
                new XRect(40, 60, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString(UserFileManagement.MasterDataAddress.Street, font, XBrushes.Black,
                new XRect(40, 80, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString(UserFileManagement.MasterDataAddress.ZipCode + " " + UserFileManagement.MasterDataAddress.City, font, XBrushes.Black,
                new XRect(40, 100, page.Width, page.Height), XStringFormats.TopLeft);

            // Kundeninformationen
            gfx.DrawString($"{customerLabel}: " + customer.Name, fontBold, XBrushes.Black,
                new XRect(40, 140, page.Width, page.Height), XStringFormats.TopLeft);
            // The line joins the headline label, the sales channel and the repair id, so repair id
            // 12 ends in "REP:12".
            gfx.DrawString($"{headline} {order.SalesChannel} REP:" + device.RepairId, fontBold, XBrushes.Black,
                new XRect(40, 180, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString($"{orderIdLabel} " + order.OrderId, font, XBrushes.Black,
                new XRect(40, 200, page.Width, page.Height), XStringFormats.TopLeft);
            // The printed date is the moment of generation in the current culture's short format,
            // not a date taken from the order.
            gfx.DrawString($"{dateLabel} " + DateTime.Now.ToShortDateString(), font, XBrushes.Black,
                new XRect(40, 220, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString($"{processedLabel} " + typeRepairOrExchange, font, XBrushes.Black,
                new XRect(40, 240, page.Width, page.Height), XStringFormats.TopLeft);

            // Tabellenüberschriften
            gfx.DrawString(col1, fontBold, XBrushes.Black,
                new XRect(40, 280, page.Width, page.Height), XStringFormats.TopLeft);
            // The column x positions 40, 80 and 300 are reused for the cells below so that headers
            // and values line up.
            gfx.DrawString(col2, fontBold, XBrushes.Black,
                new XRect(80, 280, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString(col3, fontBold, XBrushes.Black,
                new XRect(300, 280, page.Width, page.Height), XStringFormats.TopLeft);

            // Tabelle der Positionen
            string[,] data = {
                 { "1", device.Brand + " " + device.Model, "1" }
             };

            // Rows start 20 points under the headers at y 280 and each row adds 20, so the single
            // row leaves startingY at 320.
            int startingY = 300;
            for (int i = 0; i < data.GetLength(0); i++)
            {
                gfx.DrawString(data[i, 0], font, XBrushes.Black,
                    new XRect(40, startingY, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(data[i, 1], font, XBrushes.Black,
                    new XRect(80, startingY, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(data[i, 2], font, XBrushes.Black,
                    new XRect(300, startingY, page.Width, page.Height), XStringFormats.TopLeft);
                startingY += 20;
            }

            // Hinweise und Details
            startingY += 20;
            // After the extra 20-point gap the section title is drawn at y 340 and the details box
            // starts at y 360.
            gfx.DrawString(sectionTitle, fontBold, XBrushes.Black,
                new XRect(40, startingY, page.Width, page.Height), XStringFormats.TopLeft);
            startingY += 20;

            // XTextFormatter wraps the text inside the rectangle, whereas gfx.DrawString draws a
            // single unwrapped line.
            XTextFormatter tf = new XTextFormatter(gfx);
            // The box ends 200 points above the page bottom, clear of the footer at page.Height -
            // 120. On A4 (842 pt) with startingY 360, it is 282 points high.
            XRect rect = new XRect(40, startingY, page.Width - 80, page.Height - startingY - 200);
            tf.DrawString(detailsProcessing, font, XBrushes.Black, rect, XStringFormats.TopLeft);

            // MeasureString measures the text as one unwrapped line, so the height added here is a
            // single line of the font.
            XSize size = gfx.MeasureString(detailsProcessing, font);
            startingY += (int)size.Height + 40;

            // Footer
            double yPosition = page.Height - 120;
            gfx.DrawString(footerText, font, XBrushes.Black,
                new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
            yPosition += 20;
            gfx.DrawString($"{phoneLabel} " + UserFileManagement.MasterData.Phone, font, XBrushes.Black,
                new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
            yPosition += 20;
            gfx.DrawString($"{mailLabel} " + UserFileManagement.MasterData.Email, font, XBrushes.Black,
                new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
            yPosition += 20;
            // The PayPal, IBAN and BIC values are literals in the code, while phone and email come
            // from master data.
            gfx.DrawString($"{paypalLabel} support@repair-shop.example", font, XBrushes.Black,
                new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
            yPosition += 20;
            gfx.DrawString($"{ibanLabel} DE00000000000000000000", font, XBrushes.Black,
                new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
            yPosition += 20;
            gfx.DrawString($"{bicLabel} QNTODEB2XXX", font, XBrushes.Black,
                new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);

            // Passing false to Save leaves the stream open, and its bytes become the Base64
            // result.
            using (MemoryStream stream = new MemoryStream())
            {
                pdfDocument.Save(stream, false);
                return Convert.ToBase64String(stream.ToArray());
            }
        }


        /// <summary>
        /// The resource bitmap is re-encoded as PNG in a memory stream because XImage.FromStream
        /// loads from a stream. The image is drawn 200 points wide with its right edge 40 points
        /// from the page edge and its top at y 40.
        /// </summary>
        private void DrawLogo(XGraphics gfx, PdfPage page)
        {
            using (Bitmap bitmap = Resources.lenorepair)
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    bitmap.Save(memStream, ImageFormat.Png);
                    // The stream is rewound so that FromStream reads the PNG from its first byte.
                    memStream.Position = 0;

                    XImage xImage = XImage.FromStream(memStream);

                    double desiredWidth = 200; // Gewünschte Breite des Logos in Punkten
                    // Despite its name, ratio is the scaled height in points that keeps the aspect
                    // ratio; an 800×200 pixel logo gives 200 × 200 / 800 = 50 points.
                    double ratio = xImage.PixelHeight * desiredWidth / xImage.PixelWidth;

                    gfx.DrawImage(xImage,
                                  page.Width.Point - desiredWidth - 40, // 40 Punkte Abstand vom rechten Rand
                                  40,
                                  desiredWidth,
                                  ratio);
                }
            }
        }

        /// <summary>
        /// ZXing renders the code as a 150×40 pixel Code 128 bitmap with no margin, which is then
        /// placed at 150×40 points.
        /// </summary>
        private void DrawBarcode(XGraphics gfx, PdfPage page, string code)
        {
            BarcodeWriter barcodeWriter = new BarcodeWriter();
            barcodeWriter.Format = BarcodeFormat.CODE_128;
            barcodeWriter.Options = new EncodingOptions
            {
                Width = 150,
                Height = 40,
                Margin = 0

            };

            // The bitmap and the stream are disposed when the block ends, after DrawImage has used
            // them.
            using (Bitmap bitmap = barcodeWriter.Write(code))
            using (MemoryStream memStream = new MemoryStream())
            {
                bitmap.Save(memStream, ImageFormat.Png);
                memStream.Position = 0;

                var xImage = XImage.FromStream(memStream);

                // x = page.Width - 170 with a width of 150 puts the right edge of the barcode 20
                // points inside the page, 10 points below the top.
                gfx.DrawImage(xImage, page.Width - 170, 10, 150, 40);
            }
        }

    }
}
