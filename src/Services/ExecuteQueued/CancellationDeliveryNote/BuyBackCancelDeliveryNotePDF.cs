/*
 * Builds a one-page PDF cancellation letter with PdfSharp and returns it as a base64 string. The
 * constructor only stores the customer, the device and an id, and ExecuteAndGetB64String reads
 * them to draw the page. That method draws a logo, a Code 128 barcode, a sender block, the
 * recipient, repair details, a one-row item table, the letter text and a contact footer. The
 * sender and footer come from the static UserFileManagement data, which must be filled before the
 * call. Each call builds a new document, so repeated calls give independent PDFs.
 */
using EigenbelegToolAlpha.Objects;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using ZXing;
using ZXing.Common;
using System;
using System.IO;


namespace EigenbelegToolAlpha.Services.ExecuteQueued.CancellationDeliveryNote
{
    public class BuyBackCancelDeliveryNotePDF
    {
        /// <summary>
        /// Set once by the constructor and only read while drawing; _id is used for nothing but the
        /// barcode text.
        /// </summary>
        Customer customer;
        Device device;
        int _id;

        public BuyBackCancelDeliveryNotePDF(Customer customer, Device device, int id)
        {
            this.customer = customer;
            this.device = device;
            _id = id;

        }

        /// <summary>
        /// Every element is placed at fixed point coordinates measured from the top-left corner.
        /// Only the item rows and the letter text move with the running y value; the footer is
        /// anchored to the page bottom instead.
        /// </summary>
        public string ExecuteAndGetB64String()
        {
            PdfSharp.Pdf.PdfDocument pdf = new PdfSharp.Pdf.PdfDocument();
            pdf.Info.Title = "BackMarket BuyBack Cancellation";
            PdfPage page = pdf.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);

            XFont font = new XFont("Verdana", 12, XFontStyleEx.Regular);
            XFont boldFont = new XFont("Verdana", 12, XFontStyleEx.Bold);

            // The embedded bitmap is written to a memory stream as PNG, and the stream is rewound
            // to position 0 so that XImage.FromStream reads from the start and not from the end of
            // the written data.
            using (var image = Properties.Resources.lenorepair)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Position = 0;
                    var img = XImage.FromStream(ms);
                    double logoWidth = 200;
                    // The height keeps the aspect ratio at a width of 200 points; for example, an
                    // 800 by 400 pixel logo becomes 200 by 100 points, drawn 40 points from the
                    // right edge and 40 from the top.
                    double logoHeight = img.PixelHeight * logoWidth / img.PixelWidth;
                    gfx.DrawImage(img, page.Width - logoWidth - 40, 40, logoWidth, logoHeight);
                }
            }


            // A zero margin keeps the encoded bars filling the whole 150 by 40 bitmap.
            var barcodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions
                {
                    Width = 150,
                    Height = 40,
                    Margin = 0
                }
            };
            // The encoded text is "BC-" followed by the id, so an id of 42 yields "BC-42". It is
            // drawn 150 by 40 at the top, with its right edge 20 points from the right side of the
            // page.
            using (var barcodeImage = barcodeWriter.Write("BC-" + _id))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    barcodeImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Position = 0;
                    var img = XImage.FromStream(ms);
                    gfx.DrawImage(img, page.Width - 170, 10, 150, 40);
                }
            }

            // gfx.DrawString does not wrap, so the full-page rectangle only anchors the top-left
            // corner. The four sender lines sit 20 points apart, at y 40 to 100.
            gfx.DrawString(UserFileManagement.MasterData.CompanyName, boldFont, XBrushes.Black, new XRect(40, 40, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString(UserFileManagement.MasterData.CompanyNameOfficial, font, XBrushes.Black, new XRect(40, 60, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString(UserFileManagement.MasterDataAddress.Street, font, XBrushes.Black, new XRect(40, 80, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString(UserFileManagement.MasterDataAddress.ZipCode + " " + UserFileManagement.MasterDataAddress.City, font, XBrushes.Black, new XRect(40, 100, page.Width, page.Height), XStringFormats.TopLeft);

            gfx.DrawString("To: " + customer.Name, boldFont, XBrushes.Black, new XRect(40, 140, page.Width, page.Height), XStringFormats.TopLeft);


            gfx.DrawString("BackMarket BuyBack Cancellation", boldFont, XBrushes.Black, new XRect(40, 180, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString($"Repair number: {device.RepairId}", font, XBrushes.Black, new XRect(40, 200, page.Width, page.Height), XStringFormats.TopLeft);
            // This shows the date the PDF is generated, in the current culture's short date
            // format, not a date taken from the device or the customer.
            gfx.DrawString("Order Date: " + DateTime.Now.ToShortDateString(), font, XBrushes.Black, new XRect(40, 220, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Processed: " + UserFileManagement.CurrentUserShort, font, XBrushes.Black, new XRect(40, 240, page.Width, page.Height), XStringFormats.TopLeft);

            // The header x positions 40, 80 and 300 match the three columns that the loop below
            // draws for each row.
            gfx.DrawString("No.", boldFont, XBrushes.Black, new XRect(40, 280, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Item", boldFont, XBrushes.Black, new XRect(80, 280, page.Width, page.Height), XStringFormats.TopLeft);
            gfx.DrawString("Quantity", boldFont, XBrushes.Black, new XRect(300, 280, page.Width, page.Height), XStringFormats.TopLeft);

            // The array has exactly one row: position, brand plus model, and quantity.
            // GetLength(0) is therefore 1, the loop runs once, and y leaves it at 320.
            string[,] items = new string[,] { { "1", device.Brand + " " + device.Model, "1" } };
            int y = 300;

            for (int i = 0; i < items.GetLength(0); i++)
            {
                gfx.DrawString(items[i, 0], font, XBrushes.Black, new XRect(40, y, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(items[i, 1], font, XBrushes.Black, new XRect(80, y, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(items[i, 2], font, XBrushes.Black, new XRect(300, y, page.Width, page.Height), XStringFormats.TopLeft);
                y += 20;
            }

            // From 320, the heading lands at 340 and the letter text begins at 360.
            y += 20;
            gfx.DrawString("Service Details", boldFont, XBrushes.Black, new XRect(40, y, page.Width, page.Height), XStringFormats.TopLeft);
            y += 20;

            string text =
    "Hello,\r\n\r\n" +
    "I hope this message finds you well.\r\n\r\n" +
    "Unfortunately, we have found that the device does not match the condition that was sent in. We sincerely apologize for any inconvenience this may cause. Additionally, we want to inform you that we have reset the device.\r\n\r\n" +
    "We appreciate your understanding and patience during this process. If you have any questions or concerns, please do not hesitate to reach out.\r\n\r\n" +
    "Kind regards,\r\n\r\n" +
    "Jonas\r\n" + UserFileManagement.MasterData.CompanyName + "\r\n\r\n";

            // XTextFormatter wraps the text inside a box with 40 points of margin on each side.
            // The box height stops 200 points above the page bottom, which keeps it clear of the
            // footer starting 120 points above the bottom.
            XTextFormatter tf = new XTextFormatter(gfx);
            XRect rect = new XRect(40, y, page.Width - 80, page.Height - y - 200);
            tf.DrawString(text, font, XBrushes.Black, rect, XStringFormats.TopLeft);

            XSize size = gfx.MeasureString(text, font);
            y += (int)size.Height + 40;

            // The six footer lines start 120 points above the page bottom and sit 20 points apart,
            // so the last one is drawn 20 points above the bottom whatever the letter text's
            // length.
            double imgY = page.Height - 120;
            gfx.DrawString("If you have any questions, please feel free to contact us by phone or WhatsApp.", font, XBrushes.Black, new XRect(40, imgY, page.Width, page.Height), XStringFormats.TopLeft);
            imgY += 20;
            gfx.DrawString($"Phone: {UserFileManagement.MasterData.Phone}", font, XBrushes.Black, new XRect(40, imgY, page.Width, page.Height), XStringFormats.TopLeft);
            imgY += 20;
            gfx.DrawString($"Email: {UserFileManagement.MasterData.Email}", font, XBrushes.Black, new XRect(40, imgY, page.Width, page.Height), XStringFormats.TopLeft);
            imgY += 20;
            gfx.DrawString($"Paypal: support@shop.example", font, XBrushes.Black, new XRect(40, imgY, page.Width, page.Height), XStringFormats.TopLeft);
            imgY += 20;
            gfx.DrawString("IBAN: DE00000000000000000000", font, XBrushes.Black, new XRect(40, imgY, page.Width, page.Height), XStringFormats.TopLeft);
            imgY += 20;
            gfx.DrawString("BIC: XXXXXXXXXXX", font, XBrushes.Black, new XRect(40, imgY, page.Width, page.Height), XStringFormats.TopLeft);

            // Passing false as closeStream leaves the MemoryStream open, so ToArray can read the
            // finished PDF bytes before they are base64-encoded.
            using (MemoryStream stream = new MemoryStream())
            {
                pdf.Save(stream, false);
                byte[] pdfBytes = stream.ToArray();

                return Convert.ToBase64String(pdfBytes);
            }
        }
    }
}
