/*
 * Detaches an IDM object from its parent's children and clears its parent link. If the object is
 * not a child of that parent, nothing changes and DoNothing is returned. Otherwise the returned
 * undo re-attaches it.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class RemoveIdmChildCommand : Command
    {
        private IDMObject parentIdm;
        private IDMObject idmObject;

        public RemoveIdmChildCommand(IDMObject parentIDM, IDMObject idmObject)
            : base("RemoveIdmChild")
        {
            this.parentIdm = parentIDM;
            this.idmObject = idmObject;
        }

        protected override Command DoCommand()
        {
            if (!this.parentIdm.Children.Contains(this.idmObject))
                return Command.DoNothing;
            this.parentIdm.Children.Remove(this.idmObject);
            this.idmObject.Parent = null;

            return new UndoRemoveIdmChildCommand(this, this.parentIdm, this.idmObject);
        }
    }
}
