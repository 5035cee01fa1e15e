/*
 * One named cost line within an orderline's performance cost breakdown.
 */
namespace EigenbelegToolAlpha.Models.Calculation
{
    public class OrderlinePerformanceCosts
    {
        public string Identifier { get; set; }
        public double Amount { get; set; }
    }
}
