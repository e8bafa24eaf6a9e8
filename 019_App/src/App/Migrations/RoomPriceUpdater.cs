/*
 * Four migration steps on room packages: room objects and schema tiles get a Price of "0 €",
 * softwareId is cleared, each aperture gets a front-face coordinate space, size and mounting
 * height, and tile Format strings are split into width and height. Each step reads the package
 * under its SourceFormatId, edits the JSON, and serializes it under its TargetFormatId.
 * SoftwareIdCleaner feeds ApertureMounting, which feeds FormatDimensions. FormatDimensions' target
 * id equals AttachmentMigration's source id, because Guid.Parse ignores letter case.
 */
using App.Contracts;
using App.Geometry;
using App.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Migrations
{
    /// <summary>
    /// Works on the single-room format, where rooms live under document["room"].
    /// </summary>
    public class RoomPriceUpdater : MigrationStep
    {
        public override Guid SourceFormatId => new("{9DA2A8AC-D3E5-43BB-8D88-BE880A742746}");

        public override Guid TargetFormatId => new("{5402E4D8-D3F2-4F29-8E7E-F0DF74DA006C}");


        public override MigrationResult Migrate(byte[] data)
        {
            SingleRoomZipFormat format = new();
            JObject document = format.Deserialize(data, SourceFormatId);

            // Add Price field to room objects
            JArray rooms = document["room"]["roomObjects"].ToObject<JArray>();
            // Every room object must have Data.Metadata, and any existing Price there is
            // overwritten.
            foreach (JToken roomObject in rooms)
                roomObject["Data"]["Metadata"]["Price"] = "0 €";
            document["room"]["roomObjects"] = rooms;

            // Add Price field to schema tiles
            var room = document["room"];
            var properties = format.FlattenTokens(room);
            foreach (KeyValuePair<string, JToken> property in properties)
            {
                if (property.Key.Contains("Schema"))
                {
                    // Schemas are JSON text here, and each one must contain a Tiles array.
                    JObject schema = JObject.Parse(property.Value.Value<string>());
                    JArray tileValues = schema["Tiles"].ToObject<JArray>();
                    JArray tileArray = new();
                    foreach (JToken token in tileValues)
                    {
                        // Each tile needs a Metadata object without a Price key, because AddPrice
                        // uses Add, which throws on a duplicate key.
                        JObject metadata = AddPrice((JObject)token["Metadata"]);
                        token["Metadata"] = metadata;
                        tileArray.Add(token);
                    }
                    schema["Tiles"] = tileArray;
                    // Written back as compact text so the schema stays stored as a string.
                    property.Value.Replace(schema.ToString(Formatting.None));
                }
            }
            document["room"] = room;

            return new(TargetFormatId, format.Serialize(document, TargetFormatId));
        }


        private JObject AddPrice(JObject metadata)
        {
            metadata.Add("Price", "0 €");
            return metadata;
        }
    }


    /// <summary>
    /// Only the package document is changed, and softwareId becomes an empty string.
    /// </summary>
    public class SoftwareIdCleaner : MigrationStep
    {
        public override Guid SourceFormatId => new("{6BD4749B-0038-4DCE-A738-862992ACA965}");

        public override Guid TargetFormatId => new("{A435BB85-7511-426B-A91C-E6A0B7D26F6B}");


        public override MigrationResult Migrate(byte[] data)
        {
            MultiRoomZipFormat format = new();
            MultiRoomZipFormat.RoomsPackage package = format.Deserialize(data, SourceFormatId);

            package.Document["softwareId"] = string.Empty;
            byte[] result = format.Serialize(package, TargetFormatId);

            return new(TargetFormatId, result);
        }
    }


    /// <summary>
    /// For each aperture, moves position.location by half the width, depth and height to get the
    /// front-face origin, then builds the coordinate space around it.
    /// </summary>
    public class ApertureMounting : MigrationStep
    {
        public override Guid SourceFormatId => new("{A435BB85-7511-426B-A91C-E6A0B7D26F6B}");

        public override Guid TargetFormatId => new("{0EB366D9-3DF7-4A1B-B1A2-8DC2492E14CC}");


        // Update apertures for updated mesh
        public override MigrationResult Migrate(byte[] data)
        {
            MultiRoomZipFormat format = new();
            var package = format.Deserialize(data, SourceFormatId);

            List<JObject> rooms = new(); // values to use in final returned object
            foreach (JObject room in package.Rooms)
            {
                JArray apertures = room["apertures"].ToObject<JArray>();
                foreach (JObject aperture in apertures)
                {
                    // axisRot is UnitX rotated about Z by the aperture's rotation, so it points
                    // along the aperture's width.
                    var rotation = WebPlannerImporter.GetFloatValue(aperture["position"].ToObject<JObject>(), "rotation");
                    var axisRot = RotateAxis(GalmeRel.Float3.UnitX, GalmeRel.Float3.UnitZ, rotation);

                    var scale = WebPlannerImporter.GetVector3Value(aperture["position"].ToObject<JObject>(), "scale");
                    var location = WebPlannerImporter.GetVector3Value(aperture["position"].ToObject<JObject>(), "location");

                    // widthOffset moves back half the width (scale.X) along axisRot.
                    var widthOffset = -axisRot.Scale(scale.X / 2f);

                    var depthOffset = axisRot.XY().CwOrt().Scale(scale.Y / 2f);
                    var heightOffset = GalmeRel.Float3.UnitZ.Scale(scale.Z / 2f);

                    // For example, rotation 0 gives axisRot (1,0,0). With scale (1000,200,2000)
                    // and location (5000,0,1000), x becomes 4500, z becomes 2000, and the depth
                    // term adds CwOrt of (1,0) scaled by 100.
                    location = location + widthOffset + new GalmeRel.Float3(depthOffset, 0) + heightOffset;

                    // Update object with new fields
                    var coordinateSpace = new JObject();
                    var origin = new JObject();
                    origin.Add("x", location.X);
                    origin.Add("y", location.Y);
                    origin.Add("z", location.Z);
                    var directionX = new JObject();
                    // directionX always points straight down, and directionY follows the width
                    // axis.
                    directionX.Add("x", 0);
                    directionX.Add("y", 0);
                    directionX.Add("z", -1);
                    var directionY = new JObject();
                    directionY.Add("x", axisRot.X);
                    directionY.Add("y", axisRot.Y);
                    directionY.Add("z", axisRot.Z);

                    coordinateSpace["origin"] = origin;
                    coordinateSpace["directionX"] = directionX;
                    coordinateSpace["directionY"] = directionY;
                    // Each aperture must already have frontHalfAperture.FrontFace.
                    aperture["frontHalfAperture"]["FrontFace"]["CoordinateSpace2d"] = coordinateSpace;
                    // size takes the same token as position.scale.
                    aperture["size"] = aperture["position"]["scale"];
                    // Uses the shifted location, so in the example 2000 - 2000 gives a mounting
                    // height of 0.
                    var mountingHeight = location.Z - scale.Z;
                    // The invariant culture writes a decimal point, for example "12.5 mm".
                    aperture["mountingHeight"] = mountingHeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + " mm";
                }

                room["apertures"] = apertures;
                rooms.Add(room);
            }

            // Builds a new package from the original bytes, the unchanged document and the edited
            // rooms.
            MultiRoomZipFormat.RoomsPackage updatedPackage = new(data, package.Document, rooms.ToArray());
            byte[] result = format.Serialize(updatedPackage, TargetFormatId);
            return new(TargetFormatId, result);
        }


        public GalmeRel.Float3 RotateAxis(GalmeRel.Float3 vector, GalmeRel.Float3 axis, float angle)
        {
            // Builds a rotation of angle about axis and applies it to vector.
            GalmeRel.Float4x4 rotation = GalmeRel.Float4x4.RotationAxis(axis, angle);
            GalmeRel.Float3 result = vector.TransformCoordinate(rotation);
            return result;
        }
    }


    /// <summary>
    /// Adds FormatFull, FormatWidth and FormatHeight to the metadata of every tile in every schema.
    /// </summary>
    public class FormatDimensions : MigrationStep
    {
        public override Guid SourceFormatId => Guid.Parse("{0EB366D9-3DF7-4A1B-B1A2-8DC2492E14CC}");

        public override Guid TargetFormatId => Guid.Parse("{0bea0b50-7930-4f26-98ed-cb762bf52e6d}");


        // Add format dimensions to schema tiles
        public override MigrationResult Migrate(byte[] data)
        {
            MultiRoomZipFormat format = new();
            var package = format.Deserialize(data, SourceFormatId);

            List<JObject> rooms = new(); // values to use in final returned object
            foreach (JObject room in package.Rooms)
            {
                var properties = format.FlattenTokens(room);
                foreach (KeyValuePair<string, JToken> property in properties)
                {
                    if (property.Key.Contains("Schema"))
                    {
                        // Same text schema layout as in RoomPriceUpdater, so each schema needs
                        // Tiles and each tile needs Metadata with a string Format.
                        JObject schema = JObject.Parse(property.Value.Value<string>());
                        JArray tileValues = schema["Tiles"].ToObject<JArray>();
                        JArray tileArray = new();
                        foreach (JToken tile in tileValues)
                        {
                            JObject metadata = AddFormatDimensions((JObject)tile["Metadata"]);
                            tile["Metadata"] = metadata;
                            tileArray.Add(tile);
                        }
                        schema["Tiles"] = tileArray;
                        property.Value.Replace(schema.ToString(Formatting.None));
                    }
                }

                rooms.Add(room);
            }

            MultiRoomZipFormat.RoomsPackage updatedPackage = new(data, package.Document, rooms.ToArray());
            byte[] result = format.Serialize(updatedPackage, TargetFormatId);
            return new(TargetFormatId, result);
        }


        private JObject AddFormatDimensions(JObject metadata)
        {
            var wallSize = metadata["Format"].ToObject<string>();
            // "30X60" becomes [30, 60]. Parts beyond the second are ignored. With fewer than two
            // parts the lookups below throw. float.Parse reads the numbers with the invariant
            // culture.
            var dimensions = wallSize.ToLower().Split('x').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

            // FormatFull keeps the original casing, for example "30X60". All three keys are added
            // with Add, so the metadata must not already contain them.
            metadata.Add("FormatFull", wallSize);
            metadata.Add("FormatWidth", dimensions[0]);
            metadata.Add("FormatHeight", dimensions[1]);
            return metadata;
        }
    }
}
