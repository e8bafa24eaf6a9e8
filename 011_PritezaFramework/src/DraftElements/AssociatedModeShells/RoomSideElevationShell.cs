/*
 * Produces the side-elevation view of a room profile: its drawing contour, its electric symbols
 * and its automatic dimensions. The constructor copies the profile segments from the mode's
 * OutputElevationData into a static field. BuildAutoDimensions rebuilds the static floorData from
 * those segments and sets four border lines: total unfolded length wide and current level height
 * tall. It then collects mural, opening, room-object and total-size dimension data, keyed by
 * border line, before DimensionsBuilder turns it into dimensions. GetContour and
 * CreateElectricSymbols read floorData as last built, and both static lists are shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework.Settings;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    /// <summary>
    /// Fills one elevation shell: the borders, lineCategories and shiftDimensionsOutside set during
    /// BuildAutoDimensions are read afterwards by every private dimension builder.
    /// </summary>
    public class RoomSideElevationShell : AssociatedModeShell
    {
        #region Dimension elements

        /// <summary>
        /// Vertical line at x = 0 from the floor up to the level height; it is also the key for
        /// dimension data placed on the left side.
        /// </summary>
        private StreightLine2D leftBorder;

        /// <summary>
        /// Horizontal line from the origin to (total length, 0); the key for bottom chain data,
        /// into which profile joints are merged.
        /// </summary>
        private StreightLine2D bottomBorder;

        /// <summary>
        /// Recreated on each BuildAutoDimensions with an empty list for each of the four borders.
        /// It is passed to the RoomFaceShell helpers, and the shift they return is scaled by 50 to
        /// offset each dimension row.
        /// </summary>
        private Dictionary<StreightLine2D, List<DimensionCategories>> lineCategories;

        /// <summary>
        /// Vertical line at x = total length, from the floor up to the level height.
        /// </summary>
        private StreightLine2D rightBorder;

        /// <summary>
        /// Runs from (total length, height) back to (0, height), the reverse direction of the
        /// bottom border.
        /// </summary>
        private StreightLine2D topBorder;

        #endregion

        #region Field, properties

        /// <summary>
        /// Позволит смещать размеры, выделенные в отдельную категорию, за пределы чертежа.
        /// Если не указано иное.
        /// </summary>
        private bool shiftDimensionsOutside = true;

        /// <summary>
        /// Profile's segments collection.
        /// </summary>
        private static List<Segment2D> segments;

        /// <summary>
        /// Accepts only modes whose Object is OutputElevationData; any other object, including
        /// null, ends in an ArgumentException before any field is set.
        /// </summary>
        public RoomSideElevationShell(AssociatedMode associatedMode)
            : base(associatedMode)
        {
            OutputElevationData outputElevation = associatedMode.Object as OutputElevationData;
            if (outputElevation == null)
            {
                throw new ArgumentException();
            }

            // The field is static, so building a new shell replaces the segments seen by every
            // existing instance and by the static Segments property.
            segments = outputElevation.Segments;
        }

        private StreightLine2D LeftBorder => leftBorder;

        private StreightLine2D BottomBorder => bottomBorder;

        /// <summary>
        /// Reports interest in any object, null included, with no type check.
        /// </summary>
        public override bool IsInterestinObject(object obj)
        {
            return true;
        }

        private StreightLine2D RightBorder => rightBorder;

        private StreightLine2D TopBorder => topBorder;
        #endregion

        #region Methods

        /// <summary>
        /// Sums the lengths of the view segments in floorData, giving the width of the unfolded
        /// elevation. For example, segments of 300 and 450 give 750. An empty floorData gives 0.
        /// </summary>
        private static double GetTotalLength()
        {
            double result = 0;
            foreach (var item in floorData)
            {
                result += item.ViewSegment.P1.Distance(item.ViewSegment.P2);
            }

            return result;
        }

        /// <summary>
        /// Elevation's Segments collection.
        /// </summary>
        public static List<Segment2D> Segments => segments;

        /// <summary>
        /// Returns Contour.Empty until floorData holds items. Otherwise it merges, in order, the
        /// wall outline, room objects, murals, openings found through murals, and building
        /// openings, each with its own area.
        /// </summary>
        public override Contour GetContour(bool dinamicGrid)
        {
            if (floorData == null || floorData.Count == 0)
            {
                return Contour.Empty;
            }

            Line2DCollection lines = new Line2DCollection();
            Area areaWall = new Area();
            // Wall and roof-bevel projections are computed here, before the loop reads them;
            // without this call they would be missing or stale.
            SideElevationShell.CalculateWallShapes(floorData);
            foreach (var item in floorData)
            {
                // An item with no wall projection is skipped whole, so its roof bevel is ignored
                // even if that bevel is present.
                if (item.WallShapeProjection != null)
                {
                    lines.AddRange(ShapeTools.CreateLinesFromShape(item.WallShapeProjection));
                    areaWall.Add(item.WallShapeProjection);

                    if (item.RoofBevelShapeProjection != null)
                    {
                        lines.AddRange(ShapeTools.CreateLinesFromShape(item.RoofBevelShapeProjection));
                        areaWall.Add(item.RoofBevelShapeProjection);
                    }
                }
            }
            Contour result = new Contour(areaWall);
            // The wall area gets both a filled contour and one built with the edge lines, so the
            // outline is drawn as well as the surface.
            result.Add(new Contour(areaWall, lines), areaWall, true);
            Contour res;
            Area resArea;
            // Murals are passed as null here, unlike in the dimension and symbol paths, which pass
            // the computed mural projections.
            res = Contours.GetObjectsOnFaceContour(SideElevationShell.GetRoomObjectsOnFace(floorData, null, AssociatedMode), dinamicGrid, out resArea);
            result.Add(res, resArea, false);

            List<MuralProjectionOnFace> muralsOnFace = SideElevationShell.CalculateMuralProjectionsOnFace(floorData);
            // This also fills each mural's FaceProjectionData with its apertures, so it must run
            // on the same muralsOnFace list before that list's contour is taken.
            List<Transformed2DObject> transformed2Ds = CalculateTransformed2DObjects(muralsOnFace);
            Contour res3 = Contours.GetMuralsOnFaceContour(muralsOnFace, dinamicGrid, out Area resArea3);
            result.Add(res3, resArea3, false);

            Contour res7 = Contours.GetTransformed2DObjectOnFaceContour(transformed2Ds, dinamicGrid, Get.CurLevel.Height, out Area resArea7);
            result.Add(res7, resArea7, false);

            // Building-level apertures are collected again into new lists and drawn as a separate
            // contour layer, with the level height passed as in the layer above.
            List<ApertureOnFace> apertures = new List<ApertureOnFace>();
            List<Transformed2DObject> t2D = new List<Transformed2DObject>();
            SideElevationShell.CalculateAperturesOnFace(floorData, apertures, t2D);
            t2D.AddRange(apertures);
            Contour res8 = Contours.GetTransformed2DObjectOnFaceContour(t2D, dinamicGrid, Get.CurLevel.Height, out Area resArea8);
            result.Add(res8, resArea8, false);

            return result;
        }

        /// <summary>
        /// Returns null only when floorData is null. Otherwise it clears the electric layer and
        /// then appends to ElectricLayerSymbols the symbols of visible sanitary objects that face
        /// the same way as the first profile segment.
        /// </summary>
        public override List<SimpleOutputSymbol> CreateElectricSymbols()
        {
            if (floorData == null)
            {
                return null;
            }

            ResetElectricLayerSymbols();
            List<MuralProjectionOnFace> muralsOnFace = SideElevationShell.CalculateMuralProjectionsOnFace(floorData);
            List<RoomObjectOnFace> roomObjectsOnFace = SideElevationShell.GetRoomObjectsOnFace(floorData, muralsOnFace, AssociatedMode);

            // symbols refers to the layer list itself, so the AddRange below fills
            // ElectricLayerSymbols directly.
            List<SimpleOutputSymbol> symbols = ElectricLayerSymbols;

            List<RoomObjectOnFace> visibleObjects = OutputShell.GetVisibleRoomObjectsOnFace(roomObjectsOnFace, AssociatedMode);
            // The first segment's direction is the reference. A zero-length or NaN direction falls
            // back to the X axis so the dot-product test below still works; otherwise the vector
            // is normalised to unit length.
            Vector2D baseLine = segments[0].Vector;
            if (baseLine.IsNaN() || baseLine.IsZero())
            {
                baseLine = Vector2D.OrtX;
            }
            else
            {
                baseLine.Normalize();
            }

            foreach (RoomObjectOnFace item in visibleObjects)
            {
                RoomObject roomSanitaryObject = item.RoomObject;
                if (roomSanitaryObject != null && roomSanitaryObject.SanitaryObject != null)
                {
                    SanitaryObjectType objectType = roomSanitaryObject.SanitaryObject.GetObjectType();
                    if (ViewDrawingConfiguration.LevelFaceDrawingLayers.IsVisibleRoomObjectType(objectType, AssociatedMode.ViewMode))
                    {
                        Vector2D objectDirection = Vector2D.OrtX;
                        // The connector's Z rotation is in degrees and is converted to radians
                        // before rotating the X unit vector.
                        objectDirection = objectDirection.Rotate((roomSanitaryObject as RoomElement).GlobalConnector.RotationZ * Math.PI / 180);
                        // A dot product of two unit vectors within 0.01 of 1 means the object
                        // points almost exactly along the reference, within about 8 degrees. For
                        // example, rotation 0 with a segment along X gives 1 and is included,
                        // while rotation 180 gives -1 and is skipped.
                        if (symbols != null && Math.Abs(baseLine * objectDirection - 1) < 0.01)
                        {
                            List<SimpleOutputSymbol> objectSymbols = AssociatedModeShell.GetElectricSymbols(item, AssociatedMode);
                            if (objectSymbols != null)
                            {
                                symbols.AddRange(objectSymbols);
                            }
                        }
                    }
                }
            }
            return symbols;
        }

        /// <summary>
        /// The parameterless form always turns category handling on.
        /// </summary>
        public override DimensionCollection BuildAutoDimensions()
        {
            return BuildAutoDimensions(true);
        }

        public override DimensionCollection BuildAutoDimensions(bool enabledCategories, DataRepresentation data = null)
        {
            EnabledCategories = enabledCategories;
            // Recomputes the shared floorData from the static segments. Every later step here, and
            // later GetContour and CreateElectricSymbols calls, use this result; an empty result
            // ends the build with an empty collection.
            floorData = SideElevationShell.CalculateElevationViewFloorData(Segments);
            if (floorData == null || floorData.Count == 0)
            {
                return new DimensionCollection();
            }

            double lineLength = GetTotalLength();
            double levelHeight = Get.CurLevel.Height;

            // The four borders form a rectangle. With length 750 and height 2700: left
            // (0,0)-(0,2700), bottom (0,0)-(750,0), right (750,0)-(750,2700), top
            // (750,2700)-(0,2700).
            leftBorder = new StreightLine2D(Point2D.Zero, new Point2D(0, levelHeight));
            bottomBorder = new StreightLine2D(Point2D.Zero, new Point2D(lineLength, 0));
            rightBorder = new StreightLine2D(new Point2D(lineLength, 0), new Point2D(lineLength, levelHeight));
            topBorder = new StreightLine2D(new Point2D(lineLength, levelHeight), new Point2D(0, levelHeight));
            // The border lines themselves are the keys, so every lookup must use these same
            // instances through the Border properties.
            lineCategories = new Dictionary<StreightLine2D, List<DimensionCategories>>();
            lineCategories.Add(bottomBorder, new List<DimensionCategories>());
            lineCategories.Add(leftBorder, new List<DimensionCategories>());
            lineCategories.Add(rightBorder, new List<DimensionCategories>());
            lineCategories.Add(topBorder, new List<DimensionCategories>());

            // Dimensions are moved out to the borders only when categories are enabled and the
            // check on the bottom border allows it. Each builder below then merges its result
            // through AddUniqueDimensions instead of plain appending.
            shiftDimensionsOutside = EnabledCategories && EnabledShiftDimensionsOutsideOnFaceView(AssociatedMode, bottomBorder);

            DimensionCollection dimensions = new DimensionCollection();

            List<MuralProjectionOnFace> muralsOnFace = SideElevationShell.CalculateMuralProjectionsOnFace(floorData);

            List<RoomObjectOnFace> roomObjectsOnFace = new List<RoomObjectOnFace>();
            // When room-object dimensions are off, roomObjectsOnFace stays an empty list, so the
            // second room-object pass and the disposal loop below do nothing.
            if (EnabledRoomObjectDimensions)
            {
                roomObjectsOnFace = SideElevationShell.GetRoomObjectsOnFace(floorData, muralsOnFace, AssociatedMode);
                dimensions.AddRange(BuildRoomObjectsDimensions(roomObjectsOnFace));
            }

            if (OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.MuralsOnFace))
            {
                var muralDims = BuildMuralDimensions(muralsOnFace);
                if (shiftDimensionsOutside)
                {
                    RoomFaceShell.AddUniqueDimensions(dimensions, muralDims, lineCategories);
                }
                else
                {
                    dimensions.AddRange(muralDims);
                }
            }

            List<Transformed2DObject> t2Ds = new List<Transformed2DObject>();

            // t2Ds stays empty unless opening dimensions are enabled, so the disposal loop below
            // only touches objects created here.
            if (OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.WindowsAndDoorsOnFace))
            {
                t2Ds = CalculateTransformed2DObjects(muralsOnFace);
                var openingsDims = BuildFaceOpeningsElevationDimensions(t2Ds);
                if (shiftDimensionsOutside)
                {
                    RoomFaceShell.AddUniqueDimensions(dimensions, openingsDims, lineCategories);
                }
                else
                {
                    dimensions.AddRange(openingsDims);
                }
            }

            // This second pass over the same room objects builds the sanitary group and per-object
            // dimensions from the list filled above.
            if (EnabledRoomObjectDimensions)
            {
                var roomObjectsDims = BuildSanitaryRoomObjectsDimensions(roomObjectsOnFace);
                if (shiftDimensionsOutside)
                {
                    RoomFaceShell.AddUniqueDimensions(dimensions, roomObjectsDims, lineCategories);
                }
                else
                {
                    dimensions.AddRange(roomObjectsDims);
                }
            }
            
            // Освобождение ресурсов
            foreach (var item in roomObjectsOnFace)
            {
                item.Dispose();
            }
            roomObjectsOnFace.Clear();
            foreach (var item in muralsOnFace)
            {
                item.Dispose();
            }
            muralsOnFace.Clear();
            foreach (var item in t2Ds)
            {
                item.Dispose();
            }
            t2Ds.Clear();

            if (OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.TotalFacadeHeight))
            {
                var totalDims = BuildTotalBuildingHeightDimension();
                if (shiftDimensionsOutside)
                {
                    RoomFaceShell.AddUniqueDimensions(dimensions, totalDims, lineCategories);
                }
                else
                {
                    dimensions.AddRange(totalDims);
                }
            }

            return dimensions;
        }

        /// <summary>
        /// Collects openings in two passes: building apertures measured against the whole floor,
        /// then apertures found inside each mural's face projection. Both passes add to one list;
        /// the mural entries gain their aperture data as a side effect.
        /// </summary>
        private List<Transformed2DObject> CalculateTransformed2DObjects(List<MuralProjectionOnFace> muralsOnFace)
        {
            // Собираем проемы с расчетом на планиметрию здания.
            List<ApertureOnFace> apertures = new List<ApertureOnFace>();
            List<Transformed2DObject> result = new List<Transformed2DObject>();
            // This overload fills both lists; the apertures are appended after the other
            // transformed objects so that every opening ends up in result.
            SideElevationShell.CalculateAperturesOnFace(floorData, apertures, result);

            result.AddRange(apertures);

            // Собираем проемы с расчетом на планиметрию муралов.
            SideElevationShell.CalculateAperturesOnFace(floorData, muralsOnFace);
            foreach (var mural in muralsOnFace)
            {
                foreach (var fprData in mural.FaceProjectionData)
                {
                    result.AddRange(fprData.AperturesOnFace);
                    result.AddRange(fprData.AperturesOnFaceEx);
                }
            }

            return result;
        }

        /// <summary>
        /// Makes a bottom chain from 0 to the total length, split at the profile joints, and a
        /// vertical dimension of the level height on the left border. Both are tagged
        /// BuildingTotalSize.
        /// </summary>
        private DimensionCollection BuildTotalBuildingHeightDimension()
        {
            DimensionCollection result = new DimensionCollection();
            double height = Get.CurLevel.Height;
            double distance = GetTotalLength();

            LineDimensionDataDictionary data = new LineDimensionDataDictionary();
            // The dictionary is new, so this branch always runs; the indexer returns null for a
            // line with no entry. The shift is negated for the bottom border, so bottom and left
            // offsets have opposite signs.
            if (data[BottomBorder] == null)
            {
                data[BottomBorder] = new DimensionsData(DimensionCategories.BuildingTotalSize);
                data[BottomBorder].Shift = -RoomFaceShell.GetDimensionShift(lineCategories, BottomBorder, DimensionCategories.BuildingTotalSize) * 50;
            }

            data[BottomBorder].Points.Add(Point2D.Zero);
            data[BottomBorder].Points.Add(new Point2D(distance, 0));

            AddFloorProfilePoints(data);

            result.AddRange(DimensionsBuilder.BuildDimensions(data, AssociatedMode, 1));

            ChainDimension dimBuildingHeight = new ChainDimension(AssociatedMode, Point2D.Zero, new Point2D(0, height), 50, 0);
            dimBuildingHeight.Shift = RoomFaceShell.GetDimensionShift(lineCategories, LeftBorder, DimensionCategories.BuildingTotalSize) * 50;
            dimBuildingHeight.Category = DimensionCategories.BuildingTotalSize;
            result.Add(dimBuildingHeight);

            return result;
        }

        /// <summary>
        /// Trims dimension data to the elevation's width. Bottom-line points outside [0, total
        /// length] along the bottom direction are removed. Vertical lines whose X lies outside that
        /// range are dropped whole.
        /// </summary>
        private void KeepDimensionsInBound(LineDimensionDataDictionary data)
        {
            Point2D startPoint = Point2D.Zero;
            Point2D endPoint = new Point2D(GetTotalLength(), 0);
            Vector2D bound = new Vector2D(startPoint, endPoint);
            if (data[BottomBorder] != null)
            {
                // Iterates backwards so that RemoveAt does not shift points not yet visited.
                for (int i = data[BottomBorder].Points.Count - 1; i >= 0; i--)
                {
                    Point2D item = data[BottomBorder].Points[i];
                    // With length 750: the point (-10,0) gives (-10,0)·(750,0) < 0 and is removed.
                    // The point (800,0) gives (750-800,0)·(750,0) < 0 and is removed too.
                    // Endpoints give 0 and stay. If the length is 0 the bound is a zero vector and
                    // nothing is removed.
                    if (new Vector2D(startPoint, item) * bound < 0)
                    {
                        data[BottomBorder].Points.RemoveAt(i);
                    }
                    else if (new Vector2D(item, endPoint) * bound < 0)
                    {
                        data[BottomBorder].Points.RemoveAt(i);
                    }
                }
            }

            if (data.Keys.Count == 0)
            {
                return;
            }

            List<StreightLine2D> removed = new List<StreightLine2D>();
            foreach (StreightLine2D key in data.Keys)
            {
                // Only vertical keys, with X differing by at most 0.001, are tested; horizontal
                // and slanted lines are always kept.
                if (Math.Abs(key.P1.X - key.P2.X) <= 0.001)
                {
                    if (key.P1.X >= 0 && key.P1.X <= endPoint.X)
                    {
                        continue;
                    }

                    removed.Add(key);
                }
            }

            // Очищаем линии выходящие за грани внешней линии размеров.
            foreach (StreightLine2D item in removed)
            {
                data.Remove(item);
            }
        }

        /// <summary>
        /// Each opening adds its left and right edges to the bottom chain and gets a vertical
        /// height dimension at its centre. The vertical goes to a side border when shifting is on,
        /// and sits at the opening when shifting is off.
        /// </summary>
        private DimensionCollection BuildFaceOpeningsElevationDimensions(List<Transformed2DObject> t2Ds)
        {
            DimensionCollection result = new DimensionCollection();
            LineDimensionDataDictionary data = new LineDimensionDataDictionary();
            Point2D startPoint = default(Point2D);
            Point2D endPoint = default(Point2D);
            foreach (var t2d in t2Ds)
            {
                if (data[BottomBorder] == null)
                {
                    data[BottomBorder] = new DimensionsData(DimensionCategories.Openings);
                    data[BottomBorder].Shift = -RoomFaceShell.GetDimensionShift(lineCategories, BottomBorder, DimensionCategories.Openings) * 50;
                }

                // Edges are added even for openings skipped below; edges outside the face are
                // removed later by KeepDimensionsInBound.
                data[BottomBorder].Points.Add(t2d.Location);
                data[BottomBorder].Points.Add(new Point2D(t2d.LocationX + t2d.Width, t2d.LocationY));

                // Example: LocationX 100, Width 80, LocationY 900, Height 1200 gives bottom points
                // 100 and 180, centre x 140, and a vertical from (140,2100) down to (140,900). A
                // centre outside [0, bottom end] skips the vertical.
                startPoint.X = t2d.LocationX + t2d.Width / 2;
                if (startPoint.X < 0 || startPoint.X > BottomBorder.P2.X)
                {
                    continue;
                }

                startPoint.Y = t2d.LocationY + t2d.Height;
                endPoint.X = startPoint.X;
                endPoint.Y = t2d.LocationY;
                if (shiftDimensionsOutside)
                {
                    List<Point2D> points = new List<Point2D> { startPoint, endPoint };
                    var middle = Point2D.GetMiddlePoint(BottomBorder.P1, BottomBorder.P2).X;
                    // The two vertical points are handed over together with the opening's centre
                    // x, the middle x of the bottom border and both side borders.
                    RoomFaceShell.AddSideDimension(data, DimensionCategories.Openings, points, startPoint.X, middle, RightBorder, LeftBorder, lineCategories);
                }
                else
                {
                    // The chain runs from the opening top down to the floor. When the sill is more
                    // than 5 units above or below 0, a knot at the sill splits it: for the
                    // example, 0 to 900 and 900 to 2100.
                    ChainDimension dimension = new ChainDimension(AssociatedMode, startPoint, new Point2D(endPoint.X, 0));
                    dimension.Shift = 0;
                    dimension.Category = DimensionCategories.Openings;
                    result.Add(dimension);

                    if (Math.Abs(t2d.LocationY) > 5)
                    {
                        startPoint.Y = t2d.LocationY;
                        dimension.AddKnot(endPoint);
                    }
                }
            }

            AddFloorProfilePoints(data);

            // Profile joints are added before trimming so that joints beyond the face are removed
            // along with the other out-of-range points.
            KeepDimensionsInBound(data);

            result.AddRange(DimensionsBuilder.BuildDimensions(data, AssociatedMode, 5));

            return result;
        }

        /// <summary>
        /// Построение размеров для отражых объектов помещения.
        /// </summary>
        /// <param name="roomObjectsOnFace">Коллекция отражых объектов помещения.</param>
        private DimensionCollection BuildRoomObjectsDimensions(List<RoomObjectOnFace> roomObjectsOnFace)
        {
            // Resets the electric layer before sorting, because the sort is given
            // ElectricLayerSymbols and the objects' direction is checked against the first
            // segment.
            ResetElectricLayerSymbols();
            roomObjectsOnFace = OutputShell.GetVisibleRoomObjectsOnFace(roomObjectsOnFace, AssociatedMode);
            var roomObjectCategories = RoomFaceShell.SortRoomObjectsIntoCategories(roomObjectsOnFace, ElectricLayerSymbols, AssociatedMode, EnabledCategories, segments[0].Vector);
            DimensionCollection dimensions = new DimensionCollection();

            // With categories enabled, the SanitaryElectric group is emptied here, so it produces
            // no dimensions in this pass.
            if (EnabledCategories && roomObjectCategories[DimensionCategories.SanitaryElectric].Count > 0)
            {
                roomObjectCategories[DimensionCategories.SanitaryElectric].Clear();
            }

            // Vertical electric data is accumulated over every category and built only once after
            // the loop. Each category, by contrast, gets its own fresh dictionary.
            LineDimensionDataDictionary roomObjectElectricChararacteristicsVertical = new LineDimensionDataDictionary();

            foreach (var roomObjectPair in roomObjectCategories)
            {
                LineDimensionDataDictionary roomObjectsWarnings = new LineDimensionDataDictionary();
                foreach (var roomObject in roomObjectPair.Value)
                {
                    RoomFaceShell.BuildRoomObjectDimensions(roomObject, roomObjectsWarnings, ElectricLayerSymbols, AssociatedMode, roomObjectPair.Key, roomObjectElectricChararacteristicsVertical, segments[0].Vector, lineCategories, CreateDimensionContext());
                }

                AddFloorProfilePoints(roomObjectsWarnings);
                KeepDimensionsInBound(roomObjectsWarnings);
                var roomObjectsWarningDims = DimensionsBuilder.BuildDimensions(roomObjectsWarnings, AssociatedMode, 3);
                if (shiftDimensionsOutside)
                {
                    RoomFaceShell.AddUniqueDimensions(dimensions, roomObjectsWarningDims, lineCategories);
                }
                else
                {
                    dimensions.AddRange(roomObjectsWarningDims);
                }
            }

            var verticalRoomObjects = DimensionsBuilder.BuildDimensions(roomObjectElectricChararacteristicsVertical, AssociatedMode, 3);
            if (shiftDimensionsOutside)
            {
                RoomFaceShell.AddUniqueDimensions(dimensions, verticalRoomObjects, lineCategories);
            }
            else
            {
                dimensions.AddRange(verticalRoomObjects);
            }

            // Скрытие ненужных.
            if (!EnabledRoomObjectDimensions)
            {
                foreach (Dimension dim in dimensions)
                {
                    dim.Visible = false;
                }
            }

            return dimensions;
        }

        /// <summary>
        /// Builds group dimensions first, then each object's own dimensions, into one dictionary.
        /// Both steps get the two parts of the GetExceptionTypes tuple and a fresh context from the
        /// current borders.
        /// </summary>
        private DimensionCollection BuildSanitaryRoomObjectsDimensions(List<RoomObjectOnFace> roomObjectsOnFace)
        {
            LineDimensionDataDictionary roomObjectsWarnings = new LineDimensionDataDictionary();
            var objectTypes = RoomFaceShell.GetExceptionTypes();
            RoomFaceShell.BuildSanitarySubcategoryGroupDimensions(roomObjectsOnFace, roomObjectsWarnings, lineCategories, CreateDimensionContext(), objectTypes.Item1, objectTypes.Item2);
            foreach (var roomObject in roomObjectsOnFace)
            {
                RoomFaceShell.AddUniqueObjectDimensions(roomObjectsWarnings, roomObject, lineCategories, CreateDimensionContext(), objectTypes.Item1, objectTypes.Item2);
            }

            AddFloorProfilePoints(roomObjectsWarnings);
            KeepDimensionsInBound(roomObjectsWarnings);
            var roomObjectsWarningDims = DimensionsBuilder.BuildDimensions(roomObjectsWarnings, AssociatedMode, 3);

            // Скрытие ненужных.
            if (!EnabledRoomObjectDimensions)
            {
                foreach (Dimension dim in roomObjectsWarningDims)
                {
                    dim.Visible = false;
                }
            }

            return roomObjectsWarningDims;
        }

        /// <summary>
        /// Добавление точек стыков сегментов профиля на нижнюю размерную линию.
        /// </summary>
        private void AddFloorProfilePoints(LineDimensionDataDictionary data)
        {
            // Замер проекции профиля.
            if (data[BottomBorder] != null && floorData.Count > 0)
            {
                // Each segment endpoint is projected onto the first segment and measured from that
                // segment's start, giving its x on the bottom line. For example, segments
                // (0,0)-(300,0) and (300,0)-(750,0) give 0, 300, 300 and 750. The 0 and 750 match
                // the border ends, and 300 is added only once.
                Point2D start = new StreightLine2D(floorData[0].ViewSegment).Project(floorData[0].ViewSegment.P1);
                foreach (ElevationViewFloorDataItem item in floorData)
                {
                    Point2D projectPoint1 = item.ViewSegment.P1.IsNaN() ? Point2D.NaN : new Point2D(start.Distance(floorData[0].ViewSegment.Project(item.ViewSegment.P1)), 0);
                    Point2D projectPoint2 = item.ViewSegment.P2.IsNaN() ? Point2D.NaN : new Point2D(start.Distance(floorData[0].ViewSegment.Project(item.ViewSegment.P2)), 0);
                    // NaN endpoints, points equal to either end of the bottom border, and points
                    // already present are skipped, so no joint appears twice in the chain.
                    if (!projectPoint1.IsNaN() && !projectPoint1.Equals(BottomBorder.P1) && !projectPoint1.Equals(BottomBorder.P2) && !data[BottomBorder].Points.Contains(projectPoint1))
                    {
                        data[BottomBorder].Points.Add(projectPoint1);
                    }

                    if (!projectPoint2.IsNaN() && !projectPoint2.Equals(BottomBorder.P1) && !projectPoint2.Equals(BottomBorder.P2) && !data[BottomBorder].Points.Contains(projectPoint2))
                    {
                        data[BottomBorder].Points.Add(projectPoint2);
                    }
                }
            }
        }

        /// <summary>
        /// Построение размеров для муралов расчетом на контур этажа.
        /// </summary>
        /// <param name="muralsOnFace">Коллекция данных о муралах.</param>
        private DimensionCollection BuildMuralDimensions(List<MuralProjectionOnFace> muralsOnFace)
        {
            LineDimensionDataDictionary dimensionsDictionary = new LineDimensionDataDictionary();

            DimensionCollection dimensions = new DimensionCollection();
            foreach (var item in muralsOnFace)
            {
                // A mural is dimensioned only when it allows dimensions in output and is at least
                // as wide as the user's minimum mural size.
                if (!item.Mural.ShowDimensionsInOutput || item.Width < Get.PritezaSettings.CurrentUserSettings.OutputMuralMinSize)
                {
                    continue;
                }

                RoomFaceShell.AddMuralDimensionData(dimensionsDictionary, item, GetTotalLength(), BottomBorder, LeftBorder, RightBorder, lineCategories);
            }

            AddFloorProfilePoints(dimensionsDictionary);
            KeepDimensionsInBound(dimensionsDictionary);
            dimensions.AddRange(DimensionsBuilder.BuildDimensions(dimensionsDictionary, AssociatedMode, 2));

            return dimensions;
        }

        /// <summary>
        /// Получение контекста исключающего смещение из пределов грани стены на которой расположен объект.
        /// </summary>
        /// <returns>Контекст исключающий смещение.</returns>
        private RoomFaceShell.DimensionContext CreateDimensionContext()
        {
            RoomFaceShell.DimensionContext result = new RoomFaceShell.DimensionContext
            {
                BottomLine = BottomBorder,
                LeftLine = LeftBorder,
                RightLine = RightBorder,
                TopLine = TopBorder,
                EnabledCategories = EnabledCategories,
                EnableShiftDimensions = shiftDimensionsOutside
            };

            return result;
        }

        /// <summary>
        /// Returns a fixed name for this view.
        /// </summary>
        public override string GetViewName()
        {
            return "OUTPUT_ROOMELEVATION";
        }

        /// <summary>
        /// The ID of the associated object that the constructor checked.
        /// </summary>
        public override int GetAssociatedObjectID()
        {
            return AssociatedMode.Object.ID;
        }

        /// <summary>
        /// Empties the shared floorData for every instance. Afterwards GetContour returns
        /// Contour.Empty and GetTotalLength returns 0 until BuildAutoDimensions runs again.
        /// </summary>
        public static void ClearData()
        {
            floorData.Clear();
        }

        /// <summary>
        /// Static and shared: it starts as an empty list and is replaced on each
        /// BuildAutoDimensions call.
        /// </summary>
        private static List<ElevationViewFloorDataItem> floorData = new List<ElevationViewFloorDataItem>();
        #endregion
    }
}
