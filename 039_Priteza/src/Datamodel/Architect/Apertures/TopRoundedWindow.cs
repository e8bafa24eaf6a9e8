/*
 * Models a window whose outline is a rectangle capped by a half-ellipse arch. The arch height is
 * kept both as an absolute value and as a fraction of the window height. Either value can be NaN
 * and is then derived lazily from the other, so RoundedPartHeight and RoundedPart stay in step.
 * Setting the arch height, or changing the width or height, rebuilds the outline through GetShape.
 * Handles and the two hinge-side connectors are laid out only on the straight part below the arch.
 * Serialization stores the arch height and restores the ratio from it.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class TopRoundedWindow : WindowAperture, IWindow, ITopRoundedWindow
    {
        /// <summary>
        /// Default arch height as a fraction of window height: for a 1500-high window the arch is
        /// 0.4 × 1500 = 600.
        /// </summary>
        public const double DefaultRoundedPart = 0.4;
        private double m_roundedPartValue = DefaultRoundedPart;
        /// <summary>
        /// Часть заокруглённого прямоугольника, выраженная в процентах от высоты (от 0 до 1).
        /// </summary>
        private double RoundedPart
        {
            get
            {
                if (Double.IsNaN(m_roundedPartValue))
                {
                    // Taken only when the ratio is NaN; it is derived from the stored arch height,
                    // e.g. 600 / 1500 = 0.4 (the multiply and divide by 100 cancel).
                    m_roundedPartValue = (m_roundedPartHeight * 100 / Height) / 100;
                }
                return m_roundedPartValue;
            }
            set
            {
                m_roundedPartValue = value;
            }
        }
        /// <summary>
        /// Absolute arch height; it stays NaN until it is set, and while NaN the getter derives it
        /// from the ratio.
        /// </summary>
        private double m_roundedPartHeight = Double.NaN;
        public double RoundedPartHeight {
            get {
                if (Double.IsNaN(m_roundedPartHeight))
                {
                    // Пояснение: если m_roundedPartHeight - не задана, то рассчитаем его по real-high roundedPart-у.
                    m_roundedPartHeight = RoundedPart * Height;
                }
                return m_roundedPartHeight;
            }
            set
            {
                m_roundedPartHeight = value;
                // The ratio is recomputed from the new height, so later width or height changes
                // keep this arch proportion.
                RoundedPart = (m_roundedPartHeight * 100 / Height) / 100;
                Area newShape = GetShape(Width, Height, RoundedPartHeight);
                // GetShape builds the outline from y = 0, so the outline is lifted by
                // MountingHeight before it is stored.
                newShape.Transform(AffineTransform.GetTranslateInstance(0, MountingHeight));
                SetShape(newShape);
                InvalidateGeometry();
            }
        }

        /// <summary>
        /// m_roundedPartHeight stays NaN here; the first read of RoundedPartHeight yields 0.4 ×
        /// height.
        /// </summary>
        public TopRoundedWindow(double width, double height) : base(GetShape(width, height, DefaultRoundedPart * height)) { }

        /// <summary>
        /// Keeps the stored ratio and rescales the arch height to the current Height before
        /// rebuilding the outline in place; nothing happens while no shape exists yet.
        /// </summary>
        protected override void OnSetWidth()
        {
            if (Shape != null)
            {
                m_roundedPartHeight = RoundedPart * Height;
                Shape.Set(GetShape(Width, Height, RoundedPartHeight));
            }
        }
        /// <summary>
        /// Same rescaling as OnSetWidth: a window with ratio 0.4 whose height changes to 2000 gets
        /// an 800-high arch.
        /// </summary>
        protected override void OnSetHeight()
        {
            if (Shape != null)
            {
                m_roundedPartHeight = RoundedPart * Height;
                Shape.Set(GetShape(Width, Height, RoundedPartHeight));
            }
        }
        /// <summary>
        /// Unites a full ellipse, whose top reaches height and whose centre sits at height -
        /// roundedPartHeight, with the rectangle below that centre. The result is then clipped to
        /// the width × height box. With height 1500 and arch 600, the ellipse spans y 300 to 1500
        /// and the rectangle spans 0 to 900, so the clip changes nothing. With arch 900 the ellipse
        /// starts at -300, and the clip trims it.
        /// </summary>
        private static Area GetShape(double width, double height, double roundedPartHeight)
        {
            Area answAres = new Area();
            Area top = new Area(new Ellipse2D(0, height - (roundedPartHeight * 2), width, roundedPartHeight * 2));
            Area bottom = new Area(new Rectangle2D(0, 0, width, height - roundedPartHeight));
            answAres.Add(top);
            answAres.Add(bottom);
            answAres.Intersect(new Area(new Rectangle2D(0, 0, width, height)));
            return answAres;
        }
        public override ApertureTypes Type { get { return ApertureTypes.TopRoundedWindow; } }

        public override void CopyParameters(Aperture aperture)
        {
            base.CopyParameters(aperture);
            TopRoundedWindow additionalTopRoundedWindow = aperture as TopRoundedWindow;
            //определяем, соответствует ли полученный объект требуемому классу
            if (additionalTopRoundedWindow == null)
            {
                return;
            }
            // The arc height is copied through the property, which updates the target's ratio and
            // rebuilds its shape.
            additionalTopRoundedWindow.RoundedPartHeight = RoundedPartHeight;
        }

        #region Geometry
        /// <summary>
        /// A bottom handle uses the inherited height. Any other position is two thirds up the
        /// straight part: MinY 800, height 1500 and arch 600 give 800 + 600 = 1400.
        /// </summary>
        protected override double GetHandleHeight()
        {
            if (HandlePosition == WindowHandlePositions.Bottom)
            {
                return base.GetHandleHeight();
            }
            Rectangle2D r = Shape.GetBounds();
            double h = Height - RoundedPartHeight;
            return r.MinY + 2 * h / 3;
        }
        protected override void ConstructHandlesGeometry()
        {
            if (HandlePosition == WindowHandlePositions.Bottom)
            {
                base.ConstructHandlesGeometry();
                return;
            }
            const double percentViewable = 10;
            // Handles are dropped when the straight part is under 10% of the height; a 1400 arch
            // on a 1500 window leaves 100, about 6.7%.
            if ((Height - RoundedPartHeight) * 100 / Height < percentViewable)
            {
                WindowHandle1 = null;
                WindowHandle2 = null;
                return;
            }
            base.ConstructHandlesGeometry();
        }
        /// <summary>
        /// Places two hinge connectors on a plane whose normal is the base plane's OrtY. The plane
        /// is pushed half the outer frame thickness plus 5 toward the opening side.
        /// </summary>
        protected override void ConstructConnectors()
        {
            Connectors = new List<ApertureConnector>();
            if (BasePlane == null)
            {
                return;
            }
            var plane = new global::Priteza.Geom3D.Plane(BasePlane.BasePoint, BasePlane.OrtY);
            var dy = OuterFrameThickness / 2 + 5.0;
            if(OpeningDirection == OpeningDirections.Inside) { dy = -dy; }
            plane.BasePoint += BasePlane.Normal * dy;
            var bounds = Shape.GetBounds();
            // Connectors sit 5 beyond the outer frame width from the left edge, or from the right
            // edge when hinges are Left.
            double dx = bounds.MinX + OuterFrameWidth - 5.0;
            if (HingesDirection == HingesDirections.Left)
            {
                dx = bounds.MaxX - OuterFrameWidth + 5.0;
            }
            plane.BasePoint += BasePlane.OrtX * dx;
            var height = bounds.Height - RoundedPartHeight;
            // The connectors go at three quarters and one quarter of the straight part, e.g. 675
            // and 225 above MinY for a 900-high straight part.
            var localDz1 = bounds.MinY + 3.0 * height / 4.0;
            var localDz2 = bounds.MinY + 1.0 * height / 4.0;
            const double percentViewable = 10;
            // A straight part under 10% of the height, or under 160, leaves Connectors as an empty
            // list.
            if ((height * 100) / Height < percentViewable)
            {
                return;
            }
            if (height < 160.0)
            {
                return;
            }
            plane.BasePoint += plane.Normal * localDz1;
            Connectors.Add(new ApertureConnector(plane, 10.0, 40.0));
            var plane2 = plane.Clone();
            // The clone starts at the upper connector, so it is moved back by localDz1 and then up
            // by localDz2.
            plane2.BasePoint -= plane2.Normal * localDz1;
            plane2.BasePoint += plane2.Normal * localDz2;
            Connectors.Add(new ApertureConnector(plane2, 10.0, 40.0));
            foreach (var connector in Connectors)
            {
                connector.TextureName = HandlesTexture;
            }
        }
        #endregion

        #region Serialization
        protected TopRoundedWindow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // Only the arch height is stored; when it is NaN, the ratio keeps its
            // field-initializer default of 0.4.
            m_roundedPartHeight = info.GetDouble("m_roundedPartHeight");
            if (!Double.IsNaN(m_roundedPartHeight))
            {
                RoundedPart = (m_roundedPartHeight * 100 / Height) / 100;
            }
        }
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_roundedPartHeight", m_roundedPartHeight);
        }
        #endregion

        #region Cloning
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TopRoundedWindow(this, mapDict);
        }
        private TopRoundedWindow(TopRoundedWindow s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // Both fields are copied as they are, so a NaN in either is derived later just as in
            // the source.
            m_roundedPartHeight = s.m_roundedPartHeight;
            m_roundedPartValue = s.m_roundedPartValue;
        }
        #endregion
    }
}
