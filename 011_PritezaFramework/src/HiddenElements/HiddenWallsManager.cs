/*
 * Keeps a list of hidden walls with no duplicates, in the order they were added, so the most
 * recently recorded one can be fetched. A single shared instance is created on first use. Its
 * constructor subscribes to current-wall changes and main-document closing: closing empties the
 * list, and a wall change prunes it through Refresh. HiddenWallsCount does not read this list. It
 * counts hidden walls on every level of the current building.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using static Priteza.Datamodel.Document.Updator;
using Priteza.Framework.Document;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Framework.HiddenElements
{
    public class HiddenWallsManager
    {
        public static HiddenWallsManager Instance
        {
            get { return lazyInstance.Value; }
        }

        /// <summary>
        /// The true argument makes creation thread-safe, so threads racing on the first access
        /// still get one instance and one set of event subscriptions.
        /// </summary>
        private static readonly Lazy<HiddenWallsManager> lazyInstance = new Lazy<HiddenWallsManager>(() => new HiddenWallsManager(), true);
        
        private HiddenWallsManager()
        {
            HiddenWalls = new List<Wall>();
            CurWall.Change += OnCurWallChanged;
            Get.DocumentManager.OnClosedMainDocument += DocumentManager_OnClosedMainDocument;
        }

        private void DocumentManager_OnClosedMainDocument()
        {
            HiddenWalls.Clear();
        }

        private List<Wall> HiddenWalls { get; set; }

        private void OnCurWallChanged()
        {
            // With no current room the list is emptied first, so the following Refresh has nothing
            // to prune.
            if (Get.CurRoom == null)
            {
                HiddenWalls.Clear();
            }
            Refresh();
        }

        public void AddHiddenWall(Wall wall)
        {
            if (!HiddenWalls.Contains(wall))
            {
                HiddenWalls.Add(wall);
            }
        }

        public void Refresh()
        {
            // Removing from HiddenWalls while enumerating it directly would throw
            // InvalidOperationException, which is why the loop runs over a snapshot.
            foreach (var wall in new List<Wall>(HiddenWalls))  // create a copy to iterate over
            {
                if (!wall.Hidden)
                {
                    HiddenWalls.Remove(wall);
                }
                else if (!Get.CurLevel.Walls.Contains(wall))
                {
                    HiddenWalls.Remove(wall);
                }
            }
        }

        public Wall GetLastHiddenWall()
        {
            if (!HiddenWalls.Any())
            {
                return null;
            }
            // Add appends and skips walls already present, so a wall that is added again keeps its
            // first position rather than becoming the last.
            return HiddenWalls.Last();
        }

        public int HiddenWallsCount()
        {
            int count = 0;
            if (Get.CurBuilding?.Levels == null)
                return count;
            foreach(var level in Get.CurBuilding?.Levels)
            {
                // Null levels and null wall lists are skipped instead of throwing, and null walls
                // are skipped inside the Count predicate.
                if(level != null && level.Walls != null)
                {
                    count += level.Walls.Count(wall => wall != null && wall.Hidden);
                }
            }
            return count;
        }
    }
}
