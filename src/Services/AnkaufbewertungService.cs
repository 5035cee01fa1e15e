namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Service for the purchase ratings (Ankaufbewertung) of the sourcing calculation; SourcingCalculationService holds one.
    /// </summary>
    public class AnkaufbewertungService
    {
        public AnkaufbewertungService(DBManager dBManager)
        {
        }
    }
}
