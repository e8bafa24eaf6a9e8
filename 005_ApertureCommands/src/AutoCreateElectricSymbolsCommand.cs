/*
 * Auto-creates electric symbols (SimpleOutputSymbol) for a room or technical view through the base
 * regeneration flow. New symbols come from the given shell's ElectricLayerSymbols or from a shell
 * looked up for the mode. FilterExisting pairs each existing auto-created symbol with a new one
 * that has the same mode, file path and nearby location. A paired existing symbol keeps its place
 * and takes the new size, while the new duplicate is discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.Command;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Common;
using Priteza.Datamodel;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class AutoCreateElectricSymbolsCommand : AutoCreateCommandBase<SimpleOutputSymbol>
    {
        public AutoCreateElectricSymbolsCommand(AssociatedMode associatedMode)
            : base(associatedMode, "! AutoCreateElectricSymbolsCommand")
        {

        }

        public AutoCreateElectricSymbolsCommand(AssociatedModeShell associatedModeShell)
            : base(associatedModeShell, "! AutoCreateElectricSymbolsCommand")
        {
        }

        /// <summary>
        /// Accepted when the mode's work-mode category is Room or its view mode is Technical;
        /// anything else, including null, is rejected and the command does nothing.
        /// </summary>
        protected override bool IsAssociatedModeValid(AssociatedMode associatedMode)
        {
            if (associatedMode == null)
            {
                return false;
            }

            if (associatedMode?.WorkModeCategory == (int)Priteza.Framework.UI.WorkModeCategory.Room)
            {
                return true;
            }

            if (associatedMode.ViewMode == (int)Priteza.Framework.UI.ViewModes.Technical)
            {
                return true;
            }

            return false;
        }

        protected override List<SimpleOutputSymbol> CreateElements()
        {
            return Func(AssociatedMode);
        }

        protected override List<SimpleOutputSymbol> CreateElements(PlanPageElement currentPlanPageElement)
        {
            return Func(currentPlanPageElement.AssociatedMode);
        }

        private List<SimpleOutputSymbol> Func(AssociatedMode associatedMode)
        {
            if (!(associatedMode?.Object is OutputElevationData))
            {
                Priteza.Framework.DraftElements.AssociatedModeShells.RoomSideElevationShell.ClearData();
            }

            // A shell given to the constructor wins. It is null while the base creates elements
            // for a plan page, so those symbols come from a freshly looked-up shell.
            if (AssociatedModeShell != null)
            {
                return AssociatedModeShell.ElectricLayerSymbols;
            }

            AssociatedModeShell newAssociatedModeShell = DraftElementManager.GetAssociatedModeShell(associatedMode);

            // No shell for the mode means no symbols; the base then treats null as an empty list.
            if (newAssociatedModeShell == null)
            {
                return null;
            }

            return newAssociatedModeShell.CreateElectricSymbols();
        }

        /// <summary>
        /// Same selection as the base version, with T being SimpleOutputSymbol.
        /// </summary>
        protected override DraftElementCollection CollectAutoCreated(Document document, AssociatedMode associatedMode)
        {
            DraftElementCollection draftElementCollection = new DraftElementCollection();

            foreach (DraftElement current in document.DraftElements)
            {
                if (current.AutoCreated 
                    && current.AssociatedMode.Equals(associatedMode) 
                    && current is SimpleOutputSymbol)
                {
                    draftElementCollection.Add(current);
                }
            }

            return draftElementCollection;
        }

        protected override List<SimpleOutputSymbol> FilterExisting(
            DraftElementCollection draftElements, 
            List<SimpleOutputSymbol> newDraftElements, 
            bool isDoCommand)
        {
            List<SimpleOutputSymbol> draftElementsToRemove = new List<SimpleOutputSymbol>();

            // With nothing new, no existing symbol is kept, so the base removes all of them.
            if (newDraftElements.Count == 0)
            {
                return draftElementsToRemove;
            }

            // Search list. When isDoCommand is set, a matched symbol is removed from it, so each
            // new symbol pairs with at most one existing symbol.
            List<SimpleOutputSymbol> tempNewDraftElements = newDraftElements.Cast<SimpleOutputSymbol>().ToList();

            foreach (DraftElement draftElement in draftElements)
            {
                SimpleOutputSymbol electricSymbol = draftElement as SimpleOutputSymbol;

                if (electricSymbol != null)
                {
                    SimpleOutputSymbol electricSymbolToRemove = GetElectricSymbolToRemove(tempNewDraftElements, electricSymbol);

                    if (electricSymbolToRemove != null)
                    {
                        // The match is taken out of the caller's list and disposed, and the
                        // existing symbol takes its size, so the base adds only unmatched symbols.
                        // Example: existing A and B with new A' and C, where A' matches A, leave
                        // the new list as [C] and return [A]; B is deleted and C is added.
                        if (isDoCommand)
                        {
                            newDraftElements.Remove(electricSymbolToRemove);

                            tempNewDraftElements.Remove(electricSymbolToRemove);

                            electricSymbol.Width = electricSymbolToRemove.Width;

                            electricSymbol.Height = electricSymbolToRemove.Height;

                            electricSymbolToRemove.Dispose();
                        }

                        draftElementsToRemove.Add(electricSymbol);
                    }
                }
            }

            return draftElementsToRemove;
        }

        /// <summary>
        /// Returns the first new symbol with an equal AssociatedMode, the same Filepath and a
        /// Location equal within 0.01 by Location.Equals, or null if there is none.
        /// </summary>
        private static SimpleOutputSymbol GetElectricSymbolToRemove(List<SimpleOutputSymbol> newDraftElements, SimpleOutputSymbol currentElectricSymbol)
        {
            double retainingDistance = 0.01;

            foreach (SimpleOutputSymbol newDraftElement in newDraftElements)
            {
                if (currentElectricSymbol.AssociatedMode.Equals(newDraftElement.AssociatedMode)
                    && currentElectricSymbol.Filepath == newDraftElement.Filepath)
                {
                    if (currentElectricSymbol.Location.Equals(newDraftElement.Location, retainingDistance))
                    {
                        return newDraftElement;
                    }
                }
            }

            return null;
        }
    }
}
