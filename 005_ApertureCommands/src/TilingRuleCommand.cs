/*
 * Turns a tiling rule on a surface into a region and aligns its tiles. Null arguments throw in the
 * constructor. Only a SanitaryRule produces a region; any other rule yields an empty
 * CumulativeCommand. The region is a tall strip as wide as the rule's board measure, added through
 * AddRegionCommand with undo, and its tiles are aligned afterwards.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.Rules;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    internal class TilingRuleCommand : Command
    {
        /// <summary>
        /// Half the strip's length on each side of the rule line's first point.
        /// </summary>
        private const double RuleLongSize = 50000;

        public TilingRuleCommand(Surface surface, TilingRule tilingRule)
            : base(string.Empty)
        {
            if (surface == null)
            {
                throw new System.ArgumentNullException("surface");
            }

            if (tilingRule == null)
            {
                throw new System.ArgumentNullException("tilingRule");
            }

            Surface = surface;
            TilingRule = tilingRule;
        }

        private Surface Surface { get; set; }

        private TilingRule TilingRule { get; set; }

        protected override Command DoCommand()
        {
            var cum = new CumulativeCommand(Description);
            var sanitaryRule = TilingRule as SanitaryRule;
            if (sanitaryRule != null)
            {
                var measure = sanitaryRule.TilingBoard.Measure();
                var line = sanitaryRule.Line;
                // The strip is centred on the line's X1 and reaches RuleLongSize above and below
                // Y1. For example, X1 = 1000 and a measure of 600 give x from 700 to 1300.
                var area = new Priteza.Geom2D.Shapes.Area(line.X1 - measure / 2, line.Y1 - RuleLongSize, measure, 2 * RuleLongSize);
                var region = new TilingRuleRegion(TilingRule) { FullArea = area };
                cum.Insert(new AddRegionCommand(Surface, region, false).InvokeWithUndo(true));
                // Alignment runs after the add command, so the region is already on the surface.
                TilingAligner.AlignRegionTiles(region);
            }

            return cum;
        }
    }
}
