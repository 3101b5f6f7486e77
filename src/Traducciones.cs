/*
 * Declares the selectable interface language codes and the two themes, dark and light.
 */
namespace TotalStl3mfViewer
{
    public enum AppLang
    {
        es,
        en,
        fr,
        zh,
        ja,
        tr,
        sv
    }

    public enum AppTheme
    {
        Dark,
        Light
    }
}
