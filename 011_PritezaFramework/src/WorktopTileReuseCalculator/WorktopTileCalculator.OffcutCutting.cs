/*
 * Recomputes the free pieces left on a tile after a region of it has been used, and finds stored
 * reuse entries that fit a given rectangle. CutUsedOffcut rebuilds mainData's candidate list in
 * three passes. Each old candidate is kept, split into strips around the used region, or dropped;
 * strips on the same row with equal height that touch across no more than the cut margin are then
 * merged; and the list is sorted with TileOffcutFreeLocationComparer both before and after
 * merging. AddOffcut and AddOffcutVertical test one-axis fit with a 0.1 tolerance, and
 * CheckPossibilityOffcut searches a sorted copy of a list for an entry that fits inside a key
 * rectangle.
 */
using System;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Geom2D.Shapes;
using System.Collections.Generic;
using Priteza.Geom2D;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    public partial class WorktopTileCalculator
    {                
        // Considers all offcut locations
        public static void CutUsedOffcut<T>(RectangleTileOffcut tileOffcut, T mainData, T reuseData, Rectangle2D usedBounds, double margin) where T : TileReuseData
        {
            // A leftover strip is kept only if its size, after the margin is taken off, is
            // strictly greater than 3.0, so a strip of exactly 3.0 is discarded; precision is the
            // tolerance used for every equality test below.
            double minLength = 3.0;
            double precision = 0.1;

            // Both of reuseData's lists are emptied, and nothing in this method adds to them
            // again.
            reuseData.Offcuts.Clear();
            reuseData.PossibleOffcuts.Clear();

            // The old candidates are copied before mainData's list is cleared, because the loop
            // reads the old entries while it refills the same list with their replacements.
            List<TileOffcut> possibleOffcuts = new List<TileOffcut>(mainData.PossibleOffcuts);
            if (possibleOffcuts != null)
                mainData.PossibleOffcuts.Clear();

            var tileWidth = mainData.TileWidth;
            var tileHeight = mainData.TileHeight;

            // With no previous candidates, mainData keeps an empty list and the sorting and
            // merging passes are skipped.
            if (possibleOffcuts == null || possibleOffcuts.Count == 0) return;

            foreach (TileOffcut offcut in possibleOffcuts)
            {
                // The offcut that was actually cut is matched with ==, and its leftovers are
                // worked out from how the used region fills it.
                if (offcut == tileOffcut)
                {                    
                    // If an offcut has a possibility of being 2 different sized offcuts, then 
                    // calculate the remaining bits of the offcut and create offcuts from them.
                    if (Math.Abs(usedBounds.Width - tileOffcut.Bounds.Width) < precision)
                    {
                        // This checks the combined free height on both sides before either side is
                        // checked on its own.
                        if (offcut.Bounds.Height - usedBounds.Height - margin > minLength)
                        {
                            var bottomHeight = usedBounds.Y - offcut.Bounds.Y - margin;
                            if (bottomHeight > minLength)
                            {
                                var bottomOffcut = new RectangleTileOffcut(new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, offcut.Bounds.Width, bottomHeight), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(bottomOffcut);
                            }

                            var topHeight = offcut.Bounds.MaxY - usedBounds.MaxY - margin;
                            if (topHeight > minLength)
                            {
                                var topOffcut = new RectangleTileOffcut(new Rectangle2D(offcut.Bounds.X, usedBounds.MaxY + margin, offcut.Bounds.Width, topHeight), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(topOffcut);
                            }
                        }
                    }
                    else if (Math.Abs(usedBounds.Height - tileOffcut.Bounds.Height) < precision)
                    {
                        if (offcut.Bounds.Width - usedBounds.Width - margin > minLength)
                        {
                            var leftWidth = usedBounds.X - offcut.Bounds.X - margin;
                            if (leftWidth > minLength)
                            {
                                var leftOffcut = new RectangleTileOffcut(new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, leftWidth, offcut.Bounds.Height), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(leftOffcut);
                            }

                            var rightWidth = offcut.Bounds.MaxX - usedBounds.MaxX - margin;
                            if (rightWidth > minLength)
                            {
                                var rightOffcut = new RectangleTileOffcut(new Rectangle2D(usedBounds.MaxX + margin, offcut.Bounds.Y, rightWidth, offcut.Bounds.Height), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(rightOffcut);
                            }
                        }
                    }
                    else
                    {
                        // Neither side matches, so all four strips are proposed, each running the
                        // full length of the offcut. The left/right strips therefore overlap the
                        // bottom/top strips, and each one stays a separate candidate.
                        if (offcut.Bounds.Width - usedBounds.Width - margin > minLength)
                        {
                            var leftWidth = usedBounds.X - offcut.Bounds.X - margin;
                            if (leftWidth > minLength)
                            {
                                var leftOffcut = new RectangleTileOffcut(new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, leftWidth, offcut.Bounds.Height), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(leftOffcut);
                            }

                            var rightWidth = offcut.Bounds.MaxX - usedBounds.MaxX - margin;
                            if (rightWidth > minLength)
                            {
                                var rightOffcut = new RectangleTileOffcut(new Rectangle2D(usedBounds.MaxX + margin, offcut.Bounds.Y, rightWidth, offcut.Bounds.Height), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(rightOffcut);
                            }
                        }
                        if (offcut.Bounds.Height - usedBounds.Height - margin > minLength)
                        {
                            var bottomHeight = usedBounds.Y - offcut.Bounds.Y - margin;
                            if (bottomHeight > minLength)
                            {
                                var bottomOffcut = new RectangleTileOffcut(new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, offcut.Bounds.Width, bottomHeight), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(bottomOffcut);
                            }

                            var topHeight = offcut.Bounds.MaxY - usedBounds.MaxY - margin;
                            if (topHeight > minLength)
                            {
                                var topOffcut = new RectangleTileOffcut(new Rectangle2D(offcut.Bounds.X, usedBounds.MaxY + margin, offcut.Bounds.Width, topHeight), TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(topOffcut);
                            }
                        }
                    }
                }
                else if (offcut.Bounds.Intersects(usedBounds))
                {
                    // When the used region starts at or left of the offcut's left edge, there is
                    // no left strip. The right, bottom and top strips are each made only when the
                    // matching edge of the used region lies strictly inside the offcut.
                    if (usedBounds.X <= offcut.Bounds.X)
                    {
                        if (usedBounds.MaxX < offcut.Bounds.MaxX && usedBounds.MaxX > offcut.Bounds.X)
                        {
                            var maxX = offcut.Bounds.MaxX - usedBounds.MaxX - margin;
                            if (maxX > minLength)
                            {
                                var rect = new Rectangle2D(usedBounds.MaxX + margin, offcut.Bounds.Y, maxX, offcut.Bounds.Height);
                                var newoffcut = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(newoffcut);
                            }
                        }
                        if (usedBounds.Y > offcut.Bounds.Y && usedBounds.Y < offcut.Bounds.MaxY)
                        {
                            var maxY = usedBounds.Y - offcut.Bounds.Y - margin;

                            if (maxY > minLength)
                            {
                                var rect = new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, offcut.Bounds.Width, maxY);
                                var newoffcut = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(newoffcut);
                            }
                        }
                        if (usedBounds.MaxY < offcut.Bounds.MaxY && usedBounds.MaxY > offcut.Bounds.Y)
                        {
                            var maxY = offcut.Bounds.MaxY - usedBounds.MaxY - margin;
                            if (maxY > minLength)
                            {
                                var rect = new Rectangle2D(offcut.Bounds.X, usedBounds.MaxY + margin, offcut.Bounds.Width, maxY);
                                var newoffcut = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(newoffcut);
                            }
                        }
                    }
                    else if (usedBounds.X < offcut.Bounds.MaxX)
                    {
                        var maxX = usedBounds.X - offcut.Bounds.X - margin;
                        if (maxX > minLength)
                        {
                            var rect = new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, maxX, offcut.Bounds.Height);
                            var newoffcut = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                            mainData.PossibleOffcuts.Add(newoffcut);
                        }

                        maxX = offcut.Bounds.MaxX - usedBounds.MaxX - margin;
                        if (maxX > minLength)
                        {
                            var rect = new Rectangle2D(usedBounds.MaxX + margin, offcut.Bounds.Y, maxX, offcut.Bounds.Height);
                            var newoffcut = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                            mainData.PossibleOffcuts.Add(newoffcut);
                        }

                        if (usedBounds.Y > offcut.Bounds.Y && usedBounds.Y < offcut.Bounds.MaxY)
                        {
                            var maxY = usedBounds.Y - offcut.Bounds.Y - margin;

                            if (maxY > minLength)
                            {
                                var rect = new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, offcut.Bounds.Width, maxY);
                                var newoffcut = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(newoffcut);
                            }
                        }
                        if (usedBounds.MaxY < offcut.Bounds.MaxY && usedBounds.MaxY > offcut.Bounds.Y)
                        {
                            var maxY = offcut.Bounds.MaxY - usedBounds.MaxY - margin;
                            if (maxY > minLength)
                            {
                                var rect = new Rectangle2D(offcut.Bounds.X, usedBounds.MaxY + margin, offcut.Bounds.Width, maxY);
                                var newoffcut = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                                mainData.PossibleOffcuts.Add(newoffcut);
                            }
                        }
                    }                    
                }
                else //offcut does not intersect with the used bounds so add it
                {
                    // The candidate is kept as the same object, not copied.
                    mainData.PossibleOffcuts.Add(offcut);
                }
            }
                                      
            // The merge pass below depends on this order. Its inner scan stops at the first entry
            // whose Y differs from entry i by 0.1 or more, so only entries that follow i directly
            // in the sorted list can be merged into it.
            mainData.PossibleOffcuts.Sort(new TileOffcutFreeLocationComparer());

            var count = mainData.PossibleOffcuts.Count;
            for (var i = 0; i < count - 1; i++)
            {
                var firstBounds = mainData.PossibleOffcuts[i].Bounds;
                var firstY = firstBounds.Y;
                for (var j = i + 1; j < count; j++)
                {
                    var secondBounds = mainData.PossibleOffcuts[j].Bounds;
                    var secondY = secondBounds.Y;
                    if (Math.Abs(firstY - secondY) >= precision) break;
                    // Strips are joined only when their heights match within 0.1. The gap between
                    // them may be up to margin + 0.1, which covers the saw gap left between
                    // neighbouring pieces.
                    if (Math.Abs(firstBounds.Height - secondBounds.Height) < precision)
                    {
                        if (firstBounds.X < secondBounds.X)
                        {
                            if (firstBounds.MaxX - secondBounds.X > -(margin + precision))
                            {
                                var first = mainData.PossibleOffcuts[i].Bounds;
                                // The merged width runs from the left piece's X to the larger
                                // MaxX of the two. With 10..50 and 52..80 the result is X 10, width
                                // 70, and the cut gap is absorbed into it.
                                var rect = new Rectangle2D(Math.Min(firstBounds.X, secondBounds.X), firstBounds.Y, Math.Max(firstBounds.MaxX, secondBounds.MaxX) - firstBounds.X, Math.Max(firstBounds.Height, secondBounds.Height));
                                mainData.PossibleOffcuts[i] = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                                // firstBounds is refreshed so that later j entries are compared
                                // against the widened strip, which lets a whole row of pieces
                                // chain into one.
                                firstBounds = mainData.PossibleOffcuts[i].Bounds;
                                mainData.PossibleOffcuts.RemoveAt(j);
                                count--;
                                // After RemoveAt, the next entry moves into index j. Decrementing
                                // j together with count makes the loop look at that entry instead
                                // of skipping it.
                                j--;
                            }
                        }
                        else if (secondBounds.X < firstBounds.X && secondBounds.MaxX - firstBounds.X > -(margin + precision))
                        {
                            var first = mainData.PossibleOffcuts[i].Bounds;
                            var rect = new Rectangle2D(Math.Min(firstBounds.X, secondBounds.X), firstBounds.Y, Math.Max(firstBounds.MaxX, secondBounds.MaxX) - secondBounds.X, Math.Max(firstBounds.Height, secondBounds.Height));
                            mainData.PossibleOffcuts[i] = new RectangleTileOffcut(rect, TileOffcutLocationTypes.TopLeft);
                            firstBounds = mainData.PossibleOffcuts[i].Bounds;
                            mainData.PossibleOffcuts.RemoveAt(j);
                            count--;
                            j--;
                        }
                    }
                }
            }

            // The list is sorted again because merging can change the bounds of entries that were
            // already in place.
            mainData.PossibleOffcuts.Sort(new TileOffcutFreeLocationComparer());
        }
                
        /// <summary>
        /// Returns true when the offcut's width equals the unit width within 0.1 and its height is
        /// at least the unit height less 0.1, so a slightly shorter offcut still counts as fitting.
        /// </summary>
        private bool AddOffcut(RectangleTileOffcut offcut, TileReuseDataHorizontal data)
        {
            return Math.Abs(data.UnitBounds.Width - offcut.Bounds.Width) < 0.1 && (offcut.Bounds.Height - data.UnitBounds.Height > -0.1);
        }

        /// <summary>
        /// This is the same test with the axes swapped: the heights must match within 0.1, and the
        /// offcut may be no more than 0.1 narrower than the unit.
        /// </summary>
        private bool AddOffcutVertical(RectangleTileOffcut offcut, TileReuseDataHorizontal data)
        {
            return Math.Abs(data.UnitBounds.Height - offcut.Bounds.Height) < 0.1 && (offcut.Bounds.Width - data.UnitBounds.Width > -0.1);

        }

        /// <summary>
        /// Works on a copy, so the order of the caller's list is never changed. Returns null for an
        /// empty list or when no entry fits. Unlike the two tests above, the comparisons with key
        /// here are exact, with no 0.1 tolerance.
        /// </summary>
        private TileReuseDataHorizontal CheckPossibilityOffcut(Rectangle2D key, List<TileReuseDataHorizontal> mainList)
        {
            List<TileReuseDataHorizontal> List = new List<TileReuseDataHorizontal>(mainList);
            SortUnitBoundsAscending(List);
            for (int i = 0; i < List.Count; i++)
            {
                // The first entry in ascending order whose width fits within key starts the
                // search; the entries after it are then re-sorted in descending order.
                if (List[i].UnitBounds.Width <= key.Width)
                {
                    List<TileReuseDataHorizontal> myList = new List<TileReuseDataHorizontal>();
                    for (int j = i; j < List.Count; j++)
                    {
                        myList.Add(List[j]);
                    }
                    SortUnitBoundsDescending(myList);
                    for (int k = 0; k < myList.Count; k++)
                    {
                        // The first entry in descending order that fits key in both width and
                        // height is returned. If none fits, the outer loop moves on to the next
                        // start index and builds a shorter tail.
                        if (myList[k].UnitBounds.Height <= key.Height && myList[k].UnitBounds.Width <= key.Width)
                        {
                            return myList[k];
                        }
                    }
                }
            }
            return null;
        }
    }
}
