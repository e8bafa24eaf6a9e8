/*
 * Wraps a TilingSchema for .NET serialization via ISerializable: GetObjectData stores it under the
 * key "m_tilingSchema" and the protected constructor reads that key back, so the two strings must
 * stay identical.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiling;

namespace Priteza.Datamodel.Tiles.Tiling
{
    [Serializable]
    public class PortableTilingSchema : ISerializable
    {
        private TilingSchema m_tilingSchema;

        /// <summary>
        /// There is no argument check here, so a null schema is kept and written as null.
        /// </summary>
        public PortableTilingSchema(TilingSchema tilingSchema)
        {
            this.m_tilingSchema = tilingSchema;
        }

        public TilingSchema TilingSchema
        {
            get { return m_tilingSchema; }
        }

        #region Serialization

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_tilingSchema", m_tilingSchema);
        }

        protected PortableTilingSchema(SerializationInfo info, StreamingContext context)
        {
            m_tilingSchema = (TilingSchema)info.GetValue("m_tilingSchema", typeof(TilingSchema));
        }
        #endregion
    }
}
