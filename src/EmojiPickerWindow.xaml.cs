using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TotalStl3mfViewer;

/// <summary>Selector de emoji para una carpeta: paleta curada + los emojis del teclado de Windows (Win + .)
/// vía el TextBox foco; o uno personalizado (texto cualquiera que escriba el usuario).</summary>
public partial class EmojiPickerWindow : Window
{
    /// <summary>
    /// Emojis whose base code point defaults to text style carry U+FE0F so they render in emoji
    /// style.
    /// </summary>
    private static readonly string[] Emojis = {
        "📁","📂","🗂\uFE0F","📦","⭐","❤\uFE0F","🔥","✅","🧩","🧸","🤖","🐶","🐱","🐾","🦖","🦕","🐉",
        "🌱","🌸","🌟","🏠","🏢","🚗","✈\uFE0F","🚀","🚁","⛵","🛠\uFE0F","🔧","⚙\uFE0F","🔩","💡","🎨","🎮",
        "🎲","👾","💀","🦷","🦴","🧠","👗","👠","💍","👑","📱","💻","⌚","🎧","🔑","🗝\uFE0F","🏺",
        "🧱","⚔\uFE0F","🛡\uFE0F","🏆","🎃","🎄","🎁","💚","🖨\uFE0F" };

    public string SelectedEmoji { get; private set; }

    public EmojiPickerWindow(string current = null)
    {
        InitializeComponent();
        CustomBox.Text = current ?? "";
        // Throws if the "Verde" resource is missing from application resources.
        var accent = (Brush)Application.Current.FindResource("Verde");
        foreach (var emoji in Emojis)
        {
            // Copied into a local so each button's handler captures its own emoji.
            string e = emoji;
            var b = new Button
            {
                Content = e,
                FontFamily = new FontFamily("Segoe UI Emoji"),
                FontSize = 22, Width = 40, Height = 40, Margin = new Thickness(2),
                Cursor = Cursors.Hand,
                Background = Brushes.Transparent,
                Foreground = accent,
                BorderThickness = new Thickness(0),
                ToolTip = e
            };
            // Picking a palette emoji accepts and closes right away.
            b.Click += (_, __) => { SelectedEmoji = e; DialogResult = true; Close(); };
            EmojiPanel.Children.Add(b);
        }
    }

    private void UsarCustom_Click(object s, RoutedEventArgs e)
    {
        string t = CustomBox.Text.Trim();
        // Blank or whitespace-only input is ignored, so "Usar" never yields an empty selection;
        // only "Quitar" does.
        if (t.Length == 0) return;
        SelectedEmoji = t;
        DialogResult = true;
        Close();
    }

    private void Quitar_Click(object s, RoutedEventArgs e)
    {
        // Cadena vacía = "el usuario quitó el emoji" (vs. null = "se canceló el cuadro").
        SelectedEmoji = "";
        DialogResult = true;
        Close();
    }

    private void Header_Drag(object s, MouseButtonEventArgs e) { if (e.ButtonState == MouseButtonState.Pressed) DragMove(); }
    private void Cerrar_Click(object s, RoutedEventArgs e) => Close();
    /// <summary>
    /// Enter closes without setting DialogResult, so it acts as a cancel and SelectedEmoji stays
    /// null.
    /// </summary>
    private void Window_KeyDown(object s, KeyEventArgs e) { if (e.Key == Key.Enter) Close(); }
}
