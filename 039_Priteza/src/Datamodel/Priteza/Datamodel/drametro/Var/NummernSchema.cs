/*
 * Holds a schema ID, its original ID and a schema string, and the constructor rejects null for any
 * of them. ToString returns the schema. Empty builds an instance with three empty strings, unlike
 * default(NummernSchema), whose properties stay null.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.drametro.Var
{
    public struct NummernSchema
    {
        public NummernSchema(string schemaID, string originalSchemaID, string schema)
        {
            SchemaID = schemaID ?? throw new ArgumentNullException(nameof(schemaID));
            OriginalSchemaID = originalSchemaID ?? throw new ArgumentNullException(nameof(originalSchemaID));
            Schema = schema ?? throw new ArgumentNullException(nameof(schema));
        }

        public string SchemaID { get; set; }
        public string OriginalSchemaID { get; set; }
        public string Schema { get; set; }

        public override string ToString()
        {
            return Schema.ToString();
        }

        public static NummernSchema Empty()
        {
            return new NummernSchema(string.Empty, string.Empty, string.Empty);
        }
    }
}
