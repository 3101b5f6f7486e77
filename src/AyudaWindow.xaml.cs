using System.Windows;

namespace TotalStl3mfViewer;

public partial class AyudaWindow : Window
{
    private readonly AppSettings _settings;
    private readonly Action _onSave;
    private bool _loading;

    public AyudaWindow() { InitializeComponent(); }

    public AyudaWindow(AppSettings settings, Action onSave)
    {
        InitializeComponent();
        _settings = settings;
        _onSave = onSave;
        // The flag stops the handler from saving while the initial checkbox value is set.
        _loading = true;
        ChkImportTeclas.IsChecked = settings.ImportKeystrokes;
        _loading = false;
    }

    private void ImportTeclas_Changed(object sender, RoutedEventArgs e)
    {
        // The parameterless constructor leaves settings null, so changes there are ignored.
        if (_loading || _settings == null) return;
        bool v = ChkImportTeclas.IsChecked == true;
        _settings.ImportKeystrokes = v;
        // The live setting is updated too, so the change applies without a restart.
        StlActions.ImportKeystrokes = v;
        _onSave?.Invoke();
    }

    private void Cerrar_Click(object sender, RoutedEventArgs e) => Close();
}
