/*
 * Holds an installation information key and a recess height for one equipment entry, serialized by
 * hand under two fixed keys. The protected constructor reads the keys that GetObjectData writes.
 * GetUInt32 throws when a key is missing, so both must be present in the stream.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMTKInstallationRecess : ISerializable
    {
        public IDMTKInstallationRecess()
        {
        }

        public UInt32 TK_INSTALLATION_INFORMATION { get; set; }
        public UInt32 TK_RECESS_HEIGHT { get; set; }

        #region ISerializable Member

        protected IDMTKInstallationRecess(SerializationInfo info, StreamingContext context)
        {
            TK_INSTALLATION_INFORMATION = info.GetUInt32("TK_INSTALLATION_INFORMATION");
            TK_RECESS_HEIGHT = info.GetUInt32("TK_RECESS_HEIGHT");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("TK_INSTALLATION_INFORMATION", TK_INSTALLATION_INFORMATION);
            info.AddValue("TK_RECESS_HEIGHT", TK_RECESS_HEIGHT);
        }

        #endregion
    }
}
