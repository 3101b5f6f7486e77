using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using Brush = System.Windows.Media.Brush;
using WpfPath = System.Windows.Shapes.Path;
using Panel = System.Windows.Controls.Panel;

namespace TotalStl3mfViewer;

// ===================================================================
// AYUDA: guía de uso paso a paso + ajustes (idioma / visibilidad de los archivos de la app)
// ===================================================================
public partial class AyudaWindow : Window
{
    private readonly AppSettings _settings;
    private readonly Action _onSettingsChanged;
    private bool _loading = true;

    public AyudaWindow(AppSettings settings, Action onSettingsChanged)
    {
        InitializeComponent();
        // Nunca más alta que la pantalla: la guía se desplaza con el ScrollViewer.
        MaxHeight = SystemParameters.WorkArea.Height;
        _settings = settings;
        _onSettingsChanged = onSettingsChanged;
        FooterVersion.Text = Launcher.Version;
        ChkHideCacheFiles.IsChecked = SelfProtection.AreHidden();
        ChkUpdates.IsChecked = _settings.CheckUpdatesOnStart;
        ChkImportTeclas.IsChecked = settings.ImportKeystrokes;
        CmbLanguage.ItemsSource = Loc.Idiomas.Select(i => i.Display).ToList();
        var (_, _, display) = Loc.Idiomas.FirstOrDefault(i => i.Code == _settings.Language, Loc.Idiomas[0]);
        CmbLanguage.SelectedItem = display;
        _loading = false;
    }

    private void Link_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        if (string.IsNullOrEmpty(e.Uri.AbsoluteUri)) return;
        Launcher.OpenUrl(e.Uri.AbsoluteUri);
        e.Handled = true;
    }

    private void ChkHideCacheFiles_Click(object sender, RoutedEventArgs e)
    {
        var hide = ChkHideCacheFiles.IsChecked == true;
        bool ok;
        if (hide)
        {
            SelfProtection.ProtectOwnFiles();
            ok = SelfProtection.AreHidden();
        }
        else
        {
            // Ocultar quitó el Ocultar/Protegido: claro que van a aparecer en el
            // Explorador. Más claro: mostrarlos también del todo.
            ok = SelfProtection.RevealOwnFiles();
        }
        if (!ok)
        {
            MessageBox.Show(this, Loc.T("Ajustes_OcultarError"), "Total STL + 3MF Viewer", MessageBoxButton.OK, MessageBoxImage.Warning);
            ChkHideCacheFiles.IsChecked = SelfProtection.AreHidden();
        }
    }

    private void ChkUpdates_Click(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        _settings.CheckUpdatesOnStart = ChkUpdates.IsChecked == true;
        _onSettingsChanged();
    }

    private async void BtnCheckUpdate_Click(object sender, RoutedEventArgs e)
    {
        BtnCheckUpdate.IsEnabled = false;
        StatusCheckUpdate.Text = Loc.T("Update_Verificando");
        try
        {
            var res = await Releases.CheckAsync();
            if (!res.HasUpdate)
            {
                StatusCheckUpdate.Text = Loc.T("Update_AlDia");
                return;
            }
            StatusCheckUpdate.Text = "";
            var dlg = new UpdateWindow(res.Latest!) { Owner = this };
            dlg.ShowDialog();
        }
        catch
        {
            StatusCheckUpdate.Text = Loc.T("Update_Error");
        }
        finally
        {
            BtnCheckUpdate.IsEnabled = true;
        }
    }

    private void CmbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_loading) return;
        var display = CmbLanguage.SelectedItem as string;
        var code = display == null ? "es"
            : (Loc.Idiomas.FirstOrDefault(i => i.Display == display).Code ?? "es");
        if (code == _settings.Language) return;

        _settings.Language = code;
        _onSettingsChanged();

        var r = MessageBox.Show(this, Loc.T("Lang_Reiniciar"), "Total STL + 3MF Viewer",
            MessageBoxButton.YesNo, MessageBoxImage.Question);
        if (r == MessageBoxResult.Yes)
        {
            // La ventana principal abre primero con _reiniciando: no cierra los
            // protegidos; esta (que se cierra a sí misma) sí. Así no queda pausa.
            AppReset.MarkPendingRestart();
            try
            {
                var exe = Process.GetCurrentProcess().MainModule?.FileName;
                if (exe != null) Process.Start(new ProcessStartInfo(exe) { UseShellExecute = true });
            }
            catch { }
            Close();
            Application.Current.Shutdown();
        }
    }

    private void Cerrar_Click(object sender, RoutedEventArgs e) => Close();
}
