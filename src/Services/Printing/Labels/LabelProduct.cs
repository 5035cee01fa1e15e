/*
 * Prints device labels from the Device template on the Brother QL-600 with an IMEI/repair barcode,
 * the SKU, a model description and an optional resale marker. MainPrint resolves the template
 * path, looks up the device's repair, generates the SKU, fills the template and prints the
 * requested number of copies. Failures after the null check are shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class LabelProduct
    {      
        SKUGeneration _skuGenerator;
        DBManager _dbManager;
        RepairService repairService;
        string _path;

        // Constructor
        public LabelProduct()
        {
            _dbManager = new DBManager();
            repairService = new RepairService(_dbManager);
            _skuGenerator = new SKUGeneration();
        }

        public void MainPrint(Device device, int quantityOfCopies, int valueBattery)
        {
            // A null device is reported and nothing is printed.
            if (device == null)
            {
                MessageBox.Show("Kein Objekt vorhanden");
                return;
            }
            try
            {    
                SetLabelPath(device);
                // If this returns null, reading actualRepair.Id below throws and the outer catch
                // reports it.
                Repair actualRepair = repairService.GetRepairById(device.RepairId);
                string SKU = _skuGenerator.GenerateSKU(device);
                // For example "iPhone 12 128 GB Blue"; the storage value is followed by a literal
                // "GB".
                string bezeichnung = $"{device.Model} {device.Storage} GB {device.Color}";
                
                bpac.Document doc = new bpac.Document();

                doc.Open(_path);
                doc.SetPrinter("Brother QL-600", true);

                int Index = doc.GetBarcodeIndex("IMEICombo");
                doc.SetBarcodeData(Index, HelperClass.GenerateIMEIComboBarcode(actualRepair.Id, device.IMEI));

                doc.GetObject("SKU").Text = SKU;
                doc.GetObject("model").Text = bezeichnung;


                try
                {
                    // Resellable devices get "->" and all others get a blank.
                    string resalable = device.IsResellable ? "->" : "";
                    doc.GetObject("resalable").Text = resalable;
                }
                catch
                {
                    // The label template may not contain the 'resalable' object
                }

                doc.StartPrint("", bpac.PrintOptionConstants.bpoDefault);
                doc.PrintOut(quantityOfCopies, bpac.PrintOptionConstants.bpoDefault);
                doc.EndPrint();
                doc.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Print Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Every device gets the same Device.lbx path.
        /// </summary>
        void SetLabelPath(Device device)
        {
            _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/Device.lbx");
        }
    }
}
