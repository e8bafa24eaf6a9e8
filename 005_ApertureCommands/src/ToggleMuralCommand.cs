using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    public class ToggleMuralCommand : MuralCommandBase
    {
        #region Components

        #region Private members

        private Mural _mural;
        #endregion //Private members

        public override void ResetState ()
        {
            base.ResetState ();
            _mural = null;
        }
        #region Constructors
        /// <summary>
        /// An entry of the pick list; <paramref name="group"/> makes it the entry that stands for
        /// the mural's whole group, titled with the group's name.
        /// </summary>
        public ToggleMuralCommand(Mural mural, bool group)
        {
            _mural = mural;
            Title = group && mural.Group != null ? mural.Group.Name : mural.Name;
        }
        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        /// <summary>
        /// Outside the group editor the command is always enabled; inside it, only when the stored
        /// mural is not already current.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                if (Get.UIManager.WorkMode != WorkModes.GroupEditor)
                {
                    return true;
                }
                return _mural != Get.CurMural;
            }
        }
        /// <summary>
        /// Places the mural.
        /// </summary>
        protected override void Execute()
        {
            new PlaceMuralCommand (_mural).Invoke(true);
        }

        #endregion //Overridden methods
    }
}
