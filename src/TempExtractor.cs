using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace TotalStl3mfViewer
{
    /// <summary>
    /// Extrae entradas de archivos comprimidos a una carpeta temporal de la app para que
    /// las acciones externas trabajen con un archivo físico.
    /// Se reutiliza mientras el archivo de dentro no cambie.
    /// </summary>
    public static class TempExtractor
    {
        private static string BaseDir => Path.Combine(Path.GetTempPath(), "TotalStl3mfViewer", "open");

        /// <summary>Devuelve la ruta física del modelo. Si está dentro de un zip lo extrae
        /// a temp (cacheado). Devuelve null si no se puede materializar.</summary>
        public static string EnsurePhysicalPath(StlItem item)
        {
            // Files outside an archive are used in place; a missing file yields null instead of a
            // path that would fail later.
            if (!item.IsInZip)
                return File.Exists(item.FullPath) ? item.FullPath : null;

            try
            {
                // Archive path, entry name, ticks and size form the key, so a changed entry
                // extracts into a new folder and does not collide with the old one. Only 16 hex
                // characters are kept to shorten the path.
                string key = $"{item.ArchivePath}|{item.EntryName}|{item.Modified.Ticks}|{item.SizeBytes}";
                string hash = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(
                    System.Text.Encoding.UTF8.GetBytes(key))).Substring(0, 16);

                string destDir = Path.Combine(BaseDir, hash);
                string destFile = Path.Combine(destDir, item.FileName);

                // Si ya está extraído con el mismo tamaño, reutilizar.
                var fi = new FileInfo(destFile);
                // Reuse is checked by length only.
                if (fi.Exists && fi.Length == item.SizeBytes) return destFile;

                Directory.CreateDirectory(destDir);
                using (var zip = ZipFile.OpenRead(item.ArchivePath))
                {
                    // Exact lookup first, then a case-insensitive match in case the stored entry
                    // name differs only in case.
                    var entry = zip.GetEntry(item.EntryName)
                               ?? zip.Entries.FirstOrDefault(e => e.FullName.Equals(item.EntryName, StringComparison.OrdinalIgnoreCase));
                    if (entry == null) return null;
                    entry.ExtractToFile(destFile, overwrite: true);
                    return destFile;
                }
            }
            catch { return null; }
        }

        /// <summary>Borra todo el árbol temporal.</summary>
        public static void CleanupOld()
        {
            // Removes every extracted file at once; files still open elsewhere make the delete
            // throw, and that is ignored.
            try { if (Directory.Exists(BaseDir)) Directory.Delete(BaseDir, recursive: true); }
            catch { }
        }
    }
}
