/*
 * Activates the move tool under a name supplied through SetValue, while a current room element
 * exists.
 */
using Priteza.Framework;

namespace ApertureCommands
{
    public class NamedCommand2 : MuralCommandBase
    {
        #region Components

        #region Private members
        /// <summary>
        /// Stays null until SetValue is called, and in that case null is what Execute passes to
        /// ActivateMoveTool.
        /// </summary>
        private string _name;
        #endregion //Private members
        #region Constructors
        #endregion //Constructors

        #endregion //Components
        
        public void SetValue (string name)
        {
            _name = name;
        }

        #region Overridden methods
        public override bool CanExecute
        {
            get
            {
                return Get.GetCurrentRoomElement() != null;
            }
        }
        /// <summary>
        /// Activates the move tool.
        /// </summary>
        protected override void Execute()
        {
            SanitaryCategoryResolver.ActivateMoveTool(_name);
        }
        #endregion //Overridden methods
    }
}
