/*
 * Rebuilds a room node and its outlines from JSON. DeserializeRoom reads the face id, the
 * "Background" region and the "Regions" list. Each region's "type" selects an empty, tiled or
 * textured outline builder, and the builders share ReadParameters for area, transform and starting
 * point. The Read…Metadata helpers turn a "Metadata" object's ObjectID and BrandID into the key
 * type of each material kind.
 */
namespace App.Geometry
{
    using Newtonsoft.Json.Linq;
    using System;
    using Priteza.Geom2D.Shapes;
    using GalmeRel;
    using IndexedShape = Priteza.Datamodel.Tiles.IndexedShape;

    public class RoomDeserializer
    {
        /// <summary>
        /// With bDefaultOnException set, each of the three parts fails on its own. A bad faceId
        /// gets a new random Guid, and a bad background becomes an empty straight outline. A bad
        /// region stops the region loop, but regions already added are kept.
        /// </summary>
        public static Node DeserializeRoom(JToken jToken, bool bDefaultOnException)
        {
            var result = new Node();

            try
            {
                result.Id = Guid.Parse(jToken["faceId"].ToObject<string>());
            }
            catch (Exception ex)
            {
                if (!bDefaultOnException)
                {
                    throw;
                }
                result.Id = Guid.NewGuid();
            }

            try
            {
                // The background is always read with the flag set to true, so an EmptyRegion
                // background skips its parameters. A tiled or textured background keeps the
                // default empty footprint and transform and takes only its origin.
                result.MainOutline = DeserializeRegion((JObject)jToken["Background"], true);
            }
            catch (Exception ex)
            {
                if (!bDefaultOnException)
                {
                    throw;
                }

                result.MainOutline = new StraightOutline(Area.Empty, new AffineTransform(), default(Float2));
            }

            try
            {
                foreach (var regionData in jToken["Regions"].ToObject<JArray>())
                {
                    // Listed regions are read with the flag set to false, so their footprint and
                    // transform come from "Parameters" and any missing field throws.
                    result.Outlines.Add(DeserializeRegion((JObject)regionData, false));
                }
            }
            catch (Exception e)
            {
                if (!bDefaultOnException)
                {
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Any type other than the three names throws NotImplementedException. Inside
        /// DeserializeRoom that is swallowed or rethrown according to the room-level flag.
        /// </summary>
        private static Outline DeserializeRegion(JObject jObject, bool bDefaultOnException)
        {
            //get descriptor to call appropriate function
            switch (jObject["type"].ToObject<string>())
            {
                case "EmptyRegion": return DeserializeEmptyRegion(jObject, bDefaultOnException);
                case "TiledSurfaceRegion": return DeserializeTiledRegion(jObject, bDefaultOnException);
                case "TexturedSurfaceRegion": return DeserializeTexturedRegion(jObject, bDefaultOnException);
                default: throw new NotImplementedException("Region deserialization type is not implemented");
            }
        }

        private static Outline DeserializeEmptyRegion(JObject jObject, bool bDefaultOnException)
        {
            // Returns a fresh empty outline without touching "Parameters", so an empty region
            // needs no parameters in this mode.
            if (bDefaultOnException)
            {
                return new StraightOutline(Area.Empty, new AffineTransform(), default(Float2));
            }

            Area area;
            AffineTransform transform;
            Float2 pointRef;

            ReadParameters(jObject["Parameters"].ToObject<JObject>(), out area, out transform, out pointRef);
            return new StraightOutline(area, transform, pointRef) { Origin = pointRef };
        }

        private static Outline DeserializeTiledRegion(JObject jObject, bool bDefaultOnException)
        {
            // The schema's "schemaType" picks the tiling parser; any other name throws.
            string schemaDescriptor = jObject["Schema"].ToObject<JObject>()["schemaType"].ToObject<string>();

            ITiling schema;
            switch (schemaDescriptor)
            {
                case "SimpleTilingSchema":
                    schema = SimpleTiling.ParseSimple(jObject["Schema"].ToObject<JObject>());
                    break;
                case "ModuleTilingSchema":
                    schema = RandomTiling.Parse(jObject["Schema"].ToObject<JObject>());
                    break;
                default:
                    throw new NotImplementedException("Tiling schema deserialization is not implemented");
            }

            CurvedOutline region = new CurvedOutline(Area.Empty, new AffineTransform(), default(Float2), schema);


            // The fill pairs the tile's material keys with the "groutColor" vector.
            var tiledSurfaceData = new Material2(
                ReadTilingMetadata(jObject),
                WebPlannerImporter.GetVector4Value(jObject, "groutColor")
            );

            region.Fill = tiledSurfaceData;

            Area area;
            Float2 pointRef;
            AffineTransform transform;

            // Parameters are read even when the flag is set, so a tiled region lacking
            // "Parameters" throws in both modes. Only the footprint and transform assignment
            // depends on the flag; the origin is always set.
            ReadParameters(jObject["Parameters"].ToObject<JObject>(), out area, out transform, out pointRef);

            if (!bDefaultOnException)
            {
                region.Footprint = area;
                region.Transform = transform;
            }

            region.Origin = pointRef;

            return region;
        }

        private static Outline DeserializeTexturedRegion(JObject jObject, bool bDefaultOnException)
        {
            var surfaceData = new Finish(
                ReadTextureMetadata(jObject)
            );

            var region = new ArcOutline(Area.Empty, new AffineTransform(), default(Float2), surfaceData);

            var size = WebPlannerImporter.GetVector2Value(jObject, "size");
            var angle = WebPlannerImporter.GetFloatValue(jObject, "angle");

            Area area;
            Float2 pointRef;
            AffineTransform transform;

            // As with tiled regions, parameters are always parsed, and only footprint and
            // transform are gated by the flag.
            ReadParameters(jObject["Parameters"].ToObject<JObject>(), out area, out transform, out pointRef);

            if (!bDefaultOnException)
            {
                region.Footprint = area;
                region.Transform = transform;
            }

            region.Origin = pointRef;

            region.Center = size;
            region.Radius = angle;

            return region;
        }

        /// <summary>
        /// Builds a tile from its "width" and "height" lengths and the sheet metadata keys.
        /// </summary>
        public static Tile DeserializeSheet(JObject texture)
        {
            var metadata = ReadSheetMetadata(texture);
            var width = WebPlannerImporter.GetLengthValue(texture, "width");
            var height = WebPlannerImporter.GetLengthValue(texture, "height");

            return new Tile(width, height, metadata);
        }

        /// <summary>
        /// MaterialKeys takes BrandID first and ObjectID second, the reverse of the FinishKeys and
        /// TileKeys calls below.
        /// </summary>
        public static Material2.MaterialKeys ReadTilingMetadata(JObject tile)
        {
            var metadata = tile["Metadata"].ToObject<JObject>();

            var objectId = metadata["ObjectID"].ToObject<string>();
            var country = metadata["BrandID"].ToObject<string>();

            return new Material2.MaterialKeys(country, objectId);
        }

        /// <summary>
        /// "area" is a string parsed through IndexedShape, "transform" a JSON number array handed
        /// to AffineTransform, and "startingPoint" a 2D vector read by WebPlannerImporter.
        /// </summary>
        private static void ReadParameters(JObject jObject, out Area area, out AffineTransform transform, out Float2 pointRef)
        {
            var index = new IndexedShape();
            index.FromStringEx(jObject["area"].ToObject<string>());
            area = index.GetArea();

            transform = new AffineTransform(
                jObject["transform"]
                    .ToObject<JArray>()
                    .ToObject<double[]>()
            );

            pointRef = WebPlannerImporter.GetVector2Value(jObject, "startingPoint");
        }

        public static Finish.FinishKeys ReadTextureMetadata(JObject texture)
        {
            var metadata = texture["Metadata"].ToObject<JObject>();

            var objectId = metadata["ObjectID"].ToObject<string>();
            var country = metadata["BrandID"].ToObject<string>();

            return new Finish.FinishKeys(objectId, country);
        }

        public static Tile.TileKeys ReadSheetMetadata(JObject texture)
        {
            var metadata = texture["Metadata"].ToObject<JObject>();

            var objectId = metadata["ObjectID"].ToObject<string>();
            var country = metadata["BrandID"].ToObject<string>();

            return new Tile.TileKeys(objectId, country);
        }
    }
}
