using System.Collections.ObjectModel;
using System.IO;

namespace TotalStl3mfViewer;

/// <summary>Una carpeta con sus modelos (la que abre FolderWindow).</summary>
public class StlFolderGroup
{
    public string FolderPath { get; }
    public string FolderName { get; }
    public string RelativeDir { get; }
    public ObservableCollection<StlItem> Items { get; }

    // Se calculan de Items: siguen bien después de quitar un modelo
    public int Count => Items.Count;
    public string SizeText => StlItem.FormatSize(Items.Sum(i => i.SizeBytes));

    public StlFolderGroup(string folderPath, string relativeDir, List<StlItem> items)
    {
        FolderPath = folderPath;
        FolderName = Path.GetFileName(folderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        RelativeDir = relativeDir;
        Items = new ObservableCollection<StlItem>(items);
    }
}
