using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    /// <summary>
    /// Writes program geometry and materials in the form a Drametro database stores them: geometry as
    /// a VRML IndexedFaceSet (read back by the VRML Parser), materials as a definition and a material.
    /// Program geometry is in millimetres with Z up; a Drametro file is in metres with Y up, and its
    /// reader (SceneObject.Build) turns it, scales it by 1000 and mirrors X, so points are written as
    /// (X, Z, Y) / 1000, as the exporter writes animation positions.
    /// </summary>
    internal static class ExportHelpers
    {
        /// <summary>
        /// ccw FALSE, so the reader keeps the triangle order; the triangles are written with their
        /// last two corners swapped, because the reader's mirror swaps them back. V is negated
        /// because the reader negates it.
        /// </summary>
        public static string ToIndexedFaceSet(Geometry3D geometry)
        {
            var ci = CultureInfo.InvariantCulture;
            var sb = new StringBuilder();
            sb.AppendLine("IndexedFaceSet {");
            sb.AppendLine("ccw FALSE");
            sb.Append("coord Coordinate { point [");
            foreach (var p in geometry.Coords)
                sb.Append(string.Format(ci, " {0} {1} {2},", p.X / 1000.0, p.Z / 1000.0, p.Y / 1000.0));
            sb.AppendLine(" ] }");
            bool hasNormals = geometry.Normals != null && geometry.Normals.Count == geometry.Coords.Count;
            if (hasNormals)
            {
                sb.Append("normal Normal { vector [");
                foreach (var n in geometry.Normals)
                    sb.Append(string.Format(ci, " {0} {1} {2},", n.X, n.Z, n.Y));
                sb.AppendLine(" ] }");
            }
            bool hasTexCoords = geometry.TexCoords != null && geometry.TexCoords.Count == geometry.Coords.Count;
            if (hasTexCoords)
            {
                sb.Append("texCoord TextureCoordinate { point [");
                foreach (var t in geometry.TexCoords)
                    sb.Append(string.Format(ci, " {0} {1},", t.X, -t.Y));
                sb.AppendLine(" ] }");
            }
            string faces = Faces(geometry);
            sb.AppendLine("coordIndex [" + faces + " ]");
            if (hasNormals)
                sb.AppendLine("normalIndex [" + faces + " ]");
            if (hasTexCoords)
                sb.AppendLine("texCoordIndex [" + faces + " ]");
            sb.AppendLine("}");
            return sb.ToString();
        }

        private static string Faces(Geometry3D geometry)
        {
            var sb = new StringBuilder();
            var indexes = geometry.Indexes;
            for (int i = 0; i + 2 < indexes.Count; i += 3)
                sb.Append(" " + indexes[i] + ", " + indexes[i + 2] + ", " + indexes[i + 1] + ", -1,");
            return sb.ToString();
        }

        public static Priteza.Datamodel.Drametro.Geo.Materialdefinition CreateMaterialDefinition(Priteza.Datamodel.Materials.Material material, uint id)
        {
            string name = material.Name ?? "";
            return new Priteza.Datamodel.Drametro.Geo.Materialdefinition(id, name, material.TemplateName ?? "", material.Diffuse, Color.Black, Color.Black,
                material.Transparency, 0.0, material.Glossiness, material.Reflectivity);
        }

        public static Priteza.Datamodel.Drametro.Geo.Material CreateMaterial(Priteza.Datamodel.Materials.Material material, Priteza.Datamodel.Drametro.Geo.Materialdefinition definition, uint id)
        {
            string texture = material.DiffuseMap != null ? Path.GetFileName(material.TextureFileName) : null;
            return new Priteza.Datamodel.Drametro.Geo.Material(id, 0, definition, texture, material.Name, true, true);
        }
    }
}
