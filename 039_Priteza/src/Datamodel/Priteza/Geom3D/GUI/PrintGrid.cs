/*
 * Draws two horizontal and two vertical one-pixel, half-transparent black lines that split the
 * printable part of the view into thirds. CalculateGrid must run before Primitives is read, since
 * it creates the four line primitives; Primitives returns a new array of them on each read.
 * Comparing the view's aspect ratio with the print size's decides whether the curtain bounds are
 * treated as bands above and below the printable area or to its left and right.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalmeRel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Datamodel.Architect.Connectors;
using Material = Priteza.Datamodel.Materials.Material;
using RoomObject = Priteza.Datamodel.Architect.RoomObject;

namespace Priteza.Datamodel.Priteza.Geom3D.GUI
{
	public class PrintGrid : GuiElement
	{
		private Rectangle2DPrimitive m_horizontalLinePrimitive1;
		private Rectangle2DPrimitive m_horizontalLinePrimitive2;
		private Rectangle2DPrimitive m_verticalLinePrimitive1;
		private Rectangle2DPrimitive m_verticalLinePrimitive2;

        public override IList<GuiPrimitive> Primitives
		{
			get
			{
				return new GuiPrimitive[] { m_horizontalLinePrimitive1, m_horizontalLinePrimitive2, m_verticalLinePrimitive1, m_verticalLinePrimitive2 };
			}
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintGrid"/> class.
		/// </summary>
		/// <param name="name">Element name</param>
		public PrintGrid(string name)
            : base(name)
		{
		}

        public void CalculateGrid(System.Drawing.Size size, int width, int height, GalmeRel.Rectangle printCurtainsTopLeftBounds)
        {
            int printWidth = size.Width;
            int printHeight = size.Height;
            float printFormatRatio = ((float)printWidth)/printHeight;
            // A view narrower than the print format (a lower width/height ratio) treats the
            // curtains as top and bottom bands. For example, a 3000×2000 print (1.5) with a
            // 1200×1000 view (1.2) takes this branch.
            if (((float)width)/(float)height < printFormatRatio)
            {
                // With a curtain height of 100, the printable height is 800 and the interval is
                // 266 after integer division, so the horizontal lines sit at y 366 and 632 across
                // the full width.
                int realHeight = height - (int)(printCurtainsTopLeftBounds.Height * 2);
                int intervalHeight = realHeight/3;

                m_horizontalLinePrimitive1 = new Rectangle2DPrimitive(0, intervalHeight + printCurtainsTopLeftBounds.Height,
                                                                      width, 1, new Float4(0f, 0f, 0f, 0.5f));
                m_horizontalLinePrimitive2 = new Rectangle2DPrimitive(0, m_horizontalLinePrimitive1.Y + intervalHeight,
                                                                      width, 1, new Float4(0f, 0f, 0f, 0.5f));
                int realWidth = (int)(width);
                int intervalWidth = realWidth / 3;
                // Vertical lines sit at width/3 steps (400 and 800 for a width of 1200), start one
                // pixel above the band edge and run realHeight + 1.
                m_verticalLinePrimitive1 = new Rectangle2DPrimitive(intervalWidth, printCurtainsTopLeftBounds.Height - 1, 1,
                                                                      realHeight + 1, new Float4(0f, 0f, 0f, 0.5f));
                m_verticalLinePrimitive2 = new Rectangle2DPrimitive(m_verticalLinePrimitive1.X + intervalWidth, printCurtainsTopLeftBounds.Height - 1, 1,
                                                                      realHeight + 1, new Float4(0f, 0f, 0f, 0.5f));
            }
            else
            {
                // Otherwise the curtains are left and right bands: the printable width loses twice
                // the curtain width, and vertical lines are offset by it and span the full height.
                int realWidth = (int)(width - printCurtainsTopLeftBounds.Width * 2);
                int intervalWidth = realWidth / 3;

                m_verticalLinePrimitive1 = new Rectangle2DPrimitive(intervalWidth + printCurtainsTopLeftBounds.Width, 0,
                                                                      1, height, new Float4(0f, 0f, 0f, 0.5f));
                m_verticalLinePrimitive2 = new Rectangle2DPrimitive(m_verticalLinePrimitive1.X + intervalWidth, 0,
                                                                      1, height, new Float4(0f, 0f, 0f, 0.5f));
                int realHeight = (int)(height);
                int intervalHeight = realHeight / 3;
                // Horizontal lines, at height/3 steps, start one pixel left of the printable area
                // and span its width plus one.
                m_horizontalLinePrimitive1 = new Rectangle2DPrimitive(printCurtainsTopLeftBounds.Width-1, intervalHeight,
                                                                      width - (int)(printCurtainsTopLeftBounds.Width * 2)+1, 1, new Float4(0f, 0f, 0f, 0.5f));
                m_horizontalLinePrimitive2 = new Rectangle2DPrimitive(printCurtainsTopLeftBounds.Width-1, m_horizontalLinePrimitive1.Y + intervalHeight,
                                                                      width - (int)(printCurtainsTopLeftBounds.Width * 2) + 1, 1, new Float4(0f, 0f, 0f, 0.5f));
            }
        }
    }
}
