/*
 * Narrows PerElementCommand to labels, the shared base of the label property commands.
 */
using Priteza.Datamodel.DraftElements.Labels;

namespace ApertureCommands
{
    internal abstract class LabelCommandBase : PerElementCommand<Label>
    {
        protected LabelCommandBase(Label label)
            : base(label)
        {
        }
    }
}
