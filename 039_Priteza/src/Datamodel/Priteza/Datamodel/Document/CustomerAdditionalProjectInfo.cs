/*
 * Holds extra project data about a customer document: its id, status, last update time, customer
 * id and a list of PostenObjectInfo entries. The class writes its own serialized form through
 * ISerializable, and each property is stored under its own name through nameof. Renaming a
 * property therefore also renames its stored key, and data saved under the old key is no longer
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    [System.Serializable]
    public class CustomerAdditionalProjectInfo : ISerializable
    {
        public CustomerAdditionalProjectInfo()
        {
        }

        public long? DocumentId { get; set; }

        public string DocumentStatus { get; set; }

        public DateTime? DocumentLastUpdateDate { get; set; }

        public string CustumerId { get; set; }

        public List<PostenObjectInfo> PostenObjectsInfo { get; set; }

        #region serialization 

        /// <summary>
        /// Runs when the object is read back through ISerializable. SerializationInfoEx reads each
        /// value by key; the two string properties get string.Empty as their fallback, and the
        /// other three get no explicit fallback.
        /// </summary>
        protected CustomerAdditionalProjectInfo(SerializationInfo info, StreamingContext context)
        {
            var ex = new SerializationInfoEx(info);

            this.DocumentId = ex.GetValue<long?>(nameof(DocumentId));
            this.DocumentStatus = ex.GetValue<string>(nameof(DocumentStatus), string.Empty);
            this.DocumentLastUpdateDate = ex.GetValue<DateTime?>(nameof(DocumentLastUpdateDate));
            this.CustumerId = ex.GetValue<string>(nameof(CustumerId), string.Empty);
            this.PostenObjectsInfo =
                ex.GetValue<List<PostenObjectInfo>>(nameof(PostenObjectsInfo));
        }

        /// <summary>
        /// Writes the same five keys that the serialization constructor reads, so both methods must
        /// change together.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(DocumentId), this.DocumentId);
            info.AddValue(nameof(DocumentStatus), this.DocumentStatus);
            info.AddValue(nameof(DocumentLastUpdateDate), this.DocumentLastUpdateDate);
            info.AddValue(nameof(CustumerId), this.CustumerId);
            info.AddValue(nameof(PostenObjectsInfo), this.PostenObjectsInfo);
        }

        #endregion
    }
}
