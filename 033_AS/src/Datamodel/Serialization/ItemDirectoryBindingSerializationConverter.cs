using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AS.Datamodel;
using AS.Datamodel.Item;
using AS.Datamodel.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AS.Datamodel.Serialization
{
    /// <summary>
    /// A JSON converter for our <see cref="ItemDirectoryBinding"/> data structure.
    /// It sets the actual type of an <see cref="AbstractItem"/> in a custom property
    /// when serializing to JSON via the serializer. When deserializing, it uses this
    /// property to instantiate the correct derived type.
    /// </summary>
    /// <remarks>
    /// https://stackoverflow.com/questions/19307752/deserializing-polymorphic-json-classes-without-type-information-using-json-net
    /// informs about the problematic nature of resolving derived types of an
    /// abstract class when deserializing from JSON. The simplest approach, which for
    /// us isn't even a probem, is having a C# object of known class, which is the case for us.
    /// http://www.newtonsoft.com/json/help/html/CustomJsonConverter.htm has an
    /// example for this use case.
    /// </remarks>
    public class ItemDirectoryBindingSerializationConverter : JsonConverter<ItemDirectoryBinding>
    {
        // If JSON contains more derived types than own dictionary, this flag controls whether to throw
        // a <see cref="UnknownTypeException" or handle gracefully.
        private readonly bool _skipUnknownTypes;

        /// <summary>
        /// With skipUnknownTypes true, a missing or unrecognised type tag yields the binding as
        /// plainly deserialized instead of throwing.
        /// </summary>
        public ItemDirectoryBindingSerializationConverter(bool skipUnknownTypes = false)
        {
            _skipUnknownTypes = skipUnknownTypes;
        }

        public override void WriteJson(JsonWriter writer, ItemDirectoryBinding value, JsonSerializer serializer)
        {
            // Set abstract item type, see also https://github.com/JamesNK/Newtonsoft.Json/issues/1200,
            // "Serializing polymorphic objects with correct derived type."
            string abstractItemTypeName = value.Type.Name;
            // FromObject uses a fresh default serializer, so this converter is not re-entered
            // while writing the binding itself.
            JToken jToken = JToken.FromObject(value);
            // Only the simple type name is written, so two AbstractItem subclasses sharing a name
            // in different namespaces cannot be told apart on reading.
            jToken["$abstractItemType"] = abstractItemTypeName; // Custom property
            jToken.WriteTo(writer);
        }

        public override ItemDirectoryBinding ReadJson(JsonReader reader, Type objectType, ItemDirectoryBinding existingValue,
          bool hasExistingValue, JsonSerializer serializer)
        {
            // Return the default value on a null token
            if (reader.TokenType == JsonToken.Null)
                return default(ItemDirectoryBinding);

            // load JObject from stream
            JObject jObject = JObject.Load(reader);
            // Deserialized from the JObject text with default settings, so this converter is not
            // invoked again; the result supplies everything except the item type.
            ItemDirectoryBinding release = JsonConvert.DeserializeObject<ItemDirectoryBinding>(jObject.ToString());

            // Assure AbstractItemType is set
            if (!jObject.ContainsKey("$abstractItemType"))
            {
                if (_skipUnknownTypes)
                    return release;
                throw new NoTypeSpecifiedException();
            }

            // Get abstract item type
            string typeString = jObject["$abstractItemType"].ToObject<string>();
            // The lookup is rebuilt by reflection on every read; its keys are simple type names,
            // as written by WriteJson.
            Dictionary<string, Type> derivedTypes = ItemTypes();

            // Create release type dynamically based on type string
            if (!derivedTypes.ContainsKey(typeString))
            {
                if (_skipUnknownTypes)
                    return release;
                throw new UnknownTypeException(typeString);
            }

            // A new binding is built so the item type comes from the tag rather than from whatever
            // plain deserialization produced.
            return new ItemDirectoryBinding(derivedTypes[typeString], release.BindingType, release.VendorId, release.ObjectIds.ToArray());
        }

        /// <summary>
        /// Collects AbstractItem and every subtype in the assembly that defines Session.
        /// ToDictionary throws if two of them share a simple name.
        /// </summary>
        private Dictionary<string, Type> ItemTypes()
        {
            Type type = typeof(AbstractItem);
            return typeof(Session.Session).Assembly.GetTypes()
                .Where(type.IsAssignableFrom)
                .ToDictionary(t => t.Name, t => t);
        }
    }
}
