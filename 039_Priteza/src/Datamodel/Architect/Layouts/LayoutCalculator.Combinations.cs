/*
 * Builds candidate sanitary-fixture layouts for a room, lets the caller step back through stored
 * placement stages, and splits wall and floor geometry around windows, doors and pipe shafts.
 * SetCombinations is the entry point. It sorts the requested types into three groups with
 * GetSanitaryTypes, expands a single base layout with PlaceCornerCombination, and then feeds the
 * results through PlaceCombination twice, falling back to reduced object sets when nothing fits.
 * GetCombination only finds combinations whose place point is NaN, so searches are bracketed by
 * ResetCombinationPoints to keep each combination findable for the next layout. Both placement
 * methods return their input list itself when nothing was added, and callers detect this with
 * ReferenceEquals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using GalmeRel;

namespace Priteza.Datamodel.Architect.Layouts
{
    public sealed partial class LayoutCalculator
    {
        #region Methods

        /// <summary>
        /// Recursively cuts the window openings out of freeSegment and keeps only the pieces at
        /// least minWidth long. Only windows whose mounting height is below mh count. Positions are
        /// compared by their dot product with v, so the checks assume freeSegment and each aperture
        /// segment run from P1 to P2 in the direction of v. Example: with a segment spanning
        /// 0..3000 along v, a window at 1000..1800 and minWidth 600, the result is 0..1000 and
        /// 1800..3000. A window at 200..2800 leaves two 200-long pieces, so the result is empty.
        /// </summary>
        private List<Segment2D> GetSegmentsWithoutApertures(Segment2D freeSegment, List<Tuple<AperturePosition, Segment2D>> apertures, Vector2D v, double minWidth, int k = 0, double mh = double.MaxValue)
        {
            List<Segment2D> segments = new List<Segment2D>();

            // Every aperture from k onward has been handled, so the segment survives whole.
            if (k >= apertures.Count)
            {
                segments.Add(freeSegment);
                return segments;
            }

            // Only the first overlapping window is cut at this level, and the rest are cut inside
            // the recursion from i + 1. Windows before i that missed the whole segment also miss
            // its sub-pieces, so they need no recheck.
            for (int i = k; i < apertures.Count; i++)
            {
                var aperure = apertures[i];
                if (aperure.Item1.OpeningType != OpeningType.Window)
                {
                    continue;
                }

                if (aperure.Item1.MountingHeight >= mh)
                {
                    continue;
                }

                var aperturePostiton = aperure.Item2;
                // The window ends where the segment starts (match under Equals with 1), or before
                // it along v, so it does not overlap.
                if (freeSegment.P1.Equals(aperturePostiton.P2, 1))
                {
                    continue;
                }

                if (new Vector2D(freeSegment.P1, aperturePostiton.P2) * v < 0)
                {
                    continue;
                }

                // Symmetric test: the window starts at or after the segment's end.
                if (freeSegment.P2.Equals(aperturePostiton.P1, 1))
                {
                    continue;
                }

                if (new Vector2D(freeSegment.P2, aperturePostiton.P1) * v > 0)
                {
                    continue;
                }

                // The window covers the segment's start. If it also covers the end, nothing of the
                // segment is left and an empty list is returned.
                if (freeSegment.P1.Equals(aperturePostiton.P1, 1) || new Vector2D(freeSegment.P1, aperturePostiton.P1) * v < 0)
                {
                    if (freeSegment.P2.Equals(aperturePostiton.P2, 1) || new Vector2D(freeSegment.P2, aperturePostiton.P2) * v > 0)
                    {
                        return segments;
                    }

                    // Only the part after the window remains, and it is dropped with no further
                    // cuts if it is shorter than minWidth.
                    Segment2D freeSegm = new Segment2D(aperturePostiton.P2, freeSegment.P2);
                    if (freeSegm.Length < minWidth)
                    {
                        return segments;
                    }

                    List<Segment2D> segList = GetSegmentsWithoutApertures(freeSegm, apertures, v, minWidth, i + 1, mh);
                    segments.AddRange(segList);

                    return segments;
                }
                // The window covers only the segment's end, so just the part before the window is
                // kept.
                if (freeSegment.P2.Equals(aperturePostiton.P2, 1) || new Vector2D(freeSegment.P2, aperturePostiton.P2) * v > 0)
                {
                    Segment2D freeSegm = new Segment2D(freeSegment.P1, aperturePostiton.P1);
                    if (freeSegm.Length < minWidth)
                    {
                        return segments;
                    }

                    List<Segment2D> segList = GetSegmentsWithoutApertures(freeSegm, apertures, v, minWidth, i + 1, mh);
                    segments.AddRange(segList);

                    return segments;
                }

                // The window lies strictly inside the segment. Each side is kept and cut further
                // only if it reaches minWidth, so the result can hold zero, one or two branches.
                Segment2D first = new Segment2D(freeSegment.P1, aperturePostiton.P1);

                if (first.Length >= minWidth)
                {
                    List<Segment2D> segs = GetSegmentsWithoutApertures(first, apertures, v, minWidth, i + 1, mh);
                    segments.AddRange(segs);
                }

                first = new Segment2D(aperturePostiton.P2, freeSegment.P2);
                if (first.Length >= minWidth)
                {
                    List<Segment2D> segs = GetSegmentsWithoutApertures(first, apertures, v, minWidth, i + 1, mh);
                    segments.AddRange(segs);
                }

                return segments;
            }

            // No window overlapped, so the segment is returned unchanged.
            segments.Add(freeSegment);
            return segments;
        }

        #region Calculate properties

        /// <summary>
        /// Undoes the most recent static placement stage that still has candidate indices left. It
        /// returns the index of the stage to resume from together with that stage's layout data.
        /// The result is (-1, BaseProperties) when the walk reaches the first stage, when nothing
        /// is stored yet, or when there are no static types. It returns null when no stage can be
        /// stepped back.
        /// </summary>
        private Tuple<int, LayoutData> StepBackStaticProperties()
        {
            if (m_dataList == null)
            {
                m_dataList = new List<Tuple<Dictionary<SaniObjectType, HelperLayoutData>, Dictionary<SaniObjectType, HelperDynamicLayoutData>>>();
            }
            // On first use the store is created empty and the caller restarts from the base
            // layout.
            if (m_staticData == null)
            {
                m_staticData = new Dictionary<SaniObjectType, HelperLayoutData>();

                return new Tuple<int, LayoutData>(-1, BaseProperties);
            }
            if (StaticTypes.Count == 0)
            {
                return new Tuple<int, LayoutData>(-1, BaseProperties);
            }
            // Walks from the last static type backwards. A type is considered only if it has
            // stored data and GetCombination still finds an unplaced combination for it.
            for (int i = StaticTypes.Count - 1; i >= 0; i--)
            {
                SaniObjectType key = StaticTypes[i];

                if (m_staticData.ContainsKey(key) && GetCombination(key) != null)
                {
                    HelperLayoutData hlData = m_staticData[key];

                    // The stage has no best or other indices left to try, so it is discarded and
                    // the walk moves one stage further back.
                    if ((hlData.BestIndices?.Count ?? 0) + (hlData.OtherIndices?.Count ?? 0) == 0)
                    {
                        m_staticData.Remove(key);
                        continue;
                    }

                    // Clears this stage's result so that it will be recomputed. The previous
                    // stage's stored layout becomes the starting point.
                    m_staticData[key].LayoutData = null;

                    if (i == 0)
                    {
                        return new Tuple<int, LayoutData>(-1, BaseProperties);
                    }

                    // The type at i - 1 must have an entry in m_staticData, otherwise the
                    // dictionary indexer throws.
                    return new Tuple<int, LayoutData>(i - 1, m_staticData[StaticTypes[i - 1]].LayoutData);
                }
            }

            return null;
        }

        /// <summary>
        /// The dynamic counterpart of StepBackStaticProperties. DynamicTypes holds groups, and each
        /// group is keyed by its first type. Empty groups are skipped. When the first group is
        /// undone, the result falls back to the end of the static stages.
        /// </summary>
        private Tuple<int, LayoutData> StepBackDynamicProperties()
        {
            if (m_dataList == null)
            {
                m_dataList = new List<Tuple<Dictionary<SaniObjectType, HelperLayoutData>, Dictionary<SaniObjectType, HelperDynamicLayoutData>>>();
            }
            if (m_dynamicData == null)
            {
                m_dynamicData = new Dictionary<SaniObjectType, HelperDynamicLayoutData>();

                return new Tuple<int, LayoutData>(-1, null);
            }

            for (int i = DynamicTypes.Count - 1; i >= 0; i--)
            {
                List<SaniObjectType> keyList = DynamicTypes[i];
                if (keyList.Count == 0)
                {
                    continue;
                }
                SaniObjectType key = keyList[0];

                if (m_dynamicData.ContainsKey(key) && GetCombination(key) != null)
                {
                    HelperDynamicLayoutData hlData = m_dynamicData[key];

                    if ((hlData.BestIndices?.Count ?? 0) + (hlData.OtherIndices?.Count ?? 0) == 0)
                    {
                        m_dynamicData.Remove(key);
                        continue;
                    }
                    // Once more than four entries are in m_dataList, a Radiator stage is never
                    // retried. Its index lists are emptied and the stage is dropped, as if it were
                    // exhausted.
                    if (key == SaniObjectType.Radiator && m_dataList.Count > 4)
                    {
                        hlData.BestIndices.Clear();
                        hlData.OtherIndices.Clear();
                        m_dynamicData.Remove(key);
                        continue;
                    }
                    m_dynamicData[key].LayoutData = null;

                    if (i == 0)
                    {
                        // m_staticData.Count is used as a position in StaticTypes, so this assumes
                        // the stored static entries match the leading StaticTypes in order. The
                        // last of them supplies the layout to resume from.
                        int staticCount = m_staticData.Count;
                        if (staticCount > 0)
                        {
                            return new Tuple<int, LayoutData>(-1, m_staticData[StaticTypes[staticCount - 1]].LayoutData);
                        }
                        else
                        {
                            if (StaticTypes.Count == 0)
                            {
                                return new Tuple<int, LayoutData>(-1, BaseProperties);
                            }

                            // Static types exist but none has stored data, so no layout is
                            // returned.
                            return new Tuple<int, LayoutData>(-1, null);
                        }
                    }
                    // If the previous group has no stored data, nothing is returned here and the
                    // loop goes on to earlier groups with this stage already cleared.
                    SaniObjectType backKey = DynamicTypes[i - 1][0];
                    if (m_dynamicData.ContainsKey(backKey))
                    {
                        return new Tuple<int, LayoutData>(i - 1, m_dynamicData[backKey].LayoutData);
                    }
                }
            }

            return null;
        }

        #endregion Calculate properties

        #region Calculate Combinations

        /// <summary>
        /// Produces every layout found for the requested object types, starting from one layout
        /// built on properties and a clone of FloorCheckArea. GetSanitaryTypes returns its lists as
        /// fixed, wall-mounted WC/bidet and unpinned wash basins. Here they are read as
        /// fixedObjects, dynamicObjects and bedableObjects in that order, so dynamicObjects holds
        /// the WC/bidet entries and bedableObjects holds the wash basins. The groups are placed in
        /// that order.
        /// </summary>
        private List<LayoutData> SetCombinations(List<RoomSegmentProperties> properties, List<SaniObjectType> objectsOrder, int maxCount = -1)
        {
            List<LayoutData> baseLayoutData = new List<LayoutData>() { new LayoutData(properties, FloorCheckArea.Clone()) };

            var saniTypes = GetSanitaryTypes(objectsOrder);
            var fixedObjects = saniTypes.Item1;
            var dynamicObjects = saniTypes.Item2;
            var bedableObjects = saniTypes.Item3;

            objectsOrder = new List<SaniObjectType>();
            objectsOrder.AddRange(fixedObjects);
            objectsOrder.AddRange(dynamicObjects);
            objectsOrder.AddRange(bedableObjects);

            int objectsCount = fixedObjects.Count + dynamicObjects.Count + bedableObjects.Count;

            double roomArea = FloorArea.CalculateArea();

            int currentListCount = 0;

            // Rooms with an area under this threshold get no generation limit from the maxCount
            // parameter. The parameter only gates genLimit, and the limit itself is derived from
            // MaxCount.
            if (roomArea < 7000000)
            {
                maxCount = -1;
            }

            bool bath = fixedObjects.Contains(SaniObjectType.BathTub);
            bool shower = fixedObjects.Contains(SaniObjectType.Shower);
            // PlaceCornerCombination hands back baseLayoutData itself when nothing could be
            // placed, so the count is 1 in that case.
            var placed_fixedObjects = PlaceCornerCombination(baseLayoutData, fixedObjects, 0);
            currentListCount = placed_fixedObjects.Count;
            //Rešavanje kombinacije kupatilo-/tuš kabina
            bool placed = false;
            if (shower && bath)
            {
                if (currentListCount == 0)
                {
                    placed = true;
                }
                else
                {
                    // Counts shower combinations over all layouts. showerDiff is therefore the
                    // number of layouts without a shower only if each layout holds at most one.
                    int showerCount = 0;
                    foreach (var result in placed_fixedObjects)
                    {
                        foreach (var comb in result.Combinations)
                        {
                            if (comb.SaniType == SaniObjectType.Shower)
                            {
                                showerCount++;
                            }
                        }
                    }

                    int showerDiff = currentListCount - showerCount;
                    // Uses integer arithmetic. With 9 layouts and 2 showers, showerDiff is 7,
                    // which is at least 9*2/3-1 = 5, so shower-only layouts are added. With 6
                    // showers, showerDiff is 3 and nothing is added.
                    if (showerDiff > 0 && showerDiff >= currentListCount * 2 / 3 - 1)
                    {
                        placed = true;
                    }
                }

                if (placed)
                {
                    List<SaniObjectType> fo = new List<SaniObjectType>(fixedObjects);
                    fo.Remove(SaniObjectType.BathTub);
                    // If no corner placement succeeded, placed_fixedObjects is baseLayoutData
                    // itself. Appending to it would alter the base list, so it is replaced
                    // instead.
                    if (!ReferenceEquals(placed_fixedObjects, baseLayoutData))
                    {
                        placed_fixedObjects.AddRange(PlaceCornerCombination(baseLayoutData, fo, 0));
                    }
                    else
                    {
                        placed_fixedObjects = PlaceCornerCombination(baseLayoutData, fo, 0);
                    }
                }
            }

            currentListCount = placed_fixedObjects.Count;
            int genLimit = -1;
            // Spreads MaxCount over the current layouts, halved and at least 1. Example: MaxCount
            // 100 with 10 layouts gives 5 per layout.
            if (maxCount > 0 && currentListCount > 0)
            {
                genLimit = System.Math.Max(MaxCount / currentListCount / 2, 1);
            }
            var placedFixedWithDynamic = PlaceCombination(Room, placed_fixedObjects, dynamicObjects, genLimit);
            currentListCount = placedFixedWithDynamic.Count;
            // Only when the layout count already exceeds MaxCount is the limit recomputed, for
            // example 100/250 + 1 = 1. Otherwise the earlier genLimit, which may be -1, carries
            // over.
            if (MaxCount < currentListCount)
            {
                genLimit = MaxCount / (currentListCount) + 1;
            }
            var placedAllObjects = PlaceCombination(Room, placedFixedWithDynamic, bedableObjects, genLimit);

            if (bedableObjects.Contains(SaniObjectType.WashBasin))
            {
                // Backwards removal keeps the remaining indices valid. A layout survives if it
                // holds as many combinations as objects were requested, or if it has a wash basin.
                for (int i = placedAllObjects.Count - 1; i >= 0; i--)
                {
                    LayoutData layoutData = placedAllObjects[i];
                    if (layoutData.Combinations.Count != objectsCount && !ContainsSaniType(layoutData.Combinations, SaniObjectType.WashBasin))
                    {
                        placedAllObjects.RemoveAt(i);
                    }
                }
            }

            if (placedAllObjects.Count == 0)
            {
                // Fallback when no layout survives. Bath-only and shower-only corner layouts are
                // tried instead of the pair, and the bidet is dropped from the WC/bidet group.
                List<LayoutData> cornerCombinations = new List<LayoutData>();
                //Rešavanje kombinacije kupatilo-/tuš kabina
                if (bath && shower)
                {
                    List<SaniObjectType> fo = new List<SaniObjectType>(fixedObjects);
                    fo.Remove(SaniObjectType.Shower);
                    List<LayoutData> resultBath = PlaceCornerCombination(baseLayoutData, fo, 0);
                    fo.Remove(SaniObjectType.BathTub);
                    fo.Add(SaniObjectType.Shower);
                    List<LayoutData> resultShower = PlaceCornerCombination(baseLayoutData, fo, 0);

                    // Results equal to baseLayoutData mean nothing was placed, so they are not
                    // merged.
                    if (!ReferenceEquals(resultBath, baseLayoutData))
                    {
                        cornerCombinations.AddRange(resultBath);
                    }

                    if (!ReferenceEquals(resultShower, baseLayoutData))
                    {
                        cornerCombinations.AddRange(resultShower);
                    }

                    if (cornerCombinations.Count == 0)
                    {
                        cornerCombinations = baseLayoutData;
                    }
                }
                else
                {
                    cornerCombinations = baseLayoutData;
                }

                List<LayoutData> fixedPlaced = null;

                dynamicObjects.Remove(SaniObjectType.Bidet);
                if (dynamicObjects.Count > 0)
                {
                    currentListCount = cornerCombinations.Count;
                    // Here the limit is MaxCount per corner layout, at least 1, without halving.
                    // The final wash-basin pass below runs without a limit.
                    genLimit = System.Math.Max(MaxCount / currentListCount, 1);

                    fixedPlaced = PlaceCombination(Room, cornerCombinations, dynamicObjects, genLimit);
                }

                if (fixedPlaced == null)
                {
                    fixedPlaced = cornerCombinations;
                }

                placedAllObjects = PlaceCombination(Room, fixedPlaced, bedableObjects);
            }

            return placedAllObjects;
        }

        /// <summary>
        /// Linear scan. It returns true on the first combination of the given type and false for an
        /// empty list.
        /// </summary>
        private bool ContainsSaniType(List<ObjectCombination> combinations, SaniObjectType saniType)
        {
            foreach (var comb in combinations)
            {
                if (comb.SaniType == saniType)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts the requested types into groups and returns them in the order fixed, wall-mounted
        /// WC/bidet, unpinned wash basins. Types without an unplaced combination are skipped. Types
        /// with a preferred point are pinned and end up before all fixed types. Among pinned types,
        /// a WC is moved to the front together with a Bidet, a wash basin is moved to the front,
        /// and any other type is appended. Types not named below are ignored unless pinned.
        /// </summary>
        private Tuple<List<SaniObjectType>, List<SaniObjectType>, List<SaniObjectType>> GetSanitaryTypes(List<SaniObjectType> objectsOrder)
        {
            List<SaniObjectType> fixedObjects = new List<SaniObjectType>();
            List<SaniObjectType> dynamicObjects = new List<SaniObjectType>();
            List<SaniObjectType> bedableObjects = new List<SaniObjectType>();

            List<SaniObjectType> forcedObjects = new List<SaniObjectType>();
            bool bidetPushed = false;
            foreach (var type in objectsOrder)
            {
                ObjectCombination combination = GetCombination(type);
                if (combination == null)
                {
                    continue;
                }
                if (!combination.PrefferedPoint.IsNaN())
                {
                    // A Bidet already added next to a WC is not added again.
                    if (type == SaniObjectType.Bidet && bidetPushed)
                    {
                        continue;
                    }
                    switch (type)
                    {
                        case SaniObjectType.WC:
                            forcedObjects.Insert(0, type);
                            forcedObjects.Insert(1, SaniObjectType.Bidet);
                            bidetPushed = true;
                            break;

                        case SaniObjectType.WashBasin:
                            forcedObjects.Insert(0, type);
                            break;

                        default:
                            forcedObjects.Add(type);
                            break;
                    }
                    continue;
                }

                if (type == SaniObjectType.Shower)
                {
                    fixedObjects.Add(type);
                    continue;
                }
                if (type == SaniObjectType.BathTub)
                {
                    fixedObjects.Add(type);
                    continue;
                }
                if (type == SaniObjectType.WC)
                {
                    // A corner WC is fixed and pulls a Bidet in with it. bidetPushed keeps a later
                    // Bidet entry from being added twice.
                    if (combination.MuralType == SaniMuralTypes.Corner || !combination.PrefferedPoint.IsNaN())
                    {
                        fixedObjects.Add(type);
                        fixedObjects.Add(SaniObjectType.Bidet);
                        bidetPushed = true;
                    }
                    else
                    {
                        bedableObjects.Add(type);
                    }
                    continue;
                }
                if (type == SaniObjectType.Bidet && !bidetPushed)
                {
                    if (combination.MuralType == SaniMuralTypes.Corner || !combination.PrefferedPoint.IsNaN())
                    {
                        fixedObjects.Add(type);
                    }
                    else
                    {
                        bedableObjects.Add(type);
                    }
                    continue;
                }
                if (type == SaniObjectType.WashBasin)
                {
                    if (!combination.PrefferedPoint.IsNaN())
                    {
                        // A wash basin with a preferred point goes first among the fixed objects.
                        fixedObjects.Insert(0, type);
                    }
                    else
                    {
                        dynamicObjects.Add(type);
                    }
                    continue;
                }
            }
            // Pinned objects are placed ahead of everything else.
            fixedObjects.InsertRange(0, forcedObjects);

            return new Tuple<List<SaniObjectType>, List<SaniObjectType>, List<SaniObjectType>>(fixedObjects, bedableObjects, dynamicObjects);
        }

        /// <summary>
        /// Depth-first placement of objectsOrder[order] onto every layout in baseProperties. Each
        /// successful position becomes a new layout holding the previous combinations plus the new
        /// one. A layout where the type cannot be placed is carried on unchanged. The recursion
        /// then continues with the next type, so result counts multiply: 2 layouts with 3 positions
        /// each give 6 layouts. When order is past the end or nothing results, the input list
        /// itself is returned.
        /// </summary>
        private List<LayoutData> PlaceCornerCombination(List<LayoutData> baseProperties, List<SaniObjectType> objectsOrder, int order, int maxCount = -1)
        {
            List<LayoutData> results = new List<LayoutData>();
            if (order >= objectsOrder.Count)
            {
                return baseProperties;
            }
            SaniObjectType type = objectsOrder[order];

            ObjectCombination combination = GetCombination(type);

            for (int i = 0, count = baseProperties.Count; i < count; i++)
            {
                var midResults = new List<LayoutData>();
                LayoutData properties = baseProperties[i];
                if (combination == null)
                {
                    // This recursion passes only the current layout, so each base entry is
                    // carried on once.
                    List<LayoutData> newResult = PlaceCornerCombination(new List<LayoutData>() { properties }, objectsOrder, order + 1);
                    results.AddRange(newResult);
                    continue;
                }

                // Clears the points before the search and again after it. The same combination
                // object serves every base layout, and GetCombination only finds combinations
                // whose place point is NaN.
                ResetCombinationPoints(combination);
                var freshCombinations = SearchObjectConnectorForStaticObjects(properties.SegmentsData, properties.FloorArea, properties.WalkingArea, Room, combination);
                foreach (var fresh in freshCombinations)
                {
                    List<ObjectCombination> localCombinations = new List<ObjectCombination>();

                    localCombinations.AddRange(properties.Combinations);
                    localCombinations.Add(fresh.Item1);

                    midResults.Add(new LayoutData(localCombinations, fresh.Item2, fresh.Item3, fresh.Item4));
                }

                // With no position found, the unchanged layout goes on to the next type.
                if (freshCombinations.Count == 0)
                {
                    midResults = new List<LayoutData>() { properties };
                }

                ResetCombinationPoints(combination);
                List<LayoutData> layoutResults = PlaceCornerCombination(midResults, objectsOrder, order + 1);
                results.AddRange(layoutResults);
            }
            if (results.Count > 0)
            {
                return results;
            }
            return baseProperties;
        }

        private void ResetCombinationPoints(ObjectCombination combination)
        {
            combination.SetPlacePoint(Point2D.NaN);
            combination.SetSearchPoint(Point2D.NaN);
        }

        /// <summary>
        /// Places the given types onto each base layout with SearchObjectsConnector, passing lCount
        /// through. The input list is returned when no types, no matching combinations or no
        /// results exist. Unlike GetCombination, this gathers every combination of each requested
        /// type, placed or not, in objTypes order. Each entry carries the object, mural and
        /// walk-area bounds plus the two mural heights.
        /// </summary>
        private List<LayoutData> PlaceCombination(Room room, List<LayoutData> baseProperties, List<SaniObjectType> objTypes, int lCount = -1)
        {
            List<LayoutData> results = new List<LayoutData>();
            if (objTypes.Count == 0)
            {
                return baseProperties;
            }

            int baseCount = baseProperties.Count;

            List<Tuple<ObjectCombination, Rectangle2D, Rectangle2D, Rectangle2D, double, double>> combinations = new List<Tuple<ObjectCombination, Rectangle2D, Rectangle2D, Rectangle2D, double, double>>();

            foreach (SaniObjectType type in objTypes)
            {
                foreach (ObjectCombination combination in Combinations)
                {
                    if (combination.SaniType != type)
                    {
                        continue;
                    }

                    double upMurHeight;
                    double dMurHeight;

                    Area muralArea = combination.GetMuralArea(room, false, combination.MuralSegmentLength, out upMurHeight, out dMurHeight);
                    // A missing mural area becomes an empty rectangle rather than null.
                    var freshMuralArea = muralArea == null ? new Rectangle2D() : muralArea.GetBounds();
                    Rectangle2D freshArea = combination.GetObjectArea(muralArea).GetBounds();
                    Area freshWalkArea = combination.GetObjectWalkArea(muralArea);

                    combinations.Add(new Tuple<ObjectCombination, Rectangle2D, Rectangle2D, Rectangle2D, double, double>(combination, freshArea, freshMuralArea, freshWalkArea.GetBounds(), upMurHeight, dMurHeight));
                }
            }

            if (combinations.Count == 0)
            {
                return baseProperties;
            }

            for (int i = 0; i < baseCount; i++)
            {
                LayoutData lData = baseProperties[i];
                foreach (var combi in combinations)
                {
                    ResetCombinationPoints(combi.Item1);
                }
                var freshCombinations = SearchObjectsConnector(lData, Room, combinations, false, lCount);
                foreach (var fresh in freshCombinations)
                {
                    // The search returns only the new combinations, so the layout's existing ones
                    // are put in front of them.
                    fresh.Item1.InsertRange(0, lData.Combinations);
                    results.Add(new LayoutData(fresh.Item1, fresh.Item2, fresh.Item3, fresh.Item4));
                }
            }

            if (results.Count == 0)
            {
                // If WC and Bidet cannot be placed together, the WC alone is tried, with the same
                // limit.
                if (objTypes.Count > 1 && objTypes.Contains(SaniObjectType.Bidet) && objTypes.Contains(SaniObjectType.WC))
                {
                    return PlaceCombination(room, baseProperties, new List<SaniObjectType>() { SaniObjectType.WC }, lCount);
                }
                else if (objTypes.Contains(SaniObjectType.WashBasin) && combinations.Count > 1)
                {
                    // Keeps only the first wash-basin combination and removes every later one. The
                    // counter and bound are adjusted on each removal so that no entry is skipped.
                    int vCount = 0;
                    int baseComboCount = combinations.Count;
                    int currComboCount = baseComboCount;
                    for (int i = 0; i < currComboCount; i++)
                    {
                        if (combinations[i].Item1.SaniType == SaniObjectType.WashBasin)
                        {
                            vCount++;
                            if (vCount > 1)
                            {
                                combinations.RemoveAt(i);
                                i--;
                                currComboCount--;
                            }
                        }
                    }
                    // The search is repeated only if a duplicate wash basin was actually removed.
                    if (baseComboCount > currComboCount)
                    {
                        for (int i = 0; i < baseCount; i++)
                        {
                            LayoutData lData = baseProperties[i];
                            foreach (var combi in combinations)
                            {
                                ResetCombinationPoints(combi.Item1);
                            }
                            var freshCombinations = SearchObjectsConnector(lData, Room, combinations, false, lCount);
                            foreach (var fresh in freshCombinations)
                            {
                                fresh.Item1.InsertRange(0, lData.Combinations);
                                results.Add(new LayoutData(fresh.Item1, fresh.Item2, fresh.Item3, fresh.Item4));
                            }
                        }
                    }
                }
            }

            if (results.Count > 0)
            {
                return results;
            }

            return baseProperties;
        }

        #endregion Calculate Combinations

        #region Arrangements

        /// <summary>
        /// For each door, splits every free floor work segment that crosses the door's floor
        /// outline. The door's exact floor area is then taken out of FloorCheckArea. Other opening
        /// types are ignored.
        /// </summary>
        private void SeparateSegmentsByDoors()
        {
            foreach (AperturePosition aperture in AperturePositions)
            {
                if (aperture.OpeningType != OpeningType.Door)
                {
                    continue;
                }

                Segment2DCollection seg2Ds = ShapeTools.CreateSegmentsFromShape(aperture.AreaOnFloor);

                // Walks backwards so index i stays valid if SeparateSegments changes the list at
                // or after that position.
                for (int i = FloorWorkSegments.Count - 1; i >= 0; i--)
                {
                    Segment2D freeSegment = FloorWorkSegments[i];
                    if (!HasCrossedSegments(freeSegment, seg2Ds))
                    {
                        continue;
                    }
                    SeparateSegments(freeSegment, aperture.AreaOnFloor);
                }
                FloorCheckArea.Subtract(aperture.ExactAreaOnFloor);
            }
        }

        /// <summary>
        /// Removes each pipe-shaft mural's ground shape from FloorCheckArea, so these areas are
        /// excluded from the check area. Other mural types are skipped.
        /// </summary>
        private void CutPipeShaftMurals(Room room)
        {
            foreach (var mural in room.Murals)
            {
                PipeShaftMural sMur = mural as PipeShaftMural;
                if (sMur == null)
                {
                    continue;
                }
                FloorCheckArea.Subtract(sMur.GetShapeOnGround());
            }
        }

        /// <summary>
        /// Returns true at the first segment that floorSegment crosses, and false for an empty
        /// collection.
        /// </summary>
        private bool HasCrossedSegments(Segment2D floorSegment, Segment2DCollection segments)
        {
            foreach (Segment2D segment in segments)
            {
                if (floorSegment.CrossedWith(segment, true))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Arrangements

        /// <summary>
        /// Returns the first combination of the type that is not yet placed, meaning its PlacePoint
        /// is NaN. It returns null when none exists or all are placed.
        /// </summary>
        private ObjectCombination GetCombination(SaniObjectType type)
        {
            return Combinations.FirstOrDefault(combination => combination.SaniType == type && combination.PlacePoint.IsNaN());
        }

        #endregion Methods
    }
}
