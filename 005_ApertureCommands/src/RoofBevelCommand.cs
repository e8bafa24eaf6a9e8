/*
 * Menu command offered when any wall on the current level has an available roof bevel. Running it
 * calls ApertureUtilities.ClearRoofBevels.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{

    public class RoofBevelCommand : RoofCommandBase
    { 
        public override bool IsAvailable
        {
            get 
            {
                // The loop stops at the first available bevel, and a level with no walls hides the
                // command.
                foreach (Wall wall in Priteza.Framework.Get.CurLevel.Walls)
                {
                    if (wall.RoofBevel.IsAvailable) return true;
                }
                return false;
            }
        }

        protected override void OnInitialize()
        {
            ApertureUtilities.ClearRoofBevels();
        }
    }
}
