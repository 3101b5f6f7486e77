// Stands in for HelixToolkit.Wpf (own code written from the app's callers).
// A plain renderer: a Viewport3D with a perspective camera that can be fitted to its content.
// Mouse camera control is not rebuilt; the gesture and overlay properties are only kept.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Hosts a Viewport3D; XAML children go into its Children.</summary>
    [ContentProperty("Children")]
    public class HelixViewport3D : ContentControl
    {
        private readonly PerspectiveCamera _camera;

        public HelixViewport3D()
        {
            // Z is up, as in print models; the view starts from a front-right corner above.
            _camera = new PerspectiveCamera
            {
                FieldOfView = 45,
                Position = new Point3D(10, -7, 9),
                LookDirection = new Vector3D(-10, 7, -9),
                UpDirection = new Vector3D(0, 0, 1),
            };
            Viewport = new Viewport3D { Camera = _camera, ClipToBounds = true };
            // The transparent Border takes mouse hits over the whole area, not only on triangles.
            Content = new Border { Background = Brushes.Transparent, Child = Viewport };
            Loaded += (s, e) =>
            {
                if (ZoomExtentsWhenLoaded) ZoomExtents(0);
            };
        }

        /// <summary>The inner 3D viewport.</summary>
        public Viewport3D Viewport { get; }

        /// <summary>The inner viewport's visuals.</summary>
        public Visual3DCollection Children => Viewport.Children;

        /// <summary>Kept only; no view cube is drawn.</summary>
        public bool ShowViewCube { get; set; }

        /// <summary>Kept only; no coordinate system is drawn.</summary>
        public bool ShowCoordinateSystem { get; set; }

        /// <summary>When true, the camera is fitted to the content on Loaded.</summary>
        public bool ZoomExtentsWhenLoaded { get; set; }

        /// <summary>Kept only; mouse rotation is not implemented.</summary>
        public MouseGesture RotateGesture { get; set; }

        /// <summary>Kept only; mouse panning is not implemented.</summary>
        public MouseGesture PanGesture { get; set; }

        /// <summary>
        /// Moves the camera, keeping its direction, so the bounding sphere of the content fills
        /// the view. The change is immediate; animationTime is ignored.
        /// </summary>
        public void ZoomExtents(double animationTime)
        {
            Rect3D bounds = Rect3D.Empty;
            foreach (Visual3D child in Children)
            {
                Rect3D b = VisualTreeHelper.GetContentBounds(child);
                b.Union(VisualTreeHelper.GetDescendantBounds(child));
                if (b.IsEmpty) continue;
                if (child.Transform != null) b = child.Transform.TransformBounds(b);
                bounds.Union(b);
            }
            if (bounds.IsEmpty) return;

            var center = new Point3D(
                bounds.X + bounds.SizeX / 2,
                bounds.Y + bounds.SizeY / 2,
                bounds.Z + bounds.SizeZ / 2);
            double radius = 0.5 * new Vector3D(bounds.SizeX, bounds.SizeY, bounds.SizeZ).Length;
            if (radius <= 0) radius = 1;

            // FieldOfView is horizontal; a view wider than tall has the narrower vertical angle.
            double half = _camera.FieldOfView * Math.PI / 360.0;
            double w = Viewport.ActualWidth, h = Viewport.ActualHeight;
            if (w > 0 && h > 0 && w > h) half = Math.Atan(Math.Tan(half) * h / w);
            double distance = radius / Math.Sin(half);

            Vector3D dir = _camera.LookDirection;
            dir.Normalize();
            _camera.Position = center - dir * distance;
            _camera.LookDirection = dir * distance;
            // Clip planes follow the distance so small and large models keep depth precision.
            _camera.NearPlaneDistance = Math.Max(distance * 0.001, 0.01);
            _camera.FarPlaneDistance = distance * 100;
        }
    }
}
