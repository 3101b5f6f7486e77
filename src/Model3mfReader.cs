/*
 * Reads a 3MF package (a zip) into a flat WPF Model3DGroup with one GeometryModel3D per mesh
 * object. Read finds the model part and indexes its resources in a per-call cache. It then walks
 * the root build items, or every root object when there are none, through AddObject. AddObject
 * bakes the accumulated transform into vertex positions and recurses into components, including
 * components in other parts named by a path attribute. Colors come from basematerials and
 * colorgroup resources through an object's pid and pindex, and pass down to components that name
 * none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xml.Linq;

namespace TotalStl3mfViewer
{
    /// <summary>
    /// Lightweight 3MF reader that preserves per-object color materials
    /// and per-component transforms. Splits multi-object documents into
    /// separate GeometryModel3Ds without relying on HelixToolkit.
    /// </summary>
    public static class Model3mfReader
    {
        /// <summary>
        /// Opens the file as a zip archive for the duration of the read; returns null when no model
        /// part or no usable geometry is found.
        /// </summary>
        public static Model3DGroup Read(string path)
        {
            using ZipArchive zip = ZipFile.OpenRead(path);
            return Read(zip);
        }

        /// <summary>
        /// The archive is opened with leaveOpen, so the caller's stream is still open after the
        /// archive is disposed and remains the caller's to close.
        /// </summary>
        public static Model3DGroup Read(Stream stream)
        {
            using ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, leaveOpen: true);
            return Read(zip);
        }

        private static Model3DGroup? Read(ZipArchive zip)
        {
            // Tries the conventional part name first, then any entry ending in 3dmodel.model, then
            // any entry with a .model extension; the first match in archive order wins.
            ZipArchiveEntry? modelEntry = zip.GetEntry("3D/3dmodel.model")
                ?? zip.Entries.FirstOrDefault(e => e.FullName.EndsWith("3dmodel.model", StringComparison.OrdinalIgnoreCase))
                ?? zip.Entries.FirstOrDefault(e => e.FullName.EndsWith(".model", StringComparison.OrdinalIgnoreCase));

            if (modelEntry == null)
            {
                return null;
            }

            string modelPath = modelEntry.FullName;
            // One cache per read, keyed by part path ignoring case, so a part referenced by
            // several components is parsed once; parts that fail to load are cached as null too.
            var docCache = new Dictionary<string, DocInfo?>(StringComparer.OrdinalIgnoreCase);

            DocInfo? info = LoadDocInfo(zip, modelPath, docCache);
            if (info == null || info.Objects.Count == 0)
            {
                return null;
            }

            var result = new Model3DGroup();

            // The layout comes from the root build/item transforms, so read
            // it first and fall back to enumerating the root objects.
            XElement? rootModel = LoadRootElement(zip, modelPath);
            // DocInfo keeps only the resources, so the root part is parsed again here to reach its
            // build element; items are matched by local name, whatever their XML namespace.
            List<XElement>? placedItems = rootModel == null
                ? null
                : FirstLocal(rootModel, "build")?.Elements().Where(e => e.Name.LocalName == "item").ToList();

            if (placedItems != null && placedItems.Count > 0)
            {
                foreach (XElement item in placedItems)
                {
                    string? objectId = (string?)item.Attribute("objectid");
                    if (objectId == null)
                    {
                        continue;
                    }

                    // Each item's transform becomes the parent matrix for its object and
                    // everything below it; a missing transform means identity.
                    Matrix3D transform = ParseTransform((string?)item.Attribute("transform"));
                    AddObject(zip, modelPath, objectId, transform, null, result, docCache, depth: 0);
                }
            }
            else
            {
                // With no build items, every resource object in the root part is placed
                // untransformed.
                foreach (KeyValuePair<string, XElement> kv in info.Objects)
                {
                    AddObject(zip, modelPath, kv.Key, Matrix3D.Identity, null, result, docCache, depth: 0);
                }
            }

            // An empty group is reported as null, e.g. when every mesh lacked vertices or valid
            // triangles.
            return result.Children.Count > 0 ? result : null;
        }

        /// <summary>
        /// Adds the object's own mesh, if any, then recurses into its components; parent is the
        /// transform accumulated from the build item down, and inheritedColor is the nearest
        /// ancestor's color.
        /// </summary>
        private static void AddObject(ZipArchive zip, string docPath, string objId, Matrix3D parent,
            Color? inheritedColor, Model3DGroup result, Dictionary<string, DocInfo?> cache, int depth)
        {
            // The depth cap stops components that refer back to an ancestor from recursing without
            // end; objects nested deeper are dropped silently.
            if (depth > 64)
            {
                return;
            }

            DocInfo? docInfo = LoadDocInfo(zip, docPath, cache);
            if (docInfo == null || !docInfo.Objects.TryGetValue(objId, out XElement? obj))
            {
                return;
            }

            Color? objectColor = ResolveObjectColor(obj, docInfo);
            // The object's own material wins; otherwise it takes the color passed down, e.g. a
            // component with no pid inside a red assembly is drawn red.
            Color? color = objectColor ?? inheritedColor;

            XElement? mesh = FirstLocal(obj, "mesh");
            if (mesh != null)
            {
                // The transform is baked into the positions, so the GeometryModel3D gets no
                // Transform of its own and its mesh already holds placed coordinates.
                MeshGeometry3D? geometry = BuildMesh(mesh, parent);
                if (geometry != null)
                {
                    var gm = new GeometryModel3D { Geometry = geometry };
                    // Without any color, the material is left unset for the consumer to assign.
                    if (color != null)
                    {
                        gm.Material = ModelMaterials.Front(color.Value);
                        gm.BackMaterial = ModelMaterials.Back(color.Value);
                    }
                    result.Children.Add(gm);
                }
            }

            XElement? components = FirstLocal(obj, "components");
            if (components != null)
            {
                foreach (XElement comp in components.Elements().Where(e => e.Name.LocalName == "component"))
                {
                    string? childId = (string?)comp.Attribute("objectid");
                    if (childId == null)
                    {
                        continue;
                    }

                    // A component path names another part of the package; the child id is then
                    // looked up in that part's resources, not the current one.
                    string childDoc = docPath;
                    XAttribute? pathAttr = comp.Attributes().FirstOrDefault(a => a.Name.LocalName == "path");
                    if (pathAttr != null && !string.IsNullOrWhiteSpace(pathAttr.Value))
                    {
                        childDoc = NormalizeZipPath(pathAttr.Value);
                    }

                    // Matrix3D works with row vectors, so local * parent applies the component's
                    // own transform first, then the parent's; e.g. a child translated by (5,0,0)
                    // under a parent translated by (10,0,0) ends up at x = 15.
                    Matrix3D childTransform = ParseTransform((string?)comp.Attribute("transform")) * parent;
                    AddObject(zip, childDoc, childId, childTransform, color, result, cache, depth + 1);
                }
            }
        }

        /// <summary>
        /// Picks a color through the object's pid (a basematerials or colorgroup id) and pindex;
        /// returns null when pid is absent, unknown or names an empty list.
        /// </summary>
        private static Color? ResolveObjectColor(XElement obj, DocInfo info)
        {
            string? pid = (string?)obj.Attribute("pid");
            if (pid == null || !info.Colors.TryGetValue(pid, out List<Color>? colors) || colors.Count == 0)
            {
                return null;
            }

            int idx = 0;
            // A missing or unparseable pindex leaves idx at 0, and an out-of-range one is reset to
            // 0, so e.g. pindex 5 on a three-color group yields the first color.
            int.TryParse((string?)obj.Attribute("pindex"), NumberStyles.Integer, CultureInfo.InvariantCulture, out idx);
            if (idx < 0 || idx >= colors.Count)
            {
                idx = 0;
            }

            return colors[idx];
        }

        /// <summary>
        /// Parses a part once and indexes its resources: objects by id and color lists by group id.
        /// Returns null, and caches that null, when the part is missing, unparseable or has no
        /// resources element.
        /// </summary>
        private static DocInfo? LoadDocInfo(ZipArchive zip, string docPath, Dictionary<string, DocInfo?> cache)
        {
            if (cache.TryGetValue(docPath, out DocInfo? cached))
            {
                return cached;
            }

            DocInfo? info = null;
            ZipArchiveEntry? entry = FindEntry(zip, docPath);
            if (entry != null)
            {
                try
                {
                    XElement? root;
                    using (Stream s = entry.Open())
                    {
                        root = XDocument.Load(s).Root;
                    }

                    XElement? resources = root == null ? null : FirstLocal(root, "resources");
                    if (resources != null)
                    {
                        info = new DocInfo();
                        foreach (XElement node in resources.Elements())
                        {
                            string name = node.Name.LocalName;
                            if (name == "object")
                            {
                                string? id = (string?)node.Attribute("id");
                                if (id != null)
                                {
                                    info.Objects[id] = node;
                                }
                            }
                            else if (name == "basematerials")
                            {
                                string? id = (string?)node.Attribute("id");
                                if (id == null)
                                {
                                    continue;
                                }

                                var list = new List<Color>();
                                foreach (XElement bm in node.Elements().Where(e => e.Name.LocalName == "base"))
                                {
                                    // A base whose displaycolor cannot be parsed takes the neutral
                                    // color, which keeps list positions aligned with pindex
                                    // values.
                                    list.Add(ModelMaterials.ParseColor((string?)bm.Attribute("displaycolor")) ?? ModelMaterials.Neutral);
                                }

                                // Groups with no usable entries are not registered, so objects
                                // pointing at them resolve to no color.
                                if (list.Count > 0)
                                {
                                    info.Colors[id] = list;
                                }
                            }
                            else if (name == "colorgroup")
                            {
                                string? id = (string?)node.Attribute("id");
                                if (id == null)
                                {
                                    continue;
                                }

                                var list = new List<Color>();
                                foreach (XElement c in node.Elements().Where(e => e.Name.LocalName == "color"))
                                {
                                    // Unlike basematerials, an unparseable color here is skipped
                                    // rather than replaced.
                                    Color? col = ModelMaterials.ParseColor((string?)c.Attribute("color"));
                                    if (col != null)
                                    {
                                        list.Add(col.Value);
                                    }
                                }

                                if (list.Count > 0)
                                {
                                    info.Colors[id] = list;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any parse failure discards the whole part, including resources read before
                    // the error.
                    info = null;
                }
            }

            cache[docPath] = info;
            return info;
        }

        /// <summary>
        /// Returns the root element of a part, or null when the part is absent or is not
        /// well-formed XML.
        /// </summary>
        private static XElement? LoadRootElement(ZipArchive zip, string docPath)
        {
            ZipArchiveEntry? entry = FindEntry(zip, docPath);
            if (entry == null)
            {
                return null;
            }

            try
            {
                using Stream s = entry.Open();
                return XDocument.Load(s).Root;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a mesh with positions already transformed; returns null when vertices or
        /// triangles are absent, there are no vertices, or no triangle passes the index check.
        /// </summary>
        private static MeshGeometry3D? BuildMesh(XElement mesh, Matrix3D transform)
        {
            XElement? vertices = FirstLocal(mesh, "vertices");
            XElement? triangles = FirstLocal(mesh, "triangles");
            if (vertices == null || triangles == null)
            {
                return null;
            }

            // Skipping the multiply for the identity matrix saves per-vertex work on untransformed
            // objects.
            bool identity = transform.IsIdentity;
            var positions = new Point3DCollection();
            foreach (XElement v in vertices.Elements().Where(e => e.Name.LocalName == "vertex"))
            {
                // Missing or unparseable coordinates read as 0.
                var p = new Point3D(D(v.Attribute("x")), D(v.Attribute("y")), D(v.Attribute("z")));
                positions.Add(identity ? p : transform.Transform(p));
            }

            if (positions.Count == 0)
            {
                return null;
            }

            var indices = new Int32Collection();
            int n = positions.Count;
            foreach (XElement t in triangles.Elements().Where(e => e.Name.LocalName == "triangle"))
            {
                int v1 = I(t.Attribute("v1"));
                int v2 = I(t.Attribute("v2"));
                int v3 = I(t.Attribute("v3"));
                if (v1 >= 0 && v2 >= 0 && v3 >= 0 && v1 < n && v2 < n && v3 < n)
                {
                    indices.Add(v1);
                    indices.Add(v2);
                    indices.Add(v3);
                }
            }

            if (indices.Count == 0)
            {
                return null;
            }

            return new MeshGeometry3D { Positions = positions, TriangleIndices = indices };
        }

        /// <summary>
        /// Reads the 3MF 3x4 affine matrix: nine numbers giving the rows of the linear part, then
        /// three for the translation. Fewer than twelve values, or any unparseable one, yields
        /// identity; extra values are ignored.
        /// </summary>
        private static Matrix3D ParseTransform(string? s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return Matrix3D.Identity;
            }

            string[] parts = s.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 12)
            {
                return Matrix3D.Identity;
            }

            var v = new double[12];
            for (int i = 0; i < 12; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                {
                    return Matrix3D.Identity;
                }
            }

            // E.g. "1 0 0 0 1 0 0 0 1 10 20 30" gives no scaling or rotation and offsets (10, 20,
            // 30); the fourth column is fixed at 0, 0, 0, 1.
            return new Matrix3D(v[0], v[1], v[2], 0, v[3], v[4], v[5], 0, v[6], v[7], v[8], 0, v[9], v[10], v[11], 1);
        }

        /// <summary>
        /// Turns a component path such as "/3D/part.model" into the zip entry form "3D/part.model".
        /// </summary>
        private static string NormalizeZipPath(string p)
        {
            return p.Replace('\\', '/').TrimStart('/');
        }

        /// <summary>
        /// Exact lookup first, then a case-insensitive scan over all entries.
        /// </summary>
        private static ZipArchiveEntry? FindEntry(ZipArchive zip, string path)
        {
            return zip.GetEntry(path) ?? zip.Entries.FirstOrDefault(e => e.FullName.Equals(path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Matches by local name, so elements in any XML namespace are found.
        /// </summary>
        private static XElement? FirstLocal(XElement parent, string localName)
        {
            return parent.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
        }

        private static double D(XAttribute? a)
        {
            return a == null || !double.TryParse(a.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? 0 : v;
        }

        private static int I(XAttribute? a)
        {
            return a == null || !int.TryParse(a.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? -1 : v;
        }

        /// <summary>
        /// Resources of one model part; colors are kept as lists so that pindex can index them.
        /// </summary>
        private class DocInfo
        {
            public Dictionary<string, XElement> Objects = new Dictionary<string, XElement>();
            public Dictionary<string, List<Color>> Colors = new Dictionary<string, List<Color>>();
        }
    }
}
