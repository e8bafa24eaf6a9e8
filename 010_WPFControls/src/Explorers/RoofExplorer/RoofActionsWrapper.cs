namespace WPFControls.Explorers.RoofExplorer
{
    /// <summary>
    /// Item representing a medium clickeable object in the context menu
    /// </summary>
    public class RoofActionsWrapper : ActionsWrapper
    {
        /// <summary>
        /// Menu items appear in the order they are added, so the level type action always comes
        /// before the connection angle action.
        /// </summary>
        public override void CreateItems()
        {
            var changeLevelType = new Design.Commands.RoofBevelActions.RoofBevelChangeLevelType();
            var changeConnectionAngle = new Design.Commands.RoofBevelActions.RoofBevelChangeConnectionAngle();

            AddItem(CreateItem(changeLevelType));
            AddItem(CreateItem(changeConnectionAngle));
        }
    }
}
