/*
 * Joins pairs of matching regions near a straight or straight-edge border on a surface. DoCommand
 * first shifts the regions in the border area along the reversed border normal by the border
 * height, recording their old positions. It then replaces each matching pair with one region
 * covering both areas, inserted where the first of them sat. Finally it may promote the first
 * union to fill region when the fill's area is empty. The recorded positions, removed regions and
 * old fill all go into one CompositeEditUndoCommand.
 */
using System;
using System.Collections.Generic;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Framework.Command;

namespace ApertureCommands {
    using Priteza.Datamodel.Details.Common;
    using Priteza.Datamodel.Tiles;
    using Priteza.Datamodel.Tiling;
    using Priteza.Framework.ModuleCommunications;

    sealed class UniteRegionsCommand : Command {
        /// <summary>
        /// Exactly one of the two border properties is set, depending on the constructor.
        /// </summary>
        public UniteRegionsCommand(Surface surface, StraightBorder border)
            : base("Unite Regions::internal") {
            this.Surface = surface;
            this.StraightBorder = border;
        }

        public UniteRegionsCommand(Surface surface, StraightEdgeBorder border)
            : base("Unite Regions::internal") {
            this.Surface = surface;
            this.EdgeBorder = border;
        }

        Surface Surface { get; }

        /// <summary>
        /// Returns the edge border when present, else the straight border.
        /// </summary>
        FreeBorderRegion Border {
            get {
                return (FreeBorderRegion)this.EdgeBorder ?? this.StraightBorder;
            }
        }

        StraightBorder StraightBorder { get; }

        StraightEdgeBorder EdgeBorder { get; }

        /// <summary>
        /// The normal here, and the line in GetLine, come from whichever border was given, in the
        /// same order as Border.
        /// </summary>
        private Vector2D GetVector() {
            if (this.EdgeBorder != null) {
                return ((EdgeBorder)this.EdgeBorder).GetNormal();
            }

            return this.StraightBorder.GetNormal();
        }

        private Line2D GetLine() {
            if (this.EdgeBorder != null) {
                return this.EdgeBorder.GetLine();
            }

            return this.StraightBorder.GetLine();
        }

        protected override Command DoCommand() {
            List<Tuple<TiledRegion, Point2D>> startingPointStorage;
            List<Tuple<Region, Vector2D>> moveingStorage;
            // States are stored, and regions moved, before the pairs are searched.
            this.StoreStates(out startingPointStorage, out moveingStorage);

            var areaStorage = new List<Tuple<Region, Area>>();

            var containerRegions = new List<Tuple<Region, ContainerRegion, int>>();

            var regionsInBorder = StraightBorderCommand.FindRegionsNearArea(this.Border, this.Surface);

            List<Region> unionsRegions = new List<Region> ();

            // Each region is compared with every later one. After the first match the inner loop
            // stops, so a region starts at most one union in its turn.
            for (int i = 0; i < regionsInBorder.Count - 1; i++) {
                Region region = regionsInBorder[i];
                if (region.Surface == null) {
                    continue;
                }

                for (int j = i + 1; j < regionsInBorder.Count; j++) {
                    Region other = regionsInBorder[j];
                    if (other.Surface == null) {
                        continue;
                    }

                    if (this.RegionsAreEqual(region, other)) {
                        Region newRegion = this.CreateUnion(region, other);

                        unionsRegions.Add(newRegion);

                        // The union goes to the first region's parent when that region is in its
                        // cosmetic list, else to the other's.
                        int regionIndex = region.ParentRegion.CosmeticRegions.IndexOf(region);
                        int otherIndex = other.ParentRegion.CosmeticRegions.IndexOf(other);

                        ContainerRegion parent = null;
                        int insertIndex = -1;

                        if (regionIndex >= 0) {
                            parent = region.ParentRegion;
                            insertIndex = regionIndex;
                        }
                        else if (otherIndex >= 0) {
                            parent = other.ParentRegion;
                            insertIndex = otherIndex;
                        }

                        // With neither region listed, the inner loop ends without replacing
                        // anything.
                        if (parent == null) {
                            break;
                        }

                        // Each removed region is recorded with its parent and former index for the
                        // undo command.
                        if (regionIndex >= 0) {
                            containerRegions.Add (new Tuple<Region, ContainerRegion, int> (region, region.ParentRegion, regionIndex));
                            region.ParentRegion.CosmeticRegions.Remove(region);
                        }

                        if (otherIndex >= 0) {
                            containerRegions.Add (new Tuple<Region, ContainerRegion, int> (other, other.ParentRegion, otherIndex));
                            other.ParentRegion.CosmeticRegions.Remove(other);
                        }

                        // Example: with region at index 2 and other at index 5 of the same parent,
                        // both are removed and the union is inserted at index 2, where region was.
                        parent.CosmeticRegions.Insert(insertIndex, newRegion);
                        ChangeManager.Invalidate(parent.Surface, ChangeAspect.Geometry);

                        break;
                    }
                }
            }

            Region fillRegion = this.ChangeFill(unionsRegions);

            return new CompositeEditUndoCommand(
                this,
                this.Surface,
                moveingStorage,
                startingPointStorage,
                unionsRegions,
                areaStorage,
                containerRegions,
                fillRegion);
        }

        /// <summary>
        /// When the fill's area is empty and the first union is not a fill region, that union
        /// leaves its cosmetic list and becomes the fill. The old fill is returned either way, for
        /// the undo.
        /// </summary>
        Region ChangeFill(List<Region> newRegions) {
            Region oldFillRegion = this.Surface.MainRegion.FillRegion;

            if (this.Surface.MainRegion.FillRegion.Area.IsEmpty() &&
                newRegions.Count > 0 &&  !newRegions[0].IsFillRegion) {

                Region newFill = newRegions[0];
                newFill.ParentRegion.CosmeticRegions.Remove(newFill);
                this.Surface.MainRegion.FillRegion = newRegions[0];
            }

            return oldFillRegion;
        }

        /// <summary>
        /// Example: normal (0, 1) and height 20 give a shift of (0, -20). Fill tiled regions only
        /// shift their starting point. Other regions go through
        /// BorderHelper.CalculateRegionTranslations, and its translation lists are appended for the
        /// undo.
        /// </summary>
        void StoreStates(
            out List<Tuple<TiledRegion, Point2D>> startingPointStorage,
            out List<Tuple<Region, Vector2D>> moveingStorage) {

            startingPointStorage = new List<Tuple<TiledRegion, Point2D>>();
            moveingStorage = new List<Tuple<Region, Vector2D>>();

            Vector2D vector = this.GetVector() * -1.0;

            double vectorLength = this.Border.GetHeight();

            foreach (Region element in BorderHelper.GetRegionsInBorderArea(this.Surface, this.Border, this.GetVector(), this.GetLine())) {
                if (element.IsFillRegion) {
                    TiledRegion tiledRegion = element as TiledRegion;
                    if (tiledRegion != null) {
                        startingPointStorage.Add(new Tuple<TiledRegion, Point2D>(tiledRegion, tiledRegion.StartingPoint));

                        tiledRegion.StartingPoint += (vector * vectorLength);
                    }
                }
                else {
                    List<Tuple<Region, Vector2D>> mv;
                    List<Tuple<TiledRegion, Point2D>> ts;
                    bool isConvex = this.Border.CreatingType == CreatingTypes.Convex;

                    BorderHelper.CalculateRegionTranslations(this.GetLine(), isConvex, element, vector, vectorLength, 0.0, out mv, out ts);

                    moveingStorage.AddRange(mv);
                    startingPointStorage.AddRange(ts);
                }
            }
        }

        /// <summary>
        /// Regions match only when they have the same runtime type and Equals holds.
        /// </summary>
        bool RegionsAreEqual(Region region1, Region region2) {
            if (region1.GetType() != region2.GetType()) {
                return false;
            }

            if (!region1.Equals(region2)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clones one region of the pair and gives it the union of both full areas, falling back to
        /// Area.
        /// </summary>
        Region CreateUnion(Region region1, Region region2) {
            Area area1 = region1.FullArea ?? region1.Area;
            Area area2 = region2.FullArea ?? region2.Area;
            
            Area unionArea = new Area();
            unionArea.Add(area1);
            unionArea.Add(area2);
            
            // Only a result of -1, after the sign flip for concave borders, clones region1; any
            // other value clones region2.
            int posToLine = GetLine().RelativeCCW(area1.GetBounds().Center);
            if (this.Border.Orientation == CreatingTypes.Concave) {
                posToLine *= -1;
            }

            Region union = posToLine == -1
                ? region1.Clone()
                : region2.Clone();

            union.FullArea = unionArea;
            return union;
        }

        public Command RunCommand() {
            return this.DoCommand();
        }
    }
}
