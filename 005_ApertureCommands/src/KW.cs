/*
 * Undo and selection commands for custom output pages. RestorePageElementsCommand acts only on
 * undo: it puts removed elements back on a page and makes the earlier current element current
 * again. SelectedPageElementsCommand reapplies a saved selection memento when it runs.
 */
using Priteza.Framework.Command;
using System.Collections.Generic;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using CommonClasses;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.GroupObjects;
using System.Windows;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.UI;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza_SD = System.Drawing;

namespace ApertureCommands
{
    internal class RestorePageElementsCommand : UndoCommand
    {
        readonly List<OutputablePageElement> elements;
        readonly CustomOutputPage page;
        readonly OutputablePageElement previousElement;

        public RestorePageElementsCommand(Command parent, CustomOutputPage outputPage, List<OutputablePageElement> removedElements, OutputablePageElement previous) : base(parent)
        {
            page = outputPage;
            elements = removedElements;
            previousElement = previous;
        }

        /// <summary>
        ///   Виконання відміни
        /// </summary>
        protected override void DoUndo()
        {
            // Elements return in list order, each announced as Changed; an empty list adds
            // nothing, but the standard draft mode is still set.
            foreach (var element in elements)
            {
                page.Elements.Add(element);

                ChangeManager.Invalidate(element, ChangeAspect.Changed);
            }
                
            // A null earlier element leaves the page's current element unchanged.
            if(previousElement!=null)
                page.CurrentElement = previousElement;
            DraftElementManager.SetStandardMode();
        }
    }
    internal class SelectedPageElementsCommand : UndoCommand
    {
        public SelectedPageElementsCommand(Command parent, SelectionMemento selection) : base(parent)
        {
            SelectedPageElements = selection;
            // Considerable is cleared here, for this selection step only.
            Considerable = false;
        }

        #region Properties
        /// <summary>
        ///   Список об'єктів для редагування
        /// </summary>
        SelectionMemento SelectedPageElements { get; set; }
        #endregion

        #region Command implementation

        /// <summary>
        ///   Виконати дію
        /// </summary>
        /// <returns>Команда, що виконалась</returns>
        protected override Command DoCommand()
        {
          
            // The memento applies the selection it holds; this command stores no other state.
            SelectedPageElements.ApplySelection();
            return base.DoCommand();
        }

        #endregion
    }
}
