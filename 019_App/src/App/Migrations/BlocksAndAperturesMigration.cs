/*
 * Converts a room from format 996A…, stored as gzip/base64 JSON, to format A574…, stored as a zip.
 * Every block is renamed, and each aperture's name becomes a database id with a hinge direction
 * and an outward opening direction. The zip's "package.data" holds the 16-byte target id and
 * "room.data" the indented UTF-8 JSON. That is the layout Migrator.LoadPipeline and
 * WallsToMuralsMigration read.
 */
namespace App.Migrations
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using App.Contracts;
    using Priteza.Datamodel.Architect.Apertures;
    using static ICSharpCode.SharpZipLib.Core.StreamUtils;
    using static ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream;
    using ICSharpCode.SharpZipLib.Zip;

    /// <summary>
    /// Converts an encoded room into a zip package: new block properties, new aperture naming, door hinges and opening direction.
    /// </summary>
    public class BlocksAndAperturesMigration : MigrationStep
    {
        public override Guid SourceFormatId
        {
            get
            {
                return new Guid("{996A329A-1A17-4251-9037-C33B5390ABCF}");
            }
        }

        public override Guid TargetFormatId
        {
            get
            {
                return new Guid("{A5748D3F-9CE0-42D6-8A77-7599271E3D17}");
            }
        }

        public override MigrationResult Migrate(byte[] k)
        {
            var data = Migrator.ReadEncodedJson(new MemoryStream(k));
            var actual = JObject.Parse(data);

            // The embedded "format_id" must equal this step's source id; otherwise the step
            // refuses to run.
            var formatId = new Guid((string)actual["format_id"]);
            var room = actual["room"];

            if (formatId != this.SourceFormatId)
            {
                throw new InvalidOperationException("wrong file format for this migration");
            }

            {
                // Each block gets the fixed name "Block" and order number "3", whatever it had
                // before.
                var blocks = room["blocks"].ToObject<JArray>();
                foreach (var elem in blocks)
                {
                    elem["name"] = "Block";
                    elem["orderNumber"] = "3";
                }

                room["blocks"] = blocks;
            }

            var dataBaseId = "db_objectId";
            var dataBaseVendorId = "db_vendorId";

            {

                var ap = room["apertures"].ToObject<JArray>();

                foreach (var elem in ap)
                {
                    // The aperture's own "name" is left unchanged; the rewritten name goes only
                    // into "db_objectId".
                    string oldName = elem["name"].ToObject<string>();

                    // The two standard door names map to the shared id "DIN_DOOR" with the
                    // matching hinge side.
                    if (oldName == "STANDARD_DOOR_LEFT")
                    {
                        oldName = "DIN_DOOR";
                        elem["hingesDirection"] = JToken.FromObject(HingesDirections.Left);
                    }
                    else if (oldName == "STANDARD_DOOR_RIGHT")
                    {
                        oldName = "DIN_DOOR";
                        elem["hingesDirection"] = JToken.FromObject(HingesDirections.Right);
                    }
                    else
                    {
                        int pos;
                        // Matching ignores case, and " left" is checked before " right", so a name
                        // containing both gets Left. Example: "Window Left Verical" finds " Left"
                        // at index 6; removing 5 characters gives "Window Verical", and the
                        // spelling fix below gives "Window Vertical".
                        if ((pos = oldName.IndexOf(" left", StringComparison.InvariantCultureIgnoreCase)) >= 0)
                        {
                            oldName = oldName.Remove(pos, 5);
                            elem["hingesDirection"] = JToken.FromObject(HingesDirections.Left);
                        }
                        else if ((pos = oldName.IndexOf(" right", StringComparison.InvariantCultureIgnoreCase)) >= 0)
                        {
                            oldName = oldName.Remove(pos, 6);
                            elem["hingesDirection"] = JToken.FromObject(HingesDirections.Right);
                        }
                        else if (elem.SelectToken("hingesDirection", false) == null)
                        {
                            // An existing hingesDirection is kept; only apertures without one get
                            // None.
                            elem["hingesDirection"] = JToken.FromObject(HingesDirections.None);
                        }

                        oldName = oldName.Replace("Verical", "Vertical");
                    }

                    elem[dataBaseId] = oldName;
                    elem[dataBaseVendorId] = "Priteza apertures";
                    // Every aperture, whatever its name, is set to open outside.
                    elem["openingDirection"] = JToken.FromObject(OpeningDirections.Outside);
                }

                room["apertures"] = ap;
            }


            //Write result:
            var memStream = new MemoryStream();

            // Entry order and names must match the readers: "package.data" first with
            // Guid.ToByteArray's 16 bytes, then "room.data".
            var zipStream = new ZipOutputStream(memStream);

            var entry = new ZipEntry("package.data");
            entry.DateTime = DateTime.Now;
            zipStream.PutNextEntry(entry);
            zipStream.Write(this.TargetFormatId.ToByteArray(), 0, this.TargetFormatId.ToByteArray().Length);
            zipStream.CloseEntry();

            actual["room"] = room;
            byte[] save = Encoding.UTF8.GetBytes(actual.ToString(Newtonsoft.Json.Formatting.Indented));

            entry = new ZipEntry("room.data");
            entry.DateTime = DateTime.Now;
            zipStream.PutNextEntry(entry);
            zipStream.Write(save, 0, save.Length);
            zipStream.CloseEntry();

            // Finish writes the zip's closing records; the memory stream holds a complete archive
            // only after this.
            zipStream.Finish();
            zipStream.Flush();

            // The archive is copied out before the zip and memory streams are closed and disposed.
            memStream.Position = 0;
            byte[] result = new byte[memStream.Length];
            ReadFully(memStream, result);
            zipStream.Close(); zipStream.Dispose();
            memStream.Dispose();

            return new MigrationResult(this.TargetFormatId, result);
        }
    }
}
