/*
 * Applies one extension line style, thickness and color to a list of dimensions. Each dimension
 * gets its own reverse command of the same type holding its old values. These are collected into
 * one UndoCumulativeCommand, which is returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// This command change line thickness and color of line dimension.
    /// </summary>
    internal class SetDimensionLineStyleCommand : DocumentCommand
    {
        #region Constructors

        /// <summary>
        /// name becomes the Description and is reused by every reverse command; a null list throws,
        /// and an empty one makes Execute return DoNothing.
        /// </summary>
        public SetDimensionLineStyleCommand(string name, List<Dimension> dimensions, OutputLineStyle lineStyle, float lineThickness, Color color)
        {
            if (dimensions == null)
                throw new ArgumentNullException("dimensions");

            this.Description = name;
            this.dimensions = dimensions;
            this.color = color;
            this.lineStyle = lineStyle;
            this.lineThickness = lineThickness;
        }
        #endregion Constructors
        #region Command Methods

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="document">Document to change extension line thickness and color</param>
        /// <returns>Backup command</returns>
        public override Command Execute(Document document)
        {
            if (this.dimensions.Count == 0)
            {
                return Command.DoNothing;
            }

            UndoCumulativeCommand command = new UndoCumulativeCommand(this);

            // When ColorDimensionsByCategory is off, every dimension takes the new color; when it
            // is on, only Arc, GroutConnection and NestingWeigth dimensions do, and the rest keep
            // their color. Example: with the setting on, a ClearDistance dimension gets the new
            // style and thickness but not the color.
            bool setGlobalColor = Get.PritezaSettings.CurrentUserSettings.ColorDimensionsByCategory == false;

            // Execute command in each dimension.
            foreach (Dimension dim in this.dimensions)
            {
                // Backup properties
                OutputLineStyle tempStyle = dim.ExtensionLineStyle;
                float tempThickness = dim.ExtensionLineThickness;
                Color tempColor = dim.ExtensionLineColor;

                // Execute command
                dim.ExtensionLineStyle =  this.lineStyle;
                dim.ExtensionLineThickness = this.lineThickness;

                if (setGlobalColor)
                    dim.ExtensionLineColor = this.color;
                else if (dim.Category == DimensionCategories.Arc ||
                         dim.Category == DimensionCategories.GroutConnection ||
                         dim.Category == DimensionCategories.NestingWeigth)
                {
                    dim.ExtensionLineColor = this.color;
                }
                // The reverse command runs through this same Execute, so the old color comes back
                // under the category rule as the user setting stands at that time.
                command.Insert(new SetDimensionLineStyleCommand(this.Description, new List<Dimension> { dim },
                    tempStyle, tempThickness, tempColor));
            }

            // Invalidation is raised once, through the first dimension in the list.
            ChangeManager.Invalidate(this.dimensions[0], ChangeAspect.Dimension | ChangeAspect.Knot);

            return command;
        }

        #endregion Command Methods
        #region Variables

        private readonly List<Dimension> dimensions;
        private readonly OutputLineStyle lineStyle;
        private readonly float lineThickness;
        private readonly Color color;
        #endregion Variables

    }
}
