/*
 * Lists the allowed acquisition-channel labels as static strings and collects them in
 * PossibleValues.
 */
namespace EigenbelegToolAlpha.Consts.Reporting
{
    public class POSAcquisitionChannel
    {
        public static string Mundpropaganda = "Mundpropaganda";
        public static string Google = "Google";
        public static string Bestandskunde = "Bestandskunde";
        public static string LokalGesichtet = "Lokal gesichtet";
        public static string WerbungDigitalboard = "Werbung Digitalboard";
        public static string SocialMedia = "Social Media";
        /// <summary>
        /// Static initializers run in textual order, so this array must stay below the six fields,
        /// or its entries would be null.
        /// </summary>
        public static readonly string[] PossibleValues = new string[]
        {
            Mundpropaganda, Google, Bestandskunde, LokalGesichtet, WerbungDigitalboard, SocialMedia
        };
    }
}
