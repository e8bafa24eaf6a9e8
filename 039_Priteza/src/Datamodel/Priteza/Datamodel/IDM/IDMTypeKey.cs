/*
 * Classifies an object by type, class, material, shape and front appearance numbers, plus a list
 * of equipment entries. The equipment helpers compare each entry's TK_EQUIPMENT_NO, or its
 * recess's TK_INSTALLATION_INFORMATION, with enum values cast to uint. The two list properties
 * build a new list on each read and give an empty list when TK_EQUIPMENTS is null, while the query
 * and edit methods require TK_EQUIPMENTS to be set. Serialization writes every property and reads
 * each one back with the property's current value as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMTypeKey : ISerializable
    {
        public IDMTypeKey()
        {
        }

        public UInt32 TK_TYPE { get; set; }

        public UInt32 TK_CLASS { get; set; }

        public List<IDMTkEquipment> TK_EQUIPMENTS { get; set; }

        /// <summary>
        /// Builds a new list per read, so adding to it does not change TK_EQUIPMENTS. Order and
        /// duplicates follow the entries.
        /// </summary>
        public List<IDMEquipmentTypes> EquipmentTypes
        {
            get
            {
                List<IDMEquipmentTypes> retval = new List<IDMEquipmentTypes>();
                if(TK_EQUIPMENTS == null)
                {
                    return retval;
                }

                foreach(IDMTkEquipment eq in TK_EQUIPMENTS)
                {
                    retval.Add((IDMEquipmentTypes)eq.TK_EQUIPMENT_NO);
                }

                return retval;
            }
        }

        /// <summary>
        /// Stops at the first entry whose number matches.
        /// </summary>
        public Boolean ContainsEquipment(IDMEquipmentTypes equipmentType)
        {
            Boolean retval = false;
            foreach (IDMTkEquipment eq in TK_EQUIPMENTS)
            {
                if (eq.TK_EQUIPMENT_NO == (uint)equipmentType)
                {
                    retval = true;
                    break;
                }
            }
            return retval;
        }

        public Boolean RemoveEquipment(IDMEquipmentTypes equipmentType)
        {
            Boolean retval = false;
            // Iterates over a copy so that entries can be removed from TK_EQUIPMENTS inside the
            // loop. Every matching entry is removed, so two Sink entries both go, and the result
            // is true if at least one was removed.
            foreach (IDMTkEquipment eq in new List<IDMTkEquipment>(TK_EQUIPMENTS))
            {
                if (eq.TK_EQUIPMENT_NO == (uint)equipmentType)
                {
                    TK_EQUIPMENTS.Remove(eq);
                    retval = true;
                }
            }
            return retval;
        }

        /// <summary>
        /// Appends without checking for an existing entry, so repeated calls add duplicates. The
        /// new entry has SEQUENCE_NO 0 and no recess.
        /// </summary>
        public void AddEquipment(IDMEquipmentTypes equipmentType)
        {
            var eq = new IDMTkEquipment();
            eq.TK_EQUIPMENT_NO = (uint)equipmentType;
            TK_EQUIPMENTS.Add(eq);
        }

        /// <summary>
        /// Returns true as soon as any entry matches any requested type. An empty request list
        /// gives false.
        /// </summary>
        public Boolean ContainsEquipmentsAny(List<IDMEquipmentTypes> equipments)
        {
            Boolean retval = false;
            foreach (IDMTkEquipment eq in TK_EQUIPMENTS)
            {
                foreach (IDMEquipmentTypes et in equipments)
                {
                    if (eq.TK_EQUIPMENT_NO == (uint)et)
                    {
                        retval = true;
                        break;
                    }
                }

                if (retval)
                {
                    break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Each requested type must appear in some entry. An empty request list gives false through
        /// the final Count check. For example, [] gives false, while [Sink] with a Sink entry gives
        /// true.
        /// </summary>
        public Boolean ContainsEquipmentsAll(List<IDMEquipmentTypes> equipments)
        {
            Boolean retval = true;
            foreach (IDMEquipmentTypes et in equipments)
            {
                Boolean b = false;
                foreach (IDMTkEquipment eq in TK_EQUIPMENTS)
                {
                    if (eq.TK_EQUIPMENT_NO == (uint)et)
                    {
                        b = true;
                        break;
                    }
                }

                if (!b)
                {
                    retval = false;
                    break;
                }
            }

            return retval && equipments.Count > 0;
        }


        /// <summary>
        /// Entries without a recess are skipped, so the list can be shorter than TK_EQUIPMENTS.
        /// </summary>
        public List<IDMInstallationInformationKey> InstallationInformationKeys
        {
            get
            {
                List<IDMInstallationInformationKey> retval = new List<IDMInstallationInformationKey>();
                if(TK_EQUIPMENTS == null)
                {
                    return retval;
                }

                foreach(IDMTkEquipment eq in TK_EQUIPMENTS)
                {
                    if(eq.TK_INSTALLATION_RECESS != null)
                    {
                        retval.Add((IDMInstallationInformationKey)eq.TK_INSTALLATION_RECESS.TK_INSTALLATION_INFORMATION);
                    }
                }

                return retval;
            }
        }

        /// <summary>
        /// Returns true if any entry's recess carries the given key. Entries without a recess never
        /// match.
        /// </summary>
        public Boolean ContainsInstallationType(IDMInstallationInformationKey installationType)
        {
            Boolean found = false;
            foreach (IDMTkEquipment eq in TK_EQUIPMENTS)
            {
                if (eq.TK_INSTALLATION_RECESS != null && eq.TK_INSTALLATION_RECESS.TK_INSTALLATION_INFORMATION == (uint)installationType)
                {
                    found = true;
                    break;
                }

            }
            return found;
        }

        public UInt32 TK_MATERIAL { get; set; }

        public UInt32 TK_SHAPE { get; set; }

        public UInt32 TK_FRONT_APPEARANCE { get; set; }


        #region ISerializable Member

        protected IDMTypeKey(SerializationInfo info, StreamingContext context)
        {
            // Each key is read with the property's current value as the default, which here is 0
            // or null because nothing has set the properties yet.
            SerializationInfoEx siInfo = new SerializationInfoEx(info);
            TK_TYPE = siInfo.GetValue("TK_TYPE", TK_TYPE);
            TK_CLASS = siInfo.GetValue("TK_CLASS", TK_CLASS);
            TK_EQUIPMENTS = siInfo.GetValue<List<IDMTkEquipment>>("TK_EQUIPMENTS", TK_EQUIPMENTS);
            TK_MATERIAL = siInfo.GetValue("TK_MATERIAL", TK_MATERIAL);
            TK_SHAPE = siInfo.GetValue("TK_SHAPE", TK_SHAPE);
            TK_FRONT_APPEARANCE = siInfo.GetValue("TK_FRONT_APPEARANCE", TK_FRONT_APPEARANCE);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("TK_TYPE", TK_TYPE);
            info.AddValue("TK_CLASS", TK_CLASS);
            info.AddValue("TK_EQUIPMENTS", TK_EQUIPMENTS);
            info.AddValue("TK_MATERIAL", TK_MATERIAL);
            info.AddValue("TK_SHAPE", TK_SHAPE);
            info.AddValue("TK_FRONT_APPEARANCE", TK_FRONT_APPEARANCE);
        }

        #endregion
    }
}
