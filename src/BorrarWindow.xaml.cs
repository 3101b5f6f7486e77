using System.Windows;

namespace TotalStl3mfViewer;

public partial class BorrarWindow : Window
{
    /// <summary>
    /// Valid only when DialogResult is true; it stays at its default on cancel or close.
    /// </summary>
    public BorrarResultado Resultado { get; private set; }

    public BorrarWindow(string fileName)
    {
        InitializeComponent();
        ArchivoText.Text = fileName;
    }

    private void Solo_Click(object sender, RoutedEventArgs e)
    {
        Resultado = BorrarResultado.SoloMiniatura;
        // Setting DialogResult closes the modal window and makes ShowDialog return true.
        DialogResult = true;
    }

    private void Ambos_Click(object sender, RoutedEventArgs e)
    {
        Resultado = BorrarResultado.MiniaturaYArchivo;
        DialogResult = true;
    }

    private void Cancelar_Click(object sender, RoutedEventArgs e) => DialogResult = false;
}
