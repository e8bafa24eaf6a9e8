/*
 * Undoable document commands that remove, activate and select draft elements, create and edit
 * output symbols and lines, and change label frames and hatches. Most Execute methods change the
 * document, then return a command of the same kind that carries the values read just before the
 * change, so running the result puts those values back. Commands with no work return
 * Command.DoNothing. Commands that touch several elements collect their inverses in an
 * UndoCumulativeCommand. Selection commands record a SelectionState before changing the selection.
 * They may switch DraftElementManager to the command's associated mode while they run and switch
 * back afterwards.
 */
using DralaVan;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
namespace ApertureCommands
{
	/// <summary>
	/// Removes one draft element from the document. If no element was given, it removes whatever
	/// element is current when Execute runs.
	/// </summary>
	internal class RemoveDraftElementCommand : DocumentCommand
	{

		/// <summary>
		/// Stays null until Execute runs, which then fills it with the current element, so running
		/// the same instance again targets that same element.
		/// </summary>
		private Priteza.Datamodel.DraftElements.DraftElement element;
		public RemoveDraftElementCommand()
		{
			Description = DralaVan.CommandsStrings.REMOVE_DRAFT_ELEMENT;
		}
		
		public RemoveDraftElementCommand(DraftElement draftElement) : this()
		{
			Element = draftElement;
		}
		private Priteza.Datamodel.DraftElements.DraftElement Element
		{
			get
			{
				return element;
			}
			set
			{
				element = value;
			}
		}
		/// <summary>
		/// Records the element's selection state and its index before removing it. It also records
		/// whether the element was the current one, and passes all three to the returned
		/// DraftElementFlagCommand.
		/// </summary>
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			Priteza.Datamodel.DraftElements.DraftElement draftElement = document.CurrentDraftElement;
			if (Element == null)
			{
				Element = draftElement;
			}
			if (Element == null)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			// Read while the element is still in the collection, because RemoveAt follows.
			bool isSelected = document.DraftElements.IsSelected(element);
			int removedIndex = document.DraftElements.IndexOf(Element);
			// An element that is not in the document throws here instead of returning DoNothing.
			if (removedIndex < 0)
			{
				throw new InvalidOperationException("index < 0");
			}
			document.DraftElements.RemoveAt(removedIndex);
			ChangeManager.Invalidate(Element, ChangeAspect.Associations);
			// element == draftElement is true when the removed element was current. For example, a
			// command built with no element always removes the current one, so this is true.
			return new DraftElementFlagCommand(this, element, removedIndex, element == draftElement, isSelected);
		}
	}
}
namespace ApertureCommands
{
	/// <summary>
	/// Removes every element of a given collection from the document and returns a
	/// DraftElementCollectionCommand built from that same collection and the previous current
	/// element.
	/// </summary>
	internal class RemoveSelectedElementsCommand : DocumentCommand
	{

		/// <summary>
		/// Held by reference as passed in. Each item must be a DraftElement, or the cast in the
		/// foreach throws InvalidCastException.
		/// </summary>
		private ICollection elements;
		public RemoveSelectedElementsCommand(ICollection selectedElements)
		{
			elements = selectedElements;
		}
		private ICollection Elements
		{
			get
			{
				return elements;
			}
		}
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			// The current element is read before any removal, so the returned command gets the
			// element that was current beforehand.
			Priteza.Datamodel.DraftElements.DraftElement value = document.CurrentDraftElement;
			foreach (Priteza.Datamodel.DraftElements.DraftElement item in Elements)
			{
				document.DraftElements.Remove(item);
				ChangeManager.Invalidate(item, ChangeAspect.Associations);
			}
			return new DraftElementCollectionCommand(this, Elements, value);
		}
	}
}
namespace ApertureCommands
{

	/// <summary>
	/// Makes a given element the current one. Its inverse is another ActivateDraftElementCommand
	/// for the element that was current before.
	/// </summary>
	public class ActivateDraftElementCommand : DocumentCommand
	{

		private Priteza.Datamodel.DraftElements.DraftElement element;
		public ActivateDraftElementCommand(DraftElement draftElement)
		{
			if (draftElement == null)
			{
				throw new ArgumentNullException("draftElement");
			}
			element = draftElement;
			Description = "!";
			base.Considerable = false;
		}
		private Priteza.Datamodel.DraftElements.DraftElement Element
		{
			get
			{
				return element;
			}
		}
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			Priteza.Datamodel.DraftElements.DraftElement currentDraftElement = document.CurrentDraftElement;
			// The element is already current, so nothing changes and no inverse is needed.
			if (Element == currentDraftElement)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			// An element no longer in the document is never made current.
			if (!document.DraftElements.Contains(Element))
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			document.CurrentDraftElement = Element;
			// When no element was current before, the switch still happens, but the result is
			// DoNothing rather than an inverse.
			if (currentDraftElement != null)
			{
				return new ActivateDraftElementCommand(currentDraftElement);
			}
			return Priteza.Framework.Command.Command.DoNothing;
		}
	}
}
namespace ApertureCommands
{
	internal partial class RectangleSelectionCommand : SelectionCommandBase
	{
		/// <summary>
		/// A null rectangle makes ApplySelection select every visible element of one type. A
		/// non-null rectangle selects by point or by containment, depending on its size.
		/// </summary>
		public RectangleSelectionCommand(Rectangle2D rectangle, double firstValue, double secondValue, double thirdValue, bool isFlagged) : base(rectangle, firstValue, secondValue, thirdValue, isFlagged)
		{
		}
		/// <summary>
		/// No rectangle and NaN values, so this form selects all visible elements.
		/// </summary>
		public RectangleSelectionCommand() : this(null, double.NaN, double.NaN, double.NaN, false)
		{
		}
		/// <summary>
		/// Works like SelectionCommandBase.Execute, except that the elements it finds replace the
		/// visible selection instead of being added to it, and the current element is not
		/// reassigned. A command without a stored mode adopts the active one. A command with a
		/// stored mode switches to it for the selection and then switches back.
		/// </summary>
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
			if (AssociatedMode == null)
			{
				AssociatedMode = associatedMode;
			}
			else
			{
				DraftElementManager.SetCurrentAssociatedMode(AssociatedMode);
			}
			// The snapshot is taken before any deselection, so the returned ActionUndoCommand
			// holds the selection as it was.
			SelectionState result = new SelectionState(document, AssociatedMode);
			ApplyRectangleSelection(document);
			// The mode is switched back only when this command switched it, which is when the
			// stored mode differs from the one that was active.
			if (AssociatedMode != associatedMode)
			{
				DraftElementManager.SetCurrentAssociatedMode(associatedMode);
			}
			return new ActionUndoCommand(this, result);
		}
		/// <summary>
		/// The elements in the rectangle replace the visible selection.
		/// </summary>
		private void ApplyRectangleSelection(Priteza.Datamodel.Document.Document document)
		{
			// Deselecting first empties the selection, so the first element found by
			// ApplySelection sets the type that SelectIfSameType keeps to.
			DeselectVisibleElements(document);
			ApplySelection(document);
		}
		private static void DeselectVisibleElements(Priteza.Datamodel.Document.Document document)
		{
			Priteza.Datamodel.DraftElements.DraftElementCollection selectedVisibleDraftElements = DraftElementManager.GetSelectedVisibleDraftElements();
			document.DraftElements.DeselectRange(selectedVisibleDraftElements);
		}
		/// <summary>
		/// A null element is ignored.
		/// </summary>
		private static void DeselectElement(Priteza.Datamodel.Document.Document document, Priteza.Datamodel.DraftElements.DraftElement draftElement)
		{
			if (draftElement == null)
			{
				return;
			}
			document.DraftElements.Deselect(draftElement);
		}
	}
}
namespace ApertureCommands
{
	internal partial class SelectionCommandBase : DocumentCommand
	{
		/// <summary>
		/// Holds null, a DraftElement or a Rectangle2D; constructors turn a Point2D into a
		/// zero-size rectangle. Any other object makes ApplySelection select nothing.
		/// </summary>
		private object target;
		private bool isFlagged;
		private SelectionMode mode;

		/// <summary>
		/// This and the next two doubles, along with isFlagged, are passed unchanged to
		/// DraftElementManager for hit testing and bounds. The defaults are NaN.
		/// </summary>
		private double firstValue;

		private double secondValue;

		private double thirdValue;
		/// <summary>
		/// A point (3, 4) becomes Rectangle2D(3, 4, 0, 0), which ApplySelection treats as a pick at
		/// that point.
		/// </summary>
		public SelectionCommandBase(object selectionTarget, double firstValue, double secondValue, double thirdValue, bool isFlagged) : this(firstValue, secondValue, thirdValue, isFlagged)
		{
			if (selectionTarget is Point2D)
			{
				target = new Rectangle2D(((Point2D)selectionTarget).X, ((Point2D)selectionTarget).Y, 0.0, 0.0);
			}
			else
			{
				target = selectionTarget;
			}
		}
		public SelectionCommandBase() : this(double.NaN, double.NaN, double.NaN, false)
		{
		}
		/// <summary>
		/// Leaves target null, so ApplySelection will select all visible elements.
		/// </summary>
		public SelectionCommandBase(double firstValue, double secondValue, double thirdValue, bool isFlagged)
		{
			this.firstValue = firstValue;
			this.secondValue = secondValue;
			this.thirdValue = thirdValue;
			this.isFlagged = isFlagged;
		}
		/// <summary>
		/// Selects the target: everything visible (no target), the given element, the element at
		/// a point (a rectangle of zero size) or the elements inside the rectangle, keeping to the
		/// type of the first selected element.
		/// </summary>
		protected void ApplySelection(Priteza.Datamodel.Document.Document document)
		{
			if (target == null)
			{
				SelectAllVisible(document);
			}
			else if (target is DraftElement draftElement)
			{
				SelectIfSameType(document, draftElement);
			}
			else if (target is Rectangle2D rectangle)
			{
				// Only a rectangle with both width and height zero is a point pick. A rectangle of
				// width 0 and height 5 goes to the containment loop instead.
				if (rectangle.Width == 0.0 && rectangle.Height == 0.0)
				{
					SelectIfSameType(document, DraftElementManager.GetDraftElement(new Point2D(rectangle.X, rectangle.Y), firstValue, secondValue, thirdValue, isFlagged));
					return;
				}
				// Each visible element is tested on its own bounds and must lie fully inside the
				// rectangle. Elements whose bounds come back null are skipped.
				foreach (DraftElement item in DraftElementManager.GetVisibleDraftElements(document, true))
				{
					Rectangle2D bounds = DraftElementManager.GetDraftElementsBounds(new[] { item }, firstValue, secondValue, thirdValue, isFlagged, false);
					if (bounds != null && rectangle.Contains(bounds))
					{
						SelectIfSameType(document, item);
					}
				}
			}
		}
		public SelectionCommandBase(DraftElement draftElement) : this(draftElement, double.NaN, double.NaN, double.NaN, false)
		{
		}
		protected object Target
		{
			get
			{
				return target;
			}
		}
		protected double FirstValue
		{
			get
			{
				return firstValue;
			}
			private set
			{
				firstValue = value;
			}
		}
		protected double SecondValue
		{
			get
			{
				return secondValue;
			}
			private set
			{
				secondValue = value;
			}
		}
		protected double ThirdValue
		{
			get
			{
				return thirdValue;
			}
			private set
			{
				thirdValue = value;
			}
		}
		protected bool IsFlagged
		{
			get
			{
				return isFlagged;
			}
			private set
			{
				isFlagged = value;
			}
		}
		/// <summary>
		/// Adds the target to the existing selection without clearing it first. The selection is
		/// recorded in the stored associated mode before any change and returned inside an
		/// ActionUndoCommand.
		/// </summary>
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
			if (AssociatedMode == null)
			{
				AssociatedMode = associatedMode;
			}
			else
			{
				DraftElementManager.SetCurrentAssociatedMode(AssociatedMode);
			}
			SelectionState result = new SelectionState(document, AssociatedMode);
			ApplySelection(document);
			// Assigns the current element to itself, so its setter runs again with the same value
			// after the selection has changed.
			if (document.CurrentDraftElement != null)
			{
				document.CurrentDraftElement = document.CurrentDraftElement;
			}
			if (AssociatedMode != associatedMode)
			{
				DraftElementManager.SetCurrentAssociatedMode(associatedMode);
			}
			return new ActionUndoCommand(this, result);
		}
		/// <summary>
		/// Null until the first Execute, which stores the mode active at that time. Later
		/// executions switch to this stored mode.
		/// </summary>
		protected AssociatedMode AssociatedMode
		{
			get;
			set;
		}
		private void SelectAllVisible(Priteza.Datamodel.Document.Document document)
		{
			List<Priteza.Datamodel.DraftElements.DraftElement> visibleDraftElements = DraftElementManager.GetVisibleDraftElements(document, true);
			foreach (Priteza.Datamodel.DraftElements.DraftElement item in visibleDraftElements)
			{
				SelectIfSameType(document, item);
			}
		}
		/// <summary>
		/// Selects the element only if the selection is empty or the element has exactly the same
		/// runtime type as the first selected visible element. A subclass does not count as a
		/// match. For example, if an OutputLine is selected first, a SimpleOutputSymbol is skipped.
		/// </summary>
		private static void SelectIfSameType(Priteza.Datamodel.Document.Document document, Priteza.Datamodel.DraftElements.DraftElement draftElement)
		{
			if (draftElement == null)
			{
				return;
			}
			// Read again on each call, so within a loop the first element selected into an empty
			// selection fixes the type for the rest.
			Priteza.Datamodel.DraftElements.DraftElementCollection selectedVisibleDraftElements = DraftElementManager.GetSelectedVisibleDraftElements();
			if (selectedVisibleDraftElements.Count == 0)
			{
				document.DraftElements.Select(draftElement);
				return;
			}
			Type type = selectedVisibleDraftElements[0].GetType();
			Type type2 = draftElement.GetType();
			if (type == type2)
			{
				document.DraftElements.Select(draftElement);
			}
		}
		public SelectionMode Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}
		}
	}
	internal partial class SelectionState
	{

		/// <summary>
		/// These four fields are captured once in the constructor and never change, so the same
		/// state can be restored any number of times.
		/// </summary>
		private readonly Priteza.Datamodel.Document.Document document;
		private readonly Priteza.Datamodel.DraftElements.DraftElement element;

		private readonly Priteza.Datamodel.DraftElements.AssociatedMode mode;

		private readonly Priteza.Datamodel.DraftElements.DraftElementCollection elements;
		protected Priteza.Datamodel.Document.Document Document
		{
			get
			{
				return document;
			}
		}
		protected Priteza.Datamodel.DraftElements.DraftElementCollection Elements
		{
			get
			{
				return elements;
			}
		}
		/// <summary>
		/// The selection is read in whichever mode is active when the constructor runs, so callers
		/// switch to the recorded mode first.
		/// </summary>
		public SelectionState(Priteza.Datamodel.Document.Document document, Priteza.Datamodel.DraftElements.AssociatedMode mode)
		{
			this.document = document;
			this.mode = mode;
			element = document.CurrentDraftElement;
			elements = DraftElementManager.GetSelectedVisibleDraftElements();
		}
		/// <summary>
		/// Restores the recorded selection and current element in the recorded mode; the active
		/// mode is left as it was.
		/// </summary>
		public void Restore()
		{
			Priteza.Datamodel.DraftElements.AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
			if (mode != null && mode != associatedMode)
			{
				DraftElementManager.SetCurrentAssociatedMode(mode);
			}
			// Everything visible and selected now is deselected before the recorded elements are
			// selected again, so selections made after the snapshot are dropped.
			document.DraftElements.DeselectRange(DraftElementManager.GetSelectedVisibleDraftElements());
			document.DraftElements.SelectRange(elements);
			document.CurrentDraftElement = element;
			// Switches back only if Restore switched modes above. A null recorded mode leaves the
			// active mode alone throughout.
			if (mode != null && mode != associatedMode)
			{
				DraftElementManager.SetCurrentAssociatedMode(associatedMode);
			}
		}
	} 
}
namespace ApertureCommands
{

	/// <summary>
	/// Builds a colored output symbol from a file path, location and size in the constructor and
	/// stores it in DraftElement. A null mode throws before anything is built.
	/// </summary>
	internal class CreateOutputSymbolCommand : AddDraftElementCommand
	{
		public CreateOutputSymbolCommand(AssociatedMode associatedMode, string filepath, Color color, Point2D location, SizeF size)
		{
			Description = CommandsStrings.CREATE_OUTPUT_SYMBOL;
			if (associatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}
			SimpleOutputSymbol simpleOutputSymbol = OutputSymbolConstructor.Construct(associatedMode, filepath, location, size);
			// The given color replaces whatever color the constructor set.
			simpleOutputSymbol.Color = color;
			DraftElement = simpleOutputSymbol;
		}
	}
}
namespace ApertureCommands
{

	/// <summary>
	/// Builds a picture symbol with its original bounds and angle, then moves it to the location.
	/// Unlike the output symbol command, the mode is not checked for null here.
	/// </summary>
	internal class CreatePictureSymbolCommand : AddDraftElementCommand
	{
		public CreatePictureSymbolCommand(AssociatedMode associatedMode, string filepath, Rectangle2D originalBounds, Point2D location, double angle)
		{
			Description = CommandsStrings.ADD_PICTURE;
			PictureOutputSymbol pictureOutputSymbol = new PictureOutputSymbol(associatedMode, null, filepath, originalBounds, angle);
			pictureOutputSymbol.Location = location;
			DraftElement = pictureOutputSymbol;
		}
	}
}
namespace ApertureCommands
{

	/// <summary>
	/// Applies the location, angle and size of ModifiedObject to a symbol. It returns another
	/// EditOutputSymbolCommand that carries the symbol's previous shape, location and angle.
	/// </summary>
	internal class EditOutputSymbolCommand : DocumentCommand
	{

		public EditOutputSymbolCommand(OutputSymbol symbol, Transformed2DObject modifiedObject)
		{
			Description = CommandsStrings.EDIT_OUTPUT_SYMBOL;
			if (symbol == null)
			{
				throw new ArgumentNullException("symbol");
			}
			if (modifiedObject == null)
			{
				throw new ArgumentNullException("modifiedObject");
			}
			OriginalSymbol = symbol;
			ModifiedObject = modifiedObject;
		}
		protected OutputSymbol OriginalSymbol
		{
			get;
			private set;
		}
		protected Transformed2DObject ModifiedObject
		{
			get;
			private set;
		}
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			Point2D location = OriginalSymbol.Location;
			double angle = OriginalSymbol.Angle;
			PictureOutputSymbol pictureOutputSymbol = OriginalSymbol as PictureOutputSymbol;
			// The old shape is captured before any change. For a picture it is a copy of its
			// Shape; for any other symbol it is a Width by Height area at the origin.
			Area shape = (pictureOutputSymbol == null) ? new Area(0.0, 0.0, OriginalSymbol.Width, OriginalSymbol.Height) : new Area(pictureOutputSymbol.Shape);
			OriginalSymbol.Location = ModifiedObject.Location;
			OriginalSymbol.Angle = ModifiedObject.Angle;
			if (pictureOutputSymbol != null)
			{
				// Pictures are sized through scale factors relative to their original bounds, with
				// Thickness standing for height. For example, an original width of 200 and a
				// modified width of 50 give ScaleX 0.25.
				pictureOutputSymbol.ScaleX = ModifiedObject.Width / pictureOutputSymbol.OriginalBounds.Width;
				pictureOutputSymbol.ScaleY = ModifiedObject.Thickness / pictureOutputSymbol.OriginalBounds.Height;
			}
			else
			{
				// Other symbols take the width directly and take Thickness as their height.
				OriginalSymbol.Width = ModifiedObject.Width;
				OriginalSymbol.Height = ModifiedObject.Thickness;
			}
			ChangeManager.Invalidate(OriginalSymbol, ChangeAspect.ListedProperties);
			OutputSymbol originalSymbol = OriginalSymbol;
			Transformed2DObject modifiedObject = new Transformed2DObject(shape)
			{
				Location = location,
				Angle = angle
			};
			return new EditOutputSymbolCommand(originalSymbol, modifiedObject);
		}
	}
}
namespace ApertureCommands
{

	internal class SetOutputSymbolColorCommand : DocumentCommand
	{

		private readonly Color defaultColor;
		private readonly Color electricalColor;
		private List<SimpleOutputSymbol> symbols;
		public SetOutputSymbolColorCommand(Color symbolColor, Color electricalSymbolColor)
		{
			Description = CommandsStrings.SET_OUTPUT_SYMBOL_COLOR;
			defaultColor = symbolColor;
			electricalColor = electricalSymbolColor;
		}
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			if (document == null)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			// Snapshots the SimpleOutputSymbol elements into a list; OfType skips every other kind
			// of element.
			symbols = Enumerable.ToList(Enumerable.OfType<SimpleOutputSymbol>(document.DraftElements));
			if (symbols.Count == 0)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			foreach (SimpleOutputSymbol item in symbols)
			{
				// Whether a symbol is electrical is decided from its file path, which chooses
				// between the two colors.
				Color color = (!OutputSymbolConstructor.IsElectricalSymbol(item.Filepath)) ? defaultColor : electricalColor;
				// Each sub-command runs at once, and the inverse it returns is added to the
				// cumulative command, so one undo restores every symbol's color.
				undoCumulativeCommand.Insert(new SetSimpleSymbolColorCommand(item, color).Execute(document));
			}
			return undoCumulativeCommand;
		}
	}
}
namespace ApertureCommands
{

	internal class SetOutputSymbolAngleCommand : OutputSymbolValueCommand
	{
		public SetOutputSymbolAngleCommand(OutputSymbol symbol, double angle) : base(symbol, angle)
		{
			Description = CommandsStrings.SET_OUTPUT_SYMBOL_ANGLE;
		}
		public SetOutputSymbolAngleCommand(double angle) : this(null, angle)
		{
		}

		/// <summary>
		/// Returns a command holding the old angle, so running it puts that angle back.
		/// </summary>
		protected override Priteza.Framework.Command.Command ApplyValue(OutputSymbol symbol, double value)
		{
			double angle = symbol.Angle;
			symbol.Angle = value;
			return new SetOutputSymbolAngleCommand(symbol, angle);
		}
	}
}
namespace ApertureCommands
{

	internal class SetSimpleSymbolColorCommand : PerElementCommand<SimpleOutputSymbol>
	{

		private readonly Color newColor;
		public SetSimpleSymbolColorCommand(SimpleOutputSymbol symbol, Color color) : base(symbol)
		{
			Description = CommandsStrings.SET_OUTPUT_SYMBOL_COLOR;
			newColor = color;
		}
		public SetSimpleSymbolColorCommand(Color color) : this(null, color)
		{
		}

		/// <summary>
		/// Reads the old color before setting the new one and returns it in a new command of the
		/// same type.
		/// </summary>
		protected override Priteza.Framework.Command.Command CreateCommand(SimpleOutputSymbol symbol)
		{
			Color color = symbol.Color;
			symbol.Color = newColor;
			return new SetSimpleSymbolColorCommand(symbol, color);
		}
	}
}
namespace ApertureCommands
{

	internal class SetOutputSymbolHeightCommand : OutputSymbolValueCommand
	{
		/// <summary>
		/// Replaced by the constructor argument, so the true default only matters before
		/// construction finishes.
		/// </summary>
		private bool proportional = true;
		public SetOutputSymbolHeightCommand(OutputSymbol symbol, double height, bool keepProportions) : base(symbol, height)
		{
			Description = CommandsStrings.SET_OUTPUT_SYMBOL_HEIGHT;
			proportional = keepProportions;
		}
		public SetOutputSymbolHeightCommand(double height, bool keepProportions) : this(null, height, keepProportions)
		{
		}
		protected override Priteza.Framework.Command.Command ApplyValue(OutputSymbol symbol, double value)
		{
			double height = symbol.Height;
			symbol.Height = value;
			if (proportional)
			{
				// Width is scaled by the ratio of new height to old height. For example, height 10
				// to 20 takes width 4 to 8. With an old height of zero, the double ratio is
				// infinite or NaN.
				symbol.Width *= symbol.Height / height;
			}
			// The inverse keeps the same proportional flag, so undoing 20 back to 10 scales width
			// by 10/20 and returns it to 4.
			return new SetOutputSymbolHeightCommand(symbol, height, proportional);
		}
	}
}
namespace ApertureCommands
{

	/// <summary>
	/// Stores one double and hands it to ApplyValue when CreateCommand runs for a symbol.
	/// Subclasses decide which property the value sets.
	/// </summary>
	internal abstract class OutputSymbolValueCommand : PerElementCommand<OutputSymbol>
	{

		private double originalValue = double.NaN;
		internal OutputSymbolValueCommand(OutputSymbol symbol, double value) : base(symbol)
		{
			OriginalValue = value;
		}
		protected double OriginalValue
		{
			get
			{
				return originalValue;
			}
			private set
			{
				originalValue = value;
			}
		}

		protected abstract Priteza.Framework.Command.Command ApplyValue(OutputSymbol symbol, double value);

		/// <summary>
		/// ApplyValue must return the inverse command, built from the value it replaced.
		/// </summary>
		protected override Priteza.Framework.Command.Command CreateCommand(OutputSymbol symbol)
		{
			return ApplyValue(symbol, OriginalValue);
		}
	}
}
namespace ApertureCommands
{

	internal class SetOutputSymbolWidthCommand : OutputSymbolValueCommand
	{
		private readonly bool proportional = true;
		public SetOutputSymbolWidthCommand(OutputSymbol symbol, double width, bool keepProportions) : base(symbol, width)
		{
			Description = CommandsStrings.SET_OUTPUT_SYMBOL_WIDTH;
			proportional = keepProportions;
		}
		public SetOutputSymbolWidthCommand(double width, bool keepProportions) : this(null, width, keepProportions)
		{
		}
		protected override Priteza.Framework.Command.Command ApplyValue(OutputSymbol symbol, double value)
		{
			double width = symbol.Width;
			symbol.Width = value;
			if (proportional)
			{
				// Height follows the width ratio. For example, width 4 to 8 doubles the height; an
				// old width of zero gives an infinite or NaN ratio.
				symbol.Height *= symbol.Width / width;
			}
			return new SetOutputSymbolWidthCommand(symbol, width, proportional);
		}
	}
}
namespace ApertureCommands
{

	public class CreateLineCommand : AddDraftElementCommand
	{
		/// <summary>
		/// Builds a new line between two points in the given mode. A null mode throws.
		/// </summary>
		public CreateLineCommand(AssociatedMode associatedMode, Point2D start, Point2D end)
		{
			Description = CommandsStrings.CREATE_LINE;
			if (associatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}
			DraftElement = OutputLineConstructor.Construct(associatedMode, start, end);
		}
		public CreateLineCommand(OutputLine line)
		{
			Description = CommandsStrings.CREATE_LINE;
			// A null line and a line with a null mode both throw ArgumentNullException naming
			// associatedMode.
			if (line?.AssociatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}
			// A copy of the line in its own mode is added, not the instance that was passed in.
			DraftElement = ((Priteza.Datamodel.DraftElements.DraftElement)line).Copy(((Priteza.Datamodel.DraftElements.DraftElement)line).AssociatedMode);
		}
	}
}
namespace ApertureCommands
{

	/// <summary>
	/// Moves both end points of a line and returns an EditLineCommand that holds the old end
	/// points.
	/// </summary>
	public class EditLineCommand : DocumentCommand
	{
		public EditLineCommand(OutputLine line, Point2D start, Point2D end)
		{
			if (line == null)
			{
				throw new ArgumentNullException("line");
			}
			// NaN end points are rejected when the command is built, so Execute never writes them.
			if (start.IsNaN() || end.IsNaN())
			{
				throw new ArgumentException("edge point is NaN");
			}
			Line = line;
			P1 = start;
			P2 = end;
			Description = CommandsStrings.EDIT_LINE;
		}
		private OutputLine Line
		{
			get;
		}
		private Point2D P1
		{
			get;
		}
		private Point2D P2
		{
			get;
		}
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			// Both old points are read before either is written, so the inverse restores the exact
			// previous pair.
			Point2D p = Line.P1;
			Point2D p2 = Line.P2;
			Line.P1 = P1;
			Line.P2 = P2;
			ChangeManager.Invalidate(Line, ChangeAspect.ListedProperties);
			return new EditLineCommand(Line, p, p2);
		}
	}
}
namespace ApertureCommands
{

	/// <summary>
	/// Sets EnabledArrowhead, the end arrowhead, on a line. The inverse holds the previous flag.
	/// </summary>
	internal class SetLineArrowheadCommand : PerElementCommand<OutputLine>
	{
		public SetLineArrowheadCommand(OutputLine line, bool enabled) : base(line)
		{
			Enabled = enabled;
			Description = CommandsStrings.SET_LINE_ARROWHEAD;
		}
		public SetLineArrowheadCommand(bool enabled) : this(null, enabled)
		{
		}
		private bool Enabled
		{
			get;
		}
		protected override Priteza.Framework.Command.Command CreateCommand(OutputLine line)
		{
			bool enabledArrowhead = line.EnabledArrowhead;
			line.EnabledArrowhead = Enabled;
			return new SetLineArrowheadCommand(line, enabledArrowhead);
		}
	}
}
namespace ApertureCommands
{

	internal class SetLineColorCommand : PerElementCommand<OutputLine>
	{
		public SetLineColorCommand(OutputLine line, Color color) : base(line)
		{
			Color = color;
			Description = CommandsStrings.SET_LINE_COLOR;
		}
		public SetLineColorCommand(Color color) : this(null, color)
		{
		}
		private Color Color
		{
			get;
		}
		/// <summary>
		/// Reads the old color before setting the new one and returns it in a new command of the
		/// same type.
		/// </summary>
		protected override Priteza.Framework.Command.Command CreateCommand(OutputLine line)
		{
			Color color = line.Color;
			line.Color = Color;
			return new SetLineColorCommand(line, color);
		}
	}
}
namespace ApertureCommands
{
	/// <summary>
	/// Sets width, color and both arrowheads on each given line. The result is a cumulative command
	/// of single-line inverses.
	/// </summary>
	internal class ApplyLinePropertiesCommand : DocumentCommand
	{

		private List<OutputLine> targetLines;
		private float newWidth;
		private Color newColor;
		private bool newStartArrowhead;
		private bool newEndArrowhead;
		public ApplyLinePropertiesCommand(List<OutputLine> lines, float width, Color color, bool startArrowhead, bool endArrowhead)
		{
			Description = CommandsStrings.SET_APPLY_PROPERTIES_TO_ALL_LINES;
			targetLines = lines;
			newWidth = width;
			newColor = color;
			newStartArrowhead = startArrowhead;
			newEndArrowhead = endArrowhead;
		}
		public override Priteza.Framework.Command.Command Execute(Priteza.Datamodel.Document.Document document)
		{
			if (targetLines.Count == 0)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			foreach (OutputLine item in targetLines)
			{
				float width = item.Width;
				Color color = item.Color;
				bool enabledStartArrowhead = item.EnabledStartArrowhead;
				bool enabledArrowhead = item.EnabledArrowhead;
				item.Width = newWidth;
				item.Color = newColor;
				item.EnabledStartArrowhead = newStartArrowhead;
				item.EnabledArrowhead = newEndArrowhead;
				// Each line's inverse holds only that line and its own previous values, so lines
				// with different old settings are each restored correctly.
				undoCumulativeCommand.Insert(new ApplyLinePropertiesCommand(new List<OutputLine>
				{
					item
				}, width, color, enabledStartArrowhead, enabledArrowhead));
			}
			// Every changed line is invalidated after the loop; the empty list has already
			// returned above.
			foreach (OutputLine line in targetLines)
			{
				ChangeManager.Invalidate(line, ChangeAspect.ListedProperties);
			}
			return undoCumulativeCommand;
		}
	}
}
namespace ApertureCommands
{

	/// <summary>
	/// Sets the start arrowhead; SetLineArrowheadCommand handles the end arrowhead through
	/// EnabledArrowhead.
	/// </summary>
	internal class SetLineStartArrowheadCommand : PerElementCommand<OutputLine>
	{
		public SetLineStartArrowheadCommand(OutputLine line, bool enabled) : base(line)
		{
			Enabled = enabled;
			Description = CommandsStrings.SET_LINE_ARROWHEAD;
		}
		public SetLineStartArrowheadCommand(bool enabled) : this(null, enabled)
		{
		}
		private bool Enabled
		{
			get;
		}
		protected override Priteza.Framework.Command.Command CreateCommand(OutputLine line)
		{
			bool enabledStartArrowhead = line.EnabledStartArrowhead;
			line.EnabledStartArrowhead = Enabled;
			return new SetLineStartArrowheadCommand(line, enabledStartArrowhead);
		}
	}
}
namespace ApertureCommands
{

	internal class SetLineStyleCommand : PerElementCommand<OutputLine>
	{
		public SetLineStyleCommand(OutputLine line, OutputLineStyle style) : base(line)
		{
			Style = style;
			Description = CommandsStrings.SET_LINE_STYLE;
		}
		public SetLineStyleCommand(OutputLineStyle style) : this(null, style)
		{
		}
		private OutputLineStyle Style
		{
			get;
		}
		/// <summary>
		/// Reads the old style before setting the new one and returns it in a new command of the
		/// same type.
		/// </summary>
		protected override Priteza.Framework.Command.Command CreateCommand(OutputLine line)
		{
			OutputLineStyle style = line.Style;
			line.Style = Style;
			return new SetLineStyleCommand(line, style);
		}
	}
}
namespace ApertureCommands
{

	internal class SetLineWidthCommand : PerElementCommand<OutputLine>
	{
		public SetLineWidthCommand(OutputLine line, float width) : base(line)
		{
			Width = width;
			Description = CommandsStrings.SET_LINE_WIDTH;
		}
		public SetLineWidthCommand(float width) : this(null, width)
		{
		}
		private float Width
		{
			get;
		}
		/// <summary>
		/// Reads the old width before setting the new one and returns it in a new command of the
		/// same type.
		/// </summary>
		protected override Priteza.Framework.Command.Command CreateCommand(OutputLine line)
		{
			float width = line.Width;
			line.Width = Width;
			return new SetLineWidthCommand(line, width);
		}
	}
}
namespace ApertureCommands
{

	internal class SetLabelAngleCommand : LabelValueCommandBase
	{
		public SetLabelAngleCommand(Label label, double angle) : base(label, angle)
		{
			Description = CommandsStrings.SET_LABEL_ANGLE;
		}
		public SetLabelAngleCommand(double angle) : this(null, angle)
		{
		}

		/// <summary>
		/// Returns a command holding the old angle, so running it puts that angle back.
		/// </summary>
		protected override Priteza.Framework.Command.Command Apply(Label label, double value)
		{
			double angle = label.Angle;
			label.Angle = value;
			return new SetLabelAngleCommand(label, angle);
		}
	}
}
namespace ApertureCommands
{

	internal class SetLabelFrameColorCommand : LabelCommandBase
	{

		private readonly Color newFrameColor;
		public SetLabelFrameColorCommand(Label label, Color color) : base(label)
		{
			newFrameColor = color;
			Description = CommandsStrings.SET_LABEL_FRAME_COLOR;
		}
		public SetLabelFrameColorCommand(Color color) : this(null, color)
		{
		}

		/// <summary>
		/// A null label throws here rather than being skipped.
		/// </summary>
		protected override Priteza.Framework.Command.Command CreateCommand(Label label)
		{
			if (label == null)
			{
				throw new ArgumentNullException("label");
			}
			Color frameColor = label.FrameColor;
			label.FrameColor = newFrameColor;
			return new SetLabelFrameColorCommand(label, frameColor);
		}
	}
}
namespace ApertureCommands
{

	internal class SetLabelHatchColorCommand : LabelCommandBase
	{

		private readonly Color newHatchColor;

		public SetLabelHatchColorCommand(Label label, Color color) : base(label)
		{
			newHatchColor = color;
			Description = CommandsStrings.SET_LINE_COLOR;
		}
		public SetLabelHatchColorCommand(Color color) : this(null, color)
		{
		}

		protected override Priteza.Framework.Command.Command CreateCommand(Label label)
		{
			if (label == null)
			{
				throw new ArgumentNullException("label");
			}
			// The color is changed inside the label's existing HatchProperties object, which is
			// not replaced.
			Color hatchColor = label.HatchProperties.HatchColor;
			label.HatchProperties.HatchColor = newHatchColor;
			return new SetLabelHatchColorCommand(label, hatchColor);
		}
	}
}
namespace ApertureCommands
{

	internal class SetLabelHatchCommand : LabelCommandBase
	{

		private readonly Hatches newHatch;
		private HatchProperties newHatchProperties;
		public SetLabelHatchCommand(Label label, Hatches hatch, HatchProperties properties) : base(label)
		{
			newHatch = hatch;
			newHatchProperties = properties;
			Description = CommandsStrings.SET_HATCH;
		}
		public SetLabelHatchCommand(Hatches hatch, HatchProperties properties) : this(null, hatch, properties)
		{
		}
		/// <summary>
		/// Replaces the hatch and its properties. The hatch color the label had before is kept.
		/// </summary>
		protected override Priteza.Framework.Command.Command CreateCommand(Label label)
		{
			if (label == null)
			{
				throw new ArgumentNullException("label");
			}
			Hatches hatch = label.Hatch;
			HatchProperties hatchProperties = label.HatchProperties;
			// Hatches.Unspecified leaves the label unchanged, yet a command holding the current
			// hatch and properties is still returned.
			if (newHatch != Hatches.Unspecified)
			{
				label.Hatch = newHatch;
				label.HatchProperties = newHatchProperties;
				// Copies the previous color into the new properties object, which is the instance
				// given to the constructor, so changing the hatch pattern does not change its
				// color.
				label.HatchProperties.HatchColor = hatchProperties.HatchColor;
			}
			return new SetLabelHatchCommand(label, hatch, hatchProperties);
		}
	}
}
