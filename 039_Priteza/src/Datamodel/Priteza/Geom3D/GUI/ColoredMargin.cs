/*
 * A GUI element that draws four rectangles along the left, right, top and bottom edges of a width
 * × height view. SetMargin must be called before drawing: until then the four fields are null, and
 * Primitives returns an array of nulls. Each access to Primitives builds a new array from the
 * current fields.
 */
using Priteza.Geom3D.Gui;
using GalmeRel;

namespace Priteza.Datamodel.Priteza.Geom3D.GUI
{
    /// <summary>
    /// 2D element representing colored margins around the view
    /// </summary>
    public class ColoredMargin : GuiElement
    {

        #region Public Properties
        /// <summary>
        /// List of Primitives belonged to the gui element
        /// </summary>
        public override System.Collections.Generic.IList<GuiPrimitive> Primitives
        {
            get
            {
                return new GuiPrimitive[] { m_leftRectangle2DPrimitive, m_rightRectangle2DPrimitive , m_topRectangle2DPrimitive, m_bottomRectangle2DPrimitive};
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Set the sizes of the four margin rectangles
        /// </summary>
        public void SetMargin(int left, int right, int top, int bottom, int width, int height)
        {
            // Every strip uses the same color value (0,0,0,1). Only the sizes vary.
            Float4 color = new Float4(0.0f, 0.0f, 0.0f, 1f);

            m_leftRectangle2DPrimitive = new Rectangle2DPrimitive(0, 0, left, height, color)
            {
                BlendingMode = GuiBlendingMode.AlphaBlend
            };
            // The right strip is passed its start and end x. For width 800 and right 50 the
            // arguments are 750, 0, 800, height.
            m_rightRectangle2DPrimitive = new Rectangle2DPrimitive(width-right, 0, width, height, color)
            {
                BlendingMode = GuiBlendingMode.AlphaBlend
            };
            // The top and bottom strips span the full width, so they overlap the ends of the left
            // and right strips at the corners.
            m_topRectangle2DPrimitive = new Rectangle2DPrimitive(0, 0, width, top, color)
            {
                BlendingMode = GuiBlendingMode.AlphaBlend
            };
            m_bottomRectangle2DPrimitive = new Rectangle2DPrimitive(0, height-bottom, width, height, color)
            {
                BlendingMode = GuiBlendingMode.AlphaBlend
            };
          }
        #endregion

        #region Private Variables
        Rectangle2DPrimitive m_leftRectangle2DPrimitive;
        Rectangle2DPrimitive m_rightRectangle2DPrimitive;
        Rectangle2DPrimitive m_topRectangle2DPrimitive;
        Rectangle2DPrimitive m_bottomRectangle2DPrimitive;
        #endregion

        public ColoredMargin(string name):base(name)
        {
            Description = "This GUI uses to show user margin area";
        }
    }
}
