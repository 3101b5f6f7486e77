using System.IO;
using System.Text.Json;

namespace TotalStl3mfViewer;

/// <summary>Preferencias persistentes del visor (carpeta, tamaño de miniaturas, tema).</summary>
public partial class AppSettings
{
    public string LastFolder { get; set; }
    public double ThumbSize { get; set; } = 190;
    public string Theme { get; set; } = "Dark";     // "Dark" | "Light"
    public string Language { get; set; } = "es";    // "es" | "en"
    public string ShopUrl { get; set; } = "";
    public bool ImportKeystrokes { get; set; } = true;

    /// <summary>Carpetas recientes.</summary>
    public List<string> RecentFolders { get; set; } = new List<string>();

    private static string Dir =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TotalStl3mfViewer");

    private static string FilePath => Path.Combine(Dir, "settings.json");

    public static AppSettings Load()
    {
        try
        {
            // A missing, unreadable or malformed file, or a JSON null, all yield defaults; loading
            // never throws.
            if (File.Exists(FilePath))
                return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(FilePath)) ?? new AppSettings();
        }
        catch { }
        return new AppSettings();
    }

    public void Save()
    {
        try
        {
            // The folder is created on every save, so the first save works on a fresh profile.
            Directory.CreateDirectory(Dir);
            string json = JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(FilePath, json);
        }
        catch { }
    }
}
