/*
 * Snaps one face of a standard mural to the tile grid of the tiled regions laid on that face, by
 * moving the mural and changing its width, thickness or height. DoCommand chooses a path by which
 * face was given: a side, a long face (front or back), or the top. Each path marks as free every
 * neighbouring face whose main region is not fully connected, uses FindTiledRegions to find a
 * tiled region near each free edge, and uses ComputeFittedBounds to get snapped bounds, limited by
 * MaxFitDistance. It then compares those bounds with the current ones and adds translate, size and
 * tiling-origin commands to one CumulativeCommand, invoked with undo.
 */
namespace ApertureCommands
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using DralaVan;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Datamodel.Regions;
    using Priteza.Framework.Command;
    using static Priteza.Framework.Get;
    using Priteza.Framework.UI;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom3D;

    /// <summary>
    /// Holds the face chosen at construction; every fitting path reads the mural back from
    /// targetFace.Construction.
    /// </summary>
    public class FitFaceToTileGridCommand : MuralCommandBase2
    {
        ConstructionFace targetFace;

        /// <summary>
        /// The guards throw ArgumentNullException when the face or its Construction is null, and
        /// ArgumentException when the construction is not a StandardMural, so the casts to
        /// StandardMural later in the class cannot fail.
        /// </summary>
        public FitFaceToTileGridCommand(ConstructionFace muralFace) : base(CommandsStrings.FIT_TO_TILE_GRID)
        {
            if (muralFace?.Construction == null)
            {
                throw new ArgumentNullException(nameof(muralFace));
            }
            if(!(muralFace.Construction is StandardMural))
            {
                throw new System.ArgumentException();
            }
            targetFace = muralFace;
        }

        /// <summary>
        /// Read from the current user settings on each access; any single edge adjustment whose
        /// distance exceeds this value is dropped and that edge keeps its place.
        /// </summary>
        double MaxFitDistance=>PritezaSettings.CurrentUserSettings.MaxDistanceToFitTileGrid;
        /// <summary>
        /// Returns Command.DoNothing when CanFit rejects the face or when the face is none of the
        /// five handled ones, for example the bottom.
        /// </summary>
        protected override Command DoCommand()
        {
            if (!CanFit(targetFace)) { return Command.DoNothing; }
            var mural = (StandardMural)targetFace.Construction;
            if(targetFace==mural.LeftSide||targetFace==mural.RightSide)
            {
                return FitSideFace();
            }
            else if (targetFace == mural.BackSide || targetFace == mural.FrontSide)
            {
                return FitLongFace();
            }
            else if(targetFace== mural.TopFace)
            {
                return FitTopFace();
            }
            return Command.DoNothing;
        }
        /// <summary>
        /// For a side face, Xa is the edge next to the back face on the left side and next to the
        /// front face on the right side; Xb is the opposite edge. An edge is probed only when that
        /// neighbouring face is not fully connected.
        /// </summary>
        Command FitSideFace()
        {
            var mural = (StandardMural)targetFace.Construction;
            var isLeft = targetFace == mural.LeftSide;
            var backConnected = mural.BackSide.Surface.MainRegion.IsFullConnected();
            var frontConnected = mural.FrontSide.Surface.MainRegion.IsFullConnected();
            var topConnected = mural.TopFace.Surface.MainRegion.IsFullConnected();
            // Fixed to true, so the bottom edge (Z) is never searched for side faces.
            var bottomConnected = true;
            var command = new CumulativeCommand(this.Description);
            FindTiledRegions(targetFace, isLeft ? !backConnected : !frontConnected, isLeft ? !frontConnected : !backConnected, !topConnected, !bottomConnected, out TiledRegion regionXa, out TiledRegion regionXb, out TiledRegion regionY, out TiledRegion regionZ);
            var fitted = ComputeFittedBounds(targetFace, regionXa, regionXb, regionY, regionZ);
            var current = targetFace.Surface.MainRegion.FullArea.GetBounds();
            // A positive value means the face's outer edge moves outward. On the left side it is
            // the change of MinX; on the right side the MaxX change is mirrored. For example,
            // current.MaxX 200 and fitted.MaxX 195 give a shift of 5.
            var shift = isLeft ? fitted.MinX - current.MinX : current.MaxX - fitted.MaxX;
            // The mural is moved only when a tiled region was found at the Xa edge, because only
            // that edge's fit changes the position.
            if (regionXa != null && Math.Abs(shift) > 0)
            {
                // Moves the mural along its own local Y axis, turned into plan coordinates by its
                // 2D matrix. A side face's horizontal extent runs along that axis.
                var offset = ((RoomElement)mural).GetMatrix2D().Transform(Vector2D.OrtY);
                offset *= shift;
                Vector3D vect = new Vector3D(offset, 0);
                command.Add(new TranslateElementsCommand("SetDistanceY", new List<RoomElement> { mural }, vect, WorkModes.MURALS, false));
                if (isLeft)
                {
                    // Offsets the tiling origin by the negative of the shift, the same amount the
                    // mural moves.
                    Point2D p2d = regionXa.StartingPoint - new Vector2D(shift, 0);
                    command.Add(new SetTilingOriginCommand(regionXa, p2d));
                }
            }
            // For a side face, the fitted width of the face becomes the mural's thickness.
            if (Math.Abs(fitted.Width - current.Width) > 0)
            {
                command.Add(new SetThicknessCommand("SetThickness", mural, fitted.Width));
                // On the right side the origin correction is made here instead, using the change
                // of MinX, which ComputeFittedBounds moves when it fits the Xa edge.
                if (!isLeft && regionXa != null)
                {
                    Point2D p2d = regionXa.StartingPoint - new Vector2D(fitted.MinX - current.MinX, 0);
                    command.Add(new SetTilingOriginCommand(regionXa, p2d));
                }
            }
            // Side faces change height whenever the fitted height differs. Unlike FitLongFace,
            // there is no check on the top face.
            if (Math.Abs(fitted.Height - current.Height) > 0)
            {
                command.Add(new SetHeightCommand("SetHeight", mural, fitted.Height));
            }
            return command.InvokeWithUndo(true);
        }
        /// <summary>
        /// Same steps as FitSideFace, but the edges map to the left and right faces, the move runs
        /// along the mural's local X axis, and the fitted width sets the mural's width rather than
        /// its thickness.
        /// </summary>
        Command FitLongFace()
        {
            var mural = (StandardMural)targetFace.Construction;
            var isFront = targetFace == mural.FrontSide;
            var leftConnected = mural.LeftSide.Surface.MainRegion.IsFullConnected();
            var rightConnected = mural.RightSide.Surface.MainRegion.IsFullConnected();
            var topConnected = mural.TopFace.Surface.MainRegion.IsFullConnected();
            // Fixed to true, so the bottom edge is never searched for long faces either.
            var bottomConnected = true;
            var command = new CumulativeCommand(this.Description);
            FindTiledRegions(targetFace, isFront ? !leftConnected : !rightConnected, isFront ? !rightConnected : !leftConnected, !topConnected, !bottomConnected, out TiledRegion regionXa, out TiledRegion regionXb, out TiledRegion regionY, out TiledRegion regionZ);
            var fitted = ComputeFittedBounds(targetFace, regionXa, regionXb, regionY, regionZ);
            var current = targetFace.Surface.MainRegion.FullArea.GetBounds();
            var shift = isFront ? fitted.MinX - current.MinX : current.MaxX - fitted.MaxX;
            if (regionXa != null && Math.Abs(shift) > 0)
            {
                var offset = ((RoomElement)mural).GetMatrix2D().Transform(Vector2D.OrtX);
                offset *= shift;
                Vector3D vect = new Vector3D(offset, 0);
                command.Add(new TranslateElementsCommand("SetDistanceX", new List<RoomElement> { mural }, vect, WorkModes.MURALS, false));
                if (isFront)
                {
                    Point2D p2d = regionXa.StartingPoint - new Vector2D(shift, 0);
                    command.Add(new SetTilingOriginCommand(regionXa, p2d));
                }
            }
            if (Math.Abs(fitted.Width - current.Width) > 0)
            {
                command.Add(new SetWidthCommand("SetWidth", mural, fitted.Width));
                if (!isFront && regionXa != null)
                {
                    Point2D p2d = regionXa.StartingPoint - new Vector2D(fitted.MinX - current.MinX, 0);
                    command.Add(new SetTilingOriginCommand(regionXa, p2d));
                }
            }
            // Height is changed only when the top face is not fully connected. Otherwise the top
            // edge was not probed, so regionY is null and the fitted height equals the current one
            // anyway.
            if (!topConnected && Math.Abs(fitted.Height - current.Height) > 0)
            {
                command.Add(new SetHeightCommand("SetHeight", mural, fitted.Height));
            }
            return command.InvokeWithUndo(true);
        }
        /// <summary>
        /// For the top face, every side can be probed: left and right drive the X edges, and back
        /// and front drive the Y (MaxY) and Z (MinY) edges. Both X and Y shifts use the MinX and
        /// MinY changes directly, without mirroring.
        /// </summary>
        Command FitTopFace()
        {
            var mural = (StandardMural)targetFace.Construction;
            var backConnected = mural.BackSide.Surface.MainRegion.IsFullConnected();
            var frontConnected = mural.FrontSide.Surface.MainRegion.IsFullConnected();
            var leftConnected = mural.LeftSide.Surface.MainRegion.IsFullConnected();
            var rightConnected = mural.RightSide.Surface.MainRegion.IsFullConnected();
            var command = new CumulativeCommand(this.Description);
            FindTiledRegions(targetFace, !leftConnected, !rightConnected, !backConnected, !frontConnected, out TiledRegion regionXa, out TiledRegion regionXb, out TiledRegion regionY, out TiledRegion regionZ);
            var fitted = ComputeFittedBounds(targetFace, regionXa, regionXb, regionY, regionZ);
            var current = targetFace.Surface.MainRegion.FullArea.GetBounds();
            var shiftX = fitted.MinX - current.MinX;
            var shiftY = fitted.MinY - current.MinY;
            // Each axis moves and re-anchors only the region found at its low edge: regionXa for
            // X, and regionY for the Y translation, even though the MinY change comes from the Z
            // edge fit.
            if (regionXa != null && Math.Abs(shiftX) > 0)
            {
                var offset = ((RoomElement)mural).GetMatrix2D().Transform(Vector2D.OrtX);
                offset *= shiftX;
                Vector3D vect = new Vector3D(offset, 0);
                command.Add(new TranslateElementsCommand("SetDistanceX", new List<RoomElement> { mural }, vect, WorkModes.MURALS, false));
                Point2D p2d = regionXa.StartingPoint - new Vector2D(shiftX, 0);
                command.Add(new SetTilingOriginCommand(regionXa, p2d));
            }
            if (regionY != null && Math.Abs(shiftY) > 0)
            {
                var offset = ((RoomElement)mural).GetMatrix2D().Transform(Vector2D.OrtY);
                offset *= shiftY;
                Vector3D vect = new Vector3D(offset, 0);
                command.Add(new TranslateElementsCommand("SetDistanceY", new List<RoomElement> { mural }, vect, WorkModes.MURALS, false));
                // The correction subtracts shiftY from the origin's Y component, matching the X
                // case above.
                Point2D p2d = regionY.StartingPoint - new Vector2D(0, shiftY);
                command.Add(new SetTilingOriginCommand(regionY, p2d));
            }
            if (Math.Abs(fitted.Width - current.Width) > 0)
            {
                command.Add(new SetWidthCommand("SetWidth", mural, fitted.Width));
            }
            // The top face's vertical extent in plan is the mural's thickness, so its fitted
            // height is applied through SetThicknessCommand.
            if (Math.Abs(fitted.Height - current.Height) > 0)
            {
                command.Add(new SetThicknessCommand("SetThickness", mural, fitted.Height));
            }
            return command.InvokeWithUndo(true);
        }
        /// <summary>
        /// Fitting is allowed only for a master main region that has a full area and no slave
        /// regions; otherwise DoCommand does nothing.
        /// </summary>
        bool CanFit(ConstructionFace face)
        {
            if (face?.Surface?.MainRegion?.FullArea == null)
            {
                return false;
            }
            if (!face.Surface.MainRegion.IsMaster)
            {
                return false;
            }
            if (face.Surface.MainRegion.Slaves.Count > 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Every out region starts as null and stays null unless its edge was requested and a
        /// qualifying region covers that edge's probe point.
        /// </summary>
        void FindTiledRegions(ConstructionFace face, bool checkXa, bool checkXb, bool checkY, bool checkZ, out TiledRegion tiledRegionXa, out TiledRegion tiledRegionXb, out TiledRegion tiledRegionY, out TiledRegion tiledRegionZ)
        {
            tiledRegionXa = null;
            tiledRegionXb = null;
            tiledRegionY = null;
            tiledRegionZ = null;
            // With no edge requested there is nothing to search, and the face bounds are not read.
            if (!checkXa && !checkXb && !checkY && !checkZ) { return; }
            var bounds = face.Surface.MainRegion.FullArea.GetBounds();
            // Each probe point lies 1 unit inside its edge, at the middle of the other axis.
            // Example: bounds 0..300 by 0..100 put Xa at (1, 50) and Y at (150, 99).
            var margin = 1.0;
            var pntXa = checkXa ? new Point2D(bounds.MinX + margin, bounds.CenterY) : Point2D.NaN;
            var pntXb = checkXb ? new Point2D(bounds.MaxX - margin, bounds.CenterY) : Point2D.NaN;
            var pntY = checkY ? new Point2D(bounds.CenterX, bounds.MaxY - margin) : Point2D.NaN; ;
            var pntZ = checkZ ? new Point2D(bounds.CenterX, bounds.MinY + margin) : Point2D.NaN; ;
            // The first qualifying region in hierarchy order that contains a probe point claims
            // it. Later regions cannot replace it.
            foreach (var region in face.Surface.MainRegion.RegionsInHiererhy)
            {
                // Skipped: non-tiled regions, regions without an area, and regions that have no
                // tile regions.
                if (!(region is TiledRegion tiledRegion) || tiledRegion.Area == null || tiledRegion.TileRegions.Count == 0) { continue; }
                SizeF tileSize = tiledRegion.TileSize;
                SizeF rotatedSize = tiledRegion.SizeOfRotatedTileWithJoints;
                // A region qualifies only when its tile width is within 1 unit of either the width
                // or the height of its rotated tile size with joints.
                if (Math.Abs(tileSize.Width - rotatedSize.Width) < 1 || Math.Abs(tileSize.Width - rotatedSize.Height) < 1)
                {
                    if (checkXa && tiledRegionXa == null && tiledRegion.Area.Contains(pntXa)) { tiledRegionXa = tiledRegion; }
                    if (checkXb && tiledRegionXb == null && tiledRegion.Area.Contains(pntXb)) { tiledRegionXb = tiledRegion; }
                    if (checkY && tiledRegionY == null && tiledRegion.Area.Contains(pntY)) { tiledRegionY = tiledRegion; }
                    if (checkY && tiledRegionY == null && tiledRegion.Area.Contains(pntY)) { tiledRegionY = tiledRegion; }
                    if (checkZ && tiledRegionZ == null && tiledRegion.Area.Contains(pntZ)) { tiledRegionZ = tiledRegion; }
                    if (checkXa && tiledRegionXa == null) { continue; }
                    if (checkXb && tiledRegionXb == null) { continue; }
                    if (checkY && tiledRegionY == null) { continue; }
                    if (checkZ && tiledRegionZ == null) { continue; }
                    // Stops once every requested edge has a region. If the list runs out first,
                    // the edges not yet found stay null.
                    return;
                }
            }
        }
        /// <summary>
        /// Fits edges in a fixed order: Xa (MinX), Xb (MaxX), Z (MinY), then Y (MaxY). Xb and Y
        /// measure the new size from the MinX or MinY already set by the Xa or Z step. Extra edge
        /// areas are always looked up at points on the original rectangle.
        /// </summary>
        Rectangle2D ComputeFittedBounds(ConstructionFace face, TiledRegion tiledRegionXa, TiledRegion tiledRegionXb, TiledRegion tiledRegionY, TiledRegion tiledRegionZ)
        {
            var bounds = face.Surface.MainRegion.FullArea.GetBounds();
            var original = new Rectangle2D(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            if (tiledRegionXa != null)
            {
                // Along X, the grid step is the rotated tile's width with joints. The span
                // subtracts the inner joint to give the step between tiles.
                var tileSize = tiledRegionXa.SizeOfRotatedTileWithJoints.Width;
                var innerJoint = tiledRegionXa.JointSettings.CalculateInnerJoint(tiledRegionXa.TilingSchema.MainTile);
                var range = ApertureFitCommand.GetTileRange(tiledRegionXa, bounds.MinX, innerJoint, tileSize);
                var low = range.Item1;
                var high = range.Item2;
                // When the edge has an extra area, the edge offset becomes minus that area's
                // depth; otherwise it is the outer joint.
                var extra = FindEdgeExtraArea(face, original.MinX, original.CenterY);
                var span = tileSize - innerJoint;
                var overhang = bounds.MinX - low;
                var minX = bounds.MinX;
                var outerJoint = tiledRegionXa.JointSettings.CalculateOuterJoint(tiledRegionXa.TilingSchema.MainTile);
                var edgeOffset = extra == null ? outerJoint : -extra.Depth;
                // Goes to the next grid line only if the edge is more than half a span past low
                // and the face is wide enough. Example: span 58, MinX 100, low 90, outer joint 3
                // gives an overhang of 10, so minX is 87.
                if (overhang > span / 2 && bounds.Width > span - overhang)
                {
                    minX = high + innerJoint - edgeOffset;
                }
                else
                {
                    minX = low - edgeOffset;
                }
                // MaxX stays fixed: moving MinX by delta changes the width by -delta. In the
                // example, delta is -13 and the width grows by 13.
                var delta = minX - bounds.MinX;
                if (Math.Abs(delta) <= MaxFitDistance)
                {
                    bounds.X = minX;
                    bounds.Width -= delta;
                }
            }
            if (tiledRegionXb != null)
            {

                var outerJoint = tiledRegionXb.JointSettings.CalculateOuterJoint(tiledRegionXb.TilingSchema.MainTile);
                var innerJoint = tiledRegionXb.JointSettings.CalculateInnerJoint(tiledRegionXb.TilingSchema.MainTile);
                var tileSize = tiledRegionXb.SizeOfRotatedTileWithJoints.Width;
                var range = ApertureFitCommand.GetTileRange(tiledRegionXb, bounds.MaxX, innerJoint, tileSize);
                var low = range.Item1;
                var high = range.Item2;
                var extra = FindEdgeExtraArea(face, original.MaxX, original.CenterY);
                var span = tileSize - innerJoint;
                // Here low and high are measured around the current MaxX, and the branches below
                // work out an absolute end coordinate.
                var overhang = bounds.MaxX - low;
                var newSize = bounds.Width;
                var edgeOffset = extra == null ? outerJoint : -extra.Depth;
                if (overhang < span / 2)
                {
                    // minSize is one span plus the edge offset at both ends. It keeps the snapped
                    // face from getting shorter than one whole tile with its edges.
                    var minSize = span + 2 * edgeOffset;
                    // Pulls the end back to the last line before MaxX. If that leaves less than
                    // minSize from MinX, the next line is used instead.
                    if (overhang < bounds.Width) { newSize = low - innerJoint + edgeOffset; }
                    if (newSize - bounds.MinX < minSize) { newSize = high + edgeOffset; }
                }
                else
                {
                    newSize = high + edgeOffset;
                }
                // Converts the end coordinate into a width measured from the possibly refitted
                // MinX.
                newSize -= bounds.MinX;
                if (Math.Abs(bounds.Width - newSize) <= MaxFitDistance) { bounds.Width = newSize; }
            }
            if (tiledRegionZ != null)
            {
                // Vertically the grid step is the rotated tile's height with joints, and the range
                // comes from the vertical variant of the tile-range lookup.
                var tileSize = tiledRegionZ.SizeOfRotatedTileWithJoints.Height;
                var innerJoint = tiledRegionZ.JointSettings.CalculateInnerJoint(tiledRegionZ.TilingSchema.MainTile);
                var outerJoint = tiledRegionZ.JointSettings.CalculateOuterJoint(tiledRegionZ.TilingSchema.MainTile);
                var range = ApertureFitCommand.GetTileRangeVertical(tiledRegionZ, bounds.MinY, innerJoint, tileSize);
                var low = range.Item1;
                var high = range.Item2;
                var extra = FindEdgeExtraArea(face, original.CenterX, original.MinY);
                var span = tileSize - innerJoint;
                // Mirrors the Xa rule on MinY: the edge moves to the next line only if it
                // overhangs more than half a span and the face is tall enough. MaxY stays fixed.
                var overhang = bounds.MinY - low;
                var minY = bounds.MinY;
                var edgeOffset = extra == null ? outerJoint : -extra.Depth;
                if (overhang > span / 2 && bounds.Height > span - overhang)
                {
                    minY = high + innerJoint - edgeOffset;
                }
                else
                {
                    minY = low - edgeOffset;
                }
                var delta = minY - bounds.MinY;
                if (Math.Abs(delta) <= MaxFitDistance)
                {
                    bounds.Y = minY;
                    bounds.Height -= delta;
                }
            }
            // Mirrors the Xb rule on MaxY, measuring the new height from the MinY that the Z step
            // may have moved.
            if (tiledRegionY != null)
            {
                var tileSize = tiledRegionY.SizeOfRotatedTileWithJoints.Height;
                var innerJoint = tiledRegionY.JointSettings.CalculateInnerJoint(tiledRegionY.TilingSchema.MainTile);
                var outerJoint = tiledRegionY.JointSettings.CalculateOuterJoint(tiledRegionY.TilingSchema.MainTile);
                var range = ApertureFitCommand.GetTileRangeVertical(tiledRegionY, bounds.MaxY, innerJoint, tileSize);
                var low = range.Item1;
                var high = range.Item2;
                var extra = FindEdgeExtraArea(face, original.CenterX, original.MaxY);
                var span = tileSize - innerJoint;
                var overhang = bounds.MaxY - low;
                var newSize = bounds.Height;
                var edgeOffset = extra == null ? outerJoint : -extra.Depth;
                if (overhang < span / 2)
                {
                    var minSize = span + 2 * edgeOffset;
                    if (overhang < bounds.Height) { newSize = low - innerJoint + edgeOffset; }
                    if (newSize - bounds.MinY < minSize) { newSize = high + edgeOffset; }
                }
                else
                {
                    newSize = high + edgeOffset;
                }
                newSize -= bounds.MinY;
                if (Math.Abs(bounds.Height - newSize) <= MaxFitDistance) { bounds.Height = newSize; }
            }
            return bounds;
        }
        /// <summary>
        /// Delegates to ApertureFitCommand.FindEdgeExtraArea. In this class, a and b are always an
        /// x then a y coordinate of a point on an edge of the face.
        /// </summary>
        EdgeExtraArea FindEdgeExtraArea(ConstructionFace face, double a, double b)
        {
            return ApertureFitCommand.FindEdgeExtraArea(face, a, b);
        }
    }
}
