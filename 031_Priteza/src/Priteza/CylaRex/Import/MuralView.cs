using System.Drawing;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI;
using Priteza.Geom2D.Shapes;

namespace Priteza.CylaRex.Import
{
    /// <summary>
    /// Plan preview of the murals of an imported group: each mural's outline on the ground,
    /// filled, with the view fitted to the group.
    /// </summary>
    public class MuralView : ViewEx
    {
        private GroupObject m_group;

        public MuralView()
        {
            this.IsInvertedCoordSystem = true;
            this.CenteringView = true;
            this.EnableDrawGrid = false;
        }

        public void SetGroup(GroupObject group)
        {
            m_group = group;
            Invalidate();
        }

        /// <summary>
        /// The bounds of all mural outlines, or null while there is no group or no mural.
        /// </summary>
        public override Rectangle2D MercenaryArea
        {
            get
            {
                Rectangle2D area = null;
                if (m_group == null)
                    return null;
                foreach (Mural mural in m_group.Murals)
                {
                    Area shape = mural.GetShapeOnGround();
                    if (shape == null || shape.IsEmpty())
                        continue;
                    if (area == null)
                        area = shape.GetBounds();
                    else
                        area.Add(shape.GetBounds());
                }
                return area;
            }
        }

        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();
            if (m_group == null)
                return;
            foreach (Mural mural in m_group.Murals)
            {
                Area shape = mural.GetShapeOnGround();
                if (shape != null && !shape.IsEmpty())
                    m_graphic2D.DrawShape(shape, Pens.Black, Brushes.LightGray);
            }
        }
    }
}
