/*
 * Keeps a fixed set of German device defect labels in one public static array that callers read as
 * choices.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class BackcoverProblems
    {
        public static string[] possibleValues = { "Powerbutton defekt", "Lädt nicht korrekt", "Gerät geht in DFU", "Bootprobleme",
        "Kompass defekt", "Video Mic", "Stummtaste defekt", "Volume On oder Off", "QI Flex defekt", "Vibration", "Bottom Mic rauscht", "Lautsprecher / Main speaker", "Barometer defekt", "stürzt ab"};
    }
}
