/*
 * Builds automatic dimensions for the technical view of one construction face, working in
 * face-local 2D coordinates where x runs along the face and y runs up to the construction height.
 * The constructor fixes four edge lines and gives each an empty list of placed categories.
 * GetDimensionShift uses these lists to hand out successive offset slots, so dimensions on the
 * same edge stack 50 units apart. BuildAutoDimensions gathers object location dimensions first,
 * then aperture dimensions, then edge-length dimensions, and this order decides which group takes
 * the nearer slots on each edge. Object points come from GetSanitaryObjectsPoints, which keeps
 * only visible objects facing the face's direction and picks a snap point or projected connection
 * points and a category for each.
 */
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Snaping;
namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
   using System;
   using System.Collections.Generic;
   using Datamodel;
   using Datamodel.Architect;
   using Datamodel.Architect.Apertures;
   using Datamodel.Architect.Murals;
   using Datamodel.Architect.SanitaryObjects;
   using Datamodel.DraftElements;
   using Datamodel.DraftElements.Dimensions;
   using Datamodel.DraftElements.OutputSymbols;
   using Geom2D;
   using Geom3D;

   public class RoomFaceTechnicalShell : AssociatedFaceShell
   {
      /// <summary>
      /// Face taken from the associated mode; the constructor throws if it is not a
      /// ConstructionFace, so later members rely on it being non-null.
      /// </summary>
      private ConstructionFace face;
      /// <summary>
      /// Left edge of the face, from the origin up to (0, construction height); vertical object
      /// dimensions are measured along it.
      /// </summary>
      private StreightLine2D lineHeight;
      /// <summary>
      /// Horizontal edge at y = 0, from the origin to (face length, 0); horizontal object
      /// dimensions are measured from its start point.
      /// </summary>
      private StreightLine2D lineLength;
      /// <summary>
      /// Horizontal line at y = construction height spanning the face length; aperture and
      /// edge-length dimensions are placed against it.
      /// </summary>
      private StreightLine2D lineBasementLength;
      /// <summary>
      /// Right edge at x = face length, from y = 0 up to the construction height; its dimensions
      /// get negative shifts.
      /// </summary>
      private StreightLine2D lineRightLength;
      /// <summary>
      /// For each of the four edge lines, the categories already placed on it in order; the list
      /// length is the last slot used. Filled in the constructor and shared by every method that
      /// calls GetDimensionShift on this instance.
      /// </summary>
      private Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData;
      /// <summary>
      /// Recomputed at the start of every BuildAutoDimensions call; the initial true only matters
      /// before the first call.
      /// </summary>
      private bool EnabledRoofDimensions = true;

      public RoomFaceTechnicalShell(AssociatedMode associatedMode)
         : base(associatedMode)
      {
         // A failed cast leaves the field null rather than throwing, and the check below turns
         // that into an ArgumentException.
         face = this.AssociatedMode.Object as ConstructionFace;

         if (this.ConstructionFace == null)
         {
            throw new ArgumentException("associatedMode.Object must be ConstructionFace");
         }

         // The four lines are created once from the current length and height, so a later change
         // to the face size is not reflected in them.
         lineHeight = new StreightLine2D(Point2D.Zero, new Point2D(0, ConstructionFace.Construction.Height));
         lineLength = new StreightLine2D(Point2D.Zero, new Point2D(ConstructionFace.Length, 0));
         lineBasementLength = new StreightLine2D(new Point2D(0, ConstructionFace.Construction.Height), new Point2D(ConstructionFace.Length, ConstructionFace.Construction.Height));
         lineRightLength = new StreightLine2D(new Point2D(ConstructionFace.Length, 0), new Point2D(ConstructionFace.Length, ConstructionFace.Construction.Height));
         // Each edge line starts with an empty category list. GetDimensionShift returns 0 for any
         // line that is not one of these four keys.
         lineDimensionsData = new Dictionary<StreightLine2D, List<DimensionCategories>>();
         lineDimensionsData.Add(lineLength, new List<DimensionCategories>());
         lineDimensionsData.Add(lineHeight, new List<DimensionCategories>());
         lineDimensionsData.Add(lineRightLength, new List<DimensionCategories>());
         lineDimensionsData.Add(lineBasementLength, new List<DimensionCategories>());
      }

      /// <summary>
      /// Returns current ConstructionFace
      /// </summary>
      public ConstructionFace ConstructionFace
      {
         get
         {
            return face;
         }
      }

      /// <summary>
      /// Records the category on the line and returns the new list length as a 1-based slot, which
      /// callers multiply by 50 to get the offset. For example, the third call on lineHeight
      /// returns 3, giving a shift of 150. Duplicate categories are still appended, so every call
      /// moves to the next slot. An unknown line records nothing and returns 0.
      /// </summary>
      public static int GetDimensionShift(Dictionary<StreightLine2D, List<DimensionCategories>> lineDimensionsData, StreightLine2D line, DimensionCategories category)
      {
         if (lineDimensionsData.ContainsKey(line))
         {
            lineDimensionsData[line].Add(category);
            return lineDimensionsData[line].Count;
         }

         return 0;
      }

      public override DimensionCollection BuildAutoDimensions()
      {
         // Uses the full overload with categories enabled and no data representation.
         return BuildAutoDimensions(true);
      }

      /// <summary>
      /// Builds automatic dimensions on current <see cref="ConstructionFace"/>
      /// </summary>
      public override DimensionCollection BuildAutoDimensions(bool enabledCategories, DataRepresentation data = null)
      {
         EnabledCategories = enabledCategories;
         // Edge-length dimensions and the right-edge aperture dimension need both the category
         // flag and the base-class check that dimensions may be shifted outside the face on
         // lineLength.
         EnabledRoofDimensions = this.EnabledCategories && AssociatedModeShell.EnabledShiftDimensionsOutsideOnFaceView(AssociatedMode, lineLength);
         DimensionCollection dimensions = new DimensionCollection();
         // Starts empty so the disposal loop below is a no-op when object dimensions are turned
         // off.
         List<RoomObjectOnFace> visibleRoomObjectsOnFace = new List<RoomObjectOnFace>();

         if (EnabledRoomObjectDimensions)
         {
            // NaN is passed straight to FaceShell.GetRoomObjectsOnFace.
            visibleRoomObjectsOnFace = FaceShell.GetRoomObjectsOnFace(ConstructionFace, double.NaN);
            dimensions.AddRange(GetOutputObjectDimensions(visibleRoomObjectsOnFace));
         }

         // Apertures are collected after the object dimensions, so on the shared lines their slots
         // come after any slots the objects already took.
         DimensionCollection aperturesDimensions = GetAperturesLocationDimensions();
         dimensions.AddRange(aperturesDimensions);
         if (EnabledRoofDimensions)
         {
            dimensions.AddRange(GetAbsouluteRoofDimensions());
         }

         // The room-object wrappers fetched above are disposed here once all dimensions are built,
         // because the dimension code reads their location, width and thickness.
         foreach (RoomObjectOnFace roomObjectOnFace in visibleRoomObjectsOnFace)
         {
            roomObjectOnFace.Dispose();
         }

         visibleRoomObjectsOnFace.Clear();

         return dimensions;
      }

      /// <summary>
      /// Builds one chain dimension spanning lineBasementLength and one spanning the right edge,
      /// each at the next free slot of its line. For example, if apertures already took slot 1 on
      /// lineBasementLength, this one gets slot 2 and a shift of 100.
      /// </summary>
      private DimensionCollection GetAbsouluteRoofDimensions()
      {
         DimensionCollection dimensions = new DimensionCollection();
         Dimension dimension;

         dimension = new ChainDimension(this.AssociatedMode, lineBasementLength.P1, lineBasementLength.P2, 50, 1);
         dimension.Shift = GetDimensionShift(lineDimensionsData, lineBasementLength, DimensionCategories.AbsouluteRoofShift) * 50;
         dimension.Category = DimensionCategories.AbsouluteRoofShift;
         dimensions.Add(dimension);

         dimension = new ChainDimension(this.AssociatedMode, lineRightLength.P1, lineRightLength.P2, 50, 1);
         // The shift is negated on the right edge, matching the sign used for aperture dimensions
         // on that line.
         dimension.Shift = -GetDimensionShift(lineDimensionsData, lineRightLength, DimensionCategories.AbsouluteRoofShift) * 50;
         dimension.Category = DimensionCategories.AbsouluteRoofShift;
         dimensions.Add(dimension);

         return dimensions;
      }

      /// <summary>
      /// Collects aperture edge points for lineBasementLength and aperture centre points for the
      /// right edge, then lets DimensionsBuilder turn each point set into dimensions.
      /// </summary>
      private DimensionCollection GetAperturesLocationDimensions()
      {
         DimensionCollection dimensions = new DimensionCollection();
         // This local dictionary has the same name as the field. Calls that reserve slots pass
         // this.lineDimensionsData explicitly, while the bare name refers to the local one.
         LineDimensionDataDictionary lineDimensionsData = new LineDimensionDataDictionary();
         DimensionCategories category = DimensionCategories.AperturesLocation;
         Point2D topPoint = default(Point2D);
         Point2D bottomPoint = default(Point2D);

         foreach (HalfAperture halfAperture in this.ConstructionFace.HalfsApertures)
         {
            double aperturePositionX = halfAperture.Aperture.Distance;
            double apertureWidth = halfAperture.Aperture.Width;

            // An aperture's distance is measured from the other side of the wall, so for the front
            // half it is mirrored across the face. For example, with length 500, width 100 and
            // distance 50, the position becomes 500 − 100 − 50 = 350.
            if (halfAperture == halfAperture.Aperture.FrontHalf)
            {
               aperturePositionX = this.ConstructionFace.Length - apertureWidth - aperturePositionX;
            }

            double aperturePositionY = halfAperture.Aperture.MountingHeight;

            // A null entry means no aperture has been added yet. The first aperture creates the
            // data and reserves a single slot on lineBasementLength, which every later aperture
            // shares.
            if (lineDimensionsData[lineBasementLength] == null)
            {
               lineDimensionsData[lineBasementLength] = new DimensionsData(category);
               lineDimensionsData[lineBasementLength].Shift = GetDimensionShift(this.lineDimensionsData, lineBasementLength, DimensionCategories.AperturesLocation) * 50;
            }
            // Both side edges of the aperture are added at its mounting height, so the builder can
            // dimension aperture positions and widths along the face.
            lineDimensionsData[lineBasementLength].Points.Add(new Point2D(aperturePositionX, aperturePositionY));
            lineDimensionsData[lineBasementLength].Points.Add(new Point2D(aperturePositionX + apertureWidth, aperturePositionY));

            // The top and bottom points sit on the aperture's centre line: the bottom at the
            // mounting height and the top at the mounting height plus the aperture height.
            topPoint.X = aperturePositionX + apertureWidth / 2;
            topPoint.Y = aperturePositionY + halfAperture.Aperture.Height;

            bottomPoint.X = topPoint.X;
            bottomPoint.Y = aperturePositionY;

            if (EnabledRoofDimensions)
            {
               List<Point2D> pointsOnBasementLine = new List<Point2D>() { topPoint, bottomPoint };

               // Same lazy creation for the right edge. The slot is negated so it moves the same
               // way as the edge-length dimension on that line.
               if (lineDimensionsData[lineRightLength] == null)
               {
                  lineDimensionsData[lineRightLength] = new DimensionsData(category);
                  int shift = GetDimensionShift(this.lineDimensionsData, lineRightLength, category);
                  lineDimensionsData[lineRightLength].Shift = -shift * 50;
               }

               lineDimensionsData[lineRightLength].Points.AddRange(pointsOnBasementLine);
            }
         }

         // When the face has no apertures, neither entry is created and no slot is reserved.
         dimensions.AddRange(DimensionsBuilder.BuildDimensions(lineDimensionsData, this.AssociatedMode, 5));

         return dimensions;
      }

      /// <summary>
      /// Gets OutputObject dimensions
      /// </summary>
      private DimensionCollection GetOutputObjectDimensions(List<RoomObjectOnFace> roomObjectOnFaceList)
      {
         // Clears the symbol list in the base class, which GetSanitaryObjectsPoints then fills
         // with the electric symbols of the objects it keeps.
         ResetElectricLayerSymbols();
         // Only the visible subset is dimensioned. The caller still disposes the full list it
         // passed in.
         roomObjectOnFaceList = OutputShell.GetVisibleRoomObjectsOnFace(roomObjectOnFaceList, this.AssociatedMode);

         DimensionCollection dimensions = new DimensionCollection();

         if (roomObjectOnFaceList.Count == 0)
         {
            return dimensions;
         }

         // The returned points are already sorted by X, and each carries the category its
         // dimension will use.
         List<Tuple<Point2D, DimensionCategories>> sanitaryObjectsPoints = GetSanitaryObjectsPoints(roomObjectOnFaceList, ElectricLayerSymbols, this.AssociatedMode, this.ConstructionFace.GlobalDirection);

         if (sanitaryObjectsPoints.Count == 0)
         {
            return dimensions;
         }

         // A copy sorted by Y feeds the vertical dimensions, while the original list, sorted by X,
         // feeds the horizontal ones.
         List<Tuple<Point2D, DimensionCategories>> sanitaryObjectsPointsLocation = new List<Tuple<Point2D, DimensionCategories>>();

         sanitaryObjectsPointsLocation.AddRange(sanitaryObjectsPoints);
         sanitaryObjectsPointsLocation.Sort((a, b) => a.Item1.Y.CompareTo(b.Item1.Y));
         // Walks from the end so removals do not shift entries that are still to be checked. Each
         // point is compared with its current neighbour, so a run of close values collapses to its
         // first value. For example, Y values 10, 10.5 and 11.2 leave only 10.
         for (int i = sanitaryObjectsPointsLocation.Count - 1; i > 0; i--)
         {
            if (sanitaryObjectsPointsLocation[i].Item1.Y - sanitaryObjectsPointsLocation[i - 1].Item1.Y < 1)
            {
               sanitaryObjectsPointsLocation.RemoveAt(i);
            }
         }

         // Same merge on X, so objects less than 1 unit apart horizontally share a single
         // dimension.
         for (int i = sanitaryObjectsPoints.Count - 1; i > 0; i--)
         {
            if (sanitaryObjectsPoints[i].Item1.X - sanitaryObjectsPoints[i - 1].Item1.X < 1)
            {
               sanitaryObjectsPoints.RemoveAt(i);
            }
         }

         for (int i = 0; i < sanitaryObjectsPoints.Count; i++)
         {
            var sanitaryObjectsLocationsFromLeftData = sanitaryObjectsPoints[i];
            // Each horizontal dimension takes its own slot on lineLength, so they stack at −50,
            // −100 and so on, and the category is recorded for that slot.
            var dimensionShift = -GetDimensionShift(this.lineDimensionsData, lineLength, sanitaryObjectsLocationsFromLeftData.Item2) * 50;
            var projecedPoint = lineLength.Project(sanitaryObjectsLocationsFromLeftData.Item1);
            var projecedPointFromTop = lineHeight.Project(sanitaryObjectsLocationsFromLeftData.Item1);
            // The dimension runs from x = 0 to the point's x, drawn at the point's own height
            // taken from its projection onto the left edge.
            var firstDimensionPoint = new Point2D(lineLength.P1.X, projecedPointFromTop.Y);

            var objectLocationDimension = new ChainDimension(this.AssociatedMode, firstDimensionPoint, new Point2D(projecedPoint.X, projecedPointFromTop.Y), dimensionShift, 3);

            objectLocationDimension.Category = sanitaryObjectsLocationsFromLeftData.Item2;
            objectLocationDimension.ControlPoint = lineLength.P1;
            dimensions.Add(objectLocationDimension);
         }

         for (int i = 0; i < sanitaryObjectsPointsLocation.Count; i++)
         {
            var sanitaryObjectsLocationData = sanitaryObjectsPointsLocation[i];
            // The slot is reserved before the origin check below, so a point that is skipped still
            // moves later vertical dimensions outward.
            var dimensionShift = GetDimensionShift(this.lineDimensionsData, lineHeight, sanitaryObjectsLocationData.Item2) * 50;
            var projecedPointFromTop = lineHeight.Project(sanitaryObjectsLocationData.Item1);

            // A point whose projection lands on the origin of the left edge (compared with the
            // precision argument 3) would produce a zero-length vertical dimension, so it is
            // skipped.
            if (projecedPointFromTop.Equals(lineHeight.P1, 3))
            {
               continue;
            }

            var projecedPoint = lineLength.Project(sanitaryObjectsLocationData.Item1);
            // The vertical dimension is drawn at the point's x and runs from y = 0 up to the
            // point's height.
            var firstDimensionPoint = new Point2D(projecedPoint.X, lineHeight.P1.Y);

            var objectLocationDimension = new ChainDimension(this.AssociatedMode, firstDimensionPoint, new Point2D(projecedPoint.X, projecedPointFromTop.Y), dimensionShift, 3);

            objectLocationDimension.Category = sanitaryObjectsLocationData.Item2;
            objectLocationDimension.ControlPoint = lineHeight.P1;

            dimensions.Add(objectLocationDimension);
         }

         // With object dimensions disabled, the dimensions are still returned but marked
         // invisible.
         if (EnabledRoomObjectDimensions)
         {
            return dimensions;
         }

         foreach (Dimension dimension in dimensions)
         {
            dimension.Visible = false;
         }

         return dimensions;
      }

      /// <summary>
      /// Returns one or more points for each kept object, each with a dimension category, sorted by
      /// X. As a side effect, it appends each kept object's electric symbols to
      /// electricLayerElements.
      /// </summary>
      private List<Tuple<Point2D, DimensionCategories>> GetSanitaryObjectsPoints(List<RoomObjectOnFace> sanitaryObjects, List<SimpleOutputSymbol> electricLayerElements, AssociatedMode associatedMode, Vector2D dir)
      {
         List<Tuple<Point2D, DimensionCategories>> sanitaryObjectsPointsList = new List<Tuple<Point2D, DimensionCategories>>();

         if (sanitaryObjects.Count == 0)
         {
             return sanitaryObjectsPointsList;
         }

         // A missing or zero face direction falls back to the x axis. Otherwise the direction is
         // normalized so the dot-product test below compares unit vectors.
         if (dir.IsNaN() || dir.IsZero())
         {
            dir = Vector2D.OrtX;
         }
         else
         {
            dir.Normalize();
         }

         // Looked up once. The descriptions of its types that have technical-wall dimensions
         // turned off are excluded from connection-point lookup below.
         SanitarySubCategory furnitures = SanitaryObjectTypeManager.Instance.GetSubcategory(SanitarySubCategoryTypes.Furnitures);

         foreach (RoomObjectOnFace instalationSanitaryObjectLayer in sanitaryObjects)
         {
            if (instalationSanitaryObjectLayer.RoomObject == null || instalationSanitaryObjectLayer.RoomObject.SanitaryObject == null)
            {
               continue;
            }

            SanitaryObjectType sanitaryObjectType = instalationSanitaryObjectLayer.RoomObject.SanitaryObject.GetObjectType();

            // Objects with an incomplete type chain, or whose type is hidden in this view mode's
            // drawing layers, produce no points.
            if (sanitaryObjectType?.SubCategory?.Category == null || !ViewDrawingConfiguration.LevelFaceDrawingLayers.IsVisibleRoomObjectType(sanitaryObjectType, associatedMode.ViewMode))
            {
               continue;
            }

            // The rotation is stored in degrees and converted to radians. The object is kept only
            // if its x axis matches the face direction within 0.01 of the dot product. For
            // example, at 90° the dot product with (1, 0) is 0, so the object is skipped.
            Vector2D orientation = Vector2D.OrtX.Rotate(instalationSanitaryObjectLayer.RoomObject.GlobalConnector.RotationZ * Math.PI / 180);

            if (Math.Abs(dir * orientation - 1) > 0.01)
            {
               continue;
            }

            if (electricLayerElements != null)
            {
               List<SimpleOutputSymbol> newElectricSymbols = AssociatedModeShell.GetElectricSymbols(instalationSanitaryObjectLayer, associatedMode);

               if (newElectricSymbols != null)
               {
                  electricLayerElements.AddRange(newElectricSymbols);
                  // One exterior-installation point is added per electrical symbol. Repeats at the
                  // same X are merged later by the 1-unit filter.
                  foreach (SimpleOutputSymbol symbol in newElectricSymbols)
                  {
                     if (OutputSymbolConstructor.IsElectricalSymbol(symbol.Filepath))
                     {
                        var snapPoint2 = GetSanitaryObjectSnapPoint(instalationSanitaryObjectLayer, sanitaryObjectType);
                        sanitaryObjectsPointsList.Add(new Tuple<Point2D, DimensionCategories>(snapPoint2, DimensionCategories.AbsouluteInstalationExterior));
                     }
                  }
               }
            }

            SanitaryCategoryTypes categoryType = sanitaryObjectType.SubCategory.Category.Type;

            // Exterior installations always use their snap point, without looking at connection
            // points.
            if (categoryType == SanitaryCategoryTypes.InstalationExterior)
            {
               var snapPoint = GetSanitaryObjectSnapPoint(instalationSanitaryObjectLayer, sanitaryObjectType);
               sanitaryObjectsPointsList.Add(new Tuple<Point2D, DimensionCategories>(snapPoint, DimensionCategories.AbsouluteInstalationExterior));
            }
            else
            {
               List<string> inexistentPointObjects = new List<string>();

               foreach (SanitaryObjectType objectType in furnitures.ObjectTypes)
               {
                  if (objectType.EnabledTechnicalWallDimensions == false)
                  {
                     inexistentPointObjects.Add(objectType.Description);
                  }
               }

               List<SanitaryConnectionPoint> points = RoomFaceShell.GetVisibleSanitaryObjectConnectionPoints(instalationSanitaryObjectLayer.RoomObject, inexistentPointObjects);

               // With no usable connection points, a point is added only when the type enables
               // technical-wall dimensions; otherwise the object contributes nothing here.
               if (points == null || points.Count == 0)
               {
                  if (sanitaryObjectType.EnabledTechnicalWallDimensions)
                  {
                     if (sanitaryObjectType.SubCategory.Type == SanitarySubCategoryTypes.Furnitures)
                     {
                        var snapPoint = GetSanitaryObjectSnapPoint(instalationSanitaryObjectLayer, sanitaryObjectType);
                        sanitaryObjectsPointsList.Add(new Tuple<Point2D, DimensionCategories>(snapPoint, DimensionCategories.AbsoluteSanitaryRoughingInLocation));
                     }
                     else
                     {
                        // Same rule as GetSanitaryObjectSnapPoint for X, except that the fallback
                        // Y is the bottom (offset by the thickness for bottom-left placement)
                        // instead of half the thickness, and the category comes from the object
                        // type.
                        var snapPoint = SanitaryObjectTypeManager.Instance.GetSnapPoint(instalationSanitaryObjectLayer.RoomObject, sanitaryObjectType);
                        if (!snapPoint.IsNaN())
                        {
                           snapPoint = new Point2D(snapPoint.X, 0);
                        }

                        Point2D location = instalationSanitaryObjectLayer.Location;

                        // Without a snap point, X is the centre only for types dimensioned to
                        // centre; otherwise it is the location's X itself.
                        double halfOfWidth = sanitaryObjectType.HasDimensionToCenter ? instalationSanitaryObjectLayer.Width / 2 : 0;
                        double offsetByThick = instalationSanitaryObjectLayer.UserLocationType == RoomElement.UserLocationTypes.BottomLeft
                           ? instalationSanitaryObjectLayer.Thickness
                           : 0;
                        double x = snapPoint.IsNaN() ? location.X + halfOfWidth : location.X + snapPoint.X;
                        double y = snapPoint.IsNaN() ? location.Y + offsetByThick : location.Y + snapPoint.Y;

                        sanitaryObjectsPointsList.Add(new Tuple<Point2D, DimensionCategories>(new Point2D(x, y), GetSanitaryObjectBasedOnWallCategory(sanitaryObjectType, instalationSanitaryObjectLayer)));
                     }
                  }

                  continue;
               }

               // Connection points are in the object's unscaled space, so the object's width,
               // thickness and height scales are applied before projecting onto its face plane.
               Matrix4D scaleMatrix = Matrix4D.BuildScale(instalationSanitaryObjectLayer.RoomObject.ScaleWidth, instalationSanitaryObjectLayer.RoomObject.ScaleThickness, instalationSanitaryObjectLayer.RoomObject.ScaleHeight);

               foreach (SanitaryConnectionPoint sanitaryConnectionPoint in points)
               {
                  Point2D projection = instalationSanitaryObjectLayer.Plane.Project(scaleMatrix.Transform(sanitaryConnectionPoint.Location));
                  sanitaryObjectsPointsList.Add(new Tuple<Point2D, DimensionCategories>(projection, DimensionCategories.AbsoluteSanitaryRoughingInLocation));
               }
            }
         }

         // Sorting by X lets the caller merge neighbouring points and build horizontal dimensions
         // from left to right.
         sanitaryObjectsPointsList.Sort((a, b) => a.Item1.X.CompareTo(b.Item1.X));

         return sanitaryObjectsPointsList;
      }

      /// <summary>
      /// Maps a sanitary category to the dimension category used for an object's single fallback
      /// point.
      /// </summary>
      protected DimensionCategories GetSanitaryObjectBasedOnWallCategory(SanitaryObjectType sanitaryObjectType, RoomObjectOnFace roomObjectOnFace)
      {
         SanitaryCategoryTypes categoryType = sanitaryObjectType.SubCategory.Category.Type;

         switch (categoryType)
         {
            case SanitaryCategoryTypes.Taps:

               // Taps with visible connection points, using no exclusion list, count as
               // roughing-in points; otherwise they are wall roughing.
               List<SanitaryConnectionPoint> conP = RoomFaceShell.GetVisibleSanitaryObjectConnectionPoints(roomObjectOnFace.RoomObject, null);

               if (conP == null || conP.Count == 0)
               {
                  return DimensionCategories.AbsouluteRoughingWalls;
               }

               return DimensionCategories.AbsoluteSanitaryRoughingInLocation;

            case SanitaryCategoryTypes.InstalationExterior:
               return DimensionCategories.AbsouluteInstalationExterior;

            case SanitaryCategoryTypes.Drainers:
               return DimensionCategories.AbsouluteBottomRoughing;

            case SanitaryCategoryTypes.Furnitures:

               // The cabinet and worktop descriptions are checked before the plinth test, so a
               // room object matching one of them never reaches the plinth category. The sink
               // check comes after the plinth test.
               if (sanitaryObjectType.Description == FrameworkStrings.BASE_CABINET)
               {
                  return DimensionCategories.AbsouluteFurnituresBottom;
               }

               if (sanitaryObjectType.Description == FrameworkStrings.WORKTOP)
               {
                  return DimensionCategories.AbsouluteFurnituresBottom;
               }

               if (sanitaryObjectType.Description == FrameworkStrings.TALL_CABINET)
               {
                  return DimensionCategories.AbsouluteFurnituresBottom;
               }

               if (sanitaryObjectType.Description == FrameworkStrings.WALL_CABINET || sanitaryObjectType.Description == FrameworkStrings.WORKTOP_TOP_CABINET)
               {
                  return DimensionCategories.AbsouluteFurnituresBottom;
               }

               if (RoomFaceShell.IsPlinth(roomObjectOnFace.RoomObject))
               {
                  return DimensionCategories.AbsolouteFurnitureTecnichalTop;
               }

               if (sanitaryObjectType.Description == FrameworkStrings.SINK)
               {
                  return DimensionCategories.AbsouluteCenter;
               }

               return DimensionCategories.AbsouluteBottomRoughing;

            case SanitaryCategoryTypes.Gas:
               return DimensionCategories.AbsouluteRoughingWallsGas;

            case SanitaryCategoryTypes.HandDryersElectric:
               return DimensionCategories.AbsouluteCenter;

            default:
               return DimensionCategories.AbsolouteWallDesnity;
         }
      }

      /// <summary>
      /// Uses the type's snap point X with its Y forced to 0, or the object's centre when there is
      /// no snap point. For example, at location (100, 20) with width 60 and thickness 10, no snap
      /// point gives (130, 25), and snap (15, 7) gives (115, 20).
      /// </summary>
      private Point2D GetSanitaryObjectSnapPoint(RoomObjectOnFace roomObject, SanitaryObjectType objectType)
      {
         Point2D snapPoint = SanitaryObjectTypeManager.Instance.GetSnapPoint(roomObject.RoomObject, objectType);
         if (!snapPoint.IsNaN())
         {
            snapPoint = new Point2D(snapPoint.X, 0);
         }

         Point2D location = roomObject.Location;

         double x = snapPoint.IsNaN() ? location.X + roomObject.Width / 2 : location.X + snapPoint.X;
         double y = snapPoint.IsNaN() ? location.Y + roomObject.Thickness / 2 : location.Y + snapPoint.Y;

         return new Point2D(x, y);
      }

      public override Contour GetContour(bool dinamicGrid)
      {
         // A face that is not attached to a room has no contour, so the empty contour is returned.
         if (this.Face.Room == null)
         {
            return Contour.Empty;
         }

         return Contours.GetFaceContour(this.Face, dinamicGrid);
      }

      public override bool IsInterestinObject(object obj)
      {
         // Murals and room objects are the objects this view responds to.
         return obj is Mural || obj is RoomObject;
      }

      public override string GetViewName()
      {
         string viewName = "ROOM_WALL";

         // Mural constructions use the shared mural view name from RoomFaceShell; everything else
         // uses the plain room-wall name.
         if (this.face != null && this.face.Construction is Mural)
         {
            viewName = RoomFaceShell.MuralViewName;
         }

         return viewName;
      }

      public override int GetAssociatedObjectID()
      {
         // The ID comes from the construction that owns the face, not from the face itself.
         return this.ConstructionFace.Construction.ID;
      }
   }
}
