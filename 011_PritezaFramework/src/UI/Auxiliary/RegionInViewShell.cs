/*
 * Builds lists of RegionInView entries that lay out a construction's surface regions on a flat
 * canvas for each editor view mode. The mode-based entry point looks up a gap for the mode and
 * dispatches to a per-mode builder. Most builders fall back to the current room, wall face, mural,
 * half-aperture or roof dormer from the statically imported Get members. Wall, mural and aperture
 * builders walk faces with a running maxLeft cursor: each region is offset by minus its own bounds
 * origin so it starts at the cursor, which then advances by the region's width plus the gap. Most
 * builders return an empty list rather than null when their source object is missing.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Settings;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using static Priteza.Framework.Get;

namespace Priteza.Framework.UI.Auxiliary
{
    public class RegionInViewShell
    {
        /// <summary>
        /// The private constructor blocks instances; every member is static.
        /// </summary>
        private RegionInViewShell() { }

        /// <summary>
        /// Возвращает расстояние между соседними регионами для указанного режима отображения.
        /// </summary>
        /// <param name="viewMode">
        /// Тип представления элемента в Планировщике:
        /// - Mural & Wall - в стене;
        /// - MuralCaps & ApertureSide - с торца.
        /// </param>
        public static double GetDistanceBetweenRegions(ViewModes viewMode)
        {
            // Only Mural and none/Wall depend on the EnableDistanceBetweenWallRegions setting; the
            // end-face modes always get 20, and unlisted modes get 100.
            switch (viewMode)
            {
                case ViewModes.Mural:
                    // With the setting off, 1 is returned rather than 0, so neighbouring regions
                    // still keep a one-unit gap.
                    if (!CommonProperties.Instance.EnableDistanceBetweenWallRegions)
                        return 1;
                    return 150.0;

                case ViewModes.none:
                case ViewModes.Wall:
                    if (!CommonProperties.Instance.EnableDistanceBetweenWallRegions)
                        return 1;
                    return 100.0;

                case ViewModes.MuralCaps:
                case ViewModes.ApertureSide:
                case ViewModes.RoofDormer:
                    return 20.0;

                default:
                    return 100.0;
            }
        }

        /// <summary>
        /// Возвращает список регионов для отображения.
        /// </summary>
        /// <param name="viewMode">
        /// Тип представления элемента в Планировщике:
        /// - Mural & Wall - в стене;
        /// - MuralCaps & ApertureSide - с торца.
        /// </param>
        /// <param name="region">
        /// Регион, для которого будет сформирован список регионов.
        /// </param>
        public static List<RegionInView> GetRegionsInView(ViewModes viewMode, Region region)
        {
            // The gap comes from the view mode; callers that need other spacing call the overload
            // below directly.
            double distanceBetweenRegions = GetDistanceBetweenRegions(viewMode);

            return GetRegionsInView(viewMode, distanceBetweenRegions, region);
        }

        /// <summary>
        /// The region is used only by the Wall mode (for its room) and the Mural mode. The Floor,
        /// Ceiling and RoofDormer modes ignore the gap.
        /// </summary>
        public static List<RegionInView> GetRegionsInView(ViewModes viewMode, double distanceBetweenRegions, Region region)
        {
            switch (viewMode)
            {
                case ViewModes.Floor:
                    return GetRegionsInFloorView();

                case ViewModes.Ceiling:
                    return GetRegionsInCeilingView();

                case ViewModes.Wall:
                    // Any null along this chain passes a null room, and GetRegionsInWallView then
                    // uses the current room.
                    return GetRegionsInWallView(distanceBetweenRegions, region?.Surface?.Room);

                case ViewModes.Mural:
                    return GetRegionsInMuralView(distanceBetweenRegions, region);

                case ViewModes.MuralCaps:
                    return GetRegionsInMuralCapsView(distanceBetweenRegions);

                case ViewModes.ApertureSide:
                    return GetRegionsInApertureSideView(distanceBetweenRegions);

                case ViewModes.RoofDormer:
                    return GetRegionsInRoofDormerView();

                // The 3D and output-picture modes have no flat layout, so they get an empty list,
                // as unknown modes do.
                case ViewModes.View3D:
                case ViewModes.OutputPicture:
                    return new List<RegionInView>();

                default:
                    return new List<RegionInView>();
            }
        }

        /// <summary>
        /// Возвращает список регионов для текущей грани стены.
        /// </summary>
        public static List<RegionInView> GetRegionsInCurrentWall()
        {
            var faceWall = CurWallFace;
            // With no current wall face the result is empty instead of an exception from
            // GetRegionsInWall.
            return faceWall != null ? GetRegionsInWall(faceWall) : new List<RegionInView>();
        }

        /// <summary>
        /// Возвращает список регионов для указанной грани стены.
        /// </summary>
        public static List<RegionInView> GetRegionsInWall(WallFace face)
        {
            List<RegionInView> regionInViews = new List<RegionInView>();
            // The check is on the current room, not on the given face, so an explicit face still
            // yields nothing when no room is current.
            if (CurRoom == null)
                return regionInViews;

            // If the bevel's bounds reach left of zero, both regions are pushed right by that
            // overhang. Example: bevel MinX = -30 puts the wall and the bevel at x = 30, so the
            // bevel's left edge lands at 0 and the two stay aligned.
            double maxLeft = 0; //! Left side space size.
            Rectangle2D r1 = null; //! Прямоугольник опорной плоскости (с учетом разуклонки).

            if (face.Wall.RoofBevel.IsAvailable)
            {
                r1 = face.Wall.RoofBevel.BottomFace.Surface.MainRegion.Area.GetBounds();
                if (r1.MinX < 0)
                {
                    maxLeft += -r1.MinX;
                }
            }

            RegionInView wallRegion = new RegionInView(face.Surface.MainRegion, new Point2D(maxLeft, 0));
            regionInViews.Add(wallRegion);

            if (face.Wall.RoofBevel.IsAvailable)
            {
                // The bevel sits at the wall's height above the wall region. Insert(0) makes it
                // the first list entry.
                double d1 = face.Wall.Height;
                regionInViews.Insert(0, new RegionInView(face.Wall.RoofBevel.BottomFace.Surface.MainRegion, new Point2D(maxLeft, d1)));
            }

            return regionInViews;
        }

        /// <summary>
        /// Возвращает список регионов для текущей фрески.
        /// </summary>
        public static List<RegionInView> GetRegionsInCurrentMural()
        {
            var muralFace = CurrentMuralFace;
            if (muralFace == null) return new List<RegionInView>();
            var regionInView = new List<RegionInView>();
            if (CurRoom == null)
                return regionInView;
            // Only the face's main region is added, at the origin.
            regionInView.Add(new RegionInView(muralFace.Surface.MainRegion, new Point2D(0, 0)));
            return regionInView;
        }

        /// <summary>
        /// Возвращает список регионов для отображения текущего состояния помещения на плоскости пола.
        /// </summary>
        public static List<RegionInView> GetRegionsInFloorView()
        {
            List<RegionInView> roomInFloorView = new List<RegionInView>();
            // Shower drain surfaces are added first and the floor region last, so the floor is the
            // final list entry.
            if (CurRoom != null)
            {
                foreach (GroupObject groupObject in CurRoom.GroupObjects)
                {
                    if (groupObject is ShowerDrainGroup showerDrainGroup)
                    {
                        foreach (Surface surface in showerDrainGroup.GetSurfaces())
                        {
                            if (surface is PlaneSurface planeSurface)
                            {
                                // The rotation is the angle between world X and the surface
                                // plane's X axis projected onto XY.
                                Priteza.Geom3D.Vector3D globalDirection = planeSurface.GlobalPlane.OrtX;
                                double rotationAngle = new Vector2D(globalDirection.X, globalDirection.Y).GetAngle(Vector2D.OrtX);
                                // The plane's Y axis is projected onto the floor plane. Its
                                // projected length becomes a vertical scale, so a tilted drain
                                // surface is drawn shorter, as seen from above. Example: a
                                // projected length of 0.98 draws the region at 98% of its height.
                                var projectedDirectionVector = CurRoom.Floor.Surface.Plane.Project(planeSurface.GlobalPlane.OrtY);
                                AffineTransform transform = AffineTransform.GetScaleInstance(1, projectedDirectionVector.Length());
                                // The region is anchored at the construction's global connector
                                // location, dropped to XY.
                                roomInFloorView.Add(new RegionInView(surface.MainRegion, surface.Construction.GlobalConnector.Location.ToPointXY(), rotationAngle, false, transform));
                            }
                        }
                    }
                }
                roomInFloorView.Add(new RegionInView(CurRoom.Floor.Surface.MainRegion));
            }
            return roomInFloorView;
        }

        /// <summary>
        /// Возвращает список регионов для отображения текущего состояния помещения на плоскости потолка.
        /// </summary>
        internal static List<RegionInView> GetRegionsInCeilingView()
        {
            List<RegionInView> roomInFloorView = new List<RegionInView>();
            if (CurRoom != null)
            {
                // The ceiling gets a single region with no offset.
                roomInFloorView.Add(new RegionInView(CurRoom.Ceil.Surface.MainRegion));
            }
            return roomInFloorView;
        }

        /// <summary>
        /// Возвращает список регионов для всех стен помещения.
        /// </summary>
        public static List<RegionInView> GetRegionsInWallView(double distanceBetweenRegions, Room room = null)
        {
            List<RegionInView> roomInWallView = new List<RegionInView>();

            if (CurRoom == null)
                return roomInWallView;

            // maxLeft is the cursor across all faces. bevelSpace builds up wall lengths over a run
            // of faces that share one master region and is used to place the bevels of non-master
            // faces. prevRegion marks the current run.
            double maxLeft = 0; //! Left side space size.
            double bevelSpace = 0; //! Дополнительное смещение разуклонки для стен сложного вида
            Region prevRegion = null;

            // This fallback runs after the current-room check, so a passed room is ignored
            // entirely when no room is current.
            if (room == null)
                room = CurRoom;

            for (int i = 0; i < room.WallFaces.Count; i++)
            {
                // The explicit cast throws InvalidCastException if WallFaces holds a face that is
                // not a WallFace.
                WallFace wallFace = (WallFace)room.WallFaces[i];
                Rectangle2D r0 = wallFace.Surface.MainRegion.Area.GetBounds(); //! Прямоугольник текущей стены
                // loc ends up as the most negative left edge of the wall or its bevel, or 0 if
                // neither reaches below zero.
                double loc = 0;
                if (r0.MinX < 0)
                {
                    loc = r0.MinX;
                }

                Rectangle2D r1 = null; //! Прямоугольник опорной плоскости (с учетом разуклонки).

                if (wallFace.Wall.RoofBevel.IsAvailable)
                {
                    r1 = wallFace.Wall.RoofBevel.BottomFace.Surface.MainRegion.Area.GetBounds();
                    if (r1.MinX < 0)
                    {
                        loc = Math.Min(loc, r1.MinX);
                    }
                }

                // Subtracting a negative loc moves the cursor right by the overhang. Example:
                // cursor 500 and r0.MinX = -20 give 520, so the region's left edge lands at 500.
                maxLeft -= loc;

                // A face with zero width adds no region and no gap, but it still goes through the
                // bevel and bevelSpace steps.
                if (r0.Width > 0)
                {
                    RegionInView wallRegion = new RegionInView(wallFace.Surface.MainRegion, new Point2D(maxLeft, 0));
                    roomInWallView.Add(wallRegion);
                }

                double wallWidth = r0.Width;

                Region region = wallFace.Surface.MainRegion.MasterRegion ?? wallFace.Surface.MainRegion; // Мастер регион
                // A face whose master region differs from the previous face's starts a new run, so
                // the bevel offset is reset.
                if (prevRegion != region)
                {
                    bevelSpace = 0;
                }

                if (wallFace.Wall.RoofBevel.IsAvailable)
                {
                    double y = wallFace.Wall.Height;
                    // A master face's bevel sits at the cursor. A non-master face's bevel is
                    // pushed further right by the lengths built up in bevelSpace.
                    double x = wallFace.Surface.MainRegion.IsMaster ? maxLeft : maxLeft + bevelSpace;
                    roomInWallView.Insert(0, new RegionInView(wallFace.Wall.RoofBevel.BottomFace.Surface.MainRegion, new Point2D(x, y)));
                    // The space taken by the face is the wider of the wall and the bevel's right
                    // edge.
                    wallWidth = Math.Max(wallWidth, r1.MaxX);
                    if (r1.MinX < 0)
                    {
                        loc = 0;
                    }
                }

                // Within a run, the wall lengths add up; a new run starts from this wall's length.
                bevelSpace = prevRegion == region ? bevelSpace + wallFace.Wall.Length : wallFace.Wall.Length;

                // Only master faces move the cursor by their width. Non-master faces move it only
                // by the gap below.
                if (wallFace.Surface.MainRegion.IsMaster)
                {
                    bevelSpace -= r0.Width;
                    maxLeft += wallWidth;
                }

                prevRegion = region;

                if (r0.Width > 0)
                {
                    // Example without a bevel: cursor 0, r0 from -20 to 80. The cursor goes to 20,
                    // then 120, then 100 + gap, so the next face starts one gap after this face's
                    // right edge at 100.
                    maxLeft += distanceBetweenRegions + loc;
                    // bevelSpace also drops by the gap, because the cursor has just moved by that
                    // amount.
                    bevelSpace -= distanceBetweenRegions;
                }
            }
            return roomInWallView;
        }

        private static List<RegionInView> GetRegionsInMuralView(double distanceBetweenRegions, Region reg)
        {
            // The region's construction is used when it is a Mural; otherwise the current mural is
            // used.
            Mural curMural = reg != null && reg.Surface.Construction is Mural m ? m : CurMural;
            return GetRegionsInMuralView(distanceBetweenRegions, curMural);
        }

        public static List<RegionInView> GetRegionsInMuralView(double distanceBetweenRegions, Mural mural)
        {
            List<RegionInView> regionsInMuralView = new List<RegionInView>();
            if (mural == null)
                return regionsInMuralView;

            // minHeight drops faces with either side under 3, and minWidth drops faces with both
            // sides under 10. Placement stops once a face's area falls below 4% of the largest, or
            // below 5% after more than 14 faces have been placed.
            double maxLeft = 0;
            const double minWidth = 10;
            const double minHeight = 3;
            const double scaleThreshold = 0.04;
            const double smallScaleThreshold = 0.05;
            const int maxBranches = 14;
            // Only GeometryMural faces are filtered and ordered by area; other murals keep face
            // order and y = 0.
            bool isGeometry = mural is GeometryMural;

            if (isGeometry)
            {
                // Фильтрация стен по размеру и площади

                List<(ConstructionFace Face, Rectangle2D bounds, double area)> validWalls = new List<(ConstructionFace, Rectangle2D, double)>();
                foreach (var face in mural.Faces)
                {
                    if (face.Room == null) continue;
                    Rectangle2D r = face.Surface.MainRegion.Area.GetBounds();
                    // Examples: a 5×50 face passes, a 2×100 face fails here, and an 8×8 face fails
                    // at the next line.
                    if (r.Width < minHeight || r.Height < minHeight) continue; //! Фильтр малых мелких областей
                    if (r.Width < minWidth && r.Height < minWidth) continue; //! Отсев появляющихся мелочей
                    validWalls.Add((face, r, face.Surface.MainRegion.Area.CalculateArea()));
                }
                if (validWalls.Count == 0) return regionsInMuralView;

                // An ascending sort followed by Reverse gives descending area, so the largest face
                // comes first and firstArea is the maximum.
                validWalls.Sort((a, b) => a.area.CompareTo(b.area));
                validWalls.Reverse();

                int used = 0;
                double firstArea = validWalls[0].area;

                foreach (var (Face, bounds, area) in validWalls)
                {
                    // Example: with a largest area of 10000, a face of 300 (0.03) stops the loop,
                    // and a face of 450 (0.045) stops it only once used exceeds 14.
                    double scale = area / firstArea;
                    if (scale < scaleThreshold) break; // Останов по малой площади
                    if (used > maxBranches && scale < smallScaleThreshold) break;

                    Rectangle2D r = bounds;
                    // The face's left bound is aligned to the cursor, and y = -r.Y puts its bottom
                    // bound at 0.
                    double xShift = maxLeft - r.X;
                    double y = -r.Y;
                    RegionInView noBevelRegion = new RegionInView(Face.Surface.MainRegion, new Point2D(xShift, y));
                    // Regions for which IsFullConnected is true are skipped without moving the
                    // cursor or counting toward used.
                    if (!noBevelRegion.IsFullConnected())
                    {
                        regionsInMuralView.Add(noBevelRegion);
                        maxLeft += r.Width;
                        maxLeft += distanceBetweenRegions;
                        used++;
                    }
                }
            }
            else
            {
                foreach (var face in mural.Faces)
                {
                    if (face.Room == null) continue;
                    Rectangle2D r = face.Surface.MainRegion.Area.GetBounds();

                    // Unlike the geometry branch, the vertical position is not normalized, so each
                    // face keeps its own y.
                    double xShift = maxLeft - r.X;
                    double y = 0;
                    RegionInView noBevelRegion = new RegionInView(face.Surface.MainRegion, new Point2D(xShift, y));
                    if (!noBevelRegion.IsFullConnected())
                    {
                        regionsInMuralView.Add(noBevelRegion);
                        maxLeft += r.Width;
                        maxLeft += distanceBetweenRegions;
                    }
                }
            }

            return regionsInMuralView;
        }

        private static List<RegionInView> GetRegionsInMuralCapsView(double distanceBetweenRegions)
        {
            Mural m = CurMural;
            return GetRegionsInMuralCapsView(distanceBetweenRegions, m);
        }

        public static List<RegionInView> GetRegionsInMuralCapsView(double distanceBetweenRegions, Mural mural)
        {
            // The caps of a slave mural are drawn from its master mural.
            mural = GetMasterMuralForMuralCapsView(mural); // Перенаправление на мастер-фреску
            List<RegionInView> regionsInMuralView = GetRegionsInMuralCapsView_(distanceBetweenRegions, mural);
            return regionsInMuralView;
        }

        public static Mural GetMasterMuralForMuralCapsView(Mural mural)
        {
            if (mural == null) return null;

            // The master is taken from the top face's main region. With no top face, no master
            // region, or a non-Mural owner, the given mural is returned.
            MainRegion masterRegion = mural.TopFace?.Surface.MainRegion.MasterRegion;
            Mural master = null;
            if (masterRegion != null && masterRegion.Surface.Face.Construction is Mural m)
                master = m;
            return master == null ? mural : master;
        }

        private static List<RegionInView> GetRegionsInMuralCapsView_(double distanceBetweenRegions, Mural mural)
        {
            List<RegionInView> regionsInMuralView = new List<RegionInView>();
            if (mural == null)
                return regionsInMuralView;

            bool isVert = mural is VerticalMural;
            // For vertical murals yDir is -1, which mirrors the x offsets below; otherwise it is 1
            // and has no effect.
            double yDir = isVert ? -1 : 1;
            // A cap counts only if the face exists and has a room. A missing cap takes
            // Rectangle2D.Empty as its bounds.
            bool topExists = mural.TopFace != null && mural.TopFace.Room != null;
            bool bottomExists = mural.BottomFace != null && mural.BottomFace.Room != null;
            Rectangle2D topBounds = topExists ? mural.TopFace.Surface.MainRegion.Area.GetBounds() : Rectangle2D.Empty;
            Rectangle2D botBounds = bottomExists ? mural.BottomFace.Surface.MainRegion.Area.GetBounds() : Rectangle2D.Empty;

            if (mural is VerticalMural)
            {
                if (topExists)
                {
                    // The top cap's bounds corner is moved to the origin. Since both caps are
                    // inserted at index 0, the final order is bottom, then top.
                    RegionInView noBevelRegion = new RegionInView(mural.TopFace.Surface.MainRegion, new Point2D(-topBounds.MinX * yDir, -topBounds.MinY), 0, isVert, null);
                    if (!noBevelRegion.IsFullConnected())
                        regionsInMuralView.Insert(0, noBevelRegion);
                }
                // The bottom cap is placed one gap to the right of the top cap's width.
                double botShift = topBounds.Width + distanceBetweenRegions;
                if (bottomExists)
                {
                    RegionInView noBevelRegion = new RegionInView(mural.BottomFace.Surface.MainRegion, new Point2D(botShift - botBounds.MinX * yDir, -botBounds.MinY), 0, isVert, null);
                    if (!noBevelRegion.IsFullConnected())
                        regionsInMuralView.Insert(0, noBevelRegion);
                }
            }
            else
            {
                // The mural's 2D matrix gives the direction of its local X. Both caps are rotated
                // by the negative of that direction's angle from world X.
                Vector2D newTopDir = mural.GetMatrix2D().Transform(Vector2D.OrtX);
                double topRotationAngle = -Vector2D.OrtX.GetAngle(newTopDir);

                if (topExists)
                {
                    RegionInView noBevelRegion = new RegionInView(mural.TopFace.Surface.MainRegion, Point2D.Zero, topRotationAngle, isVert);
                    if (!noBevelRegion.IsFullConnected())
                        regionsInMuralView.Insert(0, noBevelRegion);
                }

                // Example: gap 20, cap widths 300 and 300, mural Width 250 give 20 + 600 - 500 =
                // 120 units along that direction. The bottom cap is placed at minus that vector.
                newTopDir = newTopDir * (distanceBetweenRegions + topBounds.Width + botBounds.Width - mural.Width * 2);

                if (bottomExists)
                {
                    RegionInView noBevelRegion = new RegionInView(mural.BottomFace.Surface.MainRegion, new Point2D(-newTopDir.X * yDir, -newTopDir.Y * yDir), topRotationAngle, isVert);
                    if (!noBevelRegion.IsFullConnected())
                        regionsInMuralView.Insert(0, noBevelRegion);
                }
            }
            return regionsInMuralView;
        }

        /// <summary>
        /// Возвращает список регионов для текущего проема / выбранной половины проема.
        /// </summary>
        public static List<RegionInView> GetRegionsInApertureSideView(double distanceBetweenRegions)
        {
            // Uses the current half-aperture.
            return GetRegionsInApertureSideView(CurHalfAperture, distanceBetweenRegions);
        }

        public static List<RegionInView> GetRegionsInApertureSideView(HalfAperture halfAperture, double distanceBetweenRegions)
        {
            List<RegionInView> regionsInSideView = new List<RegionInView>();

            if (halfAperture == null)
                return regionsInSideView;

            // A horizontal aperture lays its faces in one row and puts the hollow face one gap off
            // the row, centred on it. Otherwise each face is placed at its own start point and
            // angle.
            if (halfAperture.Aperture.IsHorizontal())
            {
                double maxLeft = 0;

                foreach (ConstructionFace face in halfAperture.Faces)
                {
                    Rectangle2D r = face.Surface.MainRegion.Area.GetBounds();
                    RegionInView faceRegion = new RegionInView(face.Surface.MainRegion, new Point2D(maxLeft - r.X, 0));
                    regionsInSideView.Add(faceRegion);
                    maxLeft += r.Width;
                    maxLeft += distanceBetweenRegions;
                }
                // Dropping the trailing gap makes maxLeft the row's total width. Example: widths
                // 100 and 50 with gap 20 give 190, then 170; a hollow face of width 70 is shifted
                // to x = 50 - r.X.
                maxLeft -= distanceBetweenRegions;

                if (halfAperture.HollowFace != null)
                {
                    MainRegion region = halfAperture.HollowFace.Surface.MainRegion;
                    Rectangle2D r = region.Area.GetBounds();

                    // The y offset moves the hollow face by the gap plus its height, measured from
                    // its own bounds' Y.
                    regionsInSideView.Add(new RegionInView(region, new Point2D((maxLeft - r.Width) / 2 - r.X, -(distanceBetweenRegions + r.Height + r.Y))));
                }
            }
            else
            {
                if (halfAperture.HollowFace != null)
                {
                    MainRegion region = halfAperture.HollowFace.Surface.MainRegion;
                    regionsInSideView.Add(new RegionInView(region));
                }

                foreach (ConstructionFace face in halfAperture.Faces)
                {
                    // Each face is anchored at its start point and turned by 2π minus its
                    // direction angle minus its own rotation angle.
                    RegionInView faceRegion = new RegionInView(face.Surface.MainRegion, face.StartPoint, 2 * Math.PI - Vector2D.OrtX.GetAngle(face.Direction) - face.GetRotationAngle());
                    regionsInSideView.Add(faceRegion);
                }
            }
            return regionsInSideView;
        }

        internal static List<RegionInView> GetRegionsInRoofDormerView()
        {
            // Uses the current roof dormer.
            return GetRegionsInRoofDormerView(CurRoofDormer);
        }

        internal static List<RegionInView> GetRegionsInRoofDormerView(RoofDormer rd)
        {
            List<RegionInView> regionsInSideView = new List<RegionInView>();
            if (rd == null)
                return regionsInSideView;

            // The bottom face comes first, rotated by π about the origin.
            RegionInView inView = new RegionInView(rd.BottomFace.Surface.MainRegion, Point2D.Zero, Math.PI);
            regionsInSideView.Add(inView);

            // c is the centre of the rotated bottom face's bounds. Side faces are pushed away from
            // it.
            Point2D c = inView.Matrix.CreateTransformedArea(inView.Region.Area).GetBounds().Center;

            // A gable dormer shows only the bottom face and the front face from GetGableFrontSize;
            // the per-face loop is skipped.
            if (rd.Constructor is GableConstructor)
            {
                regionsInSideView.Add(GetGableFrontSize(rd));
                return regionsInSideView;
            }

            foreach (ConstructionFace face in rd.Faces)
            {
                Point2D loc = face.StartPoint;
                Vector2D dir = new Vector2D(c, loc);
                dir.Normalize();

                // Each face is moved 5 units along the direction from c to its start point, then
                // mirrored in y.
                loc += dir * 5;
                loc.Y *= -1;
                double angle = Vector2D.OrtX.GetAngle(face.Direction) - face.GetRotationAngle();
                regionsInSideView.Add(new RegionInView(face.Surface.MainRegion, loc, angle));
            }

            // Hipped dormers also get the inner hipped face after the side faces.
            if (rd.Constructor is HippedConstructor)
            {
                regionsInSideView.Add(GetHippedFrontSize(rd));
            }
            return regionsInSideView;
        }

        private static RegionInView GetGableFrontSize(RoofDormer rd)
        {
            MainRegion region = rd.Faces[0].Surface.MainRegion;
            Rectangle2D rect = region.Area.GetBounds();
            // The first face is centred on the dormer's width. Example: bounds width 120 and
            // dormer width 100 give x = -10. It is placed 5 units past the dormer height.
            double x = -(rect.Width - rd.Width) / 2;
            Point2D loc = new Point2D(x, -rd.Height - 5);
            return new RegionInView(region, loc);
        }

        private static RegionInView GetHippedFrontSize(RoofDormer rd)
        {
            // The cast with as gives null for other constructors; this method is called only after
            // the HippedConstructor check.
            HippedConstructor hc = rd.Constructor as HippedConstructor;
            double height = rd.Faces[0].Surface.MainRegion.Area.GetBounds().Height;
            MainRegion region = hc.InnerHippedFace.Surface.MainRegion;
            Rectangle2D rect = region.Area.GetBounds();
            // The inner hipped face is aligned to x = 0 by its bounds' X, placed 5 units past the
            // first face's height, and rotated by π.
            Point2D loc = new Point2D(-rect.X, -height - 5);
            return new RegionInView(region, loc, Math.PI);
        }
    }
}
