namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Service for the purchase ratings (Ankaufbewertung) of the sourcing calculation; SourcingCalculationService holds one.
    /// </summary>
    public class AnkaufbewertungService
    {
        private readonly DBManager _dBManager;

        public AnkaufbewertungService(DBManager dBManager)
        {
            _dBManager = dBManager;
        }
    }
}
