using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Media;

namespace TotalStl3mfViewer;

/// <summary>Un modelo STL/3MF, suelto en disco o dentro de un .zip.</summary>
public class StlItem : INotifyPropertyChanged
{
    private ImageSource? _thumbnail;
    private bool _failed;

    /// <summary>Ruta del archivo; para una entrada de ZIP, "ruta.zip!entrada".</summary>
    public string FullPath { get; }
    public bool IsInZip { get; }
    /// <summary>El .zip que contiene el modelo (solo IsInZip).</summary>
    public string? ArchivePath { get; }
    /// <summary>Nombre completo de la entrada dentro del .zip (solo IsInZip).</summary>
    public string? EntryName { get; }
    public string FileName { get; }
    public string Extension { get; }
    public DateTime Modified { get; }   // UTC
    public long SizeBytes { get; }
    /// <summary>Carpeta del modelo relativa a la raíz (en un ZIP: el .zip + su carpeta interna).</summary>
    public string RelativeDir { get; }
    /// <summary>Carpeta a la que pertenece: la de disco, o el .zip + su carpeta interna.</summary>
    public string GroupKey { get; }
    /// <summary>Ruta que se muestra, copia y selecciona en el Explorador (que abre el .zip como carpeta).</summary>
    public string LinkPath { get; }

    public string TypeLabel => Extension.TrimStart('.').ToUpperInvariant();
    public string SizeText => FormatSize(SizeBytes);
    public bool SourceExists => File.Exists(IsInZip ? ArchivePath : FullPath);

    public ImageSource? Thumbnail
    {
        get => _thumbnail;
        set { _thumbnail = value; OnPropertyChanged(nameof(Thumbnail)); }
    }

    public bool Failed
    {
        get => _failed;
        set { _failed = value; OnPropertyChanged(nameof(Failed)); }
    }

    public bool IsFavorite => UserData.IsFavorite(FullPath);
    public string FavGlyph => IsFavorite ? "★" : "☆";

    /// <summary>Archivo suelto en disco.</summary>
    public StlItem(string path, string rootFolder)
    {
        var fi = new FileInfo(path);
        FullPath = path;
        FileName = fi.Name;
        Extension = Path.GetExtension(path);
        Modified = fi.LastWriteTimeUtc;
        SizeBytes = fi.Exists ? fi.Length : 0;
        GroupKey = Path.GetDirectoryName(path) ?? string.Empty;
        var rel = Path.GetRelativePath(rootFolder, GroupKey);
        RelativeDir = rel == "." ? Loc.T("Root_Raiz") : rel;
        LinkPath = path;
    }

    /// <summary>Entrada de un .zip (se lee todo aquí: el ZIP se cierra enseguida).</summary>
    public StlItem(string zipPath, ZipArchiveEntry entry, string rootFolder)
    {
        IsInZip = true;
        ArchivePath = zipPath;
        EntryName = entry.FullName;
        FullPath = zipPath + "!" + entry.FullName;
        FileName = Path.GetFileName(entry.FullName);
        Extension = Path.GetExtension(entry.FullName);
        Modified = entry.LastWriteTime.UtcDateTime;
        SizeBytes = entry.Length;

        int slash = entry.FullName.LastIndexOf('/');
        var innerDir = slash < 0 ? string.Empty : entry.FullName.Substring(0, slash);
        var zipRel = Path.GetRelativePath(rootFolder, zipPath);
        RelativeDir = innerDir.Length == 0
            ? zipRel
            : Path.Combine(zipRel, innerDir.Replace('/', Path.DirectorySeparatorChar));
        GroupKey = innerDir.Length == 0 ? zipPath : zipPath + "!" + innerDir;
        LinkPath = Path.Combine(zipPath, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
    }

    /// <summary>Stream de lectura del modelo (la entrada del ZIP se copia a memoria), o null si ya no está.</summary>
    public Stream? OpenModelStream()
    {
        if (!IsInZip) return File.Exists(FullPath) ? File.OpenRead(FullPath) : null;
        if (!File.Exists(ArchivePath)) return null;

        using var zip = ZipFile.OpenRead(ArchivePath!);
        var entry = zip.GetEntry(EntryName!);
        if (entry == null) return null;
        var ms = new MemoryStream();
        using (var s = entry.Open()) s.CopyTo(ms);
        ms.Position = 0;
        return ms;
    }

    public void ToggleFavorite()
    {
        UserData.ToggleFavorite(FullPath);
        OnPropertyChanged(nameof(IsFavorite));
        OnPropertyChanged(nameof(FavGlyph));
    }

    /// <summary>Tamaño legible ("2.4 MB"); también lo usa StlFolderGroup.</summary>
    internal static string FormatSize(long bytes)
    {
        if (bytes < 1024) return bytes + " B";
        double kb = bytes / 1024.0;
        if (kb < 1024) return kb.ToString("0.#") + " KB";
        double mb = kb / 1024.0;
        if (mb < 1024) return mb.ToString("0.#") + " MB";
        return (mb / 1024.0).ToString("0.##") + " GB";
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged(string name)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
}
