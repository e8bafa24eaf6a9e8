/*
 * Holds the settings for an aperture with an outer frame, an inner frame and a filling, along with
 * the serialization and copy support for them. Each part has an enable flag, a width or thickness
 * and a texture name. The enable getters combine the stored flag with the sizes, so a part whose
 * sizes are all zero reads as disabled. CalculateFloorShape adds the projected outer frame to the
 * base floor shape, using geometry that a subclass supplies through GetOuterFrameGeometry. The
 * field-by-field copy, serialization and deep-clone code must list the same twelve fields, so a
 * new field has to be added in all five places.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Represents a framed aperture.
    /// </summary>
    [Serializable]
    public abstract class FrameAperture : Aperture
    {
        /// <summary>
        /// Tolerance used by the enable getters to treat a size as zero.
        /// </summary>
        private const double EPS = 1e-5;

        private string m_outerFrameTextureName = string.Empty;
        private bool m_outerFrameEnable = true;
        private double m_outerFrameWidth = 25;
        /// <summary>
        /// Starts at zero, but the width/height and shape constructors set it to 50; the
        /// deserialization and deep-clone constructors load the stored value instead.
        /// </summary>
        private double m_outerFrameThickness;

        private bool m_innerFrameEnable = true;
        private string m_innerFrameTextureName = string.Empty;
        private double m_innerFrameWidth = 50;
        private double m_innerFrameThickness = 19;

        private bool m_fillingEnable = true;
        private double m_fillingThickness = 10;
        private int m_fillingTransparency;
        private string m_fillingTextureName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameAperture"/> class.
        /// </summary>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        protected FrameAperture(double width, double height)
            : base(width, height)
        {
            // The deserialization and clone constructors do not run these defaults; they keep
            // whatever values the source held.
            Depth = 80;
            OuterFrameThickness = 50;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameAperture"/> class.
        /// </summary>
        /// <param name="shape">Shape of the <see cref="FrameAperture"/>.</param>
        protected FrameAperture(Shape shape)
            : base(shape)
        {
            Depth = 80;
            OuterFrameThickness = 50;
        }

        /// <inheritdoc />
        public override ApertureTypes Type
        {
            get { return ApertureTypes.FrameAperture; }
        }

        /// <summary>
        /// Gets or set outer frame texture name.
        /// </summary>
        [Category("Base settings")]
        public string OuterFrameTextureName
        {
            get => m_outerFrameTextureName;
            set
            {
                m_outerFrameTextureName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the outer frame is enabled; it is disabled when both <see cref="OuterFrameWidth"/> and <see cref="OuterFrameThickness"/> are zero.
        /// </summary>
        [Category("Base settings")]
        public bool OuterFrameEnable
        {
            // The stored flag only counts when the thickness or the width is non-zero. For
            // example, width 0 and thickness 0 read as false even if the flag is true. The setter
            // still stores the flag, so giving the frame a width again brings back the earlier
            // choice.
            get { return (Math.Abs(OuterFrameThickness - 0) > EPS || Math.Abs(OuterFrameWidth - 0) > EPS) && m_outerFrameEnable; }
            set
            {

                m_outerFrameEnable = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the outer frame.
        /// </summary>
        [Category("Base settings")]
        public double OuterFrameWidth
        {
            get => m_outerFrameWidth;
            set
            {
                m_outerFrameWidth = value;
            }
        }

        /// <inheritdoc />
        public override double FrameThickness
        {
            get
            {
                // A disabled outer frame contributes no thickness. For example, with thickness 50
                // and the flag set this returns 50; with the flag cleared it returns 0.
                if (!OuterFrameEnable)
                {
                    return 0.0;
                }

                return OuterFrameThickness;
            }
        }

        /// <summary>
        /// Gets or sets the outer frame thickness.
        /// </summary>
        [Category("Base settings")]
        public double OuterFrameThickness
        {
            get => m_outerFrameThickness;
            set
            {
                m_outerFrameThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the inner frame is enabled; it is disabled when both <see cref="InnerFrameWidth"/> and <see cref="InnerFrameThickness"/> are zero.
        /// </summary>
        [Category("Base settings")]
        public bool InnerFrameEnable
        {
            // Same rule as OuterFrameEnable: with both inner sizes within EPS of zero this returns
            // false whatever the stored flag is.
            get { return (Math.Abs(InnerFrameThickness - 0) > EPS || Math.Abs(InnerFrameWidth - 0) > EPS) && m_innerFrameEnable; }
            set
            {

                m_innerFrameEnable = value;
            }
        }

        /// <summary>
        /// Gets or sets inner frame texture name.
        /// </summary>
        [Category("Base settings")]
        public string InnerFrameTextureName
        {
            get => m_innerFrameTextureName;
            set
            {
                m_innerFrameTextureName = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the inner frame.
        /// </summary>
        [Category("Base settings")]
        public double InnerFrameWidth
        {
            get => m_innerFrameWidth;
            set
            {
                m_innerFrameWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the inner frame thickness.
        /// </summary>
        [Category("Base settings")]
        public double InnerFrameThickness
        {
            get => m_innerFrameThickness;
            set
            {

                m_innerFrameThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filling is enabled; it is disabled when <see cref="FillingThickness"/> is zero.
        /// </summary>
        [Category("Base settings")]
        public bool FillingEnable
        {
            // Only the thickness decides here; with a thickness of 0 the filling is disabled even
            // when m_fillingEnable is true.
            get { return Math.Abs(FillingThickness) > EPS && m_fillingEnable; }
            set
            {

                m_fillingEnable = value;
            }
        }

        /// <summary>
        /// Gets or sets the filling thickness.
        /// </summary>
        [Category("Base settings")]
        public double FillingThickness
        {
            get => m_fillingThickness;
            set
            {
                m_fillingThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the filling transparency.
        /// </summary>
        [Category("Base settings")]
        public int FillingTransparency
        {
            get => m_fillingTransparency;
            set
            {
                m_fillingTransparency = value;
            }
        }

        /// <summary>
        /// Gets or sets filling texture name.
        /// </summary>
        [Category("Base settings")]
        public string FillingTextureName
        {
            get => m_fillingTextureName;
            set
            {
                m_fillingTextureName = value;
            }
        }

        /// <inheritdoc />
        public override Area CalculateFloorShape()
        {
            // The outer frame is added only when there is an owner with a connector plane to
            // project onto.
            Area result = base.CalculateFloorShape();
            if (Owner != null && Owner.Connector != null)
            {
                // The frame is projected only when the aperture has almost no depth, or when
                // Thickness equals Depth plus the outer frame thickness within 0.01. For example,
                // Depth 80 and OuterFrameThickness 50 need a Thickness of 130.
                if (Depth < 0.01 || Math.Abs(Thickness - (Depth + OuterFrameThickness)) < 0.01)
                {
                    Plane basePlane = Owner.Connector.Plane;
                    // This returns null unless a subclass overrides it, so by default the result
                    // stays the base floor shape.
                    var outerFrameGeometry = GetOuterFrameGeometry();
                    if (outerFrameGeometry != null)
                    {
                        var outerFrameProjector = outerFrameGeometry.BuildProjection(basePlane);
                        // Mural and roof dormer owners take the raw projection; other owners first
                        // try to turn it into a closed area.
                        if (Owner is Mural || Owner is RoofDormer)
                        {
                            result.Add(new Area(outerFrameProjector));
                        }
                        else
                        {
                            Area closedArea;
                            if (ShapeTools.CreateClosedArea(outerFrameProjector, out closedArea, 1000))
                            {
                                result.Add(closedArea);
                            }
                            else
                            {
                                // When the projection cannot be closed, the raw projection is used
                                // as a fallback so the frame still appears in the floor shape.
                                result.Add(new Area(outerFrameProjector));
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets outer frame geometry
        /// </summary>
        public virtual Object3D GetOuterFrameGeometry()
        {
            // Default has no frame geometry; subclasses that build a frame override this.
            return null;
        }

        /// <inheritdoc />
        public override Aperture Copy()
        {
            // The base Copy is expected to return an instance of the same concrete type, which is
            // why this cast to FrameAperture holds.
            FrameAperture apertureCopy = (FrameAperture)base.Copy();

            // Backing fields are copied directly rather than through the properties, so stored
            // enable flags survive even when their getters currently report false.
            apertureCopy.m_fillingEnable = m_fillingEnable;
            apertureCopy.m_fillingTextureName = m_fillingTextureName;
            apertureCopy.m_fillingThickness = m_fillingThickness;
            apertureCopy.m_fillingTransparency = m_fillingTransparency;
            apertureCopy.m_innerFrameEnable = m_innerFrameEnable;
            apertureCopy.m_innerFrameTextureName = m_innerFrameTextureName;
            apertureCopy.m_innerFrameThickness = m_innerFrameThickness;
            apertureCopy.m_innerFrameWidth = m_innerFrameWidth;
            apertureCopy.m_outerFrameEnable = m_outerFrameEnable;
            apertureCopy.m_outerFrameTextureName = m_outerFrameTextureName;
            apertureCopy.m_outerFrameThickness = m_outerFrameThickness;
            apertureCopy.m_outerFrameWidth = m_outerFrameWidth;

            return apertureCopy;
        }

        /// <inheritdoc />
        public override void CopyParameters(Aperture aperture)
        {
            // Copies from this aperture into the argument. When the target is not a FrameAperture,
            // only the base parameters are transferred.
            base.CopyParameters(aperture);

            FrameAperture frameApertureCopy = aperture as FrameAperture;
            if (frameApertureCopy == null)
                return;

            frameApertureCopy.m_fillingEnable = m_fillingEnable;
            frameApertureCopy.m_fillingTextureName = m_fillingTextureName;
            frameApertureCopy.m_fillingThickness = m_fillingThickness;
            frameApertureCopy.m_fillingTransparency = m_fillingTransparency;
            frameApertureCopy.m_innerFrameEnable = m_innerFrameEnable;
            frameApertureCopy.m_innerFrameTextureName = m_innerFrameTextureName;
            frameApertureCopy.m_innerFrameThickness = m_innerFrameThickness;
            frameApertureCopy.m_innerFrameWidth = m_innerFrameWidth;
            frameApertureCopy.m_outerFrameEnable = m_outerFrameEnable;
            frameApertureCopy.m_outerFrameTextureName = m_outerFrameTextureName;
            frameApertureCopy.m_outerFrameThickness = m_outerFrameThickness;
            frameApertureCopy.m_outerFrameWidth = m_outerFrameWidth;
        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameAperture"/> class with serialized data.
        /// </summary>
        protected FrameAperture(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Each key string must match the one written in GetObjectData; a renamed or missing
            // key makes deserialization fail.
            m_fillingEnable = info.GetBoolean("m_fillingEnable");
            m_fillingTextureName = info.GetString("m_fillingTextureName");
            m_fillingThickness = info.GetDouble("m_fillingThickness");
            m_fillingTransparency = info.GetInt32("m_fillingTransparency");
            m_innerFrameEnable = info.GetBoolean("m_innerFrameEnable");
            m_innerFrameTextureName = info.GetString("m_innerFrameTextureName");
            m_innerFrameThickness = info.GetDouble("m_innerFrameThickness");
            m_innerFrameWidth = info.GetDouble("m_innerFrameWidth");
            m_outerFrameEnable = info.GetBoolean("m_outerFrameEnable");
            m_outerFrameTextureName = info.GetString("m_outerFrameTextureName");
            m_outerFrameThickness = info.GetDouble("m_outerFrameThickness");
            m_outerFrameWidth = info.GetDouble("m_outerFrameWidth");
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, matching the base constructor call in the
            // deserialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("m_fillingEnable", m_fillingEnable);
            info.AddValue("m_fillingTextureName", m_fillingTextureName);
            info.AddValue("m_fillingThickness", m_fillingThickness);
            info.AddValue("m_fillingTransparency", m_fillingTransparency);
            info.AddValue("m_innerFrameEnable", m_innerFrameEnable);
            info.AddValue("m_innerFrameTextureName", m_innerFrameTextureName);
            info.AddValue("m_innerFrameThickness", m_innerFrameThickness);
            info.AddValue("m_innerFrameWidth", m_innerFrameWidth);
            info.AddValue("m_outerFrameEnable", m_outerFrameEnable);
            info.AddValue("m_outerFrameTextureName", m_outerFrameTextureName);
            info.AddValue("m_outerFrameThickness", m_outerFrameThickness);
            info.AddValue("m_outerFrameWidth", m_outerFrameWidth);
        }

        #endregion Serialization

        #region Copy

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameAperture"/> class just for deep cloning.
        /// </summary>
        protected FrameAperture(FrameAperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // Strings and doubles are assigned directly; the frame settings hold no references
            // that need mapping through mapDict.
            m_fillingEnable = s.m_fillingEnable;
            m_fillingTextureName = s.m_fillingTextureName;
            m_fillingThickness = s.m_fillingThickness;
            m_fillingTransparency = s.m_fillingTransparency;
            m_innerFrameEnable = s.m_innerFrameEnable;
            m_innerFrameTextureName = s.m_innerFrameTextureName;
            m_innerFrameThickness = s.m_innerFrameThickness;
            m_innerFrameWidth = s.m_innerFrameWidth;
            m_outerFrameEnable = s.m_outerFrameEnable;
            m_outerFrameTextureName = s.m_outerFrameTextureName;
            m_outerFrameThickness = s.m_outerFrameThickness;
            m_outerFrameWidth = s.m_outerFrameWidth;
        }

        #endregion Copy
    }
}
