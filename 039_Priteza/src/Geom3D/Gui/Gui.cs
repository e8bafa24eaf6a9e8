/*
 * Holds a coloured cone primitive, described by apex, base centre, radius and segment count. Also
 * holds a general-purpose GUI element whose primitive list callers fill and empty directly.
 */
using System.Collections.Generic;
using System.Drawing;

using Priteza.Datamodel.Priteza.Geom3D.GUI;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom3D.Objects3d;

using Priteza.Datamodel.Common;
using GalmeRel;

namespace Priteza.Geom3D.Gui
{
    public class ColoredCone3DPrimitive : GuiPrimitive
    {
        // vershyna konusa
        public Point3D ApexPoint { get; set; }

        // centr osnovi konusa
        public Point3D BasePoint { get; set; }

        public float BaseRadius { get; set; }

        public int NumberSegments { get; set; }

        public Color Color { get; set; }

        public bool IsVisibleBehindObjectsInSpace { get; set; }

        public override int GetHashCode()
        {
            // Folds the six cone properties with the 17/23 pattern but never calls
            // base.GetHashCode, so the enabled flag, ZOrder and other shared settings leave this
            // hash unchanged.
            return (((((17 * 23 + ApexPoint.GetHashCode()) * 23 + BasePoint.GetHashCode()) * 23 + BaseRadius.GetHashCode()) * 23 + NumberSegments.GetHashCode()) * 23 +
                Color.GetHashCode()) * 23 + IsVisibleBehindObjectsInSpace.GetHashCode();
        }
    }

    public class CustomGuiElement : GuiElement
    {
        public override IList<GuiPrimitive> Primitives
        {
            // Returns the live backing list, so edits made through this IList change the element
            // just as AddPrimitive does.
            get { return m_primitivesList; }
        }

        private readonly List<GuiPrimitive> m_primitivesList = new List<GuiPrimitive>();

        public CustomGuiElement(string name)
            : base(name)
        {
        }

        public void AddPrimitive(GuiPrimitive primitive)
        {
            m_primitivesList.Add(primitive);
        }

        public bool RemovePrimitive(GuiPrimitive primitive)
        {
            // Removes only the first matching entry and returns false when there is none.
            return m_primitivesList.Remove(primitive);
        }

        public void RemoveAllPrimitives()
        {
            m_primitivesList.Clear();
        }
    }
}
