namespace Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials
{
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;

    using global::Priteza.Datamodel.Util;

    /// ****************************************************************************
    /// <summary>
    /// hatch line parameters
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    [Serializable]
    public class HatchParameters : ISerializable
    {
        #region Constructors

        /// <summary>
        /// The defaults are black lines on a white background at an angle of 135, with LineStep NaN
        /// meaning no step has been set.
        /// </summary>
        public HatchParameters()
        {
            
        }

        public HatchParameters Copy()
        {
            // Unlike ConstructionBuildingMaterial.Copy, this copy also includes LineStep.
            return new HatchParameters()
            {
                LineColor = this.LineColor,
                Angle = this.Angle,
                LineBackColor = this.LineBackColor,
                LineStep = this.LineStep
            };
        }
        #endregion Constructors

        #region Properties

        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the color of the line.
        /// </summary>
        /// <value>The color of the line.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public Color LineColor { get; set; } = Color.Black;

        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the color of the line back.
        /// </summary>
        /// <value>The color of the line back.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public Color LineBackColor { get; set; } = Color.White;

        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the angle.
        /// </summary>
        /// <value>The angle.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public double Angle { get; set; } = 135;

        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the line step.
        /// </summary>
        /// <value>The line step.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public double LineStep { get; set; } = double.NaN;
        #endregion Properties

        #region methods


        /// ****************************************************************************
        /// <summary>
        /// The deserialization constructor definition
        /// </summary>
        /// <param name="info">serialization information</param>
        /// <param name="context">streaming context</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public HatchParameters(SerializationInfo info, StreamingContext context)
        {
            // The stored keys keep their old field names such as m_lineColor, so renaming them
            // would break loading of files that were already saved.
            var restoredInfo = new SerializationInfoEx(info);
            LineColor = restoredInfo.GetValue("m_lineColor", Color.Black);
            LineBackColor = restoredInfo.GetValue("m_lineBackColor", Color.White);
            // LineStep is neither saved nor restored, so after loading it is always NaN.
            Angle = restoredInfo.GetValue("m_angle", 135.0);
        }

        /// ****************************************************************************
        /// <summary>
        /// the get object data.
        /// </summary>
        /// <param name="info">serialization information</param>
        /// <param name="context">streaming context</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These keys must stay the same as the ones read in the deserialization constructor.
            info.AddValue("m_lineColor", LineColor);
            info.AddValue("m_lineBackColor", LineBackColor);
            info.AddValue("m_angle", Angle);
        }
        #endregion methods
    }
}
