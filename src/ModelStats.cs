/*
 * Computes the size, counts, surface area and enclosed volume of a model for display. From takes
 * the size from the group's bounding box and then walks every mesh through Accumulate, which sums
 * per-triangle area and signed tetrahedron volume. The text properties format these values and
 * switch units at fixed thresholds.
 */
using System;
using System.Windows.Media.Media3D;

namespace TotalStl3mfViewer
{
    /// <summary>
    /// Geometry statistics for a loaded model: bounding size, triangle/
    /// vertex counts and the signed-tetrahedron volume (meaningful only
    /// for closed, consistently wound meshes).
    /// </summary>
    public class ModelStats
    {
        public double SizeX { get; private set; }
        public double SizeY { get; private set; }
        public double SizeZ { get; private set; }
        public int Triangles { get; private set; }
        public int Vertices { get; private set; }
        public double VolumeMm3 { get; private set; }
        public double AreaMm2 { get; private set; }

        /// <summary>
        /// Labels assume model units are millimetres; e.g. a 20 by 10 by 5 box shows as "20.0 ×
        /// 10.0 × 5.0 mm".
        /// </summary>
        public string DimText => $"{SizeX:0.0} × {SizeY:0.0} × {SizeZ:0.0} mm";

        public string VolumeText
        {
            get
            {
                // From 1000 mm³ upward the value is shown in cm³, e.g. 2500 mm³ becomes "2.50
                // cm³".
                if (VolumeMm3 >= 1000)
                {
                    return $"{VolumeMm3 / 1000.0:0.00} cm³";
                }

                return $"{VolumeMm3:0.0} mm³";
            }
        }

        public string AreaText
        {
            get
            {
                // Since 1 cm² is 100 mm², 25000 mm² shows as "250.0 cm²"; below 10000 mm² the
                // value stays in mm².
                if (AreaMm2 >= 10000)
                {
                    return $"{AreaMm2 / 100.0:0.0} cm²";
                }

                return $"{AreaMm2:0.0} mm²";
            }
        }

        public static ModelStats From(Model3DGroup group)
        {
            var stats = new ModelStats();

            // The bounds of an empty group are empty, which leaves all three sizes at 0.
            Rect3D bounds = group.Bounds;
            if (!bounds.IsEmpty)
            {
                stats.SizeX = bounds.SizeX;
                stats.SizeY = bounds.SizeY;
                stats.SizeZ = bounds.SizeZ;
            }

            double vol = 0;
            double area = 0;
            int tris = 0;
            int verts = 0;
            Accumulate(group, ref vol, ref area, ref tris, ref verts);

            stats.Triangles = tris;
            stats.Vertices = verts;
            // The sign of the summed volume depends on winding direction, so only its magnitude is
            // kept; e.g. an inward-wound cube still reports a positive volume.
            stats.VolumeMm3 = Math.Abs(vol);
            stats.AreaMm2 = area;
            return stats;
        }

        /// <summary>
        /// Recurses into nested groups. Vertices counts every stored position, while Triangles,
        /// volume and area include only triangles whose three indices are in range.
        /// </summary>
        private static void Accumulate(Model3DGroup group, ref double vol, ref double area, ref int tris, ref int verts)
        {
            foreach (Model3D child in group.Children)
            {
                if (child is GeometryModel3D gm && gm.Geometry is MeshGeometry3D mesh)
                {
                    var positions = mesh.Positions;
                    var idx = mesh.TriangleIndices;
                    verts += positions.Count;

                    int n = idx.Count;
                    for (int i = 0; i + 2 < n; i += 3)
                    {
                        int a = idx[i];
                        int b = idx[i + 1];
                        int c = idx[i + 2];
                        if (a < 0 || b < 0 || c < 0 || a >= positions.Count || b >= positions.Count || c >= positions.Count)
                        {
                            continue;
                        }

                        Point3D p1 = positions[a];
                        Point3D p2 = positions[b];
                        Point3D p3 = positions[c];

                        // Signed volume of the tetrahedron from the origin.
                        vol += ((p1.X * (p2.Y * p3.Z - p3.Y * p2.Z)) -
                                (p1.Y * (p2.X * p3.Z - p3.X * p2.Z)) +
                                (p1.Z * (p2.X * p3.Y - p3.X * p2.Y))) / 6.0;

                        Vector3D ab = p2 - p1;
                        Vector3D ac = p3 - p1;
                        // Half the length of the cross product is the triangle's area, e.g. edges
                        // (3,0,0) and (0,4,0) give 0.5 × 12 = 6.
                        area += 0.5 * Vector3D.CrossProduct(ab, ac).Length;

                        tris++;
                    }
                }
                else if (child is Model3DGroup sub)
                {
                    Accumulate(sub, ref vol, ref area, ref tris, ref verts);
                }
            }
        }
    }
}
