/*
 * Sets a dimension's text color and, depending on the constructor used, its extension line color.
 * It returns a DimensionFontColorCommand that holds the previous text and extension line colors.
 */
using System.Drawing;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// This command change color of text  dimension.
    /// </summary>
    internal class SetDimensionColorCommand : DimensionCommandBase
    {
        public SetDimensionColorCommand(Dimension dimension, Color color, Color extensionLineColor)
            : base(dimension)
        {
            this.Color = color;
            this.Description = CommandsStrings.SET_DIMENSION_COLOR;
            this.SetGlobalColorSettings = false;
            this.ExtensionLineColor = extensionLineColor;
        }

        /// <summary>
        /// The color-only form has no dimension of its own and switches to the global rule, where
        /// the extension line color follows user settings instead of an explicit value.
        /// </summary>
        public SetDimensionColorCommand(Color color) : this(null, color, System.Drawing.Color.Empty)
        {
            this.SetGlobalColorSettings = true;
        }

        private Color Color { get; set; }

        private Color ExtensionLineColor { get; set; }

        private bool SetGlobalColorSettings { get; set; }

        protected override Command CreateCommand(Dimension dimension)
        {
            Color tmpColor = dimension.FontData.Color;
            Color tmpExtensionLineColor = dimension.ExtensionLineColor;
            bool colorDimensionByCategory = ColorDimensionByCategory(dimension);

            dimension.FontData.Color = this.Color;

            // Under the global rule, Arc, GroutConnection and ClearDistance dimensions keep their
            // extension line color. Others take the new color when ColorDimensionsByCategory is
            // on, and the user's DimensionExtensionLineColor otherwise. Example: a ClearDistance
            // dimension changes only its text color.
            if (this.SetGlobalColorSettings)
            {
                if (colorDimensionByCategory)
                {
                    if (Get.PritezaSettings.CurrentUserSettings.ColorDimensionsByCategory)
                    {
                        dimension.ExtensionLineColor = this.Color;
                    }
                    else
                    {
                        dimension.ExtensionLineColor = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineColor;
                    }
                }
            }
            else
            {
                // The explicit form always writes ExtensionLineColor, including Color.Empty if
                // that was passed.
                dimension.ExtensionLineColor = ExtensionLineColor;
            }

            return new DimensionFontColorCommand(dimension, tmpColor, tmpExtensionLineColor);
        }

        /// <summary>
        /// Returns false only for the three categories checked; every other category returns true.
        /// </summary>
        private static bool ColorDimensionByCategory(Dimension dim)
        {
            if (dim.Category == DimensionCategories.Arc)
                return false;

            if (dim.Category == DimensionCategories.GroutConnection)
                return false;

            if (dim.Category == DimensionCategories.ClearDistance)
                return false;

            return true;
        }
    }
}
