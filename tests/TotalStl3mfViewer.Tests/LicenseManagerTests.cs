namespace TotalStl3mfViewer.Tests;

/// <summary>Only refusals: no key pair is made and no licence passes the check.</summary>
[Collection("AppData")]
public class LicenseManagerTests
{
    // Well-formed base64 of the right length for a 2048-bit key, which cannot verify.
    static readonly string BadSig = Convert.ToBase64String(new byte[256]);
    /// <summary>
    /// With $$ single braces stay literal JSON and only {{...}} interpolates.
    /// </summary>
    static readonly string BadSigLicence = $$"""{"data":"{\"name\":\"X\"}","sig":"{{BadSig}}"}""";
    static readonly string Stored = AppData.PathOf("license.lic");

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts without a stored licence.
    /// </summary>
    public LicenseManagerTests() => AppData.Delete("license.lic");

    [Theory]
    [InlineData("not json", "El archivo no es una licencia válida.")]
    [InlineData("""{"data":"","sig":"AAAA"}""", "Archivo de licencia incompleto.")]
    [InlineData("""{"data":"{}","sig":""}""", "Archivo de licencia incompleto.")]
    [InlineData(null, "La firma de la licencia no es válida (archivo alterado o no oficial).")]
    public void Activate_RefusesInvalidLicence(string? content, string expected)
    {
        // The candidate lies outside the app folder, so it never counts as the stored licence.
        string file = Path.Combine(AppData.Root, "candidate.lic");
        // Attribute arguments must be constants, so the computed bad-signature licence stands
        // behind the null case.
        File.WriteAllText(file, content ?? BadSigLicence);

        Assert.False(LicenseManager.Activate(file, out string message));
        Assert.Equal(expected, message);
        Assert.False(LicenseManager.IsPro);
        // A refused licence must not be copied into the profile.
        Assert.False(File.Exists(Stored));
    }

    [Fact]
    public void Activate_RefusesUnreadableFile()
    {
        Assert.False(LicenseManager.Activate("/nonexistent/none.lic", out string message));
        // Only the prefix is checked because the rest of the message varies.
        Assert.StartsWith("No pude leer el archivo de licencia:\n", message);
        Assert.False(LicenseManager.IsPro);
    }

    [Fact]
    public void Load_StoredInvalidLicence_IsFree()
    {
        AppData.Write("license.lic", BadSigLicence);
        LicenseManager.Load();
        Assert.False(LicenseManager.IsPro);
        Assert.Null(LicenseManager.HolderName);
    }

    [Fact]
    public void Deactivate_RemovesStoredFile()
    {
        AppData.Write("license.lic", BadSigLicence);
        LicenseManager.Deactivate();
        Assert.False(File.Exists(Stored));
        Assert.False(LicenseManager.IsPro);
    }
}
