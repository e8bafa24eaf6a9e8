/*
 * Describes one equipment entry of a type key: an equipment number, a sequence number and an
 * optional installation recess. It is serialized by hand under three fixed keys. The protected
 * constructor reads exactly the keys that GetObjectData writes, so the names on both sides must
 * stay in step.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMTkEquipment : ISerializable 
    {
        public IDMTkEquipment()
        {
        }

        public UInt32 TK_EQUIPMENT_NO { get; set; }
        public UInt32 SEQUENCE_NO { get; set; }

        public IDMTKInstallationRecess TK_INSTALLATION_RECESS { get; set; }



        #region ISerializable Member

        protected IDMTkEquipment(SerializationInfo info, StreamingContext context)
        {
            TK_EQUIPMENT_NO = info.GetUInt32("TK_EQUIPMENT_NO");
            SEQUENCE_NO = info.GetUInt32("SEQUENCE_NO");
            // The recess may be null. It is stored as it is and read back with a cast.
            TK_INSTALLATION_RECESS = (IDMTKInstallationRecess)info.GetValue("TK_INSTALLATION_RECESS", typeof(IDMTKInstallationRecess));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("TK_EQUIPMENT_NO", TK_EQUIPMENT_NO);
            info.AddValue("SEQUENCE_NO", SEQUENCE_NO);
            info.AddValue("TK_INSTALLATION_RECESS", TK_INSTALLATION_RECESS);
        }

        #endregion
    }
}
