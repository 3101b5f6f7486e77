using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using HelixToolkit.Wpf;

namespace TotalStl3mfViewer
{
    /// <summary>
    /// Renderiza la miniatura de un STL/3MF: parsea (HelixToolkit o lector 3MF propio)
    /// y renderiza con un WPF Viewport3D: iluminación ambiente + dos direccionales,
    /// cámara en perspectiva calculada automáticamente a partir del bounding box.
    /// PNG en caché en %LocalAppData%\TotalStl3mfViewer\thumbs.
    /// </summary>
    public static class StlThumbnailRenderer
    {
        // Se incrementa al cambiar el look del render: invalida caché anterior.
        // v4-gris: look HR detallado (gris + sombreado).
        private const string RenderVersion = "v4-gris";

        private static string ThumbDir => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "TotalStl3mfViewer", "thumbs");

        // ---- API pública ----

        public static async Task<ImageSource> GetThumbnailAsync(
            StlItem item, int size, Dispatcher dispatcher, CancellationToken ct)
        {
            // The key includes path, modification ticks, byte size, pixel size and RenderVersion,
            // so an edited file or a new render look maps to a new PNG and stale entries are
            // simply never read again.
            string cacheFile = CachePath(item, size);

            // 0) Si ya hay PNG en caché (de miniatura o de tarjeta grande) -> coste casi nulo.
            ImageSource cached = await Task.Run(() => TryLoadCache(cacheFile), ct).ConfigureAwait(false);
            // A cache hit skips parsing and rendering entirely; a missing or unreadable PNG
            // returns null and falls through to a full render.
            if (cached != null) return cached;

            // 1) Parsear en hilo de fondo (streams independientes por hilo).
            Model3DGroup model = await Task.Run(() => ParseFrozen(item), ct).ConfigureAwait(false);
            if (model == null) return null;
            // Cancellation is checked after parsing so a parsed model is not sent to the UI thread
            // for a request nobody wants any more.
            ct.ThrowIfCancellationRequested();

            // 2) Renderizar en el hilo de UI.
            ImageSource img = await dispatcher.InvokeAsync(
                () => RenderToBitmap(model, size),
                DispatcherPriority.Background).Task.ConfigureAwait(false);

            // 3) Guardar PNG en caché (no bloquea la devolución).
            if (img == null) return null;
            // The save is fire-and-forget; it relies on the bitmap being frozen in RenderToBitmap
            // so a background thread may encode it.
            _ = Task.Run(() => SaveCache(cacheFile, img), ct);
            return img;
        }

        /// <summary>Parsea el modelo (en hilo de fondo) y lo devuelve Frozen para
        /// que la tarjeta grande lo comparta sin reparsear.</summary>
        public static Task<Model3DGroup> LoadModelAsync(StlItem item, CancellationToken ct)
            => Task.Run(() => ParseFrozen(item), ct);

        /// <summary>
        /// Returns null on a missing stream, an empty model or any parse error, so callers treat
        /// null as "no preview" rather than catching.
        /// </summary>
        private static Model3DGroup ParseFrozen(StlItem item)
        {
            try
            {
                using var stream = item.OpenModelStream();
                if (stream == null) return null;

                bool is3mf = item.Extension.Equals(".3mf", StringComparison.OrdinalIgnoreCase);
                Model3DGroup model = is3mf
                    ? Model3mfReader.Read(stream)  // lector 3MF propio
                    : new StLReader().Read(stream);
                // A model with no children is treated as unreadable, which also keeps
                // RenderToBitmap from receiving an empty group.
                if (model == null || model.Children.Count == 0) return null;

                // Mismo material que la tarjeta grande, para que coincidan visualmente.
                ApplyMaterial(model, force: !is3mf);
                // Freezing makes the model usable from the UI thread after being built on a pool
                // thread, and lets the large card share it.
                if (model.CanFreeze) model.Freeze();
                return model;
            }
            catch
            {
                return null;
            }
        }

        private static void ApplyMaterial(Model3DGroup group, bool force)
        {
            ApplyMaterialRecursive(group, ModelMaterials.NeutralFront, ModelMaterials.NeutralBack, force);
        }

        /// <summary>
        /// Walks nested groups so every GeometryModel3D at any depth gets the same material rule.
        /// </summary>
        private static void ApplyMaterialRecursive(Model3DGroup group,
            Material front, Material back, bool force)
        {
            foreach (var child in group.Children)
            {
                if (child is GeometryModel3D gm)
                {
                    if (force || gm.Material == null) gm.Material = front;
                    if (force || gm.BackMaterial == null) gm.BackMaterial = back;
                }
                else if (child is Model3DGroup g)
                {
                    ApplyMaterialRecursive(g, front, back, force);
                }
            }
        }

        // ---- Renderizado a bitmap (llamar en UI thread) ----

        private static ImageSource RenderToBitmap(Model3DGroup model, int size)
        {
            try
            {
                Rect3D bounds = model.Bounds;
                // An empty bounds means nothing to frame; returning null skips both the render and
                // the cache write.
                if (bounds.IsEmpty) return null;

                var vp = new Viewport3D { Width = size, Height = size };
                vp.ClipToBounds = true;

                var camera = new PerspectiveCamera { FieldOfView = 45 };
                vp.Camera = camera;

                var visual = new ModelVisual3D { Content = model };
                vp.Children.Add(visual);

                // Iluminación: ambiente + difusa principal blanca + relleno gris.
                var lights = new Model3DGroup();
                lights.Children.Add(new AmbientLight(Color.FromRgb(90, 90, 90)));
                lights.Children.Add(new DirectionalLight(Colors.White,
                    new Vector3D(-1.0, -0.8, -1.2)));
                lights.Children.Add(new DirectionalLight(Color.FromRgb(110, 110, 110),
                    new Vector3D(1.0, 0.6, -0.4)));
                var lightsVisual = new ModelVisual3D { Content = lights };
                vp.Children.Add(lightsVisual);

                // Cámara: mira al centro del bounding box.
                var center = new Point3D(
                    bounds.X + bounds.SizeX / 2,
                    bounds.Y + bounds.SizeY / 2,
                    bounds.Z + bounds.SizeZ / 2);
                double radius = 0.5 * new Vector3D(bounds.SizeX, bounds.SizeY, bounds.SizeZ).Length;
                // A single point or degenerate model has zero size; radius 1 keeps the camera
                // distance finite.
                if (radius <= 0) radius = 1;
                // Distancia para encuadrar la esfera envolvente con el campo de visión,
                // con un pequeño margen para que el objeto no toque el borde.
                const double fit = 1.08;
                var direction = new Vector3D(-1.0, 0.7, -0.9);
                direction.Normalize();
                double fovRad = camera.FieldOfView * Math.PI / 180.0;
                // Distance at which a sphere of this radius fills the field of view, plus 8%
                // margin. For radius 10 and 45°: 10 / sin(22.5°) ≈ 26.1, times 1.08 ≈ 28.2.
                double frameWU = radius / Math.Sin(fovRad / 2) * fit;
                // The camera sits frameWU back along the view direction, so the centre lies
                // exactly frameWU ahead; LookDirection carries the same length.
                camera.Position = center - direction * frameWU;
                camera.LookDirection = direction * frameWU;
                // Z is up, matching the usual orientation of print models.
                camera.UpDirection = new Vector3D(0, 0, 1);
                // Near and far planes scale with distance so small and large models keep depth
                // precision; the 0.01 floor avoids a zero near plane.
                camera.NearPlaneDistance = Math.Max(frameWU * 0.001, 0.01);
                camera.FarPlaneDistance = frameWU * 100.0;

                // The viewport is never placed in a window, so layout must be forced here or
                // RenderTargetBitmap draws nothing.
                vp.Measure(new Size(size, size));
                vp.Arrange(new Rect(0, 0, size, size));
                vp.UpdateLayout();

                var rtb = new RenderTargetBitmap(size, size, 96, 96, PixelFormats.Pbgra32);
                rtb.Render(vp);
                rtb.Freeze(); // inmutable y compartible cross-thread (se guarda a PNG en fondo)
                return rtb;
            }
            catch
            {
                return null;
            }
        }

        // ---- Caché en disco (PNG) ----

        private static string CachePath(StlItem item, int size)
        {
            // Clave: archivo + tamaño + versión del render (cambia si se toca el look).
            string key = $"{item.FullPath}|{item.Modified.Ticks}|{item.SizeBytes}|{size}|{RenderVersion}";
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key));
            return Path.Combine(ThumbDir, Convert.ToHexString(hash) + ".png");
        }

        /// <summary>Guarda un bitmap ya renderizado como PNG de caché para este modelo
        /// y tamaño (lo usa la tarjeta grande para reutilizar el mismo archivo que la
        /// miniatura, sin parsear dos veces).</summary>
        public static void SaveThumbnailForItem(StlItem item, int size, BitmapSource img)
        {
            try
            {
                if (!img.IsFrozen && img.CanFreeze) img.Freeze();
                SaveCache(CachePath(item, size), img);
            }
            catch { /* si falla la caché no pasa nada */ }
        }

        public static void DeleteCache(StlItem item, params int[] sizes)
        {
            foreach (int s in sizes)
            {
                try { File.Delete(CachePath(item, s)); } catch { }
            }
        }

        private static ImageSource TryLoadCache(string cacheFile)
        {
            try
            {
                if (!File.Exists(cacheFile)) return null;
                var img = new BitmapImage();
                img.BeginInit();
                // OnLoad reads the whole file and releases it, so the PNG can later be overwritten
                // or deleted by DeleteCache.
                img.CacheOption = BitmapCacheOption.OnLoad;
                img.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                img.UriSource = new Uri(cacheFile);
                img.EndInit();
                img.Freeze();
                return img;
            }
            catch { return null; }
        }

        private static void SaveCache(string cacheFile, ImageSource img)
        {
            try
            {
                if (img is not BitmapSource src) return;
                Directory.CreateDirectory(ThumbDir);
                var enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(src));
                // Any error, including a full disk or a locked file, is swallowed; the thumbnail
                // is simply rendered again next time.
                using (var fs = File.Create(cacheFile)) enc.Save(fs);
            }
            catch { }
        }
    }
}
