/*
 * Basket entry for a single tile, identified by the unsigned tile ID that
 * SelectionBasketItems.ContainsTile compares.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Document.Basket
{
    [Serializable]
    public class TileBasketItem:BasketItem
    {
        private uint m_tileID;

        public TileBasketItem(uint tileID, string name, string fileName):base(name, fileName)
        {
            m_tileID = tileID;
        }

        public uint TileID
        {
            get
            {
                return m_tileID;
            }
        }

        protected TileBasketItem(SerializationInfo info, StreamingContext context):base(info, context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            // The cast makes the fallback a uint, so the generic GetValue is inferred as uint to
            // match the stored m_tileID; a plain 0 would make it int.
            m_tileID = infoEx.GetValue("m_tileID", (uint)0);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_tileID", m_tileID);
        }
    }
}
