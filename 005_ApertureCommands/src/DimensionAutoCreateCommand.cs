/*
 * Generates dimensions automatically for an associated mode and reconciles them with dimensions
 * that already exist. CreateElements decides whether room-object dimensions are included and calls
 * BuildDimensions. BuildDimensions clears side-elevation data, finds the mode's shell and asks it
 * to build the dimensions with default font data. FilterExisting pairs each existing dimension
 * with a newly built one by type-specific matching at a small tolerance and keeps only the
 * existing dimensions that found a partner. With mergeChanges it copies texts and shift from the
 * new dimension before disposing of it. ApplyWallColor is a separate helper that colors a
 * dimension after a wall it lies along.
 */
using System.Collections.Generic;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Settings;

namespace ApertureCommands
{
    public class DimensionAutoCreateCommand : AutoCreateCommandBase<Dimension>
    {
        public DimensionAutoCreateCommand(AssociatedMode associatedMode) : base(associatedMode, "! AutoCreateDimensionsCommand")
        {
        }

        public DimensionAutoCreateCommand(AssociatedModeShell associatedModeShell) : base(associatedModeShell, "! AutoCreateDimensionsCommand")
        {
        }

        /// <summary>
        /// Reads the output-page setting that enables room-object dimensions for the given
        /// work-mode category and view mode.
        /// </summary>
        private static bool IsRoomObjectDimensionsEnabled(int workModeCategory, int viewMode)
        {
            return OutputPagesDimensionSettings.IsEnabled(workModeCategory, viewMode, GeneralDimensionTypes.SaniObjGroup);
        }

        protected override List<Dimension> CreateElements(PlanPageElement pageElement)
        {
            AssociatedMode associatedMode = pageElement.AssociatedMode;
            // For a page element, room-object dimensions need both the setting and the page's
            // active layers drawing them.
            bool flag = OutputPagesDimensionSettings.IsEnabled(associatedMode.WorkModeCategory, associatedMode.ViewMode, GeneralDimensionTypes.SaniObjGroup);
            return this.BuildDimensions(pageElement.AssociatedMode, flag && pageElement.ActiveDrawingLayers.DrawSaniObjects);
        }

        protected override List<Dimension> CreateElements()
        {
            bool drawSaniObjects = IsRoomObjectDimensionsEnabled(base.AssociatedMode.WorkModeCategory, base.AssociatedMode.ViewMode);
            return this.BuildDimensions(base.AssociatedMode, drawSaniObjects);
        }

        private DimensionCollection BuildDimensions(AssociatedMode associatedMode, bool enableRoomObjectDimensions)
        {
            // Cleared first so that data left from an earlier run is not reused while building.
            RoomSideElevationShell.ClearData();
            // A shell given at construction takes precedence; otherwise it is looked up from the
            // mode, and if none exists an empty collection is returned.
            AssociatedModeShell associatedModeShell = base.AssociatedModeShell ?? DraftElementManager.GetAssociatedModeShell(associatedMode);
            if (associatedModeShell == null)
            {
                return new DimensionCollection();
            }
            // The same flag drives both building and the default font data.
            bool flag = associatedModeShell.EnabledCreateDimensionCategories();
            associatedModeShell.EnabledRoomObjectDimensions = enableRoomObjectDimensions;
            DimensionCollection dimensionCollection = associatedModeShell.BuildAutoDimensions(flag);
            DimensionShell.SetDefaultDimensionFontData(dimensionCollection, flag);
            // A null build result is replaced by an empty collection, so callers always get a
            // list.
            if (dimensionCollection == null)
            {
                return new DimensionCollection();
            }
            return dimensionCollection;
        }

        /// <summary>
        /// Finds a new dimension with the same mode whose start and end each lie within squared
        /// distance 0.01 of the given one, that is within 0.1 units. An offset of 0.05 gives 0.0025
        /// and matches. Points are compared start to start, so a reversed dimension does not match.
        /// Returns the first match or null.
        /// </summary>
        private static Dimension FindMatchingDimension(List<Dimension> dimensions, Dimension dimension)
        {
            double num = 0.01;
            foreach (Dimension current in dimensions)
            {
                if (current.AssociatedMode.Equals(dimension.AssociatedMode) && current.StartPoint.DistanceSqr(dimension.StartPoint) < num && current.EndPoint.DistanceSqr(dimension.EndPoint) < num)
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// A chain match requires a ChainDimension candidate with the same Order and mode and
        /// endpoints within squared distance 0.01, here inclusive. It also requires the same
        /// category unless the given dimension is external or internal. If the given chain has
        /// modified knots, that is enough. Otherwise the segment counts must be equal and every
        /// segment end point must be equal with no tolerance.
        /// </summary>
        private static Dimension FindMatchingChainDimension(List<Dimension> dimensions, Dimension dimension)
        {
            double num = 0.01;
            ChainDimension chainDimension = (ChainDimension)dimension;
            foreach (Dimension current in dimensions)
            {
                ChainDimension chainDimension2 = current as ChainDimension;
                if (chainDimension2 != null && chainDimension.Order == chainDimension2.Order && current.AssociatedMode.Equals(dimension.AssociatedMode) && current.StartPoint.DistanceSqr(dimension.StartPoint) <= num && current.EndPoint.DistanceSqr(dimension.EndPoint) <= num && (dimension.Category == DimensionCategories.ExternalDimensions || dimension.Category == DimensionCategories.InternalDimensions || dimension.Category == current.Category))
                {
                    if (chainDimension.HasModifiedKnots)
                    {
                        return current;
                    }
                    if (chainDimension.SegmentsCount == chainDimension2.SegmentsCount)
                    {
                        bool flag = true;
                        for (int i = 0; i < chainDimension.SegmentsCount; i++)
                        {
                            if (chainDimension.GetChainElement(i).EndPoint != chainDimension2.GetChainElement(i).EndPoint)
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            return current;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A radius match requires the same mode and start, end and center points each within
        /// squared distance 0.01.
        /// </summary>
        private static Dimension FindMatchingRadiusDimension(List<Dimension> dimensions, RadiusDimension dimension)
        {
            double num = 0.01;
            foreach (Dimension current in dimensions)
            {
                if (current is RadiusDimension && current.AssociatedMode.Equals(dimension.AssociatedMode))
                {
                    if (current.StartPoint.DistanceSqr(dimension.StartPoint) < num)
                    {
                        if (current.EndPoint.DistanceSqr(dimension.EndPoint) < num)
                        {
                            if (((RadiusDimension)current).CenterPoint.DistanceSqr(dimension.CenterPoint) < num)
                            {
                                return current;
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// The result holds only existing dimensions that found a matching new one; existing ones
        /// without a match and all non-dimension elements are left out. With mergeChanges, the
        /// matched new dimension is removed from newDimensions, which changes the caller's list,
        /// and is disposed after its data is copied. Without mergeChanges, newDimensions is
        /// untouched.
        /// </summary>
        protected override List<Dimension> FilterExisting(DraftElementCollection existingElements, List<Dimension> newDimensions, bool mergeChanges)
        {
            DimensionCollection dimensionCollection = new DimensionCollection();
            foreach (DraftElement current in existingElements)
            {
                if (current is Dimension)
                {
                    Dimension dimension = (Dimension)current;
                    Dimension dimension2 = null;
                    if (current is RadiusDimension)
                    {
                        dimension2 = FindMatchingRadiusDimension(newDimensions, (RadiusDimension)current);
                    }
                    else if (current is ChainDimension)
                    {
                        dimension2 = FindMatchingChainDimension(newDimensions, dimension);
                    }
                    else
                    {
                        dimension2 = FindMatchingDimension(newDimensions, dimension);
                    }
                    if (dimension2 != null)
                    {
                        if (mergeChanges)
                        {
                            // Removing the match means one new dimension cannot be paired with a
                            // second existing one.
                            newDimensions.Remove(dimension2);
                            SimpleDimension simpleDimension = dimension2 as SimpleDimension;
                            if (simpleDimension != null)
                            {
                                SimpleDimension simpleDimension2 = dimension as SimpleDimension;
                                if (simpleDimension2 != null)
                                {
                                    // Text from the new dimension fills the existing one only when
                                    // the existing text is null or empty, so text already there is
                                    // kept; the second-line text is always replaced.
                                    if (!string.IsNullOrEmpty(simpleDimension.Text))
                                    {
                                        if (simpleDimension2.Text == null || simpleDimension2.Text == string.Empty)
                                        {
                                            simpleDimension2.Text = simpleDimension.Text;
                                        }
                                    }
                                    simpleDimension2.SecondLineText = simpleDimension.SecondLineText;
                                    ChainDimension chainDimension = dimension as ChainDimension;
                                    if (chainDimension != null)
                                    {
                                        ChainDimension chainDimension2 = (ChainDimension)simpleDimension;
                                        for (int i = 0; i < chainDimension.SegmentsCount; i++)
                                        {
                                            // Segment i runs from the previous element's end
                                            // point, or from the chain start for i = 0, to its own
                                            // end point. The matching segment in the new chain
                                            // supplies the second-line text, or an empty string
                                            // when none matches.
                                            Priteza.Geom2D.Point2D startPoint = (i == 0) ? chainDimension.StartPoint : chainDimension.GetChainElement(i - 1).EndPoint;
                                            Priteza.Geom2D.Point2D eP = chainDimension.GetChainElement(i).EndPoint;
                                            ChainDimensionElement chainDimensionElement = this.FindChainElement(startPoint, eP, chainDimension2);
                                            chainDimension.GetChainElement(i).SecondLineText = chainDimensionElement?.SecondLineText ?? string.Empty;
                                        }
                                    }
                                }
                            }
                            // The automatic shift and control point are taken over only when the
                            // shifts differ and the user has not set the shift by hand.
                            if (dimension.Shift != dimension2.Shift && !dimension.EditedShiftByUser)
                            {
                                dimension.Shift = dimension2.Shift;
                                dimension.ControlPoint = dimension2.ControlPoint;
                            }
                            dimension2.Dispose();
                        }
                        dimensionCollection.Add(dimension);
                    }
                }
            }
            return dimensionCollection;
        }

        /// <summary>
        /// Finds the chain element whose segment has the same start and end, each compared with
        /// tolerance 0.01; returns null if none does.
        /// </summary>
        private ChainDimensionElement FindChainElement(Priteza.Geom2D.Point2D start, Priteza.Geom2D.Point2D end, ChainDimension chainDimension)
        {
            for (int i = 0; i < chainDimension.SegmentsCount; i++)
            {
                Priteza.Geom2D.Point2D startPoint = (i == 0) ? chainDimension.StartPoint : chainDimension.GetChainElement(i - 1).EndPoint;
                Priteza.Geom2D.Point2D point2D = chainDimension.GetChainElement(i).EndPoint;
                if (start.Equals(startPoint, 0.01) && end.Equals(point2D, 0.01))
                {
                    return chainDimension.GetChainElement(i);
                }
            }
            return null;
        }

        /// <summary>
        /// Colors the dimension after the wall only when its start and end each lie within 100
        /// units of the wall's start and end, in that order. Both the text and the extension lines
        /// take the line color of the wall material's covering layer. Returns whether the color was
        /// applied; null arguments give false.
        /// </summary>
        public static bool ApplyWallColor(Dimension dimension, Priteza.Datamodel.Architect.Wall wall)
        {
            if (dimension == null || wall == null)
            {
                return false;
            }
            if (dimension.StartPoint.Distance(wall.StartPoint) < 100.0 && dimension.EndPoint.Distance(wall.EndPoint) < 100.0)
            {
                dimension.FontData.Color = wall.BuildingMaterial.CoveringLayerProperties.LineColor;
                dimension.ExtensionLineColor = dimension.FontData.Color;
                return true;
            }
            return false;
        }
    }
}
