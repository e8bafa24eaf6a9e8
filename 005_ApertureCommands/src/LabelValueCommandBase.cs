/*
 * Base for label commands that set one numeric value: the stored size is passed with the label to
 * Apply, which subclasses implement to change the label and return the reverse command.
 */
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal abstract class LabelValueCommandBase : LabelCommandBase
    {
        private readonly double size = double.NaN;

        protected LabelValueCommandBase(Label label, double size)
            : base(label)
        {
            this.size = size;
        }

        protected double Size
        {
            get { return size; }
        }

        protected abstract Command Apply(Label label, double size);

        protected override Command CreateCommand(Label label)
        {
            return Apply(label, Size);
        }
    }
}
