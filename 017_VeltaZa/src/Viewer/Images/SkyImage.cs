/*
 * Abstract root for the sky variants held in SceneImage.Sky; each subclass writes its own entries.
 */
using System;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public abstract class SkyImage : ISerializable
    {
        #region ISerializable Members

        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

        #endregion
    }
}
