/*
 * Shows a single image in a View that works in pixel mode, and offers a fixed list of zoom factors
 * as its best view sizes. Setting Image either fits the view to the image or corrects the
 * scrollers to the image bounds, padded by one unit on every side. Painting lays an optional
 * checkerboard hatch over the client rectangle, then draws the image at the origin through
 * m_graphic2D. The constructor runs InitializeComponents first, because it creates the container
 * that Dispose releases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    public class ImageView : View
    {
        #region Constructors

        public ImageView()
        {
            InitializeComponents();
            InitializeMyComponents();

            EnableDrawGrid = false;
            // AutoScale starts true, so assigning Image later calls FitToAll rather than
            // CorrectScrollers.
            AutoScale = true;
        }

        private void InitializeMyComponents()
        {
            // Zoom factors are stored in ascending order, from 0.25 up to 10.0, as boxed doubles
            // in a non-generic list.
            ArrayList zoomValues = new ArrayList();
            zoomValues.Add(0.25);
            zoomValues.Add(0.50);
            zoomValues.Add(1.0);
            zoomValues.Add(2.0);
            zoomValues.Add(3.0);
            zoomValues.Add(5.0);
            zoomValues.Add(10.0);
            zoomValuesField = zoomValues;
        }

        #endregion

        #region Fields

        private IList zoomValuesField;
        private Image imageField;
        private bool useCheckboardBackground = true;

        private System.ComponentModel.Container components = null;

        #endregion

        #region Properties

        public override IList BestViewSizes
        {
            get
            {
                // Returns the stored list itself, so a caller that changes it changes the zoom
                // steps of this view.
                return zoomValuesField;
            }
        }

        protected override bool PixelMode
        {
            get
            {
                return true;
            }
        }

        public Image Image
        {
            get { return imageField; }
            set
            {
                imageField = value;
                // Every assignment, including null, recomputes the view: it fits to the whole
                // image, or keeps the scale and only resizes the scroll range to MercenaryArea.
                if (AutoScale)
                    FitToAll();
                else
                    CorrectScrollers(MercenaryArea);
            }
        }

        public override Priteza.Geom2D.Shapes.Rectangle2D MercenaryArea
        {
            get
            {
                if (Image == null)
                    return null;
                // One unit of padding on each side, e.g. a 100x50 image gives the rectangle (-1,
                // -1, 102, 52).
                double deltaBounds = 1;
                return new Priteza.Geom2D.Shapes.Rectangle2D(-deltaBounds, -deltaBounds, Image.Width + deltaBounds * 2, Image.Height + deltaBounds * 2);
            }
        }

        [Description("Indicates whether to draw checkboard on the background of the image")]
        [Category("Appearance")]
        public bool UseCheckboardBackground
        {
            get { return useCheckboardBackground; }
            set { useCheckboardBackground = value; }
        }

        #endregion

        #region Paintings Handling

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (UseCheckboardBackground)
            {
                // The hatch is filled after base.OnPaint, so it covers the whole client rectangle;
                // the image is then drawn on top at (0, 0).
                Brush brush = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.White);
                e.Graphics.FillRectangle(brush, ClientRectangle);
                brush.Dispose();
            }
            if (Image != null)
                m_graphic2D.DrawImage(Image, 0, 0);
        }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // components is the container created in InitializeComponents; it is released only on
            // an explicit dispose.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponents()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
