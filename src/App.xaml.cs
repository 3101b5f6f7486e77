using System.IO;
using System.Windows;

namespace TotalStl3mfViewer;

public partial class App : Application
{
    public App()
    {
        // Every exception on the UI thread is shown as a warning and marked handled, so the app
        // keeps running instead of closing.
        DispatcherUnhandledException += OnUnhandledException;
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        // Order matters: licence and user data are loaded before any mode runs, including the
        // headless ones.
        TempExtractor.CleanupOld();
        LicenseManager.Load();
        UserData.Load();
        // Idioma antes de crear la ventana para que toda la UI nazca traducida.
        Loc.SetLanguage(AppSettings.Load().Language);
        // Cada fila de Loc va a los recursos bajo su key: la XAML la lee con {DynamicResource Key}.
        foreach (var key in Loc.Keys) Resources[key] = Loc.T(key);

        // Modo de prueba automatizada (headless). No monta UI.
        if (e.Args.Length >= 1 && e.Args[0] == "--selftest")
        {
            // Missing arguments fall back to the temp folder for input and null for output, so a
            // bare "--selftest" still runs.
            string folder = e.Args.Length >= 2 ? e.Args[1] : Path.GetTempPath();
            string outDir = e.Args.Length >= 3 ? e.Args[2] : null;
            // Each headless mode returns before any window is created; shutting down is left to
            // the test routine.
            SelfTest.RunAsync(folder, outDir);
            return;
        }
        if (e.Args.Length >= 2 && e.Args[0] == "--test3mf")
        {
            SelfTest.Test3mfAsync(e.Args[1], e.Args.Length >= 3 ? e.Args[2] : null);
            return;
        }
        if (e.Args.Length >= 3 && e.Args[0] == "--testzip")
        {
            SelfTest.TestZipAsync(e.Args[1], e.Args[2]);
            return;
        }

        // Modo diagnóstico (headless): --licstatus [LLAVE]
        if (e.Args.Length >= 1 && e.Args[0] == "--licstatus")
        {
            string outTxt = Path.Combine(Path.GetTempPath(), "licstatus.txt");
            var sb = new System.Text.StringBuilder();
            if (e.Args.Length >= 2)
            {
                // Activation runs before the second Load so the status line below shows the state
                // just written.
                bool ok = LicenseManager.Activate(e.Args[1], out string msg);
                sb.AppendLine($"Activate({e.Args[1]}) = {ok} :: {msg}");
            }
            LicenseManager.Load();
            sb.AppendLine($"IsPro={LicenseManager.IsPro} Holder={LicenseManager.HolderName} Email={LicenseManager.HolderEmail} Lang={Loc.Code}");
            File.WriteAllText(outTxt, sb.ToString());
            // Nothing else exits here, because no window was opened, so the diagnostic mode shuts
            // down explicitly.
            Shutdown(0);
            return;
        }

        new MainWindow().Show();
    }

    private void OnUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
        MessageBox.Show(Loc.F("Ups", e.Exception.Message),
            "Total STL + 3MF Viewer", MessageBoxButton.OK, MessageBoxImage.Warning);
        e.Handled = true;
    }
}
