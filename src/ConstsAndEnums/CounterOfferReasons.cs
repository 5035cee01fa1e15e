/*
 * Holds fixed lookup data for counter offers. mapping turns German defect labels into smartphone_*
 * codes. The identifier arrays sort those codes into optical, micro-scratch and technical groups,
 * and allIdentifiers is their union. simpleDefectsPrices gives a number to two labels that are
 * also mapping keys. All members are public static fields set when the class is first used, so
 * every caller shares them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class CounterOfferReasons
    {
        /// <summary>
        /// Keys match mapping keys exactly, so a label such as "Außenkamera" is found both here and
        /// in mapping. A label missing here has no entry, and indexing it directly throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, double> simpleDefectsPrices = new Dictionary<string, double>()
        {
            { "True Tone", 20},
            { "Außenkamera", 25}
        };
        /// <summary>
        /// Several labels share one code; for example, "Display Touch" and "Display Pixelfehler"
        /// both give smartphone_broken_screen, so a code cannot be turned back into a single label.
        /// Keys must stay unique, because a repeated key in this initializer throws when the class
        /// is first used. Every value here is one of the codes in allIdentifiers.
        /// </summary>
        public static Dictionary<string, string> mapping = new Dictionary<string, string>()
        {
            { "Display Kratzer",                    "smartphone_micro_scratched_screen" },
            { "Gehäuse Kratzer",                    "smartphone_micro_scratched_case" },
            { "Display Glas / stark zerkratzt",     "smartphone_cracked_screen" },

            { "Display Touch",                      "smartphone_broken_screen" },
            { "Display Pixelfehler",                "smartphone_broken_screen" },
            { "Backcover Glas",                     "smartphone_broken_case" },
            { "Gehäuse verbogen / gebrochen",       "smartphone_twisted_chassis" },

            { "stürzt ab",                          "smartphone_power" },
            { "Startet nicht",                      "smartphone_power" },
            { "Lädt nicht",                         "smartphone_charging_port" },
            { "Akku entlädt sich schnell",          "smartphone_power" },
            { "Bootloop",                           "smartphone_power" },

            { "Außenkamera",                        "smartphone_back_camera" },
            { "Innenkamera",                        "smartphone_front_camera" },
            { "Homebutton",                         "smartphone_button" },
            { "Touch ID",                           "smartphone_button" },
            { "Face ID",                            "smartphone_front_camera" },
            { "Frontmikrofon",                      "smartphone_microphone" },
            { "Unteres Mikrofon",                   "smartphone_microphone" },
            { "Videomikrofon",                      "smartphone_microphone" },
            { "Hörmuschel",                         "smartphone_loudspeaker" },
            { "Lautsprecher",                       "smartphone_loudspeaker" },
            { "Mobilfunk",                          "smartphone_network" },
            { "Wifi",                               "smartphone_network" },
            { "Bluetooth",                          "smartphone_network" },
            { "Sensorik",                           "smartphone_sensor" },
            { "Knöpfe",                             "smartphone_button" },

            { "Kameraglas",                         "smartphone_broken_case" },
            { "DFU Modus Stuck",                    "smartphone_power" },
            { "Aktivieren nicht möglich",           "smartphone_network" },
            { "True Tone",                          "smartphone_sensor" },
            { "Modell oder Speicher weicht ab",     "smartphone_wrong_model" },
        };
        /// <summary>
        /// Holds the two micro-scratch codes, kept apart from opticalIdentifiers and its heavier
        /// smartphone_scratched_* codes.
        /// </summary>
        public static string[] opticalIdentifiersABC = { "smartphone_micro_scratched_case", "smartphone_micro_scratched_screen" };

        /// <summary>
        /// Holds thirteen functional codes, none of which appears in either optical array, so each
        /// code belongs to exactly one of the three groups.
        /// </summary>
        public static string[] technicalIdentifiers = { "smartphone_back_camera", "smartphone_button", "smartphone_charging_port", "smartphone_front_camera",
            "smartphone_loudspeaker", "smartphone_microphone", "smartphone_network", "smartphone_power", "smartphone_sensor", "smartphone_sim", "smartphone_vibration", "smartphone_water_issue", "smartphone_wrong_model"};

        /// <summary>
        /// Holds six optical codes; its smartphone_scratched_* codes are distinct from the
        /// smartphone_micro_scratched_* codes in opticalIdentifiersABC.
        /// </summary>
        public static string[] opticalIdentifiers = { "smartphone_broken_case", "smartphone_broken_screen","smartphone_cracked_screen", "smartphone_scratched_case", "smartphone_scratched_screen", "smartphone_twisted_chassis"};

        /// <summary>
        /// Lists the 21 codes of opticalIdentifiers, opticalIdentifiersABC and technicalIdentifiers
        /// by hand rather than building them from those arrays, so a code added to one group must
        /// also be added here.
        /// </summary>
        public static string[] allIdentifiers = 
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
            "smartphone_wrong_model",
        };


    }
}
