using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect
{
    /// <summary>
    /// This class is to handle the HeightBevel of the walls
    /// </summary>
    [Serializable]
    public class FaceBevel : DeepCloneable, ISerializable
    {
        /// <summary>
        /// Name, IsFullBevel and IsBottomSideBeveled start at their defaults.
        /// </summary>
        public FaceBevel(GeneralPath profileShape)
        {
            ProfileShape = profileShape;
        }

        public FaceBevel(SerializationInfo info, StreamingContext context)
        {
            // ProfileShape is stored by reference; the caller's path is scaled in place by
            // ChangeHeight.
            if (null == info) throw new ArgumentNullException("Null info Object");

            this.IsBottomSideBeveled = (bool)info.GetValue("IsBottomSideBeveled", typeof(bool));
            this.IsFullBevel = (bool)info.GetValue("IsFullBevel", typeof(bool));
            this.Name = (string)info.GetValue("Name", typeof(string));
            this.ProfileShape = (GeneralPath)info.GetValue("ProfileShape", typeof(GeneralPath));
        }

        public string Name { get; set; }

        public GeneralPath ProfileShape { get; set; }

        /// <summary>
        /// Full bevel height of wall.
        /// </summary>
        public bool IsFullBevel { get; set; }

        /// <summary>
        /// If bevel is asigned on bottom side of wall.
        /// </summary>
        public bool IsBottomSideBeveled { get; set; }

        /// <summary>
        /// Gets the height of the HeightBevel
        /// </summary>
        public double Height
        {
            get
            {
                return this.ProfileShape.GetBounds2D().Height;
            }
        }

        /// <summary>
        /// Gets the width of the HeightBevel
        /// </summary>
        public double Width
        {
            get
            {
                return this.ProfileShape.GetBounds2D().Width;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IsBottomSideBeveled", this.IsBottomSideBeveled);
            info.AddValue("IsFullBevel", this.IsFullBevel);
            info.AddValue("Name", this.Name);
            info.AddValue("ProfileShape", this.ProfileShape);
        }

        /// <summary>
        /// Changes the height of the beveled HeightBevel
        /// </summary>
        /// <param name="newHeightValue">the new HeightBevel, in mm</param>
        public void ChangeHeight(double newHeightValue)
        {
            // Scales both axes by the same ratio, so width changes too; a 20 mm profile set to 40
            // mm doubles in width as well. A zero-height profile divides by zero.
            double scaleRatio = newHeightValue / this.Height;
            // Scaling is about the origin, so a profile not touching the origin also moves.
            this.ProfileShape.Transform(AffineTransform.GetScaleInstance(scaleRatio, scaleRatio));
        }

        /// <summary>
        /// Changes the height of the beveled Height
        /// </summary>
        /// <param name="newHeightValue">the new HeightBevel, in mm</param>
        /// <param name="width">the new Width bevel, in mm of every Height bevel</param>
        public void ChangeHeight(double newHeightValue, double width)
        {
            // Height and width scale independently; e.g. 20x10 to height 40 and width 5 gives
            // ratios 2 and 0.5.
            double scaleRatio = newHeightValue / this.Height;
            double scaleRatio2 = width / this.Width;
            this.ProfileShape.Transform(AffineTransform.GetScaleInstance(scaleRatio2, scaleRatio));
        }


        #region DeepClone

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new FaceBevel(this, mapDict);
        }


        protected FaceBevel(FaceBevel srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            IsBottomSideBeveled = srcObj.IsBottomSideBeveled;
            IsFullBevel = srcObj.IsFullBevel;
            // The path is cloned so the copy can be rescaled without affecting the source.
            ProfileShape = (srcObj.ProfileShape != null) ? srcObj.ProfileShape.Clone() : null;
            IsBottomSideBeveled = srcObj.IsBottomSideBeveled;
            Name = (srcObj.Name != null) ? (string)srcObj.Name.Clone() : null;
        }
        #endregion
    }
}
