/*
 * Holds a fixed list of four counter-offer reasons. Each reason pairs an identifier with a German
 * reason text and a description of the evidence to collect. The identifiers are static strings,
 * which CounterOfferChecker stores in counterOfferIdentifier when it finds a deviation. The list
 * is rebuilt on every construction, and ExampleImage is never set here, so it stays null.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class CounterOfferCatalogItem
    {
        public string Identifier { get; set; }
        public string Reason { get; set; }
        public string MethodImage { get; set; }
        public byte[] ExampleImage { get; set; }
    }

    public class CounterOfferCatalog
    {
        public List<CounterOfferCatalogItem> catalog;

        /// <summary>
        /// These fields are not readonly, so reassigning one changes the identifier that every
        /// later catalog and checker uses.
        /// </summary>
        public static string storage = "storage";
        public static string model = "model";
        public static string optical = "optical";
        public static string technical = "technical";

        public CounterOfferCatalog()
        {
            catalog = new List<CounterOfferCatalogItem>()
            {
                new CounterOfferCatalogItem(){Identifier = CounterOfferCatalog.storage, Reason = "Speicher weicht ab", MethodImage = "Screenshot von NSYS"},
                new CounterOfferCatalogItem(){Identifier = CounterOfferCatalog.model, Reason = "Modell weicht ab", MethodImage = "Screenshot von NSYS"},
                new CounterOfferCatalogItem(){Identifier = CounterOfferCatalog.optical, Reason = "Optischer Zustand weicht ab.", MethodImage = "Bilder vom optischen Zustand vom Gerät"},
                new CounterOfferCatalogItem(){Identifier = CounterOfferCatalog.technical, Reason = "Technischer Defekt", MethodImage = "Noch erarbeiten"},
            };
        }
    }
}
