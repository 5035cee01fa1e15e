using PdfSharp.Fonts;
using System.IO;

namespace EigenbelegToolAlpha.Services.PdfFiles
{
    /// <summary>
    /// Schriften für PDFsharp, wo es keine Windows-Schriften gibt (Linux/Mono): jede Schrift, die der
    /// Code nennt (Arial, Verdana), wird auf DejaVu Sans abgebildet. Unter Windows findet PDFsharp die
    /// Schrift selbst und fragt diesen Resolver nie.
    /// </summary>
    public class PdfFontResolver : IFontResolver
    {
        private static readonly PdfFontResolver Instance = new PdfFontResolver();
        private const string FontFolder = "/usr/share/fonts/truetype/dejavu/";

        /// <summary>
        /// Vor dem ersten XFont aufrufen; mehrfacher Aufruf schadet nicht.
        /// </summary>
        public static void Register()
        {
            if (GlobalFontSettings.FallbackFontResolver == null)
            {
                GlobalFontSettings.FallbackFontResolver = Instance;
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo("DejaVuSans" + (bold ? "-Bold" : "") + (italic ? (bold ? "Oblique" : "-Oblique") : ""));
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(FontFolder + faceName + ".ttf");
        }
    }
}
