/*
 * Settable record of model, purchase grade, marketplace and display text, plus flags for a new
 * display or any built-in spare part.
 */
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Services.Analytics
{
    public class OutputData
    {
        public string Model { get; set; }
        public string PurchaseGrade { get; set; }
        public string MarketPlace { get; set; }
        public bool IsNewDisplayBuiltIn { get; set; }
        public bool IsAnySparePartBuiltIn { get; set; }
        public string Display { get; set; }
    }
}
