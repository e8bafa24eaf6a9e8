/*
 * Applies one font name, size, color and line width to a list of dimensions as a single undoable
 * step. Execute snapshots each dimension's old font name, size, color and line width and writes
 * the new values. It queues an ApplyDimensionStyleCommand built from that snapshot into an
 * UndoCumulativeCommand, which it returns. The user setting for coloring dimensions by category
 * decides whether the font color is written to every dimension or only to some categories.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class ApplyDimensionStyleCommand : DocumentCommand
    {
        private readonly List<Dimension> dimensions;

        private readonly string fontName;

        private readonly double fontSize;

        private readonly Color fontColor;

        private readonly double lineWidth;

        public ApplyDimensionStyleCommand(string description, List<Dimension> dimensions, string fontName, double fontSize, Color fontColor, double lineWidth)
        {
            if (dimensions == null)
            {
                throw new ArgumentNullException("dimensions");
            }
            base.Description = description;
            this.dimensions = dimensions;
            this.fontName = fontName;
            this.fontSize = fontSize;
            this.fontColor = fontColor;
            this.lineWidth = lineWidth;
        }

        public override Command Execute(Document document)
        {
            if (dimensions.Count == 0)
            {
                return Command.DoNothing;
            }
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            // True when coloring by category is off; then every dimension takes fontColor.
            bool flag = !PritezaSettings.CurrentUserSettings.ColorDimensionsByCategory;
            foreach (Dimension current in dimensions)
            {
                string name = current.FontData.Name;
                double size = current.FontData.Size;
                Color color = current.FontData.Color;
                float currentLineWidth = current.LineWidth;
                current.FontData.Name = fontName;
                current.FontData.Size = fontSize;
                if (flag)
                {
                    current.FontData.Color = fontColor;
                }
                else if (current.Category == DimensionCategories.ExternalDimensions || current.Category == DimensionCategories.InternalDimensions || current.Category == DimensionCategories.RoomDimensions)
                {
                    current.FontData.Color = fontColor;
                }
                // LineWidth is a float, so the double passed to the constructor is narrowed here.
                current.LineWidth = (float)lineWidth;
                // Each recorded command targets a one-element list holding only this dimension and
                // carries its values from before the change.
                undoCumulativeCommand.Insert(new ApplyDimensionStyleCommand(base.Description, new List<Dimension>
                {
                    current
                }, name, size, color, currentLineWidth));
            }
            ChangeManager.Invalidate(dimensions[0], ChangeAspect.Dimensions);
            return undoCumulativeCommand;
        }
    }
}
