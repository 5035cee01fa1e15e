namespace EigenbelegToolAlpha.Objects.Calculation
{
    /// <summary>
    /// An action taken on a purchase rating (Ankaufbewertung.Actions); a new rating starts with an empty list.
    /// </summary>
    public class AnkaufbewertungActionItem
    {
    }
}
