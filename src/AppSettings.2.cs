using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TotalStl3mfViewer;

/// <summary>Configuración guardada en %AppData%\TotalStl3mfViewer\settings.json.</summary>
public class AppSettings
{
    public string? LastFolder { get; set; }
    public bool ShowGroupedByFolder { get; set; } = true;
    public double ThumbSize { get; set; } = 190;
    public string Theme { get; set; } = "Dark";   // "Dark" | "Light"
    public string Language { get; set; } = "es";  // "es" | "en" | "pt"
    public bool ImportKeystrokes { get; set; } = false; // atajos de teclado ON/OFF
    public List<string> RecentFolders { get; set; } = new();

    /// <summary>URL de compra configurable (botón potencial cliente).</summary>
    public string? ShopUrl { get; set; }

    /// <summary>Novedades: última versión que el usuario vio / ignoró (para el banner).</summary>
    public string? NewsIgnoredVersion { get; set; }

    /// <summary>Revisar actualizaciones al abrir la app (desactivable en Ayuda).</summary>
    public bool CheckUpdatesOnStart { get; set; } = true;

    [JsonIgnore]
    public bool ImportKeystrokesEnabled
    {
        get => ImportKeystrokes;
        set => ImportKeystrokes = value;
    }

    private static readonly string SettingsDir = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "TotalStl3mfViewer");
    private static readonly string SettingsPath = Path.Combine(SettingsDir, "settings.json");

    public static AppSettings Load()
    {
        try
        {
            if (File.Exists(SettingsPath))
            {
                var json = File.ReadAllText(SettingsPath);
                return JsonSerializer.Deserialize<AppSettings>(json) ?? new AppSettings();
            }
        }
        catch { }
        return new AppSettings();
    }

    public void Save()
    {
        try
        {
            Directory.CreateDirectory(SettingsDir);
            File.WriteAllText(SettingsPath, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
        }
        catch { }
    }
}
