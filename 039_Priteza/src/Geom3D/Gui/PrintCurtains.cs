/*
 * Shades the screen areas that will be left out of a print, using two alpha-blended rectangles
 * with a fixed fill colour. Each bounds setter builds a fresh Rectangle2DPrimitive from a
 * System.Drawing.Rectangle. Each getter reads the pixel values back out of the current primitive.
 */
namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// Экран печати.
    /// Используется для отображения области, которая будет отсуствовать на печати.
    /// </summary>
    public class PrintCurtains : GuiElement
    {
        private Rectangle2DPrimitive m_topLeftPrimitive;
        private Rectangle2DPrimitive m_bottomRightPrimitive;

        public override System.Collections.Generic.IList<GuiPrimitive> Primitives
        {
            // A new two-item array is built on every read, so changes made to the returned list
            // never reach the fields. Until a bounds setter runs, its slot holds null.
            get { return new GuiPrimitive[] { m_topLeftPrimitive, m_bottomRightPrimitive }; }
        }

        public System.Drawing.Rectangle TopLeftBounds
        {
            get
            {
                // Reads from the primitive that the setter creates, so TopLeftBounds must be
                // assigned before it is read.
                return new System.Drawing.Rectangle(
                    m_topLeftPrimitive.X,
                    m_topLeftPrimitive.Y,
                    m_topLeftPrimitive.Width,
                    m_topLeftPrimitive.Height);
            }
            set
            {
                // Assigning replaces the whole primitive, so IsEnabled or any other setting made
                // on the previous one is dropped. The base constructor's defaults apply again.
                m_topLeftPrimitive =  new Rectangle2DPrimitive(
                    value.X,
                    value.Y,
                    value.Width,
                    value.Height,
                    new GalmeRel.Float4(0, 0, 0, 0.5f))
                {
                    BlendingMode = Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaBlend
                };
            }
        }

        public System.Drawing.Rectangle BottomRightBounds
        {
            get
            {
                return new System.Drawing.Rectangle(
                    m_bottomRightPrimitive.X,
                    m_bottomRightPrimitive.Y,
                    m_bottomRightPrimitive.Width,
                    m_bottomRightPrimitive.Height);
            }
            set
            {
                m_bottomRightPrimitive = new Rectangle2DPrimitive
                    (
                    value.X,
                    value.Y,
                    value.Width,
                    value.Height,
                    new GalmeRel.Float4(0,0,0,0.5f))
                {
                    BlendingMode = Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaBlend
                };
            }
        }

        public PrintCurtains(string name)
            : base(name)
        {
            Description = "This GUI uses to show user the area on screen that will be absent on print.";
        }
    }
}
