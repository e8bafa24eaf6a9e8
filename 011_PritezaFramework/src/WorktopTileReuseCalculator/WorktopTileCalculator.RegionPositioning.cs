/*
 * Lays out a worktop region and the vertical regions joined to it onto a tile that is being reused
 * for offcuts. PositionRegion finds the region's edges that run along +Z and -Z, and follows each
 * one to a connected region. Through an edge parallel to the joining edge, it then reaches one
 * further region. If the region suits the tile's remaining width, it is stacked with whichever
 * connected pieces fit the tile height, and the tile's reuse data is shifted past it. Otherwise a
 * new reuse entry is built and queued in TileReuseDataToSort. AddOffcut wraps placed shapes as
 * FreeTileOffcut objects, ShiftReuseData moves existing offcuts, and FindParallelLine picks the
 * continuing edge.
 */
namespace Priteza.Framework.WorktopTileReuseCalculator {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Security.Cryptography;
	using Priteza.Datamodel.Regions;
	using Priteza.Datamodel.Tiles;
	using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
	using Priteza.Geom2D;
	using Priteza.Geom2D.Shapes;
	using Priteza.Geom3D;

	public partial class WorktopTileCalculator {

		/// <summary>
		/// Returns the shift applied to reuseData as (horizontalShift, verticalShift) when the
		/// region is placed on this tile. It returns Vector2D.Zero when region is null or when the
		/// region goes into a new queued entry instead. The transforms of the region and of each
		/// placed connected region are changed in place by PreConcatenate, so every call moves
		/// them.
		/// </summary>
		private Vector2D PositionRegion(BaseWorktopRegion region, TileReuseDataHorizontal reuseData, Rectangle2D placement, double extraWidth, double maxRemainingWidth, double widthLimit, double verticalOffset = 0) {
			if ( region == null )
				return Vector2D.Zero;
			double startX = placement.MinX;
			double horizontalShift = 0;
			StreightLine3D upLine = null;
			StreightLine3D downLine = null;
			// An edge counts as up or down when its unit direction dotted with +Z is within 0.01
			// of 1 or -1. With several matches the last one wins, and with none the line stays
			// null.
			foreach ( var line in region.Lines3D ) {
				Vector3D v = line.Vector;
				v.Normalize();
				double dot = v * Vector3D.OrtZ;
				if ( Math.Abs(dot - 1) < 0.01 )
					upLine = line;
				else {
					if ( Math.Abs(dot + 1) < 0.01 )
						downLine = line;
				}
			}

			// Item1 of the result is the connected region and Item4 is its joining edge. Item2,
			// less the lowest Z of downLine and clamped at 0, later becomes the x offset of a
			// placed piece.
			var downResult = TransformHelperCalculator.GetConnectedWorktopRegion(downLine, region.Surface, -Math.PI / 2, this.UsedTiledRegions);
			var backsplashRight = downResult.Item1;
			var upResult = TransformHelperCalculator.GetConnectedWorktopRegion(upLine, region.Surface, -Math.PI / 2, this.UsedTiledRegions);
			var backsplashLeft = upResult.Item1;
			(BaseWorktopRegion, double, double, StreightLine3D) perpLeftResult = (null, 0d, 0d, null);
			(BaseWorktopRegion, double, double, StreightLine3D) perpRightResult = (null, 0d, 0d, null);
			// The second level of regions is reached from the edge on the backsplash that is
			// parallel to its joining edge. So perpRight and perpLeft stay null when there is no
			// backsplash or no such edge.
			if ( downResult.Item1 != null ) {
				var nextLine = this.FindParallelLine(downResult.Item1.Lines3D, downResult.Item4);
				if ( !ReferenceEquals(nextLine, null) ) {
					perpRightResult = TransformHelperCalculator.GetConnectedWorktopRegion(nextLine, downResult.Item1.Surface, -Math.PI / 2, this.UsedTiledRegions);
				}
			}

			if ( upResult.Item1 != null ) {
				var nextLine = this.FindParallelLine(upResult.Item1.Lines3D, upResult.Item4);
				if ( !ReferenceEquals(nextLine, null) ) {
					perpLeftResult = TransformHelperCalculator.GetConnectedWorktopRegion(nextLine, upResult.Item1.Surface, -Math.PI / 2, this.UsedTiledRegions);
				}
			}
			var perpLeft = perpLeftResult.Item1;
			var perpRight = perpRightResult.Item1;

			var tileWidth = reuseData.TileWidth;
			var tile = reuseData.TileRegion.Tile;
			// Example, ignoring MARGIN: a 600 wide tile with a 400 wide region, extraWidth 0 and
			// startX 0 leaves remainingWidth 200. With maxRemainingWidth 150 the leftover is
			// larger than allowed, so the tile is treated as unsuitable.
			var requiredWidth = region.Bounds.Width + MARGIN + extraWidth - startX;
			var remainingWidth = tileWidth - requiredWidth;
			var isTileWidthSufficientForRegion = remainingWidth >= 0;
			// A non-negative remainder is still rejected in two cases: when maxRemainingWidth is
			// NaN but widthLimit is set, or when more width would be left than maxRemainingWidth
			// permits.
			if ( isTileWidthSufficientForRegion ) {
				if ( double.IsNaN(maxRemainingWidth) ) {
					if ( !double.IsNaN(widthLimit) ) {
						isTileWidthSufficientForRegion = false;
					}
				} else if ( maxRemainingWidth < remainingWidth ) {
					isTileWidthSufficientForRegion = false;
				}
			}
			var tileHeight = reuseData.TileHeight;
			// In this branch the region becomes the main shape of a new reuse entry, and connected
			// pieces are stacked greedily within the tile height. Each piece is accepted only
			// while tileHeight minus the running prepend, MARGIN and the piece's height stays
			// positive.
			if ( !isTileWidthSufficientForRegion ) {
				var area = (Area)region.Shape.Copy();
				var shiftY = 0d;
				var prepend = area.GetBounds().Height;
				var addedBackSplashLeft = backsplashLeft != null && tileHeight - prepend - MARGIN - backsplashLeft.Bounds.Height > 0;
				if ( addedBackSplashLeft ) {
					var backsplashWidth = backsplashLeft.Bounds.Height + MARGIN;
					prepend += backsplashWidth;
					shiftY += backsplashWidth;
				}
				var addedBackSplashRight = backsplashRight != null && tileHeight - prepend - MARGIN - backsplashRight.Bounds.Height > 0;
				if ( addedBackSplashRight ) {
					prepend += backsplashRight.Bounds.Height + MARGIN;
				}
				// The left perpendicular is only tried after the left backsplash was accepted. The
				// right perpendicular is checked on height alone, but it is placed further down
				// only when the right backsplash was also accepted.
				var addedPerpLeft = addedBackSplashLeft && perpLeft != null && tileHeight - prepend - MARGIN - perpLeft.Bounds.Height > 0;
				if ( addedPerpLeft ) {
					var perpVisibleHeight = perpLeft.Bounds.Height + MARGIN;
					prepend += perpVisibleHeight;
					shiftY += perpVisibleHeight;
				}
				var addedPerpRight = perpRight != null && tileHeight - prepend - MARGIN - perpRight.Bounds.Height > 0;
				if ( addedPerpRight ) {
					prepend += perpRight.Bounds.Height + MARGIN;
				}

				// shiftY holds the heights of the accepted left-side pieces, and it raises the
				// region so those pieces can sit beneath it from y 0.
				if ( shiftY > 0 ) {
					var tr1 = AffineTransform.GetTranslateInstance(0, shiftY);
					area = tr1.CreateTransformedArea(area);
					region.Transform.PreConcatenate(tr1);
				}
				var tileRegion = new TileRegion(tile, new AffineTransform());
				tileRegion.SetArea(area);
				tileRegion.TiledRegion = region.TiledRegion;
				var areaBounds = area.GetBounds();
				var tileOffcut = new TileReuseDataHorizontal(tileRegion, areaBounds, true, true);
				tileOffcut.PossibleOffcuts.Clear();
				tileOffcut.Transform = region.Transform;
				tileOffcut.OriginTransform = region.OriginTransform;

				var visibleBacksplashRegionMaxY = areaBounds.MaxY;

				// This is computed before any offcut is added, so each AddOffcut in this branch
				// receives the same area of the new entry's tile shape.
				var tileOffcutApproximateArea = new Area(tileOffcut.TileShape).CalculateArea();
				if ( addedBackSplashLeft ) {
					var ty = 0d;
					var backSplashShape = backsplashLeft.Shape;
					// When the left perpendicular is accepted, it keeps its untranslated shape at
					// the bottom, and the backsplash is raised above it by the perpendicular's
					// height plus MARGIN.
					if ( addedPerpLeft ) {
						ty = perpLeft.Bounds.Height + MARGIN;
						var tr1 = AffineTransform.GetTranslateInstance(0, ty);
						backSplashShape = tr1.CreateTransformedArea(backsplashLeft.Shape);
						backsplashLeft.Transform.PreConcatenate(tr1);
						this.AddOffcut(tile, perpLeft, perpLeft.Shape, tileOffcut, tileOffcutApproximateArea);
					} else if ( perpLeft != null ) {
						// Pieces that are not stacked onto the tile are handed to SetKitchenRegion
						// instead.
						this.SetKitchenRegion(tile, perpLeft);
					}
					this.AddOffcut(tile, backsplashLeft, backSplashShape, tileOffcut, tileOffcutApproximateArea);
				} else if ( backsplashLeft != null ) {
					this.SetKitchenRegion(tile, backsplashLeft);
					if ( perpLeft != null ) {
						this.SetKitchenRegion(tile, perpLeft);
					}
				}
				if ( addedBackSplashRight ) {
					var t1 = System.Math.Min(downLine.P1.Z, downLine.P2.Z);
					// The right backsplash sits one MARGIN above the new entry's shape. Its x
					// offset is Item2 less the lower Z of downLine, and it is never negative.
					var tr2 = AffineTransform.GetTranslateInstance(Math.Max(0, downResult.Item2 - t1), tileOffcut.ShapeBounds.MaxY + MARGIN);
					var backSplashShape = tr2.CreateTransformedArea(backsplashRight.Shape);
					backsplashRight.Transform.PreConcatenate(tr2);

					this.AddOffcut(tile, backsplashRight, backSplashShape, tileOffcut, tileOffcutApproximateArea);
					
					visibleBacksplashRegionMaxY = backSplashShape.GetBounds().MaxY;
					
					if ( addedPerpRight ) {
						var t2 = Math.Min(downLine.P1.Z, downLine.P2.Z);
						// The right perpendicular goes one MARGIN above the right backsplash, and
						// its x offset is measured from the same downLine Z base.
						var tr3 = AffineTransform.GetTranslateInstance(Math.Max(0, perpRightResult.Item2 - t2), visibleBacksplashRegionMaxY + MARGIN);
						var perpRightRegionShape = tr3.CreateTransformedArea(perpRight.Shape);
						perpRight.Transform.PreConcatenate(tr3);
						this.AddOffcut(tile, perpRight, perpRightRegionShape, tileOffcut, tileOffcutApproximateArea);
					} else if ( perpRight != null ) {
						this.SetKitchenRegion(tile, perpRight);
					}
				} else if ( backsplashRight != null ) {
					this.SetKitchenRegion(tile, backsplashRight);
					if ( perpRight != null ) {
						this.SetKitchenRegion(tile, perpRight);
					}
				}
				// Entries are grouped by TileID, and a list is created the first time an ID is
				// seen.
				if ( this.TileReuseDataToSort.ContainsKey(tile.TileID) ) {
					this.TileReuseDataToSort[tile.TileID].Add(tileOffcut);
				} else {
					this.TileReuseDataToSort.Add(tile.TileID, new List<TileReuseDataHorizontal>() { tileOffcut });
				}
				return Vector2D.Zero;
			}

			var verticalShift = 0d;
			var initialY = placement.Y + verticalOffset;
			var tileArea = new Priteza.Geom2D.Shapes.Area(reuseData.TileShape).CalculateArea();
			reuseData.GetUnitBounds();

			var regionInitialVerticalPosition = initialY;
			// Check there is some space left in which to position the region

			var freeHeight = tileHeight - ( regionInitialVerticalPosition + region.Bounds.Height );
			var addBacksplashRight = backsplashRight != null && freeHeight - MARGIN - backsplashRight.Bounds.Height > 0;
			if ( addBacksplashRight ) {
				freeHeight -= backsplashRight.Bounds.Height + MARGIN;
			}
			// The left-side test counts the space both below and above the region, because any
			// overshoot below zero is absorbed by raising the region.
			var addBacksplashLeft = backsplashLeft != null && regionInitialVerticalPosition + freeHeight - MARGIN - backsplashLeft.Bounds.Height > 0;
			if ( addBacksplashLeft ) {
				var height1 = backsplashLeft.Bounds.Height + MARGIN;
				regionInitialVerticalPosition -= height1;
				// Example, ignoring MARGIN: tileHeight 600, initialY 100 and region height 300
				// give freeHeight 200. A 100 high right backsplash fits and leaves 100. A 150 high
				// left backsplash passes because 100 + 100 - 150 > 0, and it drives the position
				// to -50. freeHeight then drops to 50, verticalShift becomes 50 and the position
				// resets to 0.
				if ( regionInitialVerticalPosition < 0 ) {
					freeHeight += regionInitialVerticalPosition;
					verticalShift = -regionInitialVerticalPosition;
					regionInitialVerticalPosition = 0;
				}
			}
			var addPerpRight = addBacksplashRight && perpRight != null && freeHeight - MARGIN - perpRight.Bounds.Height > 0;
			if ( addPerpRight ) {
				freeHeight -= perpRight.Bounds.Height + MARGIN;
			}
			var addPerpLeft = addBacksplashLeft && perpLeft != null && regionInitialVerticalPosition + freeHeight - MARGIN - perpLeft.Bounds.Height > 0;
			if ( addPerpLeft ) {
				var height1 = perpLeft.Bounds.Height + MARGIN;
				regionInitialVerticalPosition -= height1;
				if ( regionInitialVerticalPosition < 0 ) {
					freeHeight += regionInitialVerticalPosition;
					verticalShift += -regionInitialVerticalPosition;
					regionInitialVerticalPosition = 0;
				}
			}
			// horizontalShift is the region width plus MARGIN less startX, and it is the amount by
			// which the reuse data moves sideways.
			horizontalShift = region.Bounds.Width + MARGIN - startX;
			var tr = AffineTransform.GetTranslateInstance(0, initialY + verticalShift);
			var offcutShape = tr.CreateTransformedArea(region.Shape);
			region.Transform.PreConcatenate(tr);
			// The existing tile area and offcuts are shifted before the region's own offcut is
			// added, so the new offcut is not moved by the same shift.
			this.ShiftReuseData(reuseData, horizontalShift, verticalShift);

			this.AddOffcut(tile, region, offcutShape, reuseData, tileArea);

			var placedBounds = offcutShape.GetBounds();
			if ( addBacksplashRight ) {
				var t1 = System.Math.Min(downLine.P1.Z, downLine.P2.Z);
				var tr2 = AffineTransform.GetTranslateInstance(Math.Max(0, downResult.Item2 - t1), offcutShape.GetBounds().MaxY + MARGIN);
				var backSplashShape = tr2.CreateTransformedArea(backsplashRight.Shape);
				backsplashRight.Transform.PreConcatenate(tr2);
				this.AddOffcut(tile, backsplashRight, backSplashShape, reuseData, tileArea);
				// placedBounds grows upward with each stacked piece, so the next piece starts one
				// MARGIN above the last one.
				placedBounds.Height = placedBounds.Height + backSplashShape.GetBounds().Height + MARGIN;
				if ( addPerpRight ) {
					var tr3 = AffineTransform.GetTranslateInstance(Math.Max(0, perpRightResult.Item2 - t1), placedBounds.MaxY + MARGIN);
					var perpShape = tr3.CreateTransformedArea(perpRight.Shape);
					perpRight.Transform.PreConcatenate(tr3);
					this.AddOffcut(tile, perpRight, perpShape, reuseData, tileArea);
					placedBounds.Height = placedBounds.Height + perpShape.GetBounds().Height + MARGIN;
				} else if ( perpRight != null ) {
					this.SetKitchenRegion(tile, perpRight);
				}
			} else if ( backsplashRight != null ) {
				this.SetKitchenRegion(tile, backsplashRight);
				if ( perpRight != null ) {
					this.SetKitchenRegion(tile, perpRight);
				}
			}
			if ( addBacksplashLeft ) {
				// The left backsplash goes one MARGIN below the region's bottom, which sits at
				// initialY + verticalShift. The left perpendicular then goes one MARGIN below the
				// backsplash.
				var tr4 = AffineTransform.GetTranslateInstance(0, initialY + verticalShift - MARGIN - backsplashLeft.Bounds.Height);
				var backSplashShape = tr4.CreateTransformedArea(backsplashLeft.Shape);
				backsplashLeft.Transform.PreConcatenate(tr4);
				this.AddOffcut(tile, backsplashLeft, backSplashShape, reuseData, tileArea);

				if ( addPerpLeft ) {
					var tr1 = AffineTransform.GetTranslateInstance(0, backSplashShape.GetBounds().Y - MARGIN - perpLeft.Bounds.Height);
					var perpShape = tr1.CreateTransformedArea(perpLeft.Shape);
					perpLeft.Transform.PreConcatenate(tr1);
					this.AddOffcut(tile, perpLeft, perpShape, reuseData, tileArea);
				} else if ( perpLeft != null ) {
					this.SetKitchenRegion(tile, perpLeft);
				}

				// When maxRemainingWidth is NaN, the strip under the stacked pieces is offered as
				// a Top rectangular offcut. The strip reaches from 0 to the tile region's X less
				// MARGIN. It is offered only when its height exceeds densityQuotient.
				if ( double.IsNaN(maxRemainingWidth) && ( regionInitialVerticalPosition > this.densityQuotient ) ) {
					var tileBounds = reuseData.TileRegion.Area.GetBounds();
					reuseData.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(0, 0, tileBounds.X - MARGIN, regionInitialVerticalPosition), TileOffcutLocationTypes.Top));
				}
			} else {
				if ( perpLeft != null ) {
					this.SetKitchenRegion(tile, perpLeft);
				}
				if ( double.IsNaN(maxRemainingWidth) ) {
					var tileBounds = reuseData.TileRegion.Area.GetBounds();
					// Without a left backsplash, the strip reaches up to one MARGIN below the
					// placed region's bottom, and there is no densityQuotient check.
					reuseData.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(0, 0, tileBounds.X - MARGIN, placedBounds.Y - MARGIN), TileOffcutLocationTypes.Top));
				}
			}

			return new Vector2D(horizontalShift, verticalShift);
		}

		/// <summary>
		/// Builds an acceptor TileRegion with an identity transform holding the area and wraps it
		/// in a FreeTileOffcut with the given transforms and main flag. The offcut is appended to
		/// reuseData.Offcuts, with the tile shape and approximateArea passed to SetAcceptorRegion.
		/// </summary>
		private void AddOffcut(Tile tile, AffineTransform transform, AffineTransform originTransform, TiledRegion tiledRegion, Area area, TileReuseDataHorizontal reuseData, double approximateArea, bool isMain) {
			var regS = new TileRegion(tile, new AffineTransform());
			regS.SetArea(area);
			regS.TiledRegion = tiledRegion;
			var tileOffcut = new FreeTileOffcut(area, isMain);
			tileOffcut.Transform = transform;
			tileOffcut.OriginTransform = originTransform;
			tileOffcut.SetAcceptorRegion(regS, area, reuseData.TileShape, approximateArea);
			reuseData.Offcuts.Add(tileOffcut);
		}

		/// <summary>
		/// Works like the other overload, but takes the tiled region and transforms from the
		/// worktop region and always marks the offcut as main.
		/// </summary>
		private void AddOffcut(Tile tile, BaseWorktopRegion region, Area area, TileReuseDataHorizontal reuseData, double approximateArea) {
			var acceptor = new TileRegion(tile, new AffineTransform());
			acceptor.SetArea(area);
			acceptor.TiledRegion = region.TiledRegion;
			var offcut = new FreeTileOffcut(area, true);
			offcut.Transform = region.Transform;
			offcut.OriginTransform = region.OriginTransform;
			offcut.SetAcceptorRegion(acceptor, area, reuseData.TileShape, approximateArea);
			reuseData.Offcuts.Add(offcut);
		}

		/// <summary>
		/// Translates the tile region's area and composes the translation into reuseData.Transform.
		/// It then rebuilds each offcut at the same index with a translated shape, keeping IsMain,
		/// TexturedRegion, OriginTransform and ApproximateArea. Every entry in Offcuts must be a
		/// FreeTileOffcut, or the cast throws InvalidCastException.
		/// </summary>
		private void ShiftReuseData(TileReuseDataHorizontal reuseData, double dx, double dy) {
			var tr = AffineTransform.GetTranslateInstance(dx, dy);
			var shiftedArea = reuseData.TileRegion.Area.CreateTransformedArea(tr);
			reuseData.TileRegion.SetArea(shiftedArea);
			reuseData.Transform.PreConcatenate(tr);
			for ( int i = reuseData.Offcuts.Count - 1; i >= 0; i-- ) {
				var freeTileOffcutB = (FreeTileOffcut)reuseData.Offcuts[i];
				var freeTileOffcutBShape = ( (Area)freeTileOffcutB.Shape ).CreateTransformedArea(tr);
				var shiftedOffcut = new FreeTileOffcut(freeTileOffcutBShape, freeTileOffcutB.IsMain);
				shiftedOffcut.TexturedRegion = freeTileOffcutB.TexturedRegion;
				var at = freeTileOffcutB.Transform;
				// The offcut's existing Transform object is composed with the shift and reused by
				// the rebuilt offcut.
				at.PreConcatenate(tr);
				shiftedOffcut.Transform = at;
				shiftedOffcut.OriginTransform = freeTileOffcutB.OriginTransform;
				freeTileOffcutB.AcceptorRegion.SetArea(freeTileOffcutBShape);
				// The acceptor region receives the shifted shape, and the shifted tile area is
				// passed as the tile shape.
				shiftedOffcut.SetAcceptorRegion(freeTileOffcutB.AcceptorRegion, freeTileOffcutBShape, shiftedArea, freeTileOffcutB.ApproximateArea);
				reuseData.Offcuts.RemoveAt(i);
				reuseData.Offcuts.Insert(i, shiftedOffcut);
			}
		}

		/// <summary>
		/// Returns the first line in list order, other than reference itself, whose direction is
		/// parallel or opposite to it within 0.01 of an absolute cosine of 1. It returns null when
		/// no line qualifies.
		/// </summary>
		private StreightLine3D FindParallelLine(List<StreightLine3D> lines, StreightLine3D reference) {
			Vector3D v1 = reference.Vector;
			v1.Normalize();
			foreach ( var line in lines ) {
				if ( !ReferenceEquals(reference, line) ) {
					Vector3D v2 = line.Vector;
					v2.Normalize();
					if ( Math.Abs(Math.Abs(v1 * v2) - 1) < 0.01 ) {
						return line;
					}
				}
			}
			return null;
		}

	}
}
