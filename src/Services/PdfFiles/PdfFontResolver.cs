using PdfSharp.Fonts;
using System.IO;

namespace EigenbelegToolAlpha.Services.PdfFiles
{
    /// <summary>
    /// Fonts for PDFsharp where there are no Windows fonts (Linux/Mono): every font the code names
    /// (Arial, Verdana) is mapped to DejaVu Sans. On Windows PDFsharp finds the font itself and never
    /// asks this resolver.
    /// </summary>
    public class PdfFontResolver : IFontResolver
    {
        private static readonly PdfFontResolver Instance = new PdfFontResolver();
        private const string FontFolder = "/usr/share/fonts/truetype/dejavu/";

        /// <summary>
        /// Call before the first XFont; calling it again does no harm.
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
