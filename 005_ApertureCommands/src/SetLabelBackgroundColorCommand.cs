/*
 * Sets the background color in a label's font data and returns a command of the same type holding
 * the old color, so running it restores the previous background.
 */
using System;
using System.Drawing;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class SetLabelBackgroundColorCommand : LabelCommandBase
    {
        private readonly Color backgroundColor;

        public SetLabelBackgroundColorCommand(Label label, Color backgroundColor)
            : base(label)
        {
            this.backgroundColor = backgroundColor;
            Description = CommandsStrings.SET_LABEL_BACKGROUNDCOLOR;
        }

        /// <summary>
        /// The color-only form passes a null label to the base; the label to change arrives as the
        /// CreateCommand argument, and a null one throws there.
        /// </summary>
        public SetLabelBackgroundColorCommand(Color backgroundColor)
            : this(null, backgroundColor)
        {
        }

        protected override Command CreateCommand(Label label)
        {
            if (label == null)
                throw new ArgumentNullException("label");

            Color oldBkColor = label.FontData.BackgroundColor;
            label.FontData.BackgroundColor = backgroundColor;

            return new SetLabelBackgroundColorCommand(label, oldBkColor);
        }
    }
}
