/*
 * Describes a style option whose ID is STYLE_NO and whose option type is "Style". Assign copies
 * another style's values into this one, and Clone copies through SerializationCloner.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMStyle : IDMOptionDefinition
    {
        public override string OptionType
        {
            get { return "Style"; }
        }

        public override string ID
        {
            get { return STYLE_NO; }
        }

        public string STYLE_NO { get; set; }

        public UInt32 FRONT_DISTANCE { get; set; }

        /// <summary>
        /// Defaults to 20 until it is set or overwritten by Assign.
        /// </summary>
        public uint FrontDepth { get; set; } = 20;

        public UInt32 FRONT_APPEARANCE_REF { get; set; }

        public UInt32 FRONT_GROUP_REF { get; set; }

        public UInt32 FEATURE_CLASS_REF { get; set; }

        public List<IDMRestrictionRef> RestrictionRefs { get; set; }

        public List<IDMDefaultOptionGroup> DefaultOptionGroups { get; set; }

        public string BrandID { get; set; }

        public string BASIC_FRONT_SHAPE_ID { get; set; }
        
        /// <summary>
        /// The lists are assigned by reference, so both styles then share RestrictionRefs and
        /// DefaultOptionGroups. BrandID is left unchanged.
        /// </summary>
        public void Assign(IDMStyle style)
        {
            STYLE_NO = style.STYLE_NO;
            // FrontDepth takes the source's FRONT_DISTANCE, not its FrontDepth.
            FrontDepth = style.FRONT_DISTANCE;
            FRONT_DISTANCE = style.FRONT_DISTANCE;
            FRONT_APPEARANCE_REF = style.FRONT_APPEARANCE_REF;
            FRONT_GROUP_REF = style.FRONT_GROUP_REF;
            FEATURE_CLASS_REF = style.FEATURE_CLASS_REF;
            RestrictionRefs = style.RestrictionRefs;
            DefaultOptionGroups = style.DefaultOptionGroups;
            BASIC_FRONT_SHAPE_ID = style.BASIC_FRONT_SHAPE_ID;
        }

        public IDMStyle Clone()
        {
            return SerializationCloner.SerializationClone(this);
        }

        public override string ToString()
        {
            return STYLE_NO;
        }
    }
}
