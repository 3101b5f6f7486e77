using System.Text.Json.Serialization;

namespace TotalStl3mfViewer;

public partial class AppSettings
{
    public bool ShowGroupedByFolder { get; set; } = true;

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
}
