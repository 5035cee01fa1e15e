/*
 * Draws a one-page PDF cancellation note for one customer and device with PdfSharp and returns the
 * saved document as a Base64 string. The namespace also declares two classes that only hold
 * spare-part fields as strings. The constructor just stores the customer and device, and all
 * drawing happens in ExecuteAndGetB64String, which reads customer.Name, device.RepairId,
 * device.Brand and device.Model. Layout runs top-down at fixed point coordinates: logo and sender
 * block, recipient, title and metadata, a one-row item table, a wrapped body text, and a footer
 * anchored to the page bottom.
 */
using System;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Drawing;
using PdfSharp.Drawing.Layout;

namespace EigenbelegToolAlpha.Services.Rest
{

    /// <summary>
    /// Each instance is bound to one customer and device. Every call to ExecuteAndGetB64String
    /// builds a new document, so the order date printed is the time of that call.
    /// </summary>
    public class BuyBackCancelDeliveryNotePDF
    {
        private Objects.Customer customer;
        private Objects.Device device;

        /// <summary>
        /// Neither argument is checked here; a null customer or device throws only later, when the
        /// drawing method reads its properties.
        /// </summary>
        public BuyBackCancelDeliveryNotePDF(Objects.Customer customer, Objects.Device device)
        {
            this.customer = customer;
            this.device = device;
        }

        public string ExecuteAndGetB64String()
        {
            // Create a new PDF document
            PdfDocument document = new PdfDocument();
            document.Info.Title = "BackMarket BuyBack Cancellation";

            // Create an empty page
            PdfPage page = document.AddPage();

            // Get an XGraphics object for drawing
            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Create fonts
            XFont titleFont = new XFont("Verdana", 12, XFontStyleEx.Regular);
            XFont headerFont = new XFont("Verdana", 12, XFontStyleEx.Bold);

            // Convert the Bitmap to a MemoryStream
            using (Bitmap logo = Properties.Resources.lenorepair)
            using (MemoryStream imgStream = new MemoryStream())
            {
                // XImage.FromStream reads from a stream, so the bitmap is first encoded as PNG
                // into memory.
                logo.Save(imgStream, System.Drawing.Imaging.ImageFormat.Png);
                // Rewinding is required because Save leaves the position at the end of the written
                // data. The image is then scaled to 200 points wide with the height kept in
                // proportion: a 400×100 pixel logo becomes 200×50. It is placed 40 points from the
                // top and right edges.
                imgStream.Position = 0;

                // Now load the MemoryStream into an XImage
                XImage xImage = XImage.FromStream(imgStream);

                // Define the desired width
                double desiredWidth = 200;

                // Calculate the corresponding height to maintain the aspect ratio
                double height = xImage.PixelHeight * desiredWidth / xImage.PixelWidth;

                // Draw the image on the upper right part of the PDF
                gfx.DrawImage(xImage, page.Width - desiredWidth - 40, 40, desiredWidth, height);

            }


            // Add content to the page
            gfx.DrawString("Ixritor Repair", headerFont, XBrushes.Black,
              new XRect(40, 40, page.Width, page.Height),
              XStringFormats.TopLeft);

            // The sender lines sit below the bold header at y=40, in 20-point steps (60, 80, 100),
            // using the regular font.
            gfx.DrawString("Example Trading Ltd.", titleFont, XBrushes.Black,
                new XRect(40, 60, page.Width, page.Height),
                XStringFormats.TopLeft);

            gfx.DrawString("Musterstr. 1", titleFont, XBrushes.Black,
                new XRect(40, 80, page.Width, page.Height),
                XStringFormats.TopLeft);

            gfx.DrawString("12345 Musterstadt", titleFont, XBrushes.Black,
                new XRect(40, 100, page.Width, page.Height),
                XStringFormats.TopLeft);

            // String concatenation turns a null Name into an empty string, so the line would read
            // just "To: ".
            gfx.DrawString("To: " + this.customer.Name, headerFont, XBrushes.Black,
                new XRect(40, 140, page.Width, page.Height),
                XStringFormats.TopLeft);

            gfx.DrawString("BackMarket BuyBack Cancellation", headerFont, XBrushes.Black,
              new XRect(40, 180, page.Width, page.Height),
              XStringFormats.TopLeft);

            // string.Format prints an empty value here if RepairId is null.
            gfx.DrawString(string.Format("Repair number: {0}", this.device.RepairId), titleFont, XBrushes.Black,
            new XRect(40, 200, page.Width, page.Height),
            XStringFormats.TopLeft);

            // The date uses the current culture's short date format at the moment the PDF is
            // generated.
            gfx.DrawString("Order Date: " + DateTime.Now.ToShortDateString(), titleFont, XBrushes.Black, new XRect(40, 220, page.Width, page.Height),
              XStringFormats.TopLeft);

            // The current user is appended by string concatenation, so its string form is what
            // appears on the page.
            gfx.DrawString("Processed: " + UserFileManagement.CurrentUser, titleFont, XBrushes.Black, new XRect(40, 240, page.Width, page.Height),
              XStringFormats.TopLeft);

            // Add table contents
            gfx.DrawString("No.", headerFont, XBrushes.Black, new XRect(40, 280, page.Width, page.Height),
              XStringFormats.TopLeft);

            // The column x positions 40, 80 and 300 must stay in step with the row drawing in the
            // loop below, or the cells will not line up under their headers.
            gfx.DrawString("Item", headerFont, XBrushes.Black, new XRect(80, 280, page.Width, page.Height),
              XStringFormats.TopLeft);

            gfx.DrawString("Quantity", headerFont, XBrushes.Black, new XRect(300, 280, page.Width, page.Height),
              XStringFormats.TopLeft);

            // Populate the table
            string[,] tableData = {
                { "1", this.device.Brand + " " +this.device.Model, "1" }
            };

            // The first row starts 20 points below the header row at 280.
            int yPosition = 300;

            // The table always has exactly one row. Each row adds 20 to yPosition, so it leaves
            // the loop at 320, and the extra gap below brings it to 340 for the "Service Details"
            // heading.
            for (int i = 0; i < tableData.GetLength(0); i++)
            {
                gfx.DrawString(tableData[i, 0], titleFont, XBrushes.Black, new XRect(40, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(tableData[i, 1], titleFont, XBrushes.Black, new XRect(80, yPosition, page.Width, page.Height), XStringFormats.TopLeft);
                gfx.DrawString(tableData[i, 2], titleFont, XBrushes.Black, new XRect(300, yPosition, page.Width, page.Height), XStringFormats.TopLeft);

                yPosition += 20;
            }

            yPosition += 20; // Add more space for visual space between the items and the body

            // Add service details
            gfx.DrawString("Service Details", headerFont, XBrushes.Black, new XRect(40, yPosition, page.Width, page.Height),
              XStringFormats.TopLeft);

            yPosition += 20;

            string preWriteText = "Hello,\r\n\r\nI hope this message finds you well.\r\n\r\nUnfortunately, we have found that the device does not match the condition that was sent in. We sincerely apologize for any inconvenience this may cause. Additionally, we want to inform you that we have reset the device.\r\n\r\nWe appreciate your understanding and patience during this process. If you have any questions or concerns, please do not hesitate to reach out.\r\n\r\nKind regards,\r\n\r\nMax\r\nIxritor Repair\r\n\r\n";
            XTextFormatter tf = new XTextFormatter(gfx);
            // The body box has 40-point side margins and ends 200 points above the page bottom.
            // XTextFormatter wraps long lines and follows the embedded line breaks; a single
            // gfx.DrawString call does neither.
            XRect rect = new XRect(40, yPosition, page.Width - 80, page.Height - yPosition - 200);
            tf.DrawString(preWriteText, titleFont, XBrushes.Black, rect, XStringFormats.TopLeft);

            // Get the size of the string
            XSize textSize = gfx.MeasureString(preWriteText, titleFont);

            // Update yPosition by adding the height of the drawn text
            yPosition += (int)textSize.Height + 40;

            // Calculate position for last block of text 120 from the bottom
            double lastBlockPosition = page.Height - 120;

            gfx.DrawString("If you have any questions, please feel free to contact us by phone or WhatsApp.", titleFont, XBrushes.Black,
                new XRect(40, lastBlockPosition, page.Width, page.Height),
                XStringFormats.TopLeft);
            lastBlockPosition += 20;

            gfx.DrawString("Phone: 0123 4567890", titleFont, XBrushes.Black,
                new XRect(40, lastBlockPosition, page.Width, page.Height),
                XStringFormats.TopLeft);
            lastBlockPosition += 20;

            gfx.DrawString("Email: support@repair-shop.example", titleFont, XBrushes.Black,
                new XRect(40, lastBlockPosition, page.Width, page.Height),
                XStringFormats.TopLeft);
            lastBlockPosition += 20;

            gfx.DrawString("Paypal: support@repair-shop.example", titleFont, XBrushes.Black,
               new XRect(40, lastBlockPosition, page.Width, page.Height),
               XStringFormats.TopLeft);
            lastBlockPosition += 20;

            gfx.DrawString("IBAN: DE00000000000000000000", titleFont, XBrushes.Black,
                new XRect(40, lastBlockPosition, page.Width, page.Height),
                XStringFormats.TopLeft);
            lastBlockPosition += 20;

            gfx.DrawString("BIC: XXXXXXXXXXX", titleFont, XBrushes.Black,
                new XRect(40, lastBlockPosition, page.Width, page.Height),
                XStringFormats.TopLeft);

            // Save the document
            using (var stream = new MemoryStream())
            {
                // Passing false leaves the MemoryStream open for ToArray. The bytes are
                // Base64-encoded, so callers get text rather than a byte array or file.
                document.Save(stream, false);
                return Convert.ToBase64String(stream.ToArray());
            }
    
        }
    }

    /// <summary>
    /// Holds spare-part fields as plain strings, including the count and the last-edited time, with
    /// no parsing or validation. The empty constructor lets instances be filled through object
    /// initializers.
    /// </summary>
    public class SparePartInput
    {
        public string Anzahl { get; set; }
        public string Modell { get; set; }
        public string Part { get; set; }
        public string Status { get; set; }

        public string LastEditedTime { get; set; }

        public string Note { get; set; }

        public SparePartInput() { }

    }

    /// <summary>
    /// Shares the count, model and part fields with SparePartInput. In place of status, time and
    /// note, it carries a Link.
    /// </summary>
    public class SparePartOutput
    {
        public string Anzahl { get; set; }
        public string Modell { get; set; }
        public string Part { get; set; }
        public string Link { get; set; }

        public SparePartOutput() { }

    }

}
