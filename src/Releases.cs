using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace TotalStl3mfViewer;

/// <summary>Última versión publicada: número, página de descarga y novedades.</summary>
public sealed record ReleaseInfo(string Version, string Url, string Notes);

/// <summary>Resultado de buscar actualizaciones.</summary>
/// <param name="HasUpdate">True si <paramref name="Latest"/> es más nueva que <see cref="Launcher.Version"/>.</param>
/// <param name="Latest">La última versión publicada.</param>
public sealed record ReleaseCheckResult(bool HasUpdate, ReleaseInfo Latest);

/// <summary>
/// Busca la última versión en el JSON de <see cref="Launcher.UltimaVersion"/>
/// (<c>{"version": "1.2.0", "url": "…", "notes": "…"}</c>).
/// </summary>
public static class Releases
{
    private static readonly HttpClient Http = new();

    // "version", "url" y "notes" en minúscula; si falta alguno, JsonException.
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        RespectNullableAnnotations = true,
        RespectRequiredConstructorParameters = true,
    };

    /// <summary>Lee la última versión publicada. Los errores de red o de formato se propagan.</summary>
    public static async Task<ReleaseCheckResult> CheckAsync()
    {
        var text = await Http.GetStringAsync(Launcher.UltimaVersion);
        var latest = JsonSerializer.Deserialize<ReleaseInfo>(text, Json)
                     ?? throw new JsonException("Empty release document.");
        var hasUpdate = System.Version.Parse(latest.Version) > System.Version.Parse(Launcher.Version);
        return new ReleaseCheckResult(hasUpdate, latest);
    }
}
