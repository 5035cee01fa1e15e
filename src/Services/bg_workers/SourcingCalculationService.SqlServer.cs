/*
 * Scores purchase offers against matching sale prices and stores the results in the SourcingApp
 * database through a stored procedure. BaseData loads all sale rows, fetches purchase prices, and
 * computes costs, profit, margin and a buy decision for each matching purchase and sale pair in
 * parallel, collecting rows in resultBag. Insert must run after BaseData: it defines one procedure
 * parameter per column, executes the generated create statements, then sends resultBag as a
 * DataTable. BaseData returns the instance so both calls can be chained.
 */
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.Calculation.BackmarketAPI;
using EigenbelegToolAlpha.Calculation.Database;
using EigenbelegToolAlpha.Data;
using EigenbelegToolAlpha.Objects.Calculation;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class SourcingCalculationService
    {
        /// <summary>
        /// A purchase is flagged only when the margin strictly exceeds the grade's threshold. For
        /// example, with a threshold of 0.15, a margin of 0.15 gives false and a margin of 0.16
        /// gives true.
        /// </summary>
        private static bool IsPurchase(int gradeCode, double rawMargin) => rawMargin > GradeCodeTranslation.margins[gradeCode];

        private List<Verkaufspreis> saleList { get; set; }
        /// <summary>
        /// This is a concurrent bag because Parallel.ForEach adds rows from several threads at
        /// once, and a plain List is not safe for concurrent Add.
        /// </summary>
        private ConcurrentBag<Ankaufbewertung> resultBag { get; set; }

        /// <summary>
        /// Runs the calculation process for generating a list of simplified tuples to fill the "Ankaufbewertung" table with prefilled and precalculated data.
        /// </summary>
        /// <returns>The service instance.</returns>
        public SourcingCalculationService BaseData()
        {
            // Sales are loaded once up front, so the parallel loop filters in memory instead of
            // querying once per purchase.
            saleList = GetSales();
            // This is reset on every call, so a second BaseData run does not keep rows from the
            // first.
            resultBag = new ConcurrentBag<Ankaufbewertung>();
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var purchasesAllGrades = GetPurchasePricesNew();
            Debug.WriteLine($"Found {purchasesAllGrades.Count} purchases. Now working on calculation while using {Environment.ProcessorCount} threads");

            // Each purchase is handled on a worker thread. Iteration order is not defined, so the
            // order of rows in resultBag differs between runs.
            System.Threading.Tasks.Parallel.ForEach(purchasesAllGrades, einkaufspreis =>
            {
                // A sale matches when model and storage are equal and its condition equals the
                // sale grade mapped from the purchase grade code. A purchase with no match adds no
                // row, and one with several matches adds one row per sale.
                foreach (Verkaufspreis salestuple in saleList.Where(v => v.Model == einkaufspreis.Model && v.Storage == einkaufspreis.Storage && v.Zustand == GradeCodeTranslation.sale[einkaufspreis.GradeCode]))
                {
                    // This is created per sale inside the lambda, so no cost instance is shared
                    // between threads.
                    var cost = new CostStructure();
                    double theSalToTest = salestuple.Preis;
                    // Costs are computed from the raw purchase price and the sale price, with the
                    // marketplace and tax scheme fixed.
                    double allCosts = cost.GetAllCosts("BackMarket", einkaufspreis.Model, theSalToTest, einkaufspreis.RawPurchasePrice, "Differenzbesteuerung", einkaufspreis.GradeCode);
                    // Profit is based on the buybox price rather than the raw purchase price, and
                    // the margin then relates that profit to the sale price.
                    double profit = BusinessLogicCalculation.GetProfit(einkaufspreis.BuyboxPrice, theSalToTest, allCosts);
                    double margin = BusinessLogicCalculation.GetMargin(profit, theSalToTest);
                    bool isPurchase = IsPurchase(einkaufspreis.GradeCode, margin);

                    resultBag.Add(new Ankaufbewertung()
                    {
                        DateCreated = DateTime.Now,
                        Model = einkaufspreis.Model,
                        Storage = einkaufspreis.Storage,
                        GradeLevel = einkaufspreis.GradeCode,
                        EinkaufspreisRoh = einkaufspreis.RawPurchasePrice,
                        Einkaufspreis = einkaufspreis.BuyboxPrice,  // ≠ Database EP
                        Verkaufspreis = salestuple.Preis,
                        Profit = profit,
                        Marge = margin,
                        Costs = allCosts,
                        IsPurchase = isPurchase,
                        Actions = new List<AnkaufbewertungActionItem>(),
                        ListingId = einkaufspreis.ListingId
                    });
                }
            });
            Debug.WriteLine($"tdone at {stopWatch.Elapsed}");

            return this;
        }

        /// <summary>
        /// Inserts the given data into the "Ankaufbewertung" Table using an Azure Insert Stored Procedure.
        /// </summary>
        /// <returns>true if insertion succesful, false otherwise</returns>
        public bool Insert()
        {
            // First: Generate Stored Procedure

            SqlStoredProcedureInformation spInfo = new SqlStoredProcedureInformation();
            spInfo.Database = "SourcingApp";
            spInfo.Schema = "dbo";
            spInfo.ProcedureName = "uspAnkaufbewertungBulkInsert";

            SqlStoredProcedure sp = SqlStoredProceduresDatabase.Create(spInfo);
            // The list is replaced here, so the parameters come only from the map below.
            sp.Parameters = new List<SqlStoredProcedureParamterInformation>();

            // Keys are column and parameter names, and values are property names. AllKeys keeps
            // insertion order, so parameter order follows these lines. Adding a key twice would
            // merge both values into one comma-joined string.
            NameValueCollection columnToPropMap = new NameValueCollection();
            columnToPropMap.Add("DateCreated", "DateCreated");
            columnToPropMap.Add("Model", "Model");
            columnToPropMap.Add("Storage", "Storage");
            columnToPropMap.Add("GradeLevel", "GradeLevel");
            columnToPropMap.Add("EinkaufspreisRoh", "EinkaufspreisRoh");
            columnToPropMap.Add("Einkaufspreis", "Einkaufspreis");
            columnToPropMap.Add("Verkaufspreis", "Verkaufspreis");
            columnToPropMap.Add("Profit", "Profit");
            columnToPropMap.Add("ProfitCount", "ProfitCount");
            columnToPropMap.Add("Marge", "Marge");
            columnToPropMap.Add("Costs", "Costs");
            columnToPropMap.Add("CostsSalePortion", "CostsSalePortion");
            columnToPropMap.Add("CostsSalePortionStd", "CostsSalePortionStd");
            columnToPropMap.Add("CostsSalePortionExpress", "CostsSalePortionExpress");
            columnToPropMap.Add("CostsAssortment", "CostsAssortment");
            columnToPropMap.Add("CostsHandling", "CostsHandling");
            columnToPropMap.Add("CostsReturn", "CostsReturn");
            columnToPropMap.Add("CostsStorage", "CostsStorage");
            columnToPropMap.Add("CostsStorageFees", "CostsStorageFees");
            columnToPropMap.Add("CostsWriteOff", "CostsWriteOff");
            columnToPropMap.Add("IsPurchase", "IsPurchase");
            columnToPropMap.Add("ListingId", "ListingId");
            columnToPropMap.Add("IdealoAccepted", "IdealoAccepted");
            columnToPropMap.Add("RuntimeSeconds", "RuntimeSeconds");
            columnToPropMap.Add("SourceacCore", "SourceacCore");

            foreach (string key in columnToPropMap.AllKeys)
            {
                SqlStoredProcedureParamterInformation ankaufbewertungTypeDateCreated = new SqlStoredProcedureParamterInformation();
                // Every parameter gets the same column type.
                ankaufbewertungTypeDateCreated.ColumnType = "Ankaufbewertung.UDT";
                ankaufbewertungTypeDateCreated.ParameterName = key;
                ankaufbewertungTypeDateCreated.ColumnName = key;
                ankaufbewertungTypeDateCreated.PropertyName = columnToPropMap[key];
                ankaufbewertungTypeDateCreated.Ascending = true;

                sp.Parameters.Add(ankaufbewertungTypeDateCreated);
            }

            // These statements run in the returned order on every Insert call, before the
            // procedure itself is executed.
            List<string> createStatements = sp.GetCreateStatement();

            foreach (string stmt in createStatements)
            {
                SqlBasicServices.ExecuteDatabaseActionStatement(stmt);
            }

            // Second: Execute Database Procedure
            DataTable dataTable = DataTableCreator.CreateDataTable(this.resultBag.ToList());
            // The procedure name comes from sp.ToString(), and the table is passed under the name
            // ObjType.
            string dbAction = SqlBasicServices.ExecuteDatabaseProcedure(sp.ToString(), "ObjType", dataTable);

            // Null or empty means success, and any non-empty returned string counts as failure.
            return String.IsNullOrEmpty(dbAction);
        }

        /// <summary>
        /// Gets the sale price entries from the database.
        /// </summary>
        /// <returns>an IList of sale data including model, grade and storage as well as the sale prices</returns>
        private List<Verkaufspreis> GetSales()
        {
            // This replaces the static cache with one Verkaufspreis per row of VerkaufGesamt, so
            // other readers of the cache see this load.
            Verkaufspreis.CACHE = Databases.SourcingApp.Select("SELECT * FROM VerkaufGesamt").AsEnumerable().Select(zw => new Verkaufspreis(zw)).ToList();
            return Verkaufspreis.CACHE;
        }
    }
}
