/*
 * Forwards device writes and lookups to a DeviceDataService on the caller's DBManager, finding a
 * device by its own id, repair id or transaction id, and its spare parts in two shapes.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to DeviceDataService; no checks of its own.
    /// </summary>
    public class DeviceService
    {
        private readonly DeviceDataService _dataService;
        private DBManager _dbManager;

        public DeviceService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new DeviceDataService(dbManager);
        }

        public void AddDevice(Device device)
        {
            // The public name AddDevice maps to the data layer's CreateDevice.
            _dataService.CreateDevice(device);
        }

        public Device GetDeviceById(int id)
        {
            return _dataService.GetDeviceById(id);
        }

        public Device GetDeviceByRepairId(int repairId)
        {
            return _dataService.GetDeviceByRepairId(repairId);
        }

        /// <summary>
        /// EigenbelegPdfDocument treats a null result here as a transaction with no device and
        /// prints the transaction text instead.
        /// </summary>
        public Device GetDeviceByTransactionId(int transactionId)
        {
            return _dataService.GetDeviceByTransactionId(transactionId);
        }

        /// <summary>
        /// Same spare-part lookup as the next method, returned as an untyped DataTable rather than
        /// SparePart objects.
        /// </summary>
        public DataTable GetSparePartsForDevice(int deviceId)
        {
            return _dataService.GetSparePartsForDevice(deviceId);
        }

        public List<SparePart> GetSparePartsForDeviceAsList(int deviceId)
        {
            return _dataService.GetSparePartsForDeviceAsList(deviceId);
        }
    }
}
