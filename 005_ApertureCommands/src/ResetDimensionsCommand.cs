/*
 * Replaces dimensions with freshly auto-created ones. It removes either every dimension in the
 * document or only those of one associated mode, then runs dimension auto-creation. Both resulting
 * commands are gathered in one UndoCumulativeCommand, which is returned.
 */
using System;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Document;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class ResetDimensionsCommand : DocumentCommand
    {
        #region Constructors

        /// <summary>
        /// A null associated mode throws even when resetAll is true, although that path does not
        /// read the mode.
        /// </summary>
        internal ResetDimensionsCommand(AssociatedMode associatedMode, bool resetAll = false)
        {
            Description = CommandsStrings.RESET_DIMENSIONS;

            this.AssociatedMode = associatedMode ?? throw new ArgumentNullException();
            this.ResetAll = resetAll;
        }
        #endregion Constructors

        #region Properties

        private AssociatedMode AssociatedMode { get; set;}

        private bool ResetAll { get; set; }

        #endregion Properties


        #region Methods
        public override Command Execute(Document document)
        {
            UndoCumulativeCommand resetCommand = new UndoCumulativeCommand(this);

            DraftElementCollection dimensions = null;
            // With ResetAll, dimensions are chosen by type only, across all associated modes.
            if (ResetAll)
            {
                dimensions = new DraftElementCollection();
                foreach (DraftElement draftElement in document.DraftElements)
                {
                    if (draftElement is Dimension)
                        dimensions.Add(draftElement);
                }
            }
            else
            {
                dimensions = DimensionsForAssociatedMode(document, AssociatedMode);
            }


            // Removal runs before auto-creation, and the collection is built before either, so
            // newly created dimensions are not in it; the command each Execute returns is inserted
            // into resetCommand.
            resetCommand.Insert(new RemoveSelectedElementsCommand(dimensions).Execute(document));
            // The shell passed to auto-creation comes from
            // DraftElementManager.GetAssociatedMode(), not from the AssociatedMode property.
            AssociatedModeShell associatedModeShell = DraftElementManager.GetAssociatedModeShell(DraftElementManager.GetAssociatedMode());
            resetCommand.Insert(new DimensionAutoCreateCommand(associatedModeShell).Execute(document));

            return resetCommand;
        }

        /// <summary>
        /// Collects draft elements whose AssociatedMode equals the given one and that are Dimension
        /// instances; the collection is empty when none match.
        /// </summary>
        private static DraftElementCollection DimensionsForAssociatedMode(Document document, AssociatedMode associatedMode)
        {
            DraftElementCollection dimensions = new DraftElementCollection();

            // Add the dimensions that belong to the associated mode
            foreach (var item in document.DraftElements)
            {
                // Verify the dimensions under that associate mode only, no more, no less
                if (item.AssociatedMode.Equals(associatedMode) &&
                    item is Priteza.Datamodel.DraftElements.Dimensions.Dimension)
                {
                    dimensions.Add(item);
                }
            }

            return dimensions;
        }
        #endregion Methods
    }
}
