// Stands in for HelixToolkit.Wpf (own code written from the app's callers).
using System.Globalization;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Reads the "v" and "f" lines of a Wavefront OBJ into a group with one mesh.</summary>
    public class ObjReader
    {
        /// <summary>
        /// Faces are split into triangles as a fan from their first corner. Returns an empty
        /// group when the file has no faces.
        /// </summary>
        public Model3DGroup Read(string path)
        {
            var positions = new Point3DCollection();
            var indices = new Int32Collection();

            foreach (string raw in File.ReadLines(path))
            {
                string[] parts = raw.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;

                if (parts[0] == "v" && parts.Length >= 4)
                {
                    positions.Add(new Point3D(Num(parts[1]), Num(parts[2]), Num(parts[3])));
                }
                else if (parts[0] == "f" && parts.Length >= 4)
                {
                    int first = Corner(parts[1], positions.Count);
                    int prev = Corner(parts[2], positions.Count);
                    for (int i = 3; i < parts.Length; i++)
                    {
                        int cur = Corner(parts[i], positions.Count);
                        indices.Add(first);
                        indices.Add(prev);
                        indices.Add(cur);
                        prev = cur;
                    }
                }
            }

            var group = new Model3DGroup();
            if (indices.Count > 0)
            {
                var mesh = new MeshGeometry3D { Positions = positions, TriangleIndices = indices };
                group.Children.Add(new GeometryModel3D { Geometry = mesh });
            }
            return group;
        }

        /// <summary>
        /// Zero-based vertex index of a corner written "i", "i/t", "i//n" or "i/t/n"; a negative
        /// index counts back from the vertices read so far.
        /// </summary>
        private static int Corner(string token, int vertexCount)
        {
            int slash = token.IndexOf('/');
            string v = slash < 0 ? token : token.Substring(0, slash);
            int i = int.Parse(v, NumberStyles.Integer, CultureInfo.InvariantCulture);
            return i < 0 ? vertexCount + i : i - 1;
        }

        private static double Num(string s)
            => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
