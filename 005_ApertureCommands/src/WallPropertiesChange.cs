/*
 * Applies building-material parameters between newWall and the matching wall on the current level,
 * then refreshes wall dimension colours and the wall's construction-line display. It returns a
 * WallPropertiesChange that pairs that wall with a copy taken before the change, so running it
 * passes the earlier state back in.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;

namespace ApertureCommands
{
    class WallPropertiesChange : Command
    {
        private readonly Wall oldWall, newWall;

        public WallPropertiesChange(string commandName) : base(commandName) { }

        public WallPropertiesChange(Wall oldWall, Wall newWall) : this(CommandsStrings.CHANGE_WALL_PROPERTIES)
        {
            this.oldWall = oldWall;
            this.newWall = newWall;
        }

        protected override Command DoCommand()
        {
            var wall = GetWall(oldWall);
            var copy = wall.Copy();
            newWall.BuildingMaterial.CopyParameters(wall.BuildingMaterial, false);
            {
                // Only dimensions in the Wall category are tried, and the loop stops at the first
                // one for which ApplyWallColor returns true.
                foreach (DraftElement de in Get.Document.DraftElements)
                {
                    Dimension dim = de as Dimension;
                    if (null != dim && dim.Category == DimensionCategories.Wall && DimensionAutoCreateCommand.ApplyWallColor(dim, wall))
                    {
                        break;
                    }
                }
            }
            ChangeManager.Invalidate(wall, ChangeAspect.DisplayConstructionLine);
            return new WallPropertiesChange(wall, copy);
        }

        /// <summary>
        /// Finds the current level's wall by OuterStartPoint equality. The first match wins, and
        /// null is returned if there is none.
        /// </summary>
        Wall GetWall(Wall wall)
        {
            foreach (var w in Get.CurLevel.Walls)
            {
                if (w.OuterStartPoint == wall.OuterStartPoint)
                    return w;
            }
            return null;
        }
    }
}
