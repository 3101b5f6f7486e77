using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;

namespace TotalStl3mfViewer;

/// <summary>
/// Modos de prueba headless (--selftest, --test3mf, --testzip): renderizan modelos sin abrir
/// ventanas, escriben un informe de texto y cierran la app con 0 (todo ok) o 1.
/// </summary>
public static class SelfTest
{
    /// <summary>Todos los .stl y .3mf de la carpeta y subcarpetas -> selftest.txt.</summary>
    public static async void RunAsync(string folder, string? outDir)
    {
        var sb = new StringBuilder();
        bool ok = false;
        try
        {
            var recursive = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true, AttributesToSkip = FileAttributes.System };
            var items = Directory.EnumerateFiles(folder, "*.stl", recursive)
                .Concat(Directory.EnumerateFiles(folder, "*.3mf", recursive))
                .Select(f => new StlItem(f, folder)).ToList();
            ok = await RenderAllAsync(items, outDir, sb);
        }
        catch (Exception ex) { sb.AppendLine(ex.ToString()); ok = false; }
        Finish(outDir, "selftest.txt", sb, ok);
    }

    /// <summary>Un 3MF: piezas, estadísticas (Pro) y miniatura -> test3mf.txt.</summary>
    public static async void Test3mfAsync(string path, string? outDir)
    {
        var sb = new StringBuilder();
        bool ok = false;
        try
        {
            var model = Model3mfReader.Read(path);
            sb.AppendLine($"parts={model.Children.Count}");
            // Same gate as the zoom window's info panel.
            if (LicenseManager.IsPro)
            {
                var s = ModelStats.From(model);
                sb.AppendLine($"triangles={s.Triangles}");
                sb.AppendLine($"dim={s.DimText}");
                sb.AppendLine($"volume={s.VolumeText}");
                sb.AppendLine($"area={s.AreaText}");
            }
            else sb.AppendLine(Loc.F("Pro_Detalle", Loc.T("Feat_Datos")));
            var item = new StlItem(path, Path.GetDirectoryName(Path.GetFullPath(path)));
            ok = await RenderAllAsync(new List<StlItem> { item }, outDir, sb);
        }
        catch (Exception ex) { sb.AppendLine(ex.ToString()); ok = false; }
        Finish(outDir, "test3mf.txt", sb, ok);
    }

    /// <summary>Cada .stl/.3mf de un ZIP, a cualquier profundidad -> testzip.txt (Pro).</summary>
    public static async void TestZipAsync(string zipPath, string? outDir)
    {
        var sb = new StringBuilder();
        bool ok = false;
        try
        {
            // Same gate as opening a ZIP in the main window.
            if (!LicenseManager.IsPro)
                sb.AppendLine(Loc.F("Pro_Detalle", Loc.T("Feat_Zip")));
            else
            {
                var items = new List<StlItem>();
                using (var zip = ZipFile.OpenRead(zipPath))
                {
                    foreach (var entry in zip.Entries)
                    {
                        if (entry.Length == 0) continue;
                        var ext = Path.GetExtension(entry.FullName);
                        if (ext.Equals(".stl", StringComparison.OrdinalIgnoreCase) ||
                            ext.Equals(".3mf", StringComparison.OrdinalIgnoreCase))
                            items.Add(new StlItem(zipPath, entry, Path.GetDirectoryName(Path.GetFullPath(zipPath))));
                    }
                }
                ok = await RenderAllAsync(items, outDir, sb);
            }
        }
        catch (Exception ex) { sb.AppendLine(ex.ToString()); ok = false; }
        Finish(outDir, "testzip.txt", sb, ok);
    }

    /// <summary>
    /// Renders each item at 320 px, writes "name: ok|failed" per model plus the totals and, with
    /// outDir, saves each thumbnail as PNG, numbered by position (0007_name.png) so equal names
    /// don't overwrite each other. True when every model rendered.
    /// </summary>
    private static async Task<bool> RenderAllAsync(List<StlItem> items, string? outDir, StringBuilder sb)
    {
        var dispatcher = Application.Current.Dispatcher;
        if (outDir != null) Directory.CreateDirectory(outDir);
        int failed = 0, n = 0;
        foreach (var item in items)
        {
            var img = await StlThumbnailRenderer.GetThumbnailAsync(item, 320, dispatcher, CancellationToken.None) as BitmapSource;
            if (img == null) failed++;
            else if (outDir != null)
                WebExporter.SavePng(img, Path.Combine(outDir, $"{n:D4}_{Path.GetFileNameWithoutExtension(item.FileName)}.png"));
            n++;
            sb.AppendLine($"{item.FileName}: {(img == null ? "failed" : "ok")}");
        }
        sb.AppendLine($"total={items.Count} ok={items.Count - failed} failed={failed}");
        return failed == 0;
    }

    /// <summary>Writes the report to outDir (or the temp folder) and shuts down with 0 or 1.</summary>
    private static void Finish(string? outDir, string fileName, StringBuilder sb, bool ok)
    {
        try
        {
            string dir = outDir ?? Path.GetTempPath();
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, fileName), sb.ToString());
        }
        // The app has no window to close, so it must shut down even if the report cannot be written.
        finally { Application.Current.Shutdown(ok ? 0 : 1); }
    }
}
