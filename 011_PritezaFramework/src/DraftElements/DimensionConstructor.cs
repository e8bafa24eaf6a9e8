/*
 * Creates a SimpleDimension between two points and styles it from the current user settings: font
 * name, size and color, line width, and the color, style and thickness of its extension lines.
 * Construct is static and the constructor is private, so no instances are made.
 */
namespace Priteza.Framework.DraftElements
{
	using System;
	using Priteza.Datamodel.DraftElements;
	using Priteza.Datamodel.DraftElements.Dimensions;
	using Priteza.Datamodel.DraftElements.Lines;
	using Priteza.Geom2D;

	public class DimensionConstructor
	{
		private DimensionConstructor()
		{
		}

		public static SimpleDimension Construct(AssociatedMode associatedMode, Point2D startPoint, Point2D endPoint)
		{
			if (associatedMode == null)
			{
				throw new ArgumentNullException("associatedMode");
			}

			var dimension = new SimpleDimension(associatedMode, startPoint, endPoint);

			dimension.FontData.Name = Get.PritezaSettings.CurrentUserSettings.DimensionFontName;
			dimension.FontData.Size = Get.PritezaSettings.CurrentUserSettings.DimensionFontSize;
			dimension.FontData.Color = Get.PritezaSettings.CurrentUserSettings.DimensionFontColor;
			dimension.LineWidth = Get.PritezaSettings.CurrentUserSettings.DimensionLineThickness;

			dimension.ExtensionLineColor = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineColor;
			// The stored style setting is cast straight to OutputLineStyle, so its numeric value
			// must match that enum's numbering.
			dimension.ExtensionLineStyle = (OutputLineStyle)Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineStyle;
			dimension.ExtensionLineThickness = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineThickness;

			return dimension;
		}
	}
}
