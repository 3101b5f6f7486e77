using System.Globalization;
using System.Text.RegularExpressions;

namespace TotalStl3mfViewer.Tests;

[Collection("AppData")]
public class LocTests : IDisposable
{
    /// <summary>
    /// Loc is static and other tests expect Spanish strings, so the language is reset after each
    /// test.
    /// </summary>
    public void Dispose() => Loc.SetLanguage("es");

    [Theory]
    [InlineData("en", AppLang.en, "1 model")]
    [InlineData("EN", AppLang.es, "1 modelo")] // unknown (case-sensitive) code falls back to Spanish
    public void SetLanguage_SelectsLanguageAndCulture(string code, AppLang lang, string text)
    {
        Loc.SetLanguage("fr");
        Loc.SetLanguage(code);
        Assert.Equal(lang, Loc.Current);
        Assert.Equal(lang.ToString(), Loc.Code);
        Assert.Equal(text, Loc.T("Cnt_Modelo"));
        // The culture name equals the language code, e.g. "en".
        Assert.Equal(Loc.Code, CultureInfo.CurrentCulture.Name);
    }

    [Fact]
    public void T_UnknownKey_ReturnsKey() => Assert.Equal("No_Such_Key", Loc.T("No_Such_Key"));

    [Fact]
    public void F_FormatsArgs_OrReturnsRawTemplateWhenBroken()
    {
        Assert.Equal("Generando miniaturas… 3/10", Loc.F("St_Generando", 3, 10));
        // One argument for two placeholders makes formatting fail, so the template comes back
        // unformatted.
        Assert.Equal("Generando miniaturas… {0}/{1}", Loc.F("St_Generando", 3));
    }

    [Fact]
    public void XamlDynamicResources_NameLocRowsOrThemeBrushes()
    {
        var brushes = new HashSet<string> { "Fondo", "FondoBarra", "Tarjeta", "TarjetaHover", "Borde",
            "MiniaturaFondo", "TextoPrimario", "TextoSecundario", "Verde", "Dorado" };
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "src", "App.xaml"))) dir = dir.Parent!;
        var unknown = Directory.GetFiles(Path.Combine(dir.FullName, "src"), "*.xaml")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"\{DynamicResource (\w+)\}")
                .Select(m => m.Groups[1].Value)
                .Where(k => !brushes.Contains(k) && Loc.T(k) == k)
                .Select(k => Path.GetFileName(f) + ": " + k))
            .ToList();
        Assert.Empty(unknown);
    }

    [Theory]
    [InlineData(1, "1 modelo")]
    [InlineData(5, "5 modelos")]
    public void Modelos_SingularAndPlural(int n, string expected) => Assert.Equal(expected, Loc.Modelos(n));
}
