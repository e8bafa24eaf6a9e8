/*
 * Models a round or oval window whose outline is an ellipse, and places its single handle
 * connector. The connector's axis, its side and its height depend on HandlePosition,
 * OpeningDirection, HingesDirection and the frame sizes. The rotation vector for opening is chosen
 * by the same handle rule. All other window behaviour comes from WindowAperture.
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
    public class RoundWindow : WindowAperture, IWindow
    {
        #region Initialization

        /// <summary>
        /// The outline is an ellipse fitted to a width × height box at the 2D origin.
        /// </summary>
        public RoundWindow(double width, double height)
            : base(new Ellipse2D(0, 0, width, height))
        {
        }

        #endregion

        #region Public members

        public override ApertureTypes Type
        {
            get { return ApertureTypes.RoundWindow; }
        }

        /// <summary>
        /// With a bottom handle the window turns about the plane's X axis, otherwise about its Y
        /// axis. NaN means no base plane is set yet.
        /// </summary>
        protected override Vector3D GetRotateVector()
        {
            if (BasePlane == null)
            {
                return Vector3D.NaN;
            }
            return HandlePosition != WindowHandlePositions.Bottom ? BasePlane.OrtY : BasePlane.OrtX;
        }

        #endregion

        /// <summary>
        /// Rebuilds the list on every call. Without a base plane the list is left empty.
        /// </summary>
        protected override void ConstructConnectors()
        {
            Connectors = new List<ApertureConnector>();
            if (BasePlane == null)
            {
                return;
            }
            var isHandleOnBottom = HandlePosition == WindowHandlePositions.Bottom;
            var bp = new Plane(BasePlane.BasePoint, isHandleOnBottom ? BasePlane.OrtX : BasePlane.OrtY);
            // Moves the connector off the wall plane, by half the frame thickness plus 5, toward
            // the opening side. For a thickness of 6 that is +8 for outward opening and -8 for
            // Inside.
            double normalShift = OuterFrameThickness / 2.0 + 5.0;
            if (OpeningDirection == OpeningDirections.Inside)
            {
                normalShift = normalShift * -1.0;
            }

            bp.BasePoint += BasePlane.Normal * normalShift;
            var bounds = Shape.GetBounds();
            if (isHandleOnBottom)
            {
                bp.BasePoint += BasePlane.OrtX * (bounds.MinX + bounds.Width / 2);
            }
            else
            {
                // A side handle is placed 5 inside the outer frame on the side away from the
                // hinges. For MinX 0, MaxX 100 and OuterFrameWidth 7, it goes at 2, or at 98 with
                // Left hinges.
                var x = bounds.MinX + OuterFrameWidth - 5;
                if (HingesDirection == HingesDirections.Left)
                {
                    x = bounds.MaxX - OuterFrameWidth + 5;
                }
                bp.BasePoint += BasePlane.OrtX * x;
            }

            // A bottom handle is raised along OrtY by MountingHeight + Height - OuterFrameWidth +
            // 5. A side handle is raised along the normal of the plane built on OrtY by
            // MountingHeight plus half the height.
            if (isHandleOnBottom)
            {
                var originalBp = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
                bp.BasePoint += originalBp.Normal * (MountingHeight + Height - OuterFrameWidth + 5);
            }
            else
            {
                bp.BasePoint += bp.Normal * (MountingHeight + Height / 2.0);
            }
            Connectors.Add(new ApertureConnector(bp, 10, 40));
            foreach (var connector in Connectors)
            {
                connector.TextureName = HandlesTexture;
            }
        }

        #region Serialization

        protected RoundWindow(SerializationInfo info, StreamingContext context)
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
            return new RoundWindow(this,mapDict);
        }

        private RoundWindow(RoundWindow s, IDictionary<DeepCloneable,DeepCloneable> mapDict) : base(s, mapDict) {}

        #endregion
        #endregion
    }
}
