using System.Windows;
using Microsoft.Win32;

namespace TotalStl3mfViewer;

/// <summary>
/// Asks where to move a file or folder. It only picks the destination; the caller does the move.
/// </summary>
public partial class MoverWindow : Window
{
    private readonly string _currentDir;
    private string _elegida = "";

    /// <summary>
    /// Chosen destination folder. Valid only when DialogResult is true; empty otherwise.
    /// </summary>
    public string Destino { get; private set; } = "";

    /// <param name="name">Name of the file or folder shown in the window.</param>
    /// <param name="isFolder">True when a folder is being moved.</param>
    /// <param name="currentDir">Folder the chooser opens in.</param>
    public MoverWindow(string name, bool isFolder, string currentDir)
    {
        InitializeComponent();
        _currentDir = currentDir;
        Title = Loc.T("Win_Mover");
        TituloText.Text = Loc.T("Mover_Titulo");
        VasAMoverText.Text = Loc.T("Mover_VasAMover");
        NombreText.Text = Loc.T(isFolder ? "Mover_Carpeta" : "Mover_Archivo") + ": " + name;
        DestinoLabel.Text = Loc.T("Mover_Destino");
        DestinoText.Text = Loc.T("Mover_SinDestino");
        ElegirBtn.Content = Loc.T("Mover_Elegir");
        CancelarBtn.Content = Loc.T("Mover_Cancelar");
        ConfirmarBtn.Content = Loc.T("Mover_Confirmar");
    }

    private void Elegir_Click(object sender, RoutedEventArgs e)
    {
        var dlg = new OpenFolderDialog
        {
            Title = Loc.T("Mover_ElegirDestino"),
            InitialDirectory = _currentDir
        };
        if (dlg.ShowDialog(this) != true) return;
        _elegida = dlg.FolderName;
        DestinoText.Text = _elegida;
        // Moving is possible only once a destination has been chosen.
        ConfirmarBtn.IsEnabled = true;
    }

    private void Confirmar_Click(object sender, RoutedEventArgs e)
    {
        Destino = _elegida;
        DialogResult = true;
    }

    private void Cancelar_Click(object sender, RoutedEventArgs e) => DialogResult = false;
}
