/*
 * Builds the set of apertures on the current level whose ground footprint passes the ContainsImpl
 * test inherited from Selection. Each aperture is checked on its own, and the hits are returned as
 * an ApertureCollection.
 */
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Select
{
    /// <summary>
    /// This class describes a list of apertures that are enabled to add to a selection.
    /// </summary>
    public sealed class AperturesSelection : PritezaSelection<Aperture>
    {
        public override ICollection GetSelectedObjects()
        {
            Level lvl = Get.CurLevel;
            ApertureCollection ap = new ApertureCollection();

            // With no current level the method returns an empty collection, not null, so callers
            // can loop over the result without checking it first.
            if (lvl == null)
                return ap;

            foreach (Aperture a in lvl.Apertures)
            {
                Area apertureArea = a.ShapeOnGround;

                // Only the aperture's ShapeOnGround footprint is tested.
                if (ContainsImpl(apertureArea))
                    ap.Add(a);
            }

            return ap;
        }
    }
}
