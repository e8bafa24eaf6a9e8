/*
 * Draws a list of underlay layers in a view, outlining visible layers in blue and hidden ones in
 * dark gray. Assigning Layers requests a repaint. MercenaryArea reports the combined bounds of
 * every layer path, and DrawFrontLayer does the painting. Both treat a null list as nothing to
 * show.
 */
namespace Priteza.Framework.UI
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using Priteza.Datamodel.Additional;
    using Priteza.Geom2D.Shapes;
    using Priteza.Framework.UI.Graphics;

    /// <summary>
    /// The class for editing layers
    /// </summary>
    public class ViewEditLayer : ViewEx
    {
        /// <summary>
        /// The edited shape
        /// </summary>
        private GeneralPath _shape;

        private List<UnderlayDxfLayer> _Layers;
        private IContainer components;

        /// <summary>
        /// Konstruktor třídy
        /// </summary>
        public ViewEditLayer()
        {
            // Creates the components container first, so Dispose has something to release, then
            // creates the drawing object before the scale and centering settings are applied.
            this.InitializeComponent();
            this.m_graphic2D = new Graphic2D();
            this.SetScale(2, null, true);
            this.CenteringView = true;
        }

        /// <summary>
        /// Get or set the edited shape
        /// </summary>
        public GeneralPath Shape
        {
            get { return this._shape; }
            set { this._shape = value; }
        }

        public List<UnderlayDxfLayer> Layers
        {
            get { return this._Layers; }
            set
            {
                this._Layers = value;
                // Only assigning a list triggers a repaint. Adding or removing items in the
                // current list does not, so callers must assign the list again or invalidate the
                // view themselves.
                this.Invalidate();
            }
        }

        public override Rectangle2D MercenaryArea
        {
            get
            {
                Rectangle2D rec = new Rectangle2D();

                if (this.Layers == null)
                {
                    return rec;
                }

                // Hidden layers are included too, so the area covers every layer DrawFrontLayer
                // paints. With an empty list, the freshly created rectangle is returned with
                // nothing added.
                foreach (UnderlayDxfLayer item in this.Layers)
                {
                    rec.Add(item.GeneralPath.GetBounds());
                }
                return rec;
            }
        }

        /// <summary>
        /// Funkce vykreslení vrstvy
        /// </summary>
        protected override void DrawFrontLayer()
        {
            if (this.Layers == null)
            {
                return;
            }

            foreach (UnderlayDxfLayer item in this.Layers)
            {
                // Hidden layers are still drawn, only in gray, so they stay visible on screen as a
                // reference.
                if (item.Visible)
                {
                    this.m_graphic2D.DrawShape(item.GeneralPath, new Pen(Brushes.Blue, 1));
                }
                else
                {
                    this.m_graphic2D.DrawShape(item.GeneralPath, new Pen(Brushes.DarkGray, 1));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not from a finalizer, and
            // before the base view runs its own cleanup.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
