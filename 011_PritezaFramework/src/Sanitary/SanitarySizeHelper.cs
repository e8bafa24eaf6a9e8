/*
 * Turns the width, thickness or height of a set of sanitary objects into a sorted list of size
 * ranges and single values, and builds a rectangular wheelchair access area for a room object.
 * GetSizeRanges collects distinct size values and then takes one of two paths. Objects with IDM
 * profile data keep their given ranges plus single values. Other objects are grouped by
 * BuildRanges, BuildSingleValues and BuildOwnRange. Those helpers all read and extend the
 * sizeRangeList field, which GetSizeRanges resets at the start of each call, so they only give
 * meaningful results inside that call; the static access area code does not touch that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.drametro;
using Priteza.Framework.Settings;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Sanitary
{
    /// <summary>
    /// One shared instance is reached through Instance, so every caller shares the working state
    /// kept in sizeRangeList.
    /// </summary>
    public class SanitarySizeHelper
    {
        /// <summary>
        /// Non-IDM dimensions are divided by this before rounding, so sizes are grouped in steps of
        /// ten units; for example, a width of 843 becomes 84. BuildOwnRange also uses it, in these
        /// divided units, as the largest gap at which neighbouring entries get merged.
        /// </summary>
        const int ROUNDMUCH = 10;

        private static SanitarySizeHelper instance;

        /// <summary>
        /// Working result list. Each GetSizeRanges call replaces it with a new list, and
        /// BuildRanges and BuildSingleValues fill it; OneValueExist and NoRangeBetween test values
        /// against whatever it holds at that moment.
        /// </summary>
        private List<SanitaryObjectSizeRange> sizeRangeList;

        private SanitarySizeHelper()
        {

        }

        public static SanitarySizeHelper Instance
        {
            get
            {
                // Created on first access; later accesses return the same object.
                if (instance == null)
                {
                    instance = new SanitarySizeHelper();
                }
                return instance;
            }
        }

        /// <summary>
        /// selectedRange is only used for objects without IDM data, where it is put first and kept
        /// out of merging in BuildOwnRange. The returned list is the sizeRangeList object of this
        /// call, and the next call assigns a new one.
        /// </summary>
        public List<SanitaryObjectSizeRange> GetSizeRanges(List<ISanitary> objects, SanitarySizeTypes sizeType, SanitaryObjectSizeRange selectedRange)
        {
            sizeRangeList = new List<SanitaryObjectSizeRange>();

            // Set as soon as one object carries IDM data; the whole result is then built by the
            // IDM path, even if other objects have none.
            bool idmProfileExist = false;
            List<uint> valueList = new List<uint>();

            foreach (ISanitary sanitary in objects)
            {
                uint element = 0;
                if (sanitary is IDMObjectData idmObject)
                {
                    idmProfileExist = true;
                    // Objects whose parameter has no data for this size type are skipped entirely.
                    IDMProfileShapeParameter parameter = IDMSizeHelper.GetIDMShapeParameter(idmObject, sizeType);

                    if (parameter == null)
                    {
                        continue;
                    }

                    // A parameter with both bounds becomes a ready range, and a duplicate with the
                    // same Min and Max is added only once. IDM values are taken as they are and
                    // are not divided by ROUNDMUCH.
                    if (parameter.From != null && parameter.To != null)
                    {
                        uint minValue = (uint)parameter.From.Value;
                        uint maxValue = (uint)parameter.To.Value;
                        SanitaryObjectSizeRange range = new SanitaryObjectSizeRange(minValue, maxValue, sizeType, false);
                        if (!SizeRangeExist(sizeRangeList, range))
                        {
                            sizeRangeList.Add(range);
                        }
                    }
                    else
                    {
                        element = (uint)parameter.Value;
                    }
                }
                else
                {
                    if (sizeType == SanitarySizeTypes.Width)
                    {
                        // Rounded to whole steps of ROUNDMUCH; a size that rounds to zero is
                        // dropped below.
                        element = (uint)Math.Round(sanitary.Width / ROUNDMUCH, 0);
                    }
                    else if (sizeType == SanitarySizeTypes.Thickness)
                    {
                        element = (uint)Math.Round(sanitary.Thickness / ROUNDMUCH, 0);
                    }
                    else if (sizeType == SanitarySizeTypes.Height)
                    {
                        element = (uint)Math.Round(sanitary.Height / ROUNDMUCH, 0);
                    }
                }


                // Zero means no usable value, either because the size type matched no branch or
                // because it rounded to zero; a repeated value is kept once.
                if (element != 0 && !valueList.Contains(element))
                {
                    valueList.Add(element);
                    
                }
            }

            // Ascending order is required by RestValues and BuildRanges, whose uint differences
            // assume the later value is larger.
            valueList = valueList.OrderBy(a => a).ToList();

            if (idmProfileExist)
            {
                // Each distinct single IDM value becomes its own entry, next to the ranges from
                // From/To.
                foreach (uint value in valueList)
                {
                    SanitaryObjectSizeRange range = new SanitaryObjectSizeRange(value, false);
                    sizeRangeList.Add(range);
                }
                // For equal MinValue where only one entry is a single value,
                // b.OneValue.CompareTo(a.OneValue) puts the single value first, because false
                // sorts before true. Otherwise a single value is ordered by MinValue alone, and
                // two ranges by MinValue and then MaxValue. Example: [10], [10-20], [5-8] sort to
                // [5-8], [10], [10-20].
                sizeRangeList.Sort((a, b) =>
                {
                    if ((a.OneValue != b.OneValue) && a.MinValue == b.MinValue)
                    {
                        //bei gleichem Wert eher ein Wertebereich
                        return b.OneValue.CompareTo(a.OneValue);
                    }
                    if (a.OneValue || b.OneValue)
                    {
                        return a.MinValue.CompareTo(b.MinValue);

                    }

                    if (a.MinValue == b.MinValue)
                    {
                        return a.MaxValue.CompareTo(b.MaxValue);
                    }
                    return a.MinValue.CompareTo(b.MinValue);
                });

                // Removes ranges that share their start with the range kept just before them.
                sizeRangeList = CullDoubles(sizeRangeList);
                return sizeRangeList;

            }
            else
            {
                if (selectedRange != null)
                {
                    // The selected range goes in first, so OneValueExist keeps values it already
                    // covers from being added again.
                    sizeRangeList.Add(selectedRange);
                }

                // With fewer than ten distinct values no grouping is done, and each value not
                // already covered becomes a single entry.
                if (valueList.Count < 10)
                {
                    foreach (uint value in valueList)
                    {
                        if (OneValueExist(value))
                        {
                            continue;
                        }

                        SanitaryObjectSizeRange range = new SanitaryObjectSizeRange(value,true);
                        sizeRangeList.Add(range);
                    }
                    return sizeRangeList;
                }

                // First pairs values at the smallest gap into ranges. The values left over are
                // then joined within their average gap, computed without the largest gap, or kept
                // as singles.
                List<uint> restValues = BuildRanges(valueList, sizeType);
                BuildSingleValues(restValues, sizeType, (uint)AverageDistance(restValues));

                // BuildOwnRange walks neighbours in order, so the list must be sorted by MinValue
                // first.
                sizeRangeList = sizeRangeList.OrderBy(a => a.MinValue).ToList();
                sizeRangeList = BuildOwnRange(sizeRangeList, selectedRange);
                return sizeRangeList;
            }

        }

        /// <summary>
        /// Expects the sorted list from GetSizeRanges. When the last kept entry is a range and the
        /// next entry starts at the same MinValue, only the one with the larger MaxValue survives,
        /// and on equal MaxValue the earlier one stays. Example: [10-20], [10-30], [40] gives
        /// [10-30], [40]. An entry that follows a kept single value is always added.
        /// </summary>
        private List<SanitaryObjectSizeRange> CullDoubles(List<SanitaryObjectSizeRange> sizeRanges)
        {
        
            List<SanitaryObjectSizeRange> result = new List<SanitaryObjectSizeRange>();

            foreach (SanitaryObjectSizeRange range in sizeRanges)
            {
                if (result.Count == 0)
                {
                    //Erste box
                    result.Add(range);
                    continue;
                }

                SanitaryObjectSizeRange last = result[result.Count - 1];
                if (!last.OneValue && last.MinValue == range.MinValue)
                {
                    //nur wenn ein Wert ist schlecht
                    if (last.MaxValue < range.MaxValue)
                    {
                        //nur wenn bisheriger Max Wert kleiner ist, neue dann aussortieren lassen
                        //niedriger Wert ist gleich, letzte löschen und neuen adden
                        result.RemoveAt(result.Count - 1);
                        result.Add(range);
                    }
                }
                else
                {
                    result.Add(range);
                }
            }

            return result;
        }

        /// <summary>
        /// Two ranges count as the same when MinValue and MaxValue both match; the flag and size
        /// type are not compared.
        /// </summary>
        private bool SizeRangeExist(List<SanitaryObjectSizeRange> sizeRangeList, SanitaryObjectSizeRange range)
        {
            foreach (SanitaryObjectSizeRange sizeRange in sizeRangeList)
            {
                if (sizeRange.MinValue == range.MinValue && sizeRange.MaxValue == range.MaxValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// distance is the smallest gap between neighbouring sorted values. The caller only gets
        /// here with ten or more values, so the gap list is not empty for Min. Because values are
        /// distinct, only a direct neighbour can be that close.
        /// </summary>
        private List<uint> BuildRanges(List<uint> valueList, SanitarySizeTypes sizeType)
        {
            uint distance = RestValues(valueList).Min();

            foreach (uint firstItem in valueList)
            {
                if (OneValueExist(firstItem))
                {
                    //Sonderwert ist bereits gesetzt, brauch es nicht.
                    continue;
                }

                uint minValue = firstItem;

                foreach (uint secondItem in valueList)
                {
                    if (OneValueExist(secondItem))
                    {
                        continue;
                    }

                    if (firstItem != secondItem)
                    {
                        // The values are uint, so for a secondItem below firstItem the difference
                        // wraps to a large number in an unchecked context and fails this test.
                        // Only larger values within distance are taken, and the last one in sorted
                        // order wins.
                        if (secondItem - firstItem <= distance)
                        {
                            minValue = secondItem;
                        }
                    }
                }

                // Example: values 40, 45, 50, 60 have a smallest gap of 5, so 40 joins with 45
                // into the range 40-45. A value with no neighbour at that gap adds nothing here.
                if (minValue > firstItem)
                {
                    SanitaryObjectSizeRange range = new SanitaryObjectSizeRange(firstItem, minValue, sizeType, true);
                    sizeRangeList.Add(range);
                }
            }

            // Whatever no entry in sizeRangeList contains, including the selected range, is handed
            // on to BuildSingleValues.
            List<uint> restValues = new List<uint>(valueList);

            foreach (uint item in valueList)
            {
                foreach (SanitaryObjectSizeRange range in sizeRangeList)
                {
                    if (range.Contains(item))
                    {
                        restValues.Remove(item);
                    }
                }
            }

            return restValues;
        }

        /// <summary>
        /// Works like BuildRanges, but uses the given distance and joins two values only when no
        /// entry of sizeRangeList lies wholly between them. A value with no partner becomes a
        /// single entry. A distance of zero makes every value single, since the values are
        /// distinct.
        /// </summary>
        private void BuildSingleValues(List<uint> valueList, SanitarySizeTypes sizeType, uint distance)
        {
            foreach (uint firstItem in valueList)
            {
                if (OneValueExist(firstItem))
                {
                    continue;
                }

                uint minValue = firstItem;

                foreach (uint secondItem in valueList)
                {
                    if (OneValueExist(secondItem))
                    {
                        continue;
                    }

                    if (firstItem != secondItem)
                    {
                        if (secondItem - firstItem <= distance && NoRangeBetween(firstItem, secondItem))
                        {
                            minValue = secondItem;
                        }
                    }
                }

                SanitaryObjectSizeRange range =
                    minValue == firstItem ?
                        //Werte zusammenfügen k&#246;nnen nicht mit anderem Wert zusammengef&#252;gt werden
                        //bzw. der n&#228;chste Wert ist zu weit weg

                        //Einzelwert
                        new SanitaryObjectSizeRange(firstItem, true)
                        : new SanitaryObjectSizeRange(firstItem, minValue, sizeType, true);

                sizeRangeList.Add(range);

            }
        }

        /// <summary>
        /// Merges neighbours whose gap equals the smallest gap in the list, but only when that
        /// smallest gap is at most ROUNDMUCH. A merged pair takes the first entry's MinValue and
        /// the second entry's MaxValue, or its MinValue when the second is a single value. The
        /// second entry is then skipped so it is not paired again. Entries whose MinValue or
        /// MaxValue lies in the selected range are left out, since selected itself is put into the
        /// result.
        /// </summary>
        private List<SanitaryObjectSizeRange> BuildOwnRange(List<SanitaryObjectSizeRange> sizeRangeList, SanitaryObjectSizeRange selected)
        {
            List<uint> intervals = GetIntervals(sizeRangeList);

            // An empty interval list happens when there is only one entry. In that case, or if
            // every gap is larger than ROUNDMUCH, the list is returned unchanged.
            if (intervals.Count == 0 || intervals.Min() > ROUNDMUCH)
            {
                return new List<SanitaryObjectSizeRange>(sizeRangeList);
            }

            List<SanitaryObjectSizeRange> newList = new List<SanitaryObjectSizeRange>();
            if(selected != null)
            {
                newList.Add(selected);
            }

            for (int i = 0; i < sizeRangeList.Count; i++)
            {
                if (selected == null || !selected.Contains(sizeRangeList[i].MinValue) && !selected.Contains(sizeRangeList[i].MaxValue))
                {
                    if (i == sizeRangeList.Count - 1)
                    {
                        //letzter Eintrag &#252;bernehmen
                        newList.Add(sizeRangeList[i]);
                        break;
                    }
                    // Example: [20-25], [27-30], [45-50] have gaps 2 and 15. The smallest is 2, so
                    // the first two entries become 20-30, and 45-50 is kept as the last entry.
                    if (sizeRangeList[i + 1].MinValue - sizeRangeList[i].MaxValue <= intervals.Min())
                    {
                        SanitaryObjectSizeRange range = new SanitaryObjectSizeRange(sizeRangeList[i].MinValue, sizeRangeList[i + 1].OneValue ? sizeRangeList[i + 1].MinValue : sizeRangeList[i + 1].MaxValue, sizeRangeList[i].SanitarySize, true);
                        newList.Add(range);
                        i++;
                        continue;
                    }
                    else
                    {
                        newList.Add(sizeRangeList[i]);
                    }
                }
            }

            // Sorting puts selected back into MinValue order with the other entries.
            return newList.OrderBy(a => a.MinValue).ToList();
        }

        /// <summary>
        /// Averages the neighbour gaps while leaving out every gap equal to the largest one, but
        /// still divides by the full number of gaps. Example: gaps 5, 5 and 20 give 10 / 3, which
        /// rounds to 3. With one gap or none the result is 0.
        /// </summary>
        private double AverageDistance(List<uint> restValues)
        {
            List<uint> distances = RestValues(restValues);

            if (distances.Count <= 1)
            {
                return 0;
            }

            double sum = 0;

            uint maxDist = distances.Max();

            foreach (uint distance in distances)
            {
                if (distance != maxDist)
                {
                    sum += distance;
                }
            }

            return Math.Round(sum / (distances.Count));
        }

        /// <summary>
        /// Returns the differences between neighbours, one fewer than the number of values. The
        /// input must be sorted ascending for the uint differences to be meaningful.
        /// </summary>
        private List<uint> RestValues(List<uint> restValues)
        {
            List<uint> distances = new List<uint>();
            for (int i = 0; i < restValues.Count; i++)
            {
                if (i == restValues.Count - 1)
                {
                    break;
                }
                distances.Add(restValues[i + 1] - restValues[i]);
            }
            return distances;
        }

        /// <summary>
        /// Gaps from each entry's MaxValue to the next entry's MinValue, with a repeated gap kept
        /// once. The input must be sorted by MinValue.
        /// </summary>
        private List<uint> GetIntervals(List<SanitaryObjectSizeRange> sizeRangeLists)
        {
            List<uint> distances = new List<uint>();
            for (int i = 0; i < sizeRangeLists.Count; i++)
            {
                if (i == sizeRangeLists.Count - 1)
                {
                    break;
                }

                //nur abstand zwischen ranges, bei einzelwert gleiches Element

                distances.Add(sizeRangeLists[i + 1].MinValue - sizeRangeLists[i].MaxValue);
            }
            return distances.Distinct().ToList(); ;
        }

        /// <summary>
        /// Returns false when some entry of sizeRangeList lies wholly inside firstItem..secondItem,
        /// including one that starts or ends exactly at those values.
        /// </summary>
        private bool NoRangeBetween(uint firstItem, uint secondItem)
        {
           foreach (SanitaryObjectSizeRange range in sizeRangeList)
            {
                if (range.MinValue >= firstItem && range.MaxValue <= secondItem)
                {
                    //ein Wert aus dem Intervall ist in einem Wertebereich
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when any current entry of sizeRangeList contains the value, whether that entry is a
        /// range or a single value.
        /// </summary>
        private bool OneValueExist(uint element)
        {
            return sizeRangeList.Any(a => a.Contains(element));
        }

        /// <summary>
        /// Builds a rectangle whose depth is set by SanitaryAccessibilityAreaSize, running along
        /// the object's local X axis and at least as wide as the object. When the setting is wider
        /// than the object, the extra width is split evenly between both sides and then shifted
        /// away from a wall that is closer than that half. Radiators get an empty area.
        /// </summary>
        public static Area GetWheelchairAccessArea(RoomObject obj)
        {
            SaniObjectType type = DrametroManager.GetSaniObjectType(obj);

            if (type == SaniObjectType.Radiator)
            {
                return Area.Empty;
            }

            //Segmente welche die Objektseiten reprasentieren
            List<Segment2D> lines = new List<Segment2D>();

            // The two test segments start at the object's corners at local y = Thickness and reach
            // 1000 units outward along the object's X axis, one to the left and one to the right.
            AffineTransform tf = obj.GetMatrix2D();
            Vector2D dir = tf.Transform(Vector2D.OrtX);
            Point2D corner = tf.Transform(new Point2D(0, obj.Thickness));
            Point2D corner2 = tf.Transform(new Point2D(obj.Width, obj.Thickness));
            Segment2D line = new Segment2D(corner, -1000 * dir);
            Segment2D line2 = new Segment2D(corner2, 1000 * dir);

            //Die Linien der WandFaces sind die Vorgegebenen Segmente
            //Ermittle jeweils gegenüberliegende Wand in welche Objektlinie reinprojizieren kann
            if (obj.Room != null)
            {
                // Without a room there are no walls, so both margins stay at double.MaxValue and
                // the area is centred.
                foreach (ConstructionFace face in obj.Room.WallFaces)
                {
                    lines.Add(new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint));
                }
            }

            // Nearest wall distance on each side, measured from the object's corner; only walls
            // within the 1000-unit test segments can lower these values.
            double leftMargin = double.MaxValue;
            double rightMargin = double.MaxValue;
            foreach (Segment2D wall in lines)
            {
                CalculateWallConnection(wall, line, dir, ref leftMargin, ref rightMargin);
                CalculateWallConnection(wall, line2, dir, ref leftMargin, ref rightMargin);
            }

            double desired = CommonProperties.Instance.SanitaryAccessibilityAreaSize;

            Point2D point = tf.Transform(Point2D.Zero);

            GeneralPath path = new GeneralPath();
            Vector2D reverseNormal = -dir.Normal();
            // Half of the width still missing on each side. Zero or less means the object alone is
            // at least as wide as the setting, and the area then takes just the object's width.
            double remainingDesired = (desired - obj.Width) / 2;

            double left = Math.Max(remainingDesired, 0);
            double right = Math.Max(remainingDesired, 0);


            // WC ohne Versatz um Thickness
            double yOffset = type == SaniObjectType.WC ? 0 : obj.Thickness;


            // Example: a setting of 150 and a width of 40 give 55 per side. A wall 20 from the
            // left corner makes left 20 and right 90, so the total stays 20 + 40 + 90 = 150. The
            // right margin is only checked when the left one does not limit the area.
            if (remainingDesired > 0)
            {
                //Begrenzt durch Wand
                if (leftMargin < remainingDesired)
                {
                    left = leftMargin;
                    right = 2 * remainingDesired - leftMargin;
                    //Versetzten mit anderen Bereich
                }
                else if (rightMargin < remainingDesired)
                {
                    right = rightMargin;
                    left = 2 * remainingDesired - rightMargin;
                }
            }

            // Starts left of the object origin, shifted by yOffset along reverseNormal. For WCs
            // the area therefore begins at the object's base line, and for other types at its
            // thickness; the four points then form the rectangle.
            Point2D start = point - left * dir + yOffset * reverseNormal;
            path.MoveTo(start);
            Point2D end = start + (left + obj.Width + right) * dir;
            path.LineTo(end);
            path.LineTo(end + desired * reverseNormal);
            path.LineTo(start + desired * reverseNormal);
            path.ClosePath();

            return new Area(path);

        }

        /// <summary>
        /// Where the test segment crosses a wall, the distance from the segment's start corner to
        /// the crossing is measured. It lowers leftMargin when the segment's direction has a
        /// negative product with the object direction and rightMargin otherwise, so only the
        /// nearest wall on each side is kept.
        /// </summary>
        private static void CalculateWallConnection(Segment2D wallSegment, Segment2D compareSegment, Vector2D obDir, ref double leftMargin, ref double rightMargin)
        {
            Point2D intersection;
            if (compareSegment.CrossedWith(wallSegment, out intersection))
            {
                double dist = compareSegment.P1.Distance(intersection);
                Vector2D axisDir = new Vector2D(compareSegment.P1, compareSegment.P2);
                if ((obDir * axisDir) < 0)
                {
                    if (leftMargin > dist)
                    {
                        leftMargin = dist;
                    }
                }
                else
                {
                    if (rightMargin > dist)
                    {
                        rightMargin = dist;
                    }
                }
            }
        }
    }
}
