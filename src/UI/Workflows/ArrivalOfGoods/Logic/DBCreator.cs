/*
 * Writes one accepted buy-back device into the MySQL database as a chain of rows: address,
 * customer, transaction, buy-back order, repair, device, then images, a history event and a
 * time-tracking entry. Each row after the first takes the id of the row just inserted, read back
 * through a get-last-id call, so the inserts cannot be reordered freely. All services share one
 * DBManager. A Config row with Typ WorkflowBlockedStatus serves as a busy flag across
 * workstations: it is claimed before the first insert and set back to 0 at the end.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using MySql.Data.MySqlClient;



using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.ArrivalOfGoodsWorkflow;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using static EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.ArrivalOfGoodsWorkflow;
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class DBCreator
    {
        private DBManager dBManager;
        private AddressService addressService;
        private CustomerService customerService;
        private TransactionService transactionService;
        private RepairService repairService;
        /// <summary>
        /// Set by CreateObjectsDB and kept in a static field, so the last saved device stays
        /// reachable after the call without an instance.
        /// </summary>
        public static Device device;
        private DeviceService deviceService;
        private RepairOrderHistoryService repairOrderHistoryService;
        private BuyBackOrderService buyBackOrderService;
        private TimeTrackingDataService _timeTrackingDataService;

        public DBCreator()
        {
            dBManager = new DBManager();

            addressService = new AddressService(dBManager);
            customerService = new CustomerService(dBManager);
            transactionService = new TransactionService(dBManager);
            repairService = new RepairService(dBManager);
            deviceService = new DeviceService(dBManager);
            buyBackOrderService = new BuyBackOrderService(dBManager);
            repairOrderHistoryService = new RepairOrderHistoryService(dBManager);
            _timeTrackingDataService = new TimeTrackingDataService(dBManager);
        }

        /// <summary>
        /// Validates the input, takes the busy flag, inserts the rows in dependency order and
        /// releases the flag. The ArrivalOfGoodsWorkflow static import supplies color, repairState
        /// and opticalCondition. On invalid input it returns before the flag is touched, and
        /// nothing is written.
        /// </summary>
        public void CreateObjectsDB(
            DateTime startTime,
            string commentArrival,
            string[] selectedDefects,
            string imei,
            string model,
            string make,
            string storage,
            string batteryCapacity,
            int chargingCycles,
            bool isCellular = false
        )
        {
            var currentBuyBackOrder = DataCollection.BuybackOrder;

            if (!ValidateInputs(storage, batteryCapacity, currentBuyBackOrder.OriginalPrice.Value))
            {
                return;
            }

            // Tries once per second, for at most 30 seconds, to claim the shared Config flag; the
            // claim sets it in one statement and only while it is 0, so two workstations cannot
            // both take it. After 30 seconds it is set all the same. The calling thread is blocked
            // meanwhile.
            DateTime waitEndTime = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < waitEndTime)
            {
                if (MySqlHelper.ExecuteNonQuery(DBManager._connString, "UPDATE `Config` SET `Nummer` = '1' WHERE `Typ` = 'WorkflowBlockedStatus' AND `Nummer` = '0'") == 1)
                    break;

                System.Threading.Thread.Sleep(1000); // Check every second
            }

            SetWorkflowStatus(true);

            Address address = new Address
            {
                FirstName = currentBuyBackOrder.Customer.FirstName,
                LastName = currentBuyBackOrder.Customer.LastName,
                Country = currentBuyBackOrder.ReturnAddress.Country,
                City = currentBuyBackOrder.ReturnAddress.City,
                ZipCode = currentBuyBackOrder.ReturnAddress.Zipcode,
                Street = currentBuyBackOrder.ReturnAddress.Address1,
                AdditionalInfo = currentBuyBackOrder.ReturnAddress.Address2
            };

            addressService.CreateAddress(address);
            // The new address id is read back right after the insert because the customer row
            // refers to it.
            address.Id = addressService.GetLastAddressId();

            // The customer name is the first and last name joined with one space.
            Customer customer = new Customer
            {
                Name = address.FirstName + " " + address.LastName,
                Phone = currentBuyBackOrder.Customer.Phone,
                AddressId = address.Id
            };

            customerService.AddCustomer(customer);
            customer.Id = customerService.GetLastCustomerId();


            // Purchase transaction dated now. Its amount comes from
            // HelperClass.CalculateBackMarketAmount applied to the original price, and its
            // reference is the public order id.
            Transaction transaction = new Transaction
            {
                Date = DateTime.Now,
                BankTransactionDate = DateTime.MinValue,
                Reference = currentBuyBackOrder.OrderPublicId,
                Amount = HelperClass.CalculateBackMarketAmount(currentBuyBackOrder.OriginalPrice.Value),
                Type = "Einkauf",
                Taxation = "Differenzbesteuerung",
                SourcingChannel = ConstsAndEnums.SourcingChannel.backMarket,
                CustomerId = customer.Id
            };
            transactionService.AddTransaction(transaction);
            // This id links both the buy-back order and the device to the transaction.
            int transactionId = transactionService.GetLastTransactionId();

            // CounterOfferPrice starts at 0. Reason identifiers are joined with commas, so the
            // reasons storage and model give "storage,model"; a null list gives an empty string.
            var buyBackOrder = new BuyBackOrderOwnSystem
            {
                TransactionId = transactionId,
                BuyBackGrade = DataCollection.WorkflowData.Grade,
                OriginalPrice = Convert.ToDouble(currentBuyBackOrder.OriginalPrice.Value),
                CounterOfferPrice = 0,
                OrderId = currentBuyBackOrder.OrderPublicId,
                CounterOfferReasons = DataCollection.CounterOfferReasons != null
                    ? string.Join(",", DataCollection.CounterOfferReasons.Select(reason => reason.Identifier))
                    : string.Empty
            };
            buyBackOrderService.AddBuyBackOrder(buyBackOrder);

            Repair repair = new Repair
            {
                CommentArrivalOfGoods = commentArrival,
                State = repairState,
                Type = RepairTypes.tradeGoods,
                CustomerId = customer.Id,
                Defects = new List<string>()
            };

            // Each selected defect string is copied into the repair's defect list; an empty array
            // leaves the list empty.
            foreach (var defect in selectedDefects)
            {
                repair.Defects.Add(defect.ToString());
            }

            repairService.AddRepair(repair);
            repair.Id = repairService.GetLastRepairId();

            // Storage and battery were checked by ValidateInputs, so these conversions receive
            // integers; for example, battery "87 %" becomes 87.
            device = new Device
            {
                RepairId = repair.Id,
                IMEI = imei,
                Model = model,
                Brand = make,
                Color = color,
                Storage = Convert.ToInt32(storage),
                Condition = opticalCondition,
                BatteryCapacity = Convert.ToInt32(batteryCapacity.Replace("%", "").Trim()),
                ChargingCycles = chargingCycles,
                Taxation = "Differenzbesteuerung",
                TransactionId = transactionId,
                IsCellular = isCellular
            };
            deviceService.AddDevice(device);

            // The id is fetched from the last insert into BuyBackOrderOwnSystem. One Images row is
            // written per counter-offer reason, and upload errors are shown without stopping the
            // workflow.
            int buyBackOrderId = dBManager.GetLastInsertedId("BuyBackOrderOwnSystem");
            if (DataCollection.CounterOfferReasons.Count > 0)
            {
                foreach (var reason in DataCollection.CounterOfferReasons)
                {
                    UploadImage(buyBackOrderId, reason.ImageData);
                }
            }

            var repairId = repairService.GetLastRepairId();
            // The history event marks the repair as Tested by the current user.
            RepairOrderHistory repairOrderHistory = new RepairOrderHistory
            {
                RepairNumber = repairId,
                Event = RepairStates.Tested.Value,
                MadeByUser = UserFileManagement.CurrentUser,
                Time = DateTime.Now
            };
            repairOrderHistoryService.CreateRepairOrderHistory(repairOrderHistory);
            // Time tracking and releasing the flag come last, after all rows are written.
            LogTime(repair.Id, startTime);
            SetWorkflowStatus(false);
        }

        /// <summary>
        /// Checks that all three values parse before anything is written, showing a message box for
        /// the first one that fails. Storage must be a plain integer ("128" passes, "128 GB"
        /// fails). Battery may carry a percent sign ("87%" gives 87). The price is formatted as
        /// text and parsed back as a double.
        /// </summary>
        private bool ValidateInputs(string storage, string batteryCapacity, decimal originalPrice)
        {
            string batteryStr = batteryCapacity.Replace("%", "").Trim();

            if (!int.TryParse(storage, out int storageValue))
            {
                MessageBox.Show("Ungültiges Format für Speicher: " + storage);
                return false;
            }

            if (!int.TryParse(batteryStr, out int batteryValue))
            {
                MessageBox.Show("Ungültiges Format für Batteriekapazität: " + batteryCapacity);
                return false;
            }

            if (!double.TryParse(originalPrice.ToString(), out double originalPriceValue))
            {
                MessageBox.Show($"Ungültiges Format für Preis: {originalPrice}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the flag unconditionally, unlike the guarded claim in CreateObjectsDB; it is used
        /// both to set and to release the flag.
        /// </summary>
        public void SetWorkflowStatus(bool isBlocked)
        {
            int status = isBlocked ? 1 : 0;
            string query = $"UPDATE `Config` SET `Nummer`= '{status}' WHERE `Typ` = 'WorkflowBlockedStatus'";
            dBManager.ExecuteQuery(query);
        }

        /// <summary>
        /// True only when the stored value reads as 1.
        /// </summary>
        public bool IsWorkflowBlocked()
        {
            return dBManager.ExecuteQueryWithResult("Config", "Nummer", "Typ", "WorkflowBlockedStatus") == 1;
        }

        /// <summary>
        /// Records the time elapsed since startTime under the task "Warenannahme" for the given
        /// repair; a start twelve minutes earlier logs a 12-minute span.
        /// </summary>
        private void LogTime(int repairId, DateTime startTime)
        {
            TimeSpan timeSpan = DateTime.Now - startTime;
            _timeTrackingDataService.CreateTimeTracking(new TimeTracking
            {
                User = UserFileManagement.CurrentUser,
                Task = "Warenannahme",
                Time = timeSpan,
                DateCreated = DateTime.Now,
                RepairId = repairId
            });
        }

        /// <summary>
        /// Inserts one image blob for a buy-back order on its own connection, separate from
        /// DBManager. Database errors and other errors are shown in a message box and swallowed, so
        /// callers continue; success and zero-row results go only to the console.
        /// </summary>
        public void UploadImage(int buyBackOrderId, byte[] imageData)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(DBManager._connString))
                {
                    conn.Open();

                    string query = "INSERT INTO Images (BuyBackOrderId, ImageData) VALUES (@BuyBackOrderId, @ImageData)";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@BuyBackOrderId", buyBackOrderId);
                        // Typed as LongBlob so the byte array is sent as binary data.
                        cmd.Parameters.Add("@ImageData", MySqlDbType.LongBlob).Value = imageData;

                        int result = cmd.ExecuteNonQuery();

                        if (result > 0)
                        {
                            Console.WriteLine("Bild erfolgreich in die Datenbank hochgeladen.");
                        }
                        else
                        {
                            Console.WriteLine("Es wurde kein Bild hochgeladen.");
                        }
                    }
                }
            }
            catch (MySqlException ex)
            {
                MessageBox.Show("Datenbankfehler: " + ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Allgemeiner Fehler: " + ex.Message);
            }
        }
    }
}
