/*
 * Replaces a label's text, its text bounds or both, and returns an EditLabelCommand built from the
 * old values as its reverse.
 */
using System;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class EditLabelCommand : DocumentCommand
    {
        private Priteza.Geom2D.Shapes.Rectangle2D textBounds;
        private string text;
        private Label label;

        public EditLabelCommand(Label label, string text, Priteza.Geom2D.Shapes.Rectangle2D textBounds)
        {
            if (label == null)
            {
                throw new ArgumentNullException("label");
            }

            this.label = label;
            // A value equal to the label's current one is stored as null, meaning leave it; with
            // both null, Execute returns DoNothing. Example: changing text "A" to "B" with the
            // same bounds stores text "B" and null bounds. The reverse built in Execute compares
            // "A" with the new "B" and keeps "A", while its bounds match and become null.
            this.text = label.Text == text ? null : text;
            this.textBounds = label.TextBounds.Equals(textBounds) ? null : textBounds;
            Description = CommandsStrings.EDIT_LABEL;
        }

        private Label Label
        {
            get { return this.label; }
        }

        private string Text
        {
            get { return this.text; }
        }

        private Priteza.Geom2D.Shapes.Rectangle2D TextBounds
        {
            get { return this.textBounds; }
        }

        /// <summary>
        /// Puts the changed text and bounds on the label; the reverse command puts the old ones
        /// back. Nothing changed gives DoNothing.
        /// </summary>
        public override Command Execute(Document document)
        {
            if (Text == null && TextBounds == null)
            {
                return DoNothing;
            }

            string oldText = Label.Text;
            Priteza.Geom2D.Shapes.Rectangle2D oldTextBounds = Label.TextBounds;
            if (Text != null)
            {
                Label.Text = Text;
            }
            if (TextBounds != null)
            {
                Label.TextBounds = TextBounds;
            }

            // Invalidates with the Resize aspect for text changes as well as for bounds changes.
            ChangeManager.Invalidate(Label, ChangeAspect.Resize);
            return new EditLabelCommand(Label, oldText, oldTextBounds);
        }

    } // end of command
}
