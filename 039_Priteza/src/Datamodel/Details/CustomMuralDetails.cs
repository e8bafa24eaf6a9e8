using System;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Details
{
    /// <summary>
    /// Custom mural details
    /// </summary>
    [Serializable]
    public class CustomMuralDetails : ObjectDetails
    {
        /// <summary>
        /// Custom mural details constructor.
        /// </summary>
        public CustomMuralDetails() { }

        private string m_thumbnailFileName = "";
        /// <summary>
        /// Custom mural thumbnail file name.
        /// </summary>
        public string ThumbnailFileName
        {
            get { return m_thumbnailFileName; }
            set { m_thumbnailFileName = value; }
        }

        /// <summary>
        /// When there are items with different skus in one group, should we 
        /// display the total width and height as dimensions label width and height.
        /// </summary>
        bool m_showWholeGroupDimensions = true;

        /// <summary>
        /// Gets/Sets ShowWholeGroupDimensions property.
        /// </summary>
        public bool ShowWholeGroupDimensions
        {
            get
            {
                return m_showWholeGroupDimensions;
            }
            set
            {
                m_showWholeGroupDimensions = value;
            }
        }

        /// <summary>
        /// Should we show dimension in the output.
        /// </summary>
        bool m_showDimensionsInOutput = true;

        /// <summary>
        /// Gets/Sets ShowDimensionsInOutput property.
        /// </summary>
        public bool ShowDimensionsInOutput
        {
            get { return m_showDimensionsInOutput; }
            set { m_showDimensionsInOutput = value; }
        }

        /// <summary>
        /// Should we skip the tiling plans.
        /// </summary>
        bool m_skipTilingPlans = false;

        /// <summary>
        /// Gets/Sets SkipTilingPlans property.
        /// </summary>
        public bool SkipTilingPlans
        {
            get
            {
                return m_skipTilingPlans;
            }
            set
            {
                m_skipTilingPlans = value;
            }
        }
        
        string m_objectID = null;
        /// <summary>
        /// Gets/Sets custom mural ID
        /// </summary>
        public string ObjectID
        {
            get
            {
                return m_objectID;
            }
            set
            {
                m_objectID = value;
            }
        }

        string m_brandID = null;
        /// <summary>
        /// Gets/Sets custom mural brand ID
        /// </summary>
        public string BrandID
        {
            get
            {
                return m_brandID;
            }
            set
            {
                m_brandID = value;
            }
        }

        public override bool Equals(object obj)
        {
            // Only the base fields decide equality, so two murals that differ only in their own
            // fields, such as ObjectID, still compare equal.
            if (!(obj is CustomMuralDetails))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region serialization

        /// <summary>
        /// Initializes a new instance of the CustomMuralDetails class from a serialization information object.
        /// </summary>
        protected CustomMuralDetails(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // SerializationInfoEx supplies the given default for a key that is missing, so streams
            // written before a field existed still load.
            global::Priteza.Datamodel.Util.SerializationInfoEx infoEx = new global::Priteza.Datamodel.Util.SerializationInfoEx(info);

            m_thumbnailFileName = infoEx.GetValue<string>("m_thumbnailFileName", String.Empty);
            m_showWholeGroupDimensions = infoEx.GetValue<bool>("m_showWholeGroupDimensions", true);
            m_showDimensionsInOutput = infoEx.GetValue<bool>("m_showDimensionsInOutput", true);
            m_skipTilingPlans = infoEx.GetValue<bool>("m_skipTilingPlans", false);
            m_objectID = infoEx.GetValue<string>("m_objectID", default(string));
            m_brandID = infoEx.GetValue<string>("m_brandID", default(string));
        }

        /// <summary>
        /// Adds the members of another instance to the specified SerializationInfo object.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base must write its fields first. The key names here must match the ones read in
            // the deserializing constructor.
            base.GetObjectData(info, context);

            info.AddValue("m_thumbnailFileName", m_thumbnailFileName);
            info.AddValue("m_showWholeGroupDimensions", m_showWholeGroupDimensions);
            info.AddValue("m_showDimensionsInOutput", m_showDimensionsInOutput);
            info.AddValue("m_skipTilingPlans", m_skipTilingPlans);
            info.AddValue("m_objectID", m_objectID);
            info.AddValue("m_brandID", m_brandID);
        }
        #endregion //serialization

        #region deep cloning

        /// <summary>
        /// Overridden method.
        /// </summary>
        /// <param name="mapDict">
        /// Possibly changed to needed range parameter (to reduce the time necessary for creating range)
        /// </param>
        protected override Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<Common.DeepCloneable, Common.DeepCloneable> mapDict)
        {
            return new CustomMuralDetails(this, mapDict);
        }

        /// <summary>
        /// Initializes a new instance of the CustomMuralDetails class as a clone of the specified instance.
        /// </summary>
        protected CustomMuralDetails(CustomMuralDetails s, System.Collections.Generic.IDictionary<Common.DeepCloneable, Common.DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.m_thumbnailFileName = s.m_thumbnailFileName;
            this.m_showWholeGroupDimensions = s.m_showWholeGroupDimensions;
            // The property getters return the same fields, so these copy exactly like the direct
            // field reads above.
            this.m_showDimensionsInOutput = s.ShowDimensionsInOutput;
            this.m_skipTilingPlans = s.SkipTilingPlans;
            this.m_objectID = s.m_objectID;
            this.m_brandID = s.m_brandID;
        }
        #endregion //deep cloning
    }
}
