/*
 * For one MM.yyyy month key, counts OrderCreated and then OrderFinished events per user in
 * RepairOrderHistory and writes each set as one row into KPIOrderCreated and KPIOrderFinished. The
 * count loops fill the shared insertValues array in MainUserConsts.possibleUsers order, and
 * UploadData puts the month key and German month name in front, so the values line up with the
 * user columns.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.X509;
namespace EigenbelegToolAlpha
{
    public class KPIHandling
    {
        string monthFK = "";

        /// <summary>
        /// Holds one count per user for the KPI being built; UploadData reads it, so it is reset
        /// before the second loop.
        /// </summary>
        string[] insertValues = new string[] { };

        string kpiTarget = "";

        string eventTarget = "";


        public KPIHandling(string _monthFK)
        {
            monthFK = _monthFK;
        }


        public void MainShit()
        {
            int count = 0;

            foreach(string user in MainUserConsts.possibleUsers)
            {
                eventTarget = "OrderCreated";
                DBManager master = new DBManager();
                // The LIKE pattern matches any Time text containing a dot followed by the month
                // key.
                count = master.SelectSumLikeCoolShit("RepairOrderHistory", "Event", eventTarget, "MadeByUser", user, "Time", "%." + monthFK + "%");


                string[] innerArray = { count.ToString() };
                insertValues = insertValues.Concat(innerArray).ToArray();
            }
            kpiTarget = "KPIOrderCreated";
            UploadData(kpiTarget);

            insertValues = new string[] { };
            foreach (string user in MainUserConsts.possibleUsers)
            {
                eventTarget = "OrderFinished";
                DBManager master = new DBManager();
                count = master.SelectSumLikeCoolShit("RepairOrderHistory", "Event", eventTarget, "MadeByUser", user, "Time", "%." + monthFK + "%");


                string[] innerArray = { count.ToString() };
                insertValues = insertValues.Concat(innerArray).ToArray();
            }

            kpiTarget = "KPIOrderFinished";
            UploadData(kpiTarget);
        }

        void UploadData(string kpiTarget)
        {
            DBManager master = new DBManager();

            string[] columns = { "MonthFK", "Monat" };
            columns = columns.Concat(MainUserConsts.possibleUsers).ToArray();

            // ParseExact throws unless monthFK is exactly MM.yyyy; the month name is written in
            // German.
            string[] kpiFinishArray = { monthFK, System.DateTime.ParseExact(monthFK, "MM.yyyy", null).ToString("MMMM", new System.Globalization.CultureInfo("de-DE")) };
            kpiFinishArray = kpiFinishArray.Concat(insertValues).ToArray();



            master.CreateEntry(kpiTarget, columns, kpiFinishArray);
        }
    }
}
