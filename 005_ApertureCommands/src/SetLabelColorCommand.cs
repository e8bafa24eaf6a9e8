/*
 * Sets the text color in a label's font data; the returned command of the same type holds the
 * previous color and restores it when run.
 */
using System.Drawing;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class SetLabelColorCommand : LabelCommandBase
    {
        private readonly Color color;

        public SetLabelColorCommand(Label label, Color color)
            : base(label)
        {
            this.color = color;
            Description = CommandsStrings.SET_LABEL_COLOR;
        }

        /// <summary>
        /// Passes a null label to the base; CreateCommand receives the label it changes.
        /// </summary>
        public SetLabelColorCommand(Color color)
            : this(null, color)
        {
        }

        protected override Command CreateCommand(Label label)
        {
            Color oldColor = label.FontData.Color;
            label.FontData.Color = color;

            return new SetLabelColorCommand(label, oldColor);
        }
    }
}
