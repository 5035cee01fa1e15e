/*
 * Holds the model, storage text, brand and grade parsed from one listing.
 */
namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class WorkflowData
    {
        public string Model { get; set; }
        public string Storage { get; set; }
        public string Brand { get; set; }
        public ConstsAndEnums.BuyBackGradeDefinition.Grade Grade { get; set; }
    }
}
