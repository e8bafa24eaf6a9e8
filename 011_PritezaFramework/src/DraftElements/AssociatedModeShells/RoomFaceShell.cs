/*
 * Generates the automatic dimensions for the elevation view of one room wall face, in a face-local
 * plane where X runs along the face and Y is height. BuildAutoDimensions is the entry point: it
 * gathers the room objects on the face, then adds room object, mural, aperture, water connection
 * point and overall dimensions in that order, merging each batch through AddUniqueDimensions when
 * shifting is on. Each batch places points on one of four boundary lines or on its own vertical
 * lines. GetDimensionShift turns the order in which categories first claim a boundary line into a
 * stacking offset of 50 per row. That shared registry, lineDimensionsData, is also trimmed by the
 * dedup and refinement passes, so call order decides which category sits nearest the wall. Most
 * helpers are static and get lines and flags through DimensionContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Sani;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    /// <summary>
    /// Shell for the view of one ConstructionFace; it owns the face's four boundary lines and the
    /// row registry that every dimension builder below reads and updates.
    /// </summary>
    public class RoomFaceShell : AssociatedFaceShell
    {
        /// <summary>
        /// Set once in the constructor and never null once the constructor has returned.
        /// </summary>
        ConstructionFace constructionFace;

        /// <summary>
        /// The four boundary lines are built once and are the keys of lineDimensionsData;
        /// AddSideDimension and AddMuralDimensionData compare a chosen line against the right line
        /// with ==, so these instances must be the ones passed around.
        /// </summary>
        StreightLine2D leftLine;
        StreightLine2D bottomLine;
        StreightLine2D rightLine;
        StreightLine2D topLine;
        /// <summary>
        /// For each boundary line, the categories in the order they first asked for a row on it; a
        /// category's index plus one is its row, and each row lies 50 further from the face. The
        /// dictionary is not reset at the start of a build, so a category listed earlier keeps its
        /// row; AddUniqueDimensions and RefineVerticalDimensions remove categories from it.
        /// </summary>
        Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData;
        /// <summary>
        /// Whether batches are deduplicated and vertical measures stacked on the side lines;
        /// recomputed at the start of each BuildAutoDimensions call and copied into every
        /// DimensionContext.
        /// </summary>
        bool enableShiftDimensions = true;

        public RoomFaceShell(AssociatedMode associatedMode) : base(associatedMode)
        {
            // The cast gives null for any other object type, which is rejected at once so later
            // members can use ConstructionFace without null checks.
            constructionFace = AssociatedMode.Object as ConstructionFace;
            if (ConstructionFace == null)
            {
                throw new ArgumentException("associatedMode.Object must be ConstructionFace");
            }
            // Face-local rectangle with its origin at the lower-left corner: for a face 400 long
            // on a construction 250 high the corners are (0,0), (400,0), (400,250) and (0,250).
            leftLine = new StreightLine2D(Point2D.Zero, new Point2D(0, ConstructionFace.Construction.Height));
            bottomLine = new StreightLine2D(Point2D.Zero, new Point2D(ConstructionFace.Length, 0));
            rightLine = new StreightLine2D(new Point2D(ConstructionFace.Length, 0), new Point2D(ConstructionFace.Length, ConstructionFace.Construction.Height));
            // The top line runs from the upper-right corner to the upper-left one, reusing the end
            // points of the side lines.
            topLine = new StreightLine2D(rightLine.P2, leftLine.P2);
            
            // Every boundary line starts with an empty list, so the first category asking for a
            // row on a line gets row 1.
            lineDimensionsData = new Dictionary<StreightLine2D, List<DimensionCategories>>();
            lineDimensionsData.Add(bottomLine, new List<DimensionCategories>());
            lineDimensionsData.Add(leftLine, new List<DimensionCategories>());
            lineDimensionsData.Add(rightLine, new List<DimensionCategories>());
            lineDimensionsData.Add(topLine, new List<DimensionCategories>());
        }

        public ConstructionFace ConstructionFace
        {
            get { return constructionFace; }
        }

        StreightLine2D LeftLine
        {
            get { return leftLine; }
        }

        StreightLine2D BottomLine
        {
            get { return bottomLine; }
        }

        StreightLine2D RightLine
        {
            get { return rightLine; }
        }

        /// <summary>
        /// Returns the 1-based row of a category on a boundary line, appending the category when it
        /// is new. On an empty bottom list OVERALL gets 1, then APERTURES gets 2, and OVERALL asked
        /// again still gets 1. Callers multiply by 50 and choose the sign for the side; a line not
        /// in the dictionary gives 0 and so no offset.
        /// </summary>
        public static int GetDimensionShift(Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData, StreightLine2D line, DimensionCategories category)
        {
            if (!lineDimensionsData.ContainsKey(line))
            {
                return 0;
            }
            int categoryIndex = lineDimensionsData[line].IndexOf(category);
            if (categoryIndex < 0)
            {
                lineDimensionsData[line].Add(category);
                return lineDimensionsData[line].Count;
            }
            return categoryIndex + 1;
        }
        /// <summary>
        /// Moves each dimension whose start and end match the line's end points within 1 further
        /// out by shift, keeping its side: with shift 50, -100 becomes -150. A dimension with shift
        /// 0 has sign 0 and stays put, and one drawn in reverse does not match.
        /// </summary>
        public static void ShiftDimensions(DimensionCollection dimensions, StreightLine2D line, double shift)
        {
            foreach (Dimension dimension in dimensions)
            {
                if (dimension.StartPoint.Equals(line.P1, 1))
                {
                    if (dimension.EndPoint.Equals(line.P2, 1))
                    {
                        dimension.Shift += Math.Sign(dimension.Shift) * shift;
                    }
                }
            }
        }

        /// <summary>
        /// Builds with categories enabled and without precomputed view data.
        /// </summary>
        public override DimensionCollection BuildAutoDimensions()
        {
            return BuildAutoDimensions(true);
        }

        /// <summary>
        /// Each batch registers its categories on the boundary lines as it runs, so earlier batches
        /// get rows nearer the face, and later batches are checked for duplicates against
        /// everything already collected.
        /// </summary>
        public override DimensionCollection BuildAutoDimensions(bool enabledCategories, DataRepresentation data = null)
        {
            EnabledCategories = enabledCategories;
            // Shifting needs categories; with categories off every batch is appended as built,
            // without dedup.
            this.enableShiftDimensions = EnabledCategories && AssociatedModeShell.EnabledShiftDimensionsOutsideOnFaceView(AssociatedMode, this.bottomLine);

            DimensionCollection dimensions = new DimensionCollection();
            List<RoomObjectOnFace> roomObjectsOnFace = new List<RoomObjectOnFace>();

            // needClear records whether this method owns the room objects: those taken from
            // FaceViewData belong to the caller and are kept, those fetched here are disposed at
            // the end.
            bool needClear = true;
            if (this.EnabledRoomObjectDimensions)
            {
                FaceViewData faceData = data as FaceViewData;
                // A FaceViewData with no room objects counts as absent, so the objects are fetched
                // from the face instead.
                needClear = faceData == null || faceData.RoomObjectsOnFace.Values.Count == 0;
                if (!needClear)
                {
                    foreach (var pair in faceData.RoomObjectsOnFace)
                    {
                        roomObjectsOnFace.Add(pair.Value);
                    }
                }
                else
                {
                    roomObjectsOnFace = FaceShell.GetRoomObjectsOnFace(ConstructionFace, double.NaN);
                }
                // Room object dimensions come first, so their categories take the innermost rows
                // on the boundary lines.
                dimensions.AddRange(BuildRoomObjectDimensions(roomObjectsOnFace));
            }

            if (OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.Murals))
            {
                var currentDimensions = BuildMuralDimensions();
                if (enableShiftDimensions)
                {
                    // AddUniqueDimensions drops chains already collected and pulls later rows
                    // inward; the non-shifting branch keeps duplicates.
                    AddUniqueDimensions(dimensions, currentDimensions, lineDimensionsData);
                }
                else
                {
                    dimensions.AddRange(currentDimensions);
                }
            }

            if (OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.Apertures))
            {
                var currentDimensions = BuildApertureDimensions();
                if (enableShiftDimensions)
                {
                    AddUniqueDimensions(dimensions, currentDimensions, lineDimensionsData);
                }
                else
                {
                    dimensions.AddRange(currentDimensions);
                }
            }

            // Connection point dimensions get the unfiltered object list; visibility filtering
            // happens only inside BuildRoomObjectDimensions.
            if (EnabledRoomObjectDimensions)
            {
                DimensionCollection SanitarySubcategoryDimensions = BuildSanitarySubcategoryDimensions(roomObjectsOnFace);
                if (enableShiftDimensions)
                {
                    AddUniqueDimensions(dimensions, SanitarySubcategoryDimensions, lineDimensionsData);
                }
                else
                {
                    dimensions.AddRange(SanitarySubcategoryDimensions);
                }
            }
            
            // Overall width and height are added last, so on a fresh registry they take the
            // outermost row on the bottom and left lines; they are appended directly, with no
            // dedup.
            if (OutputPagesDimensionSettings.IsEnabled(AssociatedMode.WorkModeCategory, AssociatedMode.ViewMode, GeneralDimensionTypes.OVERALL))
            {
                dimensions.AddRange(BuildFaceDimensions());
            }

            // With room object dimensions off the list is empty and nothing is disposed.
            if (needClear)
            {
                foreach (var roomObjectOnFace in roomObjectsOnFace)
                {
                    roomObjectOnFace.Dispose();
                }
            }
            // Clearing only drops this method's references; objects owned by FaceViewData stay
            // alive there.
            roomObjectsOnFace.Clear();

            return dimensions;
        }

        /// <summary>
        /// Two overall chains: the full face width along the bottom line with a negative shift and
        /// the full height along the left line with a positive shift. If OVERALL is the third
        /// category on the bottom line, the width chain gets Shift -150.
        /// </summary>
        DimensionCollection BuildFaceDimensions()
        {
            DimensionCollection results = new DimensionCollection();
            double height = ConstructionFace.Construction.Height;
            double width = ConstructionFace.Length;

            Dimension dimension = new ChainDimension(AssociatedMode, Point2D.Zero, new Point2D(width, 0), 50, 1);
            dimension.Shift = -GetDimensionShift(lineDimensionsData, BottomLine, DimensionCategories.OVERALL) * 50;
            dimension.Category = DimensionCategories.OVERALL;
            results.Add(dimension);

            dimension = new ChainDimension(AssociatedMode, Point2D.Zero, new Point2D(0, height), 50, 1);
            dimension.Shift = GetDimensionShift(lineDimensionsData, LeftLine, DimensionCategories.OVERALL) * 50;
            dimension.Category = DimensionCategories.OVERALL;
            results.Add(dimension);
            return results;
        }

        /// <summary>
        /// Collects the widths of all apertures into one bottom chain and their heights either into
        /// stacked side chains or into one vertical chain per aperture. Bottom and side points go
        /// through a LineDimensionDataDictionary converted by DimensionsBuilder at the end, while
        /// the unshifted per-aperture chains are created directly.
        /// </summary>
        DimensionCollection BuildApertureDimensions()
        {
            DimensionCollection dimensions = new DimensionCollection();
            LineDimensionDataDictionary dimensionsData = new LineDimensionDataDictionary();
            DimensionCategories category = DimensionCategories.APERTURES;
            Point2D topPoint = default(Point2D);
            Point2D bottomPoint = default(Point2D);
            foreach (HalfAperture halfAperture in ConstructionFace.HalfsApertures)
            {
                double distance = halfAperture.Aperture.Distance;
                double width = halfAperture.Aperture.Width;
                // The aperture distance is mirrored for the front half so it is measured from this
                // face's origin: face length 400, width 100 and distance 50 give 400 - 100 - 50 =
                // 250.
                if (halfAperture == halfAperture.Aperture.FrontHalf)
                {
                    distance = ConstructionFace.Length - width - distance;
                }
                double mountingHeight = halfAperture.Aperture.MountingHeight;
                // The bottom entry and its APERTURES row are created on the first aperture only; a
                // face without apertures registers no row.
                if (dimensionsData[BottomLine] == null)
                {
                    dimensionsData[BottomLine] = new DimensionsData(category);
                    dimensionsData[BottomLine].Shift = -GetDimensionShift(lineDimensionsData, BottomLine, category) * 50;
                }
                // Left and right edges of the opening, both carrying the sill height as Y.
                dimensionsData[BottomLine].Points.Add(new Point2D(distance, mountingHeight));
                dimensionsData[BottomLine].Points.Add(new Point2D(distance + width, mountingHeight));

                // Vertical points go through the middle of the opening: the head at sill plus
                // opening height, and the sill itself.
                topPoint.X = distance + width / 2;
                topPoint.Y = mountingHeight + halfAperture.Aperture.Height;
                bottomPoint.X = topPoint.X;
                bottomPoint.Y = mountingHeight;

                // With shifting, the head and sill join the right or left side chain depending on
                // whether the opening's centre lies right of the face's middle.
                if (enableShiftDimensions)
                {
                    List<Point2D> points = new List<Point2D>() { topPoint, bottomPoint };
                    double middle = Point2D.GetMiddlePoint(BottomLine.P1, BottomLine.P2).X;
                    AddSideDimension(dimensionsData, category, points, topPoint.X, middle, RightLine, LeftLine, lineDimensionsData);
                }
                else
                {
                    // Without shifting each aperture gets its own unshifted chain from the head
                    // down to the floor at Y 0; a knot at the sill is added only when the sill is
                    // more than 5 from the floor, so an opening standing on the floor shows one
                    // segment.
                    ChainDimension dimension = new ChainDimension(AssociatedMode, topPoint, new Point2D(topPoint.X, 0));
                    dimension.Shift = 0;
                    dimension.Category = category;
                    dimensions.Add(dimension);
                    if (Math.Abs(mountingHeight) > 5)
                    {
                        dimension.AddKnot(bottomPoint);
                    }
                }
            }
            // All point sets are converted together after the loop, so the bottom chain holds the
            // edges of every aperture.
            dimensions.AddRange(DimensionsBuilder.BuildDimensions(dimensionsData, AssociatedMode, 5));
            return dimensions;
        }

        /// <summary>
        /// Dimensions the visible murals that ask for output dimensions and whose bounds reach
        /// OutputMuralMinSize in both height and width; failing either check drops the mural.
        /// Positions go into shared bottom and side chains through AddMuralDimensionData, and
        /// vertical free murals also get one dimension per outline face.
        /// </summary>
        DimensionCollection BuildMuralDimensions()
        {
            LineDimensionDataDictionary dimensionsData = new LineDimensionDataDictionary();

            List<MuralOnFace> muralsOnFace = OutputShell.GetVisibleMuralsOnFace(FaceShell.GetMuralsOnFace(ConstructionFace), AssociatedMode);

            DimensionCollection dimensions = new DimensionCollection();
            foreach (var mural in muralsOnFace)
            {
                if (!mural.Mural.ShowDimensionsInOutput)
                {
                    continue;
                }
                RectangularShape bounds = mural.ShapeOnPlane.GetBounds();
                if (bounds.Height < Get.PritezaSettings.CurrentUserSettings.OutputMuralMinSize)
                {
                    continue;
                }
                if (bounds.Width < Get.PritezaSettings.CurrentUserSettings.OutputMuralMinSize)
                {
                    continue;
                }
                AddMuralDimensionData(dimensionsData, mural, ConstructionFace.Length, BottomLine, LeftLine, RightLine, lineDimensionsData);
                if (mural.Mural is VerticalFreeMural)
                {
                    dimensions.AddRange(BuildVerticalFreeMuralDimensions(mural));
                }
            }
            dimensions.AddRange(DimensionsBuilder.BuildDimensions(dimensionsData, AssociatedMode, 2));
            return dimensions;
        }

        /// <summary>
        /// Adds a mural's horizontal extent to the bottom chain and its vertical extent to a side
        /// chain, creating each HEIGHT entry and its row when first needed; Thickness serves as the
        /// mural's vertical size on the face plane.
        /// </summary>
        internal static void AddMuralDimensionData(LineDimensionDataDictionary dimensionsData, Transformed2DObject mural, double faceLength, StreightLine2D bottomLine, StreightLine2D leftLine, StreightLine2D rightLine, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData)
        {
            if (dimensionsData[bottomLine] == null)
            {
                dimensionsData[bottomLine] = new DimensionsData(DimensionCategories.HEIGHT);
                dimensionsData[bottomLine].Shift = -GetDimensionShift(lineDimensionsData, bottomLine, DimensionCategories.HEIGHT) * 50;
            }
            dimensionsData[bottomLine].Points.Add(mural.Location);
            // The right edge is placed at floor level, while the left point keeps the mural's own
            // Y.
            dimensionsData[bottomLine].Points.Add(new Point2D(mural.Location.X + mural.Width, 0));

            StreightLine2D sideLine;
            // The side is chosen by the mural's left edge against half the face length: on a face
            // 300 long a mural starting at 160 goes to the right line, one starting at 150 to the
            // left.
            if (mural.Location.X > faceLength / 2)
            {
                sideLine = rightLine;
            }
            else
            {
                sideLine = leftLine;
            }
            if (dimensionsData[sideLine] == null)
            {
                dimensionsData[sideLine] = new DimensionsData(DimensionCategories.HEIGHT);

                // Right-side rows get negative shifts and left-side rows positive ones, the same
                // convention as AddSideDimension.
                int shift = sideLine == rightLine ? -1 : 1;
                dimensionsData[sideLine].Shift = shift * GetDimensionShift(lineDimensionsData, sideLine, DimensionCategories.HEIGHT) * 50;
            }
            dimensionsData[sideLine].Points.Add(mural.Location);
            dimensionsData[sideLine].Points.Add(new Point2D(mural.Location.X, mural.Location.Y + mural.Thickness));
        }

        /// <summary>
        /// Dimensions each outline face of a vertical free mural, read as a Construction whose
        /// faces are moved by the mural's location. Straight faces become unshifted chains along
        /// the edge, arc faces become radius dimensions, and faces of other shapes get nothing.
        /// </summary>
        DimensionCollection BuildVerticalFreeMuralDimensions(MuralOnFace mural)
        {
            DimensionCollection dimensions = new DimensionCollection();
            Vector2D muralLocation = new Vector2D(mural.Location.X, mural.Location.Y);
            foreach (ConstructionFace face in ((Construction)mural.Mural).Faces)
            {
                Line2D line = face.Shape as Line2D;
                if (line != null)
                {
                    ChainDimension chainDimension = new ChainDimension(AssociatedMode, line.GetP1() + muralLocation, line.GetP2() + muralLocation);
                    chainDimension.Category = DimensionCategories.HEIGHT;
                    chainDimension.Shift = 0;
                    dimensions.Add(chainDimension);
                }
                else
                {
                    Arc2D arc = face.Shape as Arc2D;
                    if (arc != null)
                    {
                        Point2D center = arc.Center + muralLocation;
                        // A negative arc extent swaps start and end, so RadiusDimension receives
                        // the two points in the same rotational order for either winding.
                        Point2D leftPoint = (arc.Extent < 0 ? face.EndPoint : face.StartPoint) + muralLocation;
                        Point2D rightPoint = (arc.Extent < 0 ? face.StartPoint : face.EndPoint) + muralLocation;

                        RadiusDimension radiusDimension = new RadiusDimension(AssociatedMode, center, leftPoint, rightPoint);
                        radiusDimension.Category = DimensionCategories.HEIGHT;
                        dimensions.Add(radiusDimension);
                    }
                }
            }
            return dimensions;
        }

        /// <summary>
        /// Builds room object dimensions one category at a time. Each category gets its own point
        /// dictionary so chains of different categories never merge, while the floor dictionary
        /// collects the end points of centre-dimensioned SidesAndTopCenter objects across all
        /// categories and is built once after the loop. ElectricLayerSymbols is reset first because
        /// SortRoomObjectsIntoCategories appends to it.
        /// </summary>
        DimensionCollection BuildRoomObjectDimensions(List<RoomObjectOnFace> roomObjectsOnFace)
        {
            ResetElectricLayerSymbols();

            // Reassigning the parameter leaves the caller's list unchanged, so later batches still
            // see every object.
            roomObjectsOnFace = OutputShell.GetVisibleRoomObjectsOnFace(roomObjectsOnFace, AssociatedMode);
            Dictionary<DimensionCategories, List<RoomObjectOnFace>> sortedByCategory = SortRoomObjectsIntoCategories(roomObjectsOnFace, ElectricLayerSymbols, AssociatedMode, EnabledCategories, ConstructionFace.Direction);
            DimensionCollection result = new DimensionCollection();

            // With categories enabled the AGAGGREGATE list is emptied, so those objects are
            // dimensioned only through their own categories and the floor dictionary.
            if (EnabledCategories && sortedByCategory[DimensionCategories.AGAGGREGATE].Count > 0)
            {
                sortedByCategory[DimensionCategories.AGAGGREGATE].Clear();
            }

            LineDimensionDataDictionary floorCategoryDimensionData = new LineDimensionDataDictionary();
            foreach (var pair in sortedByCategory)
            {
                DimensionCategories category = pair.Key;
                LineDimensionDataDictionary lineDimensionData = new LineDimensionDataDictionary();
                foreach (RoomObjectOnFace sobject in pair.Value)
                {
                    BuildRoomObjectDimensions(sobject, lineDimensionData, ElectricLayerSymbols, AssociatedMode, category, floorCategoryDimensionData, ConstructionFace.GlobalDirection, lineDimensionsData, GetDimensionContext());
                }
                DimensionCollection currentResults = DimensionsBuilder.BuildDimensions(lineDimensionData, AssociatedMode, 3);
                // Duplicates within a category are removed before merging, and AddUniqueDimensions
                // then drops chains repeating those of earlier categories.
                RefineVerticalDimensions(currentResults, lineDimensionsData);
                if (enableShiftDimensions)
                {
                    AddUniqueDimensions(result, currentResults, lineDimensionsData);
                }
                else
                {
                    result.AddRange(currentResults);
                }
            }
            DimensionCollection floorResults = DimensionsBuilder.BuildDimensions(floorCategoryDimensionData, AssociatedMode, 3);
            if (enableShiftDimensions)
            {
                AddUniqueDimensions(result, floorResults, lineDimensionsData);
            }
            else
            {
                result.AddRange(floorResults);
            }

            // With the electric layer off the dimensions are still returned but hidden, so their
            // rows stay registered in lineDimensionsData.
            if (EnabledElectricLayer)
            {
                return result;
            }

            foreach (Dimension dimension in result)
            {
                dimension.Visible = false;
            }
            return result;
        }

        /// <summary>
        /// Puts each room object into the categories whose chains should include it; one object can
        /// land in several lists, such as a tall cabinet in BASE_CABINETS, TALL_CABINET and
        /// WALL_CABINET. Only categories from GetAvailableCategories(allowed) have lists, and
        /// indexing another key throws. With allowed false, typed objects go only to SYMBOLS.
        /// Electric symbols of objects facing the view are appended to электро as a side effect.
        /// </summary>
        internal static Dictionary<DimensionCategories, List<RoomObjectOnFace>> SortRoomObjectsIntoCategories(List<RoomObjectOnFace> list, List<SimpleOutputSymbol> электро, AssociatedMode aView, bool allowed, Vector2D direction)
        {
            var result = new Dictionary<DimensionCategories, List<RoomObjectOnFace>>();
            foreach (DimensionCategories category in AssociatedModeShell.GetAvailableCategories(allowed))
            {
                result.Add(category, new List<RoomObjectOnFace>());
            }

            // A missing or zero face direction falls back to the X axis.
            if (direction.IsNaN() || direction.IsZero())
            {
                direction = Vector2D.OrtX;
            }
            else
            {
                direction.Normalize();
            }

            foreach (var roomObject in list)
            {
                if (roomObject.RoomObject == null)
                {
                    continue;
                }
                // Objects without a room object or sanitary object are skipped entirely, symbols
                // included.
                if (roomObject.RoomObject.SanitaryObject == null)
                {
                    continue;
                }

                SanitaryObjectType objectType = roomObject.RoomObject.SanitaryObject.GetObjectType();
                // Object types hidden in this view mode are skipped before any symbol or category
                // is recorded.
                if (!ViewDrawingConfiguration.LevelFaceDrawingLayers.IsVisibleRoomObjectType(objectType, aView.ViewMode))
                {
                    continue;
                }

                // The object's facing is the X axis rotated by its RotationZ, converted from
                // degrees to radians; RotationZ 0 on a face whose direction is the X axis gives a
                // dot product of 1.
                Vector2D perpindicularDirection = Vector2D.OrtX;
                perpindicularDirection = perpindicularDirection.Rotate(roomObject.RoomObject.GlobalConnector.RotationZ * Math.PI / 180);

                if (электро != null)
                {
                    // Only objects facing the same way as the face within 0.01 contribute symbols;
                    // an object turned by 180 degrees gives -1 and is skipped here.
                    if (Math.Abs(direction * perpindicularDirection - 1) < 0.01)
                    {
                        List<SimpleOutputSymbol> symbols = AssociatedModeShell.GetElectricSymbols(roomObject, aView);
                        if (symbols != null)
                        {
                            электро.AddRange(symbols);
                            foreach (var symbol in symbols)
                            {
                                // With categories disabled the symbols are still collected but
                                // none is classified, so the loop stops at once.
                                if (!allowed)
                                {
                                    break;
                                }
                                if (OutputSymbolConstructor.IsElectricalSymbol(symbol.Filepath))
                                {
                                    // The object is added once for each electrical symbol it
                                    // carries.
                                    result[DimensionCategories.OTHER_SYMBOLS].Add(roomObject);
                                }
                            }
                        }
                    }
                }

                if (objectType?.SubCategory?.Category != null)
                {
                    if (allowed)
                    {
                        switch (objectType.SubCategory.Category.Type)
                        {
                            // A sink goes to SINKS only when it has no water connection points;
                            // sinks with points are covered by the connection point batch.
                            case SanitaryCategoryTypes.SINK:
                                var visibleConnectionPoints = GetVisibleSanitaryObjectConnectionPoints(roomObject.RoomObject);
                                if (visibleConnectionPoints == null || visibleConnectionPoints.Count == 0)
                                {
                                    result[DimensionCategories.SINKS].Add(roomObject);
                                }
                                break;
                            case SanitaryCategoryTypes.Links_and_technical_symbols:
                                result[DimensionCategories.OTHER_SYMBOLS].Add(roomObject);
                                break;
                            case SanitaryCategoryTypes.TUB:
                                result[DimensionCategories.PIPING].Add(roomObject);
                                break;
                            case SanitaryCategoryTypes.Furniture:
                                if (objectType.Description == FrameworkStrings.BASE_CABINET)
                                {
                                    result[DimensionCategories.BASE_CABINETS].Add(roomObject);
                                }
                                else if (objectType.Description == FrameworkStrings.WORKTOP)
                                {
                                    // A worktop whose IDM object is not a worktop is skipped with
                                    // continue, which also skips the AGAGGREGATE check below for
                                    // it.
                                    if (!(roomObject.RoomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject is IDMWorktopObject))
                                    {
                                        continue;
                                    }
                                    result[DimensionCategories.BASE_CABINETS].Add(roomObject);
                                    result[DimensionCategories.WORKTOP].Add(roomObject);
                                }
                                else if (objectType.Description == FrameworkStrings.TALL_CABINET)
                                {
                                    // Cabinet types are fanned out into several categories so each
                                    // chain counts them; IsCategoryEnabledHorizontal and the
                                    // height rules then decide what each category actually
                                    // measures.
                                    result[DimensionCategories.BASE_CABINETS].Add(roomObject);
                                    result[DimensionCategories.TALL_CABINET].Add(roomObject);
                                    result[DimensionCategories.WALL_CABINET].Add(roomObject);
                                }
                                else if (objectType.Description == FrameworkStrings.WALL_CABINET || objectType.Description == FrameworkStrings.WORKTOP_TOP_CABINET)
                                {
                                    result[DimensionCategories.BASE_CABINETS].Add(roomObject);
                                    result[DimensionCategories.TALL_CABINET].Add(roomObject);
                                    result[DimensionCategories.WALL_CABINET_GAP].Add(roomObject);
                                    result[DimensionCategories.WALL_CABINET].Add(roomObject);
                                }
                                else if (IsPlinth(roomObject.RoomObject))
                                {
                                    result[DimensionCategories.WALL_CABINET].Add(roomObject);
                                }
                                else if (objectType.Description == FrameworkStrings.SINK)
                                {
                                    result[DimensionCategories.ADAPTERS].Add(roomObject);
                                }
                                else
                                {
                                    result[DimensionCategories.PIPING].Add(roomObject);
                                }
                                break;
                            case SanitaryCategoryTypes.Radiator:
                                result[DimensionCategories.RADIATOR].Add(roomObject);
                                break;
                            case SanitaryCategoryTypes.KITCHEN_SINK:
                                result[DimensionCategories.ADAPTERS].Add(roomObject);
                                break;
                            default:
                                result[DimensionCategories.SANITARY_OBJECTS].Add(roomObject);
                                break;
                        }

                        // SidesAndTopCenter objects lying along the face direction either way
                        // round, with an absolute dot product within 0.001 of 1, also go to
                        // AGAGGREGATE.
                        if (objectType.DimensioningType == SanitaryDimensioningTypes.SidesAndTopCenter)
                        {
                            if (Math.Abs(Math.Abs(roomObject.RoomObject.GetMatrix2D().Transform(Vector2D.OrtX) * direction) - 1) < 0.001)
                            {
                                result[DimensionCategories.AGAGGREGATE].Add(roomObject);
                            }
                        }
                    }
                    else
                    {
                        result[DimensionCategories.SYMBOLS].Add(roomObject);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// An object counts as a plinth when its type description is the blind plinth string or its
        /// IDM object is a plinth; a null room object or sanitary object gives false.
        /// </summary>
        internal static bool IsPlinth(RoomObject roomObject)
        {
            if (roomObject == null || roomObject.SanitaryObject == null)
            {
                return false;
            }
            if (roomObject.SanitaryObject.GetObjectType().Description == FrameworkStrings.PLINTH_BLIND)
            {
                return true;
            }

            IDMObjectData objectData = roomObject.SanitaryObject as IDMObjectData;
            if (objectData == null)
            {
                return false;
            }
            if (objectData.IDMObject is IDMPlinthObject)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Dimensions water connection points into one shared dictionary: grouped objects first
        /// through the group pass, then every object individually. Exception types are read once
        /// and passed to both, and the result is hidden rather than dropped when the electric layer
        /// is off.
        /// </summary>
        DimensionCollection BuildSanitarySubcategoryDimensions(List<RoomObjectOnFace> roomObjectsOnFace)
        {
            LineDimensionDataDictionary sanitarySubcategoryDimensionData = new LineDimensionDataDictionary();

            var types = GetExceptionTypes();

            BuildSanitarySubcategoryGroupDimensions(roomObjectsOnFace, sanitarySubcategoryDimensionData, lineDimensionsData, GetDimensionContext(), types.Item1, types.Item2);
            foreach (var sobject in roomObjectsOnFace)
            {
                BuildSanitarySubcategoryDimensions(sanitarySubcategoryDimensionData, sobject, lineDimensionsData, GetDimensionContext(), types.Item1, types.Item2);
            }
            DimensionCollection result = DimensionsBuilder.BuildDimensions(sanitarySubcategoryDimensionData, AssociatedMode, 3);
            if (EnabledElectricLayer)
            {
                return result;
            }
            foreach (Dimension dimension in result)
            {
                dimension.Visible = false;
            }
            return result;
        }

        /// <summary>
        /// Splits the types of the links and technical symbols subcategory by which dimension
        /// direction they disable; a type with both disabled is in both lists. Callers compare
        /// water point names against these types' descriptions.
        /// </summary>
        internal static (List<SanitaryObjectType> horizon, List<SanitaryObjectType> vertical) GetExceptionTypes()
        {
            var hs = new List<SanitaryObjectType>();
            var vs = new List<SanitaryObjectType>();
            var exceptTypes = SanitaryObjectTypeManager.Instance.GetSubcategory(SanitarySubCategoryTypes.LINKS_3D_AND_TECHNICAL_SYMBOLS).ObjectTypes;
            foreach (SanitaryObjectType type in exceptTypes)
            {
                if (!type.EnabledHorizontalDimensions)
                {
                    hs.Add(type);
                }
                if (!type.EnabledVerticalDimensions)
                {
                    vs.Add(type);
                }
            }
            return (hs, vs);
        }

        /// <summary>
        /// Treats room objects of one group as a unit: the first eligible member of a group
        /// collects the inlet and outlet points of itself and every later member of that group, and
        /// one dimension set is built for the whole group. groupsById keeps a group from being
        /// processed twice.
        /// </summary>
        internal static void BuildSanitarySubcategoryGroupDimensions(List<RoomObjectOnFace> list,
            LineDimensionDataDictionary sanitarySubcategoryDimensionData,
            Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData,
            DimensionContext context,
            List<SanitaryObjectType> exceptHorizontalTypes,
            List<SanitaryObjectType> exceptVerticalTypes)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }
            List<GroupObject> groupsById = new List<GroupObject>();
            GroupObject currGroup = null;
            for (int i = 0; i < list.Count; ++i)
            {
                RoomObjectOnFace roomObject1 = list[i];
                if (roomObject1.RoomObject.Group == null)
                {
                    continue;
                }
                // The object's plane X axis dotted with the global X axis must be 1 within 0.001;
                // a member turned by 90 degrees gives 0 and is skipped.
                if (Math.Abs(new Vector2D(roomObject1.Plane.OrtX.X, roomObject1.Plane.OrtX.Y) * Vector2D.OrtX - 1) > 0.001)
                {
                    continue;
                }
                if (groupsById.Contains(roomObject1.RoomObject.Group))
                {
                    continue;
                }
                currGroup = roomObject1.RoomObject.Group;
                groupsById.Add(currGroup);
                // These descriptions are matched against the water point names in
                // GetVisibleSanitaryObjectConnectionPoints.
                List<string> descriptions1 = new List<string>();
                foreach (SanitaryObjectType type in exceptHorizontalTypes)
                {
                    descriptions1.Add(type.Description);
                }
                List<string> descriptions2 = new List<string>();
                foreach (SanitaryObjectType type in exceptVerticalTypes)
                {
                    descriptions2.Add(type.Description);
                }
                List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)> connectionPoints1 = GetVisibleSanitaryObjectConnectionPoints(roomObject1.RoomObject, descriptions1, descriptions2);
                List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> pointss1 = new List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)>();
                List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> pointss2 = new List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)>();
                // The first member's points are used only when it has water points, but the group
                // is still processed for its later members.
                if (connectionPoints1 != null && connectionPoints1.Count > 0)
                {
                    // Connection point locations are scaled by the object's width, thickness and
                    // height factors before being projected onto its plane.
                    Matrix4D translationMatrix = Matrix4D.BuildScale(roomObject1.RoomObject.ScaleWidth, roomObject1.RoomObject.ScaleThickness, roomObject1.RoomObject.ScaleHeight);
                    pointss1.AddRange(CalculateConnectionPointLocations(connectionPoints1, roomObject1.Plane, translationMatrix));
                    pointss2.AddRange(CalculatePointLocations(connectionPoints1, roomObject1.Plane, translationMatrix));
                }
                // Only members after i are searched, since any earlier member of the group would
                // already have started it.
                for (int j = i + 1; j < list.Count; ++j)
                {
                    if (list[j].RoomObject.Group == null)
                    {
                        continue;
                    }
                    if (list[j].RoomObject.Group != currGroup)
                    {
                        continue;
                    }
                    if (Math.Abs(new Vector2D(list[j].Plane.OrtX.X, list[j].Plane.OrtX.Y) * Vector2D.OrtX - 1) > 0.001)
                    {
                        continue;
                    }
                    List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)> connectionPoints2 = GetVisibleSanitaryObjectConnectionPoints(list[j].RoomObject, descriptions1, descriptions2);
                    if (connectionPoints2 == null || connectionPoints2.Count <= 0)
                    {
                        continue;
                    }
                    Matrix4D translationMatrix = Matrix4D.BuildScale(list[j].RoomObject.ScaleWidth, list[j].RoomObject.ScaleThickness, list[j].RoomObject.ScaleHeight);
                    pointss1.AddRange(CalculateConnectionPointLocations(connectionPoints2, list[j].Plane, translationMatrix));
                    pointss2.AddRange(CalculatePointLocations(connectionPoints2, list[j].Plane, translationMatrix));
                }
                // Inlets and outlets of the whole group reach the point builder together, so the
                // group is laid out as one set of connections.
                BuildSanitarySubcategoryDimensions(sanitarySubcategoryDimensionData, pointss1, pointss2, lineDimensionsData, context);
                currGroup = null;
            }
        }

        /// <summary>
        /// Projects the cold and hot water inlets onto the plane after scaling, keeping each
        /// point's exclusion flags; null input gives an empty list.
        /// </summary>
        static List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> CalculateConnectionPointLocations(List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)> connectionPoints, Plane plane, Matrix4D translationMatrix)
        {
            List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> points = new List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)>();
            if (connectionPoints == null)
            {
                return points;
            }
            foreach (var pair in connectionPoints)
            {
                if (pair.ConnectionPoint.ConnectionType == ConnectionPointTypes.WaterColdIn || pair.ConnectionPoint.ConnectionType == ConnectionPointTypes.WaterHotIn)
                {
                    Point3D locationInRoom = translationMatrix.Transform(pair.ConnectionPoint.Location);
                    Point2D pointOnPlane = plane.Project(locationInRoom);
                    points.Add((pointOnPlane, pair.ExcludedHorizontal, pair.ExcludedVertical));
                }
            }
            return points;
        }
        /// <summary>
        /// Same projection as CalculateConnectionPointLocations, but for water outlets only.
        /// </summary>
        static List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> CalculatePointLocations(List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)> connectionPoints, Plane plane, Matrix4D translationMatrix)
        {
            List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> points = new List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)>();
            if (connectionPoints == null)
            {
                return points;
            }
            foreach (var pair in connectionPoints)
            {
                if (pair.ConnectionPoint.ConnectionType == ConnectionPointTypes.WaterOut)
                {
                    points.Add((plane.Project(translationMatrix.Transform(pair.ConnectionPoint.Location)), pair.ExcludedHorizontal, pair.ExcludedVertical));
                }
            }

            return points;
        }
        /// <summary>
        /// All connection points of the object in its own coordinates, except those of the listed
        /// types; null when the object has no sanitary object or no points.
        /// </summary>
        internal static List<SanitaryConnectionPoint> BuildConnectionPoints(RoomObject roomObject, List<ConnectionPointTypes> exceptTypes)
        {
            if (roomObject?.SanitaryObject?.SanitaryConnectionPoints == null)
            {
                return null;
            }

            // A null exceptTypes keeps every connection point.
            return roomObject.SanitaryObject.SanitaryConnectionPoints.Where(a => exceptTypes == null || !exceptTypes.Contains(a.ConnectionType)).ToList();
        }

        /// <summary>
        /// Keeps water inlet and outlet points whose names are not in exceptVertical, with null
        /// meaning no exceptions; other connection types are dropped. Returns null when the object
        /// has no points or none are kept, so callers test null and empty alike.
        /// </summary>
        internal static List<SanitaryConnectionPoint> GetVisibleSanitaryObjectConnectionPoints(RoomObject roomObject, List<string> exceptVertical = null)
        {
            if (roomObject?.SanitaryObject?.SanitaryConnectionPoints == null)
            {
                return null;
            }
            List<SanitaryConnectionPoint> connectionPoints = new List<SanitaryConnectionPoint>();
            foreach (SanitaryConnectionPoint connectionPoint in roomObject.SanitaryObject.SanitaryConnectionPoints)
            {
                switch (connectionPoint.ConnectionType)
                {
                    case ConnectionPointTypes.WaterColdIn:
                        if (exceptVertical == null || !exceptVertical.Contains(FrameworkStrings.WATER_COLD))
                        {
                            connectionPoints.Add(connectionPoint);
                        }
                        break;
                    case ConnectionPointTypes.WaterHotIn:
                        if (exceptVertical == null || !exceptVertical.Contains(FrameworkStrings.WATER_WARM))
                        {
                            connectionPoints.Add(connectionPoint);
                        }
                        break;
                    case ConnectionPointTypes.WaterOut:
                        if (exceptVertical == null || !exceptVertical.Contains(FrameworkStrings.WATER_OUT))
                        {
                            connectionPoints.Add(connectionPoint);
                        }
                        connectionPoints.Add(connectionPoint);
                        break;
                }
            }

            if (connectionPoints.Count == 0)
            {
                return null;
            }
            return connectionPoints;
        }

        /// <summary>
        /// Keeps every water inlet and outlet and flags whether its name excludes it from
        /// horizontal or vertical dimensions. Both name lists must be non-null, since Contains is
        /// called on them directly; returns null when no water point exists.
        /// </summary>
        internal static List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)> GetVisibleSanitaryObjectConnectionPoints(RoomObject roomObject, List<string> exceptHorizontal, List<string> exceptVertical)
        {
            if (roomObject?.SanitaryObject?.SanitaryConnectionPoints == null)
            {
                return null;
            }
            List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)> connectionPoints = new List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)>();
            foreach (SanitaryConnectionPoint connectionPoint in roomObject.SanitaryObject.SanitaryConnectionPoints)
            {
                switch (connectionPoint.ConnectionType)
                {
                    case ConnectionPointTypes.WaterColdIn:
                        bool excludedHorizontal1 = exceptHorizontal.Contains(FrameworkStrings.WATER_COLD);
                        bool excludedVertical1 = exceptVertical.Contains(FrameworkStrings.WATER_COLD);
                        connectionPoints.Add((connectionPoint, excludedHorizontal1, excludedVertical1));
                        break;
                    case ConnectionPointTypes.WaterHotIn:
                        bool excludedHorizontal2 = exceptHorizontal.Contains(FrameworkStrings.WATER_WARM);
                        bool excludedVertical2 = exceptVertical.Contains(FrameworkStrings.WATER_WARM);
                        connectionPoints.Add((connectionPoint, excludedHorizontal2, excludedVertical2));
                        break;
                    case ConnectionPointTypes.WaterOut:
                        bool excludedHorizontal3 = exceptHorizontal.Contains(FrameworkStrings.WATER_OUT);
                        bool excludedVertical3 = exceptVertical.Contains(FrameworkStrings.WATER_OUT);
                        connectionPoints.Add((connectionPoint, excludedHorizontal3, excludedVertical3));
                        break;
                }
            }

            if (connectionPoints.Count == 0)
            {
                return null;
            }
            return connectionPoints;
        }

        /// <summary>
        /// Grouped objects are skipped here because BuildSanitarySubcategoryGroupDimensions
        /// dimensions their whole group.
        /// </summary>
        internal static void AddUniqueObjectDimensions(LineDimensionDataDictionary dimensionsData, RoomObjectOnFace roomObject, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData, DimensionContext context, List<SanitaryObjectType> exceptHorizontalTypes, List<SanitaryObjectType> exceptVerticalTypes)
        {
            if (roomObject.RoomObject.Group != null)
            {
                return;
            }

            BuildSanitarySubcategoryDimensions(dimensionsData, roomObject, lineDimensionsData, context, exceptHorizontalTypes, exceptVerticalTypes);
        }

        /// <summary>
        /// Dimensions one object's water points. The object must face the view, with its plane X
        /// axis on the global X axis within 0.001, have a sanitary type with a category that is
        /// neither interconnected objects nor links, and have at least one water point; inlets and
        /// outlets are projected separately and passed to the point builder.
        /// </summary>
        static void BuildSanitarySubcategoryDimensions(LineDimensionDataDictionary dimensionsData, RoomObjectOnFace roomObject, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData, DimensionContext context, List<SanitaryObjectType> exceptHorizontalTypes, List<SanitaryObjectType> exceptVerticalTypes)
        {
            Vector3D xNormal = roomObject.Plane.OrtX;
            if (Math.Abs(new Vector2D(xNormal.X, xNormal.Y) * Vector2D.OrtX - 1) > 0.001)
            {
                return;
            }
            if (roomObject.RoomObject.SanitaryObject == null)
            {
                return;
            }
            SanitaryCategory category = roomObject.RoomObject.SanitaryObject.GetObjectType()?.SubCategory?.Category;
            if (category == null)
            {
                return;
            }
            if (category.Type == SanitaryCategoryTypes.INTERCONNECTED_OBJECTS)
            {
                return;
            }
            if (category.Type == SanitaryCategoryTypes.Links_and_technical_symbols)
            {
                return;
            }
            List<string> descriptions1 = new List<string>();
            foreach (SanitaryObjectType type in exceptHorizontalTypes)
            {
                descriptions1.Add(type.Description);
            }
            List<string> descriptions2 = new List<string>();
            foreach (SanitaryObjectType type in exceptVerticalTypes)
            {
                descriptions2.Add(type.Description);
            }
            List<(SanitaryConnectionPoint ConnectionPoint, bool ExcludedHorizontal, bool ExcludedVertical)> connectionPoints = GetVisibleSanitaryObjectConnectionPoints(roomObject.RoomObject, descriptions1, descriptions2);
            if (connectionPoints == null || connectionPoints.Count == 0)
            {
                return;
            }
            Matrix4D translationMatrix = Matrix4D.BuildScale(roomObject.RoomObject.ScaleWidth, roomObject.RoomObject.ScaleThickness, roomObject.RoomObject.ScaleHeight);

            List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> points = CalculateConnectionPointLocations(connectionPoints, roomObject.Plane, translationMatrix);
            List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> points2 = CalculatePointLocations(connectionPoints, roomObject.Plane, translationMatrix);

            BuildSanitarySubcategoryDimensions(dimensionsData, points, points2, lineDimensionsData, context);
        }

        /// <summary>
        /// Turns inlet points (containedObjects) and outlet points (noneContainedObjects) into
        /// dimension entries. A lone point gets a bottom entry and a vertical entry; several points
        /// get a vertical chain through the leftmost inlet, a horizontal chain across the inlets,
        /// an optional chain locating an off-centre outlet, and bottom points. Each point's flags
        /// decide whether it enters horizontal or vertical chains.
        /// </summary>
        static void BuildSanitarySubcategoryDimensions(LineDimensionDataDictionary dimensionsData, List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> containedObjects, List<(Point2D Point, bool ExcludedHorizontal, bool ExcludedVertical)> noneContainedObjects, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData, DimensionContext context)
        {
            // With categories off everything is filed as SYMBOLS.
            DimensionCategories category = context.EnabledCategories ? DimensionCategories.OTHER_SANITARY_OBJECTS : DimensionCategories.SYMBOLS;
            StreightLine2D bottomLine = context.BottomLine;
            if (containedObjects.Count + noneContainedObjects.Count == 1)
            {
                if (dimensionsData[bottomLine] == null)
                {
                    dimensionsData[bottomLine] = new DimensionsData(category) { Shift = -GetDimensionShift(lineDimensionsData, bottomLine, category) * 50 };
                }
                var singlePointSuppressed = containedObjects.Count == 1 ? containedObjects[0] : noneContainedObjects[0];
                Point2D p = singlePointSuppressed.Point;
                if (!singlePointSuppressed.ExcludedHorizontal)
                {
                    dimensionsData[bottomLine].Points.Add(p);
                }
                // Vertical line from the point straight down to the floor; as its own dictionary
                // key it becomes its own dimension.
                StreightLine2D sideLine = new StreightLine2D(p, new Point2D(p.X, 0));
                if (context.EnableShiftDimensions)
                {
                    // An outlet gets its own vertical dimension with shift -30; an inlet not
                    // excluded vertically joins the stacked side chain instead.
                    if (noneContainedObjects.Count == 1)
                    {
                        dimensionsData[sideLine] = new DimensionsData(category) { Shift = -30 };
                    }
                    else if (!singlePointSuppressed.ExcludedVertical)
                    {
                        AddSideDimension(dimensionsData, category, new List<Point2D>() { p, new Point2D(p.X, 0) }, p.X, bottomLine.SegmentLength(), context.RightLine, context.LeftLine, lineDimensionsData);
                    }
                }
                else
                {
                    // Without shifting the vertical line is always created, with shift -30 for an
                    // outlet and 0 for an inlet.
                    dimensionsData[sideLine] = new DimensionsData() { Shift = noneContainedObjects.Count == 1 ? -30 : 0, DimensionCategory = category };
                }
                return;
            }
            // From here each point enters a horizontal list and a vertical list unless its flags
            // exclude it.
            List<Point2D> containedObjectsPoints = new List<Point2D>();
            List<Point2D> containedObjectsPoints2 = new List<Point2D>();
            foreach (var pointSuppressed in containedObjects)
            {
                if (!pointSuppressed.ExcludedHorizontal)
                {
                    containedObjectsPoints.Add(pointSuppressed.Point);
                }
                if (!pointSuppressed.ExcludedVertical)
                {
                    containedObjectsPoints2.Add(pointSuppressed.Point);
                }
            }
            List<Point2D> noneContainedObjectsPoints = new List<Point2D>();
            List<Point2D> noneContainedObjectsPoints2 = new List<Point2D>();
            foreach (var pointSuppressed in noneContainedObjects)
            {
                if (!pointSuppressed.ExcludedHorizontal)
                {
                    noneContainedObjectsPoints.Add(pointSuppressed.Point);
                }
                if (!pointSuppressed.ExcludedVertical)
                {
                    noneContainedObjectsPoints2.Add(pointSuppressed.Point);
                }
            }
            if (containedObjects.Count > 0)
            {
                // Sorting by X makes index 0 the leftmost vertical inlet; the horizontal inlet
                // list is not sorted and keeps the input order.
                containedObjectsPoints2.Sort((a, b) => a.X.CompareTo(b.X));
                StreightLine2D deepLine = null;
                if (containedObjectsPoints2.Count > 0)
                {
                    // The deep line runs from the leftmost inlet down to the floor with shift -50,
                    // and the first vertically included outlet is added to it as a further point.
                    deepLine = new StreightLine2D(containedObjectsPoints2[0], new Point2D(containedObjectsPoints2[0].X, 0));
                    dimensionsData[deepLine] = new DimensionsData() { Shift = -50, DimensionCategory = category };
                }
                if (noneContainedObjectsPoints2.Count > 0)
                {
                    if (deepLine == null)
                    {
                        deepLine = new StreightLine2D(noneContainedObjectsPoints2[0], new Point2D(noneContainedObjectsPoints2[0].X, 0));
                    }
                    else
                    {
                        dimensionsData[deepLine].Points.Add(noneContainedObjectsPoints2[0]);
                    }
                }
                int countContainedObjectsPoints = containedObjectsPoints.Count;
                // The inlet chain spans from the first to the last horizontal inlet at the first
                // one's height, with shift 50, the opposite sign to the bottom-line rows.
                if (countContainedObjectsPoints > 1 || (countContainedObjectsPoints == 1 && containedObjects.Count + noneContainedObjects.Count > 1))
                {
                    StreightLine2D additionLine = new StreightLine2D(containedObjectsPoints[0], new Point2D(containedObjectsPoints[countContainedObjectsPoints - 1].X, containedObjectsPoints[0].Y));
                    dimensionsData[additionLine] = new DimensionsData() { Shift = 50, DimensionCategory = category };
                    if (noneContainedObjectsPoints.Count > 0)
                    {
                        // An outlet strictly between the first and last inlet but off centre gets
                        // a chain at its own height. Inlets at X 100 and 200 with an outlet at 120
                        // give d4 20 and d5 80, which differ by 60, so the chain is added; an
                        // outlet at 150 gives 50 and 50 and none is added.
                        double d4 = noneContainedObjectsPoints[0].X - containedObjectsPoints[0].X;
                        double d5 = containedObjectsPoints[countContainedObjectsPoints - 1].X - noneContainedObjectsPoints[0].X;
                        if (d4 > 0 && d5 > 0 && Math.Abs(d4 - d5) > 1)
                        {
                            double y = noneContainedObjectsPoints[0].Y;
                            StreightLine2D subAdditionLine = new StreightLine2D(new Point2D(containedObjectsPoints[0].X, y), new Point2D(containedObjectsPoints[countContainedObjectsPoints - 1].X, y));
                            dimensionsData[subAdditionLine] = new DimensionsData() { Shift = -50, DimensionCategory = category };
                            dimensionsData[subAdditionLine].Points.Add(noneContainedObjectsPoints[0]);
                        }
                    }
                    else
                    {
                        // With no horizontal outlet the first inlet is tied to the bottom chain
                        // instead.
                        if (dimensionsData[bottomLine] == null)
                        {
                            dimensionsData[bottomLine] = new DimensionsData(category) { Shift = -GetDimensionShift(lineDimensionsData, bottomLine, category) * 50 };
                        }
                        Point2D ep1 = containedObjectsPoints[0];
                        dimensionsData[bottomLine].Points.Add(ep1);
                    }
                }
            }
            // More than two horizontal inlets are also measured along the bottom, after the
            // outlets.
            if (containedObjectsPoints.Count > 2)
            {
                noneContainedObjectsPoints.AddRange(containedObjectsPoints);
            }
            // Each remaining point joins the bottom chain, whose row is registered on first use.
            foreach (Point2D point in noneContainedObjectsPoints)
            {
                if (dimensionsData[bottomLine] == null)
                {
                    dimensionsData[bottomLine] = new DimensionsData(category) { Shift = -GetDimensionShift(lineDimensionsData, bottomLine, category) * 50 };
                }
                dimensionsData[bottomLine].Points.Add(point);
            }
        }

        /// <summary>
        /// Adds one room object's points for the given category: horizontal points go on the bottom
        /// line, or on the top line for TALL_CABINET, and a height measure is added through
        /// BuildRoomObjectHeightDimension. Objects 30 wide or less get no horizontal points.
        /// Centre-dimensioned SidesAndTopCenter objects also send both ends to
        /// floorCategoryDimensionData, which the caller builds as AGAGGREGATE after all categories.
        /// </summary>
        internal static void BuildRoomObjectDimensions(RoomObjectOnFace roomObject, LineDimensionDataDictionary dimensionsData, List<SimpleOutputSymbol> outputSymbols, AssociatedMode aView, DimensionCategories category, LineDimensionDataDictionary floorCategoryDimensionData, Vector2D direction, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData, DimensionContext context)
        {
            // Objects without a room object or sanitary object add nothing.
            if (roomObject.RoomObject == null) { return; } if (roomObject.RoomObject.SanitaryObject == null) { return; }
            if (direction.IsNaN() || direction.IsZero())
            {
                direction = Vector2D.OrtX;
            }
            else
            {
                direction.Normalize();
            }
            StreightLine2D bottomLine = context.BottomLine;
            SanitaryObjectType objectType = roomObject.RoomObject.SanitaryObject.GetObjectType();
            if (objectType.EnabledHorizontalDimensions)
            {
                if (IsCategoryEnabledHorizontal(category, objectType.Description))
                {
                    if (roomObject.Width > 30)
                    {
                        // The snap point is flattened onto the floor; only its X is used later, as
                        // an offset from the object's left edge.
                        Point2D center = SanitaryObjectTypeManager.Instance.GetSnapPoint(roomObject.RoomObject, objectType);
                        if (!center.IsNaN())
                        {
                            center = new Point2D(center.X, 0);
                        }
                        StreightLine2D line = category == DimensionCategories.TALL_CABINET ? context.TopLine : bottomLine;
                        if (dimensionsData[line] == null)
                        {
                            dimensionsData[line] = new DimensionsData(category);
                            dimensionsData[line].Shift = -GetDimensionShift(lineDimensionsData, line, category) * 50;
                        }
                        dimensionsData[line].DimensionCategory = category;

                        // Centre dimensioning applies only when the object lies along the face
                        // direction, either way round, within 0.001.
                        bool isCenterObject = objectType.HasDimensionToCenter;
                        if (isCenterObject)
                        {
                            if (Math.Abs(Math.Abs(roomObject.RoomObject.GetMatrix2D().Transform(Vector2D.OrtX) * direction) - 1) > 0.001)
                            {
                                isCenterObject = false;
                            }
                        }
                        // Objects placed by centre or snap point contribute one point; others
                        // contribute both edges.
                        if (isCenterObject || !center.IsNaN())
                        {
                            List<Point2D> points = AddObjectPointForDimension(dimensionsData[line], roomObject, line, center, objectType.DimensioningType == SanitaryDimensioningTypes.SidesAndTopCenter);
                            if (points != null)
                            {
                                if (floorCategoryDimensionData[line] == null)
                                {
                                    floorCategoryDimensionData[line] = new DimensionsData(DimensionCategories.AGAGGREGATE);
                                    floorCategoryDimensionData[line].Shift = -GetDimensionShift(lineDimensionsData, line, DimensionCategories.AGAGGREGATE) * 50;
                                }
                                floorCategoryDimensionData[line].Points.AddRange(points);
                            }
                        }
                        else
                        {
                            AddObjectPointForDimension(dimensionsData[line], roomObject, line);
                        }
                    }
                }
            }

            // Middle X of the face, used to send height measures to the left or right line.
            double middle = Point2D.GetMiddlePoint(bottomLine.P1, bottomLine.P2).X;

            if (objectType.EnabledVerticalDimensions)
            {
                // Tall cabinets get no height measure; wall cabinets get one even when not aligned
                // with the face, and other categories only when aligned within 0.01.
                if (category != DimensionCategories.TALL_CABINET)
                {
                    if (Math.Abs(Math.Abs(roomObject.RoomObject.GetMatrix2D().Transform(Vector2D.OrtX) * direction) - 1) < 0.01 || category == DimensionCategories.WALL_CABINET)
                    {
                        BuildRoomObjectHeightDimension(roomObject, dimensionsData, category, middle, lineDimensionsData, context);
                    }
                }
            }
        }

        /// <summary>
        /// WORKTOP, WALL_CABINET_GAP and WALL_CABINET never measure horizontally, and BASE_CABINETS
        /// skips the wall and worktop-top cabinets that SortRoomObjectsIntoCategories also put
        /// there, so those contribute only heights to it.
        /// </summary>
        static bool IsCategoryEnabledHorizontal(DimensionCategories category, string description)
        {
            if (category == DimensionCategories.WORKTOP)
            {
                return false;
            }
            if (category == DimensionCategories.WALL_CABINET_GAP)
            {
                return false;
            }
            if (category == DimensionCategories.WALL_CABINET)
            {
                return false;
            }
            if (category == DimensionCategories.BASE_CABINETS)
            {
                if (description == FrameworkStrings.WALL_CABINET || description == FrameworkStrings.WORKTOP_TOP_CABINET)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cleans one category's dimensions in place before merging: short wall cabinet chains are
        /// dropped when cabinet accessories dimension vertically, upward chains repeating an
        /// earlier chain's segment lengths are removed, and outside output mode the last knot of
        /// worktop and wall cabinet chains is deleted. Each removal also takes the category off the
        /// matching boundary line, freeing its row.
        /// </summary>
        void RefineVerticalDimensions(DimensionCollection dimensions, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData)
        {
            // Walking backwards lets RemoveAt(i) run without moving entries not yet visited.
            for (int i = dimensions.Count - 1; i >= 0; i--)
            {
                ChainDimension dimension = dimensions[i] as ChainDimension;
                if (dimension == null)
                {
                    continue;
                }
                // A wall cabinet chain with fewer than 3 segments whose first segment is shorter
                // than 300 is dropped, but only when the first type of the cabinet accessories
                // subcategory has vertical dimensions enabled.
                if (dimension.Category == DimensionCategories.WALL_CABINET && dimension.SegmentsCount < 3)
                {
                    SanitarySubCategory subCategory = SanitaryObjectTypeManager.Instance.GetSubcategory(SanitarySubCategoryTypes.CABINET_ACCESSORIES);
                    if (subCategory != null && subCategory.ObjectTypes.Count > 0 && subCategory.ObjectTypes[0].EnabledVerticalDimensions)
                    {
                        if (dimension.StartPoint.Distance(dimension.GetChainElement(0).EndKnot.Location) < 300)
                        {
                            dimensions.RemoveAt(i);
                            // The category is removed from any line whose end points match the
                            // dimension within 1.
                            foreach (var pair in lineDimensionsData)
                            {
                                if (dimension.StartPoint.Equals(pair.Key.P1, 1) && dimension.EndPoint.Equals(pair.Key.P2, 1))
                                {
                                    lineDimensionsData[pair.Key].Remove(dimension.Category);
                                }
                            }
                            continue;
                        }
                    }
                }
                Vector2D direction = new Vector2D(dimension.StartPoint, dimension.EndPoint);
                direction.Normalize();
                // Only chains pointing up the Y axis within 0.01 are compared; horizontal and
                // downward chains are kept.
                if (Math.Abs(direction * Vector2D.OrtY - 1) > 0.01)
                {
                    continue;
                }
                for (int j = i - 1; j >= 0; j--)
                {
                    Dimension other = dimensions[j];
                    if (other == dimension || other.Category != dimension.Category)
                    {
                        continue;
                    }
                    ChainDimension otherChainDimension = other as ChainDimension;
                    if (otherChainDimension == null || dimension.SegmentsCount != otherChainDimension.SegmentsCount)
                    {
                        continue;
                    }
                    Vector2D otherDirection = new Vector2D(otherChainDimension.StartPoint, otherChainDimension.EndPoint);
                    otherDirection.Normalize();
                    // Equality is by segment lengths, not positions: chains at X 50 and X 300 with
                    // segments 90 and 60 match, and the one at the higher index is removed.
                    if (Math.Abs(otherDirection * Vector2D.OrtY - 1) > 0.01 || !HaveEqualSegments(dimension, otherChainDimension))
                    {
                        continue;
                    }
                    dimensions.RemoveAt(i);
                    foreach (var pair in lineDimensionsData)
                    {
                        if (dimension.StartPoint.Equals(pair.Key.P1, 1) && dimension.EndPoint.Equals(pair.Key.P2, 1))
                        {
                            lineDimensionsData[pair.Key].Remove(dimension.Category);
                        }
                    }
                    break;
                }
            }
            // Outside output mode, worktop and wall cabinet chains with at least 2 segments lose
            // their last knot.
            if (!PritezaView.OutputMode)
            {
                foreach (Dimension dimension in dimensions)
                {
                    if (dimension.Category == DimensionCategories.WORKTOP || dimension.Category == DimensionCategories.WALL_CABINET || dimension.Category == DimensionCategories.WALL_CABINET_GAP)
                    {
                        ChainDimension chainDimension = dimension as ChainDimension;
                        if (chainDimension != null && chainDimension.SegmentsCount >= 2)
                        {
                            chainDimension.DeleteKnot(chainDimension.EndKnot);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks both chains from their start points and fails as soon as two segment lengths
        /// differ by more than 1; the caller ensures equal segment counts.
        /// </summary>
        bool HaveEqualSegments(ChainDimension first, ChainDimension second)
        {
            Point2D firstStart = first.StartPoint;
            Point2D secondStart = second.StartPoint;
            for (int i = 0; i < first.SegmentsCount; i++)
            {
                Point2D firstEnd = first.GetChainElement(i).EndPoint;
                double firstLength = firstStart.Distance(firstEnd);
                Point2D secondEnd = second.GetChainElement(i).EndPoint;
                double secondLength = secondStart.Distance(secondEnd);
                if (Math.Abs(firstLength - secondLength) > 1)
                {
                    return false;
                }
                firstStart = firstEnd;
                secondStart = secondEnd;
            }
            return true;
        }

        /// <summary>
        /// Adds the object's location as the left point and its right edge at floor level.
        /// </summary>
        static void AddObjectPointForDimension(DimensionsData dimensionsData, RoomObjectOnFace roomObject, StreightLine2D line)
        {
            dimensionsData.Points.Add(roomObject.Location);
            dimensionsData.Points.Add(new Point2D(roomObject.Location.X + roomObject.Width, 0));
        }

        /// <summary>
        /// Adds one centre point on the floor: the snap X offset from the left edge when a snap
        /// point exists, otherwise the midpoint. Left edge 100 and width 60 give 130 without a snap
        /// point and 120 with snap X 20. Returns both floor ends for full dimensioning, otherwise
        /// null.
        /// </summary>
        static List<Point2D> AddObjectPointForDimension(DimensionsData dimensionsData, RoomObjectOnFace roomObject, StreightLine2D line, Point2D snapPoint, bool isFullDimensioning)
        {
            List<Point2D> result = null;
            Point2D startPoint = new Point2D(roomObject.Location.X, 0);
            Point2D endPoint = new Point2D(roomObject.Location.X + roomObject.Width, 0);
            double x = snapPoint.IsNaN() ? (startPoint.X + endPoint.X) / 2 : startPoint.X + snapPoint.X;
            Point2D center = new Point2D(x, (startPoint.Y + endPoint.Y) / 2);
            dimensionsData.Points.Add(center);
            if (isFullDimensioning)
            {
                result = new List<Point2D>() { startPoint, endPoint };
            }
            return result;
        }

        /// <summary>
        /// Adds a vertical measure at the centre of one room object's span. With shifting off, or
        /// when a technical symbol text is set for the type, it creates a standalone line from the
        /// mounting height to the floor carrying that text; otherwise it builds a point list from
        /// the floor up and adds it to a side chain.
        /// </summary>
        internal static void BuildRoomObjectHeightDimension(RoomObjectOnFace roomObject, LineDimensionDataDictionary dimensionsData, DimensionCategories category, double middle, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData, DimensionContext context)
        {
            Point2D center = default(Point2D);
            Point2D startPoint = new Point2D(roomObject.Location.X, 0);
            Point2D endPoint = new Point2D(roomObject.Location.X + roomObject.Width, 0);
            center.X = (startPoint.X + endPoint.X) / 2;
            center.Y = (startPoint.Y + endPoint.Y) / 2;

            // An infinite centre, from a non-finite location or width, is skipped.
            if (double.IsInfinity(center.X) || double.IsInfinity(center.Y))
            {
                return;
            }

            // The mounting height is taken as a point above the connector origin and moved by the
            // local connector matrix; its Z is the height used below.
            Point3D point = new Point3D(Point2D.Zero, roomObject.RoomObject.UserMountingHeight);
            Matrix4D translationMatrix = roomObject.RoomObject.LocalConnectorMatrix;

            if (roomObject.RoomObject?.SanitaryObject != null)
            {
                string externalText = TechnicalSymbolsSettingsHelper.Instance.GetSymbolDimensionText(roomObject.RoomObject.SanitaryObject.GetObjectTypeID());

                if (!context.EnableShiftDimensions || !string.IsNullOrEmpty(externalText))
                {
                    StreightLine2D textLine = new StreightLine2D(new Point2D(center.X, translationMatrix.Transform(point).Z), new Point2D(center.X, 0));
                    dimensionsData[textLine] = new DimensionsData(category) { Shift = 0 };

                    string post = string.Empty;
                    // In metric the text is followed by the converted line length and the current
                    // unit; other systems show only the configured text.
                    if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Metric)
                    {
                        double length = textLine.SegmentLength();
                        if (!double.IsNaN(length))
                        {
                            post = " " + PritezaGraphic2D.Convert(length) + " " + Get.PritezaSettings.CurrentUserSettings.CurrentUnit;
                        }
                    }

                    dimensionsData[textLine].Text = externalText + post;

                    return;
                }

                // Points start on the floor and the category picks the heights that follow: the
                // object's top for worktops and wall cabinets, its underside for the wall cabinet
                // gap, both for base cabinets, and the connector height otherwise.
                List<Point2D> points = new List<Point2D>() { new Point2D(center.X, 0) };

                if (category == DimensionCategories.WORKTOP || category == DimensionCategories.WALL_CABINET)
                {
                    points.Add(new Point2D(center.X, roomObject.RoomObject.GlobalMountingHeight + roomObject.RoomObject.Height));
                }
                else if (category == DimensionCategories.WALL_CABINET_GAP)
                {
                    points.Add(new Point2D(center.X, roomObject.RoomObject.GlobalMountingHeight));
                }
                else if (category == DimensionCategories.BASE_CABINETS)
                {
                    double bottomPoint = roomObject.RoomObject.GlobalMountingHeight;
                    points.Add(new Point2D(center.X, bottomPoint + roomObject.RoomObject.Height));
                    points.Add(new Point2D(center.X, bottomPoint));
                }
                else
                {
                    points.Add(new Point2D(center.X, translationMatrix.Transform(point).Z));
                }

                // Cabinet and worktop categories are pinned just beside the face middle, so base
                // cabinets always stack on the left line and wall cabinets, gaps and worktops on
                // the right, wherever the object stands.
                double x = center.X;
                if (category == DimensionCategories.BASE_CABINETS)
                {
                    x = middle - 1;
                }
                else if (category == DimensionCategories.WALL_CABINET_GAP || category == DimensionCategories.WALL_CABINET || category == DimensionCategories.WORKTOP)
                {
                    x = middle + 1;
                }

                AddSideDimension(dimensionsData, category, points, x, middle, context.RightLine, context.LeftLine, lineDimensionsData);
            }
        }

        /// <summary>
        /// Merges newDimensions into dimensions, dropping new chains that already exist. When a
        /// duplicate is dropped its category leaves the boundary line with the same end points, and
        /// existing dimensions of the categories after it on that line and side move 50 nearer the
        /// face. With the bottom list OVERALL, APERTURES, HEIGHT and a duplicate APERTURES chain,
        /// the list becomes OVERALL, HEIGHT and a HEIGHT chain at -150 moves to -100. Non-chain
        /// dimensions are always kept.
        /// </summary>
        public static void AddUniqueDimensions(DimensionCollection dimensions, DimensionCollection newDimensions, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData)
        {
            if (newDimensions.Count == 0)
            {
                return;
            }
            double distanceTolerance = 0.1;
            for (int i = newDimensions.Count - 1; i >= 0; i--)
            {
                if (!(newDimensions[i] is ChainDimension newChainDimension))
                {
                    continue;
                }
                // The shift sign identifies the side of the line; 0 means the dimension lies on
                // the line itself.
                int newShiftSign = newChainDimension.Shift == 0 ? 0 : Math.Sign(newChainDimension.Shift);
                if (HasEqualDimension(dimensions, newChainDimension))
                {
                    newDimensions.RemoveAt(i);
                    foreach (var pair in lineDimensionsData)
                    {
                        if (!pair.Key.P1.Equals(newChainDimension.StartPoint, distanceTolerance))
                        {
                            continue;
                        }
                        if (!pair.Key.P2.Equals(newChainDimension.EndPoint, distanceTolerance))
                        {
                            continue;
                        }
                        int index = pair.Value.IndexOf(newChainDimension.Category);
                        // A category at index 0 is neither removed nor causes shifting, and the
                        // last category causes no shifting since nothing follows it.
                        bool needShift = index > 0 && index != pair.Value.Count - 1;
                        if (index > 0)
                        {
                            pair.Value.RemoveAt(index);
                        }
                        if (needShift)
                        {
                            List<DimensionCategories> categories = new List<DimensionCategories>();
                            // After RemoveAt, index points at the first category that followed the
                            // removed one.
                            for (int j = index; j < pair.Value.Count; j++)
                            {
                                categories.Add(pair.Value[j]);
                            }
                            foreach (Dimension dimension in dimensions)
                            {
                                if (!categories.Contains(dimension.Category))
                                {
                                    continue;
                                }
                                int shiftSign = dimension.Shift == 0 ? 0 : Math.Sign(dimension.Shift);
                                if (newShiftSign != shiftSign)
                                {
                                    continue;
                                }
                                if (!dimension.StartPoint.Equals(newChainDimension.StartPoint, distanceTolerance))
                                {
                                    continue;
                                }
                                if (!dimension.EndPoint.Equals(newChainDimension.EndPoint, distanceTolerance))
                                {
                                    continue;
                                }
                                dimension.Shift -= newShiftSign * 50;
                            }
                        }
                        break;
                    }
                }
            }
            // Surviving new dimensions are appended in their original order.
            dimensions.AddRange(newDimensions);
        }

        /// <summary>
        /// An existing dimension matches when it is a chain on the same side, with start and end
        /// within 0.1, and EqualsByPoints holds within 0.1.
        /// </summary>
        static bool HasEqualDimension(DimensionCollection dimensions, ChainDimension dimension)
        {
            double distanceTolerance = 0.1;
            int newShiftSign = dimension.Shift == 0 ? 0 : Math.Sign(dimension.Shift);
            foreach (Dimension originalDimension in dimensions)
            {
                int originalShiftSign = originalDimension.Shift == 0 ? 0 : Math.Sign(originalDimension.Shift);
                if (newShiftSign != originalShiftSign)
                {
                    continue;
                }
                if (!originalDimension.StartPoint.Equals(dimension.StartPoint, distanceTolerance))
                {
                    continue;
                }
                if (!originalDimension.EndPoint.Equals(dimension.EndPoint, distanceTolerance))
                {
                    continue;
                }
                if (!(originalDimension is ChainDimension originalChainDimension))
                {
                    continue;
                }
                if (!dimension.EqualsByPoints(originalChainDimension, distanceTolerance))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends points to the right line's chain when x lies right of centerX, otherwise the
        /// left's, creating the entry and its row on first use. Right rows are negative and left
        /// rows positive: the first category on the left gets 50, the second on the right gets
        /// -100.
        /// </summary>
        public static void AddSideDimension(LineDimensionDataDictionary dimensionsData, DimensionCategories category, List<Point2D> points, double x, double centerX, StreightLine2D right, StreightLine2D left, Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData)
        {
            StreightLine2D sideLine = x > centerX ? right : left;
            if (dimensionsData[sideLine] == null)
            {
                dimensionsData[sideLine] = new DimensionsData(category);

                int shift = GetDimensionShift(lineDimensionsData, sideLine, category);
                int sign = sideLine == right ? -1 : 1;
                dimensionsData[sideLine].Shift = sign * shift * 50;
            }
            dimensionsData[sideLine].Points.AddRange(points);
        }

        public override bool IsInterestinObject(object obj)
        {
            // Every object counts as relevant to this shell.
            return true;
        }

        /// <summary>
        /// A new snapshot of the lines and flags for the static helpers; it copies
        /// enableShiftDimensions as it stands, so it reflects the current build only after
        /// BuildAutoDimensions has set that flag.
        /// </summary>
        private DimensionContext GetDimensionContext()
        {
            return new DimensionContext()
            {
                BottomLine = BottomLine,
                LeftLine = LeftLine,
                RightLine = RightLine,
                TopLine = topLine,
                EnabledCategories = EnabledCategories,
                EnableShiftDimensions = enableShiftDimensions
            };
        }

        public override Contour GetContour(bool dinamicGrid)
        {
            // A face outside any room has an empty contour.
            if (Face.Room == null)
            {
                return Contour.Empty;
            }
            return Contours.GetFaceContour(Face, dinamicGrid);
        }

        public override Contour GetBoundingContour()
        {
            return Contours.GetBoundingFaceContour(Face);
        }

        public override string GetViewName()
        {
            // Mural view mode uses the mural name; every other mode uses the wall name.
            if (AssociatedMode.ViewMode == (int)ViewModes.Mural)
            {
                return MuralViewName;
            }
            return ViewName;
        }

        public static string ViewName
        {
            get { return "ROOM_WALL"; }
        }

        public static string MuralViewName
        {
            get { return "ROOM_MURAL"; }
        }

        /// <summary>
        /// The view is identified by the owning construction, so every face of one construction
        /// gives the same ID.
        /// </summary>
        public override int GetAssociatedObjectID()
        {
            return ConstructionFace.Construction.ID;
        }

        /// <summary>
        /// Carries one shell's boundary lines and flags into the static builders, which take no
        /// shell instance.
        /// </summary>
        internal class DimensionContext
        {
            public StreightLine2D BottomLine { get; set; }

            public StreightLine2D LeftLine { get; set; }

            public StreightLine2D RightLine { get; set; }

            public StreightLine2D TopLine { get; set; }

            public bool EnabledCategories { get; set; }

            public bool EnableShiftDimensions { get; set; }
        }
    }
}
