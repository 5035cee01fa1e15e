/*
 * Collects a competitor price for every Back Market listing whose SKU starts with "dev" and stores
 * the nonzero ones through BackMarketSalesPricesFetchingService. ExportSalesPrices drives the
 * flow: GetDeviceData loads the listings and their competitor data, GetSalesPrices turns each pair
 * into a Verkaufspreis using model and storage parsed from the title, and PushToDB writes them.
 * Listings with zero quantity are not queried directly; they are briefly activated with quantity
 * 1, polled until data appears or about a minute passes, then set back to quantity 0 and their old
 * price. All calls block, so many offline listings make a run take minutes.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Analytics;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Objects.Calculation;
using EigenbelegToolAlpha.Services.Analytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net.Http.Headers;
using System.Security.Policy;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using static OfficeOpenXml.ExcelErrorValue;

namespace EigenbelegToolAlpha.Services
{
    public class SalesPrices
    {
        private BackMarketSalesPricesFetchingService _backMarketSalesPricesFetchingService;
        private readonly BackMarketAPIHandler _backMarketAPIHandlerNew = new BackMarketAPIHandler();
        DBManager dbManager = new DBManager();
        /// <summary>
        /// Result of GetDeviceData; it is an instance field filled with Add, so it keeps entries
        /// from earlier calls on the same object.
        /// </summary>
        private Dictionary<BackMarketListing, BackboxCompetitor> DeviceData = new Dictionary<BackMarketListing, BackboxCompetitor>();
        /// <summary>
        /// Total milliseconds waited per offline listing, filled by
        /// GetBackboxDataFromOfflineListing.
        /// </summary>
        private Dictionary<BackMarketListing, int> RequestTime = new Dictionary<BackMarketListing, int>();
        public SalesPrices()
        {
            _backMarketSalesPricesFetchingService = new BackMarketSalesPricesFetchingService(dbManager);
        }
        public List<Verkaufspreis> ExportSalesPrices()
        {
            var data = GetSalesPrices();
            PushToDB(data);
            return data;
        }
        public void PushToDB(List<Verkaufspreis> data)
        {
            foreach (Verkaufspreis day in data)
            {
                // A price of zero means no competitor data was found in GetSalesPrices, so those
                // rows are not stored.
                if (day.Preis != 0)
                {
                    // Each row gets DateTime.Now when it is built, and the grade text is mapped
                    // back to a grade code through GradeCodeTranslation.fromTextToGrade.
                    _backMarketSalesPricesFetchingService.AddEntry(new BackMarketSalesPricesFetching()
                    {
                        Model = day.Model,
                        Storage = Convert.ToInt32(day.Storage),
                        OpticalCondition = GradeCodeTranslation.fromTextToGrade[day.Zustand],
                        Price = Convert.ToDecimal(day.Preis),
                        Sku = day.SKU,
                        Date = DateTime.Now,
                    });
                }
            }
        }

        private List<Verkaufspreis> GetSalesPrices()
        {
            try
            {
                // get all listings
                var dataOrig = GetDeviceData();


                // for each listing get the competition price
                List<Verkaufspreis> ret = new List<Verkaufspreis>();
                foreach (var kv in dataOrig)
                {
                    // Model and storage come from the title; the condition comes from the listing
                    // state instead.
                    Title title = SplitTitle(kv.Key.Title);
                    double Price = 0;
                    if (kv.Value != null)
                    {
                        // Missing competitor data leaves Price at 0, which PushToDB later skips.
                        Price = kv.Value.PriceToWin.Amount;
                    }
                    ret.Add(new Verkaufspreis()
                    {
                        Model = title.Model,
                        Storage = title.Storage,
                        Zustand = GradeCodeTranslation.ConvertListingToGrade(kv.Key.State),
                        Preis = Convert.ToDouble(Price),
                        SKU = kv.Key.Sku
                    });
                }
                return ret;
            }
            catch (Exception exc)
            {
                MessageBox.Show("GetSalesPrices() " + exc.Message);
                // The bare throw keeps the original stack trace after the user has seen the
                // message.
                throw;
            }
        }
        private Dictionary<BackMarketListing, BackboxCompetitor> GetDeviceData()
        {
            List<BackMarketListing> listings = new List<BackMarketListing>();
            listings.AddRange(_backMarketAPIHandlerNew.GetAllListings(-1).Where(order => order.Sku.StartsWith("dev")).ToList());
            foreach (var x in listings)
            {
                // Listings with stock are queried directly; those with quantity 0 get a null
                // placeholder that the next loop resolves.
                if (x.Quantity != 0)
                    DeviceData.Add(x,_backMarketAPIHandlerNew.GetListingByListingId(x.Id));
                else
                    DeviceData.Add(x, null);
            }
            // ToList copies the keys first so the dictionary is not being enumerated while the
            // loop body writes to it.
            foreach (var x in DeviceData.Where(kv => kv.Value == null && kv.Key.Quantity == 0).Select(kv => kv.Key).ToList())
            {
                DeviceData[x] = GetBackboxDataFromOfflineListing(x);
            }
            return DeviceData;
        }

        private BackboxCompetitor GetBackboxDataFromOfflineListing(BackMarketListing backMarketListing)
        {
            // get data to identicy listing uniqly
            var i = backMarketListing.Id;
            // The original price is kept in p so the finally block can restore it.
            var p = Convert.ToDouble(backMarketListing.Price, CultureInfo.InvariantCulture);

            var newPrice = p;
            BackboxCompetitor backmarketListing = null;

            // time until backbox competitor has been fetched
            int time = 1000;
            int totaltime = time;

            try
            {
                // update the listing
                _backMarketAPIHandlerNew.UpdateListingByListingId(i, 1, newPrice.ToString("F2", CultureInfo.InvariantCulture)); // activate listing

                // wait some time
                System.Threading.Thread.Sleep(time);

                // while the listing has not been loaded retry every two seconds
                while (backmarketListing == null)
                {
                    System.Threading.Thread.Sleep(2000);
                    totaltime += 2000;
                    backmarketListing = _backMarketAPIHandlerNew.GetListingByListingId(i);
                    // Timing example: the first wait counts 1000 ms and each poll 2000 ms, so a
                    // listing found on the first poll logs 3000, and the loop gives up after 30
                    // polls at 61000 ms.
                    if (totaltime >= 60000)
                    {
                        break;
                    }
                }
            }
            finally
            {
                // reset listing
                _backMarketAPIHandlerNew.UpdateListingByListingId(i, 0, p.ToString("F2", CultureInfo.InvariantCulture)); // reset price and deactivate listing
            }
            Console.WriteLine("time" + DateTime.Now + " device:" + backMarketListing.Sku + " Time past: " +  totaltime);
            RequestTime.Add(backMarketListing,totaltime);
            return backmarketListing;
        }



        private static Title SplitTitle(string title)
        {
            Title ret = new Title();
            // Regulärer Ausdruck, um Modellname, Speicher und Zustand zu extrahieren
            Regex regex = new Regex(@"^(.*?)\s+(\d+GB)\s*-\s*(.*?)\s*-\s*(.*)$");
            Match match = regex.Match(title);

            if (match.Success)
            {
                ret.Model = match.Groups[1].Value.Trim(); // Gruppe 1: Modellname
                ret.Storage = Convert.ToInt32(match.Groups[2].Value.Trim().Replace("GB", ""));

                ret.Color = match.Groups[3].Value.Trim();
            }
            else
            {
                // Titles without the "<n>GB - ... - ..." shape fall back to Unknown and storage 0
                // instead of failing.
                ret.Model = "Unknown";
                ret.Storage = 0;
                ret.Color = "Unknown";
            }
            return ret;
        }

    }
}
