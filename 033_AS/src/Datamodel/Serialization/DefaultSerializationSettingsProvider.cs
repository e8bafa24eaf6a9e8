/*
 * Builds Json.NET settings that hold the item and directory-binding converters, so items keep
 * their derived type names when written and read back.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AS.Datamodel.Serialization
{
    public class DefaultSerializationSettingsProvider
    {
        public JsonSerializerSettings SerializationSettings
        {
            // Each read creates a new settings object, so a caller can change its copy without
            // affecting later reads.
            get
            {
                var settings = new JsonSerializerSettings();
                AddDefaultConverters(settings.Converters);
                return settings;
            }
        }

        public virtual void AddDefaultConverters(IList<JsonConverter> converters)
        {
            converters.Add(new ItemSerializationConverter());
            converters.Add(new ItemDirectoryBindingSerializationConverter());
        }
    }
}
