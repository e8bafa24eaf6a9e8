/*
 * Models a window with an arched, semicircle-like top and a straight base. It has no handles or
 * connectors. Its cross bars are delegated to RadialBeams, built inside the frames and centred on
 * the opening side of the frame. Frame and filling settings come from WindowAperture.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Area = Priteza.Geom2D.Shapes.Area;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Проемное заполнение - окно.
    /// </summary>
    [Serializable]
    public class SemicircleWindow : WindowAperture, IWindow
    {
        #region Initialization

        /// <summary>
        /// FillingThickness is derived from the OuterFrameThickness value present at construction
        /// and does not follow later changes to it.
        /// </summary>
        public SemicircleWindow(double width, double height)
            : base(GetShape(width, height))
        {
            ConnectorsEnabled = false;
            FillingThickness = OuterFrameThickness - 1;
        }

        /// <summary>
        /// The cubic Bezier peaks at 0.75·d, so d = 4·height/3 makes the top of the arch exactly
        /// height. For example, height 60 gives d 80 and a peak of 60 at x = width/2; ClosePath
        /// adds the straight base.
        /// </summary>
        private static Area GetShape(double width, double height)
        {
            var shape = new GeneralPath();
            shape.MoveTo(0, 0);
            var d = 4 * height / 3.0;
            shape.CurveTo(0, d, width, d, width, 0);
            shape.ClosePath();
            return new Area(shape);
        }

        #endregion

        #region Public members

        public override ApertureTypes Type
        {
            get { return ApertureTypes.SemicircleWindow; }
        }

        protected override void ConstructHandlesGeometry()
        {
            // Ручку невозможно расположить
        }

        protected override void ConstructConnectors()
        {
            // их здесь нет.
        }

        /// <summary>
        /// BasePlane must be set, since it is cloned without a check. The beams are built on a copy
        /// moved half the outer frame thickness toward the opening side, so the window's own plane
        /// stays unchanged.
        /// </summary>
        public override Object3D GetCrossBeamsGeometry()
        {
            var y = OpeningDirection == OpeningDirections.Inside ? (-OuterFrameThickness / 2) : OuterFrameThickness / 2;
            var plane = BasePlane.Clone();
            plane.BasePoint += BasePlane.Normal * y;
            // The outline is scaled by minus the widths of the enabled frames. For an outer frame
            // of 7 and an inner frame of 5 that is -12, or -7 with the inner frame off.
            double shift = 0;
            if (OuterFrameEnable)
                shift += OuterFrameWidth;
            if (InnerFrameEnable)
                shift += InnerFrameWidth;
            var newShape = ShapeScaler.ScaleShapeProtected(Shape, -shift, false);
            // The beams are a little thinner than the outer frame, and the arch depth follows the
            // inner frame.
            return new RadialBeams(newShape, plane, Location)
            {
                TextureName = InnerFrameTextureName,
                BeamsThickness = OuterFrameThickness - 0.1,
                CircleThickness = InnerFrameThickness,
                PlaceCircle = true
            }.ConstructGeometry();
        }

        #endregion
        #region Serialization

        protected SemicircleWindow(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Copying
        #region Копирование

            /// <summary>
            /// Глубоко клонирует объект. При этом структура должна быть без циклов.
            /// </summary>
            /// <returns>Клон объекта</returns>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new SemicircleWindow(this,mapDict);
        }

        private SemicircleWindow(SemicircleWindow s, IDictionary<DeepCloneable,DeepCloneable> mapDict) : base(s, mapDict) {}

        #endregion
        #endregion
    }
}
