/*
 * Moves page elements on an output page by one vector and returns the same list with the negated
 * vector as its inverse. Draft page elements move the label or output symbol they wrap. Any other
 * draft element type throws NotImplementedException, possibly after earlier elements in the list
 * were already moved. All other page elements move their own location.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.DraftElements.OutputSymbols;

namespace ApertureCommands
{
	class MovePageElementsCommand : PageCommand
	{
		private readonly List<OutputablePageElement> outputablePageElements;
		private readonly Vector2D moveVector;

		internal MovePageElementsCommand(List<OutputablePageElement> outputablePageElements, Vector2D moveVector)
		{
			// A null list is rejected here, while an empty one makes DoCommand return DoNothing.
			if(outputablePageElements == null)
				throw new ArgumentNullException("elements");

			Description = CommandsStrings.MOVE_PAGE_ELEMENTS;

			this.outputablePageElements = outputablePageElements;
			this.moveVector = moveVector;
		}

		protected override Command DoCommand()
		{
			if(outputablePageElements.Count == 0)
				return Command.DoNothing;

			foreach(var pageElement in outputablePageElements)
			{
				var draftElement = pageElement as DraftPageElement;
				if(draftElement != null)
				{
					var label = draftElement.DraftElement as Label;
					if(label != null)
					{
						label.Location += moveVector;
						continue;
					}

					var symbol = draftElement.DraftElement as OutputSymbol;
					if(symbol != null)
					{
						symbol.Location += moveVector;
						continue;
					}

					throw new NotImplementedException("Unknown draft element");
				}

				pageElement.Location += moveVector;
			}

			// Only the first element is passed to the change manager.
			ChangeManager.Invalidate(outputablePageElements[0], ChangeAspect.All);
			return new MovePageElementsCommand(outputablePageElements, -moveVector);
		}
	}
}
