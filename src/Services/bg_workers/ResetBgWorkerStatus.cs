/*
 * Sets Status to '0' on every row of BgWorkerStatus with one unfiltered UPDATE, using a fresh
 * DBManager.
 */
namespace EigenbelegToolAlpha.Services.bg_workers
{
    public class ResetBgWorkerStatus
    {
        public static void ExecuteActionMethod()
        {
            DBManager _dbManager = new DBManager();
            string query = "UPDATE `BgWorkerStatus` SET `Status`= '0'";
            _dbManager.ExecuteQuery(query);
        }
    }
}
