using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D.Objects3d.VRML;

namespace VrmlSupport
{
    /// <summary>
    /// Reads a VRML file (.wrl, or gzip-packed .wrz) into an object tree: one grey material object
    /// for each IndexedFaceSet node, read by the VRML parser the geometry cache uses. Other nodes
    /// and transforms are not read.
    /// </summary>
    public static class WrapperConvertation
    {
        public static Object3D ObjectFromFile(string fileName)
        {
            string text = ReadText(fileName);
            Object3DGroup result = new Object3DGroup();
            int start = text.IndexOf("IndexedFaceSet", StringComparison.Ordinal);
            while (start >= 0)
            {
                int end = FindNodeEnd(text, start);
                if (end < 0)
                    break;
                VRML_IndexedFaceSet vrmlIFS = Parser.Parse(text.Substring(start, end - start + 1));
                if (vrmlIFS != null)
                {
                    // As in the geometry cache: counter-clockwise faces are flipped and V is inverted.
                    IndexedFaceSet ifs = new IndexedFaceSet(new SingleIndexedfaceSet(vrmlIFS), true);
                    if (vrmlIFS.CCW)
                        ifs.FlipFaces();
                    ifs.FlipTexCoords(false, true);
                    result.Children.Add(new MaterialObejct3D(new Priteza.Datamodel.Materials.Material(0.2f, Color.LightGray, 0f), ifs));
                }
                start = text.IndexOf("IndexedFaceSet", end, StringComparison.Ordinal);
            }
            return result;
        }

        private static string ReadText(string fileName)
        {
            using (Stream file = File.OpenRead(fileName))
            {
                int b1 = file.ReadByte(), b2 = file.ReadByte();
                file.Seek(0, SeekOrigin.Begin);
                Stream stream = b1 == 0x1f && b2 == 0x8b ? new GZipStream(file, CompressionMode.Decompress) : file;
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>Index of the brace closing the node that starts at start, or -1.</summary>
        private static int FindNodeEnd(string text, int start)
        {
            int depth = 0;
            for (int i = text.IndexOf('{', start); i >= 0 && i < text.Length; i++)
            {
                if (text[i] == '#')
                {
                    i = text.IndexOf('\n', i);
                    if (i < 0) return -1;
                }
                else if (text[i] == '{') depth++;
                else if (text[i] == '}' && --depth == 0) return i;
            }
            return -1;
        }
    }
}
