/*
 * Translates a German counter-offer reason label into a platform identifier, choosing the tablet
 * or smartphone variant by model. GetIdentifier first rejects unknown labels. If no model is
 * given, it then looks the model up by IMEI through iFreeiCloudAPIHandler, and finally tests the
 * model for tablet words. Both tables hold the same labels, and several labels share one
 * identifier, e.g. "stürzt ab", "Startet nicht" and "Bootloop" all map to the power identifier.
 */
using EigenbelegToolAlpha.APIs;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.UI.Workflows.CounterOffer
{
    public static class CounterOfferReasonsCatalog
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by all calls.
        /// </summary>
        private static iFreeiCloudAPIHandler _iFreeApi = new iFreeiCloudAPIHandler();

        /// <summary>
        /// Keys are matched exactly and case-sensitively, so labels must be spelled as listed,
        /// umlauts included.
        /// </summary>
        private static Dictionary<string, string> tabletMapping = new Dictionary<string, string>
        {
            { "Modell oder Speicher weicht ab", "tablet_wrong_model" },
            { "Display Mikrokratzer", "tablet_micro_scratched_screen" },
            { "Display zerkratzt", "tablet_scratched_screen" },
            { "Gehäuse Kratzer", "tablet_micro_scratched_case" },
            { "Gehäuse stark zerkratzt", "tablet_scratched_case" },
            { "Display Glas Bruch", "tablet_cracked_screen" },
            { "Display Touch", "tablet_broken_screen" },
            { "Display Pixelfehler", "tablet_broken_screen" },
            { "Backcover Glas", "tablet_broken_case" },
            { "Gehäuse verbogen / gebrochen", "tablet_twisted" },
            { "stürzt ab", "tablet_power" },
            { "Startet nicht", "tablet_power" },
            { "Lädt nicht", "tablet_charging_port" },
            { "Akku entlädt sich schnell", "tablet_power" },
            { "Bootloop", "tablet_power" },
            { "Außenkamera", "tablet_back_camera" },
            { "Innenkamera", "tablet_front_camera" },
            { "Homebutton", "tablet_button" },
            { "Touch ID", "tablet_button" },
            { "Face ID", "tablet_front_camera" },
            { "Frontmikrofon", "tablet_microphone" },
            { "Unteres Mikrofon", "tablet_microphone" },
            { "Videomikrofon", "tablet_microphone" },
            { "Hörmuschel", "tablet_loudspeaker" },
            { "Lautsprecher", "tablet_loudspeaker" },
            { "Mobilfunk", "tablet_network" },
            { "Wifi", "tablet_network" },
            { "Bluetooth", "tablet_network" },
            { "Sensorik", "tablet_sensor" },
            { "Knöpfe", "tablet_button" },
            { "Kameraglas", "tablet_broken_case" },
            { "DFU Modus Stuck", "tablet_power" },
            { "Aktivieren nicht möglich", "tablet_network" }
        };

        /// <summary>
        /// Holds the same keys as tabletMapping; only the prefix and a few suffixes differ, e.g.
        /// "Gehäuse verbogen / gebrochen" gives "smartphone_twisted_chassis" here but
        /// "tablet_twisted" for tablets.
        /// </summary>
        private static Dictionary<string, string> smartphoneMapping = new Dictionary<string, string>
        {
            { "Modell oder Speicher weicht ab", "smartphone_wrong_model" },
            { "Display Mikrokratzer", "smartphone_micro_scratched_screen" },
            { "Display zerkratzt", "smartphone_scratched_screen" },
            { "Gehäuse Kratzer", "smartphone_micro_scratched_case" },
            { "Gehäuse stark zerkratzt", "smartphone_scratched_case" },
            { "Display Glas Bruch", "smartphone_cracked_screen" },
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

        public static string GetIdentifier(string reason, string model, string brand, string imei)
        {
            string verifiedModel = model;

            // The label check runs before VerifyInformation, so an unknown reason throws without
            // any IMEI lookup.
            if (!smartphoneMapping.ContainsKey(reason) || !tabletMapping.ContainsKey(reason))
            {
                throw new ArgumentException($"Unbekannter Gegenangebotsgrund: {reason}");
            }

            // VerifyInformation receives model as its default result and replaces it only when
            // model is blank.
            verifiedModel = VerifyInformation(model: model, imei: imei, verifiedModel: verifiedModel);

            // E.g. model "iPad Air" with reason "Display zerkratzt" returns
            // "tablet_scratched_screen", while "iPhone 13" returns "smartphone_scratched_screen".
            if (IsTabletModel(model: verifiedModel, brand: brand))
            {
                return tabletMapping[reason];
            }

            return smartphoneMapping[reason];
        }

        private static string VerifyInformation(string model, string imei, string verifiedModel)
        {
            // A non-blank model is returned unchanged, without calling the API.
            if (string.IsNullOrWhiteSpace(model))
            {
                if (string.IsNullOrWhiteSpace(imei))
                {
                    throw new ArgumentException("Kritischer Fehler: Model und IMEI nicht im System.");
                }

                // Only here is the external service contacted, and only when an IMEI is present.
                verifiedModel = _iFreeApi.GetProductAttributes(imei).Model;
                if (string.IsNullOrWhiteSpace(verifiedModel))
                {
                    throw new ArgumentException("Kritischer Fehler: Konnte keine Modellinformationen von iFreeCloud abrufen.");
                }
            }

            return verifiedModel;
        }

        private static bool IsTabletModel(string model, string brand)
        {
            // A blank model counts as a smartphone.
            if (string.IsNullOrWhiteSpace(model)) { return false; }

            // Lowercasing with the invariant culture lets "IPAD" and "iPad" match alike.
            model = model.ToLowerInvariant();
            brand = brand?.ToLowerInvariant() ?? "";

            // These are substring tests, so any model containing "ipad" or "tab", such as "galaxy
            // tab s8", counts as a tablet.
            if (model.Contains("ipad") || model.Contains("tab"))
            {
                return true;
            }

            return false;
        }


    }
}
