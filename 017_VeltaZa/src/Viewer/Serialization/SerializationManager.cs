/*
 * Saves and loads a SceneImage with BinaryFormatter, either to a named file or to a stream. The
 * file overloads only open and close the file around the stream overloads. Loading with a progress
 * handler routes the data through an ObservableStream and a BufferedStream.
 */
using System;
using System.IO;
using VeltaZa.Viewer.Images;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using VeltaZa.Viewer;

namespace VeltaZa.Viewer.Serialization
{
    public static class SerializationManager
    {
        public static void Serialize(string fileName, SceneImage sceneImage)
        {
            // Files are compressed unless the caller asks otherwise.
            Serialize(fileName, sceneImage, true);
        }

        public static void Serialize(string fileName, SceneImage sceneImage, bool useCompression)
        {
            FileStream fs = null;
            try
            {
                // Set before writing because SceneImage.GetObjectData reads the flag to choose the
                // compressed form.
                sceneImage.UseCompression = useCompression;
                fs = File.OpenWrite(fileName);
                Serialize(fs, sceneImage, useCompression);
            }
            finally
            {
                if ( fs != null )
                {
                    fs.Close();
                }
            }
        }

        public static void Serialize(Stream stream, SceneImage sceneImage, bool useCompression)
        {
            // File.OpenWrite keeps an existing file's length, so truncating here stops stale bytes
            // from a longer file trailing the new data; the stream must support SetLength.
            stream.SetLength(0);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stream, sceneImage);
        }

        public static void Deserialize(string fileName, out SceneImage sceneImage, ProgressChangedEventHandler callback)
        {
            FileStream fs = null;
            try
            {
                fs = File.OpenRead(fileName);
                Deserialize(fs, out sceneImage, callback);
            }
            finally
            {
                if ( fs != null )
                {
                    fs.Close();
                }
            }
        }

        public static void Deserialize(Stream stream, out SceneImage sceneImage, ProgressChangedEventHandler callback)
        {
            // Without a handler the stream is read directly, with no buffering or progress
            // reports.
            if ( callback != null )
            {
                sceneImage = Deserialize<SceneImage>(stream, callback);
            }
            else
            {
                BinaryFormatter bf = new BinaryFormatter();
                sceneImage = (SceneImage)bf.Deserialize(stream);
            }
        }

        private static T Deserialize<T>(Stream stream, ProgressChangedEventHandler callback)
        {
            if ( stream == null )
            {
                throw new ArgumentNullException("stream");
            }

            using ( var observableStream = new ObservableStream(stream) )
            {
                observableStream.ProgressChanged += callback;
                // The buffer size is one hundredth of the stream length, rounded up and capped at
                // 4096: a 50,000-byte file gives 500, a 1,000,000-byte file gives 4096. The stream
                // must support Length.
                var chunkSize = (int)Math.Ceiling(stream.Length / 100.0);
                using ( var bufferedStream = new BufferedStream(observableStream, chunkSize > 4096 ? 4096 : chunkSize) )
                {
                    var bf = new BinaryFormatter();

                    return (T)bf.Deserialize(bufferedStream);
                }
            }
        }
    }
}
