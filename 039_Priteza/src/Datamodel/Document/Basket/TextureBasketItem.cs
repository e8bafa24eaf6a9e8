/*
 * Basket entry for a texture, adding MaterialDetails to the base fields and to the serialized
 * entries.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Document.Basket
{
    [Serializable]
    public class TextureBasketItem:BasketItem
    {
        private MaterialDetails m_materialDetails;

        public TextureBasketItem(MaterialDetails materialDetails, string name, string fileName):base(name, fileName)
        {
            m_materialDetails = materialDetails;
        }

        public MaterialDetails MaterialDetails
        {
            get
            {
                return m_materialDetails;
            }
        }

        /// <summary>
        /// Base fields are restored first; the material entry falls back to a new MaterialDetails.
        /// </summary>
        protected TextureBasketItem(SerializationInfo info, StreamingContext context):base(info, context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_materialDetails = infoEx.GetValue<MaterialDetails>("m_materialDetails", new MaterialDetails());
        }

        /// <summary>
        /// Calls the base first so the four shared entries go into the same info alongside
        /// m_materialDetails.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_materialDetails", m_materialDetails);
        }
    }
}
