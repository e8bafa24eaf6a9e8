/*
 * Converts objects to and from byte arrays with BinaryFormatter, so a buffer made by Serialize can
 * be passed to Deserialize. The objects in the graph must be marked serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;

namespace Priteza.Web.Services.Helper
{
  public class SerializationHelper
  {
    public static byte[] Serialize(object obj)
    {
      System.IO.MemoryStream ms = new System.IO.MemoryStream();
      BinaryFormatter bf = new BinaryFormatter();
      bf.Serialize(ms, obj);
      // ToArray copies the written bytes before the stream is closed.
      byte[] buff = ms.ToArray();
      ms.Close();
      return buff;
    }

    public static T Deserialize<T>(byte[] buffer)
    {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
      {
        BinaryFormatter bf = new BinaryFormatter();
        // The binder hands the type names read from the stream to DocumentSerializationBinder,
        // which picks the types to create.
        bf.Binder = new DocumentSerializationBinder();
        // The cast throws InvalidCastException if the stored object is not a T.
        T obj = (T)bf.Deserialize(ms);
        return obj;
      }
    }
  }
}
