/*
 * Creates an aperture on a construction face at a clicked position and returns an undoable
 * compound command. DoCommand first settles the target face. It uses the face it was given, or
 * starts from the current room's visible face and searches with FindTargetFace. That search tries
 * a connected face, then roof dormers and bevels above a wall, then the face itself, then its
 * slave regions. DoCommand then converts the click into the target face's coordinates, builds the
 * aperture geometry and fits it between the face and its opposite face, and places it with
 * PlaceAperture. The resolved face and the constructed aperture are stored in fields, so running
 * DoCommand again reuses them instead of searching or constructing anew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;


namespace ApertureCommands
{
    class CreateApertureCommand : ApertureCommand
    {
        /// <summary>
        /// Template for building the aperture when none is supplied; only the first constructor
        /// sets it.
        /// </summary>
        private readonly ApertureConstructor constructor;
        /// <summary>
        /// Click point in the visible face's 2D coordinates; DoCommand may shift or reproject it
        /// into the target face's coordinates, and the changed value stays in this field.
        /// </summary>
        protected       Point2D                positionWorld;

        /// <summary>
        /// Aperture to insert; null until DoCommand builds one, after which it is kept for
        /// re-execution.
        /// </summary>
        Aperture aperture;
        /// <summary>
        /// Target face; when null, DoCommand resolves it from the current room's visible face and
        /// stores the result here.
        /// </summary>
        private ConstructionFace constructionFace;

        public CreateApertureCommand(ApertureConstructor _constructor, ConstructionFace _cFace, Point2D _positionWorld) : base(CommandsStrings.CREATE_APERTURE)
        {
            constructor = _constructor;
            constructionFace = _cFace;
            positionWorld    = _positionWorld;
        }
        /// <summary>
        /// With no face given, the target is resolved at execution time from the current room's
        /// visible face.
        /// </summary>
        public CreateApertureCommand(Aperture _aperture, Point2D _positionWorld) : base(CommandsStrings.CREATE_APERTURE)
        {
            aperture         = _aperture;
            positionWorld    = _positionWorld;
        }

        public CreateApertureCommand(Aperture _aperture, ConstructionFace _cFace, Point2D _positionWorld) : base(CommandsStrings.CREATE_APERTURE)
        {
            aperture      = _aperture;
            constructionFace = _cFace;
            positionWorld = _positionWorld;
        }

        protected override Command DoCommand()
        {
            ConstructionFace cFace = constructionFace;
            ConstructionFace rfaceAll = null;

            // Without an explicit face, the click refers to the room's visible face, and the real
            // target may be another face: a connected wall, a roof bevel, a dormer or a slave
            // region.
            if (cFace == null) 
            {
                if (Get.CurRoom != null)
                {
                    rfaceAll = Get.CurRoom.CurrentVisibleFace;
                }

                if (rfaceAll == null)
                {          
                    return Command.DoNothing;
                }

                // The visible face must itself belong to an aperturable construction before any
                // search is made.
                IAperturable iApertBase = rfaceAll.Construction as IAperturable;
                if (iApertBase == null)
                {
                    return Command.DoNothing;
                }

                cFace = FindTargetFace(rfaceAll, positionWorld);
                if (cFace == null)
                {
                    return Command.DoNothing;
                }

                // Stored so a repeated execution skips the search; rfaceAll is non-null only when
                // this branch ran, and that later triggers the coordinate conversion.
                this.constructionFace = cFace;
            }

            IAperturable iAppert = cFace.Construction as IAperturable;
            if (iAppert == null)
            {
                return Command.DoNothing;
            }
 
            // The previously current aperture goes to the detach command, so undo can make it
            // current again.
            Aperture PrewAperture = CurrentLevel.CurrentAperture;

            Aperture realAppert = aperture;
            if (realAppert == null)
            {
                realAppert = ConstructApertureFromTemplate(aperture, PrewAperture, constructor);
                this.aperture = realAppert;
            }

            // An index of -1 means the construction has no face behind this one; only one-sided
            // apertures are accepted in that case.
            int oppFaceI = iAppert.GetOppositeFace(cFace.Index);
            if (oppFaceI == -1)
            {
                if (!this.aperture.IsOnesided)
                {
                    return Command.DoNothing;
                }
            }

            iAppert = cFace.Construction as IAperturable;

            Area plansArea = null;
            UndoCumulativeCommand ret;

            // Conversion happens only after a search. For roof bevels and dormers the click is
            // moved down by the wall height (Y 3.2 on a 2.7 wall becomes 0.5). For any other
            // different construction, the point is lifted to 3D on the visible surface and
            // projected onto the target surface.
            if (rfaceAll != null) 
            {
                if (iAppert is RoofBevel || iAppert is RoofDormer)
                {
                    Wall wall = ((WallFace)rfaceAll).Wall;

                    positionWorld.Y -= wall.Height;
                }
                else if (cFace.Construction != rfaceAll.Construction)
                {
                    Point3D worldPoint = rfaceAll.Surface.TransformTo3D(positionWorld);

                    positionWorld = cFace.Surface.Project(worldPoint);
                }
            }

            // Doors are refused on roof bevels and dormers.
            if (iAppert is RoofBevel || iAppert is RoofDormer)
            {
                if (realAppert is IDoor)
                {
                    return Command.DoNothing;
                }
            }

            DisableMuralDoorSills(realAppert, iAppert);

            // The shape is captured before geometry construction and applied again afterwards.
            plansArea = this.aperture.Shape;

            // Geometry is built against the fixed XY plane through the origin with the captured
            // shape, then the forced parameters are cleared by passing nulls.
            this.aperture.SetForcedParams(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), plansArea);
            this.aperture.ConstructGeometry();
            this.aperture.SetForcedParams(null, null);

            this.aperture.SetShape(plansArea);
            
            PositionAperture(realAppert);

            // A negative opposite index means the aperture has no back face to fit against.
            ConstructionFace curOppFace = oppFaceI < 0 ? null : iAppert.AllFaces[oppFaceI];
            CreateApertureCommand2.FitApertureToFaces(this.aperture, cFace, curOppFace);

            realAppert.SetOwner(iAppert, oppFaceI, cFace.Index);

            PlaceAperture(cFace, realAppert, positionWorld);

            UpdateDoorHinges(realAppert as DoorAperture);
            RegisterAperture(realAppert);
            MaterialsHelper.SetDefaultApertureHalfSurfaceMaterial(realAppert);

            CurrentLevel.CurrentAperture = realAppert;
            realAppert.Update();
            CreateApertureCommand2.UpdateDoorPlatbands(realAppert, cFace);

            ChangeManager.Invalidate(realAppert, ChangeAspect.Geometry);

            // A mounting height below 0.001 counts as standing on the floor, so the owner's
            // stacking is invalidated as well.
            if (realAppert.Owner != null && realAppert.MountingHeight < 0.001)
            {
                ChangeManager.Invalidate(realAppert.Owner, ChangeAspect.Stacking);
            }

            // The detach command is the undo step for this insertion; the portal light is created
            // and its own undo is added to the same compound command.
            ret = new UndoCumulativeCommand(this);

            ret.Insert(new DetachApertureCommand(this, CurrentLevel, realAppert, PrewAperture, false));

            ret.Insert(new CreatePortalLightCommand(realAppert).Perform());

            // Automatic tiling runs only for hollows, only with the user setting on, and only when
            // the target face's main region is filled with tiles; the fill's tiling schema is
            // cloned for the hollow.
            if (realAppert.Type == ApertureTypes.Hollow && Get.PritezaSettings.CurrentUserSettings.TileHollowAfterCreation)
            {
                TiledRegion hollowTile = cFace?.Surface?.MainRegion?.FillRegion as TiledRegion;
                if (hollowTile != null)
                {
                    TilingSchema schema = hollowTile.TilingSchema.Clone();

                    // Snapshot of the room's edges before tiling; afterwards only edges absent
                    // from the snapshot, i.e. ones added by tiling, get Update called.
                    List<Priteza.Datamodel.Architect.Edges.Edge> toUpd = new List<Priteza.Datamodel.Architect.Edges.Edge>();
                    foreach (Priteza.Datamodel.Architect.Edges.Edge edge in (List<Priteza.Datamodel.Architect.Edges.Edge>)(cFace.Room.EdgeManager.Edges))
                    {
                        toUpd.Add(edge);
                    }
                    ret.Insert(new TileApertureCommand("Tile hollow", realAppert.CurrentHalf, schema).InvokeWithUndo(true));

                    foreach (Priteza.Datamodel.Architect.Edges.Edge edge in (List<Priteza.Datamodel.Architect.Edges.Edge>)(cFace.Room.EdgeManager.Edges))
                    {
                        if (!toUpd.Contains(edge))
                        {
                            edge.Update();
                        }
                    }
                    // The tiled hollow is then fitted to the tile grid, with 30 as the last
                    // argument.
                    ret.Insert(new ApertureFitCommand("FitToTileGrid", false, realAppert.CurrentHalf, 30d).InvokeWithUndo(true));
                }
            }

            return ret;
        }

        /// <summary>
        /// Centres the aperture on the click in face coordinates and then clamps it to the bounds
        /// of the face's main region. Dormer faces instead take the dormer constructor's default
        /// aperture rectangle and skip clamping. A face without a full area leaves the aperture
        /// unchanged.
        /// </summary>
        public static void PlaceAperture(ConstructionFace cFace, Aperture realAppert, Point2D posWorld)
        {
            if (cFace.Construction is RoofDormer)
            {
                CreateRoofDormerApertureCommand.ApplyRectangleToAperture(((RoofDormer)cFace.Construction).Constructor.GetDefaultApertureSpace(), realAppert);
                return;
            }
            Area space = cFace.Surface.MainRegion.FullArea;
            if (space == null)
                return;

            RectangularShape bounds = (RectangularShape)space.GetBounds();
            double           w      = bounds.Width;
            double           h      = bounds.Height;
            double           extent = ApertureUtilities.GetApertureHorizontalExtent(cFace, realAppert);

            // Only half of the value returned by GetApertureHorizontalExtent is subtracted from X.
            realAppert.Distance = posWorld.X - extent / 2;

            // Doors keep their mounting height; other apertures are centred vertically, e.g. click
            // Y 1.5 with height 1.2 gives 0.9.
            if (realAppert is IDoor == false)
                realAppert.MountingHeight = posWorld.Y - realAppert.Height / 2;

            CreateApertureCommand2.ClampApertureToWall(realAppert, w, h);
        }

        /// <summary>
        /// Precedence: a face found by GetFaceByPositionBase. On a wall face with an available roof
        /// bevel, next a dormer containing the point, or the bevel's bottom face tested with the
        /// point moved down by the wall height. Then the face itself if its full area contains the
        /// point. Then the first slave region whose area, projected onto this face, contains it.
        /// Returns null when nothing matches.
        /// </summary>
        public static ConstructionFace FindTargetFace(ConstructionFace cFace, Point2D positionWorld)
        {
            ConstructionFace tempFace = GetFaceByPositionBase(cFace, positionWorld);

            if (tempFace != null)
            {
                return tempFace;
            }

            if (cFace is WallFace)
            {
                WallFace wFace = (WallFace)cFace;

                RoofBevel roofBevel = wFace.Wall.RoofBevel;
                if (roofBevel.IsAvailable)
                {
                    Point2D tempPoint = positionWorld;
                    tempPoint.Y -= roofBevel.Wall.Height;

                    RoofDormer containingDormer = FacesHelper.GetRoofDormerOnRoofBevel(roofBevel, positionWorld);

                    if (containingDormer != null)
                    {
                        return containingDormer.BottomFace;
                    }

                    if (roofBevel.BottomFace.Surface.MainRegion.FullArea.Contains(tempPoint))
                    {
                        return roofBevel.BottomFace;
                    }
                }
            }

            if (cFace.Surface.MainRegion.FullArea.Contains(positionWorld))
            {
                return cFace;
            }

            foreach (MainRegion rSlave in cFace.Surface.MainRegion.Slaves)
            {
                if (cFace.Surface.Project(rSlave.Surface.MainRegion.FullArea, rSlave.Surface, true).Contains(positionWorld))
                {
                    return rSlave.Surface.Face;
                }
            }

            return null;
        }

        /// <summary>
        /// Accepts the connected face under the point only if its construction is aperturable and
        /// has an opposite face. When that face's surface is not among the clicked face's slave
        /// regions, the hit construction's opposite face is returned instead of the hit face.
        /// </summary>
        private static ConstructionFace GetFaceByPositionBase(ConstructionFace cFace, Point2D positionWorld)
        {
            ConstructionFace catchResult = SelectElementCommand2.FindConnectedFace(cFace, positionWorld);

            if (catchResult == null)
                return null;

            if (catchResult.Construction is IAperturable)
            {
                IAperturable wall = (IAperturable)catchResult.Construction;

                int oppFaceI = wall.GetOppositeFace(catchResult.Index);
                bool hasUserConnection = cFace.Surface.MainRegion.Slaves.Any(x => x.Surface == catchResult.Surface);

                if (oppFaceI < 0)
                {
                    return null;
                }

                if (!hasUserConnection)
                {
                    return wall.AllFaces[oppFaceI];
                }
                
                return catchResult;
            }
            return null;
        }
    }
}
