/*
 * Inserts an aperture into a host element that can hold one, such as a wall, roof bevel, ceiling
 * or mural, as one undoable command. DoCommand finds the host, builds the aperture from a template
 * when none was passed in, finds its front and back construction faces, and fits the aperture to
 * them. It then sets the owner, materials, position and depth. The static helpers handle
 * searching, faces, placement and clamping, and are public or internal so other commands can reuse
 * them. Follow-up commands are gathered into an UndoCumulativeCommand that DoCommand returns;
 * every early exit returns Command.DoNothing instead.
 */
namespace ApertureCommands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DralaVan;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Apertures.Constructive;
    using Priteza.Datamodel.Architect.Apertures.Elements;
    using Priteza.Datamodel.Architect.Connectors;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Datamodel.Common;
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using static Priteza.Framework.Get;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Framework.UI.Auxiliary;
    using Priteza.Framework.Util;
    using Priteza.Framework.UI.Tools.Util;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom2D.Shapes.Tools;
    using Priteza.Geom3D;
    using Priteza.Geom3D.Objects3d;
    using Priteza.Framework.Materials;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Architect.Edges;
    using Priteza.Datamodel.Materials;
    using Priteza.Datamodel.Tiling;

    /// <summary>
    /// Command that places an aperture using one of two inputs: a constructor plus template, or a
    /// ready aperture. An optional host and an insertion point or 3D search point decide where it
    /// goes.
    /// </summary>
    public class CreateApertureCommand2 : ApertureCommand
    {
        #region Fields

        /// <summary>
        /// Null when the command was built from an ApertureConstructor. DoCommand then fills it
        /// with the constructed aperture, and later steps read this field and the local variable as
        /// the same object.
        /// </summary>
        private Aperture aperture;

        /// <summary>
        /// 2D point used to find the host and to position the aperture. Point2D.NaN means faces are
        /// taken from the aperture itself and AdjustAperturePosition does nothing.
        /// </summary>
        protected readonly Point2D InsertionPoint;

        protected const int ZeroOffset = 0;

        /// <summary>
        /// Margin ClampApertureToWall keeps from both ends and from the top of the host for doors.
        /// Doors get no bottom margin.
        /// </summary>
        protected const int DoorOffset = 50;

        /// <summary>
        /// Top margin ClampApertureToWall keeps for Hollow apertures. It is applied only when the
        /// height did not already have to be shrunk.
        /// </summary>
        protected const int HollowOffset = 50;

        /// <summary>
        /// When true, DoCommand trims the aperture depth with FitApertureDepth after positioning.
        /// CreateUnadjusted turns it off.
        /// </summary>
        private bool fitToTileGrid = true;

        #endregion

        /// <summary>
        /// Template path: no aperture and no host are given, so DoCommand builds the aperture from
        /// apertureConstructor and searches the host at insertionPoint.
        /// </summary>
        public CreateApertureCommand2(ApertureConstructor apertureConstructor, Point2D insertionPoint)
            : base(CommandsStrings.CREATE_APERTURE)
        {
            this.ApertureConstructor = apertureConstructor;
            this.InsertionPoint = insertionPoint;
            CreateLight = true;
            AutoAdjustPosition = true;
        }

        /// <summary>
        /// Same as the template path but with a known host. A portal light is created unless the
        /// host is a RoomCeil.
        /// </summary>
        public CreateApertureCommand2(ApertureConstructor apertureConstructor, IAperturable aperturable, Point2D insertionPoint)
            : base(CommandsStrings.CREATE_APERTURE)
        {
            this.ApertureConstructor = apertureConstructor;
            this.InsertionPoint = insertionPoint;
            Aperturable = aperturable;
            this.CreateLight = aperturable as RoomCeil == null;
            AutoAdjustPosition = true;
        }

        /// <summary>
        /// Ready aperture without a host. DoCommand searches the host at insertionPoint on the
        /// current level.
        /// </summary>
        public CreateApertureCommand2(Aperture aperture, Point2D insertionPoint, bool fitToTileGrid = true, bool createLight = true, bool autoAdjustPosition = true)
            : base(CommandsStrings.CREATE_APERTURE)
        {
            this.aperture = aperture;
            this.InsertionPoint = insertionPoint;
            this.fitToTileGrid = fitToTileGrid;
            CreateLight = createLight;
            AutoAdjustPosition = autoAdjustPosition;
        }

        /// <summary>
        /// The host is searched by 3D bounding-box containment at searchPoint3D. insertionPoint is
        /// still used for faces and position.
        /// </summary>
        public CreateApertureCommand2(Aperture aperture, Point2D insertionPoint, Point3D searchPoint3D, bool createLight = true, bool autoAdjustPosition = true)
           : base(CommandsStrings.CREATE_APERTURE)
        {
            this.aperture = aperture;
            InsertionPoint = insertionPoint;
            this.SearchAperturablePoint3D = searchPoint3D;
            CreateLight = createLight;
            AutoAdjustPosition = autoAdjustPosition;
        }

        public CreateApertureCommand2(Aperture aperture, IAperturable aperturable, Point2D insertionPoint, bool createLight = true)
            : base(CommandsStrings.CREATE_APERTURE)
        {
            this.aperture = aperture;
            this.InsertionPoint = insertionPoint;
            Aperturable = aperturable;
            CreateLight = createLight;
            AutoAdjustPosition = true;
        }

        /// <summary>
        /// InsertionPoint is NaN here. Faces therefore come from the aperture's own
        /// BackAperturableFace and FrontAperturableFace, and the aperture keeps its current
        /// Distance and MountingHeight.
        /// </summary>
        public CreateApertureCommand2(Aperture aperture, IAperturable aperturable)
            : base(CommandsStrings.CREATE_APERTURE)
        {
            this.aperture = aperture;
            this.Aperturable = aperturable;
            this.InsertionPoint = Point2D.NaN;
            CreateLight = true;
            AutoAdjustPosition = true;
        }

        /// <summary>
        /// Chains to the four-argument overload and then overrides its AutoAdjustPosition of true.
        /// </summary>
        public CreateApertureCommand2(Aperture aperture, IAperturable aperturable, Point2D insertionPoint, bool createLight, bool autoAdjustPosition)
            : this(aperture, aperturable, insertionPoint, createLight)
        {
            this.AutoAdjustPosition = autoAdjustPosition;
        }

        /// <summary>
        /// Chains to the four-argument overload, then sets both the position adjustment and the
        /// depth fitting flags.
        /// </summary>
        public CreateApertureCommand2(Aperture aperture, IAperturable aperturable, Point2D insertionPoint, bool fitToTileGrid, bool createLight, bool autoAdjustPosition)
            : this(aperture, aperturable, insertionPoint, createLight)            
        {
            AutoAdjustPosition = autoAdjustPosition;
            this.fitToTileGrid = fitToTileGrid;
        }

        /// <summary>
        /// Keeps automatic position correction and light creation, but skips depth trimming,
        /// because fitToTileGrid is set after construction.
        /// </summary>
        public static CreateApertureCommand2 CreateUnadjusted(Aperture aperture, IAperturable aperturable, Point2D insertionPoint)
        {
            return new CreateApertureCommand2(aperture, aperturable, insertionPoint, true) { fitToTileGrid = false };
        }

        #region Properties

        /// <summary>
        /// NaN means DoCommand uses the 2D search at PlacementPoint instead of the 3D one.
        /// </summary>
        private Point3D SearchAperturablePoint3D { get; } = Point3D.NaN;

        /// <summary>
        /// Host element. It may be null, in which case DoCommand searches for one.
        /// </summary>
        private IAperturable Aperturable { get; }

        private bool CreateLight { get; }

        private bool AutoAdjustPosition { get; }

        protected ApertureConstructor ApertureConstructor { get; }

        /// <summary>
        /// Returns InsertionPoint unchanged. Every placement and face lookup reads it through this
        /// property.
        /// </summary>
        protected Point2D PlacementPoint
        {
            get
            {
                return this.InsertionPoint;
            }
        }

        #endregion

        protected override Command DoCommand()
        {
            // Collects every follow-up command, so one undo reverts the owner, tiling, detach,
            // sill and light steps together.
            UndoCumulativeCommand cc = new UndoCumulativeCommand(this);
            IAperturable aperturable = this.Aperturable;

            // No host given: the 3D search point wins when set, otherwise the 2D placement point
            // is used.
            if (aperturable == null)
            {
                aperturable = !this.SearchAperturablePoint3D.IsNaN()
                                  ? FindAperturableAtPoint3D(ApertureCommand.CurrentLevel, this.SearchAperturablePoint3D)
                                  : FindAperturableAtPoint(ApertureCommand.CurrentLevel, this.PlacementPoint);
            }
            else if (aperturable.Level == null)
            {
                // A given wall with no Level is swapped for the wall on the current level with the
                // same ID. If none matches, the detached wall is kept.
                Wall wall = aperturable as Wall;
                if (wall != null)
                {
                    foreach (Wall w in ApertureCommand.CurrentLevel.Walls)
                    {
                        if (w.ID == wall.ID)
                        {
                            aperturable = w;
                            break;
                        }
                    }
                }
            }

            // Both search functions can return null, for example on an empty level, and nothing is
            // created then.
            if (aperturable == null)
            {
                return Command.DoNothing;
            }

            // The level's current aperture serves as the template when building a new aperture. It
            // is also handed to the DetachApertureCommand at the end.
            var app = ApertureCommand.CurrentLevel.CurrentAperture;

            var aperture = this.aperture;

            // Non-null only when a ready aperture was passed in. Its per-face textures are then
            // captured before SetOwner and restored after it, instead of applying the defaults.
            List<Tuple<int, List<TexturedRegion>>> halfsApertureMaterial = this.aperture == null ? null : new List<Tuple<int, List<TexturedRegion>>>();
            if (aperture == null)
            {
                aperture = ApertureCommand.ConstructApertureFromTemplate(this.aperture, app, this.ApertureConstructor);
                this.aperture = aperture;
            }
            
            // Door apertures are never put into roof bevels.
            if (aperturable is RoofBevel && aperture is IDoor)
            {
                return Command.DoNothing;
            }

            // zjistim strany, ve kterych natvorim otvor pokud je pouzit, nebo predpokladam, ze otvor uz je natvoren
            ConstructionFace frontFace, backFace;
            // With a placement point the faces come from the host at that point. Without one, the
            // aperture is assumed to already know its faces.
            if (!this.PlacementPoint.IsNaN())
            {
                GetApertureFacesAt(aperturable, this.PlacementPoint, out frontFace, out backFace);
            }
            else
            {
                frontFace = aperture.FrontAperturableFace;
                backFace = aperture.BackAperturableFace;
            }

            // Size fitting needs at least one face. When both are null the method later returns
            // DoNothing anyway.
            if (backFace != null || frontFace != null)
            {
                FitApertureToFaces(this.aperture, backFace, frontFace);
                
            }

            // The shape is saved so it can be put back after geometry is built with the forced
            // plane. The plane uses the ceiling surface base point for a RoomCeil host and the
            // origin otherwise, with X and Y as axes.
            Area aperturOrigianlShape =  this.aperture.Shape;

            Point3D basepoint = aperturable is RoomCeil ? ((RoomCeil)aperturable).Surface.Plane.BasePoint : Point3D.Zero;

            this.aperture.SetForcedParams(new Plane(basepoint, Vector3D.OrtX, Vector3D.OrtY), aperturOrigianlShape);
            this.aperture.ConstructGeometry();
            // The forced plane and shape are cleared right after construction, so later updates
            // use the aperture's own placement.
            this.aperture.SetForcedParams(null, null);

            bool allowChangeStyle = true;
            if (halfsApertureMaterial != null)
            {
                // Index 0 is the back half and index 1 the front half. The restore loop below
                // decodes these indexes the same way.
                RegionMaterial mainMaterial = MaterialsHelper.GetDefaultApertureHalfSurfaceMaterial(aperturable);
                halfsApertureMaterial.Add(new Tuple<int, List<TexturedRegion>>(0, this.GetCustomHalfTextures(mainMaterial, aperture.BackHalf)));
                halfsApertureMaterial.Add(new Tuple<int, List<TexturedRegion>>(1, this.GetCustomHalfTextures(mainMaterial, aperture.FrontHalf)));
            }

            this.aperture.SetShape(aperturOrigianlShape);

            ApertureCommand.PositionAperture(aperture);

            // A back face is always required. The front face may be missing only for one-sided
            // apertures.
            if (backFace == null)
            {
                return Command.DoNothing;
            }

            if (frontFace == null && !aperture.IsOnesided)
            {
                return Command.DoNothing;
            }

            // nastavim otvoru majitele a index jeho stěny

            var constructionFaceIndex = backFace.Index;
            // -1 marks a missing opposite face for a one-sided aperture.
            var oppositeConstructionFaceIndex = frontFace == null ? -1 : frontFace.Index;

            aperture.SetOwner(aperturable, oppositeConstructionFaceIndex, constructionFaceIndex);

            if (halfsApertureMaterial == null)
            {
                MaterialsHelper.SetDefaultApertureHalfSurfaceMaterial(aperture);
            }
            else
            {
                RegionMaterial mainMaterial =  MaterialsHelper.GetDefaultApertureHalfSurfaceMaterial(aperturable);
                // Faces are matched by index, so each captured list lines up with the half's
                // AllFaces after SetOwner. Null entries get the host's default half material. The
                // others get a new TexturedRegion with the captured material and UV transform.
                foreach (Tuple<int, List<TexturedRegion>> tuple in halfsApertureMaterial)
                {// prochazim jednotlive poloviny aperturu
                    HalfAperture half = tuple.Item1 == 0 ? aperture.BackHalf : tuple.Item1 == 1 ? aperture.FrontHalf : null;

                    if (half == null || tuple.Item2 == null)
                    {
                        continue;
                    }

                    for (int i = 0; i < tuple.Item2.Count; i++)
                    {
                        ConstructionFace constructionFace = half.AllFaces[i];

                        if (tuple.Item2[i] == null)
                        {
                            MaterialsHelper.SetSurfaceMaterial(constructionFace, mainMaterial);
                        }
                        else
                        {
                            MainRegion mainRegion = constructionFace.Surface.MainRegion;
                            
                            TexturedRegion texture = new TexturedRegion(tuple.Item2[i].Material);
                            texture.UVTransform = tuple.Item2[i].UVTransform;

                            mainRegion.FillRegion = texture;
                            // Any restored custom texture turns off the automatic hollow tiling
                            // further down, so it cannot overwrite the texture.
                            allowChangeStyle = false;
                        }
                    }
                }
            }

            // Position is corrected first so that depth trimming and the owner command work on the
            // final placement.
            this.AdjustAperturePosition(aperture, aperturable);
            
            if (fitToTileGrid)
            {
                FitApertureDepth(aperture, frontFace);
            }

            // Unlike the detach command below, this one is executed now and its result is recorded
            // for undo.
            cc.Insert(new ApertureOwnerCommand(aperture).Execute());
            
            ApertureCommand.DisableMuralDoorSills(aperture, aperturable);

            ApertureCommand.CurrentLevel.CurrentAperture = aperture;

            aperture.Update();

            UpdateDoorPlatbands(aperture, backFace);

            ChangeManager.Invalidate(aperture, ChangeAspect.IsShapeChanged);

            // Automatic tiling runs only for windows, when the user setting is on and no custom
            // texture was restored.
            if (allowChangeStyle &&
                aperture.Type == ApertureTypes.Window &&
                PritezaSettings.CurrentUserSettings.TileHollowAfterCreation
                )
            {
                var constructionFace = aperture.CurrentHalf?.Face;
                var tiledRegion = constructionFace?.Surface?.MainRegion?.FillRegion as TiledRegion;

                if (tiledRegion != null)
                {
                    TilingSchema tilingSchemaBackup = tiledRegion.TilingSchema.Clone();
                    // Snapshot of the room's edges before tiling, so only edges the tiling adds
                    // are updated afterwards.
                    List<Edge> edges = new List<Edge>();
                    
                    foreach (Edge edge in constructionFace.Room.EdgeManager.Edges)
                    {
                        edges.Add(edge);
                    }

                    cc.Insert(new TileApertureCommand("Tile hollow", aperture.CurrentHalf, tilingSchemaBackup).InvokeWithUndo(true));

                    foreach (Edge edge in constructionFace.Room.EdgeManager.Edges)
                    {
                        if (!edges.Contains(edge))
                        {
                            edge.Update();
                        }
                    }

                    // After tiling, the half is fitted to the tile grid with the value 30.
                    cc.Insert(new ApertureFitCommand("FitToTileGrid", false, aperture.CurrentHalf, 30d).InvokeWithUndo(true));
                }
            }

            // Added without being executed, with the previous current aperture as argument.
            cc.Insert(new DetachApertureCommand(null, ApertureCommand.CurrentLevel, aperture, app, true));

            // The sill length cut into the wall and its thickness both come from user settings.
            // The sill mural is sized from the aperture's width and depth.
            if (PritezaSettings.CurrentUserSettings.WindowSillEnabled && Priteza.Framework.ObjectShells.ConstructionShell.IsEnabledCreateWindowSill(aperture))
            {
                double lengthCutIntoWall = PritezaSettings.CurrentUserSettings.WindowSillLengthCutIntoWall;
                double thickness = PritezaSettings.CurrentUserSettings.WindowSillThickness;
                
                SideFaceConnector sc = ConnectorsHelper.GetConnectorForWindowSill(aperture, lengthCutIntoWall, thickness);

                cc.Insert(new CreateMuralFromConnectorCommand(ApertureUtilities.CreateWindowSill(aperture.Width, aperture.Depth), sc).Perform());
            }

            if (this.CreateLight)
            {
                cc.Insert(new CreatePortalLightCommand(aperture).Perform());
            }

            return cc;
        }

        /// <summary>
        /// Returns one entry per face of the half, in AllFaces order, or null when the half is
        /// null. An entry is null when the face has no textured fill, a material with an empty
        /// name, or the default material. Otherwise the face's own TexturedRegion is returned.
        /// </summary>
        private List<TexturedRegion> GetCustomHalfTextures(RegionMaterial material, HalfAperture half)
        {
            if (half == null)
            {
                return null;
            }

            List<TexturedRegion> textures = new List<TexturedRegion>();

            for (int i = 0; i < half.AllFaces.Count; i++)
            {
                TexturedRegion texturedRegion = half.AllFaces[i].Surface?.MainRegion?.FillRegion as TexturedRegion;

                // bez textury nebo s vychozim materialem se pouzije vychozi material
                bool useDefault = string.IsNullOrEmpty(texturedRegion?.Material?.Name) || texturedRegion.Material.Equals(material);

                textures.Add(useDefault ? null : texturedRegion);
            }

            return textures;
        }

        /// <summary>
        /// Walls, roof bevels and ceilings report their faces themselves. A non-vertical Mural that
        /// allows vertical apertures uses the face nearest to point as the back face and its
        /// opposite face as the front. Every other host gets two null faces, which makes DoCommand
        /// return DoNothing.
        /// </summary>
        public static void GetApertureFacesAt(IAperturable iaperturable, Point2D point, out ConstructionFace frontFace, out ConstructionFace backFace)
        {   
            if (iaperturable is Wall || iaperturable is RoofBevel || iaperturable is RoomCeil)
            {                
                iaperturable.GetApertureFaces(out frontFace, out backFace);
            }
            else if (iaperturable.EnabledVerticalAperture && iaperturable is Mural && !(iaperturable is VerticalMural))
            {
                backFace = iaperturable is Mural ? RoomShell.GetNearestMuralFace((Mural)iaperturable, point) : null;
                if (backFace == null)
                {
                    frontFace = null;
                    return;
                }

                // -1 means the mural has no face opposite the back face. Both outputs are then
                // null, not just the front one.
                int oppositeFaceIndex = iaperturable.GetOppositeFace(backFace.Index);
                if (oppositeFaceIndex == -1)
                {
                    frontFace = null;
                    return;
                }

                frontFace = iaperturable.AllFaces[oppositeFaceIndex];
            }
            else if (iaperturable.EnabledVerticalAperture)
            {
                frontFace = null;
                backFace = null;
            }
            else
            {
                frontFace = null;
                backFace = null;
            }
        }

        /// <summary>
        /// NaturalPlate stores its top and bottom as indexes into Faces, while other murals expose
        /// them directly. Hosts that are not murals get null for both.
        /// </summary>
        public static void GetBottomAndTopFaces(IAperturable iaperturable, out ConstructionFace bottomFace, out ConstructionFace topFace)
        {
            Mural mural = iaperturable as Mural;
            if (mural == null)
            {
                bottomFace = null;
                topFace = null;

                return;
            }

            NaturalPlate naturalPlate = mural as NaturalPlate;
            if (naturalPlate != null)
            {
                bottomFace = naturalPlate.Faces[naturalPlate.IndexBottomFace];
                topFace = naturalPlate.Faces[naturalPlate.IndexTopFace];
            }
            else
            {
                bottomFace = mural.BottomFace;
                topFace = mural.TopFace;
            }
        }

        /// <summary>
        /// Walls win: for each wall in order, its footprint is tested first, then its roof bevel
        /// footprint if available, and the first hit is returned. Only then are room murals
        /// checked. That fallback has no distance limit, so a point far from every wall still
        /// returns the nearest aperturable mural, or null if there are none.
        /// </summary>
        public static IAperturable FindAperturableAtPoint(Level level, Point2D p)
        {
            // steny a střechy mají přednost před ostatními prvky
            foreach (Wall wall in level.Walls)
            {
                if (wall.GetShapeOnGround().ApproximateContains(p))
                {
                    return wall;
                }

                if (wall.RoofBevel.IsAvailable && wall.RoofBevel.GetShapeOnGround().ApproximateContains(p))
                {
                    return wall.RoofBevel;
                }
            }

            // find an aperturable which is near to point
            double nearestDistance = double.MaxValue;
            Mural nearest = null;
            foreach (Room room in level.Rooms)
            {
                foreach (Mural m in room.Murals)
                {
                    if (m is IAperturable)
                    {
                        double distance = m.GetShapeOnGround().GetDistanceFromPoint(p);
                        // Strict less-than keeps the first mural found at equal distance. For
                        // example, distances 120, 40 and 40 select the second mural.
                        if (distance < nearestDistance)
                        {
                            nearestDistance = distance;
                            nearest = m;
                        }
                    }
                }
            }

            return (IAperturable)nearest;
        }

        /// <summary>
        /// Same priority as the 2D search, but every candidate, murals included, must contain the
        /// point in its bounding box. The first hit is returned, and null when nothing contains it
        /// or a box is null.
        /// </summary>
        internal static IAperturable FindAperturableAtPoint3D(Level level, Point3D p)
        {
            // steny a střechy mají přednost před ostatními prvky
            foreach (Wall wall in level.Walls)
            {
                BoundingBox bb = wall.GetBoundingBox();
                if (bb != null && bb.Contains(p))
                {
                    return wall;
                }

                if (wall.RoofBevel.IsAvailable)
                {
                    BoundingBox bbr = wall.RoofBevel.GetBoundingBox();
                    if (bbr != null && bbr.Contains(p))
                    {
                        return wall.RoofBevel;
                    }
                }
            }
            foreach (Room room in level.Rooms)
            {
                foreach (var m in room.Murals.OfType<IAperturable>())
                {
                    BoundingBox bb = m.GetBoundingBox();
                    if (bb != null && bb.Contains(p))
                    {
                        return m;
                    }
                }
            }

            return null;
        }



        #region Nastaveni pozice APERTURA 
        /// <summary>
        /// Nastavi otvoru distance a mountingHeight na zaklade bodu umisteni
        /// </summary>
        /// <param name="aperturable">prvek do ktereho otvor vlozime</param>
        /// <param name="aperture">otvor, ktereho pozice se bude nastavovat</param>
        protected void PositionAperture(IAperturable aperturable, Aperture aperture)
        {
            PlaceAperture(aperturable, aperture, this.PlacementPoint);
        }

        /// <summary>
        /// Does nothing unless automatic adjustment is on and a placement point exists. Door hinges
        /// are refreshed after the position changes.
        /// </summary>
        protected virtual void AdjustAperturePosition(Aperture aperture, IAperturable aperturable)
        {
            if (AutoAdjustPosition)
            {
                if (!this.PlacementPoint.IsNaN())
                {
                    // Korekce pozice otvoru
                    this.PositionAperture(aperturable, aperture);

                    ApertureCommand.UpdateDoorHinges(aperture as DoorAperture);
                }
            }
        }

        /// <summary>
        /// Nastavi otvoru distance a mountingHeight na zaklade pointInLocalCoordinates
        /// </summary>
        /// <param name="iaperturable">prvek do ktereho otvor vlozime</param>
        /// <param name="aperture">otvor, ktereho pozice se bude nastavovat</param>
        /// <param name="pointInLocalCoordinates">bod na prvku</param>
        /// <param name="surface">cilova strana prvku</param>
        public static void PlaceAperture(IAperturable iaperturable, Aperture aperture, Point2D pointInLocalCoordinates, ConstructionFace surface = null)
        {
            // Sets Distance, plus MountingHeight for roof bevels and ceilings, by projecting the
            // point onto the host's face line. startPoint begins at the host transform's origin,
            // and length and height start at double.MaxValue, so clamping has no limit on an axis
            // that no host branch sets.
            XYTransformable transformedAperturable = new XYTransformable((IConnectable)iaperturable, null);
            Point2D startPoint = transformedAperturable.Matrix.Transform(Point2D.Zero);

            double lenght = double.MaxValue;
            double wallHeight = double.MaxValue;

            Point2D newApertureLocation = pointInLocalCoordinates;

            ConstructionFace side = aperture.BackAperturableFace;

            // Every window first gets a left handle. Rectangular-type windows in a roof bevel are
            // then switched to a top handle.
            if(aperture is WindowAperture wa)
            {
                wa.HandlePosition = WindowHandlePositions.Left;
            }

            var wall = iaperturable as Wall;
            if (wall != null)
            {
                wallHeight = wall.Height;
            }

            RoofBevel roofBevel = iaperturable as RoofBevel;
            if (roofBevel != null)
            {
                // A roof bevel measures along its wall's back face, and its usable height is the
                // height of the bevel's bottom region bounds.
                wall = roofBevel.Wall;

                var area = roofBevel.BottomFace.Surface.MainRegion.Area;

                wallHeight = area.GetBounds().Height;
                if (aperture is WindowAperture && !(aperture is TopRoundedWindow) && 
                    !(aperture is TopRoundedDoubleWindow) &&
                    !(aperture is TopRoundedWindowEx) &&
                    !(aperture is SemicircleWindow) &&
                    !(aperture is TriangularWindow)
                    )
                {
                    ((WindowAperture)aperture).HandlePosition = WindowHandlePositions.Top;
                }
            }

            if (wall != null)
            {

                wall.GetApertureFaces(out _, out side);

                // A given surface replaces the wall's back face only for plain walls. Roof bevels
                // always use the back face.
                var sideFace = roofBevel == null ? surface ?? side : side;

                lenght = sideFace.Length;

                startPoint = sideFace.StartPoint;
                var switchLine = new StreightLine2D(startPoint, sideFace.EndPoint);
                newApertureLocation = switchLine.Project(pointInLocalCoordinates);

                if (roofBevel != null)
                {// u bevel okna prepocitam vzdalenost na skutecnou vysku MountingHeightu
                    double distance = switchLine.Distance(pointInLocalCoordinates);

                    // The plan distance from the face line is converted to a slope distance, with
                    // Math.Sin taking Angle as radians. The result is centred vertically. For
                    // example, a distance of 500 at a sine of 0.5 gives 1000, and a 600-high
                    // aperture gets a MountingHeight of 700.
                    aperture.MountingHeight = distance / Math.Sin(((RoofBevel)iaperturable).Angle) - (aperture.Height / 2);
                }
            }

            Mural mural = iaperturable as Mural;
            if (mural != null)
            {
                // Murals use the aperture's own BackAperturableFace, taken before any host branch
                // ran, with its ends transformed into the same coordinates as the point.
                lenght = side.Length;
                startPoint = transformedAperturable.Matrix.Transform(side.StartPoint);

                StreightLine2D line = new StreightLine2D(startPoint, transformedAperturable.Matrix.Transform(side.EndPoint));
                newApertureLocation = line.Project(pointInLocalCoordinates);
                wallHeight = mural.Height;

            }

            RoomCeil roomCeil = iaperturable as RoomCeil;
            if(roomCeil != null)
            {
                Area area = roomCeil.Surface.MainRegion.FullArea ?? roomCeil.Surface.MainRegion.Area;
                var bounds = area == null ? Rectangle2D.Empty : area.GetBounds();

                // Centres the aperture on the point and keeps it inside the ceiling bounds, with
                // the upper bound applied last. For example, bounds X 0..3000, width 800 and point
                // X 2900 give max(0, 2500) = 2500, then min(2500, 2200) = 2200.
                aperture.MountingHeight = Math.Min(Math.Max(bounds.MinY, pointInLocalCoordinates.Y - aperture.Height / 2), bounds.MaxY - aperture.Height);
                aperture.Distance = Math.Min(Math.Max(bounds.MinX, pointInLocalCoordinates.X - aperture.Width / 2), bounds.MaxX - aperture.Width);
            }

            if (wall != null && !double.IsNaN(wall.Radius))
            {
                Point2D circleCenterPoint = wall.GetArcCenterPoint();
                var diffVector = new Vector2D(circleCenterPoint, pointInLocalCoordinates);
                double diffVectorLength = diffVector.Length();
                // gamma is the angle at the arc centre that spans half the aperture width at
                // radius plus depth. Rotating the point's direction back by gamma and measuring
                // its angle to the start point direction, then multiplying by the radius, gives an
                // arc length along the wall.
                double gamma = Math.Atan(aperture.Width / (2 * (wall.Radius + aperture.Depth)));
                var diffRotated = diffVector.Rotate(-gamma);
                var finalVector = new Vector2D(circleCenterPoint, startPoint);
                double theta = diffRotated.GetAngle(finalVector);
                diffVectorLength = wall.Radius * theta;

                aperture.Distance = diffVectorLength; // nastaveni distance dle uhlu
            }
            else if (roomCeil == null)
            {
                // Straight host: the projected point becomes the aperture centre. For example, a
                // projection 1000 from the start with width 800 gives Distance 600.
                aperture.Distance = newApertureLocation.Distance(startPoint) - aperture.Width / 2;
            }

            if (aperture.Level != null)
            {
                RegisterAperture(aperture);
            }

            // Ceilings are already clamped to their bounds above.
            if (roomCeil == null)
            {
                ClampApertureToWall(aperture, lenght, wallHeight);
            }
        }

        /// <summary>
        /// Keeps the aperture inside a host of the given width and height. Doors keep DoorOffset
        /// from both ends and the top and stand at MountingHeight 0 at the bottom. Other apertures
        /// have no side margin; Hollow alone gets a HollowOffset top margin. An aperture too big
        /// for the space is shrunk rather than moved.
        /// </summary>
        public static void ClampApertureToWall(Aperture aperture, double width, double height)
        {
            int distance = 0; // int odesunu

            IDoor door = aperture as IDoor;
            if (door != null)
            {
                distance = DoorOffset;
            }

            // pokud je otvor sirsi, nez stena, zmensi jej na dostupnou sirku
            if (aperture.Width > width - distance * 2)
            {
                aperture.Width = width - distance * 2;
                aperture.Distance = distance;
            }
            else
            {
                if (aperture.Distance < distance)
                {
                    aperture.Distance = distance;
                }

                // Shifts left to fit. For example, width 3000, a 1000-wide door at Distance 2100
                // exceeds 2950, so Distance becomes 1950.
                if (aperture.Distance + aperture.Width > width - distance)
                {
                    aperture.Distance = width - aperture.Width - distance;
                }
            }

            if (aperture is IDoor)
            {
                // A door as tall as the host or taller fills it from the floor, and then no top
                // margin is kept.
                if (aperture.Height >= height)
                {
                    aperture.Height = height;
                    aperture.MountingHeight = 0;
                }
                else
                {
                    if (aperture.MountingHeight < 0)
                    {
                        aperture.MountingHeight = 0;
                    }

                    if (aperture.MountingHeight + aperture.Height > height - distance)
                    {
                        aperture.MountingHeight = height - distance - aperture.Height;
                    }
                }
            }
            else
            {
                if (aperture.Height > height - 2*distance)
                {
                    aperture.Height = height - 2*distance;
                    aperture.MountingHeight = distance;
                }
                else
                {
                    if (aperture.MountingHeight < distance)
                    {
                        aperture.MountingHeight = distance;
                    }

                    if (aperture is Hollow)
                    {
                        distance = HollowOffset;
                    }

                    if (aperture.MountingHeight + aperture.Height > height - distance)
                    {
                        // Max with 0 keeps a tall aperture from being pushed below the host bottom
                        // by the top margin.
                        aperture.MountingHeight = Math.Max(0, height - distance - aperture.Height);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// U dveri na oblouku se nezobrazuji obložky.
        /// </summary>
        public static void UpdateDoorPlatbands(Aperture aperture, ConstructionFace f)
        {
            var da = aperture as DoorAperture;
            if(da == null)
            {
                return;
            }
            
            DisableArcPlatbands(da, f);
        }

        /// <summary>
        /// On an arc-shaped face every Platband under each DoorFrame is disabled. Geometry is built
        /// first when the door has no elements yet, so the frames exist to search.
        /// </summary>
        private static void DisableArcPlatbands(DoorAperture da, ConstructionFace f)
        {
            if(da == null || f == null)
            {
                return;
            }

            if(f.Shape is Arc2D)
            {
                if(da.Elements.Count == 0)
                {
                    da.ConstructGeometry();
                }
                foreach(var dl in da.GetElementsOfType<DoorFrame>())
                {
                    foreach(var p in dl.GetChildElementsOfType<Platband>())
                    {
                        p.SetEnabled(false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Zmensi hloubku otvoru tak, aby nepresahla tloustku konstrukce.
        /// </summary>
        /// <param name="a">otvor ktery se upravuje</param>
        /// <param name="face">face aperturable na ktere je otvor</param>
        private void FitApertureDepth(Aperture a, ConstructionFace face)
        {
            // Ceiling-owned apertures keep their depth.
            if (a.Owner is RoomCeil)
            {
                return;
            }

            // The distance the aperture's 3D object reaches below Z zero counts as already used
            // thickness. NaN when no object exists skips the fit.
            double subtract = a.Object3D != null ? Math.Abs(a.Object3D.CalculateBoundingBox().MinZ) : double.NaN;
            if (!(a is ConstructiveAperture && ((ConstructiveAperture)a).DepthCalculation != DepthCalculation.Default) && AutoAdjustPosition)
            {
                if (!double.IsNaN(subtract) && face?.Construction != null)
                {
                    double th = face.Construction.Thickness;
                    // Reads the limit from a but changes this.aperture, which is the same object
                    // when called from DoCommand. For example, thickness 300, subtract 50 and
                    // depth 400 give depth 250; a negative result is floored at 0.
                    if (subtract + this.aperture.Depth > th)
                    {
                        this.aperture.Depth = th - subtract;
                        if (this.aperture.Depth < 0)
                        {
                            this.aperture.Depth = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Round openings get width and depth from one combined fit. For other openings, depth is
        /// capped first using the current width, then width is capped using the possibly reduced
        /// depth, since each limit depends on the other dimension.
        /// </summary>
        public static void FitApertureToFaces(Aperture aperture, ConstructionFace frontSide, ConstructionFace backSide)
        {
            if (aperture.OpeningType == OpeningType.Round)
            {
                double newWidth, newDepth;
                ApertureUtilities.FitRoundAperture(frontSide, backSide, aperture.Width, aperture.Depth, out newWidth, out newDepth);
                aperture.Width = newWidth;
                aperture.Depth = newDepth;
                return;
            }

            // pokud je sirsi, nez je moznost v zedi, tak jej zmenim na mozny
            double maxDepth = ApertureUtilities.GetMaxApertureDepth(frontSide, backSide, aperture.Width, aperture.FrameThickness);
            if (aperture.Depth > maxDepth)
            {
                aperture.Depth = maxDepth;
            }

            double maxWidth = ApertureUtilities.GetMaxApertureWidth(frontSide, backSide, aperture.Depth, aperture.FrameThickness);
            if (aperture.Width > maxWidth)
            {
                aperture.Width = maxWidth;
            }
        }
    }
}
