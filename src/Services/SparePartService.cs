namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Spare parts; the parts of a device are read through DeviceService.GetSparePartsForDevice.
    /// </summary>
    public class SparePartService
    {
        private DBManager _dbManager;

        public SparePartService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }
    }
}
