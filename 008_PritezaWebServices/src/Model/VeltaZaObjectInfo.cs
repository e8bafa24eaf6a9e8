/*
 * Publishing record for an object with an order number, dimensions, type ID and price. It also
 * keeps legacy additional-file fields, which override the inherited attached-file values when set.
 */
using System.Runtime.Serialization;
using System;
using Priteza.Framework.Aspects;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    public class VeltaZaObjectInfo : PublishingInfo
    {

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public double Thickness { get; set; }

        [DataMember]
        public uint ObjectTypeID { get; set; }

        [DataMember]
        public double Price { get; set; }

        [DataMember]
        [Obsolete("Use AttachedFileName instead.")]
        public string AdditionalFileName { get; set; }

        [DataMember]
        [Obsolete("Use AttachedFileSize instead.")]
        public int AdditionalFileSize { get; set; }

        /// <summary>
        /// Returns the legacy name when it is non-empty, else AttachedFileName.
        /// </summary>
        public override string GetAdditionalFileName()
        {
            if (string.IsNullOrEmpty(AdditionalFileName))
            {
                return AttachedFileName;
            }
            return AdditionalFileName;
        }

        /// <summary>
        /// A size of zero or less falls back: AdditionalFileSize -1 with AttachedFileSize 500
        /// returns 500.
        /// </summary>
        public override int GetAdditionalFileSize()
        {
            if (AdditionalFileSize <= 0)
            {
                return AttachedFileSize;
            }
            return AdditionalFileSize;
        }
    }
}
