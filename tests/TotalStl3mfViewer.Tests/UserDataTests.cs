namespace TotalStl3mfViewer.Tests;

[Collection("AppData")]
public class UserDataTests
{
    [Fact]
    public void Favourite_TogglesAndSurvivesLoad_CaseInsensitively()
    {
        Assert.True(UserData.ToggleFavorite("/m/Fav.stl"));
        // Load re-reads from disk, which shows the toggle was saved.
        UserData.Load();
        Assert.True(UserData.IsFavorite("/M/fav.STL"));
        // ToggleFavorite returns the new state.
        Assert.False(UserData.ToggleFavorite("/M/FAV.stl")); // same key in another case: toggled off

        UserData.SetFavorite("/m/Set.stl", true);
        UserData.Load();
        Assert.False(UserData.IsFavorite("/m/fav.stl"));
        Assert.True(UserData.IsFavorite("/M/SET.STL"));
    }

    [Fact]
    public void FolderIcon_SharesKeyAcrossCaseAndTrailingSeparator_BlankClears()
    {
        // The icon is stored trimmed.
        UserData.SetFolderIcon("/models/Cats", " 🐱 ");
        UserData.Load();
        Assert.Equal("🐱", UserData.GetFolderIcon("/MODELS/cats/"));

        // A whitespace-only icon clears the entry.
        UserData.SetFolderIcon("/models/cats/", "  ");
        Assert.Null(UserData.GetFolderIcon("/models/Cats"));
    }

    [Fact]
    public void Load_CorruptFile_GivesEmptyData()
    {
        UserData.SetFavorite("/m/corrupt.stl", true);
        UserData.SetFolderIcon("/models/corrupt", "X");
        // The corrupt file is written after the saves, so Load must replace the in-memory data
        // with empty data.
        AppData.Write("userdata.json", "{ corrupt");

        UserData.Load();

        Assert.Empty(UserData.AllFavorites());
        Assert.Null(UserData.GetFolderIcon("/models/corrupt"));
    }
}
