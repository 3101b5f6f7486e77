using System.Windows;
using System.Windows.Input;

namespace TotalStl3mfViewer
{
    /// <summary>Pequeño cuadro de texto modal (para el nombre de la miniatura de respaldo, por ejemplo).</summary>
    public partial class InputWindow : Window
    {
        /// <summary>Texto ingresado, ya sin espacios alrededor.</summary>
        public string Value { get; private set; } = "";

        /// <summary>
        /// Crea el cuadro de texto.
        /// </summary>
        /// <param name="titulo">Texto de la barra de título de la ventana.</param>
        /// <param name="mensaje">Texto descriptivo arriba de la caja de texto.</param>
        /// <param name="valorInicial">Texto que aparece precargado en la caja.</param>
        /// <param name="allowReset">Si es true, muestra el botón "Restaurar por defecto".</param>
        public InputWindow(string titulo, string mensaje, string valorInicial, bool allowReset = false)
        {
            InitializeComponent();
            TituloText.Text = titulo;
            MensajeText.Text = mensaje;
            ValueBox.Text = valorInicial;
            CancelBtn.Content = Loc.T("Btn_Cancelar");
            OkBtn.Content = Loc.T("Btn_Guardar");
            if (allowReset)
            {
                ResetBtn.Content = Loc.T("Btn_RestaurarDefecto");
                ResetBtn.Visibility = Visibility.Visible;
            }
            Loaded += (_, __) => { ValueBox.Focus(); ValueBox.SelectAll(); };
        }

        /// <summary>
        /// Al apretar el botón se guarda el texto sin espacios y se cierra.
        /// Si lo dejo vacío, <see cref="Value"/> queda como cadena vacía (o sea,
        /// "no usar miniatura personalizada").
        /// </summary>
        private void Confirmar_Click(object sender, RoutedEventArgs e)
        {
            Value = ValueBox.Text.Trim();
            DialogResult = true;
        }

        /// <summary>Cierra la ventana dejando <see cref="Value"/> en blanco (restaurar por defecto).</summary>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            Value = "";
            DialogResult = true;
        }

        /// <summary>Cancela sin guardar nada (la ventana devuelve false).</summary>
        private void Cancelar_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>Permite confirmar con Enter y cancelar con Escape desde el teclado.</summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter) { Confirmar_Click(sender, e); return; }
            if (e.Key == Key.Escape) DialogResult = false;
        }
    }
}
