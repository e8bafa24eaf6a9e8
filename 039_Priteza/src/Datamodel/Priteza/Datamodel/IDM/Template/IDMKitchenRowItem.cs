/*
 * Models one position in a kitchen row: the bottom and wall cabinets placed there, plus the base
 * type and equipment types taken from the first bottom cabinets. Previous and Next links make the
 * row a doubly linked chain. Cabinets added with the virtual corner flag are also kept in a
 * private list, and for them the width along this row is their thickness; every width sum and end
 * position uses that rule. End positions are found by walking Previous links back to the start, so
 * each item's position depends on the widths of all earlier items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Template
{
    [Serializable]
    public class IDMKitchenRowItem : ISerializable
    {
        public List<IDMObject> TopCabintes { get; private set; } = new List<IDMObject>();

        public List<IDMObject> BottomCabintes { get; private set; } = new List<IDMObject>();

        public List<IDMEquipmentTypes> EquipmentTypes { get; private set; } = new List<IDMEquipmentTypes>();

        public IDMKitchenRowItem() { }

        /// <summary>
        /// Set by callers; this class never updates the opposite link itself.
        /// </summary>
        public IDMKitchenRowItem Previous { get; set; }

        public IDMKitchenRowItem Next { get; set; }
        public IDMTypeKeys BottomCabinetType { get; set; }
        public bool HasCollisionWithAperture { get; set; }

        public double RotationZ { get; set; }

        #region Serialization

        /// <summary>
        /// Each key must match GetObjectData, including TopCabinets and BottomCabinets, whose
        /// spellings differ from the property names. SerializationInfo throws when a requested key
        /// is absent, so every key must be present in the stream.
        /// </summary>
        protected IDMKitchenRowItem(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
            // Previous and Next are serialized as object references, so serializing one item
            // carries the whole linked chain with it.
            this.Previous = (IDMKitchenRowItem)info.GetValue("Previous", typeof(IDMKitchenRowItem));
            this.Next = (IDMKitchenRowItem)info.GetValue("Next", typeof(IDMKitchenRowItem));
            this.TopCabintes = (List<IDMObject>)info.GetValue("TopCabinets", typeof(List<IDMObject>));
            this.BottomCabintes = (List<IDMObject>)info.GetValue("BottomCabinets", typeof(List<IDMObject>));
            this.BottomCabinetType = (IDMTypeKeys)info.GetValue("BottomCabinetType", typeof(IDMTypeKeys));
            this.EquipmentTypes = (List<IDMEquipmentTypes>)info.GetValue("EquipmentTypes", typeof(List<IDMEquipmentTypes>));
            this.HasCollisionWithAperture = info.GetBoolean("HasCollisionWithAperture");
            this.VirtualCornerCabinetsFromConnectedRow = (List<IDMObject>)info.GetValue("VirtualCornerCabinetsFromConnectedRow", typeof(List<IDMObject>));
            this.RotationZ = info.GetDouble("RotationZ");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Previous", this.Previous);
            info.AddValue("Next", this.Next);
            info.AddValue("TopCabinets", this.TopCabintes);
            info.AddValue("BottomCabinets", this.BottomCabintes);
            info.AddValue("BottomCabinetType", this.BottomCabinetType);
            info.AddValue("EquipmentTypes", this.EquipmentTypes);
            info.AddValue("HasCollisionWithAperture", this.HasCollisionWithAperture);
            info.AddValue("VirtualCornerCabinetsFromConnectedRow", this.VirtualCornerCabinetsFromConnectedRow);
            info.AddValue("RotationZ", this.RotationZ);
        }

        /// <summary>
        /// Holds cabinets added with the virtual corner flag, which also sit in the bottom or top
        /// lists. Membership alone decides whether a cabinet's thickness is used in place of its
        /// width.
        /// </summary>
        private List<IDMObject> VirtualCornerCabinetsFromConnectedRow { get; set; } = new List<IDMObject>();

        /// <summary>
        /// True for cabinets added with the virtual flag. The width helpers then count their
        /// Thickness, so a corner cabinet 600 wide and 560 deep adds 560.
        /// </summary>
        private bool DoReverseWidthToThikness(IDMObject iDMObject)
        {
            return this.VirtualCornerCabinetsFromConnectedRow.Contains(iDMObject);
        }

        /// <summary>
        /// True only when the first bottom cabinet is a virtual cabinet of type BaseCabinet; an
        /// empty bottom list gives false.
        /// </summary>
        public bool StartWithVirtualCornerCabinetFromConnectedRow
        {
            get
            {
                return this.VirtualCornerCabinetsFromConnectedRow.Where(c => c.BaseType == IDMTypeKeys.BaseCabinet).Contains(this.BottomCabintes.FirstOrDefault());
            }
        }

        /// <summary>
        /// Checks every virtual cabinet of type WallCabinet, whether or not it is still in
        /// TopCabintes.
        /// </summary>
        public bool HasTopCornerCabinetFromConnectedRow
        {
            get
            {
                return this.VirtualCornerCabinetsFromConnectedRow.Where(c => c.BaseType == IDMTypeKeys.WallCabinet).Count() > 0;
            }
        }

        /// <summary>
        /// Same test as DoReverseWidthToThikness, exposed publicly.
        /// </summary>
        public bool IsConnectedUnitFromOtherRow(IDMObject iDMObject)
        {
            if (VirtualCornerCabinetsFromConnectedRow.Contains(iDMObject))
            {
                return true;
            }

            return false;
        }

        #endregion Serialization

        /// <summary>
        /// BottomCabinetType is taken from the first cabinet added while it is Undefyned, and the
        /// equipment types from the first cabinet whose list is non-empty; later cabinets change
        /// neither. Duplicates are not checked, so a cabinet added twice counts its width twice.
        /// </summary>
        public void AddBottomCabinet(IDMObject obj, bool virtualCornerCabinets = false)
        {
            if (this.BottomCabinetType == IDMTypeKeys.Undefyned)
            {
                this.BottomCabinetType = obj.BaseType;
            }

            if (this.EquipmentTypes.Count == 0)
            {
                this.EquipmentTypes.AddRange(obj.EquipmentTypes);
            }

            this.BottomCabintes.Add(obj);
            if (virtualCornerCabinets)
            {
                this.VirtualCornerCabinetsFromConnectedRow.Add(obj);
            }
        }

        /// <summary>
        /// Wall cabinets affect neither BottomCabinetType nor EquipmentTypes.
        /// </summary>
        public void AddTopCabinet(IDMObject obj, bool virtualCornerCabinets = false)
        {
            this.TopCabintes.Add(obj);
            if (virtualCornerCabinets)
            {
                this.VirtualCornerCabinetsFromConnectedRow.Add(obj);
            }
        }

        /// <summary>
        /// Clear resets the whole item, so replacing the bottom cabinet also drops the wall
        /// cabinets, the virtual markings, the collision flag and the rotation. The new cabinet is
        /// added without the virtual flag.
        /// </summary>
        public void ReplaceBottomCabinet(IDMObject iDMObject)
        {
            this.Clear();
            this.AddBottomCabinet(iDMObject);
        }

        /// <summary>
        /// Previous and Next are kept, so the item stays in its chain.
        /// </summary>
        public void Clear()
        {
            this.BottomCabintes.Clear();
            this.TopCabintes.Clear();
            this.EquipmentTypes.Clear();
            this.BottomCabinetType = IDMTypeKeys.Undefyned;
            this.VirtualCornerCabinetsFromConnectedRow.Clear();
            this.HasCollisionWithAperture = false;
            this.RotationZ = 0;
        }

        /// <summary>
        /// Removes virtual markings only for the current wall cabinets before clearing them, so
        /// virtual bottom cabinets stay marked. The new wall cabinet is not virtual.
        /// </summary>
        public void ReplaceWallCabinet(IDMObject iDMObject)
        {
            this.VirtualCornerCabinetsFromConnectedRow.RemoveAll(c => this.TopCabintes.Contains(c));
            this.TopCabintes.Clear();
            this.AddTopCabinet(iDMObject);
        }

        /// <summary>
        /// Sums the bottom cabinets along the row. For example, widths 600 and 400 plus a virtual
        /// cabinet 560 deep give 1560.
        /// </summary>
        public double GetWidth()
        {
            double result = 0;
            foreach (IDMObject iDMObject in this.BottomCabintes)
            {
                if (DoReverseWidthToThikness(iDMObject))
                {
                    result += iDMObject.Thickness;
                }
                else
                {
                    result += iDMObject.Width;
                }
            }

            return result;
        }

        /// <summary>
        /// Works for any object, whether or not it belongs to this item; only the virtual list
        /// decides between Width and Thickness.
        /// </summary>
        public double GetWidth(IDMObject iDMObject)
        {
            double result = iDMObject.Width;
            if (DoReverseWidthToThikness(iDMObject))
            {
                result = iDMObject.Thickness;
            }

            return result;
        }

        /// <summary>
        /// Applies the same Width or Thickness rule as GetWidth to the wall cabinets.
        /// </summary>
        public double GetWidthTopCabinets()
        {
            double result = 0;
            foreach (IDMObject obj in this.TopCabintes)
            {
                if (DoReverseWidthToThikness(obj))
                {
                    result += obj.Thickness;
                }
                else
                {
                    result += obj.Width;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the largest height among bottom cabinets of type TallCabinet; other cabinet
        /// types never count, and the result is 0 when there are none.
        /// </summary>
        public double GetTallCabinetHeight()
        {
            double result = 0;
            foreach (IDMObject obj in BottomCabintes)
            {
                if (obj.BaseType == IDMTypeKeys.TallCabinet)
                {
                    if (result < obj.Height)
                    {
                        result = obj.Height;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Recurses through Previous, so the result is this item's width plus the widths of all
        /// earlier items. Items of 600, 900 and 450 end at 600, 1500 and 1950. A cycle in the
        /// Previous links would recurse without end.
        /// </summary>
        public double GetEndPosittion()
        {
            double width = this.GetWidth();
            if (this.Previous == null)
            {
                return width;
            }

            return this.Previous.GetEndPosittion() + width;
        }

        /// <summary>
        /// Does the same accumulation for wall cabinets, independent of the bottom positions; an
        /// item with no wall cabinets adds 0.
        /// </summary>
        public double GetEndPosittionTop()
        {
            double width = this.GetWidthTopCabinets();
            if (this.Previous == null)
            {
                return width;
            }

            return this.Previous.GetEndPosittionTop() + width;
        }

        /// <summary>
        /// Picks base cabinets whose CarcaseShapeNumber is one of three fixed identifiers. The list
        /// is rebuilt on each call, and its order follows BottomCabintes.
        /// </summary>
        public List<IDMObject> GetBottomCornerCabinets()
        {
            List<string> cornetIDs = new List<string>() { "27", "20", "18"};
            return this.BottomCabintes.Where(c => c.BaseType == IDMTypeKeys.BaseCabinet  && cornetIDs.Contains(c.CarcaseShapeNumber)).ToList();
        }

        /// <summary>
        /// Lists the bottom cabinets only, each followed by a semicolon and a newline; an empty
        /// item gives an empty string.
        /// </summary>
        public override string ToString()
        {
            string returnValue = "";
            foreach (var bottomCabinet in BottomCabintes)
            {
                returnValue += bottomCabinet.ToString() + "; \n";
            }

            return returnValue;
        }
    }
}
