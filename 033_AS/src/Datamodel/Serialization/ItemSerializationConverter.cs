using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AS.Datamodel;
using AS.Datamodel.Item;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AS.Datamodel.Serialization
{
    /// <summary>
    /// A JSON converter for <see cref="AbstractItem"/>. It sets the actual type of the item
    /// in a custom "$type" property when serializing to JSON via the serializer.
    /// When deserializing, it uses this property to instantiate the correct derived type.
    /// </summary>
    /// <example>
    /// JsonSerializer serializer = new JsonSerializer();
    /// string json = JsonConvert.SerializeObject(anItem)
    /// </example>
    /// <remarks>
    /// https://stackoverflow.com/questions/19307752/deserializing-polymorphic-json-classes-without-type-information-using-json-net
    /// informs about the problematic nature of resolving derived types of an
    /// interface or abstract class when deserializing from JSON. The simplest approach, which for
    /// us isn't even a probem, is having a C# object of known class, which is the case for us.
    /// http://www.newtonsoft.com/json/help/html/CustomJsonConverter.htm has an
    /// example for this use case.
    /// </remarks>
    public class ItemSerializationConverter : JsonConverter<AbstractItem>
    {
        // If JSON contains more derived types than own dictionary, this flag controls whether to throw
        // a <see cref="UnknownTypeException" or handle gracefully.
        private readonly bool _skipUnknownTypes;

        /// <summary>
        /// With skipUnknownTypes true, an untagged or unrecognised item reads as null rather than
        /// throwing, so callers must tolerate null entries.
        /// </summary>
        public ItemSerializationConverter(bool skipUnknownTypes = false)
        {
            _skipUnknownTypes = skipUnknownTypes;
        }

        public override void WriteJson(JsonWriter writer, AbstractItem value, JsonSerializer serializer)
        {
            // Set type, see also https://github.com/JamesNK/Newtonsoft.Json/issues/1200,
            // "Serializing polymorphic objects with correct derived type."
            string type = GetType(value);
            // FromObject uses a default serializer without this converter, which avoids recursing
            // into WriteJson.
            JToken jToken = JToken.FromObject(value);
            // Newtonsoft also uses "$type" for its own type handling; it only reads it that way
            // when TypeNameHandling is enabled, which these settings never do.
            jToken["$type"] = type; // Custom property
            jToken.WriteTo(writer);
        }

        public override AbstractItem ReadJson(JsonReader reader, Type objectType, AbstractItem existingValue,
          bool hasExistingValue, JsonSerializer serializer)
        {
            // Return null on a null token
            if (reader.TokenType == JsonToken.Null)
                return null;

            // load JObject from stream
            JObject jObject = JObject.Load(reader);

            // Assure type is set
            if (!jObject.ContainsKey("$type"))
            {
                if (_skipUnknownTypes)
                    return null;
                throw new NoTypeSpecifiedException();
            }

            // Get type
            var typeString = jObject["$type"].ToObject<string>();
            // Keys are simple type names, matching GetType, so the names written and the names
            // looked up must stay in step.
            Dictionary<string, Type> derivedTypes = ItemTypes();

            // Create release type dynamically based on type string
            if (!derivedTypes.ContainsKey(typeString))
            {
                if (_skipUnknownTypes)
                    return null;
                throw new UnknownTypeException(typeString);
            }

            // Deserialized with default settings and the concrete type, so this converter is not
            // hit again; nested AbstractItem members would therefore not get type resolution here.
            return JsonConvert.DeserializeObject(jObject.ToString(), derivedTypes[typeString]) as AbstractItem;
        }

        /// <summary>
        /// Returns the simple class name, for example "TileItem", with no namespace or assembly, so
        /// renaming an item class breaks reading older JSON.
        /// </summary>
        internal static string GetType(AbstractItem value)
        {
            return value.GetType().Name;
        }

        private Dictionary<string, Type> ItemTypes()
        {
            Type type = typeof(AbstractItem);
            // Only the assembly containing Session is scanned; item types defined elsewhere are
            // never found and count as unknown.
            return typeof(Session.Session).Assembly.GetTypes()
                .Where(type.IsAssignableFrom)
                .ToDictionary(t => t.Name, t => t);
        }
    }

    /// <summary>
    /// Thrown when JSON lacks the type tag and skipping is turned off.
    /// </summary>
    public class NoTypeSpecifiedException : Exception
    {
        public NoTypeSpecifiedException() : base() { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override string Message
        {
            get { return "Unable to determine type for interface AbstractItem. Please make sure the correct type property exists in JSON"; }
        }
    }
}
