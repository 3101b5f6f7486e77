/*
 * Lists STL and 3MF models in a grid, one folder level at a time under a chosen root folder, and
 * can step inside ZIP archives one internal folder at a time. The fields _rootFolder, _diskDir,
 * _navZip, _navZipDir and _hidden hold the navigation state that every handler shares. Each
 * navigation entry point cancels the previous _cts, sets that state and calls LoadViewAsync, which
 * refills _cards and _allItems and then renders thumbnails, at most three at once. Card handlers
 * open, import, drag, move, delete, favorite and re-icon the item under a button or context menu,
 * and other handlers export catalogues and manage theme, language, license display and settings. A
 * WM_GETMINMAXINFO hook keeps the maximized window within the monitor work area.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Navigation;
using Microsoft.Win32;
using WpfPoint = System.Windows.Point;

namespace TotalStl3mfViewer;

public partial class MainWindow : Window, INotifyPropertyChanged
{
    /// <summary>
    /// Display order is the order the loaders add cards: at disk level folders, then ZIPs, then
    /// models; inside a ZIP, folders then models. The collection is only cleared and refilled,
    /// never replaced, so _view stays bound to it.
    /// </summary>
    private readonly ObservableCollection<object> _cards = new(); // StlFolderGroup | DiskNavCard | ZipNavCard | StlItem
    /// <summary>
    /// Kept in step with the StlItem entries of _cards. It feeds thumbnail generation, the item
    /// counts in the status text and both exports, and only its items with a rendered thumbnail are
    /// exported.
    /// </summary>
    private readonly List<StlItem> _allItems = new();             // solo modelos (para exportar/pdf)
    /// <summary>
    /// The default view over _cards, with FilterCard attached. It must be refreshed after
    /// _searchText changes, because the filter reads that field directly.
    /// </summary>
    private readonly ICollectionView _view;
    private readonly AppSettings _settings;
    /// <summary>
    /// Entering a ZIP leaves _diskDir untouched, so the breadcrumb can still show the disk path
    /// that leads to the archive.
    /// </summary>
    private string? _navZip;      // null = navegando carpeta de disco; si no, ruta del ZIP abierto
    /// <summary>
    /// Uses '/' separators with no trailing slash, for example "a/b". BuildZipCards appends the
    /// final '/' itself to build the entry prefix.
    /// </summary>
    private string _navZipDir = string.Empty; // carpeta actual dentro del ZIP ("" = raíz)
    /// <summary>
    /// Holds full paths. EnumerateDiskLevel, BuildZipCards and OpenFolderWindowFor all filter on
    /// it, and only ScanFolderAsync clears it, so a hidden model stays hidden until a new root
    /// scan.
    /// </summary>
    private readonly HashSet<string> _hidden = new(); // modelos ocultos dentro de ZIP tras "Borrar sólo archivo"
    /// <summary>
    /// Every StlItem built at disk level gets this as its base, and the "from" labels and
    /// breadcrumbs are relative to it.
    /// </summary>
    private string _rootFolder = string.Empty;  // raíz del escaneo
    /// <summary>
    /// Set equal to _rootFolder by ScanFolderAsync. Only NavigateDiskAsync moves it afterwards.
    /// </summary>
    private string _diskDir = string.Empty;     // carpeta de disco actual
    /// <summary>
    /// One source per load. Every navigation cancels the previous one first, so an older
    /// enumeration or thumbnail run stops and cannot write its results over the new view.
    /// </summary>
    private CancellationTokenSource? _cts;
    private string _searchText = string.Empty;
    /// <summary>
    /// Starting value only; the constructor replaces it with the saved size.
    /// </summary>
    private double _thumbSize = 190;
    /// <summary>
    /// When set, ReloadCurrentAsync shows favorites instead of the current folder. ScanFolderAsync
    /// turns it off.
    /// </summary>
    private bool _onlyFavorites;
    /// <summary>
    /// Used as the caption of every message box in this window.
    /// </summary>
    private const string Marca = "Total STL + 3MF Viewer";
    /// <summary>
    /// Also one of the two cache sizes that Borrar_Click deletes, so the cached thumbnails at this
    /// size are discarded together with the 800 size.
    /// </summary>
    private const int ThumbRenderSize = 320; // tamaño de render/caché (nitidez al agrandar la miniatura)

    public MainWindow()
    {
        // Controls exist only after this call, which is why the slider, grid and footer are
        // touched after it.
        InitializeComponent();
        DataContext = this;
        // Loaded before any control is set from it. Any ValueChanged the slider raises during
        // InitializeComponent therefore sees a null _settings, which SizeSlider_ValueChanged
        // checks for.
        _settings = AppSettings.Load();
        ThumbSize = _settings.ThumbSize;
        // Setting the slider raises SizeSlider_ValueChanged, which writes the same value back into
        // ThumbSize and _settings.
        SizeSlider.Value = _settings.ThumbSize;
        // The saved theme string is applied before the window shows. SaveSettings later writes it
        // back as "Light" or "Dark".
        ThemeManager.Apply(ThemeManager.Parse(_settings.Theme));

        // The filter is attached before the grid binds, so the first bound items are already
        // filtered.
        _view = CollectionViewSource.GetDefaultView(_cards);
        _view.Filter = FilterCard;
        StlGrid.ItemsSource = _view;

        FooterVersion.Text = "v" + Launcher.Version;

        // The import setting is copied once, at construction.
        StlActions.ImportKeystrokes = _settings.ImportKeystrokes;

        // The first scan waits for Loaded so that controls and resources are ready. Closing saves
        // the thumbnail size and theme through SaveSettings.
        Loaded += MainWindow_Loaded;
        Closing += (_, _) => SaveSettings();
    }

    // ===================================================================
    // MAXIMIZAR RESPETANDO EL ÁREA DE TRABAJO DEL MONITOR (ventana sin borde)
    // ===================================================================
    private const int WM_GETMINMAXINFO = 0x0024;
    /// <summary>
    /// Makes MonitorFromWindow return the monitor nearest the window instead of zero when the
    /// window lies on no monitor.
    /// </summary>
    private const int MONITOR_DEFAULTTONEAREST = 0x00000002;

    /// <summary>
    /// Win32 import that finds which monitor the window is on.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "MonitorFromWindow")]
    private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

    /// <summary>
    /// Win32 import that fills a MONITORINFO with the monitor rectangle and its work area.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetMonitorInfo")]
    private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

    /// <summary>
    /// The HWND exists only from this point on, so the message hook cannot be added in the
    /// constructor.
    /// </summary>
    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);
        HwndSource.FromHwnd(new WindowInteropHelper(this).Handle)?.AddHook(WindowProc);
    }

    /// <summary>
    /// Only WM_GETMINMAXINFO is handled; every other message goes on to the default processing.
    /// Setting handled stops WPF from processing this message after the hook has filled the
    /// structure.
    /// </summary>
    private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_GETMINMAXINFO)
        {
            WmGetMinMaxInfo(hwnd, lParam);
            handled = true;
        }
        return IntPtr.Zero;
    }

    /// <summary>
    /// Reads MINMAXINFO from lParam and sets the maximized position, relative to the monitor
    /// origin, and the maximized size from the work area. Example: a monitor at 1920,0–3840,1080
    /// with a 40-pixel taskbar at the bottom has the work area 1920,0–3840,1040, so ptMaxPosition
    /// becomes (0,0) and ptMaxSize becomes (1920,1040). If no monitor is found, the structure is
    /// written back unchanged.
    /// </summary>
    private void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
    {
        var mmi = Marshal.PtrToStructure<MINMAXINFO>(lParam);
        var monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
        if (monitor != IntPtr.Zero)
        {
            // GetMonitorInfo needs cbSize set to the structure size, or it fails.
            var info = new MONITORINFO { cbSize = Marshal.SizeOf(typeof(MONITORINFO)) };
            GetMonitorInfo(monitor, ref info);
            var work = info.rcWork;
            var mon = info.rcMonitor;
            // Both rectangles are in virtual-screen coordinates, but ptMaxPosition is relative to
            // the monitor, so the monitor origin is subtracted.
            mmi.ptMaxPosition.X = work.Left - mon.Left;
            mmi.ptMaxPosition.Y = work.Top - mon.Top;
            mmi.ptMaxSize.X = work.Right - work.Left;
            mmi.ptMaxSize.Y = work.Bottom - work.Top;
            // The minimum tracking size comes from the window's MinWidth and MinHeight, cast to
            // whole pixels.
            mmi.ptMinTrackSize.X = (int)MinWidth;
            mmi.ptMinTrackSize.Y = (int)MinHeight;
        }
        // Copies the changed structure back into the buffer that the system passed in.
        Marshal.StructureToPtr(mmi, lParam, true);
    }

    /// <summary>
    /// The field order matches the Win32 MINMAXINFO layout. C# structs use sequential layout by
    /// default, so marshalling maps the fields one to one.
    /// </summary>
    private struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }

    /// <summary>
    /// Matches the Win32 MONITORINFO layout; cbSize has to stay first.
    /// </summary>
    private struct MONITORINFO
    {
        public int cbSize;
        public RECT rcMonitor;
        public RECT rcWork;
        public uint dwFlags;
    }

    /// <summary>
    /// Win32 POINT: two 32-bit coordinates.
    /// </summary>
    private struct POINT
    {
        public int X;
        public int Y;
    }

    /// <summary>
    /// Win32 RECT: edges in pixels; Right and Bottom are exclusive.
    /// </summary>
    private struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    // ===================================================================
    // PROPIEDADES ENLAZADAS
    // ===================================================================
    public double ThumbSize
    {
        get => _thumbSize;
        // Raises PropertyChanged on every set, even when the value is the same. The card templates
        // bind to this for their size.
        set { _thumbSize = value; OnPropertyChanged(nameof(ThumbSize)); }
    }

    private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
        // Called by hand so the maximize button glyph matches the starting window state.
        Window_StateChanged(this, EventArgs.Empty);
        UpdateThemeButton();
        UpdateLicenseStatus();
        // Rescans the last folder only if it still exists. Otherwise only the empty-state panel is
        // updated.
        if (!string.IsNullOrEmpty(_settings.LastFolder) && Directory.Exists(_settings.LastFolder))
        {
            await ScanFolderAsync(_settings.LastFolder);
        }
        else
        {
            UpdateEmptyState();
        }
        // ScanFolderAsync awaits loading and thumbnail rendering, so the update check starts only
        // after the whole first load has finished.
        await CheckUpdatesOnStartAsync(); // después del escaneo, para no demorarlo
    }

    /// <summary>
    /// Si está activado en Ayuda, busca en silencio una versión nueva y la muestra una sola vez
    /// (la guarda en NewsIgnoredVersion).
    /// </summary>
    private async Task CheckUpdatesOnStartAsync()
    {
        // Opt-in through settings; when it is off, no request is made.
        if (!_settings.CheckUpdatesOnStart) return;
        ReleaseInfo latest;
        try
        {
            var res = await Releases.CheckAsync();
            // A version already shown once is stored in NewsIgnoredVersion, so the same release
            // never opens the dialog twice.
            if (!res.HasUpdate || res.Latest.Version == _settings.NewsIgnoredVersion) return;
            latest = res.Latest;
        }
        catch { return; } // sin conexión o JSON inválido: nada que mostrar
        // The dialog is shown outside the try, so only the check itself is silenced, not errors
        // raised by the dialog.
        new UpdateWindow(latest) { Owner = this }.ShowDialog();
        // Saved right after the dialog closes, so the version counts as seen however the dialog
        // was closed.
        _settings.NewsIgnoredVersion = latest.Version;
        SaveSettings();
    }

    // ===================================================================
    // ESCANEO DE CARPETA
    // ===================================================================
    private async Task ScanFolderAsync(string folder)
    {
        // Cancels any running load or thumbnail pass before the root changes.
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
        var ct = _cts.Token;

        // A new root always starts in the normal folder view, with the favorites button reset.
        _onlyFavorites = false;
        UpdateFavFilterButton();
        FolderPathText.Text = folder;
        FolderPathText.Foreground = (Brush)FindResource("TextoPrimario");
        // Moves the folder to the top of the history and saves settings.
        AddRecentFolder(folder);
        _rootFolder = folder;
        _diskDir = folder;
        _navZip = null;
        _navZipDir = string.Empty;
        // Models hidden with "delete file" inside ZIPs come back only at this point.
        _hidden.Clear();
        _allItems.Clear();
        // Clears the grid at once, so the old root's cards vanish before the new enumeration
        // finishes.
        _cards.Clear();
        UpdateEmptyState();
        StatusText.Text = Loc.T("St_Buscando");

        // Loads the root level, since _diskDir was just set to the root.
        await LoadViewAsync(ct);
    }

    /// <summary>Enumera la carpeta de disco actual (subcarpetas + ZIPs + STL/3MF sueltos) y genera las miniaturas.</summary>
    private async Task LoadViewAsync(CancellationToken ct)
    {
        // Both lists are cleared here, so every caller gets a full rebuild, not an append.
        _cards.Clear();
        _allItems.Clear();

        var zipCount = 0;
        // At disk level the enumeration runs on the thread pool. Inside a ZIP, BuildZipCards runs
        // on the UI thread and fills the lists directly.
        if (_navZip == null)
        {
            (List<object> cards, List<StlItem> items, int zips) r;
            // If ct is already cancelled, Task.Run throws before starting. Once started, the
            // enumeration runs to the end, and its result is dropped by the check below.
            try { r = await Task.Run(() => EnumerateDiskLevel(_diskDir), ct); }
            catch (OperationCanceledException) { return; }
            catch (Exception ex) { StatusText.Text = Loc.F("St_ErrorLeer", ex.Message); return; }
            // A newer navigation has replaced this one, so its cards must not be added.
            if (ct.IsCancellationRequested) return;

            // Items are added before cards, so _allItems is complete when the grid shows the
            // cards.
            foreach (var it in r.items) _allItems.Add(it);
            foreach (var c in r.cards) _cards.Add(c);
            zipCount = r.zips;
        }
        else
        {
            BuildZipCards();
        }

        UpdateBreadcrumb();
        UpdateEmptyState();

        var items = _allItems.Count;
        // The ZIP hint appears only at disk level, since ZIPs are never listed inside a ZIP.
        var extra = _navZip == null && zipCount > 0 ? Loc.F("St_ZipsExplorar", zipCount) : "";
        StatusText.Text = Loc.F("St_Encontrados", items, extra);
        // A copy is passed so that later changes to _allItems, such as Fav_Click removing an item,
        // do not affect the rendering loop.
        await GenerateThumbnailsAsync(_allItems.ToList(), ct);
    }

    /// <summary>
    /// Nivel de disco actual (no recursivo): subcarpetas, ZIPs y STL/3MF sueltos.
    /// Las carpetas y ZIPs llevan el contenido recursivo en Count (para omitir las vacías).
    /// </summary>
    private (List<object> cards, List<StlItem> items, int zips) EnumerateDiskLevel(string dir)
    {
        // Subfolders are sorted by name, ZIPs by last write time (newest first) and loose models
        // by modification time (newest first), then joined in that order.
        var folders = new List<DiskNavCard>();
        var zipCards = new List<(DateTime, ZipNavCard)>();
        var items = new List<StlItem>();
        // Used only to count each subfolder's contents. Inaccessible entries and system files are
        // skipped rather than failing the count.
        var recursive = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true, AttributesToSkip = FileAttributes.System };
        var topOnly = new EnumerationOptions { RecurseSubdirectories = false, IgnoreInaccessible = true, AttributesToSkip = FileAttributes.System };

        // Ruta visible para la etiqueta "Desde" (relativa a la raíz elegida)
        var rel = Path.GetRelativePath(_rootFolder, dir);
        // Path.GetRelativePath returns "." when dir is the root itself, and that case gets the
        // root label instead.
        var relDisplay = rel == "." ? Loc.T("Root_Raiz") : rel;

        // Subcarpetas (recursivo para contar contenido)
        IEnumerable<string> subdirs;
        // An unreadable folder gives no subfolder cards instead of aborting the whole level.
        try { subdirs = Directory.EnumerateDirectories(dir); }
        catch { subdirs = Array.Empty<string>(); }

        foreach (var sub in subdirs)
        {
            // Each subfolder is walked recursively three times: once for .stl, once for .3mf and
            // once for .zip. The ZIP count includes archives whose models are never checked.
            int cnt = 0, zc = 0;
            try
            {
                // If counting throws, both counts stay 0 and the folder is dropped as empty.
                cnt = Directory.EnumerateFiles(sub, "*.stl", recursive).Count()
                    + Directory.EnumerateFiles(sub, "*.3mf", recursive).Count();
                zc = Directory.EnumerateFiles(sub, "*.zip", recursive).Count();
            }
            catch { }
            if (cnt == 0 && zc == 0) continue; // carpetas vacías: no se muestran
            DateTime dt;
            // DateTime.MinValue stands in when the time cannot be read, which sorts that card as
            // oldest.
            try { dt = Directory.GetLastWriteTimeUtc(sub); } catch { dt = DateTime.MinValue; }
            folders.Add(new DiskNavCard(sub, Path.GetFileName(sub), relDisplay, cnt, zc, dt));
        }

        // STL / 3MF sueltos en la raíz de esta carpeta (no recursivo)
        try
        {
            // Only files directly in this folder; deeper models show up through the subfolder
            // cards.
            foreach (var f in Directory.EnumerateFiles(dir, "*.stl", topOnly))
                items.Add(new StlItem(f, _rootFolder));
            foreach (var f in Directory.EnumerateFiles(dir, "*.3mf", topOnly))
                items.Add(new StlItem(f, _rootFolder));
        }
        catch { }
        // Models removed from the view through _hidden are filtered out here too, even for loose
        // files.
        items = items.Where(i => !_hidden.Contains(i.FullPath))
                     .OrderByDescending(i => i.Modified).ToList();

        // ZIPs de este nivel (se cuenta su contenido)
        try
        {
            // Every ZIP at this level is opened to count its models. An archive that fails to open
            // is skipped by the continue below.
            foreach (var zip in Directory.EnumerateFiles(dir, "*.zip", topOnly))
            {
                int cnt = 0;
                try
                {
                    // The archive is disposed at the end of each loop pass, so no handle stays
                    // open once the card is built.
                    using var z = ZipFile.OpenRead(zip);
                    foreach (var e in z.Entries)
                    {
                        // Zero-length entries, such as directory entries or empty files, are not
                        // counted.
                        if (e.Length == 0) continue;
                        var ext = Path.GetExtension(e.FullName);
                        if (ext.Equals(".stl", StringComparison.OrdinalIgnoreCase) ||
                            ext.Equals(".3mf", StringComparison.OrdinalIgnoreCase)) cnt++;
                    }
                }
                catch { continue; }
                // ZIPs with no .stl or .3mf entries get no card.
                if (cnt == 0) continue; // ZIPs vacíos: no se muestran

                DateTime dt;
                try { dt = File.GetLastWriteTimeUtc(zip); } catch { dt = DateTime.MinValue; }
                // An empty internal directory and isRoot mark a card that opens at the ZIP's root.
                zipCards.Add((dt, new ZipNavCard(zip, "", isRoot: true, Path.GetFileName(zip), relDisplay, cnt, dt)));
            }
        }
        catch { }

        var cards = new List<object>();
        // Folder names are compared without regard to case, so "b" and "B" sort together.
        foreach (var fo in folders.OrderBy(c => c.DisplayName, StringComparer.OrdinalIgnoreCase)) cards.Add(fo);
        foreach (var z in zipCards.OrderByDescending(z => z.Item1)) cards.Add(z.Item2);
        foreach (var it in items) cards.Add(it);
        // The ZIP count is the number of ZIP cards shown, not the number of archives found.
        return (cards, items, zipCards.Count);
    }

    // ===================================================================
    // NAVEGACIÓN EN DISCO / ZIP
    // ===================================================================
    private async Task NavigateAsync(string zip, string internalDir)
    {
        // Same cancel-then-load pattern as every other navigation entry point.
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
        var ct = _cts.Token;
        _navZip = zip;
        // A null internal directory is treated as the ZIP root.
        _navZipDir = internalDir ?? string.Empty;
        await LoadViewAsync(ct);
    }

    /// <summary>
    /// Switches back to disk mode. Breadcrumb links use this both to leave a ZIP and to climb the
    /// folder path.
    /// </summary>
    private async Task NavigateDiskAsync(string dir)
    {
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
        var ct = _cts.Token;
        _navZip = null;
        _navZipDir = string.Empty;
        // _rootFolder stays as it is, so relative labels and breadcrumbs are still built from the
        // original root.
        _diskDir = dir;
        await LoadViewAsync(ct);
    }

    /// <summary>
    /// Reloads without changing _diskDir, _navZip or _navZipDir. Icon changes, deletes and moves
    /// use it to redraw the same place.
    /// </summary>
    private async Task ReloadCurrentAsync()
    {
        // In favorites mode a reload rebuilds the favorites list instead of the folder.
        if (_onlyFavorites) { await ShowFavoritesAsync(); return; }
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
        await LoadViewAsync(_cts.Token);
    }

    /// <summary>
    /// Carpeta actual dentro del ZIP: subcarpetas directas (con (Cantidad)) + archivos de este nivel.
    /// Siempre entramos explícitamente a través de las carpetas.
    /// </summary>
    private void BuildZipCards()
    {
        // With the prefix ending in '/', "a/" matches "a/x.stl" but not "ab/x.stl".
        var prefix = _navZipDir.Length == 0 ? "" : _navZipDir + "/";
        var zipFileName = Path.GetFileName(_navZip!);

        // Carpetas directas y modelos de este nivel en una sola pasada por el ZIP
        var direct = new List<StlItem>();
        // Maps each direct subfolder name to the number of models below it at any depth and its
        // newest write time. Keys ignore case.
        var sub = new Dictionary<string, (int count, DateTime latest)>(StringComparer.OrdinalIgnoreCase);
        try
        {
            using var zip = ZipFile.OpenRead(_navZip!);
            foreach (var entry in zip.Entries)
            {
                if (entry.Length == 0) continue;
                var ext = Path.GetExtension(entry.FullName);
                if (!ext.Equals(".stl", StringComparison.OrdinalIgnoreCase) &&
                    !ext.Equals(".3mf", StringComparison.OrdinalIgnoreCase)) continue;
                // At the root the prefix is empty and every entry qualifies. Matching ignores
                // case, as the subfolder keys do.
                if (prefix.Length > 0 && !entry.FullName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) continue;
                var rest = entry.FullName.Substring(prefix.Length);
                // Example: with _navZipDir "a", the entry "a/b/c/x.stl" leaves "b/c/x.stl", so
                // slash is 1 and folder "b" gets one more model. The entry "a/y.stl" leaves
                // "y.stl", which has no slash and becomes an item at this level.
                int slash = rest.IndexOf('/');
                DateTime dt;
                try { dt = entry.LastWriteTime.UtcDateTime; } catch { dt = DateTime.MinValue; }
                if (slash < 0)
                {
                    var item = new StlItem(_navZip!, entry, _rootFolder);
                    if (!_hidden.Contains(item.FullPath)) direct.Add(item);
                }
                else
                {
                    var name = rest.Substring(0, slash);
                    // A missing key leaves old at its default of (0, DateTime.MinValue), so the
                    // first entry gives count 1 and its own time.
                    sub.TryGetValue(name, out var old);
                    sub[name] = (old.count + 1, dt > old.latest ? dt : old.latest);
                }
            }
        }
        catch { /* ZIP ilegible */ }
        // Label for the "from" line. '/' in the internal path is shown as '›', so "pack.zip" at
        // "a/b" becomes "pack.zip/a›b".
        var parentName = _navZipDir.Length == 0 ? zipFileName : zipFileName + "/" + _navZipDir.Replace('/', '›');

        foreach (var f in sub.OrderBy(k => k.Key, StringComparer.OrdinalIgnoreCase))
        {
            // The card's internal directory is the full path from the ZIP root, for example "a/b",
            // so NavigateAsync can enter it directly.
            var card = new ZipNavCard(_navZip!, prefix + f.Key, isRoot: false, f.Key, parentName, f.Value.count, f.Value.latest);
            _cards.Add(card);
        }
        // Models are listed newest first, and each is added to both lists so exports and counts
        // include it.
        foreach (var it in direct.OrderByDescending(i => i.Modified))
        {
            _allItems.Add(it);
            _cards.Add(it);
        }
    }

    // ===================================================================
    // GENERACIÓN DE MINIATURAS
    // ===================================================================
    private async Task GenerateThumbnailsAsync(List<StlItem> items, CancellationToken ct)
    {
        // With no models there is no progress window and no rendering.
        if (items.Count == 0)
        {
            StatusText.Text = Loc.T("St_NoModelos");
            return;
        }

        // The window is closed in the finally below, even when cancelled or failing.
        var progress = new ProgressWindow();
        progress.SetTotal(items.Count);
        progress.Show();
        var done = 0;
        // At most three thumbnails are rendered at a time.
        using var sem = new SemaphoreSlim(3); // limita paralelismo

        try
        {
            // Select is lazy, but Task.WhenAll enumerates it at once, which starts every item's
            // task.
            var tasks = items.Select(async item =>
            {
                // The wait sits outside the try, so a cancelled wait leaves without reaching the
                // Release in finally; only an acquired slot is ever released.
                await sem.WaitAsync(ct);
                try
                {
                    // The lambdas start on the UI thread, so their continuations come back on it,
                    // and the item and status updates below run there.
                    var img = await StlThumbnailRenderer.GetThumbnailAsync(item, ThumbRenderSize, Dispatcher, ct);
                    // After a cancel, the image is dropped so that an abandoned pass changes
                    // nothing.
                    if (ct.IsCancellationRequested) return;
                    if (img != null) item.Thumbnail = img;
                    else item.Failed = true;
                }
                catch (OperationCanceledException) { }
                catch { item.Failed = true; }
                finally
                {
                    // Released before the counter is updated, so the next waiting item can start
                    // without delay.
                    sem.Release();
                    // Counts finished items, whether they succeeded or failed, so the progress can
                    // reach the total.
                    var n = Interlocked.Increment(ref done);
                    // A cancelled pass stops writing progress, so it cannot overwrite the status
                    // of the new view.
                    if (!ct.IsCancellationRequested)
                    {
                        progress.SetProgress(n, items.Count);
                        StatusText.Text = Loc.F("St_Generando", n, items.Count);
                    }
                }
            });

            // Cancelled waits make WhenAll throw OperationCanceledException, which is treated as a
            // normal stop.
            try { await Task.WhenAll(tasks); }
            catch (OperationCanceledException) { }
        }
        finally { progress.Close(); }

        // A cancelled pass leaves the status line to the navigation that replaced it.
        if (ct.IsCancellationRequested) return;

        // Successful items are those not marked Failed. Items abandoned by a cancel would count as
        // well, but this line is reached only when not cancelled.
        var ok = items.Count(i => !i.Failed);
        if (_navZip == null)
        {
            // ZIPs are counted from the shown cards, which are all at disk level in this branch.
            var zips = _cards.OfType<ZipNavCard>().Count();
            var extra = zips > 0 ? Loc.F("St_ZipsExplorar", zips) : "";
            StatusText.Text = Loc.F("St_ResumenRaiz", _allItems.Count, extra, ok);
        }
        else
        {
            StatusText.Text = Loc.F("St_ResumenZip", Path.GetFileName(_navZip), _allItems.Count, ok);
        }
    }

    // ===================================================================
    // FILTRO Y BÚSQUEDA
    // ===================================================================
    private bool FilterCard(object obj)
    {
        // An empty or whitespace-only search shows every card.
        if (string.IsNullOrWhiteSpace(_searchText)) return true;
        // All matches are case-insensitive substring matches on the name or the relative
        // directory.
        if (obj is StlItem item)
            return item.FileName.Contains(_searchText, StringComparison.OrdinalIgnoreCase)
                || item.RelativeDir.Contains(_searchText, StringComparison.OrdinalIgnoreCase);
        // A folder group also matches when any of its models' file names match.
        if (obj is StlFolderGroup g)
            return g.FolderName.Contains(_searchText, StringComparison.OrdinalIgnoreCase)
                || g.RelativeDir.Contains(_searchText, StringComparison.OrdinalIgnoreCase)
                || g.Items.Any(i => i.FileName.Contains(_searchText, StringComparison.OrdinalIgnoreCase));
        if (obj is ZipNavCard z)
            return z.DisplayName.Contains(_searchText, StringComparison.OrdinalIgnoreCase)
                || z.RelativeDir.Contains(_searchText, StringComparison.OrdinalIgnoreCase);
        if (obj is DiskNavCard d)
            return d.DisplayName.Contains(_searchText, StringComparison.OrdinalIgnoreCase)
                || d.RelativeDir.Contains(_searchText, StringComparison.OrdinalIgnoreCase);
        // During a search, any other card type is hidden.
        return false;
    }

    // ===================================================================
    // EVENTOS DE UI
    // ===================================================================
    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Only stores the text; the view filter reads it on Refresh.
        _searchText = SearchBox.Text;
        SearchPlaceholder.Visibility = string.IsNullOrEmpty(_searchText) ? Visibility.Visible : Visibility.Collapsed;
        // Re-runs FilterCard over every card; the cards themselves are not rebuilt.
        _view.Refresh();
    }

    /// <summary>
    /// The dialog starts at the last folder only if that folder still exists.
    /// </summary>
    private async void ElegirCarpeta_Click(object sender, RoutedEventArgs e)
    {
        var dlg = new OpenFolderDialog { Title = Loc.T("Dlg_TituloElegir") };
        if (!string.IsNullOrEmpty(_settings.LastFolder) && Directory.Exists(_settings.LastFolder))
            dlg.InitialDirectory = _settings.LastFolder;

        if (dlg.ShowDialog() == true)
        {
            // Saved before scanning, so the choice survives even if the scan is interrupted.
            _settings.LastFolder = dlg.FolderName;
            SaveSettings();
            await ScanFolderAsync(dlg.FolderName);
        }
    }

    private void Historial_Click(object sender, RoutedEventArgs e)
    {
        var menu = new ContextMenu();
        // The menu is rebuilt on every click, so it always shows the saved history as it stands.
        if (_settings.RecentFolders.Count == 0)
        {
            menu.Items.Add(new MenuItem { Header = Loc.T("Dlg_Recientes_Vacio"), IsEnabled = false });
        }
        else
        {
            foreach (var f in _settings.RecentFolders)
            {
                // Each menu item's click handler keeps its own path.
                var folder = f;
                var mi = new MenuItem { Header = "📁  " + folder };
                mi.Click += async (_, _) =>
                {
                    // A vanished folder is removed from the history and reported, and no scan
                    // runs.
                    if (Directory.Exists(folder))
                    {
                        _settings.LastFolder = folder;
                        SaveSettings();
                        await ScanFolderAsync(folder);
                    }
                    else
                    {
                        _settings.RecentFolders.Remove(folder);
                        _settings.Save();
                        MessageBox.Show(Loc.F("Dlg_CarpetaNoExiste", folder), Marca);
                    }
                };
                menu.Items.Add(mi);
            }
            menu.Items.Add(new Separator());
            var clear = new MenuItem { Header = Loc.T("Dlg_LimpiarHistorial") };
            // Clearing saves at once; the open menu is not rebuilt.
            clear.Click += (_, _) => { _settings.RecentFolders.Clear(); _settings.Save(); };
            menu.Items.Add(clear);
        }
        // Opens the menu at the history button.
        menu.PlacementTarget = (Button)sender;
        menu.IsOpen = true;
    }

    /// <summary>
    /// Keeps the history most recent first, with no duplicates and at most 12 entries.
    /// </summary>
    private void AddRecentFolder(string folder)
    {
        // Duplicates are found regardless of case, so "C:\M" replaces "c:\m".
        _settings.RecentFolders.RemoveAll(f => string.Equals(f, folder, StringComparison.OrdinalIgnoreCase));
        _settings.RecentFolders.Insert(0, folder);
        // Example: a full list of 12 becomes 13 after the insert, and RemoveRange(12, 1) drops the
        // oldest.
        if (_settings.RecentFolders.Count > 12) _settings.RecentFolders.RemoveRange(12, _settings.RecentFolders.Count - 12);
        _settings.Save();
    }

    private async void Actualizar_Click(object sender, RoutedEventArgs e)
    {
        // Reloads the current place if a root is loaded and the current folder still exists.
        // Otherwise it falls back to rescanning the last folder, and does nothing if that is gone
        // too.
        if (!string.IsNullOrEmpty(_rootFolder) && Directory.Exists(_diskDir))
            await ReloadCurrentAsync();
        else if (!string.IsNullOrEmpty(_settings.LastFolder) && Directory.Exists(_settings.LastFolder))
            await ScanFolderAsync(_settings.LastFolder);
    }

    private void SizeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        ThumbSize = e.NewValue;
        // The null check covers slider events raised before the constructor assigns _settings.
        if (_settings != null) _settings.ThumbSize = e.NewValue;
    }

    // ===================================================================
    // FILTRO DE FAVORITOS
    // ===================================================================
    private async void FavFilter_Click(object sender, RoutedEventArgs e)
    {
        // Blocked unless the license check passes. The footer is updated afterwards because the
        // check may have just activated a license.
        if (!ProWindow.Require(Loc.T("Feat_Favoritos"), this)) return;
        UpdateLicenseStatus();
        // The toggle happens only after the license check passes, so a refused check leaves the
        // mode as it was.
        _onlyFavorites = !_onlyFavorites;
        UpdateFavFilterButton();
        // Leaving favorites mode goes through RefrescarActual. _onlyFavorites is already false at
        // that point, so the normal folder view is reloaded.
        if (_onlyFavorites) await ShowFavoritesAsync();
        else await RefrescarActual();
    }

    private void UpdateFavFilterButton()
    {
        FavFilterButton.Content = _onlyFavorites ? "\uE735" : "\uE734";
        FavFilterButton.Foreground = _onlyFavorites
            ? (Brush)FindResource("Dorado") : (Brush)FindResource("TextoPrimario");
    }

    /// <summary>Muestra todos los favoritos (solo los del equipo, busquen donde busquen).</summary>
    private async Task ShowFavoritesAsync()
    {
        // Uses the same cancellation as navigation, so entering favorites stops a folder load and
        // the reverse.
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
        var ct = _cts.Token;

        _cards.Clear();
        _allItems.Clear();
        // The breadcrumb is hidden because favorites can come from anywhere, not from one folder
        // path.
        BreadcrumbBar.Visibility = Visibility.Collapsed;

        var favs = new List<StlItem>();
        // File and ZIP checks run off the UI thread.
        try { favs = await Task.Run(() => BuildFavoriteItems(), ct); }
        catch (OperationCanceledException) { return; }
        // Results are dropped if another navigation started while the list was being built.
        if (ct.IsCancellationRequested) return;

        foreach (var it in favs) { _allItems.Add(it); _cards.Add(it); }
        UpdateEmptyState();

        StatusText.Text = Loc.F("St_Favoritos", favs.Count);
        // Thumbnails are rendered the same way as for a folder, with the same limit of three at
        // once.
        await GenerateThumbnailsAsync(_allItems.ToList(), ct);
    }

    /// <summary>Instancias de la lista de favoritos que siguen existiendo.</summary>
    private List<StlItem> BuildFavoriteItems()
    {
        // Favorites whose file, ZIP or entry no longer exists are skipped silently.
        var list = new List<StlItem>();
        foreach (var path in UserData.AllFavorites())
        {
            try
            {
                // A ZIP entry is stored as "<zip path>!<entry name>". Requiring sep > 0 keeps a
                // path that starts with ".zip!" on the plain-file branch.
                int sep = path.IndexOf(".zip!", StringComparison.OrdinalIgnoreCase);
                if (sep > 0) // entrada dentro de un ZIP: "ruta.zip!entrada.stl"
                {
                    // sep + 4 keeps the ".zip" extension and sep + 5 skips the '!'. For example,
                    // "C:\m\p.zip!d/a.stl" splits into "C:\m\p.zip" and "d/a.stl".
                    var zip = path.Substring(0, sep + 4);
                    var entryName = path.Substring(sep + 5);
                    if (!File.Exists(zip)) continue;
                    using var z = ZipFile.OpenRead(zip);
                    // Exact lookup first, then a search that ignores case.
                    var entry = z.GetEntry(entryName)
                        ?? z.Entries.FirstOrDefault(en => en.FullName.Equals(entryName, StringComparison.OrdinalIgnoreCase));
                    if (entry == null) continue;
                    // ZIP favorites use the archive's own folder as their base, whatever the
                    // current root is.
                    var groupDir = Path.GetDirectoryName(zip) ?? zip;
                    list.Add(new StlItem(zip, entry, groupDir));
                }
                else
                {
                    if (!File.Exists(path)) continue;
                    var groupDir = Path.GetDirectoryName(path) ?? path;
                    // A favorite under the current root keeps a path relative to it; any other
                    // uses its own folder.
                    var rootFor = !string.IsNullOrEmpty(_rootFolder) && path.StartsWith(_rootFolder, StringComparison.OrdinalIgnoreCase)
                        ? _rootFolder : groupDir;
                    list.Add(new StlItem(path, rootFor));
                }
            }
            catch { }
        }
        // Favorites are listed by file name, ignoring case.
        return list.OrderBy(i => i.FileName, StringComparer.OrdinalIgnoreCase).ToList();
    }

    private void Fav_Click(object sender, RoutedEventArgs e)
    {
        // Only works when the button sits on a model card.
        if (sender is not Button b || b.DataContext is not StlItem item) return;
        // The license is checked on every toggle, not once per session.
        if (!ProWindow.Require(Loc.T("Feat_Favoritos"), this)) return;
        UpdateLicenseStatus();
        item.ToggleFavorite();
        // En "sólo favoritos": si acaba de dejar de serlo, se saca de la vista
        if (_onlyFavorites && !item.IsFavorite)
        {
            // In favorites mode, removing the favorite also removes the card at once, without a
            // reload.
            _cards.Remove(item);
            _allItems.Remove(item);
            UpdateEmptyState();
        }
    }

    // ===================================================================
    // CONVERSOR 3MF → STL
    // ===================================================================
    private void Convert_Click(object sender, RoutedEventArgs e)
    {
        // Blocked behind the license check; conversion progress is reported in the status line.
        if (!ProWindow.Require(Loc.T("Feat_Conversor"), this)) return;
        UpdateLicenseStatus();
        ConverterUi.PickAndConvert(this, s => StatusText.Text = s);
    }

    // ===================================================================
    // EMOJI PERSONALIZADO POR CARPETA
    // ===================================================================
    private async void MenuCambiarIconoDisk_Click(object sender, RoutedEventArgs e)
    {
        // The card comes from the context menu's target. Nothing happens if the menu was not
        // opened on a disk folder card.
        var c = DiskCardFromMenu(sender);
        if (c == null) return;
        var dlg = new EmojiPickerWindow(c.CustomIcon) { Owner = this };
        if (dlg.ShowDialog() == true)
        {
            // The icon is stored under the folder path, and the reload rebuilds the cards so they
            // show it.
            UserData.SetFolderIcon(c.DirPath, dlg.SelectedEmoji);
            await ReloadCurrentAsync();
        }
    }

    private async void MenuCambiarIconoZip_Click(object sender, RoutedEventArgs e)
    {
        var c = ZipCardFromMenu(sender);
        if (c == null) return;
        var dlg = new EmojiPickerWindow(c.CustomIcon) { Owner = this };
        if (dlg.ShowDialog() == true)
        {
            // ZIP cards store their icon under the card's IconKey, not a disk path.
            UserData.SetFolderIcon(c.IconKey, dlg.SelectedEmoji);
            await ReloadCurrentAsync();
        }
    }

    /// <summary>
    /// Follows MenuItem → ContextMenu → PlacementTarget → DataContext. The result is null if any
    /// link is missing or the card is of another type. DiskCardFromMenu, GroupFromMenu and
    /// ItemFromMenu use the same chain.
    /// </summary>
    private static ZipNavCard? ZipCardFromMenu(object sender)
        => sender is MenuItem mi && mi.Parent is ContextMenu cm
           && cm.PlacementTarget is FrameworkElement fe ? fe.DataContext as ZipNavCard : null;

    // Compra: abre el link de mercadopago
    private void ComprarMP_Click(object sender, RoutedEventArgs e)
        => Launcher.OpenUrl("https://mpago.la/PAYMENT_LINK_ID");

    // Compra: abre el link de paypal
    private void ComprarPP_Click(object sender, RoutedEventArgs e)
        => Launcher.OpenUrl("https://www.paypal.com/ncp/payment/PAYMENT_LINK_ID");

    // ===================================================================
    // INTERACCIONES CON TARJETAS STL
    // ===================================================================
    private void Abrir_Click(object sender, RoutedEventArgs e)
    {
        // Messages from opening the model go to the status line.
        if (sender is Button b && b.DataContext is StlItem item)
            StlActions.OpenInDefaultApp(item, this, s => StatusText.Text = s);
    }

    private void Importar_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button b && b.DataContext is StlItem item)
            StlActions.ImportIntoSlicer(item, this, s => StatusText.Text = s);
    }

    // Arrastrar la miniatura: arma el modelo (extrayendo si está en un ZIP) y
    // lo suelta como archivo en la ventana de destino.
    private WpfPoint _dragStart;

    /// <summary>
    /// Stored in window coordinates, so MouseMove can measure how far the pointer has moved.
    /// </summary>
    private void Thumb_MouseDown(object sender, MouseButtonEventArgs e)
        => _dragStart = e.GetPosition(null);

    /// <summary>
    /// Starts a file drag once the pointer has moved past the system drag threshold with the left
    /// button held.
    /// </summary>
    private void Thumb_MouseMove(object sender, MouseEventArgs e)
    {
        // Plain hovering never starts a drag.
        if (e.LeftButton != MouseButtonState.Pressed) return;
        // Moving past the threshold on either axis is enough to start.
        var delta = e.GetPosition(null) - _dragStart;
        if (Math.Abs(delta.X) < SystemParameters.MinimumHorizontalDragDistance &&
            Math.Abs(delta.Y) < SystemParameters.MinimumVerticalDragDistance) return;
        // Only model cards can be dragged.
        if (sender is not FrameworkElement fe || fe.DataContext is not StlItem item) return;
        if (!EsArrastrable(item)) return;
        // The file-drop format needs a real file, so a ZIP entry is first turned into a file on
        // disk. An empty result cancels the drag.
        var path = TempExtractor.EnsurePhysicalPath(item);
        if (string.IsNullOrEmpty(path)) return;
        try
        {
            // One-file FileDrop payload, offered as a copy.
            var data = new DataObject(DataFormats.FileDrop, new[] { path });
            // Blocks until the drop ends. Drag failures are ignored.
            DragDrop.DoDragDrop(fe, data, DragDropEffects.Copy);
        }
        catch { }
    }

    /// <summary>
    /// The source must still exist and the extension must be .stl or .3mf, ignoring case.
    /// </summary>
    private static bool EsArrastrable(StlItem item)
        => item.SourceExists && (item.Extension.Equals(".stl", StringComparison.OrdinalIgnoreCase)
           || item.Extension.Equals(".3mf", StringComparison.OrdinalIgnoreCase));
    private void MenuImportar_Click(object sender, RoutedEventArgs e)
    {
        var it = ItemFromMenu(sender);
        if (it != null) StlActions.ImportIntoSlicer(it, this, s => StatusText.Text = s);
    }

    private void AbrirCarpeta_Click(object sender, RoutedEventArgs e)
    {
        if ((sender as FrameworkElement)?.DataContext is StlFolderGroup g) OpenFolderWindow(g);
    }

    private void MenuVerCarpeta_Click(object sender, RoutedEventArgs e)
    {
        var g = GroupFromMenu(sender);
        if (g != null) OpenFolderWindow(g);
    }

    private void MenuAbrirCarpetaGrupo_Click(object sender, RoutedEventArgs e)
    {
        var g = GroupFromMenu(sender);
        if (g == null) return;
        try
        {
            // The path is quoted so folders with spaces open correctly.
            Process.Start(new ProcessStartInfo("explorer.exe", $"\"{g.FolderPath}\"") { UseShellExecute = true });
        }
        catch (Exception ex) { MessageBox.Show(Loc.F("Dlg_NoAbrirCarpeta", ex.Message), Marca); }
    }

    /// <summary>
    /// Modal. Deletes done in the folder window come back through OnFolderItemDeleted, and other
    /// changes through a refresh of the current view.
    /// </summary>
    private void OpenFolderWindow(StlFolderGroup g)
    {
        // The discard (_ =) lets the window's callback start the refresh without waiting for it.
        var win = new FolderWindow(g, OnFolderItemDeleted, () => _ = RefrescarActual()) { Owner = this };
        win.ShowDialog();
    }

    /// <summary>Entra dentro del ZIP (carpeta desde la raíz del ZIP, o subcarpeta desde donde se está).</summary>
    private async void ZipNav_Click(object sender, RoutedEventArgs e)
    {
        // Every step into a ZIP, root or subfolder, passes the license check.
        if ((sender as FrameworkElement)?.DataContext is not ZipNavCard c) return;
        // The ZIP feature gate: without it, nothing navigates.
        if (!ProWindow.Require(Loc.T("Feat_Zip"), this)) return;
        UpdateLicenseStatus();
        await NavigateAsync(c.ZipPath, c.InternalDir);
    }

    // ===================================================================
    // CARPETAS DE DISCO
    // ===================================================================
    private async void DiskNav_Click(object sender, RoutedEventArgs e)
    {
        // Disk folders open without a license check.
        if ((sender as FrameworkElement)?.DataContext is not DiskNavCard c) return;
        await NavigateDiskAsync(c.DirPath);
    }

    private void VerCarpetaDisk_Click(object sender, RoutedEventArgs e)
    {
        if ((sender as FrameworkElement)?.DataContext is DiskNavCard c) OpenFolderWindowFor(c.DirPath);
    }

    private void MenuVerCarpetaDisk_Click(object sender, RoutedEventArgs e)
    {
        var c = DiskCardFromMenu(sender);
        if (c != null) OpenFolderWindowFor(c.DirPath);
    }

    private void MenuAbrirCarpetaDisk_Click(object sender, RoutedEventArgs e)
    {
        var c = DiskCardFromMenu(sender);
        if (c == null) return;
        try
        {
            Process.Start(new ProcessStartInfo("explorer.exe", $"\"{c.DirPath}\"") { UseShellExecute = true });
        }
        catch (Exception ex) { MessageBox.Show(Loc.F("Dlg_NoAbrirCarpeta", ex.Message), Marca); }
    }

    private static DiskNavCard? DiskCardFromMenu(object sender)
        => sender is MenuItem mi && mi.Parent is ContextMenu cm
           && cm.PlacementTarget is FrameworkElement fe ? fe.DataContext as DiskNavCard : null;

    /// <summary>Ventana de gestión para una carpeta de disco (versión recursiva de los modelos).</summary>
    private void OpenFolderWindowFor(string dir)
    {
        // Unlike the grid, this walks the folder's whole tree at the moment the window opens.
        var recursive = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true, AttributesToSkip = FileAttributes.System };
        var modelos = new List<StlItem>();
        try
        {
            foreach (var f in Directory.EnumerateFiles(dir, "*.stl", recursive))
                modelos.Add(new StlItem(f, _rootFolder));
            foreach (var f in Directory.EnumerateFiles(dir, "*.3mf", recursive))
                modelos.Add(new StlItem(f, _rootFolder));
        }
        catch { }
        // Models hidden from ZIP deletes are excluded here as well, and the list is sorted newest
        // first.
        modelos = modelos.Where(i => !_hidden.Contains(i.FullPath))
                         .OrderByDescending(i => i.Modified).ToList();
        // A folder with no models shows a message instead of an empty window.
        if (modelos.Count == 0) { MessageBox.Show(this, Loc.T("St_NoModelos"), Marca); return; }

        // The group's relative directory is measured from the scan root.
        var group = new StlFolderGroup(dir, Path.GetRelativePath(_rootFolder, dir), modelos);
        // Changes in this window reload the current level, keeping the navigation.
        var win = new FolderWindow(group, OnFolderItemDeleted, () => _ = ReloadCurrentAsync()) { Owner = this };
        win.ShowDialog();
    }

    // ===================================================================
    // BREADCRUMB (ruta de navegación)
    // ===================================================================
    private void UpdateBreadcrumb()
    {
        // Rebuilt from scratch after every load.
        Breadcrumb.Inlines.Clear();

        var inZip = _navZip != null;
        // Trailing separators are removed so the folder name is found. For a drive root like
        // "C:\", GetFileName("C:") is empty and the full root path is shown instead.
        var rootName = Path.GetFileName(_rootFolder.TrimEnd('\\', '/'));
        if (string.IsNullOrEmpty(rootName)) rootName = _rootFolder;

        // Each crumb pairs its label with the disk path that its link opens.
        var crumbs = new List<(string text, string dirPath)> { ("🏠 " + rootName, _rootFolder) };
        // Example: root C:\m and current folder C:\m\a\b give "m" (C:\m), "a" (C:\m\a) and "b"
        // (C:\m\a\b).
        if (!PathEquals(_diskDir, _rootFolder))
        {
            var rel = Path.GetRelativePath(_rootFolder, _diskDir);
            var acc = _rootFolder;
            // Splits on both separators; empty and "." parts are skipped.
            foreach (var p in rel.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
            {
                if (string.IsNullOrEmpty(p) || p == ".") continue;
                acc = Path.Combine(acc, p);
                crumbs.Add(("📁 " + p, acc));
            }
        }

        for (int i = 0; i < crumbs.Count; i++)
        {
            if (i > 0) AddSep();
            // The last disk crumb is plain text only when not inside a ZIP; inside a ZIP it stays
            // a link back to that folder.
            bool isCurrent = !inZip && i == crumbs.Count - 1;
            AddDiskCrumb(crumbs[i].text, crumbs[i].dirPath, isCurrent);
        }

        // The ZIP crumb and the internal folder crumbs follow the disk path.
        if (inZip)
        {
            AddSep();
            var zipCurrent = _navZipDir.Length == 0;
            AddCrumb("📦 " + Path.GetFileName(_navZip!), _navZip!, string.Empty, zipCurrent);

            if (_navZipDir.Length > 0)
            {
                // Example: "x/y" gives crumbs "x" → "x" and "y" → "x/y", and the last one is the
                // current crumb.
                var segs = _navZipDir.Split('/');
                string acc = string.Empty;
                for (int i = 0; i < segs.Length; i++)
                {
                    acc = acc.Length == 0 ? segs[i] : acc + "/" + segs[i];
                    AddSep();
                    AddCrumb("📁 " + segs[i], _navZip!, acc, i == segs.Length - 1);
                }
            }
        }

        // La barra sólo aporta si hay a dónde volver
        var showBar = inZip || !PathEquals(_diskDir, _rootFolder);
        // The bar appears only when there is a level to go back to.
        BreadcrumbBar.Visibility = showBar ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Disk crumbs: the current one is bold text, and each other one is a link that opens that
    /// folder and leaves any ZIP.
    /// </summary>
    private void AddDiskCrumb(string text, string dirPath, bool isCurrent)
    {
        if (isCurrent)
        {
            // segmento actual: texto resaltado, sin enlace
            var run = new Run(text) { FontWeight = FontWeights.SemiBold, Foreground = (Brush)FindResource("TextoPrimario") };
            Breadcrumb.Inlines.Add(run);
        }
        else
        {
            var run = new Run(text) { Foreground = (Brush)FindResource("Verde") };
            var link = new Hyperlink(run) { Foreground = (Brush)FindResource("Verde"), TextDecorations = null, Cursor = Cursors.Hand };
            // The target folder is fixed when the link is built.
            link.Click += async (_, _) => await NavigateDiskAsync(dirPath);
            Breadcrumb.Inlines.Add(link);
        }
    }

    private void AddSep()
    {
        var run = new Run("  ›  ") { Foreground = (Brush)FindResource("TextoSecundario") };
        Breadcrumb.Inlines.Add(run);
    }

    // zip/dir: destino de navegación; isCurrent: texto sin enlace
    private void AddCrumb(string text, string zip, string dir, bool isCurrent)
    {
        // ZIP crumbs: each link opens that archive at the stored internal folder; an empty folder
        // means the ZIP root.
        if (isCurrent)
        {
            // segmento actual: texto resaltado, sin enlace
            var run = new Run(text) { FontWeight = FontWeights.SemiBold, Foreground = (Brush)FindResource("TextoPrimario") };
            Breadcrumb.Inlines.Add(run);
        }
        else
        {
            var run = new Run(text) { Foreground = (Brush)FindResource("Verde") };
            var link = new Hyperlink(run) { Foreground = (Brush)FindResource("Verde"), TextDecorations = null, Cursor = Cursors.Hand };
            // Goes through NavigateAsync, so any running load is cancelled first.
            link.Click += async (_, _) => await NavigateAsync(zip, dir);
            Breadcrumb.Inlines.Add(link);
        }
    }

    // ===================================================================
    // BORRADO ELEGIDO DESDE LA VENTANA DE CARPETA (sin confirmar de nuevo)
    // ===================================================================
    private void OnFolderItemDeleted(StlItem item)
    {
        // The folder window has already deleted the file; this only reports it and reloads the
        // view.
        StatusText.Text = Loc.F("Folder_ItemBorrado", item.FileName);
        // Not awaited, because the folder window's callback is synchronous.
        _ = ReloadCurrentAsync();
    }

    /// <summary>
    /// Resolves the folder group under a context menu, or null.
    /// </summary>
    private static StlFolderGroup? GroupFromMenu(object sender)
        => sender is MenuItem mi && mi.Parent is ContextMenu cm
           && cm.PlacementTarget is FrameworkElement fe ? fe.DataContext as StlFolderGroup : null;

    private void Zoom_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button b && b.DataContext is StlItem item)
        {
            // A modal zoom view; its callback reloads the current level.
            var zw = new ZoomWindow(item, () => _ = ReloadCurrentAsync()) { Owner = this };
            zw.ShowDialog();
        }
    }

    private async void Borrar_Click(object sender, RoutedEventArgs e)
    {
        // The delete dialog offers either re-rendering only the thumbnail or removing the model
        // too.
        if (sender is not Button b || b.DataContext is not StlItem item) return;

        var dlg = new BorrarWindow(item.FileName) { Owner = this };
        if (dlg.ShowDialog() != true) return;

        // Thumbnail only: both cached sizes are deleted, the state is reset and the image is
        // rendered again at once.
        if (dlg.Resultado == BorrarResultado.SoloMiniatura)
        {
            // Both cache sizes go, so neither the card nor the 800 size reuses the old render.
            StlThumbnailRenderer.DeleteCache(item, new[] { ThumbRenderSize, 800 });
            // The failure mark is cleared first, so the card does not keep showing a failure while
            // it re-renders.
            item.Failed = false;
            item.Thumbnail = null;
            StatusText.Text = Loc.F("St_RegenMini", item.FileName);
            try
            {
                // Not tied to navigation, so this single re-render runs even if the view changes
                // meanwhile.
                var img = await StlThumbnailRenderer.GetThumbnailAsync(item, ThumbRenderSize, Dispatcher, CancellationToken.None);
                if (img != null) item.Thumbnail = img; else item.Failed = true;
                StatusText.Text = Loc.T("St_MiniRegen");
            }
            catch { item.Failed = true; }
        }
        else if (dlg.Resultado == BorrarResultado.MiniaturaYArchivo)
        {
            // The ZIP is never changed. The entry is only hidden until the next root scan.
            if (item.IsInZip)
            {
                // El archivo está dentro del ZIP: se quita de la vista
                StlThumbnailRenderer.DeleteCache(item, new[] { ThumbRenderSize, 800 });
                // Stored by full path, which the loaders filter on when they reload.
                _hidden.Add(item.FullPath);
                StatusText.Text = Loc.F("St_EnZipQuitado", item.FileName);
                // Returns early, because there is no file on disk to delete.
                _ = ReloadCurrentAsync();
                return;
            }
            try
            {
                // Papelera de reciclaje: reversible.
                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(
                    item.FullPath,
                    Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                    Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                // The cache is deleted only after the file reached the recycle bin; a failed
                // delete keeps both.
                StlThumbnailRenderer.DeleteCache(item, new[] { ThumbRenderSize, 800 });
                StatusText.Text = Loc.F("St_Papelera", item.FileName);
                _ = ReloadCurrentAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Loc.F("Dlg_NoBorrar", ex.Message), Marca);
            }
        }
    }

    /// <summary>
    /// Same as the card's open button, reached from the context menu.
    /// </summary>
    private void MenuAbrir_Click(object sender, RoutedEventArgs e)
    {
        var it = ItemFromMenu(sender);
        if (it != null) StlActions.OpenInDefaultApp(it, this, s => StatusText.Text = s);
    }

    private void MenuAbrirCarpeta_Click(object sender, RoutedEventArgs e)
    {
        var it = ItemFromMenu(sender);
        if (it == null) return;
        // /select opens Explorer with the file or ZIP entry highlighted, using the item's link
        // path.
        try
        {
            // Seleccionar el archivo (o la entrada del ZIP) dentro del Explorador
            Process.Start(new ProcessStartInfo("explorer.exe", $"/select,\"{it.LinkPath}\"") { UseShellExecute = true });
        }
        catch (Exception ex) { MessageBox.Show(Loc.F("Dlg_NoAbrirCarpeta", ex.Message), Marca); }
    }

    private void MenuCopiarRuta_Click(object sender, RoutedEventArgs e)
    {
        var it = ItemFromMenu(sender);
        if (it == null) return;
        // Clipboard errors, such as the clipboard being held by another process, are ignored.
        try { Clipboard.SetText(it.LinkPath); StatusText.Text = Loc.T("St_RutaCopiada"); }
        catch { }
    }

    // ===================================================================
    // MOVER MODELOS / CARPETAS A OTROS LUGARES (usuarios que no conocen Windows)
    // ===================================================================
    private async void MenuMover_Click(object sender, RoutedEventArgs e)
    {
        // Moves one model file to a folder chosen in the dialog.
        var item = ItemFromMenu(sender);
        if (item == null) return;
        // Models inside a ZIP cannot be moved; only a message is shown.
        if (item.IsInZip)
        {
            MessageBox.Show(this, Loc.T("Mover_EnZip"), Marca, MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }
        // The current folder starts the dialog and is checked against the destination.
        var actual = Path.GetDirectoryName(item.FullPath) ?? string.Empty;
        var dlg = new MoverWindow(item.FileName, false, actual) { Owner = this };
        if (dlg.ShowDialog() != true || string.IsNullOrEmpty(dlg.Destino)) return;
        // Paths are compared fully resolved and ignoring case, so a move to the same folder is
        // refused.
        if (PathEquals(dlg.Destino, actual))
        {
            MessageBox.Show(this, Loc.T("Mover_MismoLugar"), Marca, MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }
        var destino = Path.Combine(dlg.Destino, item.FileName);
        // An existing file or folder with that name refuses the move, so nothing is ever
        // overwritten.
        if (File.Exists(destino) || Directory.Exists(destino))
        {
            MessageBox.Show(this, Loc.F("Mover_Existe", item.FileName), Marca, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }
        try
        {
            // Creates the destination if needed. File.Move also works between volumes.
            Directory.CreateDirectory(dlg.Destino);
            // Any failure is reported in the catch below, and the view is not refreshed.
            File.Move(item.FullPath, destino);
            StatusText.Text = Loc.F("Mover_Ok", item.FileName, dlg.Destino);
            await RefrescarActual();
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, Loc.F("Mover_Error", ex.Message), Marca, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>
    /// Moves a whole folder group into another folder, keeping its name.
    /// </summary>
    private async void MenuMoverGrupo_Click(object sender, RoutedEventArgs e)
    {
        var g = GroupFromMenu(sender);
        if (g == null) return;
        var actual = g.FolderPath;
        var nombre = g.FolderName;
        // The trailing separator is removed first, so GetDirectoryName returns the real parent.
        // For example, "C:\m\a\" becomes "C:\m\a" with parent "C:\m".
        var padre = Path.GetDirectoryName(actual.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)) ?? string.Empty;
        var dlg = new MoverWindow(nombre, true, padre) { Owner = this };
        if (dlg.ShowDialog() != true || string.IsNullOrEmpty(dlg.Destino)) return;

        var destino = Path.Combine(dlg.Destino, nombre);
        // Both paths are resolved fully, so the checks below compare real locations.
        var origenFull = Path.GetFullPath(actual);
        var destinoFull = Path.GetFullPath(destino);
        // Refused when the destination is the current parent, or resolves to the folder itself.
        if (PathEquals(dlg.Destino, padre) || PathEquals(destinoFull, origenFull))
        {
            MessageBox.Show(this, Loc.T("Mover_MismoLugar"), Marca, MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }
        // Moving a folder inside itself is refused. The added separator means C:\m\a\sub counts as
        // inside C:\m\a, but C:\m\ab does not.
        if (destinoFull.StartsWith(origenFull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
        {
            MessageBox.Show(this, Loc.T("Mover_DentroSiMismo"), Marca, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }
        // An existing target refuses the move, so no folders are merged.
        if (Directory.Exists(destino) || File.Exists(destino))
        {
            MessageBox.Show(this, Loc.F("Mover_Existe", nombre), Marca, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }
        try
        {
            // If the move or its copy fallback throws, the message box below reports it and the
            // view is left as it was.
            MoveDirectorySafe(actual, destino);
            StatusText.Text = Loc.F("Mover_Ok", nombre, dlg.Destino);
            await RefrescarActual();
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, Loc.F("Mover_Error", ex.Message), Marca, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>Recarga la carpeta actual manteniendo la navegación (adentro o en la raíz).</summary>
    private async Task RefrescarActual()
    {
        // Same rule as Actualizar_Click. In favorites mode, ReloadCurrentAsync shows favorites
        // instead.
        if (!string.IsNullOrEmpty(_rootFolder) && Directory.Exists(_diskDir)) await ReloadCurrentAsync();
        else if (!string.IsNullOrEmpty(_settings.LastFolder) && Directory.Exists(_settings.LastFolder))
            await ScanFolderAsync(_settings.LastFolder);
    }

    /// <summary>
    /// Compares two paths after full resolution, with the trailing separator removed and case
    /// ignored, so "C:\m\" equals "c:\M". A path that cannot be resolved compares as unequal.
    /// </summary>
    private static bool PathEquals(string a, string b)
    {
        try
        {
            return string.Equals(Path.GetFullPath(a).TrimEnd(Path.DirectorySeparatorChar),
                                 Path.GetFullPath(b).TrimEnd(Path.DirectorySeparatorChar),
                                 StringComparison.OrdinalIgnoreCase);
        }
        catch { return false; }
    }

    /// <summary>Mueve con Directory.Move; si cruza de disco, copia y borra el original.</summary>
    private static void MoveDirectorySafe(string src, string dest)
    {
        // Tries a rename first. An IOException, as when the move crosses volumes, switches to copy
        // and delete.
        try
        {
            Directory.Move(src, dest);
        }
        catch (IOException)
        {
            // If copying throws, the delete below never runs, so the original stays and the
            // exception reaches the caller.
            CopyDirectory(src, dest);
            Directory.Delete(src, recursive: true);
        }
    }

    /// <summary>
    /// Creates the destination, copies its files without overwriting, then recurses into each
    /// subfolder.
    /// </summary>
    private static void CopyDirectory(string src, string dest)
    {
        Directory.CreateDirectory(dest);
        // overwrite: false makes an existing file in the destination an error instead of replacing
        // it.
        foreach (var file in Directory.GetFiles(src))
            File.Copy(file, Path.Combine(dest, Path.GetFileName(file)), overwrite: false);
        // Each subfolder is copied under the same name.
        foreach (var dir in Directory.GetDirectories(src))
            CopyDirectory(dir, Path.Combine(dest, Path.GetFileName(dir)));
    }

    /// <summary>
    /// Resolves the model card under a context menu, or null.
    /// </summary>
    private static StlItem? ItemFromMenu(object sender)
        => sender is MenuItem mi && mi.Parent is ContextMenu cm
           && cm.PlacementTarget is FrameworkElement fe ? fe.DataContext as StlItem : null;

    // ===================================================================
    // CONTROL DE VENTANA
    // ===================================================================
    private void Minimizar_Click(object sender, RoutedEventArgs e) => WindowState = WindowState.Minimized;

    /// <summary>
    /// Switches between maximized and normal; Window_StateChanged updates the button glyph.
    /// </summary>
    private void MaxRestore_Click(object sender, RoutedEventArgs e)
        => WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;

    private void CerrarVentana_Click(object sender, RoutedEventArgs e) => Close();

    /// <summary>
    /// Runs on every state change, and from Loaded to set the first glyph.
    /// </summary>
    private void Window_StateChanged(object sender, EventArgs e)
    {
        if (WindowState == WindowState.Maximized)
        {
            MaxRestoreButton.Content = "\uE923";
        }
        else
        {
            MaxRestoreButton.Content = "\uE922";
        }
    }

    // ===================================================================
    // VENTANAS: AYUDA + CÓMO USAR / ACERCA DE / COMPRAS / CONTACTO
    // ===================================================================
    private void Ayuda_Click(object sender, RoutedEventArgs e)
        => new AyudaWindow(_settings, SaveSettings) { Owner = this }.ShowDialog();

    /// <summary>
    /// Modal about window.
    /// </summary>
    private void AcercaDe_Click(object sender, RoutedEventArgs e)
        => new AcercaWindow { Owner = this }.ShowDialog();

    private void Comprar_Click(object sender, RoutedEventArgs e)
    {
        // A blank shop setting falls back to the fixed default address.
        Launcher.OpenUrl(string.IsNullOrWhiteSpace(_settings.ShopUrl)
            ? "https://tienda.example/impresion-3d"
            : _settings.ShopUrl);
    }

    private void ComprarConfig_Click(object sender, RoutedEventArgs e)
    {
        var dlg = new InputWindow(Loc.T("Dlg_Shop_Titulo"), Loc.T("Dlg_Shop_Msg"), _settings.ShopUrl ?? "", true)
        { Owner = this };
        if (dlg.ShowDialog() == true)
        {
            // A cleared value is stored as empty, which brings Comprar_Click back to the default
            // address.
            var v = dlg.Value.Trim();
            if (v.Length > 0 && !v.Contains("://")) v = "https://" + v;
            _settings.ShopUrl = v;
            SaveSettings();
        }
    }

    private void Contacto_Click(object sender, RoutedEventArgs e) => Launcher.OpenWhatsApp();

    private void TresDrop_Click(object sender, RoutedEventArgs e)
        => Launcher.OpenUrl("https://three-drop.com/");

    private void Link_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        // Hyperlinks in the window's markup open through the launcher with their absolute URI.
        Launcher.OpenUrl(e.Uri.AbsoluteUri);
    }

    // TEMA CLARO/OSCURO: alterna y recuerda la preferencia
    private void Tema_Click(object sender, RoutedEventArgs e)
    {
        // Saved at once; SaveSettings reads the new theme from ThemeManager.
        ThemeManager.Toggle();
        UpdateThemeButton();
        SaveSettings();
    }

    /// <summary>
    /// The button shows the theme the user would switch to, not the one in use.
    /// </summary>
    private void UpdateThemeButton()
    {
        if (ThemeManager.Current == AppTheme.Dark)
        {
            TemaButton.Content = "\uE706"; // sol (lo que ve si cambia a claro)
            TemaButton.ToolTip = Loc.T("Tip_TemaClaro");
        }
        else
        {
            TemaButton.Content = "\uE708"; // luna
            TemaButton.ToolTip = Loc.T("Tip_TemaOscuro");
        }
    }

    // IDIOMA: menú 🌐 + Reiniciar
    private void Idioma_Click(object sender, RoutedEventArgs e)
    {
        // Built fresh on every click; the saved language is shown checked.
        var menu = new ContextMenu();
        foreach (var (_, code, display) in Loc.Idiomas)
        {
            var c = code;
            // Each menu item's click keeps its own language code.
            var mi = new MenuItem { Header = display, IsChecked = code == _settings.Language };
            mi.Click += (_, _) => CambiarIdioma(c);
            menu.Items.Add(mi);
        }
        menu.PlacementTarget = (Button)sender;
        menu.IsOpen = true;
    }

    private void CambiarIdioma(string code)
    {
        // Choosing the language already in use does nothing.
        if (code == _settings.Language) return;
        _settings.Language = code;
        SaveSettings();

        // The language is saved before asking, so choosing No still keeps it for the next start.
        if (MessageBox.Show(this, Loc.T("Lang_Reiniciar"), Marca,
            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
            try
            {
                // Starts a new copy of the running executable, then shuts this one down. If the
                // start fails, the app still shuts down.
                var exe = Process.GetCurrentProcess().MainModule?.FileName;
                if (exe != null) Process.Start(new ProcessStartInfo(exe) { UseShellExecute = true });
            }
            catch { }
            // Reached only when the user agreed to restart.
            Application.Current.Shutdown();
        }
    }

    // ===================================================================
    // LICENCIA: estado e info rápida
    // ===================================================================
    private void UpdateLicenseStatus()
    {
        // Called after each license check, so the footer follows an activation done inside the Pro
        // window.
        if (LicenseManager.IsPro)
        {
            LicenseStatus.Text = Loc.T("Lic_Pro");
            LicenseStatus.Foreground = (Brush)FindResource("Verde");
            LicenseStatus.ToolTip = Loc.T("Tip_Lic") + (string.IsNullOrEmpty(LicenseManager.HolderName)
                ? "" : " · " + LicenseManager.HolderName);
            // The buy panel is shown only on the free license.
            BuyProPanel.Visibility = Visibility.Collapsed;
        }
        else
        {
            LicenseStatus.Text = Loc.T("Lic_Free");
            LicenseStatus.Foreground = (Brush)FindResource("TextoSecundario");
            LicenseStatus.ToolTip = Loc.T("Tip_Lic");
            BuyProPanel.Visibility = Visibility.Visible;
        }
    }

    private void LicenseStatus_Click(object sender, MouseButtonEventArgs e)
    {
        if (LicenseManager.IsPro)
        {
            // A licensed click shows the holder and offers deactivation; Yes deactivates.
            var r = MessageBox.Show(this, Loc.F("Pro_ActivadaTitulo",
                LicenseManager.HolderName ?? "", LicenseManager.HolderEmail ?? ""),
                Marca, MessageBoxButton.YesNo, MessageBoxImage.Information);
            if (r == MessageBoxResult.Yes)
            {
                // After deactivating, the footer is updated and the current view reloaded.
                LicenseManager.Deactivate();
                UpdateLicenseStatus();
                // Volvió a free: recargar la vista
                _ = ReloadCurrentAsync();
            }
        }
        else
        {
            // On the free license, the same entry point as any locked feature.
            ProWindow.Require(Loc.T("Feat_Pro"), this);
            UpdateLicenseStatus();
        }
    }

    // ===================================================================
    // EXPORTACIÓN (PDF / WEB)
    // ===================================================================
    private async void ExportarPdf_Click(object sender, RoutedEventArgs e)
    {
        // Exports only models whose thumbnail has rendered, in grid order.
        if (!ProWindow.Require(Loc.T("Feat_Pdf"), this)) return;
        UpdateLicenseStatus();

        // A model whose thumbnail failed or is still rendering is left out.
        var listos = _allItems.Where(i => i.Thumbnail != null).ToList();
        if (listos.Count == 0)
        {
            MessageBox.Show(Loc.T("Dlg_SinMiniaturas"), Marca);
            return;
        }

        var dlg = new OpenFolderDialog { Title = Loc.T("Dlg_DestinoPdf") };
        if (!string.IsNullOrEmpty(_settings.LastFolder))
            dlg.InitialDirectory = _settings.LastFolder;
        if (dlg.ShowDialog() != true) return;

        // The file name carries the local date and time to the minute.
        var file = Path.Combine(dlg.FolderName, $"TotalSTL_Miniaturas_{DateTime.Now:yyyyMMdd_HHmm}.pdf");
        StatusText.Text = Loc.T("St_GenPdf");
        try
        {
            // Lets the status text show before the export, which runs on the UI thread and blocks
            // it.
            await Task.Yield();
            PdfExporter.Export(listos, file);
            StatusText.Text = Loc.F("St_PdfHecho", file);
            if (MessageBox.Show(Loc.F("Dlg_PdfOk", file), Marca, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                Launcher.OpenUrl(file);
        }
        catch (Exception ex)
        {
            StatusText.Text = Loc.T("St_PdfError");
            MessageBox.Show(Loc.F("Dlg_PdfError", ex.Message), Marca);
        }
    }

    private async void ExportarWeb_Click(object sender, RoutedEventArgs e)
    {
        // Same license check and model selection as the PDF export.
        if (!ProWindow.Require(Loc.T("Feat_Web"), this)) return;
        UpdateLicenseStatus();

        // Only models with a rendered thumbnail are exported.
        var listos = _allItems.Where(i => i.Thumbnail != null).ToList();
        if (listos.Count == 0)
        {
            MessageBox.Show(Loc.T("Dlg_SinMiniaturas"), Marca);
            return;
        }

        var dlg = new OpenFolderDialog { Title = Loc.T("Dlg_DestinoWeb") };
        if (!string.IsNullOrEmpty(_settings.LastFolder))
            dlg.InitialDirectory = _settings.LastFolder;
        if (dlg.ShowDialog() != true) return;

        StatusText.Text = Loc.T("St_GenWeb");
        try
        {
            // Runs on the thread pool and returns the path of what it wrote, which can then be
            // opened.
            var root = await Task.Run(() => WebExporter.Export(listos, dlg.FolderName));
            StatusText.Text = Loc.F("St_WebHecho", root);
            if (MessageBox.Show(Loc.F("Dlg_WebOk", root), Marca, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                Launcher.OpenUrl(root);
        }
        catch (Exception ex)
        {
            StatusText.Text = Loc.T("St_WebError");
            MessageBox.Show(Loc.F("Dlg_WebError", ex.Message), Marca);
        }
    }

    // ===================================================================
    // HELPERS
    // ===================================================================
    private void UpdateEmptyState()
    {
        // Counts every card, not just those passing the search filter, so a search with no match
        // does not show the empty panel.
        EmptyState.Visibility = _cards.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void SaveSettings()
    {
        // Every save writes the current thumbnail size and theme, whatever else changed.
        _settings.ThumbSize = ThumbSize;
        _settings.Theme = ThemeManager.Current == AppTheme.Light ? "Light" : "Dark";
        _settings.Save();
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the name of the calling property when none is passed.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? name = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
}
