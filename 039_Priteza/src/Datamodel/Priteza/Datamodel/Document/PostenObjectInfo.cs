namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    using System;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Util;

    /// <summary>
    /// Class, represents informations, related to some of Posten object (tile, sanitary etc.)
    /// </summary>
    [Serializable]
    public class PostenObjectInfo : ISerializable
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public PostenObjectInfo()
        {
        }

        /// <summary>
        /// Elements types enum
        /// </summary>
        public enum PostenObjectType
        {
            /// <summary>
            /// Sanitary object
            /// </summary>
            Sani,
            /// <summary>
            /// Tile object
            /// </summary>
            Tile
        }

        /// <summary>
        /// Object type
        /// </summary>
        public PostenObjectType ObjectType
        {
            get;
            set;
        }

        

        /// <summary>
        /// EAN value
        /// </summary>
        public string EAN
        {
            get;
            set;
        }

        /// <summary>
        /// Article number value
        /// </summary>
        public string ArticleNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Position Id
        /// </summary>
        public string PositionId
        {
            get;
            set;
        }

        /// <summary>
        /// Amount to order
        /// </summary>
        public decimal AmountToOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Deserializing constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        protected PostenObjectInfo(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx sInfo = new SerializationInfoEx(info);
            // The enum is stored as its int value; Sani (0) is used when the key is missing, so
            // reordering the enum members changes the meaning of stored data.
            this.ObjectType = (PostenObjectType)sInfo.GetValue<int>("ObjectType", (int)PostenObjectType.Sani);
            this.ArticleNumber = sInfo.GetValue<string>("ArticleNumber", "");
            this.EAN = sInfo.GetValue<string>("EAN", "");
            this.PositionId = sInfo.GetValue<string>("PositionId", "");
            // The amount is decimal, so fractional quantities are kept without binary rounding;
            // the default is 0 when the key is missing.
            this.AmountToOrder = sInfo.GetValue<decimal>("AmountToOrder", 0m);
        }

        #region ISerializable Implementation
        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // ObjectType is written as the enum itself, while the constructor reads it back as int
            // through SerializationInfoEx.
            info.AddValue("ObjectType", this.ObjectType);
            info.AddValue("ArticleNumber", this.ArticleNumber);
            info.AddValue("EAN", this.EAN);
            info.AddValue("PositionId", this.PositionId);
            info.AddValue("AmountToOrder", this.AmountToOrder);

        }
        #endregion ISerializable Implementation
    }
}
