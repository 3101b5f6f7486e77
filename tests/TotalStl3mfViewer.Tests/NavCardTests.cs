namespace TotalStl3mfViewer.Tests;

[Collection("AppData")]
public class NavCardTests
{
    [Theory]
    [InlineData(2, 3, "2 modelos")] // models win over ZIPs
    [InlineData(0, 3, "3 .zip")]
    [InlineData(0, 0, "0 modelos")]
    public void DiskNavCard_SummaryText(int count, int zips, string expected) =>
        Assert.Equal(expected, new DiskNavCard("/d", "d", "", count, zips, DateTime.Now).SummaryText);

    [Fact]
    public void ZipNavCard_IconKeyAndCustomIcon_ForRootAndInnerFolder()
    {
        var root = new ZipNavCard("/z/Pack.zip", "", true, "Pack.zip", "", 0, DateTime.Now);
        var inner = new ZipNavCard("/z/Pack.zip", "parts/big", false, "big", "parts/big", 4, DateTime.Now);
        Assert.Equal("/z/Pack.zip", root.IconKey);
        Assert.Equal("/z/Pack.zip!parts/big", inner.IconKey);

        UserData.SetFolderIcon(inner.IconKey, "📦");
        Assert.Equal("📦", inner.CustomIcon);
        // The root's IconKey is the bare ZIP path, so an icon set on an inner folder does not
        // reach it.
        Assert.Null(root.CustomIcon);

        // Icon keys match case-insensitively, so "/z/pack.zip" sets the root's icon.
        UserData.SetFolderIcon("/z/pack.zip", "🗜");
        Assert.Equal("🗜", root.CustomIcon);
    }
}
