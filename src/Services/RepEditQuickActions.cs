using EigenbelegToolAlpha.Services.Printing.Labels;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Quick actions of the repair workplace that print a label for the device envelope.
    /// </summary>
    public class RepEditQuickActions
    {
        /// <summary>
        /// Label for the SIM card that came with a buy-back device, so it can be kept with the order.
        /// </summary>
        public void PrintReceivedSimCard(string orderPublicId)
        {
            LabelWorkflowArrivalScanNotFound.Print("SIM-Karte erhalten\r\nAuftrag: " + orderPublicId);
        }
    }
}
