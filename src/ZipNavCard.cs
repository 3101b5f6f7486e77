using System.Windows;

namespace TotalStl3mfViewer;

/// <summary>
/// Tarjeta virtual de la cuadrícula cuando se entra a un .zip como carpeta.
/// Representa un acceso al propio .zip o a una carpeta interna (de cualquier
/// profundidad). Se muestran primero las carpetas, igual que en disco.
/// </summary>
public class ZipNavCard
{
    /// <summary>Ruta al .zip del que forma parte esta tarjeta.</summary>
    public string ZipPath { get; }
    /// <summary>Carpeta interna dentro del .zip (vacío = raíz del zip).</summary>
    public string InternalDir { get; }
    /// <summary>True solo para la tarjeta "atrás" del propio .zip.</summary>
    public bool IsZipRoot { get; }
    /// <summary>
    /// Display values are fixed at construction; only CustomIcon is looked up again on every read.
    /// </summary>
    public string DisplayName { get; }
    public string RelativeDir { get; }
    public int Count { get; }
    public DateTime Modified { get; }
    /// <summary>
    /// Glyph code points from an icon font: one for the ZIP's own card and one for an inner folder.
    /// </summary>
    public string Icon => IsZipRoot ? "\uF012" : "\uE8B7"; // comprimido / carpeta
    /// <summary>Clave única del icono personalizado (el .zip, o zip + carpeta interna).</summary>
    public string IconKey => InternalDir.Length == 0
        ? ZipPath
        : ZipPath + "!" + InternalDir;
    /// <summary>Imagen personalizada asignada a esta carpeta, o null si usa el icono por defecto.</summary>
    public string? CustomIcon => UserData.GetFolderIcon(IconKey);
    public bool HasCustomIcon => CustomIcon != null;
    /// <summary>"N modelo(s)" de la carpeta actual.</summary>
    public string SummaryText => Loc.Modelos(Count);
    /// <summary>"ZIP" para la tarjeta "atrás" del propio .zip; vacío en las carpetas internas.</summary>
    public string TypeLabel => IsZipRoot ? "ZIP" : "";
    /// <summary>Visible solo en la tarjeta "atrás" del propio .zip.</summary>
    public bool ShowTypeBadge => TypeLabel.Length > 0;

    public ZipNavCard(string zipPath, string internalDir, bool isRoot, string displayName,
                      string relativeDir, int count, DateTime modified)
    {
        ZipPath = zipPath;
        InternalDir = internalDir;
        IsZipRoot = isRoot;
        DisplayName = displayName;
        RelativeDir = relativeDir;
        Count = count;
        Modified = modified;
    }
}
