/*
 * Holds German defect labels as shared static string arrays: one array of eight defect areas and
 * six arrays of finer descriptions for camera, sensor, Face ID, button and microphone faults.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class DefectConcretisation
    {
        /// <summary>
        /// The microphones array below names no microphone, so its entries read the same for each
        /// of the three microphone areas listed here.
        /// </summary>
        public static string[] concernedDefects = { "Außenkamera", "Innenkamera", "Face ID", "Knöpfe", "Sensorik", "Frontmikrofon", "Unteres Mikrofon", "Videomikrofon" };

        public static string[] backCamera = { "Außenkamera zittert", "Außenkamera Autofokus", "Außenkamera schwarz", "Außenkamera Flecken" };

        public static string[] frontCamera = { "Frontkamera schwarz", "Frontkamera verstaubt" };

        public static string[] sensory = { "Annäherungssensor", "Helligkeitssensor", "Vibration", "Kamerablitz", "Kompass" };

        public static string[] faceId = { "True Depth Kamera", "Face ID nicht verfügbar", "Face ID erkennt Gesicht nicht" };

        public static string[] buttons = { "Lautertaste defekt", "Leisertaste defekt", "Powertaste defekt", "Stummtaste defekt" };

        public static string[] microphones = { "Starkes Rauschen", "Leichtes Rauschen", "Komplett defekt" };
    }
}
