/*
 * Holds a single integer property, MyProperty, and nothing else.
 */
namespace EigenbelegToolAlpha.Models.Reporting
{
    public class OrderlineEvaluation
    {
        public int MyProperty {  get; set; }
    }
}
