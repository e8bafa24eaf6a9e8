/*
 * Activates the move tool for changing a mural's distances, except in the Timeline view mode.
 * CanEditDistance is static, so RoomElementCommand reuses the same test without an instance.
 */
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI.Tools;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class DistanceEditCommand : MuralCommandBase
    {
        #region Components

        #region Constructors
        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        public override bool HasView
        {
            get
            {
                // Available only while a view is attached; View is inherited from the base class.
                return View != null;
            }
        }
        /// <summary>
        /// Called when [precondition satisfied] method
        /// of <see cref="AbstractCommand"/>
        /// </summary>
        /// <returns>
        ///   <c>true</c> if next operation should continue, <c>false</c> otherwise
        /// </returns>
        public override bool CanExecute
        {
            get
            {
                if (!CanEditDistance)
                {
                    return false;
                }

                return Get.UIManager.ViewMode != Priteza.Framework.UI.ViewModes.Timeline;
            }
        }
        /// <summary>
        /// Activates the move tool.
        /// </summary>
        protected override void Execute()
        {
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveTool);
        }

        public static bool CanEditDistance
        {
            get
            {
                Mural __curMural = Get.CurMural;
                if (__curMural == null)
                {
                    return false;
                }

                // Grouped murals always pass. An ungrouped mural passes if at least one of its X
                // or Y distances can be changed, e.g. X locked and Y free still returns true.
                if ((__curMural.Group == null) && (!__curMural.CanModifyDistanceX) && (!__curMural.CanModifyDistanceY))
                {
                    return false;
                }

                return true;
            }
        }
        #endregion //Overridden methods
    }
}
