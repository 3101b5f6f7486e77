using System.Windows;

namespace TotalStl3mfViewer;

/// <summary>Avisa que hay una versión nueva, con sus novedades y el enlace de descarga.</summary>
public partial class UpdateWindow : Window
{
    private readonly ReleaseInfo _latest;

    public UpdateWindow(ReleaseInfo latest)
    {
        InitializeComponent();
        _latest = latest;
        TituloText.Text = Loc.F("Update_Disponible", latest.Version);
        NotasText.Text = latest.Notes;
        DescargarBtn.Content = Loc.T("Update_Descargar");
        CerrarBtn.Content = Loc.T("Acerca_Cerrar");
    }

    private void Descargar_Click(object sender, RoutedEventArgs e) => Launcher.OpenUrl(_latest.Url);

    private void Cerrar_Click(object sender, RoutedEventArgs e) => Close();
}
