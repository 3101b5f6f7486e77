using System.IO;
using System.Windows.Media.Imaging;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace TotalStl3mfViewer;

/// <summary>
/// Exporta las miniaturas a un catalogo PDF (A4): los modelos AGRUPADOS POR CARPETA
/// (como el sitio web), cada grupo con su nombre y ruta, y cada modelo como miniatura
/// con su nombre debajo. Tocar una miniatura abre el archivo (o su .zip).
/// </summary>
public static class PdfExporter
{
    private const double Margin = 36;       // media pulgada
    private const int Cols = 4;
    private const double Gap = 10;          // entre celdas y entre filas
    private const double NameHeight = 14;   // renglon del nombre bajo la miniatura
    private const double HeaderHeight = 48; // titulo + subtitulo + linea
    private const double GroupHeight = 32;  // nombre de carpeta + ruta

    // La app corre en Windows: el build Core de PDFsharp toma Arial de las fuentes del sistema.
    // Se fija una sola vez, antes de usar la primera fuente.
    static PdfExporter() => GlobalFontSettings.UseWindowsFontsUnderWindows = true;

    public static void Export(List<StlItem> items, string file)
    {
        var titleFont = new XFont("Arial", 16, XFontStyleEx.Bold);
        var subFont = new XFont("Arial", 8);
        var groupFont = new XFont("Arial", 11, XFontStyleEx.Bold);
        var dirFont = new XFont("Arial", 8);
        var nameFont = new XFont("Arial", 7);
        var gray = new XSolidBrush(XColor.FromArgb(110, 110, 110));

        // Mismo agrupado y orden que WebExporter: carpeta mas reciente primero.
        var groups = WebExporter.GroupByFolder(items);

        using var document = new PdfDocument();
        PdfPage page = null!;
        XGraphics gfx = null!;
        double width = 0, bottom = 0, cell = 0, y = 0;

        // Pagina nueva con el titulo y el subtitulo arriba.
        void NewPage()
        {
            gfx?.Dispose();
            page = document.AddPage();
            page.Size = PageSize.A4;
            gfx = XGraphics.FromPdfPage(page);
            width = page.Width.Point - 2 * Margin;
            bottom = page.Height.Point - Margin;
            cell = (width - (Cols - 1) * Gap) / Cols;

            gfx.DrawString(Loc.T("Web_Title"), titleFont, XBrushes.Black,
                new XRect(Margin, Margin, width, 20), XStringFormats.TopLeft);
            gfx.DrawString(Loc.T("Pdf_Subtitle"), subFont, gray,
                new XRect(Margin, Margin + 22, width, 12), XStringFormats.TopLeft);
            gfx.DrawLine(XPens.LightGray, Margin, Margin + 38, Margin + width, Margin + 38);
            y = Margin + HeaderHeight;
        }

        NewPage();
        foreach (var list in groups)
        {
            // El encabezado del grupo no queda solo al pie: necesita al menos una fila debajo.
            double rowHeight = cell + NameHeight + Gap;
            if (y + GroupHeight + rowHeight > bottom) NewPage();

            gfx.DrawString(Fit(gfx, WebExporter.FolderNameOf(list[0]), groupFont, width), groupFont, XBrushes.Black,
                new XRect(Margin, y, width, 14), XStringFormats.TopLeft);
            gfx.DrawString(Fit(gfx, list[0].RelativeDir, dirFont, width), dirFont, gray,
                new XRect(Margin, y + 15, width, 10), XStringFormats.TopLeft);
            y += GroupHeight;

            for (int k = 0; k < list.Count; k++)
            {
                int col = k % Cols;
                // Fila nueva: si ya no entra en la pagina, sigue en otra.
                if (col == 0 && k > 0) y += rowHeight;
                if (col == 0 && y + cell + NameHeight > bottom) NewPage();

                StlItem it = list[k];
                var box = new XRect(Margin + col * (cell + Gap), y, cell, cell);
                if (it.Thumbnail is BitmapSource src)
                    DrawThumb(gfx, src, box);
                gfx.DrawString(Fit(gfx, it.FileName, nameFont, cell), nameFont, XBrushes.Black,
                    new XRect(box.X, box.Bottom + 2, cell, NameHeight - 2), XStringFormats.TopCenter);

                // Link a la miniatura: el archivo, o el .zip si el modelo esta dentro de uno.
                string target = it.IsInZip ? it.ArchivePath! : it.LinkPath;
                page.AddFileLink(new PdfRectangle(gfx.Transformer.WorldToDefaultPage(box)), target);
            }
            y += rowHeight;
        }
        gfx.Dispose();

        document.Save(file);
    }

    /// <summary>Dibuja la miniatura (PNG, con WebExporter.WritePng) centrada en la celda, sin deformarla.</summary>
    private static void DrawThumb(XGraphics gfx, BitmapSource src, XRect box)
    {
        using var stream = new MemoryStream();
        WebExporter.WritePng(src, stream);
        stream.Position = 0;
        using XImage img = XImage.FromStream(stream);

        double scale = Math.Min(box.Width / img.PixelWidth, box.Height / img.PixelHeight);
        double w = img.PixelWidth * scale, h = img.PixelHeight * scale;
        gfx.DrawImage(img, box.X + (box.Width - w) / 2, box.Y + (box.Height - h) / 2, w, h);
    }

    /// <summary>Recorta el texto con "…" para que no pise la celda vecina.</summary>
    private static string Fit(XGraphics gfx, string text, XFont font, double maxWidth)
    {
        if (gfx.MeasureString(text, font).Width <= maxWidth) return text;
        while (text.Length > 1 && gfx.MeasureString(text + "…", font).Width > maxWidth)
            text = text[..^1];
        return text + "…";
    }
}
