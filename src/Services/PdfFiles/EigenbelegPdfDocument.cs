/*
 * Builds a one-page Eigenbeleg PDF for a purchase transaction and returns it as Base64 text. It
 * first loads the seller (the transaction's customer), the customer's address and the device tied
 * to the transaction, then writes line after line from the top margin down with a local helper
 * that advances a shared vertical cursor. The buyer block comes from the static master data in
 * UserFileManagement, which must be loaded before this runs. If no device is found, the item line
 * falls back to the transaction text. The document is saved to memory and encoded, so no file is
 * written.
 */
using EigenbelegToolAlpha.Objects;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.IO;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Eigenbeleg (self-issued receipt) for a purchase without an invoice: buyer (the own company),
    /// seller (the transaction's customer), item, amount and payment date. The result is the PDF as
    /// Base64 text, as it is stored in the table Eigenbeleg.
    /// </summary>
    public class EigenbelegPdfDocument
    {
        private readonly DBManager _dbManager = new DBManager();

        public string CreateDocumentAndGetString(Transaction transaction)
        {
            // The customer must exist: its AddressId drives the next lookup, and its Name is
            // printed as seller.
            Customer customer = new CustomerService(_dbManager).GetCustomerById(transaction.CustomerId);
            Address address = new AddressService(_dbManager).GetAddressById(customer.AddressId);
            // May be null; the item line checks for that instead of failing.
            Device device = new DeviceService(_dbManager).GetDeviceByTransactionId(transaction.Id);

            PdfDocument document = new PdfDocument();
            PdfPage page = document.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);

            var fontHeader = new XFont("Arial", 16, XFontStyleEx.Bold);
            var fontSegoe = new XFont("Verdana", 11, XFontStyleEx.Regular);
            var fontSegoeBold = new XFont("Verdana", 11, XFontStyleEx.Bold);

            // positionY is the cursor shared by every Line call; it starts at the top margin, so
            // the first text sits 40 points from the top.
            double margin = 40, lineHeigth = 20, positionY = margin;

            // Draws one left-aligned line in a box spanning the page width minus both margins,
            // then moves the cursor down one line height; lines must be drawn in print order
            // because each depends on the cursor left by the last.
            void Line(string text, XFont font)
            {
                gfx.DrawString(text, font, XBrushes.Black, new XRect(margin, positionY, page.Width - 2 * margin, lineHeigth), XStringFormats.TopLeft);
                positionY += lineHeigth;
            }

            Line("Eigenbeleg", fontHeader);
            // A bare cursor step leaves a blank line: the header sits at 40, the blank at 60, and
            // "Käufer:" starts at 80.
            positionY += lineHeigth;

            Line("Käufer:", fontSegoeBold);
            // Buyer data is the own company, read from the master data held statically in
            // UserFileManagement.
            Line(UserFileManagement.MasterData.CompanyNameOfficial, fontSegoe);
            Line(UserFileManagement.MasterDataAddress.Street, fontSegoe);
            Line(UserFileManagement.MasterDataAddress.ZipCode + " " + UserFileManagement.MasterDataAddress.City, fontSegoe);
            positionY += lineHeigth;

            Line("Verkäufer:", fontSegoeBold);
            Line(customer.Name, fontSegoe);
            Line(address.Street + " " + address.HouseNumber, fontSegoe);
            Line(address.ZipCode + " " + address.City, fontSegoe);
            positionY += lineHeigth;

            Line("Vorgang: " + transaction.Type + " über " + transaction.SourcingChannel, fontSegoe);
            Line("Referenz: " + transaction.Reference, fontSegoe);
            // With a device the item reads brand, model, storage in GB and IMEI; otherwise the
            // transaction text stands in for it.
            Line("Gegenstand: " + (device == null ? transaction.TransactionText : device.Brand + " " + device.Model + " " + device.Storage + " GB, IMEI " + device.IMEI), fontSegoe);
            Line("Besteuerung: " + transaction.Taxation, fontSegoe);
            // "0.00" always shows two decimals, so 12.5 prints as 12.50, with the separator of the
            // current culture.
            Line("Betrag: " + transaction.Amount.ToString("0.00") + " €", fontSegoeBold);
            Line("Bezahlt per Banküberweisung am: " + transaction.BankTransactionDate.ToString("dd.MM.yyyy"), fontSegoe);
            positionY += lineHeigth;

            Line("Grund für den Eigenbeleg: Ankauf von privat, der Verkäufer stellt keine Rechnung aus.", fontSegoe);
            // Two blank lines leave room before the place and date of issue.
            positionY += 2 * lineHeigth;

            // Place and date of issue are the company's city and the moment the PDF is built, not
            // the transaction date.
            Line(UserFileManagement.MasterDataAddress.City + ", " + DateTime.Now.ToString("dd.MM.yyyy"), fontSegoe);
            Line(UserFileManagement.MasterData.CompanyName, fontSegoe);

            using (var stream = new MemoryStream())
            {
                // The whole document is saved into memory so the bytes can be encoded without
                // touching the disk.
                document.Save(stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
