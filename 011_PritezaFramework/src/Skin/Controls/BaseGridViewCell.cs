/*
 * Draws a product cell in a grid with its order number, its dimensions and a description. While
 * IsMouseEnter is set and the column allows it, a rounded exchange button replaces the
 * description. The mouse overrides keep IsMouseOverButton and DownButton current and invalidate
 * the cell, and Paint reads those flags to pick the button colour. Hit testing and painting use
 * the same DPI-scaled rectangle, offset 10 by 50 from the cell's corner. When events arrive as
 * ActionButtonClickEventArgs, the cell writes back whether the button was involved.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class BaseGridViewCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Button size is DPI-scaled once per cell instance. IsCursorInArea and Paint both use it,
        /// so the hit area and the drawn button stay the same size.
        /// </summary>
        protected int buttonWidth = DpiCompensateHelper.CompensateDpi(100);
        protected int buttonHeight = DpiCompensateHelper.CompensateDpi(30);
        public BaseGridViewCell()
        {

        }

        /// <summary>
        /// Set by code outside this cell. Paint shows the action button only while this is true.
        /// </summary>
        public bool IsMouseEnter { get; set; }

        /// <summary>
        /// The hover and press flags change only in the mouse overrides below, and Paint reads them
        /// to choose the button colour.
        /// </summary>
        public bool IsMouseOverButton { get; private set; }

        public bool DownButton { get; private set; }


        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            // e.X and e.Y are relative to the cell, so the fixed button rectangle needs no cell
            // offset.
            var isOverButton = IsCursorInArea(e.X, e.Y);
            if (e is ActionButtonClickEventArgs args)
            {
                // Before handlers see the move, this reports whether the current press began on
                // the button.
                args.ClickActionButton = this.DownButton;
            }

            base.OnMouseMove(e);

            // Invalidates only when the hover state flips, so moving within the button, or outside
            // it, doesn't repaint on every mouse move.
            if (isOverButton != IsMouseOverButton)
            {
                IsMouseOverButton = isOverButton;
                this.DataGridView.InvalidateCell(this);
            }

            // The cursor is assigned only when it differs, which avoids setting it again on every
            // move.
            if (isOverButton)
            {
                if (this.DataGridView.Cursor != Cursors.Hand)
                {
                    this.DataGridView.Cursor = Cursors.Hand;
                }
            }

            if (!isOverButton)
            {
                if (this.DataGridView.Cursor != Cursors.Default)
                {
                    this.DataGridView.Cursor = Cursors.Default;
                }
            }
        }


        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Remembers whether the press started on the button. The repaint makes the button drop
            // back from the checked colour to the hover colour while it is pressed.
            DownButton = IsCursorInArea(e.X, e.Y);
            base.OnMouseDown(e);
            this.DataGridView.InvalidateCell(this);
        }

        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            // Any release clears the press, wherever the pointer is.
            DownButton = false;
            base.OnMouseUp(e);
            this.DataGridView.InvalidateCell(this);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Only clicks that land inside the button mark the event. Other clicks pass through
            // with the flag as it was created.
            if ((e is ActionButtonClickEventArgs args) && IsCursorInArea(e.X, e.Y))
            {
                args.ClickActionButton = true;
            }
            base.OnMouseClick(e);
        }


        /// <summary>
        /// Hit test in cell coordinates: x runs from 10 to 10+width and y from 50 to 50+height, all
        /// DPI-scaled, matching where Paint draws the button. Rectangle.Contains excludes the right
        /// and bottom edges.
        /// </summary>
        private bool IsCursorInArea(int x, int y)
        {
            var area = new Rectangle(DpiCompensateHelper.CompensateDpi(10), DpiCompensateHelper.CompensateDpi(50), buttonWidth, buttonHeight);
            var result = area.Contains(x, y);
            return result;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Base paints with null values so that its own text isn't drawn. The whole cell is
            // then filled with the panel colour, and everything else is drawn on top.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, null, null, errorText, cellStyle, advancedBorderStyle, paintParts);
            var defaultFont = Get.SkinManager.DefaultFont;
            // Values that are neither IDMObjectData nor ISanitary get only the background.
            var idmObjectData = value as IDMObjectData;
            using (var backColorBrush = new SolidBrush(ColorSchema.PanelBackgroundColor))
            {
                graphics.FillRectangle(backColorBrush, cellBounds);
            }
            if (idmObjectData != null)
            {
                using (var brush = new SolidBrush(ColorSchema.FontColor))
                {
                    using (var boldFont = new Font(defaultFont, FontStyle.Bold))
                    {
                        graphics.DrawString(idmObjectData.OrderNumber, boldFont, brush, new Point(cellBounds.X + DpiCompensateHelper.CompensateDpi(10), cellBounds.Y + DpiCompensateHelper.CompensateDpi(10)));
                    }
                    // Fixed dimensions are used unless a range parameter exists for that
                    // dimension, in which case SetRangeValue text replaces it.
                    var width = idmObjectData.IDMObject.GetCarcaseWidth().ToString();
                    var depth = idmObjectData.IDMObject.GetCarcaseThickness().ToString();
                    var height = idmObjectData.IDMObject.GetCarcaseHeight().ToString();
                    var widthParameter = idmObjectData.IDMObject.GetCarcaseWidthRange();
                    if (widthParameter != null)
                    {
                        width = SetRangeValue(widthParameter);
                    }
                    var heightParameter = idmObjectData.IDMObject.GetCarcaseHeightRange();
                    if (heightParameter != null)
                    {
                        height = SetRangeValue(heightParameter);
                    }
                    var depthParameter = idmObjectData.IDMObject.GetCarcaseThicknessRange();
                    if (depthParameter != null)
                    {
                        depth = SetRangeValue(depthParameter);
                    }

                    // Shown in width x depth x height order.
                    var dimensions = $"{width} x {depth} x {height}";
                    graphics.DrawString(dimensions, defaultFont, brush, new Point(cellBounds.X + DpiCompensateHelper.CompensateDpi(10), cellBounds.Y + DpiCompensateHelper.CompensateDpi(30)));

                    var description = idmObjectData.IDMObject?.ShortDescription;


                    // Text rows start at 10, 30 and 50 scaled pixels. For sinks, a price line
                    // takes 50 and the description moves down 20, to 70.
                    var textLocation = DpiCompensateHelper.CompensateDpi(50);
                    if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Sink)
                    {
                        graphics.DrawString($"{FrameworkStrings.PRICE_POINTS}: {idmObjectData.Price}", defaultFont, brush, new Point(cellBounds.X + DpiCompensateHelper.CompensateDpi(10), cellBounds.Y + textLocation));
                        textLocation += DpiCompensateHelper.CompensateDpi(20);
                    }

                    var column = (this.OwningColumn as CustomGridViewColumn);
                    // The button replaces the description only while IsMouseEnter is set and the
                    // owning column's ShowActionButton is true. Otherwise the description is
                    // drawn.
                    if (IsMouseEnter && column.ShowActionButton)
                    {
                        var x = cellBounds.X + DpiCompensateHelper.CompensateDpi(10);
                        var transparentRect = new Rectangle(x, cellBounds.Y + DpiCompensateHelper.CompensateDpi(50), buttonWidth, buttonHeight);
                        var backColor = ColorSchema.ButtonHoverColor;
                        // The checked colour marks hover over the button without a press.
                        // Pressing, or hovering elsewhere in the cell, keeps the hover colour.
                        if (IsMouseOverButton && !DownButton)
                        {
                            backColor = ColorSchema.ButtonCheckedColor;
                        }

                        using (var backColorBrush = new SolidBrush(backColor))
                        {
                            // Fill and outline are built from the same rounded shape with a scaled
                            // radius of 15.
                            using (var path = RoundedRect(transparentRect, DpiCompensateHelper.CompensateDpi(15)))
                            {
                                graphics.FillPath(backColorBrush, path);
                            }

                            using (var path = RoundedRect(transparentRect, DpiCompensateHelper.CompensateDpi(15)))
                            {
                                var pen = new Pen(ColorSchema.UpdateManagerBorderBackColor, 1);
                                graphics.DrawPath(pen, path);
                            }
                        }

                        var stringFormat = new StringFormat
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        };
                        // The button caption is centred in the button rectangle.
                        graphics.DrawString(FrameworkStrings.EXCHANGE, defaultFont, brush, transparentRect, stringFormat);
                    }
                    else
                    {
                        // LineLimit drops lines that would be cut off at the bottom, and the last
                        // visible line ends in an ellipsis if text remains. The text box starts at
                        // textLocation and runs to the bottom of the cell.
                        var stringFormat = new StringFormat
                        {
                            FormatFlags = StringFormatFlags.LineLimit,
                            Trimming = StringTrimming.EllipsisCharacter
                        };
                        graphics.DrawString(description, defaultFont, brush, new RectangleF(cellBounds.X + DpiCompensateHelper.CompensateDpi(10), cellBounds.Y + textLocation, cellBounds.Width - DpiCompensateHelper.CompensateDpi(10), cellBounds.Height - textLocation), stringFormat);
                    }
                }
            }
            else
            {
                // Sanitary equipment uses the same layout without ranges, price or button. Its
                // description always starts at 50 and is cut at a character rather than with an
                // ellipsis.
                if (value is ISanitary sanityEquipment)
                {
                    using (var brush = new SolidBrush(ColorSchema.FontColor))
                    {
                        using (var boldFont = new Font(defaultFont, FontStyle.Bold))
                        {
                            graphics.DrawString(sanityEquipment.OrderNumber, boldFont, brush, new Point(cellBounds.X + DpiCompensateHelper.CompensateDpi(10), cellBounds.Y + DpiCompensateHelper.CompensateDpi(10)));

                        }
                        // Dimensions are rounded to whole units, for example 599.6 becomes 600.
                        // Midpoints round to even, so 600.5 gives 600.
                        var dimensions = $"{Math.Round(sanityEquipment.Width, 0)} x {Math.Round(sanityEquipment.Thickness, 0)} x {Math.Round(sanityEquipment.Height, 0)}";
                        graphics.DrawString(dimensions, defaultFont, brush, new Point(cellBounds.X + DpiCompensateHelper.CompensateDpi(10), cellBounds.Y + DpiCompensateHelper.CompensateDpi(30)));

                        var description = sanityEquipment.Description;

                        var stringFormat = new StringFormat
                        {
                            FormatFlags = StringFormatFlags.LineLimit,
                            Trimming = StringTrimming.Character
                        };
                        graphics.DrawString(description, defaultFont, brush, new RectangleF(cellBounds.X + DpiCompensateHelper.CompensateDpi(10), cellBounds.Y + DpiCompensateHelper.CompensateDpi(50), cellBounds.Width - DpiCompensateHelper.CompensateDpi(10), cellBounds.Height - DpiCompensateHelper.CompensateDpi(50)), stringFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a closed path with quarter-circle corners, going clockwise from the top-left; the
        /// joins between arcs and CloseFigure supply the straight edges. Radius 0 yields a plain
        /// rectangle. Example: bounds of 100x30 with radius 15 use 30x30 corner squares, so the
        /// left and right ends become full half circles.
        /// </summary>
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }


        /// <summary>
        /// Formats a dimension as "value (from - to)" when From, To and StepSize all have values,
        /// and as just the value otherwise. For example, Value 600, From 400 and To 800 give "600
        /// (400 - 800)". StepSize is checked but not printed.
        /// </summary>
        private string SetRangeValue(IDMProfileShapeParameter parameter)
        {
            if (parameter.From.HasValue && parameter.To.HasValue && parameter.StepSize.HasValue)
            {
                return string.Format("{0} ({1} - {2})", parameter.Value, parameter.From, parameter.To);
            }
            return parameter.Value.ToString();
        }

    }
}
