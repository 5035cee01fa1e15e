/*
 * Holds two static lookup tables for counter-offer reasons: a map from German labels, such as
 * those CatalogPicker produces, to smartphone reason identifiers, and a flat array of identifiers.
 * Several labels share one identifier; for example, five different power and boot problems all map
 * to smartphone_power. Three identifiers in the array (smartphone_sim, smartphone_vibration,
 * smartphone_water_issue) have no label in the map.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.UI.Workflows.CounterOffer
{
    public class CounterOfferReasonsCatalog
    {
        /// <summary>
        /// Keys are compared with the default case-sensitive comparer, so a lookup must use the
        /// exact label text, including umlauts and spacing. "Display Touch" and "Display
        /// Pixelfehler" both resolve to smartphone_broken_screen. Because the map runs one way, an
        /// identifier cannot be turned back into a single label.
        /// </summary>
        public static Dictionary<string, string> mapping = new Dictionary<string, string>
            {
                { "Modell oder Speicher weicht ab", "smartphone_wrong_model" },
                { "Display Mikrokratzer", "smartphone_micro_scratched_screen" },
                { "Display zerkratzt", "smartphone_scratched_screen" },
                { "Gehäuse Kratzer", "smartphone_micro_scratched_case" },
                { "Gehäuse stark zerkratzt", "smartphone_scratched_case" },
                { "Display Glas / stark zerkratzt", "smartphone_cracked_screen" },
                { "Display Touch", "smartphone_broken_screen" },
                { "Display Pixelfehler", "smartphone_broken_screen" },
                { "Backcover Glas", "smartphone_broken_case" },
                { "Gehäuse verbogen / gebrochen", "smartphone_twisted_chassis" },
                { "stürzt ab", "smartphone_power" },
                { "Startet nicht", "smartphone_power" },
                { "Lädt nicht", "smartphone_charging_port" },
                { "Akku entlädt sich schnell", "smartphone_power" },
                { "Bootloop", "smartphone_power" },
                { "Außenkamera", "smartphone_back_camera" },
                { "Innenkamera", "smartphone_front_camera" },
                { "Homebutton", "smartphone_button" },
                { "Touch ID", "smartphone_button" },
                { "Face ID", "smartphone_front_camera" },
                { "Frontmikrofon", "smartphone_microphone" },
                { "Unteres Mikrofon", "smartphone_microphone" },
                { "Videomikrofon", "smartphone_microphone" },
                { "Hörmuschel", "smartphone_loudspeaker" },
                { "Lautsprecher", "smartphone_loudspeaker" },
                { "Mobilfunk", "smartphone_network" },
                { "Wifi", "smartphone_network" },
                { "Bluetooth", "smartphone_network" },
                { "Sensorik", "smartphone_sensor" },
                { "Knöpfe", "smartphone_button" },
                { "Kameraglas", "smartphone_broken_case" },
                { "DFU Modus Stuck", "smartphone_power" },
                { "Aktivieren nicht möglich", "smartphone_network" }
            };

        /// <summary>
        /// Lists 21 identifiers: eight for screen and case damage, then the functional ones in
        /// alphabetical order. Every value used in the map appears here, but not the reverse.
        /// </summary>
        public static string[] allIdentifiers = new string[]
        {
                "smartphone_broken_case",
                "smartphone_broken_screen",
                "smartphone_cracked_screen",
                "smartphone_micro_scratched_case",
                "smartphone_micro_scratched_screen",
                "smartphone_scratched_case",
                "smartphone_scratched_screen",
                "smartphone_twisted_chassis",
                "smartphone_back_camera",
                "smartphone_button",
                "smartphone_charging_port",
                "smartphone_front_camera",
                "smartphone_loudspeaker",
                "smartphone_microphone",
                "smartphone_network",
                "smartphone_power",
                "smartphone_sensor",
                "smartphone_sim",
                "smartphone_vibration",
                "smartphone_water_issue",
                "smartphone_wrong_model"
        };
    }
}
