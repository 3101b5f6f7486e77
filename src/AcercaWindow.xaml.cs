using System.Windows;
using System.Windows.Navigation;

namespace TotalStl3mfViewer;

public partial class AcercaWindow : Window
{
    public AcercaWindow()
    {
        InitializeComponent();
        // The version line is built through the localised format, so it follows the language
        // chosen at startup.
        VersionText.Text = Loc.F("Acerca_Version", Launcher.Version);
    }

    private void Link_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        // Every link opens through the shared launcher rather than in WPF navigation.
        Launcher.OpenUrl(e.Uri.AbsoluteUri);
    }

    private void Comprar_Click(object sender, RoutedEventArgs e) =>
        Launcher.OpenUrl("https://shop.example/impresion-3d");

    private void Contacto_Click(object sender, RoutedEventArgs e) =>
        Launcher.OpenWhatsApp();

    private void Cerrar_Click(object sender, RoutedEventArgs e) => Close();
}
