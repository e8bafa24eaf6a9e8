/*
 * Serializable selected option identified by FeatureID and OptionKey, optionally carrying a style,
 * a material and a form definition, plus handle, measure, front appearance and detail-info data.
 * GetOptionDefinitions gathers the non-null definitions, Assign copies another option into this
 * one, and Clone copies it through SerializationCloner.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMOption
    {
        public string FeatureID { get; set; }

        public string OptionKey { get; set; }

        public string Name { get; set; }

        public IDMStyle Style { get; set; }

        public IDMMaterial Material { get; set; }

        public IDMForm Form { get; set; }

        /// <summary>
        /// Returns a new list in style, material, form order, skipping nulls, so an option with
        /// none of them yields an empty list.
        /// </summary>
        public List<IDMOptionDefinition> GetOptionDefinitions()
        {
            List<IDMOptionDefinition> optionDefinitions = new List<IDMOptionDefinition>();
            if (this.Style != null)
                optionDefinitions.Add(this.Style);
            if (this.Material != null)
                optionDefinitions.Add(this.Material);
            if (this.Form != null)
                optionDefinitions.Add(this.Form);

            return optionDefinitions;
        }

        public IDMGlobalDetailInfo GlobalDetailInfo { get; set; }

        public uint? HANDLE_ORIENTATION_NO { get; set; }
        public uint? HANDLE_POSITION_NO { get; set; }

        public uint? OPTION_MEASURE_NO { get; set; }
        public uint? FRONT_APPEARANCE_NO { get; set; }

        public string BrandID { get; set; }


        /// <summary>
        /// Style, Form, Material and GlobalDetailInfo are copied as references, so both options
        /// then share those objects; BrandID is not copied.
        /// </summary>
        public void Assign(IDMOption option)
        {
            this.FeatureID = option.FeatureID;
            this.OptionKey = option.OptionKey;
            this.Name = option.Name;
            this.Style = option.Style;
            this.Form = option.Form;
            this.Material = option.Material;
            this.HANDLE_ORIENTATION_NO = option.HANDLE_ORIENTATION_NO;
            this.HANDLE_POSITION_NO = option.HANDLE_POSITION_NO;
            this.FRONT_APPEARANCE_NO = option.FRONT_APPEARANCE_NO;
            this.OPTION_MEASURE_NO = option.OPTION_MEASURE_NO;
            this.GlobalDetailInfo = option.GlobalDetailInfo;
        }

        public IDMOption Clone()
        {
            return SerializationCloner.SerializationClone(this);
        }

        public override string ToString()
        {
            return Name + "; FeatureID:" + this.FeatureID + "; OptionKey:" + this.OptionKey;
        }

    }
}
