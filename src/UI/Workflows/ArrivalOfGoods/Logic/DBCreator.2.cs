/*
 * Writes a finished goods-arrival record to the MySQL database as a chain of inserts: address,
 * customer, transaction, buy-back order, repair, device, counter-offer images, repair history and
 * time log. After most inserts the code reads back the last inserted id, and the next record needs
 * that id as its foreign key, so the steps must stay in this order. A 'WorkflowBlockedStatus' row
 * in the Config table acts as a flag shared through the database. CreateObjectsDB waits up to 30
 * seconds for the flag to clear, sets it while it writes, and clears it at the end. Most input
 * comes from static DataCollection and NewArrivalOfGoods state, not from the parameters.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.HelpFunctions;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.DatabaseInteraction;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class DBCreator
    {
        /// <summary>
        /// One DBManager is shared by every service built in the constructor. It is also used
        /// directly for the blocked flag and for the buy-back order id lookup.
        /// </summary>
        DBManager dBManager;

        AddressService addressService;
        CustomerService customerService;
        TransactionService transactionService;
        RepairService repairService;
        DeviceService deviceService;
        RepairOrderHistoryService repairOrderHistoryService;
        BuyBackOrderService buyBackOrderService;
        TimeTrackingDataService _timeTrackingDataService;

        /// <summary>
        /// Static, so the device from the most recent run stays readable after CreateObjectsDB
        /// returns. It is replaced on each run that passes validation.
        /// </summary>
        public static Device device;

        // Konstruktor
        public DBCreator()
        {
            this.dBManager = new DBManager();
            this.addressService = new AddressService(dBManager);
            this.customerService = new CustomerService(dBManager);
            this.transactionService = new TransactionService(dBManager);
            this.repairService = new RepairService(dBManager);
            this.deviceService = new DeviceService(dBManager);
            this.buyBackOrderService = new BuyBackOrderService(dBManager);
            this.repairOrderHistoryService = new RepairOrderHistoryService(dBManager);
            this._timeTrackingDataService = new TimeTrackingDataService(dBManager);
        }

        // Create - Methode um die Foreign Keys abgreifen zu können.
        public void CreateObjectsDB(DateTime startTime, string commentArrival, string[] selectedDefects, string imei, string model, string make, string storage, string batteryCapacity, int chargingCycles)
        {
            var buybackOrder = DataCollection.buybackOrder;
            // Validation runs before anything is written. On failure the method returns with no
            // database rows added and the blocked flag untouched.
            if(!ValidateInputs(storage, batteryCapacity, buybackOrder.OriginalPrice.Value)) { return; }

            // bevor ein neuer Workflow-Vorgang starten kann, muss ein laufender Vorgang abgeschlossen werden. Nach 30 Sekunden Wartezeit wird fortgefahren.
            DateTime endTime = DateTime.Now.AddSeconds(30);
            // Polls about once per second, so at most roughly 30 checks. Once the deadline passes,
            // the loop ends and the run goes ahead even if the flag is still set.
            while (DateTime.Now < endTime)
            {
                if (!IsWorkflowBlocked())
                    break;

                System.Threading.Thread.Sleep(1000);
            }

            // The flag is set before the first insert so that other runs polling IsWorkflowBlocked
            // wait while the read-back-last-id steps below take place.
            SetWorkflowStatus(true);
            // neue Adresse in die DB anlegen und Adress-ForeignKey in Kunden-ForeignKey eintragen
            Address address = new Address()
            {
                FirstName = buybackOrder.Customer.FirstName,
                LastName = buybackOrder.Customer.LastName,
                Country = buybackOrder.ReturnAddress.Country,
                City = buybackOrder.ReturnAddress.City,
                ZipCode = buybackOrder.ReturnAddress.Zipcode,
                Street = buybackOrder.ReturnAddress.Address1,
                AdditionalInfo = buybackOrder.ReturnAddress.Address2
            };
            addressService.CreateAddress(address);
            // The id is read back as the last address id rather than returned by CreateAddress.
            // This is only correct if no other address insert happens in between, which the
            // blocked flag set above serves to prevent.
            address.Id = addressService.GetLastAddressId();

            // The customer name is the first and last name joined by one space, taken from the
            // address built just above.
            Customer customer = new Customer()
            {
                Name = address.FirstName + " " + address.LastName,
                Phone = buybackOrder.Customer.Phone,
                AddressId = address.Id
            };
            customerService.AddCustomer(customer);
            customer.Id = customerService.GetLastCustomerId();

            // Buchung in Transactionstabelle anlegen und Transaction-ForeignKey in Gerät-ForeignKey eintragen
            Transaction transaction = new Transaction()
            {
                Date = DateTime.Now,
                Reference = buybackOrder.OrderPublicId, // vorher Proposalnumber
                Amount = HelperClass.CalculateBackMarketAmount(buybackOrder.OriginalPrice.Value),
                Type = "Einkauf",
                Taxation = "Differenzbesteuerung",
                SourcingChannel = SourcingChannel.backMarket,
                CustomerId = customer.Id
            };
            transactionService.AddTransaction(transaction);
            // This transaction id is used twice, by the buy-back order and by the device, so both
            // link to the same purchase booking.
            int nextTransactionId = transactionService.GetLastTransactionId();

            // CounterOfferReasons joins the reason identifiers with commas. For example, storage
            // and optical reasons give "storage,optical". When the list is null, the value is an
            // empty string.
            BuyBackOrderOwnSystem buyBackOrder = new BuyBackOrderOwnSystem()
            {
                TransactionId = nextTransactionId,
                BuyBackGrade = DataCollection.workflowData.Grade,
                OriginalPrice = Convert.ToDouble(buybackOrder.OriginalPrice.Value),
                CounterOfferPrice = 0, // Entscheidung für Ankaufsfirma noch offen
                OrderId = buybackOrder.OrderPublicId,
                CounterOfferReasons = DataCollection.counterOfferReasons != null ? string.Join(",", DataCollection.counterOfferReasons.Select(reason => reason.Identifier)) : string.Empty
            };
            buyBackOrderService.AddBuyBackOrder(buyBackOrder);

            // Reparatur in Repairstabelle anlegen und Repair-Foreign-Key in Gerät-Foreign-Key eintragen
            Repair repair = new Repair()
            {
                CommentArrivalOfGoods = commentArrival,
                State = NewArrivalOfGoods.repairState,
                Type = RepairTypes.tradeGoods,
                CustomerId = customer.Id,
                Defects = new List<string>()
            };
            foreach (string defect in selectedDefects)
            {
                repair.Defects.Add(defect.ToString());
            }
            repairService.AddRepair(repair);
            repair.Id = repairService.GetLastRepairId();

            // ValidateInputs has already confirmed that both strings parse as integers. Battery
            // text such as "87 %" has "%" removed and is trimmed, giving 87.
            device = new Device()
            {
                RepairId = repair.Id,
                IMEI = imei,
                Model = model,
                Brand = make,
                Color = NewArrivalOfGoods.color,
                Storage = Convert.ToInt32(storage),
                Condition = NewArrivalOfGoods.opticalCondition,
                BatteryCapacity = Convert.ToInt32(batteryCapacity.Replace("%", "").Trim()),
                ChargingCycles = chargingCycles,
                Taxation = "Differenzbesteuerung",
                TransactionId = nextTransactionId
            };
            deviceService.AddDevice(device);

            // The buy-back order id is fetched here, after the device insert, and is not read
            // right after AddBuyBackOrder. The images below are linked to it.
            int buyBackOrderId = dBManager.GetLastInsertedId("BuyBackOrderOwnSystem");
            if (DataCollection.counterOfferReasons.Count > 0)
            {
                // Each reason's ImageData becomes its own Images row. UploadImage catches its own
                // errors, so one failed upload does not stop the remaining ones.
                foreach (var reason in DataCollection.counterOfferReasons)
                {
                    UploadImage(buyBackOrderId, reason.ImageData);
                }
            }

            // This is read again from the database, so it matches repair.Id only if no other
            // repair was inserted in the meantime.
            int repairId = repairService.GetLastRepairId();
            RepairOrderHistory repairOrderHistory = new RepairOrderHistory()
            {
                RepairNumber = repairId,
                Event = RepairStates.tested,
                MadeByUser = UserFileManagement.currentUser,
                Time = DateTime.Now,
            };
            repairOrderHistoryService.CreateRepairOrderHistory(repairOrderHistory);
            // The duration runs from the caller's startTime, so it includes the wait for the
            // blocked flag and all the inserts above.
            LogTime(repair.Id, startTime);
            // Clearing the flag last lets the next waiting run go ahead.
            SetWorkflowStatus(false);
        }

        /// <summary>
        /// Checks the three values in order and stops at the first that fails, showing a message
        /// and returning false. For example, storage "64" passes but "64GB" fails, and battery
        /// "90%" passes because "%" is removed before parsing.
        /// </summary>
        private bool ValidateInputs(string storage, string batteryCapacity, decimal originalPrice)
        {
            int storageInt;
            string cleanedBatteryCapacity = batteryCapacity.Replace("%", "").Trim();

            if (!int.TryParse(storage, out storageInt))
            {
                System.Windows.Forms.MessageBox.Show("Ungültiges Format für Speicher: " + storage);
                return false;
            }

            int batteryCapacityInt;
            if (!int.TryParse(cleanedBatteryCapacity, out batteryCapacityInt))
            {
                System.Windows.Forms.MessageBox.Show("Ungültiges Format für Batteriekapazität: " + batteryCapacity);
                return false;
            }

            double originalPriceDouble;
            // The decimal is formatted and parsed back under the current culture, so this check
            // only rejects text that the double parser cannot read.
            if (!double.TryParse(originalPrice.ToString(), out originalPriceDouble))
            {
                System.Windows.Forms.MessageBox.Show($"Ungültiges Format für Preis: {originalPrice}");
                return false;
            }

            return true;
        }

        // Methode zum Setzen des Blocked-Status zur Nutzung des Workflows
        public void SetWorkflowStatus(bool isBlocked)
        {
            // The query text is built from a bool, so only '0' or '1' can enter the string.
            int isBlockedInt = isBlocked ? 1 : 0;
            string query = $"UPDATE `Config` SET `Nummer`= '{isBlockedInt}' WHERE `Typ` = 'WorkflowBlockedStatus'";
            dBManager.ExecuteQuery(query);
        }

        // Methode zum Abfragen, ob der Workflow blockiert ist
        public bool IsWorkflowBlocked()
        {
            int nummer = dBManager.ExecuteQueryWithResult("Config", "Nummer", "Typ", "WorkflowBlockedStatus");
            // Any stored value other than 1, including 0, counts as not blocked.
            return nummer == 1;
        }

        private void LogTime(int repairId, DateTime startTime)
        {
            TimeSpan timeTaken = DateTime.Now - startTime;
            TimeTracking timeTracking = new TimeTracking
            {
                User = UserFileManagement.currentUser,
                Task = "Warenannahme",
                Time = timeTaken,
                DateCreated = DateTime.Now,
                RepairId = repairId
            };
            _timeTrackingDataService.CreateTimeTracking(timeTracking);
        }

        /// <summary>
        /// Opens its own connection from DBManager.connString instead of going through the shared
        /// dBManager. The image bytes are bound as a LongBlob parameter.
        /// </summary>
        public void UploadImage(int buyBackOrderId, byte[] imageData)
        {
            try
            {
                using (MySqlConnection connection = new MySqlConnection(DBManager.connString))
                {
                    connection.Open();

                    string query = "INSERT INTO Images (BuyBackOrderId, ImageData) VALUES (@BuyBackOrderId, @ImageData)";
                    using (MySqlCommand command = new MySqlCommand(query, connection))
                    {
                        // Einfügen der BuyBackOrderId und des BLOB-Daten
                        command.Parameters.AddWithValue("@BuyBackOrderId", buyBackOrderId);
                        command.Parameters.Add("@ImageData", MySqlDbType.LongBlob).Value = imageData;

                        // Ausführen des Befehls
                        int result = command.ExecuteNonQuery();
                        // The result is the number of affected rows. The outcome goes only to the
                        // console, and the caller gets no return value.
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
                // Errors are shown to the user and swallowed, so CreateObjectsDB keeps going after
                // a failed upload.
                System.Windows.Forms.MessageBox.Show("Datenbankfehler: " + ex.Message);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Allgemeiner Fehler: " + ex.Message);
            }
        }
    }
}
