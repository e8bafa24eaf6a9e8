/*
 * Shows or hides one draft element: either the one given, or the document's current one when it is
 * a Dimension or a SimpleOutputSymbol. Execute sets Visible, deselects the element if it was
 * selected, invalidates it, and returns a DraftElementVisibilityCommand. That command holds the
 * previous visibility and whether the element was selected.
 */
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using DralaVan;

namespace ApertureCommands
{
    public class SetDimensionVisibilityCommand : DocumentCommand
    {
        private readonly bool visible;

        public SetDimensionVisibilityCommand(bool visible)
        {
            base.Description = CommandsStrings.SET_DIMENSION_VISIBILITY;
            this.visible = visible;
        }

        public SetDimensionVisibilityCommand(DraftElement draftElement, bool visible) : this(visible)
        {
            DraftElement = draftElement;
        }

        private DraftElement DraftElement { get; set; }

        private bool NewVisibility
        {
            get
            {
                return visible;
            }
        }

        public override Command Execute(Document document)
        {
            // Without a given element, the current one is taken; any other type is dropped and the
            // command does nothing. The chosen element is stored, so later runs of this instance
            // reuse it.
            if (DraftElement == null)
            {
                DraftElement = document.CurrentDraftElement;
                if (!(DraftElement is Dimension) && !(DraftElement is SimpleOutputSymbol))
                {
                    DraftElement = null;
                }
            }
            DraftElement draftElement = DraftElement;
            if (draftElement == null)
            {
                return Command.DoNothing;
            }
            bool wasVisible = draftElement.Visible;
            draftElement.Visible = NewVisibility;
            // Selection state is recorded before deselecting, for either new visibility value, so
            // the returned command knows the element was selected.
            bool flag = document.DraftElements.IsSelected(draftElement);
            if (flag)
            {
                document.DraftElements.Deselect(draftElement);
            }
            // Invalidated with the DimensionText aspect for both dimensions and output symbols.
            ChangeManager.Invalidate(draftElement, ChangeAspect.DimensionText);
            return new DraftElementVisibilityCommand(this, draftElement, wasVisible, flag);
        }
    }
}
