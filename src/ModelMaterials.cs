/*
 * Builds frozen WPF materials for model surfaces: a front material that layers a diffuse color
 * under a white specular highlight, and a darker diffuse back material. It also provides the hex
 * color parser used for 3MF colors.
 */
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TotalStl3mfViewer
{
    public static class ModelMaterials
    {
        public static readonly Color Neutral = Color.FromRgb(214, 218, 223);

        public static readonly Material NeutralFront = Front(Neutral);
        public static readonly Material NeutralBack = Back(Neutral);

        public static Material Front(Color c)
        {
            var group = new MaterialGroup();
            group.Children.Add(new DiffuseMaterial(Frozen(c)));
            group.Children.Add(new SpecularMaterial(Frozen(Color.FromRgb(255, 255, 255)), 28));
            group.Freeze();
            return group;
        }

        public static Material Back(Color c)
        {
            // Each channel is scaled to 55% and truncated, e.g. the neutral (214, 218, 223)
            // becomes (117, 119, 122).
            var m = new DiffuseMaterial(Frozen(Color.FromRgb(
                (byte)(c.R * 0.55),
                (byte)(c.G * 0.55),
                (byte)(c.B * 0.55))));
            m.Freeze();
            return m;
        }

        /// <summary>
        /// Freezing makes the brushes and materials read-only and lets them be shared across
        /// threads.
        /// </summary>
        private static SolidColorBrush Frozen(Color c)
        {
            var b = new SolidColorBrush(c);
            b.Freeze();
            return b;
        }

        /// <summary>
        /// Accepts RRGGBB or RRGGBBAA with an optional leading #; only the first three pairs are
        /// read. Any other length, or a non-hex digit, gives null.
        /// </summary>
        public static Color? ParseColor(string? s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }

            s = s.Trim();
            if (s.StartsWith("#"))
            {
                s = s.Substring(1);
            }

            try
            {
                if (s.Length == 6 || s.Length == 8)
                {
                    byte r = System.Convert.ToByte(s.Substring(0, 2), 16);
                    byte g = System.Convert.ToByte(s.Substring(2, 2), 16);
                    byte b = System.Convert.ToByte(s.Substring(4, 2), 16);
                    return Color.FromRgb(r, g, b);
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
