/*
 * Builds a one-page French certificate PDF stating that a package was not received, using
 * PdfSharp, and saves it to the desktop. CreateDocument draws fixed header and field lines at set
 * vertical positions, then four checkbox rows from the reason flags, then closing, date and
 * signature lines placed relative to where the checkboxes end. The logo and signature come from
 * embedded bitmap resources, which ConvertBitmapToMemoryStream turns into PNG streams that XImage
 * can read. Nothing is returned; the only output is the saved file.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Drawing;
using System.IO;
using System.Windows;

namespace EigenbelegToolAlpha.Services.Rest.PdfFiles
{
    /// <summary>
    /// Holds no fields, so each call to CreateDocument builds and saves a separate document with no
    /// shared state.
    /// </summary>
    public class BMFormularBuyBackNotReceivedPackage
    {
        /// <summary>
        /// String parameters are joined into labels with +, so a null value prints as an empty
        /// string instead of throwing; orderId is also used in the output file name.
        /// </summary>
        public void CreateDocument(
            string orderId,
            string shipperCompany,
            string customerName,
            string customerAddress,
            string customerPostalCode,
            string customerCity,
            string tracking,
            string contentOfPackage,
            bool isDeclaredLost,
            bool isPackageEmptyOrWrong,
            bool isPackageDamaged,
            bool isTrackingNotUpdated)
        {
            // Create a new PDF document
            PdfDocument document = new PdfDocument();
            // Sets only the PDF metadata title; the visible title is drawn separately below.
            document.Info.Title = "Certificat de Non Réception";

            // Create a new page
            PdfPage page = document.AddPage();
            // Coordinates passed to gfx are in points measured from the page's top-left corner, so
            // larger y values are further down the page.
            XGraphics gfx = XGraphics.FromPdfPage(page);
            XFont titleFont = new XFont("Arial", 14, XFontStyleEx.Bold);
            XFont normalFont = new XFont("Arial", 10, XFontStyleEx.Regular);

            // Add logo
            XImage logo = XImage.FromStream(ConvertBitmapToMemoryStream(Properties.Resources.back_market));
            // The logo is scaled into a 100 by 50 box at (40, 20) whatever the bitmap's own size.
            gfx.DrawImage(logo, 40, 20, 100, 50);

            // Title
            gfx.DrawString("CERTIFICAT DE NON RÉCEPTION D’UNE COMMANDE", 
                titleFont, 
                XBrushes.Black, 
                new XRect(0, 80, page.Width, 30), 
                XStringFormats.Center);

            // Description
            gfx.DrawString("Document pour ouverture d’enquête auprès du transporteur.", 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 120, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            // Information fields
            gfx.DrawString("Nom et Prénom du destinataire du colis: Beispiel Reparatur GmbH", 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 150, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            // Each field line sits 20 points below the previous one, with a width of page.Width -
            // 80 that leaves a 40-point margin on both sides.
            gfx.DrawString("Nom du transporteur: " + shipperCompany, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 170, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            gfx.DrawString("Numéro de commande (Bestellnummer): " + orderId, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 190, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            gfx.DrawString("Nom et prénom du client (Kundenname): " + customerName, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 210, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            gfx.DrawString("Adresse: " + customerAddress, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 230, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            gfx.DrawString("Code Postal: " + customerPostalCode, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 250, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            gfx.DrawString("Ville (Stadt): " + customerCity, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 270, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            gfx.DrawString("Numéro de suivi du colis (Trackingnr): " + tracking, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 290, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            // This line carries the most text; DrawString does not wrap, so a long package
            // description stays on one line.
            gfx.DrawString("Contenu du colis (modèle, marque, IMEI / n° de série/ Inhalt): " + contentOfPackage, 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 310, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            // Checkbox Section
            gfx.DrawString("Je certifie sur l'honneur ne pas avoir réceptionné la commande susmentionnée.", 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 350, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            gfx.DrawString("Le colis est indiqué comme livré par le suivi du transporteur mais je n’ai jamais signé...", 
                normalFont, 
                XBrushes.Black, 
                new XRect(40, 370, page.Width - 80, 20), 
                XStringFormats.TopLeft);

            // Checkbox options
            int yPosition = 410;

            // Define options
            string[] options = new string[] {
                "Le colis est déclaré introuvable par le transporteur.",
                "Le colis est arrivé vide, ou je n'ai pas reçu le bon produit.",
                "Le colis est endommagé.",
                "Le suivi du colis n'a pas de mises à jour/mouvement."
            };

            // The flags are paired with options by index, so their order must match the option
            // strings: lost, empty or wrong, damaged, tracking not updated.
            bool[] isChecked = new bool[] { isDeclaredLost, isPackageEmptyOrWrong, isPackageDamaged, isTrackingNotUpdated };

            // Draw checkboxes and their corresponding labels
            for (int i = 0; i < options.Length; i++)
            {
                // Draw checkbox (box only, no tick)
                gfx.DrawRectangle(XPens.Black, 40, yPosition, 10, 10);

                // Check if tick should be added
                if (isChecked[i])
                {
                    // Draw an "X" inside the checkbox
                    gfx.DrawLine(XPens.Black, 40, yPosition, 50, yPosition + 10);
                    // Together with the line above, this draws the two corner-to-corner diagonals
                    // of the 10 by 10 box spanning x 40 to 50, forming an X.
                    gfx.DrawLine(XPens.Black, 50, yPosition, 40, yPosition + 10);
                }

                // Draw the checkbox label next to the checkbox
                gfx.DrawString(options[i], 
                    normalFont, 
                    XBrushes.Black, 
                    new XRect(60, yPosition, page.Width - 100, 20), 
                    XStringFormats.TopLeft);

                // Adjust yPosition for the next checkbox
                yPosition += 30;
            }

            // Conclusion
            gfx.DrawString("En cas de réception du colis suite à cette déclaration, je m’engage à notifier Back Market pour...", normalFont, XBrushes.Black, new XRect(40, yPosition + 20, page.Width - 80, 20), XStringFormats.TopLeft);

            // Date
            gfx.DrawString("Date : " + DateTime.Now.ToShortDateString(), normalFont, XBrushes.Black, new XRect(40, yPosition + 60, 100, 20), XStringFormats.TopLeft);

            // Signature
            gfx.DrawString("Signature:", normalFont, XBrushes.Black, new XRect(page.Width - 200, yPosition + 60, 100, 20), XStringFormats.TopLeft);
            // The rows start at y 410 and move down 30 each, so after four rows yPosition is 530.
            // The conclusion is drawn at 550, and the date and signature label at 590.
            XImage signature = XImage.FromStream(
                ConvertBitmapToMemoryStream(Properties.Resources.Unterschrift));
            // The 30-point-high signature starts 10 points above the label's line, from 580 to
            // 610, so it straddles that line; its right edge lands 40 points from the page edge.
            gfx.DrawImage(signature, page.Width - 120, yPosition + 50, 80, 30);

            // Save the document
            string path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                DateTime.Now.ToString("yyyy-MM-dd") + "-" + orderId + "-Certificat_De_Non_Reception.pdf"
                );
            // The file name carries the date and the order ID, so certificates for different
            // orders on the same day get separate files; the date uses a fixed format whose only
            // separator is a hyphen.
            document.Save(path);
        }
        /// <summary>
        /// Encodes the bitmap as PNG into a new in-memory stream so PdfSharp can load it with
        /// XImage.FromStream.
        /// </summary>
        private MemoryStream ConvertBitmapToMemoryStream(Bitmap bitmap)
        {
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            // Rewinds the stream after writing; otherwise the reader would start at the end and
            // find no image data.
            ms.Position = 0;
            return ms;
        }
    }
}
