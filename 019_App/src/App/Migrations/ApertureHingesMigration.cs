/*
 * Converts a room from format AB29… to 9DA2… using SingleRoomZipFormat to unpack and repack. Every
 * aperture gains front and back half-apertures, each with FrontFace and BackFace surfaces and an
 * empty SideFaces list. Bindings whose child has the mural binding child type are dropped. Every
 * tile inside a flattened "Schema" string gets price unit, tile type and format metadata.
 */
namespace App.Migrations
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using App.Contracts;
    using App.Json;

    public class ApertureHingesMigration : MigrationStep
    {
        public override Guid SourceFormatId => new Guid("{AB29F78C-A8C5-4DCF-AEF7-BAEC5A7B32E8}");

        public override Guid TargetFormatId => new Guid("{9DA2A8AC-D3E5-43BB-8D88-BE880A742746}");

        public override MigrationResult Migrate(byte[] k)
        {
            var serializer = new SingleRoomZipFormat();
            JObject room = serializer.Deserialize(k, this.SourceFormatId);

            // The edited array is written back to the room after the loop. Any existing
            // half-aperture objects are replaced, not merged.
            var apertures = room["room"]["apertures"].ToObject<JArray>();

            foreach (var ap in apertures)
            {
                ap["frontHalfAperture"] = new JObject();
                Добавить_Регионы_к_Дверной_Оболочке(ap["frontHalfAperture"], "FrontFace");
                Добавить_Регионы_к_Дверной_Оболочке(ap["frontHalfAperture"], "BackFace");
                ap["frontHalfAperture"]["SideFaces"] =  new JArray();

                ap["backHalfAperture"] = new JObject();
                Добавить_Регионы_к_Дверной_Оболочке(ap["backHalfAperture"], "FrontFace");
                Добавить_Регионы_к_Дверной_Оболочке(ap["backHalfAperture"], "BackFace");
                ap["backHalfAperture"]["SideFaces"] = new JArray();
            }

            room["room"]["apertures"] = apertures;

            var bindings = room["room"]["bindings"].ToObject<JArray>();
            var bindingsMigrated = new JArray();
            foreach (var currentBinding in bindings)
            {
                // The compared name is the full type that WallsToMuralsMigration writes when it
                // renames block binding children, so those bindings are removed here.
                if (currentBinding["child"]["type"].ToObject<string>() == "Priteza.WP.Shared.DataModel.Bindings.MuralBindingChild") continue;
                bindingsMigrated.Add(currentBinding);
            }
            room["room"]["bindings"] = bindingsMigrated;

            string[] split = room["room"].ToString(Newtonsoft.Json.Formatting.Indented).Split("\n\r".ToCharArray());
            var list = new List<string>();

            foreach (string line in split)
            {
                if (line.Contains("^^"))
                {
                    var parts = Regex.Split(line, "\\:\\ ");
                    // The value is cut out of the indented text line. Example: for the line "tex":
                    // "a^^b", the part after ": " is "a^^b", with its quotes and trailing comma.
                    // Substring(1, length − 3) drops the first quote and the closing quote plus
                    // comma, leaving a^^b.
                    string fileName = parts[1].Substring(1, parts[1].Length - 3);
                    string fixedName = fix_filename(fileName);
                    list.Add(line.Replace(fileName, fixedName));
                }
                else
                {
                    list.Add(line);
                }
            }

            var stringBuilder = new StringBuilder();

            foreach (var line in list)
            {
                stringBuilder.Append(line + "\n\r");
            }

            // Extra line breaks from splitting on both '\n' and '\r' are only whitespace to the
            // JSON parser.
            room["room"] = JObject.Parse(stringBuilder.ToString());

            var jroom = room["room"];

            // Entries whose key contains "Schema" hold a JSON string. It is parsed, its tiles are
            // edited, and the string is replaced in place with the compact reserialized schema.
            foreach (var entry in serializer.FlattenTokens(jroom))
            {
                if (entry.Key.Contains("Schema"))
                {
                    var schema = JObject.Parse(entry.Value.Value<string>());
                    var tiles = schema["Tiles"].ToObject<JArray>();
                    var migratedTiles = new JArray();

                    foreach (var tile in tiles)
                    {
                        var metadata = Мигрировать_Метаданные_Плитки_и_Мурала((JObject) tile["Metadata"]);
                        tile["Metadata"] = metadata;
                        migratedTiles.Add(tile);
                    }

                    schema["Tiles"] = migratedTiles;
                    entry.Value.Replace(schema.ToString(Newtonsoft.Json.Formatting.None));
                }
            }

            room["room"] = jroom;

            var output = serializer.Serialize(room, this.TargetFormatId);

            return new MigrationResult(this.TargetFormatId, output);
        }

        /// <summary>
        /// Replaces the named face with a placeholder background region and an empty region list.
        /// </summary>
        private void Добавить_Регионы_к_Дверной_Оболочке(JToken jFace, string facePropertyName)
        {
            jFace[facePropertyName] = new JObject();
            jFace[facePropertyName]["Background"] = new_regionData();
            jFace[facePropertyName]["Regions"] = new JArray();
        }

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

            // The "type" is what RoomDeserializer.DeserializeRegion dispatches on, so these
            // placeholders read back as empty regions.
            result["type"] = "EmptyRegion";
            return result;
        }

        private string fix_filename(string input)
        {
            return input;
        }

        /// <summary>
        /// JObject.Add throws if a property already exists, so tiles that already carry any of
        /// these three keys make the step fail.
        /// </summary>
        private JObject Мигрировать_Метаданные_Плитки_и_Мурала(JObject source)
        {
            source.Add("PriceUnit", "2");
            source.Add("TileType", "UNI");
            source.Add("Format", "");
            return source;
        }
    }
}
