using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using Microsoft.Win32;

namespace TotalStl3mfViewer;

/// <summary>Invierte un booleano a visibilidad: true -> Collapsed, false -> Visible.</summary>
public class InverseBoolToVisConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is bool b && b ? Visibility.Collapsed : Visibility.Visible;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => value is Visibility v && v != Visibility.Visible;
}

/// <summary>Conversor de modelos a STL (nativo): elegir entrada -> convertir a STL.</summary>
public static class ConverterUi
{
    private const string Marca = "Total STL + 3MF Viewer";

    /// <summary>
    /// async void because it is a fire-and-forget UI entry point; exceptions from conversion are
    /// caught inside ConvertFileToStl.
    /// </summary>
    public static async void PickAndConvert(Window owner, Action<string> setStatus = null)
    {
        var dlg = new OpenFileDialog
        {
            Title = Loc.T("Conv_ElegirEntrada"),
            Filter = Loc.T("Conv_FiltroEntrada")
        };
        if (dlg.ShowDialog() != true) return;
        await ConvertFileToStl(owner, dlg.FileName, setStatus);
    }

    /// <summary>Convierte el modelo indicado a STL preguntando dónde guardar. Reutilizable desde el menú contextual.</summary>
    public static async Task ConvertFileToStl(Window owner, string inputPath, Action<string> setStatus = null)
    {
        if (!ModelConverter.CanConvertToStl(inputPath))
        {
            MessageBox.Show(owner, Loc.T("Conv_NoSoportado"), Marca, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }

        string inputDir = Path.GetDirectoryName(inputPath) ?? "";
        string baseName = Path.GetFileNameWithoutExtension(inputPath);
        // An STL input gets a "_copia" suggested name so the default choice does not overwrite the
        // source, e.g. "pieza.stl" becomes "pieza_copia.stl".
        bool inputIsStl = Path.GetExtension(inputPath)
            .Equals(".stl", StringComparison.OrdinalIgnoreCase);
        var save = new SaveFileDialog
        {
            Title = Loc.T("Conv_GuardarComo"),
            Filter = "STL (*.stl)|*.stl",
            FileName = (inputIsStl ? baseName + "_copia" : baseName) + ".stl",
            InitialDirectory = Directory.Exists(inputDir) ? inputDir : null
        };
        if (save.ShowDialog() != true) return;

        string output = save.FileName;
        setStatus?.Invoke(Loc.F("Conv_Convirtiendo", Path.GetFileName(inputPath)));

        try
        {
            // Conversion runs off the UI thread; the returned triangle count is shown in the
            // result message.
            int tris = await Task.Run(() => ModelConverter.ConvertToStl(inputPath, output));
            setStatus?.Invoke(Loc.F("Conv_Hecho", Path.GetFileName(output)));
            if (MessageBox.Show(owner, Loc.F("Conv_OkAbrir", output, tris),
                Marca, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
            {
                // The output path is quoted so paths with spaces still select the file; failure to
                // open Explorer is ignored.
                try { Process.Start(new ProcessStartInfo("explorer.exe", "/select,\"" + output + "\"") { UseShellExecute = true }); }
                catch { }
            }
        }
        catch (Exception ex)
        {
            setStatus?.Invoke(Loc.T("Conv_Error"));
            MessageBox.Show(owner, Loc.F("Conv_ErrorMsg", ex.Message), Marca, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
