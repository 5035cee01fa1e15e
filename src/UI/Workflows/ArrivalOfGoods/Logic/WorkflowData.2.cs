/*
 * Holds the expected model, storage digits, brand and grade of a buy-back order, as filled by
 * LogicHelper.DetermineWorkflowData.
 */
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.GlobalConsts;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class WorkflowData
    {
        public string Model { get; set; }
        public string Storage { get; set; }
        public string Brand { get; set; }
        public BuyBackGradeDefinition.Grade Grade { get; set; }
    }
}
