using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Datamodel.Priteza.Datamodel.Document.Variations
{
    using Util;
    using Viewpoints;

    /// <summary>
    /// Represents global and local snapshot properties
    /// </summary>
    [Serializable]
    public sealed class SnapshotInfo : ISerializable
    {
        /// <summary>
        /// Creates snapshot info with specified name and thumbnail
        /// </summary>
        /// <param name="name">Snapshot name</param>
        /// <param name="thumbnail">Snapshot thumbnail</param>
        public SnapshotInfo(string name, Image thumbnail)
        {
            this.Name = name;
            this.Thumbnail = thumbnail;
        }

        /// <summary>
        /// Creates snapshot info with specified name and thumbnail and marks it as default with specified flag value
        /// </summary>
        /// <param name="name">Snapshot name</param>
        /// <param name="thumbnail">Snapshot thumbnail</param>
        /// <param name="isDefault">Mark this snapshot as default</param>
        public SnapshotInfo(string name, Image thumbnail, bool isDefault)
            : this(name, thumbnail)
        {
            this.IsDefault = isDefault;
        }

        /// <summary>
        /// Gets snapshot name
        /// </summary>
        public string Name
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets snapshot thumbnail
        /// </summary>
        public Image Thumbnail
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets thumbnail
        /// </summary>
        /// <param name="image">New thumbnail</param>
        public void SetThumbnail(Image image)
        {
            if (null == image)
            {
                // Null is rejected here, although the constructors accept a null thumbnail.
                throw new ArgumentNullException("image");
            }

            this.Thumbnail = image;
        }

        #region Properties
        /// <summary>
        /// Determines whether this snapshot is default
        /// </summary>
        public bool IsDefault
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Optional viewpoint the thumbnail was taken from.
        /// </summary>
        public Viewpoint ThumbnailViewpoint
        {
            get;
            set;
        }

        /// <summary>
        /// Deserializing constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        private SnapshotInfo(SerializationInfo info, StreamingContext context)
        {
            // IsDefault falls back to false for streams written before this key existed.
            this.Name = info.GetString("Name");
            // Name and Thumbnail are read with no defaults, so a missing key throws; only
            // ThumbnailViewpoint tolerates older data.
            this.Thumbnail = (Image)info.GetValue("Thumbnail", typeof(Image));
            var sInfo = new SerializationInfoEx(info);
            // The typed null picks the generic GetValue overload and makes null the fallback for
            // streams written before this key existed.
            this.ThumbnailViewpoint = sInfo.GetValue("ThumbnailViewpoint", (Viewpoint)null);
            this.IsDefault = sInfo.GetValue("IsDefault", false);
        }

        #region ISerializable implementation
        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", this.Name);
            info.AddValue("Thumbnail", this.Thumbnail);
            info.AddValue("ThumbnailViewpoint", this.ThumbnailViewpoint);
            info.AddValue("IsDefault", this.IsDefault);
        }
        #endregion
    }
}
