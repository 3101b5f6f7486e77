using System.Windows;

namespace TotalStl3mfViewer;

/// <summary>
/// Non-modal window shown while the thumbnails render. The caller updates it from the UI thread
/// and closes it when the batch ends.
/// </summary>
public partial class ProgressWindow : Window
{
    public ProgressWindow()
    {
        InitializeComponent();
        TituloText.Text = Loc.T("Prog_Titulo");
        SubText.Text = Loc.T("Prog_Sub");
        TareaText.Text = Loc.T("Prog_Tarea");
        SegundoPlanoText.Text = Loc.T("Prog_SegundoPlano");
        MinimizarBtn.Content = Loc.T("Prog_Minimizar");
    }

    /// <summary>Sets how many thumbnails the batch has, with none done yet.</summary>
    public void SetTotal(int total) => SetProgress(0, total);

    /// <summary>Moves the bar and the "done/total" counter.</summary>
    public void SetProgress(int done, int total)
    {
        Barra.Maximum = total;
        Barra.Value = done;
        ContadorText.Text = $"{done}/{total}";
    }

    // Only hides the window; the rendering goes on and the status bar keeps showing the progress.
    private void Minimizar_Click(object sender, RoutedEventArgs e) => WindowState = WindowState.Minimized;
}
