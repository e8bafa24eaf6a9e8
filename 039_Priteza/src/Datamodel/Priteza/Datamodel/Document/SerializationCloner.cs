/*
 * Provides a deep-copy extension that round-trips an object through binary serialization in
 * memory. T and every object reachable from it must therefore be serializable.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Serialization helper
    /// </summary>
    internal static class SerializationCloner
    {
        /// <summary>
        /// Performs clone by member-wise serialization
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="o">Object</param>
        /// <returns>Cloned object</returns>
        public static T SerializationClone<T>(this T o)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The Clone streaming state lets serialization code tell a copy apart from a save.
                // The same formatter, binder included, handles both directions.
                BinaryFormatter formatter = new BinaryFormatter
                {
                    Context = new StreamingContext(StreamingContextStates.Clone, new global::Priteza.Datamodel.Document.SerializationContext(null)),
                    Binder = new global::Priteza.Datamodel.Document.DocumentSerializationBinder(),
                };
                formatter.Serialize(ms, o);
                // Rewinds the stream so Deserialize starts at the first byte written.
                ms.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
