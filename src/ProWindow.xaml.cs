using System.Windows;
using Microsoft.Win32;

namespace TotalStl3mfViewer;

/// <summary>
/// Licence gate shown when a free user tries a Pro feature: buy links and activation of a .lic file.
/// </summary>
public partial class ProWindow : Window
{
    /// <summary>
    /// True at once when Pro is active. Otherwise shows the dialog modally and returns whether Pro
    /// got activated while it was open.
    /// </summary>
    public static bool Require(string feature, Window owner)
    {
        if (LicenseManager.IsPro) return true;
        var dlg = new ProWindow(feature) { Owner = owner };
        dlg.ShowDialog();
        return LicenseManager.IsPro;
    }

    public ProWindow(string feature)
    {
        InitializeComponent();
        Title = Loc.T("Win_FuncionPro");
        TituloText.Text = Loc.T("Pro_Titulo");
        DetalleText.Text = Loc.F("Pro_Detalle", feature);
        SubText.Text = Loc.T("Pro_Sub");
        ComprarBtn.Content = Loc.T("Pro_Comprar");
        DirectoText.Text = Loc.T("Pro_ComprarDirecto");
        MercadoPagoBtn.Content = Loc.T("Pro_PrecioMP");
        MercadoPagoBtn.ToolTip = Loc.T("Tip_ComprarMP");
        PayPalBtn.Content = Loc.T("Pro_PrecioPP");
        PayPalBtn.ToolTip = Loc.T("Tip_ComprarPP");
        ActivarBtn.Content = Loc.T("Pro_Activar");
        AhoraNoBtn.Content = Loc.T("Pro_AhoraNo");
    }

    private void Comprar_Click(object sender, RoutedEventArgs e) => Launcher.OpenUrl(Launcher.ComprarPro);

    private void MercadoPago_Click(object sender, RoutedEventArgs e) => Launcher.OpenUrl(Launcher.ComprarProMercadoPago);

    private void PayPal_Click(object sender, RoutedEventArgs e) => Launcher.OpenUrl(Launcher.ComprarProPayPal);

    /// <summary>Picks a .lic file and hands it to LicenseManager; closes only if it was accepted.</summary>
    private void Activar_Click(object sender, RoutedEventArgs e)
    {
        var dlg = new OpenFileDialog
        {
            Title = Loc.T("Pro_TituloArchivo"),
            Filter = Loc.T("Pro_FiltroArchivo")
        };
        if (dlg.ShowDialog(this) != true) return;

        var ok = LicenseManager.Activate(dlg.FileName, out var msg);
        MessageBox.Show(this, msg, "Total STL + 3MF Viewer", MessageBoxButton.OK,
            ok ? MessageBoxImage.Information : MessageBoxImage.Warning);
        if (ok) DialogResult = true;
    }

    private void AhoraNo_Click(object sender, RoutedEventArgs e) => DialogResult = false;
}
