using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;

namespace TotalStl3mfViewer;

/// <summary>Acciones sobre un modelo: abrirlo con la app asociada o importarlo al slicer abierto.</summary>
public static class StlActions
{
    private const string Marca = "Total STL + 3MF Viewer";

    /// <summary>«Importar» envía Ctrl+I al slicer abierto (ajuste de Ayuda; activado por defecto).</summary>
    public static bool ImportKeystrokes { get; set; } = true;

    // Procesos de slicers que importan con Ctrl+I: (nombre del proceso, nombre visible)
    private static readonly (string Process, string Name)[] Slicers =
    {
        ("bambu-studio", "Bambu Studio"),
        ("orca-slicer", "OrcaSlicer"),
        ("prusa-slicer", "PrusaSlicer"),
        ("superslicer", "SuperSlicer"),
        ("CrealityPrint", "Creality Print"),
    };

    private const int SW_RESTORE = 9;
    private const byte VK_CONTROL = 0x11;
    private const byte VK_RETURN = 0x0D;
    private const byte VK_I = 0x49;
    private const byte VK_V = 0x56;
    private const uint KEYEVENTF_KEYUP = 0x0002;

    [DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

    [DllImport("user32.dll")]
    private static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32.dll")]
    private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

    /// <summary>Abre el modelo con la app asociada a su tipo (extrayéndolo si está en un ZIP).</summary>
    public static void OpenInDefaultApp(StlItem item, Window owner, Action<string>? setStatus = null)
    {
        var path = PrepareFile(item, owner, "Act_NoPreparar");
        if (path != null) StartShell(path, owner, setStatus, OpenStatus(item));
    }

    /// <summary>
    /// Agrega el modelo a la sesión del slicer abierto (Ctrl+I + ruta + Enter). Sin teclas
    /// activadas, o sin slicer abierto, lo abre con la app asociada.
    /// </summary>
    public static void ImportIntoSlicer(StlItem item, Window owner, Action<string>? setStatus = null)
    {
        var path = PrepareFile(item, owner, "Act_NoPrepararImp");
        if (path == null) return;
        if (!ImportKeystrokes)
        {
            StartShell(path, owner, setStatus, OpenStatus(item));
            return;
        }

        var (hwnd, name) = FindSlicer();
        if (hwnd == IntPtr.Zero)
        {
            StartShell(path, owner, setStatus, Loc.F("Act_SinSlicer", item.FileName));
            return;
        }

        try
        {
            if (IsIconic(hwnd)) ShowWindow(hwnd, SW_RESTORE);
            // Sin el slicer al frente las teclas irían a otra ventana
            if (!SetForegroundWindow(hwnd))
            {
                MessageBox.Show(owner, Loc.F("Act_NoImportar", name), Marca);
                return;
            }
            Thread.Sleep(300);
            PressCtrl(VK_I);            // Importar
            Thread.Sleep(1000);         // espera el diálogo de abrir
            Clipboard.SetText(path);
            PressCtrl(VK_V);            // ruta en el nombre de archivo
            Thread.Sleep(200);
            PressKey(VK_RETURN);
            setStatus?.Invoke(Loc.F("Act_Importando", item.FileName, name));
        }
        catch (Exception ex)
        {
            MessageBox.Show(owner, Loc.F("Act_NoImportar", ex.Message), Marca);
        }
    }

    /// <summary>Comprobaciones comunes: devuelve la ruta física del modelo, o null (ya avisado).</summary>
    private static string? PrepareFile(StlItem item, Window owner, string noPrepararKey)
    {
        if (!item.SourceExists)
        {
            MessageBox.Show(owner, Loc.F("Act_NoExiste", item.LinkPath), Marca);
            return null;
        }
        if (!item.Extension.Equals(".stl", StringComparison.OrdinalIgnoreCase) &&
            !item.Extension.Equals(".3mf", StringComparison.OrdinalIgnoreCase))
        {
            MessageBox.Show(owner, Loc.T("Act_SoloFormatos"), Marca);
            return null;
        }
        var path = TempExtractor.EnsurePhysicalPath(item);
        if (string.IsNullOrEmpty(path))
        {
            MessageBox.Show(owner, Loc.T(noPrepararKey), Marca);
            return null;
        }
        return path;
    }

    private static string OpenStatus(StlItem item)
        => item.IsInZip ? Loc.F("Act_Extraido", item.FileName) : Loc.F("Act_Abriendo", item.FileName);

    /// <summary>Abre el archivo con la app asociada a su tipo.</summary>
    private static void StartShell(string path, Window owner, Action<string>? setStatus, string status)
    {
        try
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            setStatus?.Invoke(status);
        }
        catch (Exception ex)
        {
            MessageBox.Show(owner, Loc.F("Act_NoAbrir", ex.Message), Marca);
        }
    }

    /// <summary>Primer slicer en ejecución con ventana principal (IntPtr.Zero si no hay).</summary>
    private static (IntPtr Hwnd, string Name) FindSlicer()
    {
        foreach (var (proc, name) in Slicers)
        {
            foreach (var p in Process.GetProcessesByName(proc))
            {
                using (p)
                {
                    if (p.MainWindowHandle != IntPtr.Zero) return (p.MainWindowHandle, name);
                }
            }
        }
        return (IntPtr.Zero, string.Empty);
    }

    private static void PressCtrl(byte vk)
    {
        keybd_event(VK_CONTROL, 0, 0, UIntPtr.Zero);
        PressKey(vk);
        keybd_event(VK_CONTROL, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
    }

    private static void PressKey(byte vk)
    {
        keybd_event(vk, 0, 0, UIntPtr.Zero);
        keybd_event(vk, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
    }
}
