// Stands in for HelixToolkit.Wpf (own code written from the app's callers).
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>An ambient light plus a white key light and a grey fill light.</summary>
    public class DefaultLights : ModelVisual3D
    {
        public DefaultLights()
        {
            var lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(90, 90, 90)));
            lights.Children.Add(new DirectionalLight(Colors.White, new Vector3D(-1.0, -0.8, -1.2)));
            lights.Children.Add(new DirectionalLight(Color.FromRgb(110, 110, 110), new Vector3D(1.0, 0.6, -0.4)));
            Content = lights;
        }
    }
}
