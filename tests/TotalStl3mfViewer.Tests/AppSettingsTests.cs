namespace TotalStl3mfViewer.Tests;

[Collection("AppData")]
public class AppSettingsTests
{
    [Theory]
    [InlineData(null)]          // no file
    [InlineData("{ not json")]  // malformed
    [InlineData("null")]        // JSON null
    public void Load_WithoutUsableFile_GivesDefaults(string? content)
    {
        // All AppData tests share one profile, so any settings file left by an earlier test is
        // removed first.
        AppData.Delete("settings.json");
        if (content != null) AppData.Write("settings.json", content);

        var s = AppSettings.Load();

        // A missing, malformed or JSON-null file must all give these same defaults.
        Assert.Equal((190.0, "Dark", "es", true, true, true, null),
            (s.ThumbSize, s.Theme, s.Language, s.ImportKeystrokes, s.ShowGroupedByFolder, s.CheckUpdatesOnStart, s.NewsIgnoredVersion));
        Assert.Empty(s.RecentFolders);
    }

    [Fact]
    public void SaveThenLoad_KeepsValues_OnAFreshProfile()
    {
        // The whole folder is removed, so Save has to create the directory itself.
        if (Directory.Exists(AppData.Dir)) Directory.Delete(AppData.Dir, true);
        new AppSettings
        {
            LastFolder = "/m", ThumbSize = 250, Theme = "Light", Language = "en", ShopUrl = "https://shop",
            ImportKeystrokesEnabled = false, RecentFolders = { "/a", "/b" },
            ShowGroupedByFolder = false, NewsIgnoredVersion = "2.1", CheckUpdatesOnStart = false,
        }.Save();

        var s = AppSettings.Load();

        Assert.Equal(("/m", 250.0, "Light", "en", "https://shop", false),
            (s.LastFolder, s.ThumbSize, s.Theme, s.Language, s.ShopUrl, s.ImportKeystrokes));
        Assert.Equal(new[] { "/a", "/b" }, s.RecentFolders);
        Assert.Equal((false, "2.1", false), (s.ShowGroupedByFolder, s.NewsIgnoredVersion, s.CheckUpdatesOnStart));
    }
}
