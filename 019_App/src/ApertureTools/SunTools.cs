/*
 * Hit-tests the sun icon so it can be picked in a face view and in a plan view. Both tools work
 * the same way. They project the sun's location into the view, build a rectangle of the icon's
 * size centred on that projection, and return the document's sun when the point falls inside.
 * Snapping is turned off for both tools. The face tool also ignores a hidden sun.
 */
using System;
using Priteza.Framework.UI.Tools;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureTools
{
    public class SunOnFaceSelectTool : SimpleSelectTool
    {
        public SunOnFaceSelectTool(ToolManager toolManager) : base(toolManager) { }
        public BaseFaceView FaceView
        {
            get { return View as BaseFaceView; }
        }

        /// <summary>
        /// Snapping is turned off so the sun icon follows the cursor exactly.
        /// </summary>
        public override bool EnableSnaping
        {
            get { return false; }
        }

        public override bool IsReadyForStartEdit(Point2D p)
        {
            // Editing can start whenever the lookup finds anything, including the base tool's
            // fallback object, not only the sun.
            return GetBackgroundObject(p) != null;
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            if (Get.Document == null)
                return null;
            if (Get.Document.Sun.Visible == false)
                return null;
            // The projection is mapped with Transform, shifted by half the icon size, then mapped
            // back with TransformCursorPosition. This gives the icon's corner in the projection's
            // coordinates, with the offset applied in the view's units.
            Point2D mLocationProjection = SunUtils.GetLocationProjectionOnFace(Get.Document.Sun, FaceView.Face);
            Rectangle2D rect = SunUtils.GetSunIconBounds();
            Point2D mSunTransform = FaceView.Transform(mLocationProjection);
            mSunTransform += new Vector2D(-rect.Width / 2, -rect.Height / 2);
            mSunTransform = FaceView.TransformCursorPosition(mSunTransform);
            // The width and height are twice the distance from that corner to the projection, so
            // the rectangle is centred on the sun. For example, a projection at (100, 50) with its
            // corner at (90, 45) gives a 20 by 10 rectangle starting at (90, 45).
            Rectangle2D mLoacationBounds = new Rectangle2D(mSunTransform.X, mSunTransform.Y, Math.Abs(mLocationProjection.X - mSunTransform.X) * 2, Math.Abs(mLocationProjection.Y - mSunTransform.Y) * 2);
            if (mLoacationBounds.Contains(p))
                return Get.Document.Sun;
            return base.GetBackgroundObject(p);
        }
    }
    public class SunOnGroundSelectTool : SimpleSelectTool
    {
        public SunOnGroundSelectTool(ToolManager toolManager) : base(toolManager) { }
        public override bool EnableSnaping
        {
            get { return false; }
        }
        public override bool IsReadyForStartEdit(Point2D p)
        {
            return GetBackgroundObject(p) != null;
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            if (Get.Document == null)
                return null;
            // Unlike the face tool, this one does not check the sun's Visible flag. It uses the
            // plan projection of the sun and the same centred-rectangle test.
            Point2D mLocationProjection = SunUtils.GetLocationProjection2D(Get.Document.Sun);
            Rectangle2D rect = SunUtils.GetSunIconBounds();
            Point2D mSunTransform = View.Transform(mLocationProjection);
            mSunTransform += new Vector2D(-rect.Width / 2, -rect.Height / 2);
            mSunTransform = View.TransformCursorPosition(mSunTransform);
            Rectangle2D mLoacationBounds = new Rectangle2D(mSunTransform.X, mSunTransform.Y, Math.Abs(mLocationProjection.X - mSunTransform.X) * 2, Math.Abs(mLocationProjection.Y - mSunTransform.Y) * 2);
            if (mLoacationBounds.Contains(p))
                return Get.Document.Sun;
            return base.GetBackgroundObject(p);
        }
        /// <summary>
        /// The view is not redrawn when this tool activates.
        /// </summary>
        public override bool InvalidateViewOnActivating
        {
            get
            {
                return false;
            }
        }
    }
}
