/*
 * Runs one batch of shipping-document creation: each NewOrder order gets a delivery note stamped
 * with an order-ID barcode and a shipping label. Those notes, plus stored notes still awaiting
 * shipping, are merged into one PDF, written to the desktop and printed through SumatraPDF; the
 * collected labels are then saved as shipping documents and shipment rows, and a status mail lists
 * the errors gathered. The per-order methods share the _currentOrder field, which CreateDocuments
 * sets before each pair of calls, and they record failures in a shared list instead of throwing.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models.ERP;
using EigenbelegToolAlpha.Models.Order;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Objects.StationInventory;
using EigenbelegToolAlpha.Services.Archiving;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments;
using EigenbelegToolAlpha.Services.PdfFiles;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Runtime.Remoting.Messaging;
using System.Timers;
using System.Windows.Forms;
using Order = EigenbelegToolAlpha.Objects.Order;

namespace EigenbelegToolAlpha.Services.Rest
{
    public class ShippingDocumentManager
    {
        private DBManager _dbManager;
        private ShippingDocumentService _shippingDocumentService;
        private OrderService _orderService;
        private OrderShipmentService _orderShipmentService;
        /// <summary>
        /// Base64 PDFs to merge, in print order: first the notes made for this run's orders, then
        /// stored notes awaiting shipping; nothing in this class clears it.
        /// </summary>
        private List<string> _pdfDeliveryNotesB64;
        /// <summary>
        /// Labels from CreateShippingLabel, held until UploadShippingLabels stores them after
        /// printing.
        /// </summary>
        private List<OrderShipment> _orderShipments;
        private List<Order> _ordersNeedToBeShipped;
        private EigenbelegToolAlpha.Services.PdfFiles.DeliveryNoteGenerator _deliveryNoteGenerator;
        /// <summary>
        /// Desktop file CreateDeliveryNote writes each generated note to and deletes after reading;
        /// GetPdfDataFromBackMarketURL builds the same path, so these steps only work one after the
        /// other.
        /// </summary>
        private string tempFilePathDeliveryNote;
        private EigenbelegToolAlpha.Services.Mail.EmailHelper _emailHelper;
        private EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments.ShippingLabelCreator _shippingLabelCreator;
        private EigenbelegToolAlpha.APIHandler.BackMarketAPIHandler _backMarketAPIHandler;
        /// <summary>
        /// Failure messages of a run; SendAdminMail judges success or failure only by whether this
        /// list is empty.
        /// </summary>
        private List<string> _errorList;
        /// <summary>
        /// Order the per-order methods read; CreateDocuments sets it before calling
        /// CreateDeliveryNote and CreateShippingLabel.
        /// </summary>
        private Order _currentOrder;

        public ShippingDocumentManager() 
        { 
            _dbManager = new DBManager();
            _orderShipments = new List<OrderShipment>();
            _shippingLabelCreator = new EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments.ShippingLabelCreator();
            _emailHelper = new EigenbelegToolAlpha.Services.Mail.EmailHelper();
            _backMarketAPIHandler = new EigenbelegToolAlpha.APIHandler.BackMarketAPIHandler(false);
            _orderShipmentService = new OrderShipmentService(_dbManager);
            _shippingDocumentService = new ShippingDocumentService(_dbManager);
            _orderService = new OrderService(_dbManager);
            _pdfDeliveryNotesB64 = new List<string>();
            _ordersNeedToBeShipped = new List<Order>();
            _errorList = new List<string>();
            tempFilePathDeliveryNote = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "temporarydelivery.pdf");
        }

        public void CreateDocuments()
        {
            try
            {
                // Only orders in the NewOrder state are handled from what GetAllOrdersNew returns.
                _ordersNeedToBeShipped = _orderService.GetAllOrdersNew().Where(o => o.State == EigenbelegToolAlpha.ConstsAndEnums.Order.OrderState.NewOrder).ToList();
                if (_ordersNeedToBeShipped == null)
                {
                    _ordersNeedToBeShipped = new List<Order>();
                }

                foreach (Order order in _ordersNeedToBeShipped)
                {
                    _currentOrder = order;
                    // The note is made before the label; both methods catch and record their own
                    // exceptions, so a failing order does not stop the loop.
                    CreateDeliveryNote();
                    CreateShippingLabel();
                }

                // Stored notes are appended after this run's notes, so they print last, and each
                // is marked handled and saved as soon as it is queued, before merging or printing.
                AddNeedToBeShippedDeliveryNotes();
                string deliveryNoteFileName = "deliverynotes.pdf";
                string deliveryNotesB64 = MergeFilesGetString(_pdfDeliveryNotesB64);
                string finalTempDeliveryPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), deliveryNoteFileName);
                // If the merge failed and returned null, this throws. The catch here records it
                // and skips printing, but the labels are still uploaded below.
                try
                {
                    byte[] pdfBytes = Convert.FromBase64String(deliveryNotesB64);
                    File.WriteAllBytes(finalTempDeliveryPath, pdfBytes);

                    // PrintWithSumatra resolves the file name against the desktop, where the line
                    // above wrote it; "bgworker" selects the background-worker SumatraPDF
                    // executable.
                    PrintWithSumatra(deliveryNoteFileName, "Brother A4", "bgworker");
                }
                catch (Exception printEx)
                {
                    _errorList.Add("Error in PrintWithSumatra: " + printEx.Message);
                }

                // Labels are stored after printing; a print failure is recorded above and does
                // not skip them.
                UploadShippingLabels();
            }
            catch (Exception ex)
            {
                // Exceptions from steps without their own handler land here; the mail below is
                // sent in either case.
                _errorList.Add("Error in CreateDocumentsForToday: " + ex.Message);
            }

            SendAdminMail();
        }

        /// <summary>
        /// Loads the stored delivery notes the shipping-document service reports as still to be
        /// shipped, queues each PDF for the merge, and saves it back with
        /// AlreadyHandledShippingCreation set.
        /// </summary>
        public void AddNeedToBeShippedDeliveryNotes()
        {
            List<ShippingDocument> allDeliveryNotesNotShipped = _shippingDocumentService.GetNeedToBeShippedDeliveryNotes();
            foreach (ShippingDocument doc in allDeliveryNotesNotShipped)
            {
                _pdfDeliveryNotesB64.Add(doc.Base64EncodedString);
                doc.AlreadyHandledShippingCreation = true;
                _shippingDocumentService.UpdateShippingDocument(doc);
            }
        }

        /// <summary>
        /// Saves each collected label as an "Etikett" shipping document, then its shipment row; the
        /// file name uses the shipment's OrderId, which for BackShip labels is the local order Id.
        /// A failure is recorded and the loop continues, so a document can be saved while its
        /// shipment row is not.
        /// </summary>
        private void UploadShippingLabels()
        {
            foreach (OrderShipment ship in _orderShipments)
            {
                try
                {
                    ShippingDocument doc = new ShippingDocument()
                    {
                        FileName = $"{ship.OrderId}.pdf",
                        Base64EncodedString = ship.LabelData,
                        DateUploaded = DateTime.Now,
                        UploadedBy = UserFileManagement.CurrentUser,
                        Category = ShippingDocumentCategory.standard,
                        AlreadyHandledShippingCreation = true,
                        DocumentType = "Etikett"
                    };
                    _shippingDocumentService.AddShippingDocument(doc);
                    _orderShipmentService.AddOrderShipment(ship);
                }
                catch (Exception ex)
                {
                    _errorList.Add("Error in UploadFileToDB: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds the static ErrorList of ShippingLabelCreator to this run's errors and mails the
        /// result: to the handling address if any error exists, otherwise to the logging address.
        /// </summary>
        private void SendAdminMail()
        {
            _errorList.AddRange(EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments.ShippingLabelCreator.ErrorList);

            bool errorOccurred = _errorList.Count > 0;
            string subject = $"{DateTime.Now.ToString()} bg worker: Versanddokumente Erstellung";
            string status = errorOccurred ? "Gescheitert" : "Erfolgreich";
            // Prepending "-" and joining with "\r\n- " turns errors A and B into "-\r\n- A\r\n-
            // B", one dashed line per error.
            string bodyMessage = $"Status: {status}\r\n\r\nFehlerliste: {(_errorList.Any() ? string.Join("\r\n- ", _errorList.Prepend("-")) : "Keine weiteren Fehler")}";
            if (errorOccurred)
            {
                _emailHelper.SendEmail(MailAddresses.handlingZapier, subject, bodyMessage, null, false);
            }
            else
            {
                _emailHelper.SendEmail(MailAddresses.logging, subject, bodyMessage, null, false);
            }
        }

        /// <summary>
        /// Copies every page of each non-empty Base64 PDF, in list order, into one document and
        /// returns it as Base64; on any exception it records the message and returns null, which
        /// the caller's FromBase64String then throws on.
        /// </summary>
        public string MergeFilesGetString(List<string> pdfDeliveryNotesB64)
        {
            try
            {
                using (var mergedPdfStream = new MemoryStream())
                {
                    using (var document = new Document())
                    {
                        using (var pdfCopy = new PdfCopy(document, mergedPdfStream))
                        {
                            document.Open();
                            foreach (var base64Pdf in pdfDeliveryNotesB64)
                            {
                                if (string.IsNullOrEmpty(base64Pdf))
                                {
                                    continue;
                                }

                                using (var pdfStream = new MemoryStream(Convert.FromBase64String(base64Pdf)))
                                {
                                    PdfReader reader = new PdfReader(pdfStream);
                                    // PdfReader numbers pages from 1, so the loop runs from 1 to
                                    // NumberOfPages inclusive.
                                    for (int pageIndex = 1; pageIndex <= reader.NumberOfPages; pageIndex++)
                                    {
                                        pdfCopy.AddPage(pdfCopy.GetImportedPage(reader, pageIndex));
                                    }
                                }
                            }
                            // Closing the document finishes the merged PDF in the stream before
                            // ToArray reads it below.
                            document.Close();
                        }
                    }
                    return Convert.ToBase64String(mergedPdfStream.ToArray());
                }
            }
            catch (Exception ex)
            {
                _errorList.Add("Error in MergeFilesGetString: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets a label for _currentOrder, from the backMarket shipment for BackShip orders and
        /// from ShippingLabelCreator otherwise. A null label ends the method with nothing recorded
        /// here; otherwise the label is queued for upload and its tracking number is written to the
        /// order and saved.
        /// </summary>
        public void CreateShippingLabel()
        {
            OrderShipment ship = null;
            try
            {
                if (_currentOrder == null)
                {
                    _errorList.Add("Fehler in CreateDHLShipmentLabel(). " + _currentOrder.OrderId + " Die Bestellung wurde nicht gefunden.");
                    return;
                }
                if (IsBackShipOrder())
                {
                    ship = GetBackShipLabel();
                }
                else
                {
                    ship = _shippingLabelCreator.CreateShippingLabel(_currentOrder);
                }

                if (ship == null)
                {
                    return;
                }
                else
                {
                    _orderShipments.Add(ship);
                    _currentOrder.TrackingNumber = ship.TrackingNo;
                    _orderService.UpdateOrder(_currentOrder);
                }
            }
            catch (Exception ex)
            {
                _errorList.Add("Error in CreateShippingLabel: " + _currentOrder.OrderId + " " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the note for _currentOrder: ebay and kaufland orders get a generated "Marktplatz"
        /// note via the temporary desktop file, backMarket orders get the note PDF downloaded from
        /// the URL the API returns. The note is then barcode-stamped and queued for the merge;
        /// exceptions are recorded with the order ID.
        /// </summary>
        public void CreateDeliveryNote()
        {
            string orderID = _currentOrder.OrderId;
            string deliveryNoteB64 = string.Empty;
            try
            {
                if (_currentOrder.SalesChannel == SalesChannel.ebay
                    || _currentOrder.SalesChannel == SalesChannel.kaufland)
                {
                    _deliveryNoteGenerator = new DeliveryNoteGenerator(_currentOrder, _currentOrder.OrderId);
                    string tempPathDeliveryNote = tempFilePathDeliveryNote;
                    _deliveryNoteGenerator.CreateDeliveryNote("Marktplatz", tempPathDeliveryNote);
                    deliveryNoteB64 = Convert.ToBase64String(File.ReadAllBytes(tempPathDeliveryNote));
                    File.Delete(tempPathDeliveryNote);
                }
                else if (_currentOrder.SalesChannel == SalesChannel.backMarket)
                {
                    deliveryNoteB64 = GetBackMarketDeliveryNote();
                }
                string deliveryNoteB64_Barcode = AddBarcodeToPdfBase64(deliveryNoteB64, orderID);
                _pdfDeliveryNotesB64.Add(deliveryNoteB64_Barcode);
            }
            catch (Exception ex)
            {
                _errorList.Add("Error in CreateDeliveryNote: " + _currentOrder.OrderId + " " + ex.Message);
            }
        }

        /// <summary>
        /// The API is queried only for backMarket orders; any other channel counts as not BackShip.
        /// </summary>
        private bool IsBackShipOrder()
        {
            if (_currentOrder.SalesChannel == SalesChannel.backMarket)
            {
                if (_backMarketAPIHandler.GetOrderByOrderId(_currentOrder.OrderId).IsBackShip)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prints a desktop PDF silently to the named printer with SumatraPDF, choosing the
        /// executable by endDevice. A missing file throws to the caller; a failure to start the
        /// process is recorded instead.
        /// </summary>
        public void PrintWithSumatra(string fileName, string printerName, string endDevice)
        {
            string sumatraPath = @"C:\Users\printuser\AppData\Local\SumatraPDF\SumatraPDF.exe"; // Ganzer Pfad nötig!
            if (endDevice ==  "bgworker")
            {
                sumatraPath = @"C:\Users\workeruser\AppData\Local\SumatraPDF\SumatraPDF.exe";
            }
            string pdfPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);

            if (!File.Exists(pdfPath))
                throw new Exception("Datei nicht gefunden: " + pdfPath);

            // Double quotes are stripped so the name cannot close the quoted argument early; a
            // null name becomes empty.
            string safePrinterName = (printerName ?? string.Empty).Replace("\"", string.Empty);
            string arguments = $"-print-to \"{safePrinterName}\" \"{pdfPath}\" -silent";

            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = sumatraPath,
                Arguments = arguments,
                UseShellExecute = true,
                CreateNoWindow = true
            };

            try
            {
                // WaitForExit blocks until SumatraPDF exits, so the caller goes on only after the
                // print job was handed off.
                Process.Start(psi).WaitForExit(); // Optional: Warten bis fertig
            }
            catch (Exception ex)
            {
                _errorList.Add(ex.Message);
            }
        }

        /// <summary>
        /// Stamps a Code 128 barcode of orderID at the top right of page 1 and returns the new PDF
        /// as Base64; any processing error is rethrown wrapped in an ApplicationException.
        /// </summary>
        public string AddBarcodeToPdfBase64(string base64Pdf, string orderID)
        {
            using (var inputStream = new MemoryStream(Convert.FromBase64String(base64Pdf)))
            using (var outputStream = new MemoryStream())
            {
                PdfReader reader = null;
                PdfStamper stamper = null;

                try
                {
                    reader = new PdfReader(inputStream);
                    stamper = new PdfStamper(reader, outputStream);

                    if (stamper == null)
                    {
                        throw new InvalidOperationException("Failed to create PdfStamper.");
                    }
                    // Create a barcode
                    var barcode = new Barcode128();
                    barcode.Code = orderID;

                    var barcodeImage = barcode.CreateImageWithBarcode(stamper.GetOverContent(1), BaseColor.BLACK, BaseColor.BLACK);

                    // Original dimensions
                    float originalWidth = barcodeImage.ScaledWidth;
                    float originalHeight = barcodeImage.ScaledHeight;

                    // Double the width, halve the height
                    barcodeImage.ScaleAbsolute(originalWidth * 2.0f, originalHeight * 0.5f); // Wider, shorter

                    // Page size sets the position: on a 595 x 842 page, a barcode scaled to 200 x
                    // 20 lands at x = 595 - 200 - 20 = 375, y = 842 - 20 - 20 = 802, as PDF
                    // coordinates start at the bottom left.
                    var pageSize = reader.GetPageSize(1);
                    float pageWidth = pageSize.Width;
                    float pageHeight = pageSize.Height;

                    // Set the position of the barcode at the top-right corner
                    barcodeImage.SetAbsolutePosition(
                        pageWidth - barcodeImage.ScaledWidth - 20, // 20 units margin from the right edge
                        pageHeight - barcodeImage.ScaledHeight - 20  // 20 units margin from the top edge
                    );

                    // Add the barcode image to the first page
                    stamper.GetOverContent(1).AddImage(barcodeImage);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("An error occurred while processing the PDF.", ex);
                }
                finally
                {
                    // Closing the stamper writes the stamped PDF to outputStream, which is why the
                    // result is read only after this block.
                    stamper?.Close();
                    reader?.Close();
                }

                return Convert.ToBase64String(outputStream.ToArray());
            }
        }

        /// <summary>
        /// Fetches the order from the API again and downloads the PDF behind its DeliveryNote URL.
        /// </summary>
        private string GetBackMarketDeliveryNote()
        {
            BackMarketOrder order = _backMarketAPIHandler.GetOrderByOrderId(_currentOrder.OrderId);
            return GetPdfDataFromBackMarketURL(order.DeliveryNote);
        }

        /// <summary>
        /// Builds a shipment from the API shipment: its tracking number, the downloaded label PDF,
        /// shipper DHL_EXPRESS_BACKSHIP, and OrderId set to the local order's Id rather than its
        /// OrderId string.
        /// </summary>
        private OrderShipment GetBackShipLabel()
        {
            BackMarketShipment backMarketShipment = _backMarketAPIHandler.GetShipment(_currentOrder.OrderId);
            string pdfLabelData = GetPdfDataFromBackMarketURL(backMarketShipment.LabelURL);
            return new OrderShipment()
            {
                TrackingNo = backMarketShipment.Tracking,
                LabelData = pdfLabelData,
                Shipper = ShippingCompanies.DHL_EXPRESS_BACKSHIP,
                DateCreated = DateTime.Now,
                OrderId = _currentOrder.Id
            };
        }

        /// <summary>
        /// Downloads the file at url to the temporary desktop path, reads it into memory, deletes
        /// the file and returns the bytes as Base64.
        /// </summary>
        private string GetPdfDataFromBackMarketURL(string url)
        {
            string tempFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "temporarydelivery.pdf");
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(url, tempFilePath);
                byte[] pdfBytes = File.ReadAllBytes(tempFilePath);
                File.Delete(tempFilePath);
                return Convert.ToBase64String(pdfBytes);
            }
        }
    }
}
