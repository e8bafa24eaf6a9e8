/*
 * Converts a room zip from format A574… to AB29…. It checks the "package.data" id, then loads
 * "room.data" as UTF-8 JSON. Walls, floor and blocks gain faces made of a placeholder background
 * region and an empty region list, and empty mural and roof bevel lists are added. Block binding
 * children are renamed to mural binding children. The result is written back as the same two-entry
 * zip with the target id.
 */
namespace App.Migrations
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.IO;
    using System.Text;
    using App.Contracts;

    using Priteza.Datamodel.Architect.Apertures;
    using static ICSharpCode.SharpZipLib.Core.StreamUtils;
    using static ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream;
    using ICSharpCode.SharpZipLib.Zip;

    /// <summary>
    /// Adds faces with regions to walls, floor and blocks, adds mural and roof bevel lists and turns block bindings into mural bindings.
    /// </summary>
    public class WallsToMuralsMigration : MigrationStep
    {
        public override Guid SourceFormatId => new Guid("{A5748D3F-9CE0-42D6-8A77-7599271E3D17}");
        public override Guid TargetFormatId => new Guid("{AB29F78C-A8C5-4DCF-AEF7-BAEC5A7B32E8}");

        public override MigrationResult Migrate(byte[] k)
        {
            ZipFile archive = new ZipFile(new MemoryStream(k));

            ZipEntry fileHeader = archive.GetEntry("package.data");
            // The size check runs before allocation. An entry that is not a file leaves a zeroed
            // buffer, whose Guid then fails the id comparison below.
            if (fileHeader.Size < 0 || fileHeader.Size > 16)
            {
                throw new InvalidOperationException("wrong file format");
            }
            byte[] formatData = new byte[fileHeader.Size];
            if (fileHeader.IsFile)
            {
                ReadFully(archive.GetInputStream(fileHeader), formatData);
            }

            // new Guid throws if the header is shorter than 16 bytes, so a short header fails here
            // too.
            if (new Guid(formatData) != this.SourceFormatId)
            {
                throw new InvalidOperationException("wrong file format");
            }

            fileHeader = archive.GetEntry("room.data");
            // If "room.data" is not a file, the text stays empty and JSON parsing of it fails.
            formatData = new byte[0];
            if (fileHeader.IsFile)
            {
                using (var roomStream = new MemoryStream())
                {
                    archive.GetInputStream(fileHeader).CopyTo(roomStream);
                    formatData = roomStream.ToArray();
                }
            }

            var roomData = JObject.Parse(Encoding.UTF8.GetString(formatData));

            // "walls" is an object keyed by wall; each child is a JProperty whose value is the
            // wall object. Existing FrontFace and BackFace values are overwritten.
            var walls = roomData["room"]["walls"].Children<JToken>();

            foreach (var child in walls)
            {
                JToken wallSide = ((JProperty)child).Value;
                Добавить_Регионы_к_оболочкам((JObject)wallSide, "FrontFace");
                Добавить_Регионы_к_оболочкам((JObject)wallSide, "BackFace");
            }

            // A new floor object is created only when none exists.
            if (!(roomData["room"]["floor"] is JObject))
            {
                roomData["room"]["floor"] = new JObject();
            }
            // The floor's "Face" is set whether the floor was just created or already existed.
            Добавить_Регионы_к_оболочкам((JObject)roomData["room"]["floor"], "Face");

            {
                var blocks = roomData["room"]["blocks"].ToObject<JArray>();
                var blocksMigrated = new JArray();

                // The foreach cast throws if any block entry is not a JSON object. Each block gets
                // top and bottom faces plus a four-entry "Faces" list of side surfaces.
                foreach (JObject block in blocks)
                {
                    Добавить_Регионы_к_оболочкам(block, "TopFace");
                    Добавить_Регионы_к_оболочкам(block, "BottomFace");

                    var sideFaces = new JArray();
                    sideFaces.Add(new_surfaceData());
                    sideFaces.Add(new_surfaceData());
                    sideFaces.Add(new_surfaceData());
                    sideFaces.Add(new_surfaceData());
                    block["Faces"] = sideFaces;

                    blocksMigrated.Add(block);
                }

                roomData["room"]["blocks"] = blocksMigrated;
            }

            // These three lists are always replaced with empty arrays, discarding any existing
            // content.
            roomData["room"]["sanitaryMurals"] = new JArray();
            roomData["room"]["freeMurals"] = new JArray();
            roomData["room"]["roofBevels"] = new JArray();

            {
                var bindings = roomData["room"]["bindings"].ToObject<JArray>();
                var bindingsMigrated = new JArray();
                foreach (var currentBinding in bindings)
                {
                    // Plain substring replacement, so any child type containing
                    // "BlockBindingChild" is renamed. ApertureHingesMigration later drops bindings
                    // carrying the resulting mural type.
                    currentBinding["child"]["type"] = currentBinding["child"]["type"].ToObject<string>().Replace("BlockBindingChild", "MuralBindingChild");
                    bindingsMigrated.Add(currentBinding);
                }
                roomData["room"]["bindings"] = bindingsMigrated;
            }


            //Write result:
            var memStream = new MemoryStream();
            // The package is built the same way as in BlocksAndAperturesMigration, so LoadPipeline
            // and the next step can read its header.
            var zipStream = new ZipOutputStream(memStream);

            var entry = new ZipEntry("package.data");
            entry.DateTime = DateTime.Now;
            zipStream.PutNextEntry(entry);
            zipStream.Write(TargetFormatId.ToByteArray(), 0, this.TargetFormatId.ToByteArray().Length);
            zipStream.CloseEntry();


            byte[] save = Encoding.UTF8.GetBytes(roomData.ToString(Newtonsoft.Json.Formatting.Indented));

            entry = new ZipEntry("room.data");
            entry.DateTime = DateTime.Now;
            zipStream.PutNextEntry(entry);
            zipStream.Write(save, 0, save.Length);
            zipStream.CloseEntry();

            zipStream.Finish();
            zipStream.Flush();

            memStream.Position = 0;
            byte[] result = new byte[memStream.Length];
            ReadFully(memStream, result);
            zipStream.Close(); zipStream.Dispose();
            memStream.Dispose();

            return new MigrationResult(this.TargetFormatId, result);
        }

        private void Добавить_Регионы_к_оболочкам(JObject jSurface, string facePropertyName)
        {
            jSurface[facePropertyName] = new JObject();
            jSurface[facePropertyName]["Background"] = new_regionData();
            jSurface[facePropertyName]["Regions"] = new JArray();
        }

        /// <summary>
        /// One side surface: a placeholder background and no regions, the same shape as the named
        /// faces above.
        /// </summary>
        private JObject new_surfaceData()
        {
            return new JObject
            {
                ["Background"] = new_regionData(),
                ["Regions"] = new JArray()
            };
        }

        /// <summary>
        /// The "type" is what RoomDeserializer.DeserializeRegion dispatches on, so these
        /// placeholders read back as empty regions.
        /// </summary>
        private JObject new_regionData()
        {
            var transform = new Priteza.Geom2D.Shapes.AffineTransform();
            transform.SetToIdentity();

            var result = new JObject();

            var data = new JObject();

            data["area"] = "";
            data["transform"] = JArray.FromObject(transform.GetMatrix().Elements);
            var startingPoint = new JObject();
            startingPoint["x"] = "0";
            startingPoint["y"] = "0";
            data["startingPoint"] = startingPoint;

            result["type"] = "EmptyRegion";
            return result;
        }
    }
}
