/// <summary>
/// One export row, with all five values, price included, held as strings.
/// </summary>
public class ExcelOutput
{
    public string Model { get; set; }
    public string Storage { get; set; }
    public string Condition { get; set; }
    public string Price { get; set; }
    public string SKU { get; set; }
}
