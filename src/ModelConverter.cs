/*
 * Converts a .3mf, .obj or .stl file to binary STL. LoadAny dispatches on the extension to a
 * reader that produces a Model3DGroup. Collect flattens nested groups into a list of meshes.
 * WriteBinaryStl writes every triangle with a newly computed facet normal, and ConvertToStl runs
 * the three in that order and returns the triangle count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace TotalStl3mfViewer
{
    /// <summary>
    /// Converts a loaded object to a binary STL. Every input goes through the
    /// format's own geometry path: .3mf -> Model3mfReader, .obj -> ObjReader,
    /// .stl -> StLReader.
    /// </summary>
    public static class ModelConverter
    {
        /// <summary>
        /// Extensions accepted by CanConvertToStl, compared ignoring case; e.g. "MODEL.3MF"
        /// qualifies.
        /// </summary>
        public static readonly string[] InputToStl = new[] { ".3mf", ".obj", ".stl" };

        public static bool CanConvertToStl(string path)
        {
            string ext = Path.GetExtension(path);
            return Array.Exists(InputToStl, e => e.Equals(ext, StringComparison.OrdinalIgnoreCase));
        }

        public static int ConvertToStl(string inputPath, string outputPath)
        {
            Model3DGroup? group = LoadAny(inputPath);
            // Throws InvalidOperationException when the source cannot be read or holds no mesh
            // geometry; nothing is written in either case.
            if (group == null)
            {
                throw new InvalidOperationException("No se pudo leer el modelo de origen.");
            }

            var meshes = new List<MeshGeometry3D>();
            Collect(group, meshes);
            if (meshes.Count == 0)
            {
                throw new InvalidOperationException("El modelo no contiene geometría.");
            }

            return WriteBinaryStl(meshes, outputPath);
        }

        /// <summary>
        /// Returns null for any other extension; the STL file stream is closed once the reader
        /// returns.
        /// </summary>
        public static Model3DGroup? LoadAny(string path)
        {
            string ext = Path.GetExtension(path);
            if (ext.Equals(".3mf", StringComparison.OrdinalIgnoreCase))
            {
                return Model3mfReader.Read(path);
            }
            if (ext.Equals(".obj", StringComparison.OrdinalIgnoreCase))
            {
                return new ObjReader().Read(path);
            }
            if (ext.Equals(".stl", StringComparison.OrdinalIgnoreCase))
            {
                using FileStream fs = File.OpenRead(path);
                return new StLReader().Read(fs);
            }

            return null;
        }

        /// <summary>
        /// Walks groups depth-first; positions are taken as stored, without applying any Transform
        /// set on the models or groups.
        /// </summary>
        private static void Collect(Model3DGroup group, List<MeshGeometry3D> meshes)
        {
            foreach (Model3D child in group.Children)
            {
                if (child is GeometryModel3D gm && gm.Geometry is MeshGeometry3D mesh)
                {
                    meshes.Add(mesh);
                }
                else if (child is Model3DGroup g)
                {
                    Collect(g, meshes);
                }
            }
        }

        private static int WriteBinaryStl(List<MeshGeometry3D> meshes, string outputPath)
        {
            // The count written to the header is the number of whole index triples per mesh; a
            // trailing partial triple is dropped by the integer division.
            int triangles = meshes.Sum(m => m.TriangleIndices.Count / 3);

            using FileStream fs = File.Create(outputPath);
            using var bw = new BinaryWriter(fs);

            // Binary STL layout: an 80-byte header, a uint32 triangle count, then 50 bytes per
            // triangle (normal and three vertices as float32 triples, plus a uint16 attribute), so
            // two triangles make 84 + 100 = 184 bytes.
            var header = new byte[80];
            byte[] tag = Encoding.ASCII.GetBytes("Total STL + 3MF Simple Viewer - binary STL");
            // The tag fills the start of the header, and the remaining bytes stay zero.
            Array.Copy(tag, header, Math.Min(tag.Length, 80));
            bw.Write(header);
            bw.Write((uint)triangles);

            foreach (MeshGeometry3D mesh in meshes)
            {
                Point3DCollection pos = mesh.Positions;
                Int32Collection idx = mesh.TriangleIndices;
                for (int i = 0; i + 2 < idx.Count; i += 3)
                {
                    int a = idx[i];
                    int b = idx[i + 1];
                    int c = idx[i + 2];
                    if (a < 0 || b < 0 || c < 0 || a >= pos.Count || b >= pos.Count || c >= pos.Count)
                    {
                        continue;
                    }

                    Point3D pa = pos[a];
                    Point3D pb = pos[b];
                    Point3D pc = pos[c];
                    // The normal follows the right-hand rule over the winding a, b, c; a
                    // degenerate triangle gets a zero normal instead of being normalized from a
                    // near-zero length.
                    Vector3D n = Vector3D.CrossProduct(pb - pa, pc - pa);
                    if (n.Length > 1e-12)
                    {
                        n.Normalize();
                    }
                    else
                    {
                        n = new Vector3D(0, 0, 0);
                    }
                    WriteVec(bw, n.X, n.Y, n.Z);
                    WriteVec(bw, pa.X, pa.Y, pa.Z);
                    WriteVec(bw, pb.X, pb.Y, pb.Z);
                    WriteVec(bw, pc.X, pc.Y, pc.Z);
                    bw.Write((ushort)0);
                }
            }

            return triangles;
        }

        private static void WriteVec(BinaryWriter bw, double x, double y, double z)
        {
            // Doubles are narrowed to float32, as the format requires.
            bw.Write((float)x);
            bw.Write((float)y);
            bw.Write((float)z);
        }
    }
}
