/*
 * Plain data object holding a model name and a decimal price.
 */
namespace EigenbelegToolAlpha.Services.Rest
{
    public class ExcelInput
    {

        
        public string Model { get; set; }
        public decimal Price { get; set; }

    }
}
