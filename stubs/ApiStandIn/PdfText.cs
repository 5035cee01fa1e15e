// Stand-in for the documents outside servers render (Lexoffice invoice files, DHL and Deutsche Post labels): a one-page
// PDF whose text lines are the stored data of the document, so the program's readers and mergers get a real PDF.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ApiStandIn
{
    public static class PdfText
    {
        public static Answer Answer(IEnumerable<string> lines) =>
            new Answer { Status = 200, Body = Build(lines), ContentType = "application/pdf" };

        public static string Build(IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (string line in lines)
            {
                // Characters outside printable ASCII, umlauts included, become '?', so text read
                // back from this PDF can differ from the stored data; it also keeps one byte per
                // char, so the StringBuilder lengths used for /Length and the xref offsets are
                // byte counts.
                string ascii = new string((line ?? "").Select(c => c < 32 || c > 126 ? '?' : c).ToArray());
                text.Append("(" + ascii.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
            }
            text.Append("ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
                $"<< /Length {text.Length} >>\nstream\n{text}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return pdf.ToString();
        }
    }
}
