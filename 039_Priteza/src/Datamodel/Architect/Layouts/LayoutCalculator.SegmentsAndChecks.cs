/*
 * Finds candidate wall segments in a room for placing object groups and checks whether a placed
 * object fits. Three selectors each return a pair of (wall index, segment) lists. GetBestSegments
 * ranks whole free segments by how they relate to doors. GetIndicesForRadiator starts from bath
 * corners and door walls and cuts out apertures. GetSegmentsForFurniture works outward from the
 * first door found. The selectors share helpers that find aperture segments, door-adjacent walls
 * and opposite walls by ray casting. The check methods test floor footprint, walking area,
 * aperture overlap and roof slope in that order. They read FloorCheckArea, FloorArea,
 * AperturePositions and Room, and record an accepted walking area only once every test has passed.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using GalmeRel;

#endregion

namespace Priteza.Datamodel.Architect.Layouts
{
    /// <summary>
    ///     Calculator class for calculating positions and rotations of ObjectGroup in room
    /// </summary>
    public sealed partial class LayoutCalculator
    {
        /// <summary>
        /// Picks at most one free segment per wall and sorts them longest first. It splits them
        /// into walls near a door, walls facing a door and all other walls, and returns (preferred,
        /// fallback). With preferableDoorOpposite true, preferred is near-door then door-facing
        /// segments and fallback is the rest. With false, preferred is near-door then the rest and
        /// fallback is door-facing. For example, lengths 1200, 3000 and 2500 with maxWidth 1000 are
        /// ordered 3000, 2500, 1200 before being split, and each split list keeps that order.
        /// </summary>
        private Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>>
            GetBestSegments(
                List<RoomSegmentProperties> properties,
                double maxWidth,
                double maxThickness,
                double walkThickness,
                bool preferableDoorOpposite = true)
        {
            List<Tuple<int, Segment2D>> insertRestSegments = new List<Tuple<int, Segment2D>>();
            Segment2D temp = null;

            // Holds (wall index, chosen length, chosen segment) for each wall that has a free
            // segment at least maxWidth long.
            List<Tuple<int, double, Segment2D>> mainSegments = new List<Tuple<int, double, Segment2D>>();

            for (int i = 0; i < properties.Count; i++)
            {
                double maxLength = 0;

                // The loop overwrites on every qualifying segment, so the segment kept is the last
                // one in FreeSegments order that reaches maxWidth, not necessarily the longest
                // one. temp is added only when this wall itself set maxLength, so a value left
                // over from an earlier wall is never used.
                foreach (Segment2D s in properties[i].FreeSegments)
                {
                    double length = s.Length;
                    if (length >= maxWidth)
                    {
                        maxLength = length;
                        temp = s;
                    }
                }

                if (maxLength > 0)
                {
                    mainSegments.Add(new Tuple<int, double, Segment2D>(i, maxLength, temp));
                }
            }

            // Sorting ascending and then reversing gives descending length, so the longest
            // candidate ends up first in every list built below.
            mainSegments.Sort((x, y) => x.Item2.CompareTo(y.Item2));
            mainSegments.Reverse();

            // A wall can be both near a door and opposite one. Removing near-door indices from the
            // opposite list puts each such wall in exactly one group, and near-door wins.
            List<int> oppositeDoorIndices = this.GetOppositeDoorIndices(properties);
            List<int> nearDoorIndices = this.GetNearDoorIndices(properties);

            foreach (int index in nearDoorIndices)
            {
                int i = oppositeDoorIndices.IndexOf(index);
                if (i >= 0)
                {
                    oppositeDoorIndices.RemoveAt(i);
                }
            }

            List<Tuple<int, Segment2D>> nearSegments =
                new List<Tuple<int, Segment2D>>();
            List<Tuple<int, Segment2D>> residualSegments = new List<Tuple<int, Segment2D>>();

            // Segments on walls that face a door are moved out of mainSegments first, so the
            // near-door pass below only sees what remains.
            if (oppositeDoorIndices.Count > 0)
            {
                for (int i = 0; i < mainSegments.Count; i++)
                {
                    Tuple<int, double, Segment2D> segment = mainSegments[i];
                    if (oppositeDoorIndices.Contains(segment.Item1))
                    {
                        residualSegments.Add(new Tuple<int, Segment2D>(segment.Item1, segment.Item3));
                        // Removing at i shifts the next tuple into slot i, so i is stepped back
                        // to examine that tuple as well.
                        mainSegments.RemoveAt(i);
                        i--;
                    }
                }
            }

            if (nearDoorIndices.Count > 0)
            {
                for (int i = 0; i < mainSegments.Count; i++)
                {
                    Tuple<int, double, Segment2D> segment = mainSegments[i];
                    if (nearDoorIndices.Contains(segment.Item1))
                    {
                        nearSegments.Add(new Tuple<int, Segment2D>(segment.Item1, segment.Item3));
                        // Same removal as above: i is stepped back so the tuple that follows a
                        // removed one is examined too.
                        mainSegments.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Whatever was neither near nor opposite a door becomes the plain remainder, still in
            // descending length order.
            foreach (Tuple<int, double, Segment2D> tuple in mainSegments)
            {
                insertRestSegments.Add(new Tuple<int, Segment2D>(tuple.Item1, tuple.Item3));
            }

            // Near-door segments always go in front of whichever list becomes the preferred one,
            // so they are tried before anything else.
            if (preferableDoorOpposite)
            {
                residualSegments.InsertRange(0, nearSegments);
            }
            else
            {
                insertRestSegments.InsertRange(0, nearSegments);
            }

            // The returned pair is always (preferred, fallback); only which internal list plays
            // each role depends on the flag.
            if (preferableDoorOpposite)
            {
                return new Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>>(
                    residualSegments, insertRestSegments);
            }
            else
            {
                return new Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>>(
                    insertRestSegments, residualSegments);
            }
        }

        /// <summary>
        /// Builds radiator candidates as (primary, rest). Primary holds trimmed bath-corner
        /// stretches first, then door-wall free segments with apertures cut out. Rest is used only
        /// when primary is empty, and then it is cut down to at most one segment taken from
        /// door-less walls.
        /// </summary>
        private Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>> GetIndicesForRadiator(
            List<RoomSegmentProperties> properties,
            double maxWidth,
            bool bathPreferable)
        {
            List<Tuple<int, Segment2D>> segments1 = new List<Tuple<int, Segment2D>>();
            List<Tuple<int, Segment2D>> segments2 = new List<Tuple<int, Segment2D>>();
            List<Tuple<int, Segment2D>> restSegments = new List<Tuple<int, Segment2D>>();

            // Walls are scanned in list order. A door-less wall reached after something has
            // already been found ends the whole scan, so later walls are never examined.
            for (int i = 0; i < properties.Count; i++)
            {
                // Aperture segments come back sorted along the wall from MainSegment.P1, which
                // CutApertures relies on to walk the wall in one direction.
                List<Segment2D> apSegements = this.GetApertureSegments(properties[i]);
                if (bathPreferable)
                {
                    foreach (Tuple<Segment2D, SaniObjectType> cornerSegment in properties[i].CornerSegments)
                    {
                        // A copy is edited so the stored corner segment stays unchanged. The
                        // original is still needed below to tell which end of the wall the bath
                        // sits at.
                        Segment2D cornerSegment1 = new Segment2D(cornerSegment.Item1);
                        if (cornerSegment.Item2 == SaniObjectType.BathTub)
                        {
                            foreach (Segment2D freeSegment in properties[i].FreeSegments)
                            {
                                // Extends the bath segment over one free segment that touches it
                                // within 1.0 units, either before P1 or after P2. Only the first
                                // touching free segment is used.
                                if (cornerSegment1.P1.Equals(freeSegment.P2, 1.0))
                                {
                                    cornerSegment1.P1 = freeSegment.P1;
                                    break;
                                }

                                if (cornerSegment1.P2.Equals(freeSegment.P1, 1.0))
                                {
                                    cornerSegment1.P2 = freeSegment.P2;
                                    break;
                                }
                            }

                            double length = cornerSegment1.Length;
                            // Stretches longer than maxWidth + 100 are trimmed to exactly maxWidth
                            // at the bath end. With maxWidth 600, a 1700-unit stretch becomes 600
                            // units, while a 650-unit one is kept whole because 700 is not less
                            // than 650.
                            if (maxWidth + 100.0 < length)
                            {
                                Vector2D vector = cornerSegment1.GetNormalizedVector();
                                // If the bath corner starts at the wall start, the radiator span
                                // runs from there along the wall. Otherwise it ends at the
                                // corner's P2 and reaches back maxWidth.
                                if (cornerSegment.Item1.P1.Equals(properties[i].MainSegment.P1, 1.0))
                                {
                                    cornerSegment1.P2 = cornerSegment.Item1.P1 + vector * maxWidth;
                                }
                                else
                                {
                                    cornerSegment1.P1 = cornerSegment.Item1.P2 - vector * maxWidth;
                                }
                            }

                            // With apertures present, the span is split around them. Without
                            // apertures, the span is accepted only when the whole wall is longer
                            // than maxWidth + 100.
                            if (apSegements.Count > 0)
                            {
                                List<Segment2D> cutSegments = this.CutApertures(apSegements, properties[i].MainSegment, cornerSegment1,
                                    maxWidth);
                                foreach (Segment2D s in cutSegments)
                                {
                                    segments1.Add(new Tuple<int, Segment2D>(i, s));
                                }
                            }
                            else if (maxWidth + 100.0 < properties[i].MainSegment.Length)
                            {
                                segments1.Add(new Tuple<int, Segment2D>(i, cornerSegment1));
                            }
                        }
                    }
                }

                // Every free segment on a wall with a door is a secondary candidate, split around
                // that wall's apertures.
                if (properties[i].HasDoor)
                {
                    foreach (Segment2D freeSegment in properties[i].FreeSegments)
                    {
                        foreach (Segment2D s in this.CutApertures(apSegements, properties[i].MainSegment, freeSegment,
                                     maxWidth))
                        {
                            segments2.Add(new Tuple<int, Segment2D>(i, s));
                        }
                    }
                }
                else
                {
                    // Rest candidates are gathered only while nothing better has been found.
                    // Stopping here keeps the scan from continuing once primary candidates exist.
                    if (segments1.Count + segments2.Count > 0)
                    {
                        break;
                    }

                    foreach (Segment2D freeSegment in properties[i].FreeSegments)
                    {
                        foreach (Segment2D s in this.CutApertures(apSegements, properties[i].MainSegment, freeSegment, maxWidth))
                        {
                            restSegments.Add(new Tuple<int, Segment2D>(i, s));
                        }
                    }
                }
            }

            // After the merge, the count test below is true exactly when primary is non-empty, in
            // which case the rest list is discarded.
            segments1.AddRange(segments2);
            if (segments1.Count + segments2.Count > 0)
            {
                restSegments.Clear();
            }
            else if (restSegments.Count > 1)
            {
                restSegments.RemoveRange(1, restSegments.Count - 1);
            }

            return new Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>>(segments1,
                restSegments);
        }

        /// <summary>
        /// Finds furniture candidates around the first wall, in list order, that holds a door, and
        /// returns (segments, rest). The first list covers the door wall and its one or two
        /// neighbours, in a side order set by the door swing. The second list covers free segments
        /// on every other wall that exceed maxWidth + 10.
        /// </summary>
        private Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>> GetSegmentsForFurniture(List<RoomSegmentProperties> properties
        , double maxWidth
        , double walkThickness)
        {
            List<Tuple<int, Segment2D>> restSegments = new List<Tuple<int, Segment2D>>();
            List<int> doorIndices = new List<int>();
            List<Tuple<int, Segment2D>> segments = new List<Tuple<int, Segment2D>>();

            // Определяем рабочую зону в окружении дверей и сегментов

            for (int i = 0; i < properties.Count; i++)
            {
                foreach (Tuple<AperturePosition, Segment2D> aperture in properties[i].Apertures)
                {
                    if (aperture.Item1.OpeningType == OpeningType.Door)
                    {
                        // The door wall is placed at the front of doorIndices and its neighbours
                        // are appended. The list then marks every wall to leave out of the rest
                        // pass below.
                        doorIndices.Insert(0, i);

                        // Neighbour indices are -1 when the link is null or the linked wall is not
                        // in this list.
                        int prevIndex = properties[i].Prev != null ? properties.IndexOf(properties[i].Prev) : -1;
                        int nextIndex = properties[i].Next != null ? properties.IndexOf(properties[i].Next) : -1;

                        int innerIndex = prevIndex;
                        int outerIndex = nextIndex;
                        // && binds tighter than ||, so this means (Right and Inside) or (Left and
                        // Outside). Those two cases swap which neighbour counts as inner and which
                        // as outer.
                        if (aperture.Item1.HingesDirection == HingesDirections.Right &&
                            (aperture.Item1.OpeningDirection == OpeningDirections.Inside) ||
                            aperture.Item1.HingesDirection == HingesDirections.Left &&
                            (aperture.Item1.OpeningDirection == OpeningDirections.Outside))
                        {
                            innerIndex = nextIndex;
                            outerIndex = prevIndex;
                        }

                        if (innerIndex >= 0)
                        {
                            doorIndices.Add(innerIndex);
                        }

                        if (outerIndex >= 0)
                        {
                            doorIndices.Add(outerIndex);
                        }

                        if (innerIndex >= 0)
                        {
                            // When the inner side is the previous wall, the door wall is read from
                            // its start and the previous wall from its end, followed by the next
                            // wall from its start. When the inner side is the next wall, the
                            // directions mirror that.
                            if (innerIndex == prevIndex)
                            {
                                for (int freeIndex = 0;
                                    freeIndex < properties[i].FreeSegments.Count;
                                    freeIndex++)
                                {
                                    Segment2D seg = properties[i].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(i, seg));
                                    }
                                }

                                for (int freeIndex = properties[prevIndex].FreeSegments.Count - 1;
                                    freeIndex >= 0;
                                    freeIndex--)
                                {
                                    Segment2D seg = properties[prevIndex].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(prevIndex, seg));
                                    }
                                }

                                // With no outer neighbour, the break leaves the aperture loop
                                // after only the door wall and its inner neighbour have been
                                // added.
                                if (outerIndex < 0)
                                {
                                    break;
                                }

                                for (int freeIndex = 0; freeIndex < properties[nextIndex].FreeSegments.Count;
                                    freeIndex++)
                                {
                                    Segment2D seg = properties[nextIndex].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(nextIndex, seg));
                                    }
                                }
                            }
                            else
                            {
                                for (int freeIndex = properties[i].FreeSegments.Count - 1;
                                    freeIndex >= 0;
                                    freeIndex--)
                                {
                                    Segment2D seg = properties[i].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(i, seg));
                                    }
                                }

                                for (int freeIndex = 0; freeIndex < properties[nextIndex].FreeSegments.Count;
                                    freeIndex++)
                                {
                                    Segment2D seg = properties[nextIndex].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(nextIndex, seg));
                                    }
                                }

                                if (outerIndex < 0)
                                {
                                    break;
                                }

                                for (int freeIndex = properties[prevIndex].FreeSegments.Count - 1;
                                    freeIndex >= 0;
                                    freeIndex--)
                                {
                                    Segment2D seg = properties[prevIndex].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(prevIndex, seg));
                                    }
                                }
                            }

                            // Only the first door aperture on the wall is handled; every path
                            // through this block leaves the aperture loop.
                            break;
                        }

                        // Reached only when there is no inner neighbour. The door wall is then
                        // collected together with its outer neighbour alone.
                        if (outerIndex >= 0)
                        {
                            if (outerIndex == prevIndex)
                            {
                                for (int freeIndex = 0;
                                    freeIndex < properties[i].FreeSegments.Count;
                                    freeIndex++)
                                {
                                    Segment2D seg = properties[i].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(i, seg));
                                    }
                                }

                                for (int freeIndex = properties[prevIndex].FreeSegments.Count - 1;
                                    freeIndex >= 0;
                                    freeIndex--)
                                {
                                    Segment2D seg = properties[prevIndex].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(prevIndex, seg));
                                    }
                                }
                            }
                            else
                            {
                                for (int freeIndex = properties[i].FreeSegments.Count - 1;
                                    freeIndex >= 0;
                                    freeIndex--)
                                {
                                    Segment2D seg = properties[i].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(i, seg));
                                    }
                                }

                                for (int freeIndex = 0; freeIndex < properties[nextIndex].FreeSegments.Count;
                                    freeIndex++)
                                {
                                    Segment2D seg = properties[nextIndex].FreeSegments[freeIndex];
                                    if (seg.Length >= maxWidth)
                                    {
                                        segments.Add(new Tuple<int, Segment2D>(nextIndex, seg));
                                    }
                                }
                            }

                            break;
                        }

                        // With no neighbours at all, only the door wall's own free segments that
                        // are long enough are used.
                        for (int freeIndex = 0; freeIndex < properties[i].FreeSegments.Count; freeIndex++)
                        {
                            Segment2D seg = properties[i].FreeSegments[freeIndex];
                            if (seg.Length >= maxWidth)
                            {
                                segments.Add(new Tuple<int, Segment2D>(i, seg));
                            }
                        }

                        break;
                    }
                }

                // Stops at the first wall that contains a door, so doors on later walls do not
                // affect the result.
                if (doorIndices.Count > 0)
                {
                    break;
                }
            }

            for (int i = 0; i < properties.Count; i++)
            {
                if (doorIndices.Contains(i))
                {
                    continue;
                }

                for (int freeIndex = 0; freeIndex < properties[i].FreeSegments.Count; freeIndex++)
                {
                    Segment2D seg = properties[i].FreeSegments[freeIndex];
                    // Rest segments must be more than 10 units longer than the minimum width asked
                    // for the door-area candidates.
                    if (seg.Length >= maxWidth + 10)
                    {
                        restSegments.Add(new Tuple<int, Segment2D>(i, seg));
                    }
                }
            }

            return new Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>>(segments, restSegments);
        }

        /// <summary>
        /// Returns the wall's aperture segments ordered by how far their P1 lies from
        /// MainSegment.P1, which gives their order along the wall from its start.
        /// </summary>
        private List<Segment2D> GetApertureSegments(RoomSegmentProperties properties)
        {
            List<Segment2D> apertureSegments = new List<Segment2D>();
            foreach (Tuple<AperturePosition, Segment2D> aperture in properties.Apertures)
            {
                apertureSegments.Add(aperture.Item2);
            }

            apertureSegments.Sort((x, y) =>
            {
                Point2D p1 = properties.MainSegment.P1;
                double distance = p1.Distance(x.P1);
                return distance.CompareTo(properties.MainSegment.P1.Distance(y.P1));
            });
            return apertureSegments;
        }

        /// <summary>
        /// Splits s into pieces longer than maxWidth that avoid the given apertures. It expects
        /// apSegments ordered along mainSegment's direction. For example, with s from 0 to 3000,
        /// one aperture from 1000 to 1800 and maxWidth 600, it returns 0–1000 and 1800–3000.
        /// </summary>
        private List<Segment2D> CutApertures(List<Segment2D> apSegments, Segment2D mainSegment, Segment2D s, double maxWidth)
        {
            List<Segment2D> resultSegments = new List<Segment2D>();
            // A segment exactly maxWidth long passes this test. The pieces cut below, however,
            // must be strictly longer than maxWidth.
            if (s.Length < maxWidth)
            {
                return new List<Segment2D>();
            }

            if (apSegments.Count == 0)
            {
                return new List<Segment2D>() { s };
            }

            // All overlap and order tests project point differences onto the wall's direction, so
            // only positions along the wall matter.
            Vector2D vector = mainSegment.Vector;
            Point2D start = s.P1;
            Point2D end = s.P2;
            foreach (Segment2D apSegment in apSegments)
            {
                // Handles only apertures that overlap s along the wall: the aperture's end must
                // lie after s.P1 and its start before s.P2. Apertures entirely outside s are
                // skipped.
                if (!(new Vector2D(s.P1, apSegment.P2) * vector <= 0.0) &&
                    !(new Vector2D(s.P2, apSegment.P1) * vector >= 0.0))
                {
                    // The piece before the aperture is kept only if the aperture starts after s.P1
                    // and the piece is longer than maxWidth.
                    if (new Vector2D(s.P1, apSegment.P1) * vector > 0.0 &&
                        start.Distance(apSegment.P1) > maxWidth)
                    {
                        resultSegments.Add(new Segment2D(start, apSegment.P1));
                    }

                    // If the aperture ends before s.P2, cutting resumes after it. Otherwise
                    // nothing remains beyond it, so setting end equal to start gives the final
                    // piece zero length.
                    if (new Vector2D(apSegment.P2, s.P2) * vector > 0.0)
                    {
                        start = apSegment.P2;
                    }
                    else
                    {
                        end = start;
                    }
                }
            }

            // Adds the last piece after the final aperture, or all of s when no aperture
            // overlapped it, if it is longer than maxWidth.
            if (start.Distance(end) > maxWidth)
            {
                resultSegments.Add(new Segment2D(start, end));
            }

            return resultSegments;
        }

        /// <summary>
        /// Collects, without duplicates, every wall that GetOppositeSegments finds facing a wall
        /// with a door. Indices appear in door-wall order and, within one door wall, nearest hit
        /// first.
        /// </summary>
        private List<int> GetOppositeDoorIndices(List<RoomSegmentProperties> properties)
        {
            List<int> oppositeDoorIndices = new List<int>();
            for (int i = 0; i < properties.Count; i++)
            {
                if (properties[i].HasDoor)
                {
                    foreach (int oppositeSegment in this.GetOppositeSegments(i, properties))
                    {
                        if (!oppositeDoorIndices.Contains(oppositeSegment))
                        {
                            oppositeDoorIndices.Add(oppositeSegment);
                        }
                    }
                }
            }

            return oppositeDoorIndices;
        }

        /// <summary>
        /// For each door aperture, takes its outer neighbour wall. That is the next wall by default
        /// and the previous wall for (Right, Inside) and (Left, Outside) swings.
        /// </summary>
        private List<int> GetNearDoorIndices(List<RoomSegmentProperties> properties)
        {
            List<int> nearDoorIndices = new List<int>();
            for (int i = 0; i < properties.Count; i++)
            {
                foreach (Tuple<AperturePosition, Segment2D> aperture in properties[i].Apertures)
                {
                    if (aperture.Item1.OpeningType != OpeningType.Door)
                    {
                        continue;
                    }

                    int prevIndex = properties[i].Prev != null ? properties.IndexOf(properties[i].Prev) : -1;
                    int nextIndex = properties[i].Next != null ? properties.IndexOf(properties[i].Next) : -1;

                    int innerIndex = prevIndex;
                    int outerIndex = nextIndex;
                    if (aperture.Item1.HingesDirection == HingesDirections.Right &&
                        (aperture.Item1.OpeningDirection == OpeningDirections.Inside))
                    {
                        outerIndex = innerIndex;
                    }

                    if (aperture.Item1.HingesDirection == HingesDirections.Left &&
                        (aperture.Item1.OpeningDirection == OpeningDirections.Outside))
                    {
                        outerIndex = innerIndex;
                    }

                    // The neighbour is kept only if its wall is longer than 2000 units and is not
                    // already in the list. An 1800-unit wall next to a door is skipped.
                    if (outerIndex < 0 || !(properties[outerIndex].MainSegment.Length > 2000.0) ||
                        nearDoorIndices.Contains(outerIndex))
                    {
                        continue;
                    }

                    nearDoorIndices.Add(outerIndex);
                }
            }

            return nearDoorIndices;
        }

        /// <summary>
        /// Finds walls facing the wall at index by casting three rays of length 10000 along the
        /// negative normal. The rays start at the points a quarter, a half and three quarters along
        /// the wall. The result is ordered by the nearest hit distance and holds no duplicates. An
        /// out-of-range index gives an empty list.
        /// </summary>
        private List<int> GetOppositeSegments(int index, List<RoomSegmentProperties> properties)
        {
            if (index < 0 || index >= properties.Count)
            {
                return new List<int>();
            }

            List<Tuple<int, double>> distances = new List<Tuple<int, double>>();
            RoomSegmentProperties sourceProperties = properties[index];
            // For a wall from (0,0) to (4000,0), the ray origins are (1000,0), (2000,0) and
            // (3000,0).
            Point2D middlePoint = Point2D.GetMiddlePoint(sourceProperties.MainSegment.P1, sourceProperties.MainSegment.P2);
            Point2D point1 = Point2D.GetMiddlePoint(sourceProperties.MainSegment.P1, middlePoint);
            Point2D point2 = Point2D.GetMiddlePoint(middlePoint, sourceProperties.MainSegment.P2);
            Vector2D sourceVector = sourceProperties.MainSegment.Vector;
            Vector2D rayVector = -sourceVector.Normal() * 10000.0;
            List<Segment2D> rays = new List<Segment2D>();
            rays.Add(new Segment2D(middlePoint, rayVector));
            rays.Add(new Segment2D(point1, rayVector));
            rays.Add(new Segment2D(point2, rayVector));
            for (int otherIndex = 0; otherIndex < properties.Count; otherIndex++)
            {
                if (otherIndex != index)
                {
                    RoomSegmentProperties otherProperties = properties[otherIndex];
                    // Only walls whose direction has a negative dot product with the source
                    // direction are tested. Parallel, perpendicular and same-direction walls are
                    // never counted as opposite.
                    if (!(sourceVector * otherProperties.MainSegment.Vector >= 0.0))
                    {
                        Point2D result;
                        foreach (Segment2D ray in rays)
                        {
                            // A wall hit by several rays gets one distance entry per ray. Sorting
                            // and then deduplicating keeps its closest hit as its position.
                            if (ray.CrossedWith(otherProperties.MainSegment, out result, false))
                            {
                                distances.Add(new Tuple<int, double>(otherIndex,
                                    result.Distance(ray.P1)));
                            }
                        }
                    }
                }
            }

            distances.Sort((x, y) => x.Item2.CompareTo(y.Item2));
            List<int> oppositeSegments = new List<int>();
            foreach (Tuple<int, double> tuple in distances)
            {
                if (!oppositeSegments.Contains(tuple.Item1))
                {
                    oppositeSegments.Add(tuple.Item1);
                }
            }

            return oppositeSegments;
        }

        /// <summary>
        /// Rotates FloorWorkSegments so that the first segment within 10 units of point (squared
        /// distance under 100) moves to the front. The cyclic order of the others is kept. For
        /// example, a match at position 2 of five turns 0,1,2,3,4 into 2,3,4,0,1. Returns false and
        /// leaves the list untouched if no segment is that close.
        /// </summary>
        private bool SetSegmentsForPrefferedPoint(Point2D point)
        {
            int i;
            bool sorted = false;
            for (i = 0; i < this.FloorWorkSegments.Count; i++)
            {
                Line2D line2D = new Line2D(this.FloorWorkSegments[i].P1, this.FloorWorkSegments[i].P2);
                if (line2D.PtSegDistSq(point) < 100.0)
                {
                    sorted = true;
                    break;
                }
            }

            if (!sorted)
            {
                return false;
            }

            for (int count = 0; count < i; count++)
            {
                Segment2D seg = this.FloorWorkSegments[0];
                this.FloorWorkSegments.RemoveAt(0);
                this.FloorWorkSegments.Add(seg);
            }

            return true;
        }

        /// <summary>
        /// Accepts a placement only if the object stays in FloorCheckArea, the walking area fits,
        /// no aperture is hit and the roof slope allows it. Only after all of these pass is
        /// walkArea appended to ObjectsWalkingArea, so a rejected placement leaves that collection
        /// unchanged.
        /// </summary>
        private bool CheckCombination(
            ObjectCombination combination,
            Area objectArea,
            Area walkArea,
            double objectHeight,
            double objectMountingHeight)
        {
            // Less than 10 square units of the object may lie outside FloorCheckArea.
            if (!this.CheckFloorArea(objectArea))
            {
                return false;
            }

            if (!this.CheckWalkingAreas(combination, walkArea))
            {
                return false;
            }

            if (!this.CheckAperturesIntersecting(combination, objectArea, objectHeight, objectMountingHeight))
            {
                return false;
            }

            if (!this.CheckRoofBevelsIntersecting(combination))
            {
                return false;
            }

            this.ObjectsWalkingArea.Add(walkArea);
            return true;
        }

        /// <summary>
        /// Same sequence as the shorter overload, but measured against a caller-supplied floorArea.
        /// The accepted walk area is added to the caller's walkingArea. Radiators are checked only
        /// against the roof slope and add no walk area.
        /// </summary>
        private bool CheckCombination(
            ObjectCombination combination,
            Area objectArea,
            Area walkArea,
            double objectHeight,
            double objectMountingHeight,
            Area floorArea,
            Area walkingArea,
            bool checkAperturesIntersecting = true)
        {
            if (combination.SaniType == SaniObjectType.Radiator)
            {
                return this.CheckRoofBevelsIntersecting(combination);
            }

            Area outsideArea = objectArea.Clone();

            // For a base group with a connector and a negative DistanceY, the part of the object
            // lying outside FloorCheckArea is removed first. That part is therefore not counted
            // against floorArea.
            if (combination.BaseGroup?.Connector != null && combination.BaseGroup.DistanceY < 0d)
            {
                Area outsideCheckArea = objectArea.Clone();
                outsideCheckArea.Subtract(this.FloorCheckArea);
                outsideArea.Subtract(outsideCheckArea);
            }

            outsideArea.Subtract(floorArea);
            outsideArea.CalculateArea();

            // More than 10 square units of the object outside floorArea rejects the placement.
            if (outsideArea.CalculateArea() > 10.0)
            {
                return false;
            }

            if (!this.CheckWalkingAreas(combination, walkArea, floorArea))
            {
                return false;
            }

            // Callers can turn off the aperture test; the walking-area and roof tests always run.
            if (checkAperturesIntersecting &&
                !this.CheckAperturesIntersecting(combination, objectArea, objectHeight, objectMountingHeight))
            {
                return false;
            }

            if (!this.CheckRoofBevelsIntersecting(combination))
            {
                return false;
            }

            walkingArea.Add(walkArea);
            return true;
        }

        /// <summary>
        /// Checks a bare pair of areas with no object combination. The object must stay within
        /// floorArea (under 10 square units outside), the walking area must fit, and no aperture
        /// whose floor footprint touches the object may overlap its height range.
        /// </summary>
        private bool CheckAreas(
            Area objectArea,
            Area walkArea,
            double objectHeight,
            double objectMountingHeight,
            Area floorArea,
            Area walkingArea)
        {
            Area outsideArea = objectArea.Clone();
            outsideArea.Subtract(floorArea);
            outsideArea.CalculateArea();

            if (outsideArea.CalculateArea() > 10.0)
            {
                return false;
            }

            if (!this.CheckWalkingAreas(walkArea, floorArea))
            {
                return false;
            }

            foreach (AperturePosition aperturePosition in this.AperturePositions)
            {
                Area intersection = objectArea.Clone();
                intersection.Intersect(aperturePosition.AreaOnFloor);

                // The vertical test is a strict overlap of [aperture mounting, aperture top] with
                // [object mounting, object top]. A window at 900 with height 1200 (900–2100) does
                // not block an object spanning 0–850, because 900 < 850 is false.
                if (System.Math.Abs(intersection.CalculateArea()) >= 1E-05 &&
                    aperturePosition.MountingHeight + aperturePosition.Height > objectMountingHeight &&
                    aperturePosition.MountingHeight < objectMountingHeight + objectHeight)
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckFloorArea(Area objectArea)
        {
            Area area = objectArea.Clone();
            area.Subtract(this.FloorCheckArea);
            return area.CalculateArea() < 10.0;
        }

        /// <summary>
        /// A bidet with MuralType No passes without any walking-area test; &amp;&amp; binds tighter
        /// than ||, so only that exact pair skips it.
        /// </summary>
        private bool CheckWalkingAreas(ObjectCombination combination, Area walkArea, Area floorArea = null)
        {
            return combination.SaniType == SaniObjectType.Bidet &&
                   combination.MuralType == SaniMuralTypes.No ||
                   this.CheckWalkingAreas(walkArea, floorArea);
        }

        /// <summary>
        /// Measures how much of the walking area lies inside FloorCheckArea but outside floorArea,
        /// as a percentage of the whole walking area. Under 10% passes. For a 600000 walking area,
        /// 50000 outside (8.3%) passes and 70000 (11.7%) fails.
        /// </summary>
        private bool CheckWalkingAreas(Area walkArea, Area floorArea = null)
        {
            Area outsideArea = walkArea.Clone();
            if (floorArea == null)
            {
                floorArea = this.FloorArea;
            }

            // Subtracting the part of walkArea outside FloorCheckArea leaves only the part inside
            // it. Walking space beyond FloorCheckArea is therefore never counted against the
            // floor.
            Area outsideCheckArea = outsideArea.Clone();
            outsideCheckArea.Subtract(this.FloorCheckArea);
            outsideArea.Subtract(outsideCheckArea);
            outsideArea.Subtract(floorArea);
            double walkAreaSize = walkArea.CalculateArea();
            // A zero-sized walking area makes this ratio NaN or infinite, and the comparison then
            // fails.
            return outsideArea.CalculateArea() * 100.0 / walkAreaSize < 10.0;
        }

        /// <summary>
        /// Works out the object's vertical extent and asks IsIntersectAperture whether it hits an
        /// aperture. The caller's height and mounting height are used as given for bidets and for
        /// the default type. Otherwise they come from SizeData when there is no base group, or from
        /// the span of the base group's room objects.
        /// </summary>
        private bool CheckAperturesIntersecting(
            ObjectCombination combination,
            Area objectArea,
            double objectHeight,
            double objectMountingHeight)
        {
            double height = objectHeight;
            double mountingHeight = objectMountingHeight;
            SaniObjectType saniType = combination.SaniType;
            if (saniType != default(SaniObjectType))
            {
                if (saniType != SaniObjectType.Bidet)
                {
                    if (combination.BaseGroup == null)
                    {
                        height = combination.SizeData.Height;
                        mountingHeight = combination.SizeData.ObjectsMinZ;
                    }
                    else
                    {
                        // The span covers the lowest default mounting height up to the highest
                        // top. Objects at 0 with height 800 and at 1000 with height 500 give
                        // mounting 0 and height 1500.
                        double minZ = double.MaxValue;
                        double maxZ = double.MinValue;
                        foreach (RoomObject roomObject in combination.BaseGroup == null
                                     ? combination.MainObjects
                                     : combination.BaseGroup.RoomObjects)
                        {
                            double defaultMountingHeight = roomObject.GetDefaultMountingHeight();
                            double top = defaultMountingHeight + roomObject.Height;
                            if (defaultMountingHeight < minZ)
                            {
                                minZ = defaultMountingHeight;
                            }

                            if (top > maxZ)
                            {
                                maxZ = top;
                            }
                        }

                        height = maxZ - minZ;
                        mountingHeight = minZ;
                    }
                }
            }

            return !this.IsIntersectAperture(objectArea, mountingHeight, height, combination.SaniType);
        }
        
        /// <summary>
        /// Passes when the object's outline on its wall, other than any part below y = 0, stays
        /// inside the wall surface outline. It also passes for corner mural types, when there is no
        /// room and when no wall face lies within 10 units of the search point. It fails when no
        /// on-wall area can be built.
        /// </summary>
        private bool CheckRoofBevelsIntersecting(ObjectCombination combination)
        {
            if (combination.MuralType == SaniMuralTypes.Corner)
            {
                return true;
            }
            
            Point2D searchPoint = combination.SearchPoint;

            WallFace wallFace = null;

            if (this.Room == null)
            {
                return true;
            }

            foreach (WallFace face in this.Room.WallFaces)
            {
                Line2D l = new Line2D(face.StartPoint, face.EndPoint);
                if (l.IsPointBelongToLine(searchPoint, 10.0))
                {
                    wallFace = face;
                    break;
                }
            }

            if (wallFace == null)
            {
                return true;
            }

            var wallHeight = wallFace.Wall.Height;
            // The object's on-wall size depends on the wall height and on whether the wall has a
            // roof bevel.
            var size = this.CalculateObjectSize(combination, wallHeight, wallFace.Wall.RoofBevel.IsAvailable);
            var objectOnWallArea = Util.GetObjectAreaOnWall(combination, wallFace, size.Width, size.Height);

            if (objectOnWallArea == null)
            {
                return false;
            }

            // The wall surface outline is mirrored in Y and then shifted so its bounding box
            // starts at the origin, putting it in the same frame that this check uses for the
            // object's on-wall area.
            var wallArea = wallFace.Surface.MainRegion.Area.CreateTransformedArea(AffineTransform.GetScaleInstance(1, -1));
            var wallBounds = wallArea.GetBounds();
            wallArea.Transform(AffineTransform.GetTranslateInstance(-wallBounds.MinX, -wallBounds.MinY));

            // What remains after subtraction is the part of the object outside the wall outline.
            // Any of it below y = 0 is then removed, so only overhang at the sides or top can fail
            // the check.
            objectOnWallArea.Subtract(wallArea);
            var objectBounds = objectOnWallArea.GetBounds();
            if (objectBounds.MinY < 0)
            {
                objectOnWallArea.Subtract(new Area(new Rectangle2D(objectBounds.MinX, objectBounds.MinY, objectBounds.Width, -objectBounds.MinY)));
            }

            return objectOnWallArea.CalculateArea() < 1E-05;
        }
    }
}
