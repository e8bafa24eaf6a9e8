/*
 * Sets a viewpoint's custom name and then raises the document manager's viewpoint update event.
 */
using DralaVan;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class RenameViewpointCommand : PlacementCommand
    {
        private readonly string _newName;
        private readonly Viewpoint _currentViewPoint;
        public RenameViewpointCommand(string newName, Viewpoint currentViewPoint) : base(CommandsStrings.RENAME)
        {
            _newName = newName;
            _currentViewPoint = currentViewPoint;
        }

        protected override Command DoCommand()
        {
            // A null viewpoint leaves everything unchanged. In both cases Command.DoNothing is
            // returned, not a command that restores the previous name.
            if (_currentViewPoint != null)
            {
                _currentViewPoint.CustomName = _newName;
                Get.DocumentManager.PerformUpdateViewPointsEvent();
            }
            return Command.DoNothing;
        }
    }
}
