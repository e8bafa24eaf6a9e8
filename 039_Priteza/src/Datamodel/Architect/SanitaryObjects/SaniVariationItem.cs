/*
 * Wraps one database variation and keeps a reference to its owning group, which it uses to step
 * through sibling variations. Material variations supply a diffuse colour and a similarity test;
 * geometry variations build a 3D object, either from the variation's own sani object or from one
 * object-part group of the given sanitary object. Equality is by variation ID alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// A variation of a sani object
    /// </summary>
    public class SaniVariationItem : ISanitaryVariationItem
    {
        #region data members

        private ISanitaryVariationGroup m_variationGroup;

        #endregion
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SaniVariationItem"/> class.
        /// </summary>
        /// <param name="variationItem">The variation item.</param>
        /// <param name="variationGroup">The variation group.</param>
        public SaniVariationItem(VariationItem variationItem, ISanitaryVariationGroup variationGroup)
        {
            this.VariationItem = variationItem;
            this.Description = variationItem.Description;
            this.m_variationGroup = variationGroup;
        }
        #endregion
        #region interface implementation ISanitaryVariationItem

        public string Description { get; private set; }

        public ISanitaryVariationGroup VariationGroup
        {
            get { return m_variationGroup; }
        }

        public VariationItem VariationItem { get; private set; }

        /// <summary>
        /// Reads the colour through a cast to MaterialVariationItem, so it applies only to material
        /// variations.
        /// </summary>
        public Color DiffuseColor
        {
            get { return (VariationItem as MaterialVariationItem).SaniMaterial.Material.Diffuse; }
        }

        /// <summary>
        /// Moves to the following item in the group's list and stays on the last item at the end;
        /// for example, with 3 items, index 2 returns itself. If this item isn't in the list,
        /// IndexOf gives -1, which becomes 0, so the first item is returned.
        /// </summary>
        public ISanitaryVariationItem Next
        {
            get
            {
                int curIndex = VariationGroup.VariationItems.IndexOf(this);
                curIndex++;
                if(curIndex >= VariationGroup.VariationItems.Count)
                {
                    curIndex = VariationGroup.VariationItems.Count - 1;
                }
                return VariationGroup.VariationItems[curIndex];
            }
        }

        /// <summary>
        /// Mirrors Next by clamping at index 0, so the first item returns itself; a missing item
        /// gives -1, then -2, which also clamps to 0.
        /// </summary>
        public ISanitaryVariationItem Previous
        {
            get
            {
                int curIndex = VariationGroup.VariationItems.IndexOf(this);
                curIndex--;
                if (curIndex < 0)
                {
                    curIndex = 0;
                }
                return VariationGroup.VariationItems[curIndex];
            }
        }

        /// <summary>
        /// Returns a new list holding all of the group's items, including this one, so callers can
        /// change it without touching the group.
        /// </summary>
        public List<ISanitaryVariationItem> GetAllVariations()
        {
            List<ISanitaryVariationItem> returnVal = new List<ISanitaryVariationItem>();
            returnVal.AddRange(VariationGroup.VariationItems);
            return returnVal;
        }

        public SanitaryVariationTypes VariationType
        {
            get { return VariationItem.VariationType; }
        }

        /// <summary>
        /// Only two material variations can be similar: their descriptions must match, and then
        /// their diffuse colours and template names; their variation IDs may differ.
        /// </summary>
        public bool IsSimilarMaterial(ISanitaryVariationItem sanitaryVariationItem)
        {
            SaniVariationItem saniTemp = sanitaryVariationItem as SaniVariationItem;
            if(saniTemp == null)
            {
                return false;
            }

            MaterialVariationItem tempVariationItem = saniTemp.VariationItem as MaterialVariationItem;
            MaterialVariationItem myVariationItem = VariationItem as MaterialVariationItem;
            if(tempVariationItem == null || myVariationItem == null)
            {
                return false;
            }

            if (tempVariationItem.Description != myVariationItem.Description)
            {
                return false;
            }

            if (tempVariationItem.SaniMaterial.Material.Diffuse == myVariationItem.SaniMaterial.Material.Diffuse &&
                tempVariationItem.SaniMaterial.Material.TemplateName == myVariationItem.SaniMaterial.Material.TemplateName)
            {
                return true;
            }

            return false;
        }

        public bool IsEqualTo(ISanitaryVariationItem item)
        {
            SaniVariationItem saniTemp = item as SaniVariationItem;
            return saniTemp != null && saniTemp.VariationItem.VariationID == VariationItem.VariationID;
        }

        /// <summary>
        /// Returns null when the variation isn't a geometry variation, when an object-geometry
        /// variation has no sani object, or when a part-group variation is applied to something
        /// other than SaniObjectData. In the part-group case, only the group with that ID is built,
        /// from the target object's database info.
        /// </summary>
        public Object3D GetObject3D(ISanitary sanitaryObject)
        {
            GeometryVariationItem geometryItem = VariationItem as GeometryVariationItem;
            if(geometryItem == null)
            {
                return null;
            }
            if(geometryItem.VariationType == SanitaryVariationTypes.ObjectGeometry && geometryItem.SaniObject != null)
            {
                //object geometry
                return geometryItem.SaniObject.BuildGeometry(false);
            }
            if(geometryItem.VariationType == SanitaryVariationTypes.ObjectPartGroupGeometry)
            {
                //objectPartGroup geometry
                SaniObjectData saniObjData = sanitaryObject as SaniObjectData;
                if(saniObjData == null)
                {
                    return null;
                }
                GeometryObjectPartGroupVariationItem variationItem = geometryItem as GeometryObjectPartGroupVariationItem;
                return SaniObject.Builder.BuildGeometry(saniObjData.SaniObject.DBInfo, variationItem.ObjectPartGroupID);
            }
            return null;
        }
        #endregion
    }
}
