/*
 * Mural command that resets to the default tool, then deletes a given mural, switches to its
 * group, or toggles the auxiliary tools. The target mural comes only from the constructor and is
 * cleared by ResetState, so after a reset the command always takes the toggle branch. CommandBase
 * calls Execute only when CanExecute holds.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect.Murals;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using System.Linq;

namespace ApertureCommands
{
    public partial class DeleteCommand : MuralCommandBase
    {
        #region Components

        #region Public members
        #endregion //Public members
        #region Constructors
        public DeleteCommand()
        {
        }

        public DeleteCommand (Mural mural) : this()
        {
            _mural = mural;
        }
        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        public override void ResetState ()
        {
            base.ResetState ();
            _mural = null;
        }

        public override bool CanExecute
        {
            get
            {
                // Enabled only when there is a current mural and the active tool does not report
                // that it can delete. Any such tool leaves this command disabled.
                bool __isToolChangeDeleted = Get.UIManager.IsActiveToolCanDelete ();
                return Get.CurMural != null && !(__isToolChangeDeleted);
            }
        }
        /// <summary>
        /// Removes the mural or switches to its group, otherwise toggles the auxiliary tools.
        /// </summary>
        protected override void Execute()
        {
            // The tool is reset before anything else, on every path, including the toggle branch.
            Get.UIManager.SetDefaultToolType ();

            List<RoomElement> __selectedRoomElements = Get.CurRoom.GetSelectedElements ();

            // A given mural is acted on only while no room element is selected. Any selection, or
            // no given mural, sends control to the toggle branch.
            if ((_mural != null) && !__selectedRoomElements.Any ())
            {
                if (_mural.Group != null)
                {
                    // A grouped mural is not removed; the root of its group becomes the active
                    // mural instead.
                    SanitaryCategoryResolver.SwitchActiveMural (_mural.GetRootParentGroup ());
                }
                else
                {
                    //remove the mural
                    SanitaryCategoryResolver.RemoveMural (_mural);
                }
            }

            else //turns on the auxiliary tools
            {
                SanitaryCategoryResolver.ToggleVisibilityOfTools (Get.UIManager.WorkMode);
            }
        }

        private Mural _mural;

        #endregion //Overridden methods
    }
}
