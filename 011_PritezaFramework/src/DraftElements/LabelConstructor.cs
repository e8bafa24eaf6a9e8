/*
 * Builds SimpleLabel instances for a given associated mode and rectangle, and rejects a null mode.
 * The short overload names the label from a running counter and styles it from the current user
 * settings. The long overload takes text, font and hatch as given and skips the user settings
 * entirely.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.DraftElements
{
	public class LabelConstructor
	{
		private LabelConstructor()
		{
		}

		/// <summary>
		/// Every call of the short overload in the process shares this counter, so labels read
		/// "Text label 1", "Text label 2" and so on; nothing resets it.
		/// </summary>
		private static int labelNumber = 1;

		public static Priteza.Datamodel.DraftElements.Labels.Label Construct(AssociatedMode associatedMode, Rectangle2D rect)
		{
			if (associatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}
			SimpleLabel label = new SimpleLabel(associatedMode, rect);
			// Post-increment: the current number goes into the text, then the counter advances.
			label.Text = "Text label " + labelNumber++;
			ApplyUserSettings(label);
			return label;
		}

		public static Priteza.Datamodel.DraftElements.Labels.Label Construct(AssociatedMode associatedMode, Rectangle2D rect, string text, FontData fontData, Hatches hatch, HatchProperties hatchProperties)
		{
			if (associatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}
			SimpleLabel label = new SimpleLabel(associatedMode, rect);
			label.Text = text;
			label.FontData = fontData;
			label.Hatch = hatch;
			label.HatchProperties = hatchProperties;
			return label;
		}

		/// <summary>
		/// Copies font name, colour, size and background, frame colour and hatch style from the
		/// current user settings onto the label.
		/// </summary>
		private static void ApplyUserSettings(Priteza.Datamodel.DraftElements.Labels.Label label)
		{
			label.FontData.Name = Get.PritezaSettings.CurrentUserSettings.LabelFontName;
			label.FontData.Color = Get.PritezaSettings.CurrentUserSettings.LabelFontColor;
			label.FontData.Size = Get.PritezaSettings.CurrentUserSettings.LabelFontSize;
			label.FontData.BackgroundColor = Get.PritezaSettings.CurrentUserSettings.LabelBackgroundColor;

			label.FrameColor = Get.PritezaSettings.CurrentUserSettings.LabelFrameColor;

			label.Hatch = Get.PritezaSettings.CurrentUserSettings.LabelBackgroundHatchStyle;
			// A fresh HatchProperties object replaces whatever the label held before, then its
			// angle, line step and colour are set.
			label.HatchProperties = new HatchProperties();
			label.HatchProperties.Angle = Get.PritezaSettings.CurrentUserSettings.LabelBackgroundHatchAngle;
			label.HatchProperties.LineStep = Get.PritezaSettings.CurrentUserSettings.LabelBackgroundHatchLineStep;
			label.HatchProperties.HatchColor = Get.PritezaSettings.CurrentUserSettings.LabelHatchLineColor;
		}
	}
}
