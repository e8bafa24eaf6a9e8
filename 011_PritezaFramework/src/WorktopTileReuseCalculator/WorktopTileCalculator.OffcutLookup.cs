using System;
using System.Collections.Generic;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    public partial class WorktopTileCalculator
    {
        private void TileOffcuts_Moved2(List<TileReuseDataHorizontal> dataList, bool canBeRotated = false)
        {
            double tolerance = 0.1;
            // A working copy is indexed by the loops, while matched partners are also removed from
            // the caller's dataList. This way the caller ends up holding only the entries that
            // were not placed into another entry's offcut.
            List<TileReuseDataHorizontal> tmpDataList = new List<TileReuseDataHorizontal>();
            tmpDataList.AddRange(dataList);
            int length = tmpDataList.Count;
            // With zero or one entry there is nothing to pair an offcut with.
            if (length <= 1) return;
            TileReuseData firstData = dataList[0];
            double tileWidth = firstData.TileWidth;

            // The last entry is skipped because partners are only looked for later in the list.
            for (int tileIndex = 0; tileIndex < length - 1; tileIndex++)
            {
                TileReuseDataHorizontal data = tmpDataList[tileIndex];
                List<TileOffcut> tileOfcuts = data.PossibleOffcuts;
                // When nothing has been placed in this entry's offcuts yet, its own shape bounds
                // act as the "last" piece in the row for the double-offcut check.
                Rectangle2D lastOffcut = data.Offcuts.Count == 0 ? data.ShapeBounds : null;
                for (int offcutCount = tileOfcuts.Count, offcutIndex = 0; offcutIndex < offcutCount; offcutIndex++)
                {
                    RectangleTileOffcut offcut = tileOfcuts[offcutIndex] as RectangleTileOffcut;
                    bool isLast = false;
                    int dataListForRemove = -1;
                    int doublesAccepted = 0;

                    //Check if the lastOffcut allow a double offcut
                    if (lastOffcut != null && lastOffcut.Width > 0 && tileWidth - lastOffcut.MaxX >= densityQuotient - tolerance)
                    {
                        // Only entries after the current one are candidates. Earlier entries have
                        // already been handled as offcut owners.
                        List<TileReuseDataHorizontal> dataListForDoubleOffcut = tmpDataList.GetRange(tileIndex + 1, length - tileIndex - 1);
                        List<TileReuseDataHorizontal> filteredDataListForDoubleOffcut = GetDataByHeight(lastOffcut.Height, dataListForDoubleOffcut, canBeRotated);

                        for (int partnerCount = filteredDataListForDoubleOffcut.Count, i = 0; i < partnerCount; i++)
                        {
                            TileReuseDataHorizontal dataPartner = filteredDataListForDoubleOffcut[i];

                            if (dataPartner.PossibleOffcuts.Count == 0)
                                continue;

                            Rectangle2D partnerUnitBounds = dataPartner.UnitBounds;
                            Rectangle2D offcutBounds = offcut.Bounds;

                            //the partner is rotated when its height does not match the height of the last offcut
                            if (canBeRotated && System.Math.Abs(lastOffcut.Height - partnerUnitBounds.Height) > MAX_SIZE)
                            {
                                partnerUnitBounds = new Rectangle2D(partnerUnitBounds.Height, partnerUnitBounds.Width);
                            }

                            // A shortfall of up to the 0.1 tolerance still counts as fitting. For
                            // example, a 29.95 wide offcut accepts a 30 wide unit.
                            if (offcutBounds.Width - partnerUnitBounds.Width < -tolerance)
                            {
                                continue;
                            }

                            if (offcutBounds.Height - partnerUnitBounds.Height < -tolerance)
                            {
                                continue;
                            }

                            if (!VerifyDoubleOffcut(data, dataPartner, offcut, canBeRotated, lastOffcut.Height))
                            {
                                continue;
                            }

                            // The partner is removed from all three lists and every counter is
                            // lowered by one. This keeps the indexes of the enclosing loops
                            // pointing at the same remaining items.
                            doublesAccepted++;
                            dataList.Remove(dataPartner);
                            tmpDataList.Remove(dataPartner);
                            filteredDataListForDoubleOffcut.RemoveAt(i);
                            length--;
                            partnerCount--;
                            i--;

                            // After a placement, the rightmost taken offcut in the same row
                            // decides whether there is still room for another double. If there is,
                            // the loop continues with the next free offcut in that row.
                            lastOffcut = GetLastOffcut(data, lastOffcut.Y);
                            if (lastOffcut != null && lastOffcut.Width > 0 && tileWidth - lastOffcut.MaxX >= densityQuotient - tolerance)
                            {
                                offcut = GetAvailableOffcut(data, lastOffcut.Y);
                                if (offcut == null)
                                {
                                    lastOffcut = null;
                                    break;
                                }
                            }
                            else
                            {
                                lastOffcut = null;
                            }

                            if (lastOffcut == null || data.PossibleOffcuts.Count == 0)
                            {
                                //there are no more offcuts to double
                                break;
                            }
                        }

                        //we have taken some but not all offcuts to double so we need to process again this data from the start
                        if (doublesAccepted > 0)
                        {
                            // The offcuts of this entry have changed, so the scan restarts at
                            // index 0 after sorting. If none are left, continue ends the loop
                            // because offcutCount is now 0.
                            offcutCount = data.PossibleOffcuts.Count;
                            if (offcutCount == 0) continue;

                            SortPossibleOffcuts(data);
                            offcut = data.PossibleOffcuts[0] as RectangleTileOffcut;
                            offcutIndex = 0;
                        }
                    }

                    // Go through the remaining data and find the subsequent tile where the
                    // offcut fits.
                    lastOffcut = null;
                    // This is the single-placement pass. The first later entry whose unit fits the
                    // offcut, straight or turned, takes it.
                    for (int dataIndex = tileIndex + 1; dataIndex < length; dataIndex++)
                    {
                        TileReuseDataHorizontal compare2Data = tmpDataList[dataIndex];
                        if (compare2Data.PossibleOffcuts.Count == 0) continue;

                        Rectangle2D unitbounds = compare2Data.UnitBounds;
                        Rectangle2D offcutBonds = offcut.Bounds;

                        bool widthNeedsReduction = offcutBonds.Width - unitbounds.Width < -tolerance;
                        // The turned fit only compares the offcut width with the unit height. The
                        // height check below also accepts the turned unit width.
                        bool fitsWithRotation = canBeRotated && !(offcutBonds.Width - unitbounds.Height < -tolerance);

                        bool canFit = !widthNeedsReduction || fitsWithRotation;
                        if (!canFit) continue;

                        if (offcutBonds.Height - unitbounds.Height < -tolerance && !(fitsWithRotation && offcutBonds.Height - unitbounds.Width >= -tolerance))
                        {
                            continue;
                        }

                        // A height of 0.0 puts VerifyDoubleOffcut into single mode, where it
                        // decides the rotation itself.
                        if (VerifyDoubleOffcut(data, compare2Data, offcut, canBeRotated, 0.0))
                        {
                            dataListForRemove = dataIndex;
                            dataList.Remove(compare2Data);
                            isLast = true;
                            lastOffcut = GetLastOffcut(data, offcutBonds.Y);

                            break;
                        }
                    }
                    // The working copy is shortened only after the search loop, so dataIndex stays
                    // valid while searching. Lowering length keeps the outer bounds in step.
                    if (dataListForRemove >= 0)
                    {
                        tmpDataList.RemoveAt(dataListForRemove);
                        length--;
                    }

                    //an offcut was taken, so process the remaining offcuts of this data again from the start
                    if (isLast)
                    {
                        // The value -1 becomes 0 after the loop increment, so the offcuts of this
                        // entry are scanned again from the start.
                        offcutIndex = -1;
                        tileOfcuts = data.PossibleOffcuts;
                        offcutCount = tileOfcuts.Count;
                    }
                    else if (offcut.AcceptorRegion == null)
                    {
                        // An offcut that nothing accepted is dropped from the candidates. Lowering
                        // the index keeps the next item from being skipped.
                        data.PossibleOffcuts.RemoveAt(offcutIndex);
                        offcutIndex--;
                        offcutCount = tileOfcuts.Count;
                    }
                }
            }
        }

        /// <summary>
        /// get the last offcut fro a reuse data in the height Y provided in cause there are several worktops with reusable offcuts in different height.
        /// </summary>
        /// <param name="reuseData"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static Rectangle2D GetLastOffcut(TileReuseData reuseData, double y)
        {
            // Starting at 0 means only offcuts with MaxX of at least 0 are taken into account.
            // With equal MaxX, the later item in the list wins.
            double maxMaxX = 0;
            Rectangle2D lastOffcutBounds = null;

            foreach (TileOffcut item in reuseData.Offcuts)
            {
                //invalid AcceptorRegio means the offcut is not takenso we cannot consider the last, we need to take only the ones being used.
                //only difference of 0.1 we can consider the same row
                if (item.AcceptorRegion == null) continue;

                // Offcuts whose Y lies within 0.1 inclusive of y count as the same row.
                if (System.Math.Abs(item.Bounds.Y - y) > 0.1) continue;

                if (item.Bounds.MaxX < maxMaxX) continue;

                maxMaxX = item.Bounds.MaxX; 
                lastOffcutBounds = item.Bounds;
            }

            return lastOffcutBounds;
        }

        /// <summary>
        /// Returns the first free possible offcut whose Y is strictly within 0.1 of y, or null if
        /// there is none.
        /// </summary>
        public static RectangleTileOffcut GetAvailableOffcut(TileReuseData reuseData, double y) {

            foreach (TileOffcut item in reuseData.PossibleOffcuts)
            {
                //an offcut with an acceptor region is already taken, we need to take only the free ones.
                if (item.AcceptorRegion != null) continue;

                //take only the ones in the indicated height (counts as same a difference below 0.1)
                if (System.Math.Abs(item.Bounds.Y - y) >= 0.1) continue;

                return item as RectangleTileOffcut;
            }

            return null;
        }

        /// <summary>
        /// Filter for the dataList that have a worktop shapebounds height matching the height wanted or the width (in case they are routable and swapped).
        /// The ones with the same height come first, then the smaller ones and then the greater ones.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="height"></param>
        /// <param name="dataList"></param>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public static List<T> GetDataByHeight<T>(double height, List<T> dataList, bool rotate = false) where T : TileReuseData
        {
            double precission_delta = MAX_SIZE;
            double smallmargin = 0.1;
            //check for nulls
            if (dataList == null)
            {
                // A null input gives null, not an empty list.
                return null;
            }

            List<T> datalistOut = new();

            List<(T, bool)> sameHeightList = new();
            List<(T, bool)> minorHeightList = new();
            List<(T, bool)> graterHeightList = new();

            //look through the data list to find the data who's tile matches the Height
            foreach (T data in dataList)
            {
                bool addRot90 = false;

                double HeightToCompare = data.ShapeBounds.Height - height;
                double compare = System.Math.Abs(HeightToCompare);

                //if the difference is above the limit, it could be that by rotating 90º it is equal
                if (compare > precission_delta)
                {
                    if (!rotate)
                        continue;

                    HeightToCompare = data.ShapeBounds.Width - height;
                    compare = System.Math.Abs(HeightToCompare);
                    if (compare > precission_delta)
                        continue;

                    addRot90 = true;
                }

                // A difference of at most 0.1 counts as the same height.
                if (compare <= smallmargin)
                {
                    sameHeightList.Add((data, addRot90));
                    continue;
                }

                // This entry is not within 0.1 either way, so a value below 0.1 means it is
                // smaller than the wanted height.
                if (HeightToCompare < smallmargin)
                {
                    minorHeightList.Add((data, addRot90));
                    continue;
                }

                graterHeightList.Add((data, addRot90));
            }

            //sort lists
            sameHeightList.Sort((a, b) => System.Math.Abs(b.Item1.ShapeBounds.Height - height).CompareTo(System.Math.Abs(a.Item1.ShapeBounds.Height - height)));
            sameHeightList.Reverse();

            minorHeightList.Sort((a, b) => System.Math.Abs(b.Item1.ShapeBounds.Height - height).CompareTo(System.Math.Abs(a.Item1.ShapeBounds.Height - height)));
            minorHeightList.Reverse();

            graterHeightList.Sort((a, b) => System.Math.Abs(b.Item1.ShapeBounds.Height - height).CompareTo(System.Math.Abs(a.Item1.ShapeBounds.Height - height)));
            graterHeightList.Reverse();

            //the ones being equal or similar are always placed in the start of the list
            foreach ((T, bool) item in sameHeightList)
            {
                datalistOut.Add(item.Item1);
            }

            foreach ((T, bool) item in minorHeightList)
            {
                datalistOut.Add(item.Item1);
            }

            foreach ((T, bool) item in graterHeightList)
            {
                datalistOut.Add(item.Item1);
            }


            return datalistOut;
        }

        /// <summary>
        /// Verify whether the offcut of the first worktop can accept the unit of the second worktop, rotating the unit when allowed,
        /// and if so cut the used part from the offcut.
        /// </summary>
        /// <param name="reuseData"></param>
        /// <param name="partnerData"></param>
        /// <param name="offcut"></param>
        /// <param name="canBeRotated"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private bool VerifyDoubleOffcut(TileReuseDataHorizontal reuseData, TileReuseDataHorizontal partnerData, RectangleTileOffcut offcut, bool canBeRotated = false, double height = 0.0)
        {
            double margMinDull = 0.1;
            Rectangle2D unitbounds = partnerData.UnitBounds;
            // A height above 0 marks double mode. Here rotation is decided only by whether the
            // unit height matches that height within MAX_SIZE.
            bool needsRot90 = canBeRotated && height > 0 && System.Math.Abs(height - unitbounds.Height) > MAX_SIZE;
            if (needsRot90)
            {
                unitbounds = new Rectangle2D(unitbounds.Height, unitbounds.Width);
            }

            // The 0.1 margin lets the unit be up to 0.1 larger than the offcut. For example, a 30
            // wide offcut takes a unit up to 30.09 wide.
            bool isRight = (offcut.Bounds.Width + margMinDull) > unitbounds.Width && (offcut.Bounds.Height + margMinDull) > unitbounds.Height;
            bool isRightRot = false;

            if (!isRight && !canBeRotated)
            {  
                return false;
            }

            // In double mode, a unit that needs no turning but does not fit straight is rejected
            // without trying the turned orientation.
            if (!isRight && !needsRot90 && height > 0)
            { 
                return false;
            }

            double tileWidth = reuseData.TileWidth;
            double tileHeight = reuseData.TileHeight;

            // Testing the turned orientation only happens in single mode (height below 0.1). In
            // double mode it was already decided above.
            if (canBeRotated && !needsRot90 && height < margMinDull)
            {
                isRightRot = (offcut.Bounds.Width + margMinDull) > unitbounds.Height && (offcut.Bounds.Height + margMinDull) > unitbounds.Width;

                //when the unit fits both ways, prefer the orientation that matches the offcut exactly
                if (isRight & isRightRot)
                {
                    // When both orientations fit, the one where an edge matches the offcut within
                    // 0.1 is chosen. Straight is checked first.
                    if (System.Math.Abs(offcut.Bounds.Width - unitbounds.Width) < margMinDull || System.Math.Abs(offcut.Bounds.Height - unitbounds.Height) < margMinDull)
                    {
                        isRightRot = false;
                    }
                    else if (System.Math.Abs(offcut.Bounds.Width - unitbounds.Height) < margMinDull || System.Math.Abs(offcut.Bounds.Height - unitbounds.Width) < margMinDull)
                    {
                        isRight = false;
                        needsRot90 = true;
                    }
                    if (needsRot90)
                    {
                        unitbounds = new Rectangle2D(unitbounds.Height, unitbounds.Width);
                    }
                }
                else if (!isRight & isRightRot)
                {
                    needsRot90 = true;
                    unitbounds = new Rectangle2D(unitbounds.Height, unitbounds.Width);
                }
            }

            if (!isRight && !isRightRot)
            {
                return false;
            }

            double width, height2;
            // Both branches place a rectangle of the chosen unit size at the offcut's origin and
            // then cut it from the offcut. They differ only in how that rectangle is named.
            if (System.Math.Abs(unitbounds.Width - tileWidth) < margMinDull || System.Math.Abs(unitbounds.Height - tileHeight) < margMinDull)
            {
                // Case for the unit being the full width or height of the tile.
                Rectangle2D pooled = new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, unitbounds.Width, unitbounds.Height);
                
                // The needsRot90 flag passed here matches the orientation used for the cut
                // rectangle.
                PooledOffcut(reuseData, offcut, partnerData, needsRot90);
                CutUsedOffcut<TileReuseDataHorizontal>(offcut, reuseData, partnerData, pooled, MARGIN);
                return true;
            }
            else
            {
                // Case for where there is enough width in the offcut to have the two cuts fit in it.
                width = unitbounds.Width;
                height2 = unitbounds.Height;
                Rectangle2D offcutBounds = new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, width, height2);
                
                PooledOffcut(reuseData, offcut, partnerData, needsRot90);
                CutUsedOffcut<TileReuseDataHorizontal>(offcut, reuseData, partnerData, offcutBounds, MARGIN);
                
                return true;
            }
        }
    }
}
