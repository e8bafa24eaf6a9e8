using System;
using System.Drawing;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Represents special snapping point.
    /// </summary>
    public abstract class SnapEntity
    {
        /// <summary>
        /// Gets the snap entity bounds.
        /// </summary>
        /// <returns>Snap entity bounds.</returns>
        public abstract Rectangle2D GetBounds();

        /// <summary>
        /// View.
        /// </summary>
        protected View View { get; private set; }

        /// <summary>
        /// Sets the view.
        /// </summary>
        /// <param name="view">New value of view.</param>
        public void SetView(View view)
        {
            View = view;
        }

        public virtual void Draw(Graphic2D g, double scale)
        {
        }

        /// <summary>
        /// The pens are shared per instance and made on first use; the two semitransparent ones use
        /// alpha 150 of the snapping color.
        /// </summary>
        protected readonly Lazy<Pen> perimeter = new Lazy<Pen>(()=>new Pen(ColorSchema.SnappingColor,1f));
        protected readonly Lazy<Pen> perimeterHover = new Lazy<Pen>(()=>new Pen(Color.FromArgb(150, ColorSchema.SnappingColor),1.5f));
        protected readonly Lazy<Pen> perimeterLight = new Lazy<Pen>(()=>new Pen(Color.FromArgb(150,ColorSchema.SnappingColor),3));
    }
}
