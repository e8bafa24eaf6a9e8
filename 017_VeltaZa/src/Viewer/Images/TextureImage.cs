/*
 * Keeps a texture as BMP-encoded bytes plus its path, so it can be serialized without a Direct3D
 * device. The Texture2DHolder constructor encodes a live texture. The deserialization constructor
 * accepts three forms: a failure marker, the current "Data" key, or an older "m_data" key that
 * holds a serialized Bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SlimDX;
using SlimDX.Direct3D9;
using VeltaZa.Viewer.Serialization;
using VeltaZa.Scene;
using GalmeRel;
using Rectangle = System.Drawing.Rectangle;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class TextureImage : ISerializable
    {
        /// <summary>
        /// Данные.
        /// </summary>
        public byte[] Data { get; private set; }

        public string Path { get; set; }

        public bool IsFailed { get; private set; }

        public TextureImage(Texture2DHolder holder)
        {
            // Path is set before encoding so that it survives even when the conversion fails.
            Path = holder.Name;
            try
            {
                using (DataStream stream = Texture.ToStream(holder.Texture, ImageFileFormat.Bmp))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    Data = new byte[stream.Length];
                    stream.Read(Data, 0, Data.Length);
                }
            }
            catch (Direct3D9Exception)
            {
                // On failure Data stays null. The failure flag is serialized, and reading it back
                // gives an empty array instead.
                IsFailed = true;
            }
        }

        /// <summary>
        /// Lets BinaryFormatter resolve only System.Drawing.Bitmap; any other type name in the
        /// stream stops deserialization with a SerializationException.
        /// </summary>
        private sealed class BitmapOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(Bitmap).FullName)
                {
                    return typeof(Bitmap);
                }

                throw new SerializationException("Unexpected type in texture data: " + typeName);
            }
        }

        static Bitmap BytesToBitmap(byte[] bmpBytes)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new BitmapOnlyBinder();
            MemoryStream memoryStream = new MemoryStream(bmpBytes);

            return (Bitmap)binaryFormatter.Deserialize(memoryStream);
        }

        protected TextureImage(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            IsFailed = infoEx.GetValue<bool>("IsFailed", false);

            if (IsFailed)
            {
                Data = new byte[0];
            }
            else
            {
                byte[] compressedData;
                // A non-null "m_data" array holds a BinaryFormatter-serialized Bitmap. It is
                // decoded and re-encoded as BMP bytes so that Data has the same form as textures
                // taken from Direct3D.
                if ((compressedData = infoEx.GetValue<byte[]>("m_data")) != null)
                {
                    // Old serialized version of textures
                    try
                    {
                        using (Bitmap bmp = BytesToBitmap(compressedData))
                        using (MemoryStream stream = new MemoryStream())
                        {
                            bmp.Save(stream, ImageFormat.Bmp);
                            stream.Seek(0, SeekOrigin.Begin);
                            Data = new byte[stream.Length];
                            stream.Read(Data, 0, Data.Length);
                        }
                    }
                    catch (OutOfMemoryException)
                    {
                        Data = new byte[0];
                    }
                }
                else
                {
                    this.Data = (byte[])infoEx.GetValue<byte[]>("Data", new byte[0]);
                }
            }

            // Path is required: a missing key throws SerializationException, and a stored null
            // makes ToString throw.
            Path = info.GetValue("Path", typeof(string)).ToString();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Data", Data);
            info.AddValue("Path", Path);
            info.AddValue("IsFailed", IsFailed);
        }
    }
}
