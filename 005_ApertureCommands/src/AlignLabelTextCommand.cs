/*
 * Changes either the horizontal or the vertical text alignment of one label, as chosen by the
 * horizontal flag. It returns a command of the same type that holds the previous alignment, so
 * running that command puts the old value back.
 */
using System;
using System.Drawing;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class AlignLabelTextCommand : LabelCommandBase
    {
        /// <summary>
        /// Holds the alignment to apply on either axis; the horizontal flag decides whether it goes
        /// to HorizontalAlignment or VerticalAlignment.
        /// </summary>
        private readonly StringAlignment horizontalAlignment;
        private bool horizontal = true;

        public AlignLabelTextCommand(Label label, StringAlignment horizontalAlignment, bool horizontal)
            : base(label)
        {
            this.horizontalAlignment = horizontalAlignment;
            this.horizontal = horizontal;
            Description = CommandsStrings.ALIGN_TEXT;
        }

        public AlignLabelTextCommand(StringAlignment horizontalAlignment, bool horizontal)
            : this(null, horizontalAlignment, horizontal)
        {
        }

        protected override Command CreateCommand(Label label)
        {
            if (label == null)
                throw new ArgumentNullException("label");

            // Read from the same axis that is written below, so the reverse command built with the
            // same flag restores just that axis.
            StringAlignment oldAlignment = horizontal ?
                label.HorizontalAlignment : label.VerticalAlignment;

            if (horizontal)
                label.HorizontalAlignment = horizontalAlignment;
            else
                label.VerticalAlignment = horizontalAlignment;

            return new AlignLabelTextCommand(label, oldAlignment, horizontal);
        }
    }
}
