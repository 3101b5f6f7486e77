/*
 * Keeps favorites and per-folder emoji icons in memory and rewrites userdata.json under the local
 * app-data folder as indented JSON after changes. One lock guards both the Data object and the
 * case-insensitive favorites set. Each public method calls EnsureLoaded, so the first access reads
 * the file. Save copies the set back into Data.Favorites before serializing. A failed read or
 * deserialize falls back to empty data, and a failed write is swallowed, leaving only the
 * in-memory values updated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace TotalStl3mfViewer
{
    /// <summary>
    /// Datos del usuario que sobreviven a la sesión: favoritos e iconos por carpeta.
    /// Se guardan en %LocalAppData%\TotalStl3mfViewer\userdata.json.
    /// </summary>
    public static class UserData
    {
        private static readonly object _lock = new();
        private static Data _d = new();
        /// <summary>
        /// Comparisons ignore case, so "A.stl" and "a.stl" count as one favorite and duplicates
        /// from the file collapse when the set is rebuilt.
        /// </summary>
        private static HashSet<string> _fav = new(StringComparer.OrdinalIgnoreCase);
        private static bool _loaded;

        private static string Dir => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "TotalStl3mfViewer");
        private static string FilePath => Path.Combine(Dir, "userdata.json");

        public static void Load()
        {
            lock (_lock)
            {
                try
                {
                    // A missing file keeps the current _d, and a file holding JSON null yields a
                    // fresh Data.
                    if (File.Exists(FilePath))
                        _d = JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath)) ?? new Data();
                }
                catch { _d = new Data(); }
                _fav = new HashSet<string>(_d.Favorites, StringComparer.OrdinalIgnoreCase);
                _loaded = true;
            }
        }

        /// <summary>
        /// The flag is checked without the lock because Load takes the lock itself.
        /// </summary>
        private static void EnsureLoaded() { if (!_loaded) Load(); }

        /// <summary>
        /// Every caller already holds _lock, so the set and _d cannot change while they are
        /// serialized.
        /// </summary>
        private static void Save()
        {
            try
            {
                Directory.CreateDirectory(Dir);
                _d.Favorites = _fav.ToList();
                File.WriteAllText(FilePath, JsonSerializer.Serialize(_d,
                    new JsonSerializerOptions { WriteIndented = true }));
            }
            catch { /* datos secundarios: si falla no relanzamos */ }
        }

        // ---------- Favoritos (clave estable: ruta del archivo o "ruta.zip!entrada") ----------

        public static bool IsFavorite(string key)
        {
            EnsureLoaded();
            lock (_lock) return _fav.Contains(key);
        }

        public static void SetFavorite(string key, bool on)
        {
            EnsureLoaded();
            // Add and Remove return false when nothing changes, so the file is written only when
            // membership actually changes.
            lock (_lock) { if (on ? _fav.Add(key) : _fav.Remove(key)) Save(); }
        }

        public static bool ToggleFavorite(string key)
        {
            EnsureLoaded();
            lock (_lock)
            {
                bool now = !_fav.Contains(key);
                if (now) _fav.Add(key); else _fav.Remove(key);
                // Unlike SetFavorite, this writes the file on every call.
                Save();
                return now;
            }
        }

        public static List<string> AllFavorites()
        {
            EnsureLoaded();
            lock (_lock) return _fav.ToList();
        }

        // ---------- Iconos por carpeta (emoji) ----------

        private static string IconKey(string dirPath)
        {
            // For example, "C:\Models\" and "c:\models" map to the same key; if GetFullPath
            // throws, the raw path is only lower-cased.
            try { return Path.GetFullPath(dirPath).TrimEnd('\\', '/').ToLowerInvariant(); }
            catch { return dirPath.ToLowerInvariant(); }
        }

        public static string GetFolderIcon(string dirPath)
        {
            EnsureLoaded();
            // A stored icon that is blank or only whitespace is reported as null, the same as no
            // icon.
            lock (_lock)
                return _d.FolderIcons.TryGetValue(IconKey(dirPath), out var e) && !string.IsNullOrWhiteSpace(e) ? e : null;
        }

        public static void SetFolderIcon(string dirPath, string emoji)
        {
            EnsureLoaded();
            lock (_lock)
            {
                string key = IconKey(dirPath);
                // A blank emoji deletes the entry; anything else is trimmed before storing, and
                // the file is saved in both cases.
                if (string.IsNullOrWhiteSpace(emoji)) _d.FolderIcons.Remove(key);
                else _d.FolderIcons[key] = emoji.Trim();
                Save();
            }
        }

        private class Data
        {
            public List<string> Favorites { get; set; } = new();
            public Dictionary<string, string> FolderIcons { get; set; } = new();
        }
    }
}
