/*
 * Restores an IDM child removed by RemoveIdmChildCommand by re-adding it to the parent's children
 * and setting its parent again. Nothing happens when it is already there. For a worktop with a
 * non-default connection type, that type is also written back to the parent.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class UndoRemoveIdmChildCommand : UndoCommand
    {
        private IDMObject parentIdm;
        private IDMObject idmObject;

        public UndoRemoveIdmChildCommand(Command command, IDMObject parentIdm, IDMObject idmObject)
            : base(command)
        {
            this.parentIdm = parentIdm;
            this.idmObject = idmObject;
        }

        protected override void DoUndo()
        {
            if (this.parentIdm.Children.Contains(this.idmObject))
                return;
            this.parentIdm.Children.Add(this.idmObject);
            this.idmObject.Parent = this.parentIdm;
            if (this.idmObject is IDMWorktopObject && this.idmObject.WorktopConnectionType != default(IDMWorktopConnectionTypes))
            {
                this.idmObject.Parent.WorktopConnectionType = this.idmObject.WorktopConnectionType;
            }
        }
    }
}
