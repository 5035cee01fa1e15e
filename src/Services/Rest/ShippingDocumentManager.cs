/*
 * Runs a batch that builds shipping papers for every order in the NewOrder state. For each order
 * it makes a delivery note stamped with an order barcode and a shipping label. All notes, plus
 * stored notes still waiting, are merged into one PDF on the desktop and printed through
 * SumatraPDF. The labels are then saved as documents and shipments, and a status mail lists the
 * collected errors. _currentOrder is the hidden input of every per-order method, while the note
 * list, the shipment list and the error list build up over a run. None of these lists is cleared,
 * so a second CreateDocuments call on the same instance carries over the earlier run's entries.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Order;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.PdfFiles;
using EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments;
using OrderShipment = EigenbelegToolAlpha.Models.Order.OrderShipment;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;


namespace EigenbelegToolAlpha.Services.Rest
{
    public class ShippingDocumentManager
    {
        private DBManager _dbManager;
        private BackMarketAPIHandler _backMarketAPIHandler;
        private ShippingDocumentService _shippingDocumentService;
        private OrderShipmentService _orderShipmentService;
        private OrderService _orderService;
        /// <summary>
        /// Base64 PDFs in print order: one per processed order first, then the stored notes added
        /// by AddNeedToBeShippedDeliveryNotes.
        /// </summary>
        private List<string> _pdfDeliveryNotesB64;
        /// <summary>
        /// Filled by CreateShippingLabel and saved to the database only later, by
        /// UploadShippingLabels.
        /// </summary>
        private List<OrderShipment> _orderShipments;
        private List<Order> _ordersNeedToBeShipped;
        private DeliveryNoteGenerator _deliveryNoteGenerator;
        /// <summary>
        /// GetPdfDataFromBackMarketURL builds the same desktop path; both delete the file right
        /// after reading it, so each use starts fresh.
        /// </summary>
        private readonly string tempFilePathDeliveryNote;
        private EmailHelper _emailHelper;
        private ShippingLabelCreator _shippingLabelCreator;
        /// <summary>
        /// Every step appends here instead of throwing; SendAdminMail reports whatever has built
        /// up.
        /// </summary>
        private List<string> _errorList;

        /// <summary>
        /// CreateDeliveryNote, CreateShippingLabel, IsBackShipOrder and the BackMarket helpers read
        /// the order from here instead of taking a parameter, so they depend on CreateDocuments
        /// setting it first.
        /// </summary>
        private Order _currentOrder;


        public ShippingDocumentManager()
        {
            _dbManager = new DBManager();
            _orderShipments = new List<OrderShipment>();
            _shippingLabelCreator = new ShippingLabelCreator();
            _emailHelper = new EmailHelper();
            _backMarketAPIHandler = new BackMarketAPIHandler();
            _orderShipmentService = new OrderShipmentService(_dbManager);
            _shippingDocumentService = new ShippingDocumentService(_dbManager);
            _orderService = new OrderService(_dbManager);
            _pdfDeliveryNotesB64 = new List<string>();
            _ordersNeedToBeShipped = new List<Order>();
            _errorList = new List<string>();
            tempFilePathDeliveryNote = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "temporarydelivery.pdf");
        }

        /// <summary>
        /// Per-order failures are caught inside the per-order steps, so one bad order does not stop
        /// the loop. A failure in writing or printing the merged notes is recorded and the labels are
        /// still uploaded. The mail is sent outside the try, so it goes out on every run.
        /// </summary>
        public void CreateDocuments()
        {
            try
            {
                // All orders are loaded and then filtered in memory to those whose State is
                // NewOrder.
                _ordersNeedToBeShipped = _orderService.GetAllOrdersNew().Where(o => o.State == ConstsAndEnums.Order.OrderState.NewOrder).ToList() ?? new List<Order>();

                // Each order gets its note before its label. Both methods catch their own
                // exceptions, so a failed note still lets the label be tried and the loop
                // continue.
                foreach (var order in _ordersNeedToBeShipped)
                {
                    _currentOrder = order;
                    CreateDeliveryNote();
                    CreateShippingLabel();
                }

                // The stored notes are appended after the ones built in this run, so they come
                // last in the merged print.
                AddNeedToBeShippedDeliveryNotes();

                string fileNameMerged = "deliverynotes.pdf";
                string combinedpdfString = MergeFilesGetString(_pdfDeliveryNotesB64);
                string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileNameMerged);
                // If merging failed, combinedpdfString is null, and this throws into the catch
                // here. The error is recorded and the label upload below still runs.
                try
                {
                    byte[] bytes = Convert.FromBase64String(combinedpdfString);
                    File.WriteAllBytes(filePath, bytes);
                    // PrintWithSumatra rebuilds the desktop path from the bare file name, so it
                    // finds the file just written to filePath.
                    PrintWithSumatra(fileNameMerged, "Brother A4", "bgworker");
                }
                catch (Exception printEx)
                {
                    _errorList.Add("Error in PrintWithSumatra: " + printEx.Message);
                }

                UploadShippingLabels();
            }
            catch (Exception ex)
            {
                _errorList.Add("Error in CreateDocumentsForToday: " + ex.Message);
            }

            // This runs after both catch blocks, so a mail goes out even when the batch itself
            // failed.
            SendAdminMail();
        }

        public void AddNeedToBeShippedDeliveryNotes()
        {
            // Each stored note is marked handled and saved as soon as it joins the list. A later
            // failure while merging or printing therefore leaves it marked handled anyway.
            List<ShippingDocument> docs = _shippingDocumentService.GetNeedToBeShippedDeliveryNotes();

            foreach (var doc in docs)
            {
                _pdfDeliveryNotesB64.Add(doc.Base64EncodedString);
                doc.AlreadyHandledShippingCreation = true;
                _shippingDocumentService.UpdateShippingDocument(doc);
            }
        }

        private void UploadShippingLabels()
        {
            foreach (var ship in _orderShipments)
            {
                try
                {
                    // The label becomes a stored document named after the shipment's OrderId,
                    // which GetBackShipLabel fills from the order's Id.
                    ShippingDocument shipBase = new ShippingDocument
                    {
                        FileName = $"{ship.OrderId}.pdf",
                        Base64EncodedString = ship.LabelData,
                        DateUploaded = DateTime.Now,
                        UploadedBy = UserFileManagement.CurrentUser,
                        Category = ShippingDocumentCategory.standard,
                        AlreadyHandledShippingCreation = true,
                        DocumentType = "Etikett"
                    };

                    // The document is saved before the shipment. If AddOrderShipment throws, the
                    // document stays stored and only an error is recorded for that label.
                    _shippingDocumentService.AddShippingDocument(shipBase);
                    _orderShipmentService.AddOrderShipment(ship);
                }
                catch (Exception ex)
                {
                    _errorList.Add("Error in UploadFileToDB: " + ex.Message);
                }
            }
        }

        private void SendAdminMail()
        {
            // The static ShippingLabelCreator.ErrorList is folded in here, so its errors also
            // decide which address receives the mail.
            _errorList.AddRange(ShippingLabelCreator.ErrorList);

            bool hasErrors = _errorList.Count > 0;
            string subject = DateTime.Now.ToString() + " bg worker: Versanddokumente Erstellung";
            string status = hasErrors ? "Gescheitert" : "Erfolgreich";
            // Prepending "-" starts the first bullet. For errors "a" and "b", joining "-", "a" and
            // "b" with a line break plus "- " gives three lines: "-", "- a" and "- b".
            string errorDetails = _errorList.Any() ? string.Join("\r\n- ", _errorList.Prepend("-")) : "Keine weiteren Fehler";

            string body = "Status: " + status + "\r\n\r\nFehlerliste: " + errorDetails;

            // Runs with any error go to handlingZapier, and clean runs go to logging.
            if (hasErrors)
            {
                _emailHelper.SendEmail(MailAddresses.handlingZapier, subject, body);
            }
            else
            {
                _emailHelper.SendEmail(MailAddresses.logging, subject, body);
            }
        }


        /// <summary>
        /// Copies every page of each non-empty input, in list order, into one PDF; null and empty
        /// entries are skipped. On any exception it records the error and returns null, and the
        /// base64 decode in CreateDocuments then throws on that null.
        /// </summary>
        public string MergeFilesGetString(List<string> pdfDeliveryNotesB64)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (Document document = new Document())
                    {
                        using (PdfCopy copy = new PdfCopy(document, ms))
                        {
                            // The document must be open before PdfCopy can add pages.
                            document.Open();

                            foreach (var b64Pdf in pdfDeliveryNotesB64)
                            {
                                if (!string.IsNullOrEmpty(b64Pdf))
                                {
                                    using (MemoryStream pdfStream = new MemoryStream(Convert.FromBase64String(b64Pdf)))
                                    {
                                        PdfReader reader = new PdfReader(pdfStream);
                                        // iText numbers pages from 1, so the loop runs from 1
                                        // through NumberOfPages inclusive.
                                        for (int i = 1; i <= reader.NumberOfPages; i++)
                                        {
                                            copy.AddPage(copy.GetImportedPage(reader, i));
                                        }
                                    }
                                }
                            }

                            // Closing the document writes the finished PDF into ms. ms.ToArray
                            // below still returns the bytes even if the stream has been closed.
                            document.Close();
                        }
                    }

                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                _errorList.Add("Error in MergeFilesGetString: " + ex.Message);
                return null;
            }
        }

        public void CreateShippingLabel()
        {
            OrderShipment shipment = null;

            try
            {
                // With a null order, the ?. in the message leaves the order id blank.
                if (_currentOrder == null)
                {
                    _errorList.Add($"Fehler in CreateDHLShipmentLabel(). {_currentOrder?.OrderId} Die Bestellung wurde nicht gefunden.");
                    return;
                }

                // Back-ship orders on BackMarket take the label BackMarket supplies; every other
                // order gets one from ShippingLabelCreator.
                if (IsBackShipOrder())
                {
                    shipment = GetBackShipLabel();
                }
                else
                {
                    shipment = _shippingLabelCreator.CreateShippingLabel(_currentOrder);
                }

                // A null shipment is dropped here with no error added by this method.
                if (shipment == null)
                {
                    return;
                }


                _orderShipments.Add(shipment);

                // The tracking number is stored on the order only after the shipment is queued for
                // upload.
                _currentOrder.TrackingNumber = shipment.TrackingNo;
                _orderService.UpdateOrder(_currentOrder);
            }
            catch (Exception ex)
            {
                _errorList.Add($"Error in CreateShippingLabel: {_currentOrder?.OrderId} {ex.Message}");
            }
        }

        public void CreateDeliveryNote()
        {
            string orderID = _currentOrder.OrderId;
            string base64string = string.Empty;

            try
            {

                // eBay and Kaufland notes are generated locally through the temporary file, and
                // BackMarket notes are downloaded. Any other channel leaves the string empty, so
                // AddBarcodeToPdfBase64 gets an empty PDF, PdfReader fails, and the error is
                // recorded for this order below.
                if (_currentOrder.SalesChannel == SalesChannel.ebay
                 || _currentOrder.SalesChannel == SalesChannel.kaufland)
                {
                    _deliveryNoteGenerator = new DeliveryNoteGenerator(_currentOrder, _currentOrder.OrderId);

                    string filepath = tempFilePathDeliveryNote;

                    _deliveryNoteGenerator.CreateDeliveryNote("Marktplatz", filepath);

                    base64string = Convert.ToBase64String(File.ReadAllBytes(filepath));

                    // The temporary file is removed at once, so the next order can reuse the same
                    // path.
                    File.Delete(filepath);
                }
                else if (_currentOrder.SalesChannel == SalesChannel.backMarket)
                {
                    base64string = GetBackMarketDeliveryNote();
                }

                // The barcode encodes the string OrderId, and the note joins the list only if
                // stamping succeeds.
                string finalB64 = AddBarcodeToPdfBase64(base64string, orderID);
                _pdfDeliveryNotesB64.Add(finalB64);

            }
            catch (Exception ex)
            {
                _errorList.Add($"Error in CreateDeliveryNote: {_currentOrder.OrderId} {ex.Message}");
            }
        }

        private bool IsBackShipOrder()
        {
            // The && short-circuits, so only BackMarket orders trigger the API lookup of the
            // IsBackShip flag.
            if (_currentOrder.SalesChannel == SalesChannel.backMarket && _backMarketAPIHandler.GetOrderByOrderId(_currentOrder.OrderId).IsBackShip)
            {
                return true;
            }
            return false;
        }
        public void PrintWithSumatra(string fileName, string printerName, string endDevice)
        {
            string username = Environment.UserName;

            // The SumatraPdfPath app setting wins. Without it, the path falls back to the current
            // user's AppData\Local\SumatraPDF folder under C:\Users.
            string exeFile = System.Configuration.ConfigurationManager.AppSettings["SumatraPdfPath"] ?? Path.Combine(@"C:\Users", username, @"AppData\Local\SumatraPDF\SumatraPDF.exe");
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);

            // A missing file throws before any process starts; CreateDocuments catches it and
            // records it as a print error.
            if (!File.Exists(filePath))
            {
                throw new Exception("Datei nicht gefunden: " + filePath);
            }

            // With printer "Brother A4" and file deliverynotes.pdf, this builds: -print-to
            // "Brother A4" "<desktop>\deliverynotes.pdf" -silent.
            string printArguments = "-print-to \"" + printerName + "\" \"" + filePath + "\" -silent";

            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = exeFile,
                Arguments = printArguments,
                UseShellExecute = true,
                CreateNoWindow = true
            };
            try
            {
                // WaitForExit blocks the batch until SumatraPDF finishes. A failure to start is
                // recorded, not rethrown.
                Process process = Process.Start(psi);
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                _errorList.Add($"{ex.Message}");
            }
        }

        /// <summary>
        /// Stamps a Code 128 barcode of orderID onto the top-right corner of page 1 and returns the
        /// new PDF as base64. Any failure is rethrown as an ApplicationException that wraps the
        /// original error.
        /// </summary>
        public string AddBarcodeToPdfBase64(string base64Pdf, string orderID)
        {
            using (MemoryStream inputPdfStream = new MemoryStream(Convert.FromBase64String(base64Pdf)))
            using (MemoryStream outputStream = new MemoryStream())
            {
                PdfReader pdfReader = null;
                PdfStamper pdfStamper = null;

                try
                {
                    pdfReader = new PdfReader(inputPdfStream);
                    pdfStamper = new PdfStamper(pdfReader, outputStream);

                    if (pdfStamper == null)
                    {
                        throw new InvalidOperationException("Failed to create PdfStamper.");
                    }

                    Barcode128 code128 = new Barcode128
                    {
                        Code = orderID
                    };

                    // Bars and human-readable text are both black and are drawn against page 1's
                    // over-content layer.
                    iTextSharp.text.Image barcodeImage = code128.CreateImageWithBarcode(pdfStamper.GetOverContent(1), BaseColor.Black, BaseColor.Black);

                    float origWidth = barcodeImage.ScaledWidth;
                    float origHeight = barcodeImage.ScaledHeight;

                    // Width doubles and height halves, so a 100 by 40 barcode becomes 200 by 20.
                    barcodeImage.ScaleAbsolute(origWidth * 2, origHeight * 0.5f);

                    float pdfWidth = pdfReader.GetPageSize(1).Width;
                    float pdfHeight = pdfReader.GetPageSize(1).Height;

                    // The iText origin is the bottom-left corner, so subtracting from the page
                    // height puts the barcode at the top. On a 595 by 842 page, a 200 by 20
                    // barcode lands at x 375, y 802, with 20 points of margin.
                    barcodeImage.SetAbsolutePosition(pdfWidth - barcodeImage.ScaledWidth - 20, pdfHeight - barcodeImage.ScaledHeight - 20);

                    pdfStamper.GetOverContent(1).AddImage(barcodeImage);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("An error occurred while processing the PDF.", ex);
                }
                finally
                {
                    // Closing the stamper writes the stamped PDF into outputStream; this has to
                    // happen before outputStream.ToArray below is read.
                    if (pdfStamper != null)
                    {
                        pdfStamper.Close();
                    }
                    if (pdfReader != null)
                    {
                        pdfReader.Close();
                    }
                }


                return Convert.ToBase64String(outputStream.ToArray());
            }
        }


        private string GetBackMarketDeliveryNote()
        {
            // The order is fetched from BackMarket and its DeliveryNote URL is downloaded as the
            // note.
            var backMarketOrder = _backMarketAPIHandler.GetOrderByOrderId(_currentOrder.OrderId);
            string url = backMarketOrder.DeliveryNote;

            return GetPdfDataFromBackMarketURL(url);
        }

        private OrderShipment GetBackShipLabel()
        {
            var shipment = _backMarketAPIHandler.GetShipment(_currentOrder.OrderId);
            string url = shipment.LabelURL;
            string shipmentPdfData = GetPdfDataFromBackMarketURL(url);

            // OrderId here takes the order's Id, not the string OrderId that the API calls use.
            return new OrderShipment()
            {
                TrackingNo = shipment.Tracking,
                LabelData = shipmentPdfData,
                Shipper = ShippingCompanies.DHL_EXPRESS_BACKSHIP,
                DateCreated = DateTime.Now,
                OrderId = _currentOrder.Id
            };
        }

        /// <summary>
        /// Downloads to the desktop temp file, reads it into memory, deletes it and returns the
        /// bytes as base64.
        /// </summary>
        private string GetPdfDataFromBackMarketURL(string url)
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string filePath = Path.Combine(desktop, "temporarydelivery.pdf");

            using (WebClient client = new WebClient())
            {
                client.DownloadFile(url, filePath);

                byte[] pdfData = File.ReadAllBytes(filePath);
                File.Delete(filePath);
                return Convert.ToBase64String(pdfData);
            }
        }



    }
}
