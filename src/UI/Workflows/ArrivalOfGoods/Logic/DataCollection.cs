using System.Collections.Generic;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    /// <summary>
    /// State of the running arrival-of-goods workflow (one device at a time), filled by
    /// ArrivalOfGoodsWorkflow and LogicHelper, read by CounterOfferChecker and DBCreator.
    /// </summary>
    public static class DataCollection
    {
        public static BuyBackOrder BuybackOrder;
        public static WorkflowData WorkflowData;
        public static List<CounterOfferReason> CounterOfferReasons = new List<CounterOfferReason>();
        public static string ModelIMEICheck;
        public static int StorageIMEICheck;
    }
}
