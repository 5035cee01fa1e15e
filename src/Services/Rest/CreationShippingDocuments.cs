/*
 * Runs one background job that pulls open orders from the BackMarket, eBay and Kaufland APIs,
 * stores them as addresses, customers, orders and orderlines in the database, and then builds the
 * shipping paperwork for every order still in the new state. CreateDocumentsForToday drives the
 * whole run: sync, confirm, wait, then for each order a delivery note and a shipping label.
 * Per-order methods read the shared _currentOrder, so it must be set before each call. Delivery
 * notes collect in _pdfDeliveryNotesB64 and labels in _orderShipments. Errors from every step
 * collect in _errorList, which decides the status mail and the status row written at the end.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.BackMarketAPI;
using EigenbelegToolAlpha.APIHandler.DHL;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.bg_workers;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.PdfFiles;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using static EigenbelegToolAlpha.APIHandler.Ebay.EbayApiHandler;
using Order = EigenbelegToolAlpha.Objects.Order;
using Address = EigenbelegToolAlpha.Objects.Address;
using OrderShipment = EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments.OrderShipment;
using ShippingLabelCreator = EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments.ShippingLabelCreator;

namespace EigenbelegToolAlpha.Services.Rest
{
    public class CreationShippingDocuments
    {
        private DBManager _dbManager;
        private BackMarketAPIHandler _backMarketAPIHandler;
        private KauflandAPIHandler _kauflandAPIHandler;
        private ShippingDocumentService _shippingDocumentService;
        private AddressService _addressService;
        private CustomerService _customerService;
        private OrderService _orderService;
        private OrderlineService _orderlineService;
        private EbayApiHandler _ebayApiHandler;
        List<BackMarketOrder> backMarketOrders;
        List<EbayOrder> ebayOrders;
        List<APIHandler.Kaufland.Models.KauflandOrder> kauflandOrders;
        /// <summary>
        /// Base64 delivery notes, one per order in processing order; MergeFilesGetString joins them
        /// into one PDF. Nothing here clears this list or _orderShipments, so a second run on the
        /// same instance would also carry the first run's entries.
        /// </summary>
        private List<string> _pdfDeliveryNotesB64;
        private List<OrderShipment> _orderShipments;
        private List<Order> _ordersNeedToBeShipped;
        private DeliveryNoteGenerator _deliveryNoteGenerator;
        /// <summary>
        /// Desktop path of the scratch file the delivery note generator writes to;
        /// GetPdfDataFromBackMarketURL builds the same path, which only works because both read and
        /// delete the file before the next use.
        /// </summary>
        private string tempFilePathDeliveryNote;
        EmailHelper _emailHelper;
        ShippingLabelCreator _shippingLabelCreator;
        /// <summary>
        /// Each step appends a message here instead of throwing, so one failing order does not stop
        /// the others; any entry marks the whole run as failed.
        /// </summary>
        List<string> _errorList;

        /// <summary>
        /// The order the per-order methods work on; CreateDeliveryNote, CreateShippingLabel,
        /// IsBackShipOrder and the BackMarket helpers all read it instead of taking a parameter.
        /// </summary>
        Order _currentOrder;
        public CreationShippingDocuments()
        {
            _dbManager = new DBManager();
            _orderShipments = new List<OrderShipment>();
            _shippingLabelCreator = new ShippingLabelCreator();
            _emailHelper = new EmailHelper();
            _backMarketAPIHandler = new BackMarketAPIHandler();
            _ebayApiHandler = new EbayApiHandler();
            _kauflandAPIHandler = new KauflandAPIHandler();
            _shippingDocumentService = new ShippingDocumentService(_dbManager);
            _customerService = new CustomerService(_dbManager);
            _addressService = new AddressService(_dbManager);
            _orderService = new OrderService(_dbManager);
            _orderlineService = new OrderlineService(_dbManager);
            _pdfDeliveryNotesB64 = new List<string>();
            _ordersNeedToBeShipped = new List<Order>();
            _errorList = new List<string>();
            tempFilePathDeliveryNote = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "temporarydelivery.pdf");
        }
        /// <summary>
        /// Uses an eBay order fetch as a probe: a null or empty result counts as no access, so a
        /// run with no open eBay orders stops here as well. The fetched list is overwritten later
        /// by SyncAllNewOrders, which filters out cancelled orders.
        /// </summary>
        private bool IsEbayApiAccessGranted()
        {
            ebayOrders = _ebayApiHandler.GetEbayOrders(markAsSyncedToCF: false, removeCanceledOrders: false) ?? new List<EbayOrder>();

            if (ebayOrders.Count == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Entry point of the job. Without eBay access it only mails the admins and writes the
        /// error status, then returns before any sync or document step runs.
        /// </summary>
        public void CreateDocumentsForToday()
        {
            if (!IsEbayApiAccessGranted())
            {
                _errorList.Add("Der Ebay API Key ist nicht gültig.");
                SendAdminMail();
                UpdateBgWorkerStatus();
                return;
            }
            try
            {
                //The high level logic is looking the following way
                //1. Sync all new orders from the API's to the CF 
                //2. Set all orders to confirmed state
                //3. Create shippment documents
                //4. Upload shippment documents
                SyncAllNewOrders();

                SetAllOrdersToConfirmedState();

                // 300000 ms is five minutes; the new orders are then read back from the database
                // instead of from the API lists, so only rows stored by then are processed.
                System.Threading.Thread.Sleep(300000);//wait for all orders to be imported
            
                // Only orders still in the NewOrder state are processed; nothing in this class
                // changes that state, so the filter depends on other code moving shipped orders
                // on.
                _ordersNeedToBeShipped = _orderService.GetAllOrdersNew().Where(o=> o.State == ConstsAndEnums.Order.OrderState.NewOrder).ToList();
                // Delivery note comes before label for each order; both set their own error entry,
                // so an order whose note failed is still given a label.
                foreach (var order in _ordersNeedToBeShipped)
                {
                    _currentOrder = order;
                    CreateDeliveryNote();
                    CreateShippingLabel();
                }
                // If merging fails this is null, and the upload step below receives it unchanged.
                string base64String = MergeFilesGetString(_pdfDeliveryNotesB64);
                UploadFileToDBAndSaveToDesktop(base64String, "Lieferschein");
                // The printer reads deliverynotes.pdf from the Desktop, which
                // UploadFileToDBAndSaveToDesktop writes just before. If that write failed
                // silently, this call throws and the catch here records it.
                try
                {
                    PrintWithSumatra("deliverynotes.pdf", "Brother A4", "bgworker");
                }
                catch (Exception printEx)
                {
                    _errorList.Add("Error in PrintWithSumatra: " + printEx.Message);
                }
                // Labels are uploaded after printing. An exception in the print step is recorded
                // and does not skip the label uploads for this run.
                UploadShippingLabels();

            }
            catch (Exception e)
            {
                _errorList.Add("Error in CreateDocumentsForToday: " + e.Message);
            }
            //inform admins via mail
            SendAdminMail();
            UpdateBgWorkerStatus();
        }

        /// <summary>
        /// Stores each collected label as its own shipping document named after its order id, e.g.
        /// order 12345 gives "12345.pdf" of type "Etikett". A failing upload is recorded and the
        /// loop goes on with the next label.
        /// </summary>
        private void UploadShippingLabels()
        {
            foreach (var shipment in _orderShipments)
            {
                try
                {
                    var document = new ShippingDocument
                    {
                        FileName = shipment.OrderId + ".pdf",
                        Base64EncodedString = shipment.LabelData,
                        DateUploaded = DateTime.Now,
                        UploadedBy = UserFileManagement.currentUser,
                        Category = ShippingDocumentCategory.standard,
                        AlreadyHandledShippingCreation = true,
                        DocumentType = "Etikett"
                    };

                    _shippingDocumentService.AddShippingDocument(document);
                }
                catch (Exception ex)
                {
                    _errorList.Add("Error in UploadFileToDB: " + ex.Message);
                }
                
            }
        }
        /// <summary>
        /// Writes 1 when any error was recorded and 0 otherwise, and renames the row to
        /// "Versanddokumente" plus day.month hour:minute.
        /// </summary>
        private void UpdateBgWorkerStatus()
        {
            int errorCode = _errorList.Count != 0 ? 1 : 0;
            string currentDateTime = DateTime.Now.ToString("dd.MM HH:mm");
            string bgWorkerName = $"Versanddokumente {currentDateTime}";
            // The WHERE clause matches on the prefix because the name written here changes every
            // run; keeping the prefix in the new name lets the next run find the same row again.
            string sql = $@"
                UPDATE `BgWorkerStatus` 
                SET `Status` = '{errorCode}', `Name` = '{bgWorkerName}' 
                WHERE `Name` LIKE 'Versanddokumente%';";
            _dbManager.ExecuteQuery(sql);
        }
        /// <summary>
        /// Sends the same status mail to both admin addresses. With errors ["a", "b"], Prepend adds
        /// "-" and the join gives "-\r\n- a\r\n- b", so every error line after the first starts
        /// with "- ".
        /// </summary>
        private void SendAdminMail()
        {
            bool errorState = _errorList.Count > 0;
            var titel = DateTime.Now.ToString() + " bg worker: Versanddokumente Erstellung";
            var status = errorState ? "Gescheitert" : "Erfolgreich";
            var msg = $"Status: {status}\r\n\r\n" +
                      $"Fehlerliste: {(_errorList.Any() ? string.Join("\r\n- ", _errorList.Prepend("-")) : "Keine weiteren Fehler")}";

            _emailHelper.SendEmail(MailAddresses.adminVelnelin, titel, msg);
            _emailHelper.SendEmail(MailAddresses.adminFensalio, titel, msg);
        }
        /// <summary>
        /// Stores the merged PDF as a shipping document and also writes it to deliverynotes.pdf on
        /// the Desktop, the file PrintWithSumatra opens. The database insert comes first, so the
        /// document can be stored even when the Desktop write does not happen.
        /// </summary>
        private void UploadFileToDBAndSaveToDesktop(string base64String, string documentType)
        {
            try {
                var document = new ShippingDocument
                {
                    FileName = documentType + ".pdf",
                    Base64EncodedString = base64String,
                    DateUploaded = DateTime.Now,
                    UploadedBy = UserFileManagement.currentUser,
                    Category = ShippingDocumentCategory.standard,
                    AlreadyHandledShippingCreation = true,
                    DocumentType = documentType
                };

                _shippingDocumentService.AddShippingDocument(document);
                string deliveryNotesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "deliverynotes.pdf");
                byte[] pdfBytes = Convert.FromBase64String(base64String);
                File.WriteAllBytes(deliveryNotesPath, pdfBytes);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Appends every page of each base64 PDF, in list order, into one document via iTextSharp's
        /// PdfCopy and returns it as base64. Null or empty entries are skipped; any exception is
        /// recorded and yields null.
        /// </summary>
        public string MergeFilesGetString(List<string> pdfDeliveryNotesB64)
        {
            try
            {
                using (MemoryStream mergedPdfStream = new MemoryStream())
                {
                    using (Document document = new Document())
                    using (PdfCopy pdfCopy = new PdfCopy(document, mergedPdfStream))
                    {
                        document.Open();

                        foreach (var base64Pdf in pdfDeliveryNotesB64)
                        {
                            if (string.IsNullOrEmpty(base64Pdf))
                                continue;

                            byte[] pdfBytes = Convert.FromBase64String(base64Pdf);
                            using (MemoryStream pdfStream = new MemoryStream(pdfBytes))
                            {
                                PdfReader reader = new PdfReader(pdfStream);
                                // iTextSharp numbers pages from 1, hence the loop runs 1 through
                                // NumberOfPages inclusive.
                                for (int i = 1; i <= reader.NumberOfPages; i++)
                                {
                                    pdfCopy.AddPage(pdfCopy.GetImportedPage(reader, i));
                                }
                            }
                        }

                        // Closing the document writes the end of the PDF into the stream; reading
                        // the bytes before this would give an incomplete file. ToArray still works
                        // on the MemoryStream after it is closed.
                        document.Close();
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
        /// Gets a label for _currentOrder, from BackMarket for back-ship orders and from
        /// ShippingLabelCreator for all others, keeps it for UploadShippingLabels and saves its
        /// tracking number on the order. A null shipment leaves the order unchanged and adds no
        /// error entry here.
        /// </summary>
        public void CreateShippingLabel()
        {
            OrderShipment orderShipment = null;
            try
            {
                if (_currentOrder == null)
                {
                    _errorList.Add("Fehler in CreateDHLShipmentLabel(). " + _currentOrder.OrderId + " Die Bestellung wurde nicht gefunden.");
                    return;
                }
                if (IsBackShipOrder())
                {
                    orderShipment = GetBackShipLabel();
                }
                else
                {
                    orderShipment = _shippingLabelCreator.CreateShippingLabel(_currentOrder);
                }
                if (orderShipment == null)
                    return;

                _orderShipments.Add(orderShipment);
                _currentOrder.TrackingNumber = orderShipment.TrackingNumber;
                // The tracking number is written to the database only after the shipment is
                // queued, so a failing update still leaves the label in the upload list.
                _orderService.UpdateOrder(_currentOrder);
            }
            catch (Exception e)
            {
                _errorList.Add("Error in CreateShippingLabel: " + _currentOrder.OrderId + " " + e.Message);
            }
        }
        /// <summary>
        /// eBay and Kaufland notes are generated locally into the scratch file, read back and
        /// deleted; BackMarket notes are downloaded from the URL the order carries. Either way the
        /// note gets the order id barcode before it is queued for the merge.
        /// </summary>
        public void CreateDeliveryNote()
        {
            string orderId = _currentOrder.OrderId;
            string pdfBase64 = string.Empty;
            try
            {
                
                if (_currentOrder.SalesChannel == SalesChannel.ebay || _currentOrder.SalesChannel == SalesChannel.kaufland)
                {
                    _deliveryNoteGenerator = new DeliveryNoteGenerator(_currentOrder, _currentOrder.OrderId);
                    string filePath = tempFilePathDeliveryNote;
                    // The note is created with isManual set to "Marktplatz" for both marketplace
                    // channels.
                    _deliveryNoteGenerator.CreateDeliveryNote(isManual: "Marktplatz", filePath: filePath);
                    pdfBase64 = Convert.ToBase64String(File.ReadAllBytes(filePath));
                    File.Delete(filePath);
                }
                else if (_currentOrder.SalesChannel == SalesChannel.backMarket)
                {
                    pdfBase64 = GetBackMarketDeliveryNote();
                }

                // For a channel other than the three above, pdfBase64 keeps its initial empty
                // value and is passed on as is.
                string modifiedPdfBase64 = AddBarcodeToPdfBase64(pdfBase64, orderId);
                _pdfDeliveryNotesB64.Add(modifiedPdfBase64);
            }
            catch (Exception e)
            {
                _errorList.Add("Error in CreateDeliveryNote: " + _currentOrder.OrderId + " " + e.Message);
            }
        }

        /// <summary>
        /// Sends state value 2 to BackMarket for every order fetched by SyncAllNewOrders. Must run
        /// after that method, because backMarketOrders is only filled there and is null before.
        /// </summary>
        public void SetAllOrdersToConfirmedState()
        {
            int orderState = 2;
            foreach (var order in backMarketOrders)
            {
                _backMarketAPIHandler.SetOrderToState(orderState, order.OrderId);
            }
        }
        /// <summary>
        /// Only BackMarket orders can be back-ship orders; each check is one extra API call for
        /// that order id.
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
        /// Prints a PDF from the Desktop by starting the Sumatra executable with -print-to and
        /// -silent. The endDevice value "bgworker" selects a different executable path than every
        /// other value.
        /// </summary>
        public void PrintWithSumatra(string fileName, string printerName, string endDevice)
        {
            string sumatraPath = @"C:\Users\printuser\AppData\Local\SumatraPDF\SumatraPDF.exe";
            
            if (endDevice == "bgworker")
            {
                sumatraPath = @"C:\Users\workeruser\AppData\Local\SumatraPDF\SumatraPDF.exe";
            }
            
            string pdfPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);

            // A missing file throws to the caller instead of being recorded here; in
            // CreateDocumentsForToday the surrounding try records it.
            if (!File.Exists(pdfPath))
            {
                throw new Exception("Datei nicht gefunden: " + pdfPath);
            }

            // Argument-String konstruieren
            string arguments = $@"-print-to ""{printerName}"" ""{pdfPath}"" -silent";

            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = sumatraPath,
                Arguments = arguments,
                UseShellExecute = true,
                CreateNoWindow = true
            };

            try
            {
                Process process = Process.Start(psi);
                // Blocks until the print process exits, so the label uploads that follow wait for
                // printing to finish.
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                // Only failures while starting or waiting on the process are recorded here; a
                // printer-side failure inside Sumatra is not seen.
                _errorList.Add(ex.Message);
            }
        }

        /// <summary>
        /// Stamps a Code 128 barcode of orderID on page 1 of the PDF and returns the result as
        /// base64. Any iTextSharp error is rethrown as ApplicationException, which
        /// CreateDeliveryNote catches, so that order's note is left out of the merge.
        /// </summary>
        public string AddBarcodeToPdfBase64(string base64Pdf, string orderID)
        {
            // Konvertierung des Base64-Strings in ein Byte-Array
            byte[] pdfBytes = Convert.FromBase64String(base64Pdf);

            using (MemoryStream inputStream = new MemoryStream(pdfBytes))
            using (MemoryStream outputStream = new MemoryStream())
            {
                PdfReader pdfReader = null;
                PdfStamper pdfStamper = null;

                try
                {
                    // PDF des Input-Streams lesen
                    pdfReader = new PdfReader(inputStream);
                    pdfStamper = new PdfStamper(pdfReader, outputStream);

                    if (pdfStamper == null)
                    {
                        throw new InvalidOperationException("Failed to create PdfStamper.");
                    }

                    // Barcode erstellen
                    Barcode128 barcode = new Barcode128
                    {
                        Code = orderID
                    };

                    // Bars and human-readable text are both drawn in black on page 1's
                    // over-content layer.
                    Image barcodeImage = barcode.CreateImageWithBarcode(
                        pdfStamper.GetOverContent(1), BaseColor.BLACK, BaseColor.BLACK);

                    // Barcode vergrößern
                    float originalWidth = barcodeImage.ScaledWidth;
                    float originalHeight = barcodeImage.ScaledHeight;
                    // Doubles the width and halves the height, so a 100 x 40 point barcode becomes
                    // 200 x 20.
                    barcodeImage.ScaleAbsolute(originalWidth * 2f, originalHeight * 0.5f);

                    // Barcode-Position festlegen (oben rechts auf Seite 1)
                    float xPosition = pdfReader.GetPageSize(1).Width - barcodeImage.ScaledWidth - 20f;
                    // Places the barcode 20 points from the top right corner. On an A4 page 595
                    // points wide, a 200 point barcode gets x = 595 - 200 - 20 = 375.
                    float yPosition = pdfReader.GetPageSize(1).Height - barcodeImage.ScaledHeight - 20f;
                    barcodeImage.SetAbsolutePosition(xPosition, yPosition);

                    // Barcode auf Seite 1 hinzufügen
                    pdfStamper.GetOverContent(1).AddImage(barcodeImage);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("An error occurred while processing the PDF.", ex);
                }
                finally
                {
                    // Ressourcen freigeben
                    if (pdfStamper != null) pdfStamper.Close();
                    // The stamper is closed before the reader and before ToArray below, because
                    // closing it writes the stamped PDF into outputStream; reading earlier would
                    // return an incomplete file.
                    if (pdfReader != null) pdfReader.Close();
                }

                return Convert.ToBase64String(outputStream.ToArray());
            }
        }

        /// <summary>
        /// Fetches the BackMarket order again by id to get its delivery note URL, then downloads
        /// that file as base64.
        /// </summary>
        private string GetBackMarketDeliveryNote()
        {
            BackMarketOrder order = _backMarketAPIHandler.GetOrderByOrderId(_currentOrder.OrderId);
            return GetPdfDataFromBackMarketURL(order.DeliveryNote);
        }

        /// <summary>
        /// Back-ship orders use the label BackMarket already created: tracking number and label
        /// file come from the BackMarket shipment, and the shipper is set to DHL_EXPRESS_BACKSHIP.
        /// </summary>
        private OrderShipment GetBackShipLabel()
        {

            BackMarketShipment backMarketShipment = _backMarketAPIHandler.GetShipment(_currentOrder.OrderId);
            string labelData = GetPdfDataFromBackMarketURL(backMarketShipment.LabelURL);

            var orderShipment = new OrderShipment()
            {
                TrackingNumber = backMarketShipment.Tracking,
                LabelData = labelData,
                Shipper = ShippingCompany.DHL_EXPRESS_BACKSHIP
            };
            return orderShipment;
        }
        /// <summary>
        /// Downloads the file to a Desktop scratch file, reads it into memory, deletes it and
        /// returns the bytes as base64.
        /// </summary>
        private string GetPdfDataFromBackMarketURL(string url)
        {
            string tempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "temporarydelivery.pdf");
            using (WebClient webClient = new WebClient())
            {
                webClient.DownloadFile(url, tempPath);
                byte[] fileData = File.ReadAllBytes(tempPath);
                File.Delete(tempPath);
                return Convert.ToBase64String(fileData);
            }
        }

        /// <summary>
        /// Splits at the first space only: "A B C" gives ["A", "B C"]. Input without a space, or
        /// null or empty input, gives the input itself and an empty last name.
        /// </summary>
        string[] SplitName(string input)
        {
            if (string.IsNullOrEmpty(input) || !input.Contains(" "))
            {
                return new string[] { input, string.Empty };
            }

            int spaceIndex = input.IndexOf(' ');
            string firstName = input.Substring(0, spaceIndex);
            string lastName = input.Substring(spaceIndex + 1);

            return new string[] { firstName, lastName };
        }


        /// <summary>
        /// Fetches each marketplace's open orders and keeps them in the fields, then stores them in
        /// the database. A null from any API becomes an empty list, so that marketplace simply adds
        /// no orders. The BackMarket list stays in its field for SetAllOrdersToConfirmedState.
        /// </summary>
        public void SyncAllNewOrders()
        {
            backMarketOrders = _backMarketAPIHandler.GetAllOrdersByState(1) ?? new List<BackMarketOrder>();
            ebayOrders = _ebayApiHandler.GetEbayOrders(markAsSyncedToCF: false, removeCanceledOrders: true) ?? new List<EbayOrder>();
            kauflandOrders = _kauflandAPIHandler.GetFilteredKauflandOrders("need_to_be_sent", "de", 30) ?? new List<APIHandler.Kaufland.Models.KauflandOrder>();
            SyncBackMarketOrders(backMarketOrders);
            SyncEbayOrders(ebayOrders);
            SyncKauflandOrders(kauflandOrders);
        }

        /// <summary>
        /// Each BackMarket order becomes a shipping address, a billing address, a customer, an
        /// order and its orderlines. Nothing here checks whether the same OrderId is already
        /// stored.
        /// </summary>
        private void SyncBackMarketOrders(List<BackMarketOrder> orders)
        {
            foreach (var order in orders)
            {
                Address address = new Address
                {
                    FirstName = order.ShippingAddress.FirstName,
                    LastName = order.ShippingAddress.LastName,
                    Street = order.ShippingAddress.Street,
                    AdditionalInfo = order.ShippingAddress.Street2,
                    HouseNumber = 0,
                    ZipCode = order.ShippingAddress.PostalCode,
                    City = order.ShippingAddress.City,
                    Country = order.ShippingAddress.Country,
                };
                _addressService.CreateAddress(address);
                // The new id is read back right after the insert, so CreateAddress and
                // GetLastAddressId must stay adjacent; the same pairing holds for customers and
                // orders below.
                int shippingAdressId = _addressService.GetLastAddressId();
  
                Address address2 = new Address
                {
                    FirstName = order.BillingAddress.FirstName,
                    LastName = order.BillingAddress.LastName,
                    Street = order.BillingAddress.Street,
                    AdditionalInfo = order.BillingAddress.Street2,
                    HouseNumber = 0,
                    ZipCode = order.BillingAddress.PostalCode,
                    City = order.BillingAddress.City,
                    Country = order.BillingAddress.Country
                };
                _addressService.CreateAddress(address2);
                int invoiceAdressId = _addressService.GetLastAddressId();

                // The customer name comes from the billing address; AddressId points at the
                // shipping address and InvoiceAddressId at the billing address.
                Customer customer = new Customer
                {
                    Name = order.BillingAddress.FirstName + " " + order.BillingAddress.LastName,
                    Email = order.BillingAddress.Email,
                    Phone = order.BillingAddress.Phone,
                    AddressId = shippingAdressId,
                    InvoiceAddressId = invoiceAdressId,
                };
                _customerService.AddCustomer(customer);
                customer.Id = _customerService.GetLastCustomerId();

                // Order price includes shipping, e.g. 199.00 plus 4.90 gives 203.90. The
                // SalesChannel is set from a string literal here, while the other sync methods use
                // SalesChannel members.
                var newOrder = new Order
                {
                    Price = order.Price + order.ShippingPrice,
                    DateShipped = default,
                    SalesChannel = "BackMarket",
                    OrderId = order.OrderId.ToString(),
                    TrackingNumber = order.TrackingNumber,
                    CustomerId = customer.Id,
                    State = ConstsAndEnums.Order.OrderState.NewOrder
                };
                _orderService.AddOrder(newOrder);
                newOrder.Id = _orderService.GetLastOrderId();

                foreach (var orderLine in order.Orderlines)
                {
                    var newOrderline = new Orderline
                    {
                        Price = orderLine.Price,
                        Quantity = orderLine.Quantity,
                        ProductName = orderLine.Product,
                        SKU = orderLine.SKU,
                        DeviceId = 0, //hier muss immer eine 0 stehen da wir kein device mehr verwenden
                        OrderId = newOrder.Id,
                    };
                    _orderlineService.AddOrderline(newOrderline);
                }
            }
        }

        /// <summary>
        /// Each eBay order is stored like a BackMarket order, using only the first fulfillment
        /// instruction. The name is split from the ship-to full name and used for both addresses;
        /// Country is always "DEU".
        /// </summary>
        private void SyncEbayOrders(List<EbayOrder> orders)
        {
            foreach (EbayOrder order in orders)
            {
                ContactAddress contactAddress = order.FulfillmentStartInstructions[0].ShippingStep.ShipTo.ContactAddress;
                string fullName = order.FulfillmentStartInstructions[0].ShippingStep.ShipTo.FullName;
                string[] names = SplitName(fullName);

                // This address takes its street, zip code and city from the buyer's registration
                // address, while the next one takes them from the ship-to contact address.
                Address shippingAddress = new Address
                {
                    FirstName = names[0],
                    LastName = names[1],
                    Street = order.Buyer.BuyerRegistrationAddress.ContactAddress.AddressLine1,
                    HouseNumber = 0,
                    ZipCode = order.Buyer.BuyerRegistrationAddress.ContactAddress.PostalCode,
                    City = order.Buyer.BuyerRegistrationAddress.ContactAddress.City,
                    Country = "DEU",
                };
                _addressService.CreateAddress(shippingAddress);
                int shippingAdressId = _addressService.GetLastAddressId();

                Address billingAddress = new Address
                {
                    FirstName = names[0],
                    LastName = names[1],
                    Street = contactAddress.AddressLine1,
                    HouseNumber = 0,
                    ZipCode = contactAddress.PostalCode,
                    City = contactAddress.City,
                    Country = "DEU",
                };
                _addressService.CreateAddress(billingAddress);
                int invoiceAdressId = _addressService.GetLastAddressId();


                // AddressId points at the address built from the ship-to contact and
                // InvoiceAddressId at the one built from the buyer registration; the phone may be
                // null when eBay sends no primary phone.
                Customer customer = new Customer
                {
                    Name = fullName,
                    Email = order.Buyer.BuyerRegistrationAddress.Email,
                    Phone = order.Buyer.BuyerRegistrationAddress.PrimaryPhone?.PhoneNumber,
                    AddressId = invoiceAdressId,
                    InvoiceAddressId = shippingAdressId,
                };
                _customerService.AddCustomer(customer);
                customer.Id = _customerService.GetLastCustomerId();

                // eBay sends amounts as strings with a dot as decimal separator; the invariant
                // culture parses "12.50" as 12.5 whatever the machine's locale is.
                var newOrder = new Order
                {
                    Price = double.Parse(order.PricingSummary.Total.Value, CultureInfo.InvariantCulture),
                    DateShipped = default,
                    SalesChannel = SalesChannel.ebay,
                    OrderId = order.OrderId,
                    TrackingNumber = "",
                    CustomerId = customer.Id,
                    State = ConstsAndEnums.Order.OrderState.NewOrder
                };

                _orderService.AddOrder(newOrder);
                newOrder.Id = _orderService.GetLastOrderId();

                foreach (var orderLine in order.LineItems)
                {
                    var newOrderline = new Orderline
                    {
                        Price = double.Parse(orderLine.LineItemCost.Value, CultureInfo.InvariantCulture),
                        Quantity = orderLine.Quantity,
                        ProductName = orderLine.Title,
                        SKU = orderLine.Sku,
                        DeviceId = 0, //muss hier mitgegeben werden da wir es nicht kriegen
                        OrderId = newOrder.Id,
                    };
                    // Price is the total line cost until AdaptOrderlineEbayLogic turns it into a
                    // per-unit price.
                    newOrderline = AdaptOrderlineEbayLogic(newOrderline, orderLine);
                    _orderlineService.AddOrderline(newOrderline);
                }
            }
        }
        /// <summary>
        /// Each Kaufland order is stored from its order units: both addresses and the buyer email
        /// come from the first unit, and each unit becomes one orderline.
        /// </summary>
        private void SyncKauflandOrders(List<APIHandler.Kaufland.Models.KauflandOrder> orders) 
        {

            foreach (var order in orders)
            {
                // This address variable is filled from the unit's billing address, and the next
                // one from its shipping address; street and house number are joined with a space
                // and trimmed, so an empty house number leaves no trailing space.
                Address shippingAddress = new Address
                {
                    FirstName = order.OrderUnits.First().BillingAddress.FirstName,
                    LastName = order.OrderUnits.First().BillingAddress.LastName,
                    Street = (order.OrderUnits.First().BillingAddress.Street + " " + order.OrderUnits.First().BillingAddress.HouseNumber).Trim(),
                    AdditionalInfo = order.OrderUnits.First().BillingAddress.AdditionalField,
                    ZipCode = order.OrderUnits.First().BillingAddress.Postcode,
                    City = order.OrderUnits.First().BillingAddress.City,
                    Country = order.OrderUnits.First().BillingAddress.Country
                };
                _addressService.CreateAddress(shippingAddress);
                int shippingAdressId = _addressService.GetLastAddressId();

                Address invoiceAddress = new Address
                {
                    FirstName = order.OrderUnits.First().ShippingAddress.FirstName,
                    LastName = order.OrderUnits.First().ShippingAddress.LastName,
                    Street = (order.OrderUnits.First().ShippingAddress.Street + " " + order.OrderUnits.First().ShippingAddress.HouseNumber).Trim(),
                    AdditionalInfo = order.OrderUnits.First().ShippingAddress.AdditionalField,
                    ZipCode = order.OrderUnits.First().ShippingAddress.Postcode,
                    City = order.OrderUnits.First().ShippingAddress.City,
                    Country = order.OrderUnits.First().ShippingAddress.Country
                };
                _addressService.CreateAddress(invoiceAddress);
                int invoiceAdressId = _addressService.GetLastAddressId();


                // AddressId points at the address built from the shipping fields and
                // InvoiceAddressId at the one built from the billing fields.
                Customer customer = new Customer
                {
                    Name = (shippingAddress.FirstName + " " + shippingAddress.LastName),
                    Email = order.OrderUnits.First().Buyer.Email,
                    AddressId = invoiceAdressId,
                    InvoiceAddressId = shippingAdressId,
                };
                _customerService.AddCustomer(customer);
                customer.Id = _customerService.GetLastCustomerId();

                // Order price is the sum of all unit prices divided by 100. Unlike the other
                // channels, DateShipped is set to the sync time.
                var newOrder = new Order
                {
                    Price = (double)(order.OrderUnits.Sum(u => u.Price) / 100),
                    DateShipped = DateTime.Now,
                    SalesChannel = SalesChannel.kaufland,
                    OrderId = order.IdOrder,
                    TrackingNumber = "",
                    CustomerId = customer.Id,
                    State = ConstsAndEnums.Order.OrderState.NewOrder
                };
                _orderService.AddOrder(newOrder);
                newOrder.Id = _orderService.GetLastOrderId();

                foreach (var orderLine in order.OrderUnits)
                {
                    // Quantity is always 1 because each order unit is stored as its own line; its
                    // price is divided by 100 like the order total, and the offer id becomes the
                    // SKU.
                    var newOrderline = new Orderline
                    {
                        Price = (double)(orderLine.Price / 100),
                        Quantity = 1,
                        ProductName = orderLine.Product.Title,
                        SKU = orderLine.IdOffer.ToString(),
                        OrderId = newOrder.Id,
                    };
                    _orderlineService.AddOrderline(newOrderline);
                }
            }
        }
        /// <summary>
        /// Replaces the line cost with the discounted cost when eBay sends one, then divides by the
        /// quantity to get a per-unit price. A line of 3 units costing 60.00, discounted to 54.00,
        /// ends at 18.00 per unit.
        /// </summary>
        public Orderline AdaptOrderlineEbayLogic(Orderline orderline, APIHandler.Ebay.LineItem ebayOrderLine)
        {
            if (ebayOrderLine.DiscountedLineItemCost != null)
            {
                orderline.Price = double.Parse(ebayOrderLine.DiscountedLineItemCost.Value, CultureInfo.InvariantCulture);
            }

            //Bundles Solution
            if (orderline.Quantity == 1)
            {
                // A single unit's line cost is already its unit price, so it is returned
                // unchanged.
                return orderline;
            }
            orderline.Price = orderline.Price / orderline.Quantity;
            return orderline;
        }
    }
}
