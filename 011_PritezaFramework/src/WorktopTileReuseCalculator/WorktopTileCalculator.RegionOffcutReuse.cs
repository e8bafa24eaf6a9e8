/*
 * Places offcuts left at each entry's tile origin onto other entries of the same region, cutting
 * each offcut down strip by strip as entries are placed on it. For every entry in the list, the
 * offcut is offered in a fixed order: first to the later entries of the same list, then to the
 * region's list in TileReuseDataToSort, then to its list in KitchenRegions. Each placement goes
 * through PooledOffcut, and the placed entry is removed from whichever list held it. That removal
 * changes the caller's list and the two shared dictionaries' lists, so a placed entry is not
 * offered again.
 */
namespace Priteza.Framework.WorktopTileReuseCalculator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Priteza.Datamodel.Tiles;
    using Priteza.Datamodel.Tiles.Tiling;
    using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
    using Priteza.Framework;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;

    public partial class WorktopTileCalculator
    {
        /// <summary>
        /// Walks reuseDataList in order and, for each entry, keeps placing its offcut until no
        /// candidate fits or the leftover strip gets too short; reuseDataList is changed in place
        /// as later entries are consumed.
        /// </summary>
        private void ReuseOffcutsInRegion(uint regionId, List<TileReuseDataHorizontal> reuseDataList)
        {
            // The bound is read again on every pass, so entries removed from reuseDataList during
            // earlier passes shorten the walk and are never visited as sources themselves.
            for (int index = 0; index < reuseDataList.Count; index++)
            {
                {
                    TileReuseDataHorizontal reuseData = reuseDataList[index];
                    // The return value is not used; the call is made before the offcut lookup.
                    reuseData.GetUnitBounds();
                    // A null result skips the while loop, so an entry without an offcut at its
                    // origin contributes nothing.
                    RectangleTileOffcut offcut = FindOffcutAtTileOrigin(reuseData);
                    // offcut starts as the entry's own offcut and is later replaced by the
                    // narrower strip left above each placed entry; every branch below either
                    // replaces it or sets it to null, which is the only way this loop ends.
                    while (offcut != null)
                    {
                        // Only a non-last entry has later entries to try; the last one goes
                        // straight to the sorted and region lists below.
                        if (index != reuseDataList.Count - 1)
                        {
                            List<TileReuseDataHorizontal> followingData = new List<TileReuseDataHorizontal>();
                            // The candidate list starts after the current index, so it holds
                            // every later entry in this region.
                            for (int followingIndex = index + 1; followingIndex < reuseDataList.Count; followingIndex++)
                            {
                                followingData.Add(reuseDataList[followingIndex]);
                            }

                            // Later entries get first claim on the offcut, ahead of the sorted and
                            // region lists.
                            TileReuseDataHorizontal followingMatch = CheckPossibilityOffcut(offcut.Bounds, followingData);
                            if (followingMatch != null)
                            {
                                // The first call passes the entry's original offcut; after a strip
                                // has been cut, it passes the new strip built below instead.
                                PooledOffcut(reuseData, offcut, followingMatch, false);
                                // Strips built in this method were never added to PossibleOffcuts,
                                // so the Contains check matters for them and only the original
                                // offcut is actually removed.
                                if (reuseData.PossibleOffcuts.Contains(offcut))
                                {
                                    reuseData.PossibleOffcuts.Remove(offcut);
                                }

                                // The match always lies after index, so removing it leaves the
                                // current entry at the same position; the outer loop will not
                                // later process the matched entry as a source.
                                reuseDataList.Remove(followingMatch);
                                // Example: with offcut height 600, match height 250 and a MARGIN
                                // of 5, remainingHeight is 600 − 250 − 5 = 345.
                                var remainingHeight = offcut.Bounds.Height - followingMatch.UnitBounds.Height - MARGIN;
                                // The strip is carried on only while it is strictly taller than
                                // densityQuotient. If it equals or falls below densityQuotient, the stacking for this
                                // entry ends.
                                if (remainingHeight > densityQuotient)
                                {
                                    // The old bounds are captured before offcut is reassigned,
                                    // because the new rectangle is built from them.
                                    Rectangle2D offcutBounds = offcut.Bounds;
                                    // The strip keeps X and width and starts just above the placed
                                    // entry plus MARGIN; continuing the example, an offcut at Y =
                                    // 0 becomes Y = 255 with height 345, and the next match is
                                    // tested against that strip.
                                    offcut = new RectangleTileOffcut(
                                        new Rectangle2D(
                                            offcutBounds.X,
                                            offcutBounds.Y + followingMatch.UnitBounds.Height + MARGIN,
                                            offcutBounds.Width,
                                            remainingHeight
                                        ),
                                        TileOffcutLocationTypes.TopLeft
                                    );
                                }
                                else
                                {
                                    // Setting null ends the while loop for this entry; the short
                                    // leftover is not recorded anywhere here.
                                    offcut = null;
                                }
                            }
                            else
                            {
                                // Reached only when no later entry fits; a region without a
                                // TileReuseDataToSort entry yields null and falls through to
                                // KitchenRegions.
                                List<TileReuseDataHorizontal> sortData = this.TileReuseDataToSort.ContainsKey(regionId)
                                    ? this.TileReuseDataToSort[regionId]
                                    : null;

                                // A copy of the stored list is passed, so the stored list changes
                                // only through the explicit Remove below.
                                TileReuseDataHorizontal sortMatch = sortData != null
                                    ? CheckPossibilityOffcut(offcut.Bounds, new List<TileReuseDataHorizontal>(sortData))
                                    : null;

                                if (sortMatch != null)
                                {
                                    // Same placement steps as for a later entry, but the consumed
                                    // entry comes from the shared sorted list.
                                    PooledOffcut(reuseData, offcut, sortMatch, false);
                                    if (reuseData.PossibleOffcuts.Contains(offcut))
                                    {
                                        reuseData.PossibleOffcuts.Remove(offcut);
                                    }

                                    // Removes from the list held in TileReuseDataToSort itself, so
                                    // the entry is no longer available to later calls for this
                                    // region.
                                    sortData.Remove(sortMatch);
                                    // The strip is shortened exactly as for a later-entry match:
                                    // the match's height plus MARGIN is taken off, and stacking
                                    // continues only while the rest exceeds densityQuotient.
                                    var remainingHeight = offcut.Bounds.Height - sortMatch.UnitBounds.Height - MARGIN;
                                    if (remainingHeight > densityQuotient)
                                    {
                                        Rectangle2D offcutBounds = offcut.Bounds;
                                        offcut = new RectangleTileOffcut(
                                            new Rectangle2D(
                                                offcutBounds.X,
                                                offcutBounds.Y + sortMatch.UnitBounds.Height + MARGIN,
                                                offcutBounds.Width,
                                                remainingHeight
                                            ),
                                            TileOffcutLocationTypes.TopLeft
                                        );
                                    }
                                    else
                                    {
                                        offcut = null;
                                    }
                                }
                                else
                                {
                                    // Last resort for this offcut; a region missing from
                                    // KitchenRegions drops the offcut.
                                    List<TileReuseDataHorizontal> regionData = this.KitchenRegions.ContainsKey(regionId)
                                        ? this.KitchenRegions[regionId]
                                        : null;

                                    if (regionData != null)
                                    {
                                        // A copy is searched, while the Remove below acts on the
                                        // list stored in KitchenRegions.
                                        List<TileReuseDataHorizontal> regionCandidates = new List<TileReuseDataHorizontal>(regionData);
                                        {
                                            // Checked against the current strip's bounds, which
                                            // may already be shorter than the entry's original
                                            // offcut.
                                            TileReuseDataHorizontal regionMatch = CheckPossibilityOffcut(offcut.Bounds, regionCandidates);
                                            if (regionMatch != null)
                                            {
                                                PooledOffcut(reuseData, offcut, regionMatch, false);
                                                if (reuseData.PossibleOffcuts.Contains(offcut))
                                                {
                                                    reuseData.PossibleOffcuts.Remove(offcut);
                                                }

                                                // The matched entry leaves the shared KitchenRegions
                                                // list, so no other offcut in this region can claim
                                                // it afterwards.
                                                regionData.Remove(regionMatch);
                                                var remainingHeight = offcut.Bounds.Height - regionMatch.UnitBounds.Height - MARGIN;
                                                if (remainingHeight > densityQuotient)
                                                {
                                                    Rectangle2D offcutBounds = offcut.Bounds;
                                                    offcut = new RectangleTileOffcut(
                                                        new Rectangle2D(
                                                            offcutBounds.X,
                                                            offcutBounds.Y + regionMatch.UnitBounds.Height + MARGIN,
                                                            offcutBounds.Width,
                                                            remainingHeight
                                                        ),
                                                        TileOffcutLocationTypes.TopLeft
                                                    );
                                                }
                                                else
                                                {
                                                    offcut = null;
                                                }
                                            }
                                            else
                                            {
                                                // No candidate in any of the three sources fits, so
                                                // the offcut is removed from this entry's possible
                                                // offcuts and the loop ends.
                                                if (offcut != null && reuseData.PossibleOffcuts.Contains(offcut))
                                                {
                                                    reuseData.PossibleOffcuts.Remove(offcut);
                                                }

                                                offcut = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Same outcome as an unmatched region search: the offcut
                                        // is removed from the candidates and the loop for this
                                        // entry stops.
                                        if (offcut != null && reuseData.PossibleOffcuts.Contains(offcut))
                                        {
                                            reuseData.PossibleOffcuts.Remove(offcut);
                                        }

                                        offcut = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Branch for the last entry: the same sorted-list then region-list
                            // order as above, without the later-entry step.
                            List<TileReuseDataHorizontal> sortData = this.TileReuseDataToSort.ContainsKey(regionId)
                                ? this.TileReuseDataToSort[regionId]
                                : null;

                            TileReuseDataHorizontal sortMatch = sortData != null
                                ? CheckPossibilityOffcut(offcut.Bounds, new List<TileReuseDataHorizontal>(sortData))
                                : null;

                            // A match here consumes an entry from the shared sorted list and, as
                            // above, may leave a strip that is tried again.
                            if (sortMatch != null)
                            {
                                PooledOffcut(reuseData, offcut, sortMatch, false);
                                if (reuseData.PossibleOffcuts.Contains(offcut))
                                {
                                    reuseData.PossibleOffcuts.Remove(offcut);
                                }

                                sortData.Remove(sortMatch);
                                var remainingHeight = offcut.Bounds.Height - sortMatch.UnitBounds.Height - MARGIN;
                                if (remainingHeight > densityQuotient)
                                {
                                    Rectangle2D offcutBounds = offcut.Bounds;
                                    offcut = new RectangleTileOffcut(
                                        new Rectangle2D(
                                            offcutBounds.X,
                                            offcutBounds.Y + sortMatch.UnitBounds.Height + MARGIN,
                                            offcutBounds.Width,
                                            remainingHeight
                                        ),
                                        TileOffcutLocationTypes.TopLeft
                                    );
                                }
                                else
                                {
                                    offcut = null;
                                }
                            }
                            else
                            {
                                // Reached for the last entry only after the sorted list had no fit
                                // or did not exist for this region.
                                List<TileReuseDataHorizontal> regionData = this.KitchenRegions.ContainsKey(regionId)
                                    ? this.KitchenRegions[regionId]
                                    : null;

                                if (regionData != null)
                                {
                                    List<TileReuseDataHorizontal> regionCandidates = new List<TileReuseDataHorizontal>(regionData);
                                    {
                                        TileReuseDataHorizontal regionMatch = CheckPossibilityOffcut(offcut.Bounds, regionCandidates);
                                        if (regionMatch != null)
                                        {
                                            PooledOffcut(reuseData, offcut, regionMatch, false);
                                            if (reuseData.PossibleOffcuts.Contains(offcut))
                                            {
                                                reuseData.PossibleOffcuts.Remove(offcut);
                                            }

                                            // Removing from the stored KitchenRegions list is what
                                            // keeps the same entry from being placed twice across
                                            // offcuts.
                                            regionData.Remove(regionMatch);
                                            var remainingHeight = offcut.Bounds.Height - regionMatch.UnitBounds.Height -
                                                     MARGIN;
                                            if (remainingHeight > densityQuotient)
                                            {
                                                Rectangle2D offcutBounds = offcut.Bounds;
                                                offcut = new RectangleTileOffcut(
                                                    new Rectangle2D(
                                                        offcutBounds.X,
                                                        offcutBounds.Y + regionMatch.UnitBounds.Height + MARGIN,
                                                        offcutBounds.Width,
                                                        remainingHeight
                                                    ),
                                                    TileOffcutLocationTypes.TopLeft
                                                );
                                            }
                                            else
                                            {
                                                offcut = null;
                                            }
                                        }
                                        else
                                        {
                                            // Without a fit, the last entry's offcut leaves
                                            // PossibleOffcuts and the loop ends.
                                            if (offcut != null && reuseData.PossibleOffcuts.Contains(offcut))
                                            {
                                                reuseData.PossibleOffcuts.Remove(offcut);
                                            }

                                            offcut = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no KitchenRegions list for this region, nothing more
                                    // can be tried, so the offcut is discarded and the loop stops.
                                    if (offcut != null && reuseData.PossibleOffcuts.Contains(offcut))
                                    {
                                        reuseData.PossibleOffcuts.Remove(offcut);
                                    }

                                    offcut = null;
                                }
                            }
                        }

                    }
                }
            }
        }
    }
}
