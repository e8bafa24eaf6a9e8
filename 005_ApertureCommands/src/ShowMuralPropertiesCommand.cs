/*
 * Opens the mural properties dialog for the selected murals or a single mural, through an
 * operation invoked by its signature string. CanExecute needs a current mural, rejects grouped
 * murals unless the explorer is active, and rejects a current room element that is a group object.
 * NoCurrentGroup separately makes the command unavailable while a current group object exists. The
 * mural given to the constructor is only a fallback and is cleared by ResetState.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect.GroupObjects;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    public partial class ShowMuralPropertiesCommand : MuralCommandBase
    {
        #region Components

        #region Private members
        #endregion //Private members

        public ShowMuralPropertiesCommand()
        {
        }

        public ShowMuralPropertiesCommand (Mural mural)
            : this()
        {
            _mural = mural;
        }
        #region Constructors
        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        public override bool CanExecute
        {
            get
            {
                if (Get.CurMural == null)
                {
                    return false;
                }
                // A grouped mural is allowed only with the explorer active; an ungrouped one
                // always passes this check.
                if (!(Get.UIManager.ExplorerActivated() || Get.CurMural.Group == null))
                {
                    return false;
                }
                if (Get.GetCurrentRoomElement() is GroupObject)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool NoCurrentGroup
        {
            get
            {
                // Feeds IsAvailable in CommandBase, so a current group object makes the command
                // unavailable rather than only disabled.
                return Get.GetCurrentGroupObject() == null;
            }
        }
        /// <summary>
        /// Shows the properties dialog for the selected murals or the current mural.
        /// </summary>
        protected override void Execute()
        {

            // The selection takes precedence, so all selected murals share one dialog; the given
            // mural, or else the current mural, is used only when nothing is selected.
            List<Mural> __murals = new List<Mural>();

            if (Get.CurRoom.Murals.Selected.Count > 0)
            {
                __murals.AddRange(Get.CurRoom.Murals.Selected);
            }
            else
            {
                __murals.Add(_mural ?? Get.CurMural);
            }

            // On the fallback path the single entry is never null, since CanExecute has already
            // required a current mural.
            Get.OperationManager.Execute("void MiroTo::ShowMuralPropertiesDialog(List<Mural> murals)", __murals);
        }
        public override void ResetState()
        {
            base.ResetState();
            _mural = null;
        }

        /// <summary>
        /// Set only by the constructor. When null, Execute falls back to the current mural.
        /// </summary>
        private Mural _mural;

        #endregion //Overridden methods
    }
}
