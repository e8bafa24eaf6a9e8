/*
 * Undoable command that puts stored starting points back onto tiled regions. For each entry it
 * writes the point into the region and marks that region's surface for re-slicing, then lets the
 * base UndoCommand finish.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using tiledReg = Priteza.Datamodel.Regions.TiledRegion;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Document;
using Priteza.Geom2D;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    internal class RestoreStartingPointsCommand : UndoCommand
    {
        /// <summary>
        /// Maps each region to the starting point it receives when the command runs; the dictionary
        /// is held by reference, so later changes by the caller show up here.
        /// </summary>
        private readonly Dictionary<TiledRegion, Point2D> regionsToChange;

        public RestoreStartingPointsCommand(Command nullCommand, Dictionary<TiledRegion, Point2D> regionsToChange) : base(nullCommand)
        {
            this.regionsToChange = regionsToChange;
        }

        protected override Command DoCommand()
        {
            foreach (var pair in this.regionsToChange)
            {
                pair.Key.StartingPoint = pair.Value;
                ChangeManager.Invalidate(pair.Key.Surface, ChangeAspect.Slicing);
            }

            return base.DoCommand();
        }
    }
}
