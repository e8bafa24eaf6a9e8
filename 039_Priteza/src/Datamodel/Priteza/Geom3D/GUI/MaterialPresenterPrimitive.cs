/*
 * A GUI primitive that carries a material and a color, with a hash combining both.
 */
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.Datamodel.Priteza.Geom3D.GUI
{
	public class MaterialPresenterPrimitive: GuiPrimitive
	{
        public Material Material
        {
            get; set;
        }

        public Color Color
        {
            get; set;
        }

        public override int GetHashCode()
        {
            // The hash uses 17/23 mixing and skips a null Material, so then only Color
            // contributes: 17 × 23 + Color's hash.
            var hash = 17;
            if (Material != null)
            {
                hash = hash * 23 + Material.GetHashCode();
            }
            hash = hash * 23 + Color.GetHashCode();
            return hash;
        }
	}

}
