/*
 * Shows one STL or 3MF item in a 3D viewer window with actions for that item. The constructor
 * sizes and centers the window and defers loading to OnLoaded. OnLoaded loads the model
 * asynchronously, adds it to the viewport and fills the info panel. Most toolbar handlers call
 * RequirePro first and then act on the shared _item: favorites, snapshot, clipboard copy,
 * conversion, drag-out and deletion. Both delete paths run the optional _onDeleted callback before
 * closing so the caller can refresh.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Microsoft.VisualBasic.FileIO;

namespace TotalStl3mfViewer
{
    public partial class ZoomWindow : Window
    {
        /// <summary>
        /// Cache size used when saving a snapshot thumbnail, and one of the two sizes cleared on
        /// delete.
        /// </summary>
        private const int ThumbRenderSize = 320;
        /// <summary>
        /// Second cached size, passed to DeleteCache so both cached images are removed together.
        /// </summary>
        private const int HiResSize = 800;

        private readonly StlItem _item;
        /// <summary>
        /// Optional callback run after a successful delete and before Close; it may be null.
        /// </summary>
        private readonly Action _onDeleted;
        private Point _dragStart;
        /// <summary>
        /// Set by the Pro check on mouse-down and read on each move, so the license prompt runs
        /// once per press instead of on every move.
        /// </summary>
        private bool _canDrag;

        /// <summary>
        /// Feature gate: shows the Pro window if unlicensed. Returns true if allowed.
        /// </summary>
        private bool RequirePro(string featKey) => ProWindow.Require(Loc.T(featKey), this);

        public ZoomWindow(StlItem item, Action onDeleted = null)
        {
            InitializeComponent();
            _item = item;
            _onDeleted = onDeleted;

            TituloText.Text = item.FileName;
            FavBtn.Content = item.FavGlyph;

            // The conversion button and menu entry appear only for .3mf items; the
            // case-insensitive compare also matches ".3MF".
            bool is3mf = item.Extension.Equals(".3mf", StringComparison.OrdinalIgnoreCase);
            ConvertBtn.Visibility = is3mf ? Visibility.Visible : Visibility.Collapsed;
            MenuConvertir.Visibility = is3mf ? Visibility.Visible : Visibility.Collapsed;

            // Left-drag rotates the camera and middle-drag pans it.
            Viewport.RotateGesture = new System.Windows.Input.MouseGesture(System.Windows.Input.MouseAction.LeftClick);
            Viewport.PanGesture = new System.Windows.Input.MouseGesture(System.Windows.Input.MouseAction.MiddleClick);

            // Size the viewer relative to the current desktop's work area so it
            // keeps a comfortable proportion on any screen (12" laptop or 34" monitor)
            // while still fitting on every resolution, and center it in the work area.
            Rect wa = SystemParameters.WorkArea;
            // Example: a 1920x1040 work area gives Width 1344 and Height 728, so Left is wa.Left +
            // 288 and Top is wa.Top + 156; the 360x320 floor applies only on very small work
            // areas.
            Width = Math.Max(360, wa.Width * 0.7);
            Height = Math.Max(320, wa.Height * 0.7);
            MaxWidth = wa.Width * 0.98;
            MaxHeight = wa.Height * 0.98;
            Left = wa.Left + (wa.Width - Width) / 2;
            Top = wa.Top + (wa.Height - Height) / 2;

            // Model loading waits for Loaded so the window appears first, showing its loading
            // text.
            Loaded += OnLoaded;
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Media3D.Model3DGroup model = null;
            try
            {
                // Any exception leaves model null, which the code below handles the same as a
                // failed load.
                model = await StlThumbnailRenderer.LoadModelAsync(_item, CancellationToken.None);
            }
            catch { }

            // The loading text is hidden whether the load succeeded or not.
            CargandoText.Visibility = Visibility.Collapsed;
            if (model == null)
            {
                ErrorText.Visibility = Visibility.Visible;
                return;
            }

            Viewport.Children.Add(new ModelVisual3D { Content = model });
            Viewport.ZoomExtents(0);

            // The info rows are built right away even though the panel starts hidden; Info_Click
            // only toggles its visibility.
            BuildInfoPanel(model);
        }

        private void BuildInfoPanel(System.Windows.Media.Media3D.Model3DGroup model)
        {
            try
            {
                // Clearing first keeps a rebuild from duplicating rows; any failure, including a
                // missing brush resource in AddInfo, is swallowed and leaves only the rows added
                // so far.
                ModelStats s = ModelStats.From(model);
                InfoContent.Children.Clear();
                AddInfo(Loc.T("Zoom_Tipo"), _item.TypeLabel);
                AddInfo(Loc.T("Zoom_Dimensiones"), s.DimText);
                AddInfo(Loc.T("Zoom_Volumen"), s.VolumeText);
                AddInfo(Loc.T("Zoom_Area"), s.AreaText);
                // "N0" adds group separators and no decimals; for example, 1234567 shows as
                // "1,234,567" under an English culture.
                AddInfo(Loc.T("Zoom_Triangulos"), s.Triangles.ToString("N0"));
                AddInfo(Loc.T("Zoom_Tamano"), _item.SizeText);
            }
            catch { }
        }

        private void AddInfo(string label, string value)
        {
            // Each row is a horizontal label: value pair, with brushes taken from the window's
            // resources.
            var row = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) };
            row.Children.Add(new System.Windows.Controls.TextBlock { Text = label + ": ", Foreground = (System.Windows.Media.Brush)FindResource("TextoSecundario"), FontSize = 12 });
            row.Children.Add(new System.Windows.Controls.TextBlock { Text = value, Foreground = (System.Windows.Media.Brush)FindResource("TextoPrimario"), FontSize = 12, FontWeight = FontWeights.SemiBold });
            InfoContent.Children.Add(row);
        }

        private void Info_Click(object sender, RoutedEventArgs e)
        {
            if (!RequirePro("Feat_Datos")) return;
            InfoPanel.Visibility = InfoPanel.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        private void Fav_Click(object sender, RoutedEventArgs e)
        {
            if (!RequirePro("Feat_Favoritos")) return;
            _item.ToggleFavorite();
            // The glyph is read back after toggling so the button matches the item's new state.
            FavBtn.Content = _item.FavGlyph;
        }

        /// <summary>
        /// Allows dragging the STL out of the viewer into the slicer or a folder (the handle icon).
        /// </summary>
        private void Drag_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(null);
            // Marking the press handled stops it from reaching other handlers up the element tree.
            e.Handled = true;
            _canDrag = RequirePro("Feat_ArrastrarVisor");
        }

        private void Drag_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!_canDrag) return;
            if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed) return;
            Vector diff = e.GetPosition(null) - _dragStart;
            // The drag starts only once the pointer passes the system minimum drag distance on
            // either axis.
            if (Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            if (!_item.SourceExists) return;
            // This asks for an on-disk path for the item; a null or empty result cancels the drag
            // silently.
            string path = TempExtractor.EnsurePhysicalPath(_item);
            if (string.IsNullOrEmpty(path)) return;
            try
            {
                // The item is offered as a FileDrop copy, so drop targets receive a one-element
                // list of file paths.
                System.Windows.DragDrop.DoDragDrop(DragHandle, new System.Windows.DataObject(System.Windows.DataFormats.FileDrop, new[] { path }), System.Windows.DragDropEffects.Copy);
            }
            catch { }
        }

        private async void Convert_Click(object sender, RoutedEventArgs e)
        {
            if (!RequirePro("Feat_Conversor")) return;
            if (!_item.SourceExists)
            {
                MessageBox.Show(this, Loc.F("Act_NoExiste", _item.LinkPath), "Total STL + 3MF Viewer");
                return;
            }
            // The converter needs a real file path, so a null or empty result is reported instead
            // of converting.
            string src = TempExtractor.EnsurePhysicalPath(_item);
            if (string.IsNullOrEmpty(src))
            {
                MessageBox.Show(this, Loc.T("Act_NoPreparar"), "Total STL + 3MF Viewer");
                return;
            }
            await ConverterUi.ConvertFileToStl(this, src, null);
        }

        private void MenuImportar_Click(object sender, RoutedEventArgs e) =>
            StlActions.ImportIntoSlicer(_item, this);

        private void MenuAbrir_Click(object sender, RoutedEventArgs e) =>
            StlActions.OpenInDefaultApp(_item, this);

        private void MenuAbrirCarpeta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // /select opens the containing folder with the file highlighted; the path is
                // quoted so spaces survive.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer.exe", "/select,\"" + _item.LinkPath + "\"") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Loc.F("Dlg_NoAbrirCarpeta", ex.Message), "Total STL + 3MF Viewer");
            }
        }

        private BitmapSource CaptureView()
        {
            try
            {
                var vp = Viewport.Viewport;
                // The sizes are truncated to whole pixels, and a zero size before layout gives
                // null, which every caller treats as "do nothing".
                int w = (int)vp.ActualWidth;
                int h = (int)vp.ActualHeight;
                if (w <= 0 || h <= 0) return null;
                // At 96 DPI the bitmap matches the viewport's device-independent size; Freeze
                // makes it immutable before it is stored or handed to the clipboard.
                var bmp = new RenderTargetBitmap(w, h, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(vp);
                bmp.Freeze();
                return bmp;
            }
            catch { return null; }
        }

        private void Snapshot_Click(object sender, RoutedEventArgs e)
        {
            if (!RequirePro("Feat_Instantanea")) return;
            BitmapSource bmp = CaptureView();
            if (bmp == null) return;
            // The captured view replaces the item's thumbnail, and Failed is cleared so the item
            // no longer counts as a failed render.
            _item.Thumbnail = bmp;
            _item.Failed = false;
            StlThumbnailRenderer.SaveThumbnailForItem(_item, ThumbRenderSize, bmp);
            MessageBox.Show(this, Loc.T("Zoom_MiniFijada"), "Total STL + 3MF Viewer");
        }

        private void Copiar_Click(object sender, RoutedEventArgs e)
        {
            if (!RequirePro("Feat_Copiar")) return;
            BitmapSource bmp = CaptureView();
            if (bmp == null) return;
            try
            {
                // Clipboard access can throw when another process holds the clipboard, and that
                // error is swallowed without a message.
                Clipboard.SetImage(bmp);
                MessageBox.Show(this, Loc.T("Zoom_Copiado"), "Total STL + 3MF Viewer");
            }
            catch { }
        }

        private void Borrar_Click(object sender, RoutedEventArgs e)
        {
            if (!RequirePro("Feat_BorrarVisor")) return;
            var dlg = new BorrarWindow(_item.FileName) { Owner = this };
            // Closing or cancelling the dialog leaves the item untouched.
            if (dlg.ShowDialog() != true) return;

            if (dlg.Resultado == BorrarResultado.SoloMiniatura)
            {
                // Thumbnail-only removes both cached sizes and clears the in-memory thumbnail, but
                // keeps the file.
                StlThumbnailRenderer.DeleteCache(_item, ThumbRenderSize, HiResSize);
                _item.Thumbnail = null;
                _item.Failed = false;
                _onDeleted?.Invoke();
                Close();
            }
            else if (dlg.Resultado == BorrarResultado.MiniaturaYArchivo)
            {
                // Items inside a zip cannot be deleted here, so the generic "could not prepare"
                // message is shown and the window stays open.
                if (_item.IsInZip)
                {
                    MessageBox.Show(this, Loc.T("Act_NoPreparar"), "Total STL + 3MF Viewer");
                    return;
                }
                try
                {
                    // The file goes to the Recycle Bin with only error dialogs shown; if this
                    // throws, the cache, the callback and Close are all skipped.
                    FileSystem.DeleteFile(_item.FullPath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                    StlThumbnailRenderer.DeleteCache(_item, ThumbRenderSize, HiResSize);
                    _onDeleted?.Invoke();
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, Loc.F("Dlg_NoBorrar", ex.Message), "Total STL + 3MF Viewer");
                }
            }
        }

        private void Header_Drag(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the mouse button held, so it runs only while the press is still
            // active.
            if (e.ButtonState == System.Windows.Input.MouseButtonState.Pressed) DragMove();
        }

        private void Cerrar_Click(object sender, RoutedEventArgs e) => Close();

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes the window without any other action.
            if (e.Key == System.Windows.Input.Key.Escape) Close();
        }
    }
}
