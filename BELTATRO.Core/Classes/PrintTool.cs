/*
 * Exports a FastReport report as a PDF or an image, to a file the user picks in a save dialog.
 * Nothing happens when the report is null or the user does not confirm the dialog. For images,
 * GetImageFormat picks the format from the chosen file's extension.
 */
using FastReport;
using FastReport.Export.Image;
using FastReport.Export.PdfSimple;
using Microsoft.Win32;
using System;

namespace BELTATRO.Core.Classes
{
    public class PrintTool
    {
        public void ExportPDF(Report report)
        {
            if (report != null)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.SpecialFolder.Desktop.ToString();
                dialog.Title = "파일 저장 위치 지정";
                dialog.DefaultExt = "pdf";
                dialog.Filter = "Pdf Files(*.pdf)| *.pdf";

                bool? isExportPdf = dialog.ShowDialog();
                // ShowDialog returns a nullable result, and only an explicit true, meaning the
                // user confirmed, leads to the export.
                if (isExportPdf == true)
                {
                    PDFSimpleExport pdfExport = new PDFSimpleExport();
                    report.Export(pdfExport, dialog.FileName);
                }

                dialog = null;
            }
        }

        public void ExportImage(Report report)
        {
            if (report != null)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.SpecialFolder.Desktop.ToString();
                dialog.Title = "파일 저장 위치 지정";
                dialog.DefaultExt = "jpg";
                dialog.Filter = "Images Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)| *.jpg; *.jpeg; *.gif; *.bmp; *.png";

                bool? isExportImg = dialog.ShowDialog();
                if (isExportImg == true)
                {
                    ImageExport imageExport = new ImageExport();
                    // For example, a file named out.bmp is written as a Bmp image.
                    imageExport.ImageFormat = GetImageFormat(dialog.FileName);
                    // Puts every report page into the single chosen file instead of writing one
                    // file per page.
                    imageExport.SeparateFiles = false;
                    report.Export(imageExport, dialog.FileName);
                }

                dialog = null;
            }
        }

        /// <summary>The image format that the chosen file's extension names; JPEG for any other.</summary>
        public static ImageExportFormat GetImageFormat(string fileName)
        {
            // Lowercasing lets a name such as Report.PNG match. A name with no extension gives an
            // empty string and falls through to Jpeg, as .jpeg does.
            switch (System.IO.Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".png": return ImageExportFormat.Png;
                case ".gif": return ImageExportFormat.Gif;
                case ".bmp": return ImageExportFormat.Bmp;
                default: return ImageExportFormat.Jpeg;
            }
        }
    }
}
