namespace TotalStl3mfViewer;

/// <summary>Carpeta hija del disco, renderizada como tarjeta en el panel central cuando el disco está seleccionado pero aún no entras dentro. Mismo look que la miniatura de un modelo: icono, nombre y resumen.</summary>
public class DiskNavCard
{
    /// <summary>Ruta en disco normal, o URI del proveedor para sources (Google://, etc).</summary>
    public string DirPath { get; }
    public string DisplayName { get; }
    public string RelativeDir { get; }   // secundario: ruta relativa al disco seleccionado
    public int Count { get; }            // modelos STL/3MF directos
    public int ZipCount { get; }         // ZIPs de impresión
    public DateTime Modified { get; }

    /// <summary>Icono del botón pequeño.</summary>
    public string Icon => "\uE8B7";
    /// <summary>Imagen de portada elegida por el usuario. Null si aún no se eligió.</summary>
    public string CustomIcon => UserData.GetFolderIcon(DirPath);
    /// <summary>
    /// True only when user data returns a non-null icon.
    /// </summary>
    public bool HasCustomIcon => CustomIcon != null;

    public string SummaryText
    {
        get
        {
            // Direct models take precedence: the ZIP count is shown only when there are no models.
            if (Count > 0) return Loc.Modelos(Count);
            if (ZipCount > 0) return Loc.F("Cnt_Zips", ZipCount);
            // With neither models nor ZIPs, the summary still reads as zero models.
            return Loc.Modelos(0);
        }
    }

    public DiskNavCard(string dirPath, string displayName, string relativeDir, int count, int zipCount, DateTime modified)
    {
        DirPath = dirPath;
        DisplayName = displayName;
        RelativeDir = relativeDir;
        Count = count;
        ZipCount = zipCount;
        Modified = modified;
    }
}
