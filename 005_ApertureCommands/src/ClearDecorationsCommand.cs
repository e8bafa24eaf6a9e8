/*
 * Removes every decoration tile from every tiled region in every room of the current building. For
 * each tiled region that has decorations, a copy of its decoration list is kept in an
 * AddDecorationTilesCommand, which serves as the undo. The region is then cleared, its tiles are
 * invalidated, and its surface is flagged as changed.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class ClearDecorationsCommand : Command
    {
        public ClearDecorationsCommand(string captionText)
          : base(captionText)
        {
        }

        protected override Command DoCommand()
        {
            // The cumulative undo command is created with a null source command rather than this
            // command.
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command)null);
            foreach (Level level in (List<Level>)Priteza.Framework.Get.Document.CurrentBuilding.Levels)
            {
                foreach (Room room in (List<Room>)level.Rooms)
                {
                    foreach (Surface allSurface in room.AllSurfaces)
                    {
                        // RegionsInHiererhy is walked for each surface's main region, which is
                        // cast to ContainerRegion, so nested regions are reached too.
                        foreach (Region region in ((ContainerRegion)allSurface.MainRegion).RegionsInHiererhy)
                        {
                            TiledRegion tiledRegion = region as TiledRegion;
                            // Regions that are not tiled, or have no decorations, add nothing to
                            // the undo.
                            if (tiledRegion != null && ((List<DecorationTile>)tiledRegion.DecorationMap).Count != 0)
                            {
                                // The decorations are copied into a fresh map before Clear runs.
                                // Without the copy, the undo command would hold the list that is
                                // about to be emptied.
                                DecorationMap decorationMap = new DecorationMap();
                                ((List<DecorationTile>)decorationMap).AddRange((IEnumerable<DecorationTile>)tiledRegion.DecorationMap);
                                ((CumulativeCommand)undoCumulativeCommand).Insert(new AddDecorationTilesCommand(this, tiledRegion, decorationMap));
                                tiledRegion.DecorationMap.Clear();
                                // Invalidating the tiles and the surface area afterwards lets
                                // dependent geometry and views refresh without the decorations.
                                tiledRegion.InvalidateTiles();
                                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(((Region)tiledRegion).Surface, ChangeAspect.Area);
                            }
                        }
                    }
                }
            }
            return undoCumulativeCommand;
        }

        /// <summary>
        /// Exposes the protected DoCommand so code in this assembly can run the clear and get its
        /// undo command directly.
        /// </summary>
        internal Command BuildCommand()
        {
            return this.DoCommand();
        }
    }
}
