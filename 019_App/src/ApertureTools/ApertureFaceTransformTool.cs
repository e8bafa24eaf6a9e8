/*
 * Transform tool for an aperture shown on a face view, working on the view's current
 * aperture-on-face object. Activation needs such an object and refuses the front half of a hole.
 * Each edited shape is checked against the aperture's minimum width and a minimum height that
 * depends on the aperture kind before the base check runs. The same minimum width serves as the
 * minimum side size. Rotation is off and the distance-to-ceiling dimension is on.
 */
namespace ApertureTools
{
    using System;
    using System.Drawing;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom3D;
    using Priteza.Framework;
    using Priteza.Framework.UI;
    using Priteza.Framework.UI.Tools;
    using Priteza.Framework.UI.Tools.Create;
    using Priteza;
    using Priteza.Framework.UI.Graphics;
    using System.Windows;
    using Priteza.Datamodel.Common;
    using Priteza.Datamodel.DraftElements.Dimensions;
    using Priteza.Datamodel.Architect;
    using System.Windows.Media;
    using System.Windows.Media.TextFormatting;
    using Priteza.Framework.UI.Tools.Transform;
    using Priteza.Datamodel.DraftElements;
    using System.CodeDom;
    using Priteza.Datamodel.Architect.Dimensions;
    using Priteza.Framework.UI.Auxiliary;
    using Priteza.Datamodel;
    using Priteza.Framework.UI.Tools.Select;
    using Priteza.Framework.Skin;
    using Priteza.Framework.UI.Tools.Snaping;

    public partial class ApertureFaceTransformTool : TransformObjectTool
    {
        public override string InternalDescription
        {
            get { return "Transform Aperture On Face Tool"; }
        }

        public ApertureFaceTransformTool(PritezaToolManager pritezaToolManager) : base(pritezaToolManager)
        {
        }

        protected BaseFaceView FaceView => this.View as BaseFaceView;

        protected override bool CheckCorrect()
        {
            if (Get.CurAperture != null)
            {
                //  Проверить изменилась ли ширина проёма в меньшую сторону, если да, то минимальный допустимый размер
                if (this.EditableShape.Width < Get.CurAperture.MinSize)
                {
                    return false;
                }
                // The shape's thickness is compared with a minimum height: the door minimum for
                // doors, the window minimum for windows and 50 for any other aperture. Example: a
                // window below the window minimum fails without reaching the base check.
                bool f1 = Get.CurAperture is DoorAperture;
                bool f2 = Get.CurAperture is WindowAperture;

                double mh = double.NaN;

                if (f1)
                    mh = (double)ApertureConstructor.MinimumDoorHeight;
                else if (f2)
                    mh = (double)ApertureConstructor.MinimumWindowHeight;
                else
                    mh = 50;

                if (!double.IsNaN(mh))
                {
                    if (this.EditableShape.Thickness < mh)
                    {
                        return false;
                    }
                } 
            }
            return base.CheckCorrect();
        }

        protected override double MinSideSize
        {
            get
            {
                // Falls back to the base minimum only when there is no current aperture.
                if (Get.CurAperture != null)
                {
                    return Get.CurAperture.MinSize;
                }
                return base.MinSideSize;
            }
        }

        public override bool CanActivate
        {
            get
            {
                // Null when the view is not a face view or has no current aperture on face, and
                // then the tool cannot start.
                Priteza.Framework.UI.Auxiliary.ApertureOnFace apertureOnFace = this.FaceView?.CurrentApertureOnFace;
                if (apertureOnFace == null)
                {
                    return false;
                }
                Aperture aperture = apertureOnFace.HalfAperture.Aperture;
                if (aperture is Hole && apertureOnFace.HalfAperture == aperture.FrontHalf)
                {
                    return false;
                }
                return true;
            }
        }

        protected Priteza.Framework.UI.Auxiliary.ApertureOnFace TargetFace
        {
            // Kept in OriginalObject, so it reads null when the transformed object is not an
            // aperture on face.
            get { return this.OriginalObject as Priteza.Framework.UI.Auxiliary.ApertureOnFace; }
            set { this.OriginalObject = value; }
        }

        private void SetCorrectHotPoints(HotPointTypes types)
        {
            foreach (HotPoint point in this.HotPoints.HotPoints)
            {
                // A hot point is disabled when its type holds every flag in types; passing no
                // flags matches and disables every point.
                if ((point.Type & types) == types)
                {
                    point.Enabled = false;
                }
            }
        }

        public override bool EnableRotate
        {
            get
            {
                return false;
            }
        }

        protected override bool EnabledDimensionDistanceToCeiling
        {
            get
            {
                return true;
            }
        }
    }
}
