/*
 * Holds the drawing attributes of one building material (id, name, hatch pattern with its line
 * parameters, a translucent solid fill colour, contour line thickness and covering-layer settings)
 * and serializes them by hand through ISerializable. Equals compares only drawing attributes:
 * hatch, hatch line angle and colours and contour type always, and solid colour and covering layer
 * when the flags ask for them. CopyParameters writes this material's values into an existing
 * instance and can skip empty ones, while Copy builds a new instance. GetObjectData and the
 * protected deserialization constructor share seven key names, so renaming a key on one side only
 * means that value is not read back.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials
{
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;

    using global::Priteza.Datamodel.Util;
    using global::Priteza.Datamodel.BuildingMaterials;

    /// ****************************************************************************
    /// <summary>
    /// The construction building material.
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    [Serializable]
    public class ConstructionBuildingMaterial : ISerializable
    {
        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// execute default initialization
        /// </summary>
        /// <remarks></remarks>
        /// ****************************************************************************
        public ConstructionBuildingMaterial()
        {
            // The field is readonly, so the hatch parameter object is created here once;
            // CopyParameters and Copy write into it property by property instead of replacing it.
            m_hatchLineParameters = new HatchParameters();
        }

        /// ****************************************************************************
        /// <summary>
        /// execute initialisation
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="hatch">The hatch.</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public ConstructionBuildingMaterial(uint id, string name, Hatches hatch)
            : this()
        {
            // The chained this() call runs first, so the hatch parameters already exist when these
            // properties are set; Id and Name have private setters and change only inside this
            // class.
            Id = id;
            Name = name;
            Hatch = hatch;
        }

        #endregion Constructors

        /// <summary>
        /// Callers get this same instance from HatchLineParameters and change hatch settings on it
        /// directly.
        /// </summary>
        private readonly HatchParameters m_hatchLineParameters;

        /// <summary>
        /// The property setter can replace this object or set it to null; Equals treats null as its
        /// own state when covering layers are compared.
        /// </summary>
        private CoveringLayerProperties m_coveringLayerProperties = new CoveringLayerProperties();

        /// <summary>
        /// Alpha 100 of 255 makes the default fill roughly 39% opaque dark gray; the
        /// deserialization constructor passes opaque Color.Black for this key instead.
        /// </summary>
        private Color m_solidColor = Color.FromArgb(100, Color.DarkGray);

        #region Properties

        /// ****************************************************************************
        /// <summary>
        /// the unique id of this material
        /// </summary>
        /// <value>The id.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public uint Id { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// the material name
        /// </summary>
        /// <value>The name.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string Name { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// the material hatch
        /// </summary>
        /// <value>The hatch.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public Hatches Hatch { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// Gets the hatch line parameters.
        /// </summary>
        /// <value>The hatch line parameters.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public HatchParameters HatchLineParameters
        {
            // Returns the stored instance, not a copy, so a caller's change to angle or colours
            // alters this material.
            get { return m_hatchLineParameters; }
        }

        /// ****************************************************************************
        /// <summary>
        /// Gets or sets the building materials covering layer properties.
        /// </summary>
        /// <value>The building materials covering layer properties.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public CoveringLayerProperties CoveringLayerProperties
        {
            get { return m_coveringLayerProperties; }
            set { m_coveringLayerProperties = value; }
        }

        /// ****************************************************************************
        /// <summary>
        /// the material solid color
        /// </summary>
        /// <value>The color of the solid.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public Color SolidColor
        {
            get { return m_solidColor; }
            set { m_solidColor = value; }
        }

        /// ****************************************************************************
        /// <summary>
        /// the contour line type
        /// </summary>
        /// <value>The type of the contour line.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public LineThickness ContourLineType { get; set; }

        #endregion Properties

        #region Methods

        /// ****************************************************************************
        /// <summary>
        /// Creates a string representation of this instance
        /// </summary>
        /// <returns>
        /// string representation of this instance
        /// </returns>
        /// <remarks></remarks>
        /// ****************************************************************************
        public override string ToString()
        {
            // Name is never set by the parameterless constructor, so ToString returns null for
            // such an instance until CopyParameters or Copy assigns one.
            return Name;
        }

        /// ****************************************************************************
        /// <summary>
        /// compares this material with another one
        /// </summary>
        /// <param name="material2">The material2.</param>
        /// <param name="compareSolidColor">If set to <c>true</c> [compare solid color].</param>
        /// <param name="compareCoveringLayerProperties">covering layer</param>
        /// <returns>true if the compared parameters of both materials are equal else false.</returns>
        /// <remarks></remarks>
        /// ****************************************************************************
        public bool Equals(ConstructionBuildingMaterial material2, bool compareSolidColor = true, bool compareCoveringLayerProperties = false)
        {
            // A null argument never counts as equal, whatever the flags say.
            if (material2 == null)
            {
                return false;
            }

            // Id, Name and the hatch LineStep are not part of the comparison, so two materials
            // with different names but the same hatch, angle, colours and contour type pass this
            // step; an angle of 135 against 45 returns false here.
            var isEqual = ContourLineType == material2.ContourLineType && Hatch == material2.Hatch && HatchLineParameters.Angle == material2.HatchLineParameters.Angle
                          && HatchLineParameters.LineBackColor == material2.HatchLineParameters.LineBackColor && HatchLineParameters.LineColor == material2.HatchLineParameters.LineColor;
            if (!isEqual)
            {
                return false;
            }

            //covering layers
            if (compareCoveringLayerProperties)
            {
                // Both covering layers null leaves isEqual true; exactly one null makes it false;
                // when both exist only Thickness, LineColor and LineStyle are compared and Enabled
                // is ignored.
                if (m_coveringLayerProperties != null && material2.CoveringLayerProperties == null)
                {
                    isEqual = false;
                }
                else if (m_coveringLayerProperties == null && material2.CoveringLayerProperties != null)
                {
                    isEqual = false;
                }
                else if (m_coveringLayerProperties != null)
                {
                    isEqual = m_coveringLayerProperties.Thickness == material2.CoveringLayerProperties.Thickness &&
                              m_coveringLayerProperties.LineColor == material2.CoveringLayerProperties.LineColor &&
                              m_coveringLayerProperties.LineStyle == material2.CoveringLayerProperties.LineStyle;
                }

                if (!isEqual)
                {
                    return false;
                }
            }


            // With compareSolidColor false the result is true at this point; otherwise
            // System.Drawing.Color equality also compares the named-colour state, so a colour
            // built with FromArgb(255, 0, 0, 0) is not equal to Color.Black.
            return !compareSolidColor || SolidColor == material2.SolidColor;
        }

        /// ****************************************************************************
        /// <summary>
        /// copying the parameters of this material to given material
        /// </summary>
        /// <param name="material">material to copy to</param>
        /// <param name="exceptEmpty">if set to <c>true</c> do not copy values which are empty</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public void CopyParameters(ConstructionBuildingMaterial material, bool exceptEmpty = false)
        {
            // With exceptEmpty false every value is copied; with true a value counts as empty when
            // the contour type is LineThickness.Undefined, the hatch is 0 or a colour is
            // Color.Empty, and then the target keeps its own value.
            if ((!exceptEmpty) || ContourLineType != LineThickness.Undefined)
            {
                material.ContourLineType = ContourLineType;
            }

            // Id and Name are copied only together with Hatch, so with exceptEmpty true and Hatch
            // 0 the target keeps its own identity as well as its hatch.
            if ((!exceptEmpty) || Hatch != 0)
            {
                material.Hatch = Hatch;
                material.Id = Id;
                material.Name = Name;
            }

            // Color.IsEmpty is true only for Color.Empty, so transparent or black back colours
            // still count as set and are copied.
            if ((!exceptEmpty) || !HatchLineParameters.LineBackColor.IsEmpty)
            {
                material.HatchLineParameters.LineBackColor = HatchLineParameters.LineBackColor;
            }

            if ((!exceptEmpty) || !HatchLineParameters.LineColor.IsEmpty)
            {
                material.HatchLineParameters.LineColor = HatchLineParameters.LineColor;
            }

            if ((!exceptEmpty) || !SolidColor.IsEmpty)
            {
                material.SolidColor = SolidColor;
            }

            // Angle and the covering layer fields are copied whatever exceptEmpty says; they are
            // written into the target's existing CoveringLayerProperties object, so that object
            // has to be non-null, and this material's own one as well.
            material.HatchLineParameters.Angle = HatchLineParameters.Angle;
            material.CoveringLayerProperties.Thickness = CoveringLayerProperties.Thickness;
            material.CoveringLayerProperties.LineColor = CoveringLayerProperties.LineColor;
            material.CoveringLayerProperties.LineStyle = CoveringLayerProperties.LineStyle;
            material.CoveringLayerProperties.Enabled = CoveringLayerProperties.Enabled;
        }

        #endregion Methods

        #region ISerializable Members

        /// ****************************************************************************
        /// <summary>
        /// The deserialization constructor definition
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        protected ConstructionBuildingMaterial(SerializationInfo info, StreamingContext context)
        {
            // The key names read here have to match the ones written in GetObjectData; field
            // initializers have already run before this body, so the covering layer assignment
            // below replaces the object made by its initializer.
            var restoredInfo = new SerializationInfoEx(info);
            // The 0U literal keeps the second argument typed as uint, which matches Id.
            Id = restoredInfo.GetValue("Id", 0U);
            Name = restoredInfo.GetValue("Name", string.Empty);
            Hatch = restoredInfo.GetValue("Hatch", Hatches.Undefined);
            m_hatchLineParameters = restoredInfo.GetValue("m_hatchLineParameters", new HatchParameters());
            m_solidColor = restoredInfo.GetValue("m_solidColor", Color.Black);
            ContourLineType = restoredInfo.GetValue("ContourLineType", LineThickness.Normal);
            m_coveringLayerProperties = restoredInfo.GetValue("m_coveringLayerProperties", new CoveringLayerProperties());
        }

        /// ****************************************************************************
        /// <summary>
        /// the serialization information
        /// </summary>
        /// <param name="info">serialization information</param>
        /// <param name="context">streaming context</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        #region special serialization information
            // The hatch parameters and covering layer are stored as nested objects;
            // HatchParameters writes only its line colour, back colour and angle through its own
            // GetObjectData.
            info.AddValue("Id", Id);
            info.AddValue("Name", Name);
            info.AddValue("Hatch", Hatch);
            info.AddValue("m_hatchLineParameters", m_hatchLineParameters);
            info.AddValue("m_solidColor", m_solidColor);
            info.AddValue("ContourLineType", ContourLineType);
            info.AddValue("m_coveringLayerProperties", m_coveringLayerProperties);
        #endregion
        }

        /// ****************************************************************************
        /// <summary>
        /// duplizieren
        /// </summary>
        /// <returns>The copy.</returns>
        /// <remarks></remarks>
        /// ****************************************************************************
        public ConstructionBuildingMaterial Copy()
        {
            // The initializer runs after the parameterless constructor, so m_hatchLineParameters =
            // { ... } sets properties on the freshly created readonly object instead of replacing
            // it; a null covering layer stays null in the copy because of the ?. call.
            var mat = new ConstructionBuildingMaterial
            {
                Hatch = this.Hatch,
                m_hatchLineParameters = { Angle = this.m_hatchLineParameters.Angle, LineBackColor = this.m_hatchLineParameters.LineBackColor, LineColor = this.m_hatchLineParameters.LineColor },
                m_solidColor = this.m_solidColor, 
                ContourLineType = this.ContourLineType, 
                Name = this.Name, 
                Id = this.Id, 
                CoveringLayerProperties = this.CoveringLayerProperties?.Copy()
            };

            return mat;
        }
        #endregion
    }
}
