/*
 * Four migration steps each turn a zipped project package from one format id to the next. The
 * chain runs AttachmentMigration, then JsonPayloadNormalizer, and separately TilingBandingUpdater,
 * then WallBindingRelocator, because each step's TargetFormatId equals the next one's
 * SourceFormatId. Each Migrate reads the package with MultiRoomZipFormat or SingleRoomZipFormat
 * under its SourceFormatId and edits JSON tokens in place, mostly by walking FlattenTokens, which
 * pairs dotted path keys such as "walls.3" with their tokens. It then serializes the result under
 * TargetFormatId. Only AttachmentMigration also edits raw zip entries before deserializing.
 */
using App.Contracts;
using App.Geometry;
using App.Json;
using Priteza.WP.Shared.DataModel.Bindings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace App.Migrations
{
    /// <summary>
    /// Renames attachment type names, gives each attachment a new Guid id, lists those ids in
    /// document.data, and sets an empty Attachments array on each matched room element.
    /// </summary>
    public class AttachmentMigration : MigrationStep
    {
        public override Guid SourceFormatId => new("{0BEA0B50-7930-4F26-98ED-CB762BF52E6D}");

        public override Guid TargetFormatId => new("{E53D0BF8-E0C5-47F0-8A33-939CD3136FE2}");


        // Add comments
        public override MigrationResult Migrate(byte[] data)
        {
            MultiRoomZipFormat format = new();

            using (MemoryStream memoryStream = new())
            {
                // Copies the input into a resizable MemoryStream, unlike one wrapping data
                // directly, so the zip update below can write into it.
                StreamUtils.Copy(new MemoryStream(data), memoryStream, new byte[4096]);
                // IsStreamOwner = false keeps memoryStream open after the ZipFile is disposed, so
                // ToArray can still read the updated zip afterwards.
                using (ZipFile zipFile = new(memoryStream) { IsStreamOwner = false })
                {
                    // The package is expected to contain an attachments.data entry, since
                    // entry.Size is read right away.
                    ZipEntry entry = zipFile.GetEntry("attachments.data");
                    byte[] bytes = new byte[entry.Size];
                    if (entry.IsFile)
                    {
                        StreamUtils.ReadFully(zipFile.GetInputStream(entry), bytes);
                    }

                    // Comments are saved as DocumentCommentAttachment
                    string attachments = Encoding.UTF8.GetString(bytes);
                    // Plain text replacement hits every occurrence of these names, not only the
                    // "type" fields.
                    attachments = attachments
                        .Replace("DocumentCommentAttachment", "TextAttachment")
                        .Replace("DocumentImageAttachment", "ImageAttachment");

                    JArray attachmentIds = new();
                    // Empty or whitespace content is left unparsed and unchanged, and
                    // document.data then gets an empty Attachments array.
                    if (!string.IsNullOrWhiteSpace(attachments))
                    {
                        JArray attachmentObjects = JArray.Parse(attachments);
                        foreach (JToken token in attachmentObjects)
                        {
                            // Text attachments must carry a Metadata object, which gets fieldId
                            // set to DOCUMENT_COMMENT.
                            if (token["type"].ToObject<string>() == "TextAttachment")
                                token["Metadata"]["fieldId"] = "DOCUMENT_COMMENT";

                            // Each run makes new ids, and the same id is written to the attachment
                            // and to attachmentIds, which links document.data to attachments.data.
                            Guid id = Guid.NewGuid();
                            token["id"] = id;
                            attachmentIds.Add(id);
                        }
                        attachments = attachmentObjects.ToString(Formatting.Indented);
                    }

                    entry = zipFile.GetEntry("document.data");
                    bytes = new byte[entry.Size];
                    if (entry.IsFile)
                    {
                        StreamUtils.ReadFully(zipFile.GetInputStream(entry), bytes);
                    }

                    // add list of attachments to document.data
                    JObject editorInfo = JObject.Parse(Encoding.UTF8.GetString(bytes));
                    // Replaces any Attachments value already in document.data with the collected
                    // ids.
                    editorInfo["Attachments"] = attachmentIds;

                    // Both entries are written inside one BeginUpdate/CommitUpdate pair, so the
                    // zip is rewritten once.
                    zipFile.BeginUpdate();
                    format.AddEntry(zipFile, "attachments.data", Encoding.UTF8.GetBytes(attachments));
                    format.AddEntry(zipFile, "document.data", Encoding.UTF8.GetBytes(editorInfo.ToString(Formatting.Indented)));
                    zipFile.CommitUpdate();
                }
                memoryStream.Position = 0;
                // data now holds the updated zip, and the Deserialize call below reads that
                // instead of the input.
                data = memoryStream.ToArray();
            }

            var package = format.Deserialize(data, SourceFormatId);

            foreach (JObject room in package.Rooms)
            {
                foreach (KeyValuePair<string, JToken> property in format.FlattenTokens(room))
                {
                    // The $ anchor matches only direct array elements, so "walls.3" matches but
                    // "walls.3.position" does not.
                    if (Regex.IsMatch(property.Key, @"^walls\.[0-9]+$"))
                    {
                        // AddAttachments re-parses the element's JSON text, so the replacement
                        // always ends with an empty Attachments array, whatever it held before.
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                    else if (Regex.IsMatch(property.Key, @"^blocks\.[0-9]+$"))
                    {
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                    else if (Regex.IsMatch(property.Key, @"^sanitaryMurals\.[0-9]+$"))
                    {
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                    else if (Regex.IsMatch(property.Key, @"^cornerMurals\.[0-9]+$"))
                    {
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                    else if (Regex.IsMatch(property.Key, @"^freeMurals\.[0-9]+$"))
                    {
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                    else if (Regex.IsMatch(property.Key, @"^apertures\.[0-9]+$"))
                    {
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                    else if (Regex.IsMatch(property.Key, @"^roomObjects\.[0-9]+$"))
                    {
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                    else if (Regex.IsMatch(property.Key, @"^roofBevels\.[0-9]+$"))
                    {
                        property.Value.Replace(AddAttachments(property.Value.ToString()));
                    }
                }
            }

            byte[] result = format.Serialize(package, TargetFormatId);
            return new(TargetFormatId, result);
        }


        // add Attachments array
        private JObject AddAttachments(string json)
        {
            // The token's text must be a JSON object, or Parse throws.
            JObject item = JObject.Parse(json);
            item["Attachments"] = new JArray();
            return item;
        }
    }


    /// <summary>
    /// Turns Schema strings into objects, wraps legacy multiselections as
    /// {"type":"static","data":[...]}, and adds an empty TypeName to objects that have TypeID.
    /// </summary>
    public class JsonPayloadNormalizer : MigrationStep
    {
        public override Guid SourceFormatId => new("{E53D0BF8-E0C5-47F0-8A33-939CD3136FE2}");

        public override Guid TargetFormatId => new("{8403B306-7568-4565-978B-48C130A49E21}");


        // Update multiselections and choice schema
        public override MigrationResult Migrate(byte[] data)
        {
            MultiRoomZipFormat format = new();
            var package = format.Deserialize(data, SourceFormatId);

            foreach (JObject room in package.Rooms)
            {
                foreach (KeyValuePair<string, JToken> property in format.FlattenTokens(room))
                {
                    // Replace Schema string with object 
                    if (property.Key.Contains("Schema"))
                    {
                        property.Value.Replace(JObject.Parse(property.Value.ToString()));
                    }
                }

                // A second FlattenTokens call is needed so this pass sees the objects that the
                // first pass swapped in.
                foreach (KeyValuePair<string, JToken> property in format.FlattenTokens(room))
                {
                    var value = property.Value.ToString();
                    // Replace old multiselections with new format
                    if (IsLegacyMultiselection(value))
                    {
                        JArray values = JArray.Parse(value);
                        // For example [{"l":"A","v":"1"}] becomes
                        // {"type":"static","data":[{"l":"A","v":"1"}]}.
                        JObject newMultiselection = new()
                        {
                            ["type"] = "static",
                            ["data"] = values
                        };
                        property.Value.Replace(newMultiselection);
                    }

                    // Add TypeName field to Fitting Schemas
                    try
                    {
                        JObject schema = null;
                        // Tokens that can't be read as an object throw here, and the exception is
                        // swallowed so schema stays null.
                        try { schema = property.Value.ToObject<JObject>(); } catch { }
                        if (schema != null)
                        {
                            // Parsing the text form gives a new object, which is edited and then
                            // swapped in with Replace.
                            schema = JObject.Parse(schema.ToString());
                            if (schema.ContainsKey("TypeID"))
                            {
                                schema.Add("TypeName", "");
                                property.Value.Replace(schema);
                            }
                        }
                    }
                    catch (JsonSerializationException) { continue; }
                }
            }

            byte[] result = format.Serialize(package, TargetFormatId);
            return new(TargetFormatId, result);
        }


        /// <summary>
        /// True only when the text parses as an array in which some element has both "l" and "v". A
        /// parse failure or a non-object element throws inside the try and gives false, and "[]"
        /// also gives false.
        /// </summary>
        private static bool IsLegacyMultiselection(string text)
        {
            try
            {
                foreach (JObject item in JArray.Parse(text))
                {
                    if (item.ContainsKey("l") && item.ContainsKey("v"))
                        return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }
    }


    /// <summary>
    /// Sets banding to 1 in every schema whose schemaType is SimpleTilingSchema.
    /// </summary>
    public class TilingBandingUpdater : MigrationStep
    {
        public override Guid SourceFormatId => new("{5402E4D8-D3F2-4F29-8E7E-F0DF74DA006C}");

        public override Guid TargetFormatId => new("{7A2ABFF1-B383-4165-996F-0AA36766BC7F}");


        public override MigrationResult Migrate(byte[] data)
        {
            SingleRoomZipFormat format = new();
            JObject document = format.Deserialize(data, SourceFormatId);

            var room = document["room"];
            var properties = format.FlattenTokens(room);
            foreach (KeyValuePair<string, JToken> property in properties)
            {
                if (property.Key.Contains("Schema"))
                {
                    // Here schemas are stored as JSON text, so they are parsed, and the path must
                    // hold a string and schemaType must exist.
                    JObject schema = JObject.Parse(property.Value.Value<string>());
                    if (schema["schemaType"].ToString().Equals("SimpleTilingSchema"))
                        schema["banding"] = 1;
                    // Every matched schema is written back as compact text, even when it was not
                    // changed, so the value stays a string.
                    property.Value.Replace(schema.ToString(Formatting.None));
                }
            }
            document["room"] = room;

            return new(TargetFormatId, format.Serialize(document, TargetFormatId));
        }
    }


    /// <summary>
    /// Copies each binding's parent dataModelId into its child, then gives aperture children a
    /// location relative to their wall.
    /// </summary>
    public class WallBindingRelocator : MigrationStep
    {
        public override Guid SourceFormatId => new("{7A2ABFF1-B383-4165-996F-0AA36766BC7F}");

        public override Guid TargetFormatId => new("{313255E2-82D0-4FC0-AC23-DEE0306FA2BC}");


        public override MigrationResult Migrate(byte[] data)
        {
            SingleRoomZipFormat format = new();
            JObject document = format.Deserialize(data, SourceFormatId);

            JArray bindings = document["room"]["bindings"].ToObject<JArray>();
            foreach (JToken binding in bindings)
            {
                // Has to run before RelocateBinding, which reads child.parentDataModelId to find
                // the wall and its knots.
                binding["child"]["parentDataModelId"] = binding["parent"]["dataModelId"];
                RelocateBinding(document, binding);
            }
            document["room"]["bindings"] = bindings;

            return new(TargetFormatId, format.Serialize(document, TargetFormatId));
        }


        /// <summary>
        /// Only children whose type equals the full type name of ApertureBindingChild are changed.
        /// The aperture's location becomes an offset in the wall's own frame.
        /// </summary>
        private void RelocateBinding(JObject document, JToken binding)
        {
            if (!binding["child"]["type"].ToString().Equals(typeof(ApertureBindingChild).ToString()))
                return;

            JObject child = (JObject)binding["child"];
            // Finds the aperture whose id equals the child's dataModelId and reads
            // position.location.
            var apertureLocation = WebPlannerImporter.GetVector3Value((JObject)document["room"]["apertures"].FirstOrDefault(v => v["id"].ToObject<int>() == binding["child"]["dataModelId"].ToObject<int>())["position"], "location");

            var wallKnots = document["room"]["wall-knots"];
            // The wall starts at the knot whose nextWallId is this wall and ends at the knot whose
            // previousWallId is this wall.
            JObject startKnot = (JObject)wallKnots.FirstOrDefault(v => v["nextWallId"].ToObject<int>() == binding["child"]["parentDataModelId"].ToObject<int>());
            JObject endKnot = (JObject)wallKnots.FirstOrDefault(v => v["previousWallId"].ToObject<int>() == binding["child"]["parentDataModelId"].ToObject<int>());
            var wallHeight = WebPlannerImporter.GetLengthValue((JObject)document["room"], "wall-height");

            var wallStart = WebPlannerImporter.GetVector2Value(startKnot, "location");
            var wallVector = WebPlannerImporter.GetVector2Value(endKnot, "location") - wallStart;

            // The wall is looked up with the parent id's string form as its key.
            var wall = document["room"]["walls"][binding["child"]["parentDataModelId"].ToString()];

            // Wall centre in plan is the start plus half the wall vector, moved by CcwOrt of the
            // unit direction times half the wall's thickness.
            var wallCenter2D = wallStart + wallVector / 2f + wallVector.Normalize().CcwOrt() * WebPlannerImporter.GetLengthValue((JObject)wall, "thickness") / 2f;
            // The centre height is half of the room's wall-height.
            var wallCenter = new GalmeRel.Float3(wallCenter2D.X, wallCenter2D.Y, wallHeight / 2f);

            var offset = apertureLocation - wallCenter;

            // Rotating by the negative polar angle of the wall turns the wall direction onto the x
            // axis, so localOffset.X runs along the wall.
            var rotation = GalmeRel.Float4x4.RotationAxis(GalmeRel.Float3.UnitZ, -wallVector.GetPolarAngle());

            var localOffset = offset.TransformCoordinate(rotation);

            var relativeLocation = new JObject();
            relativeLocation["x"] = localOffset.X;
            relativeLocation["y"] = localOffset.Y;
            // Only x and y are stored, so the height offset is dropped, and relativeAngle is set
            // to the string "0".
            child["relativeLocation"] = relativeLocation;
            child["relativeAngle"] = "0";
        }
    }
}
