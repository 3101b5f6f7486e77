// Stands in for HelixToolkit.Wpf (own code written from the app's callers).
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>Reads binary or ASCII STL into a group with one mesh (no material).</summary>
    public class StLReader
    {
        /// <summary>
        /// The stream may be non-seekable (e.g. a zip entry), so it is read whole first.
        /// Returns an empty group when the file holds no triangles.
        /// </summary>
        public Model3DGroup Read(Stream s)
        {
            byte[] data;
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                data = ms.ToArray();
            }

            var positions = new Point3DCollection();
            if (IsBinary(data))
            {
                ReadBinary(data, positions);
            }
            else
            {
                ReadAscii(data, positions);
            }

            var group = new Model3DGroup();
            if (positions.Count >= 3)
            {
                // Every triangle has its own three vertices, so indices just count up.
                var indices = new Int32Collection(positions.Count);
                for (int i = 0; i < positions.Count; i++) indices.Add(i);
                var mesh = new MeshGeometry3D { Positions = positions, TriangleIndices = indices };
                group.Children.Add(new GeometryModel3D { Geometry = mesh });
            }
            return group;
        }

        /// <summary>
        /// Binary when the length matches the header's triangle count; otherwise ASCII only if
        /// the text starts with "solid" and has a facet (binary headers may also begin "solid").
        /// </summary>
        private static bool IsBinary(byte[] data)
        {
            if (data.Length >= 84)
            {
                long count = BitConverter.ToUInt32(data, 80);
                if (84 + 50 * count == data.Length) return true;
            }
            string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 1024)).TrimStart();
            bool ascii = head.StartsWith("solid", StringComparison.OrdinalIgnoreCase)
                         && head.IndexOf("facet", StringComparison.OrdinalIgnoreCase) >= 0;
            return !ascii && data.Length >= 84;
        }

        /// <summary>50-byte records after the 84-byte header; only the three vertices are kept.</summary>
        private static void ReadBinary(byte[] data, Point3DCollection positions)
        {
            long count = BitConverter.ToUInt32(data, 80);
            // A count larger than the data holds is cut to the whole records present.
            count = Math.Min(count, (data.Length - 84) / 50);
            for (long t = 0; t < count; t++)
            {
                int p = 84 + (int)(t * 50) + 12; // skip the facet normal
                for (int v = 0; v < 3; v++, p += 12)
                {
                    positions.Add(new Point3D(
                        BitConverter.ToSingle(data, p),
                        BitConverter.ToSingle(data, p + 4),
                        BitConverter.ToSingle(data, p + 8)));
                }
            }
        }

        /// <summary>Collects every "vertex x y z" line; each three make a triangle.</summary>
        private static void ReadAscii(byte[] data, Point3DCollection positions)
        {
            var verts = new List<Point3D>();
            using var reader = new StringReader(Encoding.ASCII.GetString(data));
            string? line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 4 && parts[0].Equals("vertex", StringComparison.OrdinalIgnoreCase))
                {
                    verts.Add(new Point3D(Num(parts[1]), Num(parts[2]), Num(parts[3])));
                }
            }
            // A trailing incomplete triangle is dropped.
            int n = verts.Count - verts.Count % 3;
            for (int i = 0; i < n; i++) positions.Add(verts[i]);
        }

        private static double Num(string s)
            => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
