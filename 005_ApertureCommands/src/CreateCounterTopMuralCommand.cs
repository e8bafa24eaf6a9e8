/*
 * Places a countertop mural at the centre of the current room's floor. A mural is first created
 * there from a connector and sized by height, width, thickness and mounting height. It is then
 * handed to ReplaceMuralCommand, the intermediate mural is removed, and the returned command pairs
 * the countertop with the mural that was current before.
 */
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class CreateCounterTopMuralCommand : MuralCommandBase2
    {
        public CreateCounterTopMuralCommand(string message)
            : base(message)
        {
        }

        protected override Command DoCommand()
        {
            var oldCurrentMural = Get.CurMural;
            var centerPoint = Get.CurRoom.Floor.Surface.CenterPoint;
            var position = new Point2D(centerPoint.X, centerPoint.Y);
            new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.Countertop), position).Perform();
            // The new mural is read back from Get.CurMural, so the creation command above must
            // leave it current.
            var mural = Get.CurMural;
            mural.Connector = new DefaultConnector();
            new SetHeightCommand("Set height", mural, 30d).Invoke(true);
            new SetWidthCommand("Set width", mural, 2000d).Invoke(true);
            MuralSizing.SetCurrentMuralThickness(800d);
            MuralSizing.SetCurrentMuralMountingHeight(780d, false);
            new ReplaceMuralCommand("Create mural", mural).Perform();
            var result = Get.CurMural as CounterTopMural;
            new RemoveMuralCommand(mural).InvokeWithUndo(true);
            return new MuralRemoveCommand(this, result, oldCurrentMural);
        }
    }
}
