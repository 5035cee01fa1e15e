/*
 * Prints an eBay single-listing label showing the photo note, the device description and a
 * barcode, in as many copies as requested. Unlike most label classes here, it has no try/catch, so
 * database or bpac failures propagate to the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class LabelEbaySingleListing
    {
        static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/EbaySingleListing.lbx");

        public static void Print(Objects.Device device, Objects.EbaySingleListing ebaySingleListing, int quantityPrint)
        {
            DBManager dBManager = new DBManager();
            var doc = new bpac.Document();
            doc.Open(path);
            doc.SetPrinter("Brother QL-600", true);

            doc.GetObject("imagesRelevant").Text ="Fotos: " + ebaySingleListing.ImagesRelevant; 
            doc.GetObject("device").Text = device.Model + " " + device.Storage + " " + ebaySingleListing.Defect;

            // The barcode number is not read from ebaySingleListing but from what
            // GetLastInsertedId returns for that table at print time.
            int id = dBManager.GetLastInsertedId("EbaySingleListing");

            int Index = doc.GetBarcodeIndex("barcode");
            doc.SetBarcodeData(Index, id.ToString());

            doc.StartPrint("", bpac.PrintOptionConstants.bpoDefault);
            doc.PrintOut(quantityPrint, bpac.PrintOptionConstants.bpoDefault);
            doc.EndPrint();
            doc.Close();
        }
    }
}
