using System.Globalization;

namespace TotalStl3mfViewer.Tests;

[Collection("AppData")]
public class LocTests : IDisposable
{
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
        Assert.Equal(Loc.Code, CultureInfo.CurrentCulture.Name);
    }

    [Fact]
    public void T_UnknownKey_ReturnsKey() => Assert.Equal("No_Such_Key", Loc.T("No_Such_Key"));

    [Fact]
    public void F_FormatsArgs_OrReturnsRawTemplateWhenBroken()
    {
        Assert.Equal("Generando miniaturas… 3/10", Loc.F("St_Generando", 3, 10));
        Assert.Equal("Generando miniaturas… {0}/{1}", Loc.F("St_Generando", 3));
    }

    [Theory]
    [InlineData(1, "1 modelo")]
    [InlineData(5, "5 modelos")]
    public void Modelos_SingularAndPlural(int n, string expected) => Assert.Equal(expected, Loc.Modelos(n));
}
