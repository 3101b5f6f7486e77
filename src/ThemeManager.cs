/*
 * Switches the app between two color palettes by writing frozen SolidColorBrush objects into
 * Application.Current.Resources under eight fixed keys, and remembers which palette is active in
 * Current. Apply sets Current before replacing the brushes, so Toggle can read Current to flip it
 * and then return the value Apply just stored. Parse maps only "Light", in any case, to the light
 * palette; null, empty or any other text gives Dark.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TotalStl3mfViewer
{
    public static class ThemeManager
    {
        public static AppTheme Current { get; private set; } = AppTheme.Dark;

        /// <summary>
        /// An unparseable hex string makes ColorConverter throw here instead of skipping the key;
        /// freezing makes the brush immutable before it is shared.
        /// </summary>
        private static void Set(string key, string hex)
        {
            var b = new SolidColorBrush((Color)ColorConverter.ConvertFromString(hex));
            b.Freeze();
            Application.Current.Resources[key] = b;
        }

        /// <summary>
        /// Both branches set the same eight keys, so each switch replaces every brush.
        /// </summary>
        public static void Apply(AppTheme theme)
        {
            Current = theme;
            if (theme == AppTheme.Dark)
            {
                Set("Fondo", "#FF1A1A1A");
                Set("FondoBarra", "#FF242424");
                Set("Tarjeta", "#FF2C2C2C");
                Set("TarjetaHover", "#FF383838");
                Set("TextoPrimario", "#FFF2F2F2");
                Set("TextoSecundario", "#FF9A9A9A");
                Set("Borde", "#FF3A3A3A");
                Set("MiniaturaFondo", "#FF232323");
            }
            else
            {
                Set("Fondo", "#FFF1F3F5");
                Set("FondoBarra", "#FFFFFFFF");
                Set("Tarjeta", "#FFFFFFFF");
                Set("TarjetaHover", "#FFECEFF2");
                Set("TextoPrimario", "#FF1E1E1E");
                Set("TextoSecundario", "#FF5C616A");
                Set("Borde", "#FFD6D9DE");
                Set("MiniaturaFondo", "#FFE7EAEE");
            }
        }

        public static AppTheme Toggle()
        {
            Apply(Current == AppTheme.Dark ? AppTheme.Light : AppTheme.Dark);
            return Current;
        }

        public static AppTheme Parse(string s)
            => string.Equals(s, "Light", StringComparison.OrdinalIgnoreCase) ? AppTheme.Light : AppTheme.Dark;
    }
}
