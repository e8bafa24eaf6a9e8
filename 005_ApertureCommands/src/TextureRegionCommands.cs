/*
 * Replaces a region of a FilledRegion by a TexturedRegion carrying a region material, and returns
 * a RegionFillCommand that undoes it.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Materials;
using DralaVan;
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public sealed partial class TextureRegionCommand : Command
		{
            readonly RegionMaterial material;
            readonly Region region;
            readonly AffineTransform transform;


        /// <summary>
        /// Each constructor clones the material, so the command keeps its own copy.
        /// </summary>
        public TextureRegionCommand(RegionMaterial material): base(CommandsStrings.TEXTURE_THE_REGION)
        {
            this.material = (RegionMaterial)material.Clone();
        }

        public TextureRegionCommand(RegionMaterial material, Region region): base(CommandsStrings.TEXTURE_THE_REGION)
        {
            this.material = (RegionMaterial)material.Clone();
            this.region = region;
        }

        public TextureRegionCommand(RegionMaterial material, AffineTransform transform) :
            this(material)
             => this.transform = transform;
        /// <summary>
        /// Chains through the material-and-transform constructor, then sets the region.
        /// </summary>
        public TextureRegionCommand(RegionMaterial material, Region region, AffineTransform transform) :
            this(material, transform)
            => this.region = region;

        RegionMaterial Material => material;
        Region Region => region;
        bool IsFillRegion { get; set; }
        internal Command RunInternal() => DoCommand();
        public Command Run() => DoCommand();

        /// <summary>
        /// Replaces the region (without one, the current region) by a region textured with the
        /// material, placed by the transform when one is given. Objects standing on tiles that
        /// go away are moved back by the tile thickness. Undo puts the old region and the
        /// objects back; redo runs this again.
        /// </summary>
        protected override Command DoCommand()
        {
            // Without a target, a material or a FilledRegion parent, there is nothing to replace.
            Region target = Region ?? RegionCommands.CurrentRegion;
            FilledRegion filledRegion = target?.ParentRegion as FilledRegion;
            if (target == null || Material == null || filledRegion == null)
                return DoNothing;

            IsFillRegion = target == filledRegion.FillRegion;
            // A region that is neither the parent's fill region nor in its cosmetic list is not
            // replaced, matching the check in RegionReplacer.
            if (!IsFillRegion && filledRegion.CosmeticRegions.IndexOf(target) == -1)
                return DoNothing;

            // The material is cloned again on each run, so every new region gets its own instance.
            TexturedRegion texturedRegion = new TexturedRegion((RegionMaterial)Material.Clone());
            // Region type and allocation type carry over from a visible region.
            if (target is VisibleRegion visibleRegion)
            {
                texturedRegion.RegionType = visibleRegion.RegionType;
                texturedRegion.AllocationType = visibleRegion.AllocationType;
            }
            if (transform != null)
                texturedRegion.UVTransform = transform;

            RegionReplacer.ReplaceFillRegion(target, texturedRegion, filledRegion);

            Surface surface = filledRegion.Surface;
            List<Tuple<RoomObject, Point3D>> movedObjects = null;
            // Objects are relocated only for a tiled region with a main tile, on a surface of the
            // current room. The textured region's area, or its full area when that is null, bounds
            // the relocation.
            if (target is TiledRegion tiledRegion && tiledRegion.TilingSchema?.MainTile != null && surface?.Room != null && surface.Room == Get.CurRoom)
            {
                Area area = texturedRegion.Area ?? texturedRegion.FullArea;
                if (area != null && !area.IsEmpty())
                    movedObjects = TileRegionCommand.RelocateObjectsOnSurface(surface, area, 0f, tiledRegion.TilingSchema.MainTile.Thickness);
            }

            ChangeManager.Invalidate(surface, ChangeAspect.Regions);
            TileRegionCommand.UpdateShowerSides(surface);
            // movedObjects stays null when nothing was relocated; the fill command receives it
            // together with both regions and their parent.
            return new RegionFillCommand(this, target, texturedRegion, filledRegion, movedObjects);
        }
    }
}
