/*
 * Moves one draft element to a given index in the document's list, makes it current, and returns
 * the move back to its old index as the reverse command.
 */
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class MoveDraftElementCommand : DocumentCommand
    {
        private int index;
        private DraftElement draftElement;

        public MoveDraftElementCommand(string description, DraftElement draftElement, int index)
        {
            Description = description;
            this.draftElement = draftElement;
            this.index = index;
        }

        public override Command Execute(Document document)
        {
            int oldIndex = document.DraftElements.IndexOf(draftElement);

            // An element that is not in the list, or one already at the target, leaves nothing to
            // reverse.
            if (oldIndex == -1)
            {
                return DoNothing;
            }

            if (oldIndex == index)
            {
                return DoNothing;
            }

            document.DraftElements.RemoveAt(oldIndex);
            document.DraftElements.Insert(index, draftElement);

            document.DraftElements.Current = draftElement;

            ChangeManager.Invalidate(draftElement, ChangeAspect.DraftElementVisibility);

            // Reverse step: moving an element from 2 to 5 returns a command that moves it from 5
            // back to 2.
            return new MoveDraftElementCommand(Description, draftElement, oldIndex);
        }
    }
}
