/*
 * Replaces the level's selection with the given walls and both knots of each wall, then refreshes
 * the active view unless in roof view mode. It returns another SelectWallsCommand over the
 * previous wall selection, which is read from the current level, so running that command brings
 * the earlier selection back.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework;
using System.Collections.Generic;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    class SelectWallsCommand : LevelEditCommand
    {
        private readonly ICollection<Wall> walls;

        /// <summary>
        /// walls must not be null, and an empty collection simply clears the selection.
        /// </summary>
        public SelectWallsCommand(ICollection<Wall> walls, string descr) : base("!")
        {
            this.Considerable = false;
            if (walls == null) throw new System.ArgumentNullException("walls");
            this.walls = walls;
        }

        public override Command BuildCommand(Level level_undef_cap)
        {
            ICollection<Wall> oldSel = Get.CurLevel.Walls.Selected;
            level_undef_cap.Walls.DeselectAll();
            level_undef_cap.Knots.DeselectAll();
            foreach (Wall w in walls)
            {
                level_undef_cap.Walls.Select(w);
                level_undef_cap.Knots.Select(w.StartKnot);
                level_undef_cap.Knots.Select(w.EndKnot);
            }
            if (Get.UIManager.ViewMode != Priteza.Framework.UI.ViewModes.Roof)
            {
                var view = Get.UIManager.GetActiveView();
                if (view != null) view.UpdateAll();
            }
            return new SelectWallsCommand(oldSel, "!");
        }
    }
}
