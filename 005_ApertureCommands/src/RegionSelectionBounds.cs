using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Bounds rectangle of the selected regions that allows moving them in 2d.
    /// </summary>
    public sealed class RegionSelectionBounds
    {
        private double x;

        private double y;

        private double width;

        private double height;

        private double area;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="regions">
        /// Selected regions.
        /// </param>
        public RegionSelectionBounds(List<Priteza.Datamodel.Regions.Region> regions)
        {
            this.Regions = regions;
            this.BuildBoundsRectangle();
        }

        private void BuildBoundsRectangle()
        {
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            // Despite its name, this local sums the regions' areas; the rectangle width is
            // computed later from the extremes.
            double width = 0;
            foreach (var region in this.Regions)
            {
                Rectangle2D rectangle2D = region.Area.GetBounds();
                // Area is divided by 1,000,000, so square millimetres become square metres,
                // assuming millimetre units: a 2000 x 3000 region gives 6.
                width += region.Area.CalculateArea() / 1000000;

                if (rectangle2D.MinX < minX)
                {
                    minX = rectangle2D.MinX;
                }

                if (rectangle2D.MaxX > maxX)
                {
                    maxX = rectangle2D.MaxX;
                }

                if (rectangle2D.MinY < minY)
                {
                    minY = rectangle2D.MinY;
                }

                if (rectangle2D.MaxY > maxY)
                {
                    maxY = rectangle2D.MaxY;
                }
            }

            // With an empty region list the extremes stay at their start values, so width and
            // height come out negative and huge.
            this.width = maxX - minX;
            this.height = maxY - minY;

            this.x = minX;
            this.y = minY;

            this.area = width;
        }

        private List<Priteza.Datamodel.Regions.Region> Regions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets left - down X location of the bounds rectangle.
        /// </summary>
        public double MinX
        {
            get
            {
                return this.x;
            }

            set
            {
                // Setting MinX moves the regions by the difference through an undoable command
                // before the cached value is updated; for example, 100 to 150 moves them by (50,
                // 0).
                Vector2D moveVector = new Vector2D(value - this.x, 0);
                this.DoMove(moveVector);

                // Only the cached coordinate is updated here; width, height and total area are not
                // recalculated after a move.
                this.x = value;
            }
        }

        /// <summary>
        /// Gets or sets left - down Y location of the bounds rectangle.
        /// </summary>
        public double MinY
        {
            get
            {
                return this.y;
            }

            set
            {
                // Works like MinX on the Y axis.
                Vector2D moveVector = new Vector2D(0, value - this.y);
                this.DoMove(moveVector);
                this.y = value;
            }
        }

        /// <summary>
        /// Gets width of the bounds rectangle.
        /// </summary>
        public double Width
        {
            get
            {
                return this.width;
            }
        }

        /// <summary>
        /// Gets height of the bounds rectangle.
        /// </summary>
        public double Height
        {
            get
            {
                return this.height;
            }
        }

        /// <summary>
        /// Gets or sets total area of the selected regions.
        /// </summary>
        public double TotalArea
        {
            get
            {
                return this.area;
            }

            set
            {
                this.area = value;
            }
        }

        /// <summary>
        /// Gets value, indicating whether the selection can be rotated or not.
        /// </summary>
        public bool CanRotate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets value, indicating whether the selection can be scaled or not.
        /// </summary>
        public bool CanScale
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the selection can be moved or not.
        /// </summary>
        public bool CanMove
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the selection can be copied or not.
        /// </summary>
        public bool CanCopy
        {
            get
            {
                return true;
            }
        }

        private void DoMove(Vector2D vector)
        {
            MoveRegionsCommand command = new MoveRegionsCommand(
                DralaVan.CommandsStrings.MOVE_REGIONS,
                this.Regions,
                vector);
            // The move runs through the command processor, so every change of MinX or MinY becomes
            // its own undo step.
            Command.Processor.Do(command, true);
        }
    }
}
