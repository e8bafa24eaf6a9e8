/*
 * Sets a label's text and returns a command of the same type with the old text as its reverse,
 * passing on the same Considerable value.
 */
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class SetLabelTextCommand : LabelCommandBase
    {
        private string text;

        public SetLabelTextCommand(Label label, string text, bool considerable)
            : base(label)
        {
            Description = CommandsStrings.SET_LABEL_TEXT;
            Considerable = considerable;
            this.text = text;
        }

        /// <summary>
        /// Label-less form: the base gets a null label, and CreateCommand receives the label to
        /// change.
        /// </summary>
        public SetLabelTextCommand(string text, bool considerable)
            : this(null, text, considerable)
        {
        }

        protected override Command CreateCommand(Label label)
        {
            string oldText = label.Text;
            label.Text = text;

            return new SetLabelTextCommand(label, oldText, Considerable);
        }
    }
}
