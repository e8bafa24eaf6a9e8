/*
 * Decides whether an IDMObject passes a set of optional criteria: front appearance, type key
 * classes, required and excluded equipment types, and required and excluded carcase basic shape
 * IDs. A criterion that is left unset or empty imposes nothing, and IsCorrespondingFilters returns
 * true only when every criterion that is set holds. IsEmpty tells callers whether any of the
 * positive criteria are set at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    public class IDMCombinationObjectFilter
    {
        public IDMCombinationObjectFilter(IDMFilterTypes filter)
        {
            IDMFilterType = filter;
        }

        public List<IDMEquipmentTypes> EquipmentTypes { get; set; } = new List<IDMEquipmentTypes>();
        public List<IDMEquipmentTypes> NoContainsEquipmentTypes { get; set; } = new List<IDMEquipmentTypes>();
        public List<uint> CarcaseBasicShapeIDs { get; set; } = new List<uint>();
        public List<uint> NoContainsCarcaseShapeIDs { get; set; } = new List<uint>();
        public IDMFilterTypes IDMFilterType { get; private set; }

        public string Name { get; set; }

        public string IconName { get; set; }

        public IDMFrontAppearanceTypes? FrontAppearance { get; set; }

        /// <summary>
        /// Write-only: each assignment appends a non-null value to TypeKeyClasses, creating the
        /// list first if needed, so setting it twice leaves two entries; assigning null only
        /// ensures the list exists.
        /// </summary>
        public IDMTypeKeyClass? TypeKeyClass
        {
            set
            {
                if (TypeKeyClasses == null)
                    TypeKeyClasses = new List<IDMTypeKeyClass>();

                if (value.HasValue)
                    TypeKeyClasses.Add(value.Value);
            }
        }

        public List<IDMTypeKeyClass> TypeKeyClasses { get; set; }

        public IDMTypeKeys TypeKey { get; set; }

        public bool Other { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Only FrontAppearance, TypeKeyClasses, EquipmentTypes and CarcaseBasicShapeIDs count
        /// here; a filter that sets nothing but the exclusion lists, TypeKey or Other still reports
        /// empty.
        /// </summary>
        public bool IsEmpty()
        {
            return !(this.FrontAppearance.HasValue || this.TypeKeyClasses != null && this.TypeKeyClasses.Count > 0 || this.EquipmentTypes.Count > 0 || this.CarcaseBasicShapeIDs.Count > 0);
        }

        public bool IsCorrespondingFilters(IDMObject iDMObject)
        {
            var frontAppearanceEqual = !this.FrontAppearance.HasValue
                    || (this.FrontAppearance.HasValue && iDMObject.FrontAppearanceType == this.FrontAppearance.Value);

            // Passes when the class list is null or empty; otherwise initialValue becomes true
            // only if the object's TypeKeyClass equals one of the listed classes.
            bool typeKeyEqual = this.TypeKeyClasses == null || this.TypeKeyClasses.Count == 0;
            bool initialValue = true;
            if (this.TypeKeyClasses != null)
            {
                initialValue = false;

                foreach (var item in this.TypeKeyClasses)
                {
                    if (iDMObject.TypeKeyClass == item)
                    {
                        initialValue = true;
                        break;
                    }
                }
            }

            typeKeyEqual |= initialValue;


            // Passes if the list is empty or if HasEquipmentsAny reports that the object has any
            // of the listed types.
            var equimentsEqual = this.EquipmentTypes.Count == 0;
            var equimentsAny = iDMObject.HasEquipmentsAny(this.EquipmentTypes);

            equimentsEqual |= equimentsAny;

             
            // Fails as soon as the object has any excluded equipment type.
            var noContainsequimentsEqual = this.NoContainsEquipmentTypes.Count == 0;
            if (NoContainsEquipmentTypes.Count > 0)
            {
                noContainsequimentsEqual = true;
                foreach (var item in NoContainsEquipmentTypes)
                {
                    if (iDMObject.HasEquipment(item))
                    {
                        noContainsequimentsEqual = false;
                        break;
                    }
                }
            }

            var noContainsCarcaseshapeIDEqual = this.NoContainsCarcaseShapeIDs == null || this.NoContainsCarcaseShapeIDs.Count == 0;

            // When exclusions are present, an object without a BasicProfile fails, since its shape
            // ID cannot be checked.
            if (NoContainsCarcaseShapeIDs != null && NoContainsCarcaseShapeIDs.Count > 0)
            {
                noContainsCarcaseshapeIDEqual = iDMObject.BasicProfile != null &&
                        !this.NoContainsCarcaseShapeIDs.Contains(iDMObject.BasicProfile.CarcaseBasicShapeID);
            }

            // Required shape IDs also need a BasicProfile whose CarcaseBasicShapeID is listed; an
            // empty list passes every object.
            var carcaseshapeIDEqual = this.CarcaseBasicShapeIDs.Count == 0 ||
            (iDMObject.BasicProfile != null &&
                this.CarcaseBasicShapeIDs.Contains(iDMObject.BasicProfile.CarcaseBasicShapeID));


            return frontAppearanceEqual && typeKeyEqual && equimentsEqual && carcaseshapeIDEqual && noContainsequimentsEqual && noContainsCarcaseshapeIDEqual;
        }
    }
}
