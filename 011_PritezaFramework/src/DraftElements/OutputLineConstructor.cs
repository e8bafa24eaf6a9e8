/*
 * Creates an OutputLine between two points, taking color, width and both arrowhead flags from the
 * current draft element when that is an OutputLine, and from the user settings otherwise.
 */
namespace Priteza.Framework.DraftElements
{
	using System;
	using Priteza.Datamodel.DraftElements;
	using Priteza.Datamodel.DraftElements.Lines;
	using Priteza.Geom2D;

	public class OutputLineConstructor
	{
		private OutputLineConstructor()
		{
		}

		public static OutputLine Construct(AssociatedMode associatedMode, Point2D startPoint, Point2D endPoint)
		{
			if (associatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}

			var line = new OutputLine(associatedMode, startPoint, endPoint);
			// The as-cast yields null when there is no current element or it is of another type;
			// each ?? below then falls back to the settings value.
			var curLine = Get.CurDraftElement as OutputLine;

			line.Color = curLine?.Color ?? Get.PritezaSettings.CurrentUserSettings.OutputLineColor;
			line.Width = curLine?.Width ?? Get.PritezaSettings.CurrentUserSettings.OutputLineWidth;
			line.EnabledArrowhead = curLine?.EnabledArrowhead ?? Get.PritezaSettings.CurrentUserSettings.EnabledOutputLineEndCap;
			line.EnabledStartArrowhead = curLine?.EnabledStartArrowhead ?? Get.PritezaSettings.CurrentUserSettings.EnabledOutputLineStartCap;

			return line;
		}
	}
}
