using System.Runtime.CompilerServices;

namespace TotalStl3mfViewer.Tests;

/// <summary>
/// Points LocalApplicationData (XDG_DATA_HOME on Linux) at a fresh temp folder before any app class
/// runs, so the tests never touch the real profile; the folder is removed when the run ends. All
/// test classes join the "AppData" collection because the app classes keep static state.
/// </summary>
static class AppData
{
    public static string Root { get; private set; } = "";
    public static string Dir => Path.Combine(Root, "TotalStl3mfViewer");

    [ModuleInitializer]
    internal static void Init()
    {
        Root = Directory.CreateTempSubdirectory("tsv-tests-").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
        AppDomain.CurrentDomain.ProcessExit += (_, _) => { try { Directory.Delete(Root, true); } catch { } };
    }

    public static string PathOf(string file) => Path.Combine(Dir, file);

    public static void Write(string file, string text)
    {
        Directory.CreateDirectory(Dir);
        File.WriteAllText(PathOf(file), text);
    }

    public static void Delete(string file)
    {
        if (File.Exists(PathOf(file))) File.Delete(PathOf(file));
    }
}
