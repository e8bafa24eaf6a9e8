/*
 * Picks the ObjectShell subclass that wraps a datamodel object by testing its runtime type in a
 * fixed order and returning a shell for the first match. The `is` checks also match derived types,
 * so an object that passes several checks gets the shell of the earliest one. Wall.Empty and
 * Edge.Empty get an EmptyObjectShell, a Region is redirected to its face, and null or any
 * unmatched object gets a StubShell.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.ObjectShells
{
    /// <summary>
    /// This factory creates ObjectShell for a given underland architect object.
    /// The factory reads the run time datatype of the inpurt object and decides deping on this which matching DependencyAgent
    /// to create.
    /// </summary>
    public class ObjectShellFactory
    {
        // Pure static class
        private ObjectShellFactory()
        {
        }

        /// <summary>
        /// Each call builds a new shell and nothing is cached, so two calls for the same object
        /// give two separate instances.
        /// </summary>
        public static ObjectShell GetShell(object obj)
        {
            // Null does not throw here; it gets a StubShell holding null, so callers always
            // receive a shell.
            if (obj == null)
            {
                return new StubShell(null);
            }
            if (obj is Priteza.Datamodel.Document.Document)
            {
                return new DocumentShell((Priteza.Datamodel.Document.Document)obj);
            }
            if (obj is Wall)
            {
                // Because obj is typed as object, == compares references, so only the Wall.Empty
                // instance itself takes this branch; any other Wall, however similar, gets a
                // WallShell.
                if (obj == Wall.Empty)
                {
                    return new EmptyObjectShell(obj);
                }
                return new WallShell((Wall)obj);
            }
            if (obj is WallKnot)
            {
                return new WallKnotShell((WallKnot)obj);
            }
            if (obj is Aperture)
            {
                return new ApertureShell((Aperture)obj);
            }
            if (obj is HalfAperture)
            {
                return new HalfApertureShell((HalfAperture)obj);
            }
            // The Mural test comes before the RoomObject and GroupObject tests, so a type that
            // passes more than one of them gets the shell listed first.
            if (obj is Mural)
            {
                return new MuralShell((Mural)obj);
            }
            if (obj is RoomObject)
            {
                return new RoomObjectShell((RoomObject)obj);
            }
            if (obj is GroupObject)
            {
                return new GroupObjectShell((GroupObject)obj);
            }
            if (obj is RoofBevel)
            {
                return new RoofBevelShell((RoofBevel)obj);
            }
            if (obj is RoofDormer)
            {
                return new RoofDormerShell((RoofDormer)obj);
            }
            if (obj is RoomFloor)
            {
                return new RoomFloorShell((RoomFloor)obj);
            }
            if (obj is RoomCeil)
            {
                return new RoomCeilShell((RoomCeil)obj);
            }
            if (obj is ConstructionFace)
            {
                return new FaceShell((ConstructionFace)obj);
            }
            if (obj is DraftElement)
            {
                return new DraftElementShell((DraftElement)obj);
            }
            if (obj is OutputablePageElement)
            {
                return new OutputablePageElementShell((OutputablePageElement)obj);
            }
            if (obj is CustomOutputPage)
            {
                return new OutputPageShell((CustomOutputPage)obj);
            }
            if (obj is Light)
            {
                return new LightShell((Light)obj);
            }
            if (obj is LandArea)
            {
                return new LandAreaShell((LandArea)obj);
            }
            // Construction is tested only after Mural, RoofBevel, RoofDormer, RoomFloor and
            // RoomCeil, so any of those that is also a Construction keeps its own shell rather
            // than a ConstructionShell.
            if (obj is Construction)
            {
                return new ConstructionShell((Construction)obj);
            }
            if (obj is Edge)
            {
                // As with Wall.Empty, this is a reference comparison against the Edge.Empty
                // instance.
                if (obj == Edge.Empty)
                {
                    return new EmptyObjectShell(obj);
                }
                return new EdgeShell((Edge)obj);
            }
            if (obj is CornerEdge)
            {
                return new CornerEdgeShell((CornerEdge)obj);
            }
            if (obj is Material)
            {
                return new MaterialShell((Material)obj);
            }
            if (obj is TransformableGeometry)
            {
                return new TransformableGeometryObjectShell((TransformableGeometry)obj);
            }
            if (obj is Region)
            {
                // A region gets no shell of its own: the call recurses on its surface's face, so a
                // region on a ConstructionFace reports through a FaceShell. A region without a
                // surface passes null and gets StubShell(null); the (object) cast gives both
                // branches of the conditional one type.
                return GetShell(((Region)obj).Surface == null ? (object)null : ((Region)obj).Surface.Face);
            }
            if (obj is TileRegion)
            {
                return new TileRegionShell((TileRegion)obj);
            }
            if (obj is Sun)
            {
                return new SunShell((Sun)obj);
            }
            if (obj is Sky)
            {
                return new SkyShell((Sky)obj);
            }
            if (obj is Viewpoint)
            {
                return new ViewpointShell((Viewpoint)obj);
            }
            if (obj is OutputElevationData)
            {
                return new OutputElevationDataShell((OutputElevationData)obj);
            }
            if (obj is TileReuseData)
            {
                return new TileReuseDataShell((TileReuseData)obj);
            }

            // Any type not matched above is still wrapped, so GetShell never returns null.
            return new StubShell(obj);
        }
    }
}
