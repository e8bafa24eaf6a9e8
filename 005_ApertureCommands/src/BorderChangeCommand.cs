/*
 * Reverses a straight border's split of regions. It deletes the regions the border created and
 * gives each changed region back its previous area. The decorations of the deleted tiled regions
 * go to the changed tiled regions, whose tiling origin is reset. Each step is executed at once,
 * and its returned command is collected into one cumulative command.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Команда, отменяющая последнее создание межрегиональной грани
    /// </summary>
    internal sealed class BorderChangeCommand : RegionCommandBase3
    {


        /// <summary>
        /// Новосозаднная грань
        /// </summary>
        private StraightBorder Border { get; set; }

        public BorderChangeCommand(StraightBorder border) : base(string.Empty)
        {
            this.Border = border;
        }

        /// <summary>
        /// Выполнение команды
        /// </summary>
        /// <returns></returns>
        protected override Command DoCommand()
        {

            var cCommand = new CumulativeCommand(base.Description);
           
            // Stops before touching anything if any changed region has lost its surface or parent
            // region, so no partial restore happens.
            if (Border.ChangedRegions != null && Border.ChangedRegions.Any(v => v.Region.Surface == null || v.Region.ParentRegion == null))
            {
                return Command.DoNothing;
            }
            // Gathers the decorations of each deleted tiled region; created regions without a
            // surface are neither deleted nor harvested.
            DecorationMap decorationMap = new DecorationMap();
            if (Border.CreatedRegions != null)
            {
                foreach (var region in Border.CreatedRegions)
                {
                    if(region.Surface != null)
                    {
                        if (region is TiledRegion)
                            decorationMap.AddRange(((TiledRegion)region).DecorationMap);
                        cCommand.Insert(new DeleteRegionCommand2(region, false, false).Execute());
                    }
                    
                 }
            }
            if (Border.ChangedRegions != null)
            {
                foreach (var region in Border.ChangedRegions)
                {
                   if (region.Region.Surface == null || region.Region.ParentRegion == null)
                        continue;
                   if (region.PreviousArea != null)
                   {
                        cCommand.Insert(new SetRegionAreaCommand(region.Region, region.PreviousArea).Execute());
                   }
                    if (region.Region is TiledRegion tiledRegion)
                    {
                        // The changed region's own map is replaced, not merged, so when no created
                        // region is tiled it ends up empty.
                        tiledRegion.DecorationMap.Clear();
                        tiledRegion.DecorationMap.AddRange(decorationMap);
                        cCommand.Insert(new SetTilingOriginCommand(tiledRegion, region.StartingPoint).Execute());
                    }
                   ChangeManager.Invalidate(region.Region.Surface, ChangeAspect.Region);
                }
            }

            return cCommand;
        }
        /// <summary>
        /// Exposes DoCommand publicly; each call performs the restore again against the current
        /// state.
        /// </summary>
        public Command GetCommand() =>DoCommand();
    }
}
