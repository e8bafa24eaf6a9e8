/*
 * Sets one rotation angle on every given element and reports each change. The undo is a cumulative
 * command of one-element commands, each carrying that element's own former angle, so differing
 * angles are restored individually.
 */
#region Using
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
#endregion

namespace ApertureCommands
{
    internal class SetElementAngle : PageCommand
    {
        private readonly List<OutputablePageElement> elements;
        private readonly double angle;

        public SetElementAngle(List<OutputablePageElement> elements, double angle)
        {
            if (elements == null)
            {
                throw new System.ArgumentNullException(nameof(elements));
            }

            this.Description = CommandsStrings.SET_ANGLE_TO_PAGE_ELEMENT;
            this.elements = elements;
            this.angle = angle;
        }

     

        protected override Command DoCommand()
        {
            // With an empty list, the returned command holds no inverse steps.
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            foreach (OutputablePageElement element in elements)
            {
                double oldAngle = element.Angle;
                element.Angle = angle;
                ChangeManager.Invalidate(element, ChangeAspect.Appearance);
                command.Add(new SetElementAngle(new List<OutputablePageElement> { element }, oldAngle));
            }

            return command;
        }
    }
}
