/*
 * Places a skirting strip along a surface. Any existing skirting region among the main region's
 * cosmetic regions is removed first. A skirting region built from the given tile, with every joint
 * gap set to zero, is then inserted at the front of the cosmetic regions. That region is cached in
 * a field, so running the command again reinserts the same object instead of building a new one.
 * The returned command holds the removal of the old skirting and a command that removes the new
 * one.
 */
namespace ApertureCommands
{
    using System;

    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Tiles;
    using Priteza.Datamodel.Tiling;
    using Priteza.Geom2D.Shapes;
    using static Priteza.Framework.Get;

    public sealed class SkirtingCommand : Command
    {
        private Surface surface;
        private Tile tile;
        private SkirtingRegion skirtingRegion;
        public SkirtingCommand(String desc, Surface surface, Tile tile)
            : base(desc)
        {
            if (surface == null)
                throw new ArgumentNullException("surface");
            if (tile == null)
                throw new ArgumentNullException("skirtingTile");

            this.surface = surface;
            this.tile = tile;
        }

        Surface Surface
        {
            get { return this.surface; }
        }

        Tile EdgeTile
        {
            get { return this.tile; }
        }

        protected override Command DoCommand()
        {
            SkirtingRegion ownRegion = null;

            // Only the first skirting region found is removed; any later ones are left in place.
            foreach (Region item in Surface.MainRegion.CosmeticRegions)
            {
                SkirtingRegion skirtingRegion = item as SkirtingRegion;
                if (skirtingRegion != null)
                {
                    ownRegion = skirtingRegion;
                    break;
                }
            }

            CumulativeCommand undoCommand = new CumulativeCommand(this.Description);
            if (ownRegion != null)
                undoCommand.Insert(new RemoveSkirtingCommand("!", ownRegion).Execute());

            // On a repeated run, the region created by the first run is put back unchanged.
            if (this.skirtingRegion != null)
            {
                Surface.MainRegion.CosmeticRegions.Insert(0, this.skirtingRegion);
            }
            else
            {
                SimpleSchema tilingSchema = new SimpleSchema(EdgeTile);
                JointSettings jointSettings = JointSelector.CreateJointSettings();
                jointSettings.InsideExtraJoint = 0;
                jointSettings.InsideJointKoef = 0;
                jointSettings.OutsideExtraJoint = 0;
                jointSettings.OutsideJointKoef = 0;
                SkirtingRegion skRegion = new SkirtingRegion(tilingSchema, jointSettings);
                skRegion.RegionType = RegionTypes.PartyWall;
                Area area = getBaseArea();
                skRegion.FullArea = area;
                Surface.MainRegion.CosmeticRegions.Insert(0, skRegion);
                // The grid starts at the centre of the strip's bounds and is set once the region
                // is in place.
                skRegion.StartingPoint = (area.GetBounds()).Center;
                this.skirtingRegion = skRegion;
            }

            ChangeManager.Invalidate(Surface, ChangeAspect.Visual);
            undoCommand.Insert(new RemoveSkirtingCommand("!", this.skirtingRegion));
            return undoCommand;
        }

        /// <summary>
        /// The strip's height equals the tile height. Its bottom sits at the lowest Y of the main
        /// region's bounds, merged with the bounds of each slave main region projected onto this
        /// surface. It extends 10000 units past each side. Example: bounds X 0..300 and Y 0..250
        /// with a tile height of 10 give a rectangle at X -10000, Y 0, width 20300, height 10.
        /// </summary>
        private Area getBaseArea()
        {
            Rectangle2D baseBox = Surface.MainRegion.FullArea.GetBounds();
            Double h = EdgeTile.Height;
            foreach (MainRegion child in Surface.MainRegion.Slaves)
            {
                Area childArea = Surface.Project(child.FullArea, child.Surface, true);
                baseBox.Add(childArea.GetBounds());
            }
            Double value = 10000.0;
            return new Area((new Rectangle2D(baseBox.MinX - value, baseBox.MinY, baseBox.Width + (value * 2), h)));
        }

        /// <summary>
        /// Runs DoCommand directly and returns its undo command.
        /// </summary>
        public Command Perform()
        {
            return DoCommand();
        }
    }
}
