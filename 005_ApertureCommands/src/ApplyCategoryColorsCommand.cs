/*
 * Recolors a batch of dimensions by their category as one undoable step. Execute looks up each
 * dimension's category in the color map and sets its text color to that color. It sets the
 * extension-line color either to the same color or to the fixed extensionLineColor. It records the
 * previous colors in a per-dimension command inside an UndoCumulativeCommand, which it returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class ApplyCategoryColorsCommand : DocumentCommand
    {
        /// <summary>
        /// Maps each category to the text color it gets; dimensions whose category has no entry are
        /// left untouched.
        /// </summary>
        private Dictionary<DimensionCategories, Color> categoryColors;

        private readonly List<Dimension> dimensions;

        /// <summary>
        /// When true, the extension lines follow the category color; when false, they all take
        /// extensionLineColor.
        /// </summary>
        private bool useCategoryColorForLines;

        private Color extensionLineColor;

        public ApplyCategoryColorsCommand(string description, List<Dimension> dimensions, Dictionary<DimensionCategories, Color> categoryColors, bool useCategoryColorForLines, Color extensionLineColor)
        {
            if (dimensions == null)
            {
                throw new ArgumentNullException("dimensions");
            }
            base.Description = description;
            this.dimensions = dimensions;
            this.categoryColors = categoryColors;
            this.useCategoryColorForLines = useCategoryColorForLines;
            this.extensionLineColor = extensionLineColor;
        }

        public override Command Execute(Document document)
        {
            // An empty list returns DoNothing here, which also guarantees that dimensions[0]
            // exists for the invalidation below.
            if (dimensions.Count == 0)
            {
                return Command.DoNothing;
            }
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            foreach (Dimension current in dimensions)
            {
                if (categoryColors.ContainsKey(current.Category))
                {
                    Color color = categoryColors[current.Category];
                    // The old colors are read before assignment, so the recorded command holds the
                    // values from before this run.
                    Color color2 = current.FontData.Color;
                    Color oldExtensionLineColor = current.ExtensionLineColor;
                    current.FontData.Color = color;
                    current.ExtensionLineColor = (useCategoryColorForLines ? color : extensionLineColor);
                    undoCumulativeCommand.Insert(new DimensionFontColorCommand(current, color2, oldExtensionLineColor));
                }
            }
            // One invalidation covers the whole batch, keyed on the first dimension, after all
            // colors are set.
            ChangeManager.Invalidate(dimensions[0], ChangeAspect.Dimensions);
            return undoCumulativeCommand;
        }
    }
}
