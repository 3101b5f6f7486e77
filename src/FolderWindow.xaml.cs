/*
 * Shows every model of one folder group as a resizable thumbnail grid, in a window sized from the
 * monitor's work area. On load it renders any missing thumbnails, at most three at a time, and
 * closing the window cancels that run. Grid buttons and the right-click menu find the StlItem
 * through the clicked element's DataContext or the menu's placement target, then open, import,
 * favorite, zoom, delete, move, reveal or copy that model. Removals take the item out of the
 * group's Items collection, report it through _onItemDeleted, refresh the subtitle and close the
 * window once the group is empty. PDF and web exports include only items that already have a
 * thumbnail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace TotalStl3mfViewer
{
    /// <summary>Ventana que muestra todos los modelos de una carpeta específica.</summary>
    public partial class FolderWindow : System.Windows.Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by OnPropertyChanged so bindings on ThumbSize pick up each new slider value.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Render size for grid thumbnails; DeleteCache receives both this and HiResSize when
        /// cached images are cleared.
        /// </summary>
        private const int ThumbRenderSize = 320;
        private const int HiResSize = 800;

        /// <summary>
        /// The grid's ItemsSource is this group's Items collection, so deletions remove from the
        /// same collection the grid shows.
        /// </summary>
        private readonly StlFolderGroup _group;
        /// <summary>
        /// Invoked after an item leaves the group, either through a recycle-bin delete or through
        /// the zoom window's callback when the source file is gone.
        /// </summary>
        private readonly Action<StlItem>? _onItemDeleted;
        /// <summary>
        /// Invoked only after a successful move, right before this window closes.
        /// </summary>
        private readonly Action? _onChanged;
        /// <summary>
        /// Stays null until a generation run finds pending items, which is why Closed uses a
        /// null-conditional call; each run replaces it, and Closed cancels the latest one.
        /// </summary>
        private CancellationTokenSource? _cts;
        private double _thumbSize = 200;
        /// <summary>
        /// Recorded on mouse down in window coordinates; Thumb_MouseMove measures the distance from
        /// here to decide when a drag starts.
        /// </summary>
        private System.Windows.Point _dragStart;

        public double ThumbSize
        {
            get => _thumbSize;
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set { _thumbSize = value; OnPropertyChanged(); }
        }

        public FolderWindow(StlFolderGroup group, Action<StlItem>? onItemDeleted = null, Action? onChanged = null)
        {
            InitializeComponent();
            _group = group;
            _onItemDeleted = onItemDeleted;
            _onChanged = onChanged;

            TituloText.Text    = group.FolderName;
            // Shows the item count and total size; the same call is repeated after every removal.
            SubtituloText.Text = Loc.F("Folder_Subtitulo", group.Count, group.SizeText);
            ModelGrid.ItemsSource = group.Items;
            // Starts the slider at the default 200 so the slider and the thumbnail size agree.
            SizeSlider.Value   = ThumbSize;

            // Tamaño inicial relativo al monitor (no ocupa toda la pantalla aunque todavía
            // no se hayan generado las miniaturas); el área se sigue adaptando al redimensionar
            var wa = System.Windows.SystemParameters.WorkArea;
            // Example with a 1920x1040 work area: width = max(480, 1497.6) = 1497.6 and height =
            // max(400, 832) = 832. The 480x400 floor only matters on small screens, and the
            // maximums cap the window at 96%.
            Width = Math.Max(480, wa.Width * 0.78);
            Height = Math.Max(400, wa.Height * 0.8);
            MaxWidth = wa.Width * 0.96;
            MaxHeight = wa.Height * 0.96;
            // Centers the window inside the work area, offset by its Left and Top so it also works
            // on monitors that are not at the origin.
            Left = wa.Left + (wa.Width - Width) / 2;
            Top = wa.Top + (wa.Height - Height) / 2;
            // Rendering waits until the window has loaded, so the window appears first and
            // StatusText is ready for the progress counter.
            Loaded += async (_, __) => await GenerateMissingThumbsAsync();
            // Cancelling stops queued renders and keeps the status bar from being updated after
            // close.
            Closed += (_, __) => _cts?.Cancel();
        }

        private void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            // CallerMemberName fills in the caller, for example "ThumbSize" when called from its
            // setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void SizeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ThumbSize = e.NewValue;
        }

        // ----- Miniaturas -----

        private async Task GenerateMissingThumbsAsync()
        {
            // Skips items that already have a thumbnail or have failed before; a failed item is
            // retried only after Failed is reset, as the "thumbnail only" delete does.
            var pending = _group.Items.Where(i => i.Thumbnail == null && !i.Failed).ToList();
            // Returns before creating a token source, so _cts keeps its previous value when
            // nothing is pending.
            if (pending.Count == 0) return;

            _cts = new CancellationTokenSource();
            var ct = _cts.Token;
            int done = 0;
            int total = pending.Count;
            // Limits rendering to three concurrent calls; the rest wait in WaitAsync. The
            // semaphore is disposed only after WhenAll has finished.
            using var sem = new SemaphoreSlim(3);
            StatusText.Text = Loc.F("St_Generando", 0, total);

            // Select is lazy; the lambdas start when Task.WhenAll enumerates them.
            var tasks = pending.Select(async item =>
            {
                // The wait sits outside the try, so a cancellation while waiting skips the finally
                // and never releases a slot it did not take.
                await sem.WaitAsync(ct);
                try
                {
                    var thumb = await StlThumbnailRenderer.GetThumbnailAsync(item, ThumbRenderSize, Dispatcher, ct);
                    // A render that completes after the window closed is discarded instead of
                    // changing the item.
                    if (ct.IsCancellationRequested) return;
                    // A null result marks the item Failed, so later pending scans skip it.
                    if (thumb != null) item.Thumbnail = thumb; else item.Failed = true;
                }
                catch (OperationCanceledException) { return; }
                catch { item.Failed = true; }
                finally
                {
                    sem.Release();
                    // Continuations resume on the UI thread that started the lambdas, so the
                    // counter and StatusText change there one at a time. Example: with 10 pending,
                    // the third completion shows 3 of 10.
                    done++;
                    if (!ct.IsCancellationRequested)
                        StatusText.Text = Loc.F("St_Generando", done, total);
                }
            });

            // Cancelled waits surface here and are swallowed; every other exception was already
            // caught per item.
            try { await Task.WhenAll(tasks); } catch (OperationCanceledException) { }
            // The help text replaces the counter only when the run finished without the window
            // closing.
            if (!ct.IsCancellationRequested)
                StatusText.Text = Loc.T("Folder_StatusHelp");
        }

        // ----- Acciones por modelo -----

        private static StlItem? ItemFrom(object? sender) =>
            (sender as FrameworkElement)?.DataContext as StlItem;

        /// <summary>
        /// A context-menu item has no item as its own DataContext, so the model is read from the
        /// element the menu opened on; returns null for any other sender shape.
        /// </summary>
        private static StlItem? ItemFromMenu(object? sender)
        {
            if (sender is MenuItem mi && mi.Parent is ContextMenu cm && cm.PlacementTarget is FrameworkElement fe)
                return fe.DataContext as StlItem;
            return null;
        }

        private void Abrir_Click(object sender, RoutedEventArgs e)
        {
            // Buttons in the item template inherit the StlItem as DataContext; a null result means
            // the click came from outside an item.
            var item = ItemFrom(sender);
            if (item is null) return;
            // The action reports its messages to this window's status bar.
            StlActions.OpenInDefaultApp(item, this, s => StatusText.Text = s);
        }

        private void Importar_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFrom(sender);
            if (item is null) return;
            StlActions.ImportIntoSlicer(item, this, s => StatusText.Text = s);
        }

        private void Fav_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFrom(sender);
            if (item is null) return;
            // Favorites are a PRO feature; when Require returns false, the toggle is skipped.
            if (!ProWindow.Require(Loc.T("Feat_Favoritos"), this)) return;
            item.ToggleFavorite();
        }

        private void Zoom_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFrom(sender);
            if (item is null) return;
            // The callback runs when the zoom window reports a deletion.
            var win = new ZoomWindow(item, () =>
            {
                // "Solo miniatura": el archivo sigue, solo se vuelve a generar la miniatura
                if (item.SourceExists) { _ = GenerateMissingThumbsAsync(); return; }
                // The source file is gone, so the item leaves the group exactly as a recycle-bin
                // delete would.
                _group.Items.Remove(item);
                _onItemDeleted?.Invoke(item);
                SubtituloText.Text = Loc.F("Folder_Subtitulo", _group.Count, _group.SizeText);
                if (_group.Count == 0) Close();
            });
            win.Owner = this;
            // Modal, so the callback runs before this handler returns.
            win.ShowDialog();
        }

        private async void Borrar_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFrom(sender);
            if (item is null) return;
            var dlg = new BorrarWindow(item.FileName) { Owner = this };
            // Cancelling or closing the dialog leaves the file, the cache and the list untouched.
            if (dlg.ShowDialog() != true) return;

            if (dlg.Resultado == BorrarResultado.SoloMiniatura)
            {
                // Clears the cached images for both sizes before regenerating.
                StlThumbnailRenderer.DeleteCache(item, ThumbRenderSize, HiResSize);
                // Resetting Failed lets an item that failed earlier render again; clearing
                // Thumbnail drops the old image while the new one renders.
                item.Failed = false;
                item.Thumbnail = null;
                StatusText.Text = Loc.F("St_RegenMini", item.FileName);
                try
                {
                    // No token is used, so closing the window does not cancel this single render.
                    var thumb = await StlThumbnailRenderer.GetThumbnailAsync(item, ThumbRenderSize, Dispatcher, CancellationToken.None);
                    if (thumb != null) item.Thumbnail = thumb; else item.Failed = true;
                    StatusText.Text = Loc.T("St_MiniRegen");
                }
                catch { item.Failed = true; }
            }
            else if (dlg.Resultado == BorrarResultado.MiniaturaYArchivo)
            {
                try
                {
                    // Sends the file to the Recycle Bin and shows system dialogs only on errors;
                    // if this throws, the item and its cache stay as they were.
                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(
                        item.FullPath,
                        Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                        Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    // The cache and the list change only after the delete has succeeded.
                    StlThumbnailRenderer.DeleteCache(item, ThumbRenderSize, HiResSize);
                    _group.Items.Remove(item);
                    _onItemDeleted?.Invoke(item);
                    SubtituloText.Text = Loc.F("Folder_Subtitulo", _group.Count, _group.SizeText);
                    StatusText.Text = Loc.F("Folder_Papelera", item.FileName);
                    if (_group.Count == 0) Close();
                }
                catch (System.Exception ex)
                {
                    // The message includes the exception text.
                    System.Windows.MessageBox.Show(this, Loc.F("Dlg_NoBorrar", ex.Message), "Total STL + 3MF Viewer");
                }
            }
        }

        // ----- Menú contextual del clic derecho -----

        private void MenuAbrir_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFromMenu(sender);
            if (item is null) return;
            StlActions.OpenInDefaultApp(item, this, s => StatusText.Text = s);
        }

        private void MenuImportar_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFromMenu(sender);
            if (item is null) return;
            StlActions.ImportIntoSlicer(item, this, s => StatusText.Text = s);
        }

        private void MenuMover_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFromMenu(sender);
            // Items inside a zip are not loose files, so they cannot be moved and are ignored.
            if (item is null || item.IsInZip) return;
            // The current folder, or an empty string when there is none, is passed to the dialog.
            var actual = Path.GetDirectoryName(item.FullPath) ?? string.Empty;
            var dlg = new MoverWindow(item.FileName, false, actual) { Owner = this };
            if (dlg.ShowDialog() != true || string.IsNullOrEmpty(dlg.Destino)) return;
            // The destination keeps the original file name.
            var destino = Path.Combine(dlg.Destino, item.FileName);
            // Refuses with a warning when a file or folder of that name already exists at the
            // destination, instead of letting File.Move fail or collide.
            if (File.Exists(destino) || Directory.Exists(destino))
            {
                System.Windows.MessageBox.Show(this, Loc.F("Mover_Existe", item.FileName),
                    "Total STL + 3MF Viewer", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            try
            {
                // Creates the destination folder if it is missing; if it already exists this does
                // nothing.
                Directory.CreateDirectory(dlg.Destino);
                File.Move(item.FullPath, destino);
                // This window's own list is not updated after a move; the owner is notified and
                // the window closes.
                _onChanged?.Invoke();
                // Avisamos el cambio y cerramos esta ventana
                Close();
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(this, Loc.F("Mover_Error", ex.Message),
                    "Total STL + 3MF Viewer", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }
        }

        private void MenuAbrirCarpeta_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFromMenu(sender);
            if (item is null) return;
            try
            {
                // explorer /select opens the containing folder with the file highlighted; the path
                // is quoted so spaces survive. LinkPath is used here rather than FullPath.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer.exe", $"/select,\"{item.LinkPath}\"")
                { UseShellExecute = true });
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(this, Loc.F("Dlg_NoAbrirCarpeta", ex.Message), "Total STL + 3MF Viewer");
            }
        }

        private void MenuCopiarRuta_Click(object sender, RoutedEventArgs e)
        {
            var item = ItemFromMenu(sender);
            if (item is null) return;
            try
            {
                // Clipboard failures are ignored; the status message appears only on success.
                System.Windows.Clipboard.SetText(item.LinkPath);
                StatusText.Text = Loc.T("St_RutaCopiada");
            }
            catch { }
        }

        private async void ExportarPdf_Click(object sender, RoutedEventArgs e)
        {
            if (!ProWindow.Require(Loc.T("Feat_Pdf"), this)) return;
            // Only items that already have a thumbnail are exported; items still rendering or
            // failed are left out.
            var listos = _group.Items.Where(i => i.Thumbnail != null).ToList();
            if (listos.Count == 0)
            {
                System.Windows.MessageBox.Show(this, Loc.T("Dlg_SinMiniaturas"), "Total STL + 3MF Viewer");
                return;
            }
            var dlg = new Microsoft.Win32.OpenFolderDialog { Title = Loc.T("Dlg_DestinoPdf") };
            if (dlg.ShowDialog() != true) return;
            // Name pattern TotalSTL_<folder>_<yyyyMMdd>_<HHmm>.pdf, so two exports in the same
            // minute target the same file name.
            var archivo = System.IO.Path.Combine(dlg.FolderName,
                $"TotalSTL_{_group.FolderName}_{DateTime.Now:yyyyMMdd_HHmm}.pdf");
            StatusText.Text = Loc.T("St_GenPdf");
            try
            {
                // Yielding lets the status text render before Export runs synchronously on the UI
                // thread.
                await System.Threading.Tasks.Task.Yield();   // que el cursor se muestre ocupado
                PdfExporter.Export(listos, archivo);
                StatusText.Text = Loc.F("St_PdfHecho", archivo);
                // On Yes the PDF is opened through the shell with its default application.
                if (System.Windows.MessageBox.Show(this,
                        Loc.F("Dlg_PdfOk", archivo),
                        "Total STL + 3MF Viewer", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Information)
                    == System.Windows.MessageBoxResult.Yes)
                    Launcher.OpenUrl(archivo);
            }
            catch (System.Exception ex)
            {
                StatusText.Text = Loc.T("St_PdfError");
                System.Windows.MessageBox.Show(this, Loc.F("Dlg_PdfError", ex.Message), "Total STL + 3MF Viewer");
            }
        }

        private async void ExportarWeb_Click(object sender, RoutedEventArgs e)
        {
            if (!ProWindow.Require(Loc.T("Feat_Web"), this)) return;
            var listos = _group.Items.Where(i => i.Thumbnail != null).ToList();
            if (listos.Count == 0)
            {
                System.Windows.MessageBox.Show(this, Loc.T("Dlg_SinMiniaturas"), "Total STL + 3MF Viewer");
                return;
            }
            var dlg = new Microsoft.Win32.OpenFolderDialog { Title = Loc.T("Dlg_DestinoWeb") };
            if (dlg.ShowDialog() != true) return;
            StatusText.Text = Loc.T("St_GenWeb");
            try
            {
                // The web export runs on the thread pool so the window stays responsive; it
                // returns the index path, which is shown and can be opened.
                var index = await System.Threading.Tasks.Task.Run(() => WebExporter.Export(listos, dlg.FolderName));
                StatusText.Text = Loc.F("St_WebHecho", index);
                if (System.Windows.MessageBox.Show(this,
                        Loc.F("Dlg_WebOk", index),
                        "Total STL + 3MF Viewer", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Information)
                    == System.Windows.MessageBoxResult.Yes)
                    Launcher.OpenUrl(index);
            }
            catch (System.Exception ex)
            {
                StatusText.Text = Loc.T("St_WebError");
                System.Windows.MessageBox.Show(this, Loc.F("Dlg_WebError", ex.Message), "Total STL + 3MF Viewer");
            }
        }


        // ----- Arrastrar el .stl o .3mf hacia un slicer instalado (drag & drop) -----

        private void Thumb_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Window-relative position, compared against later positions in Thumb_MouseMove.
            _dragStart = e.GetPosition(null);
        }

        private void Thumb_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed) return;
            // A drag starts only once the pointer moves at least the system minimum drag distance
            // on either axis.
            var diff = e.GetPosition(null) - _dragStart;
            if (Math.Abs(diff.X) < System.Windows.SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(diff.Y) < System.Windows.SystemParameters.MinimumVerticalDragDistance) return;
            if (sender is not FrameworkElement fe) return;
            if (fe.DataContext is not StlItem item) return;
            if (!item.SourceExists) return;
            if (!item.Extension.Equals(".stl", StringComparison.OrdinalIgnoreCase) &&
                !item.Extension.Equals(".3mf", StringComparison.OrdinalIgnoreCase)) return;
            // Returns a real file path on disk for the item, including items held inside a zip; an
            // empty result cancels the drag.
            string physical = TempExtractor.EnsurePhysicalPath(item);
            if (string.IsNullOrEmpty(physical)) return;
            try
            {
                var data = new System.Windows.DataObject(System.Windows.DataFormats.FileDrop, new[] { physical });
                // Offers the file as a copy-only file drop; DoDragDrop blocks until the drop ends,
                // and any failure is ignored.
                System.Windows.DragDrop.DoDragDrop(fe, data, System.Windows.DragDropEffects.Copy);
            }
            catch { }
        }

        // ----- Ventana -----

        private void Header_Drag(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the mouse button held down, so it is called only while the button is
            // pressed.
            if (e.ButtonState == MouseButtonState.Pressed) DragMove();
        }

        private void Cerrar_Click(object sender, RoutedEventArgs e) => Close();

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window, and the Closed handler then cancels any thumbnail run
            // still going.
            if (e.Key == Key.Escape) Close();
        }
    }
}
