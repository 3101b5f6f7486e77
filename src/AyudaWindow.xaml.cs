using System.Windows;

namespace TotalStl3mfViewer;

public partial class AyudaWindow : Window
{
    public AyudaWindow() { InitializeComponent(); }

    private void ImportTeclas_Changed(object sender, RoutedEventArgs e)
    {
        // The parameterless constructor leaves settings null, so changes there are ignored.
        if (_loading || _settings == null) return;
        bool v = ChkImportTeclas.IsChecked == true;
        _settings.ImportKeystrokes = v;
        // The live setting is updated too, so the change applies without a restart.
        StlActions.ImportKeystrokes = v;
        _onSettingsChanged?.Invoke();
    }
}
