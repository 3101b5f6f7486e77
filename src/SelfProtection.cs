using System.IO;

namespace TotalStl3mfViewer;

/// <summary>
/// Oculta o muestra la carpeta de datos de la app (%LocalAppData%\TotalStl3mfViewer:
/// ajustes, favoritos, licencia y caché de miniaturas) con los atributos Oculto y Sistema.
/// </summary>
public static class SelfProtection
{
    private static string Dir => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "TotalStl3mfViewer");

    private const FileAttributes HiddenSystem = FileAttributes.Hidden | FileAttributes.System;

    /// <summary>True si la carpeta de datos está oculta ahora.</summary>
    public static bool AreHidden()
    {
        var dir = new DirectoryInfo(Dir);
        return dir.Exists && (dir.Attributes & FileAttributes.Hidden) != 0;
    }

    /// <summary>Oculta la carpeta de datos. Si no puede, no avisa: AreHidden() lo dice.</summary>
    public static void ProtectOwnFiles()
    {
        try
        {
            var dir = Directory.CreateDirectory(Dir);
            dir.Attributes |= HiddenSystem;
        }
        catch { }
    }

    /// <summary>Vuelve a mostrar la carpeta de datos; false si no pudo.</summary>
    public static bool RevealOwnFiles()
    {
        try
        {
            var dir = new DirectoryInfo(Dir);
            if (dir.Exists) dir.Attributes &= ~HiddenSystem;
            return true;
        }
        catch
        {
            return false;
        }
    }
}
