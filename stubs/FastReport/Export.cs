// Stand-in for FastReport's exports (FastReport.Export.ExportBase, Html.HTMLExport,
// Image.ImageExport/ImageExportFormat, PdfSimple.PDFSimpleExport): each writes the prepared pages of a
// Report as plain HTML, a text-only PDF or a bitmap with the text drawn on it.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace FastReport.Export
{
    /// <summary>Base of every export: writes prepared pages to a stream or a file.</summary>
    public abstract class ExportBase
    {
        internal abstract void Export(List<PreparedPage> pages, Stream stream);

        internal virtual void Export(List<PreparedPage> pages, string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Export(pages, stream);
        }
    }
}

namespace FastReport.Export.Html
{
    /// <summary>
    /// One self-contained UTF-8 HTML document, each page a box with its text placed absolutely.
    /// The stand-in has no pictures, sub-folders or navigator, so these settings change nothing.
    /// </summary>
    public class HTMLExport : ExportBase
    {
        public bool EmbedPictures { get; set; }
        public bool SinglePage { get; set; }
        public bool SubFolder { get; set; }
        public bool Layers { get; set; }
        public bool Navigator { get; set; }

        internal override void Export(List<PreparedPage> pages, Stream stream)
        {
            StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"></head><body>\n");
            foreach (PreparedPage page in pages)
            {
                html.AppendFormat(CultureInfo.InvariantCulture, "<div style=\"position:relative;width:{0}px;height:{1}px\">\n", page.Width, page.Height);
                foreach (PreparedText text in page.Texts)
                    html.AppendFormat(CultureInfo.InvariantCulture,
                        "<div style=\"position:absolute;left:{0}px;top:{1}px;width:{2}px;height:{3}px;font:{4}pt '{5}';white-space:pre-wrap\">{6}</div>\n",
                        text.Left, text.Top, text.Width, text.Height, text.FontSize, WebUtility.HtmlEncode(text.FontName), WebUtility.HtmlEncode(text.Text));
                html.Append("</div>\n");
            }
            byte[] bytes = new UTF8Encoding(false).GetBytes(html.Append("</body></html>\n").ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace FastReport.Export.Image
{
    /// <summary>
    /// FastReport's own ImageExportFormat also has a Metafile member, which this stub does not
    /// have.
    /// </summary>
    public enum ImageExportFormat { Bmp, Png, Jpeg, Gif, Tiff }

    /// <summary>
    /// Draws the pages (96 dpi) into one image, one under another; with SeparateFiles and more than
    /// one page, page n after the first goes to "name.n.ext" beside the chosen file instead.
    /// </summary>
    public class ImageExport : ExportBase
    {
        public ImageExportFormat ImageFormat { get; set; }
        public bool SeparateFiles { get; set; }

        internal override void Export(List<PreparedPage> pages, string fileName)
        {
            if (!SeparateFiles || pages.Count < 2)
            {
                base.Export(pages, fileName);
                return;
            }
            for (int i = 0; i < pages.Count; i++)
            {
                string name = i == 0 ? fileName : Path.ChangeExtension(fileName, (i + 1) + Path.GetExtension(fileName));
                using (FileStream stream = File.Create(name))
                    Export(pages.GetRange(i, 1), stream);
            }
        }

        internal override void Export(List<PreparedPage> pages, Stream stream)
        {
            int width = (int)System.Math.Ceiling(pages.Select(p => p.Width).DefaultIfEmpty(1).Max());
            int height = (int)System.Math.Ceiling(System.Math.Max(1, pages.Sum(p => p.Height)));
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                float y = 0;
                foreach (PreparedPage page in pages)
                {
                    foreach (PreparedText text in page.Texts)
                        using (Font font = new Font(text.FontName, text.FontSize))
                            graphics.DrawString(text.Text, font, Brushes.Black, new RectangleF(text.Left, y + text.Top, text.Width, text.Height));
                    y += page.Height;
                }
                System.Drawing.Imaging.ImageFormat[] formats = { System.Drawing.Imaging.ImageFormat.Bmp, System.Drawing.Imaging.ImageFormat.Png,
                    System.Drawing.Imaging.ImageFormat.Jpeg, System.Drawing.Imaging.ImageFormat.Gif, System.Drawing.Imaging.ImageFormat.Tiff };
                bitmap.Save(stream, formats[(int)ImageFormat]);
            }
        }
    }
}

namespace FastReport.Export.PdfSimple
{
    /// <summary>
    /// A text-only PDF: one PDF page per report page, each text line written in the Adobe-Korea1 font
    /// (UCS-2 encoded, so Korean and Latin text both show) at its place on the page.
    /// </summary>
    public class PDFSimpleExport : ExportBase
    {
        /// <summary>
        /// FastReport's own PDFSimpleExport puts each page into the PDF as a picture; this stub
        /// writes only the report text, as PDF text, with no pictures, lines or colours.
        /// </summary>
        internal override void Export(List<PreparedPage> pages, Stream stream)
        {
            const float pt = 0.75f; // pixels (1/96 in) to points (1/72 in)
            List<string> objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (6 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type0 /BaseFont /HYSMyeongJo-Medium /Encoding /UniKS-UCS2-H /DescendantFonts [4 0 R] >>",
                "<< /Type /Font /Subtype /CIDFontType0 /BaseFont /HYSMyeongJo-Medium /CIDSystemInfo << /Registry (Adobe) /Ordering (Korea1) /Supplement 1 >> /FontDescriptor 5 0 R /DW 1000 /W [1 95 500] >>",
                "<< /Type /FontDescriptor /FontName /HYSMyeongJo-Medium /Flags 6 /FontBBox [-28 -148 1001 880] /ItalicAngle 0 /Ascent 880 /Descent -148 /CapHeight 880 /StemV 60 >>"
            };
            foreach (PreparedPage page in pages)
            {
                StringBuilder content = new StringBuilder();
                foreach (PreparedText text in page.Texts)
                {
                    string[] lines = text.Text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < lines.Length; i++)
                        content.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 {0} Tf {1} {2} Td <{3}> Tj ET\n", text.FontSize, text.Left * pt,
                            (page.Height - text.Top) * pt - text.FontSize * (1.2f * i + 1), string.Concat(lines[i].Select(c => ((int)c).ToString("X4"))));
                }
                objects.Add(string.Format(CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    page.Width * pt, page.Height * pt, objects.Count + 2));
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
