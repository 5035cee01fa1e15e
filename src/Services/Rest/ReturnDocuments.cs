/*
 * Produces the delivery notes for returns and for cancelled buy-backs and stores each as a
 * shipping document marked not yet handled, for a later shipping-document run to print.
 * SendRepairedReturn loads the return, then order, customer, address and device in that chain,
 * books the return shipment label, renders the note and stores it. StoreBuyBackCancelNote books no
 * label and only renders and stores the cancel note for a customer and device. Each call opens its
 * own DBManager shared by the services it uses.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.Rest.BackMarket;
using System;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Rest
{
    /// <summary>
    /// Start of the return documents (jobs SendReturnToCustomer and BuyBackAbgelehnt): books the label and stores
    /// the note as a shipping document that is not yet handled, so the next Versanddokumente run prints it.
    /// </summary>
    public static class ReturnDocuments
    {
        public static string SendRepairedReturn(int returnId, string typeRepairOrExchange, string detailsProcessing)
        {
            var db = new DBManager();
            // Loads all returns and picks by id; an unknown id makes First throw before anything
            // is booked.
            Return returnObject = new ReturnService(db).GetAllReturnsAsList(null, null).First(r => r.Id == returnId);
            Order order = new OrderService(db).GetOrderById(returnObject.OrderId);
            // The customer comes from the order, not from the return, and the address from that
            // customer.
            Customer customer = new CustomerService(db).GetCustomerById(order.CustomerId);
            Address address = new AddressService(db).GetAddressById(customer.AddressId);
            Device device = new DeviceService(db).GetDeviceById(returnObject.DeviceId);

            // The label is booked before the note is rendered, so a failure in the later steps
            // leaves a booked shipment without a stored note.
            string shipmentNo = new SendReturnToCustomer(order, customer, address, returnId).Execute();
            string note = new ReturnDeliveryNotePDF(customer, returnObject, order, device, address, typeRepairOrExchange, detailsProcessing, returnId).GeneratePdf();
            // Marked not handled so the shipping-document run still picks it up; the file name
            // carries the return id.
            new ShippingDocumentService(db).AddShippingDocument(new ShippingDocument
            {
                FileName = "R-" + returnId + "-Lieferschein.pdf",
                Base64EncodedString = note,
                DateUploaded = DateTime.Now,
                UploadedBy = UserFileManagement.CurrentUser,
                Category = ShippingDocumentCategory.returnFixedForCustomer,
                AlreadyHandledShippingCreation = false,
                DocumentType = "Lieferschein",
            });
            // The shipment number from the label booking goes back to the caller.
            return shipmentNo;
        }

        public static void StoreBuyBackCancelNote(int customerId, int deviceId)
        {
            var db = new DBManager();
            Customer customer = new CustomerService(db).GetCustomerById(customerId);
            Device device = new DeviceService(db).GetDeviceById(deviceId);
            // Stored like the return note, not yet handled and named after the device id, but
            // under the buyBackCancel category.
            new ShippingDocumentService(db).AddShippingDocument(new ShippingDocument
            {
                FileName = "BC-" + deviceId + ".pdf",
                Base64EncodedString = new ExecuteQueued.CancellationDeliveryNote.BuyBackCancelDeliveryNotePDF(customer, device, deviceId).ExecuteAndGetB64String(),
                DateUploaded = DateTime.Now,
                UploadedBy = UserFileManagement.CurrentUser,
                Category = ShippingDocumentCategory.buyBackCancel,
                AlreadyHandledShippingCreation = false,
                DocumentType = "Lieferschein",
            });
        }
    }
}
