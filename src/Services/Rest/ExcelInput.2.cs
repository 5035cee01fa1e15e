/*
 * Plain data holder that pairs a model name with a decimal price.
 */
namespace EigenbelegToolAlpha.Services.Rest
{
    public class ExcelInput
    {
        public string Model { get; set; }
        public decimal Price { get; set; }
    }
}
