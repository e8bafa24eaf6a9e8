/*
 * Turns editor actions on draft elements (selection, creation, edits, bulk styling, z-order) into
 * command objects that are built and then invoked. It also reads properties of the current
 * selection back out. Creation branches on context: with no current custom page, or while
 * DraftElementManager is in Draft mode, a create command runs; otherwise a constructor builds the
 * element and it is inserted on the current custom page inside a DraftPageElement. Property
 * getters start from GetCurrentDraftElement, check visibility, and, when several elements are
 * selected, compare them and return a sentinel where values differ. That sentinel is
 * STANDARD_COLOR, DoubleEx.NaN or Empty, an empty string, or false. Shared state is read from Get
 * and DraftElementManager; the class keeps none of its own beyond the static STANDARD_COLOR.
 */
namespace ApertureCommands
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using DralaVan;

    using Priteza.Datamodel.Common;
    using Priteza.Datamodel.Details.Common;
    using Priteza.Datamodel.Document;
    using Priteza.Datamodel.DraftElements;
    using Priteza.Datamodel.DraftElements.Dimensions;
    using Priteza.Datamodel.DraftElements.ElevationMarks;
    using Priteza.Datamodel.DraftElements.Labels;
    using Priteza.Datamodel.DraftElements.Lines;
    using Priteza.Datamodel.DraftElements.OutputSymbols;
    using Priteza.Datamodel.Output;
    using Priteza.Datamodel.Output.CustomPageElements;
    using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;

    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.DraftElements;
    using Priteza.Framework.DraftElements.AssociatedModeShells;
    using Priteza.Framework.Skin.Controls;

    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;

    /// <summary>
    /// Has no instance fields, so instance and static members alike act only through Get,
    /// DraftElementManager, OutputPageCommands and the commands they create. Most operations are a
    /// single `new XCommand(...).Invoke(true)`; only a few filter or aggregate first.
    /// </summary>
    public class DraftElementCommander : IDraftElementCommander
    {
        /// <summary>
        /// The null check runs before any command is built, so a null argument never reaches
        /// ActivateDraftElementCommand.
        /// </summary>
        public void Select(DraftElement draftElement)
        {
            if (draftElement == null)
            {
                throw new ArgumentNullException("draftElement");
            }

            (new ActivateDraftElementCommand(draftElement)).Invoke(true);
        }

        /// <summary>
        /// Selection of a page-hosted element is done by moving it to the page it already reports
        /// in element.Page, through OutputPageCommands rather than a command object.
        /// </summary>
        public void Select(DraftPageElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            OutputPageCommands.MoveElementToPage(element, element.Page);
        }

        /// <summary>
        /// All scale and inversion arguments pass unchanged to SelectionCommandBase, which decides
        /// what obj hits.
        /// </summary>
        public void Select(object obj, double scale, double innerScale, double unitScale, bool inverted)
        {
            (new SelectionCommandBase(obj, scale, innerScale, unitScale, inverted)).Invoke(true);
        }

        /// <summary>
        /// Deselection by area uses the same RectangleSelectionCommand that DeselectAll builds
        /// without arguments.
        /// </summary>
        public void Deselect(Rectangle2D rec, double scale, double innerScale, double unitScale, bool inverted)
        {
            (new RectangleSelectionCommand(rec, scale, innerScale, unitScale, inverted)).Invoke(true);
        }

        /// <summary>
        /// The parameterless RectangleSelectionCommand is what clears the selection here; no
        /// rectangle or scales are supplied.
        /// </summary>
        public void DeselectAll()
        {
            (new RectangleSelectionCommand()).Invoke(true);
        }


        /// <summary>
        /// The order matters. The selection is snapshotted and removed first, and the visible list
        /// is queried only afterwards, so the element activated next is one that survived the
        /// removal.
        /// </summary>
        static public void RemoveSelectedElements()
        {
            // Captured before removal; after RemoveAllDraftElementsCommand runs, the manager's
            // selection no longer describes these elements.
            var selectedDraftElements = DraftElementManager.GetSelectedVisibleDraftElements();

            (new RemoveAllDraftElementsCommand(CommandsStrings.REMOVE_DRAFT_ELEMENT, selectedDraftElements)).Invoke(true);

            // Queried after the removal so the list holds only what remains visible.
            var visibleDraftElements = DraftElementManager.GetVisibleDraftElements(true);

            // With nothing left visible, nothing is activated. Otherwise the last remaining
            // element gets focus; for example, with 3 left, index 2 is activated.
            if (visibleDraftElements != null && visibleDraftElements.Count>0)
            {
                (new ActivateDraftElementCommand(visibleDraftElements[visibleDraftElements.Count - 1])).Invoke(true);
            }
        }

        /// <summary>
        /// Start and end points go straight to CreateDimensionCommand in the given mode; no
        /// page/draft branching is done for dimensions.
        /// </summary>
        public void CreateDimension(AssociatedMode associatedMode, Point2D startPoint, Point2D endPoint)
        {
            (new CreateDimensionCommand(associatedMode, startPoint, endPoint)).Invoke(true);
        }

        /// <summary>
        /// The caller supplies a fully built ChainDimension, which the command adds as is.
        /// </summary>
        public void CreateChainDimension(ChainDimension dimension)
        {
            (new CreateChainDimensionCommand(dimension)).Invoke(true);
        }


        /// <summary>
        /// Requires a current associated mode and throws InvalidOperationException without one.
        /// CreateLabelAt then does the page/draft branching and the style copying.
        /// </summary>
        public void CreateLabel(Rectangle2D bounds)
        {
            // The mode comes from DraftElementManager, not from the caller, so this overload
            // depends on the editor's current context.
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

            if (associatedMode == null)
            {
                throw new InvalidOperationException("associatedMode == null");
            }

            // Delegates so both label entry points share one placement rule.
            CreateLabelAt(associatedMode, bounds);
        }

        /// <summary>
        /// Explicit-style overload. It has the same associated-mode precondition as
        /// CreateLabel(bounds), but takes every style value from the caller instead of copying from
        /// a selected label.
        /// </summary>
        public void CreateLabel(Rectangle2D bounds, string text, 
            FontData fontData, double angle, Color frameColor,
            Hatches hatch, HatchProperties hatchProperties)
        {
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

            if (associatedMode == null)
            {
                throw new InvalidOperationException("associatedMode == null");
            }

            // Draft branch: no current custom page, or Draft mode. The command receives all style
            // values directly.
            if (Get.CurrentCustomPage == null  || DraftElementManager.Mode == DraftElementsMode.Draft)
            {
                (new CreateLabelCommand(associatedMode, bounds, text, fontData, angle, frameColor, hatch, hatchProperties)).Invoke(true);
            }
            else
            {
                // LabelConstructor.Construct takes no angle or frame colour, so those two are
                // assigned on the constructed label before it is wrapped for the page.
                Label label = LabelConstructor.Construct(associatedMode, bounds, text, fontData, hatch, hatchProperties);
                label.Angle = angle;
                label.FrameColor = frameColor;

                // The page element is positioned at the label's own Location, given the requested
                // bounds, and a factor of 1.
                OutputPageCommands.InsertNamedPageElement(CommandsStrings.CREATE_LABEL, 
                    Get.CurrentCustomPage,
                    new DraftPageElement(label, label.Location, bounds, 1));
            }
        }

        /// <summary>
        /// Does not check associatedMode for null itself; CreateLabel performs that check before
        /// calling. In the draft branch the command gets only mode and bounds; style copying
        /// happens only on the page branch.
        /// </summary>
        static public void CreateLabelAt(AssociatedMode associatedMode, Rectangle2D bounds)
        {

            // Same draft-versus-page test as every creation method here.
            if (Get.CurrentCustomPage == null  || DraftElementManager.Mode == DraftElementsMode.Draft)
            {
                (new CreateLabelCommand(associatedMode, bounds)).Invoke(true);
            }
            else
            {
                // Built with default style, which the block below may overwrite.
                Label label = LabelConstructor.Construct(associatedMode, bounds);

                {
                    // Uses the current visible Label, if any, as a style template, so a new page
                    // label matches the one the user has selected.
                    Label labelSource = GetSelectedDraftElementCommon<Label>();
                    if (labelSource != null)
                    {
                        // FontData goes through Clone and HatchProperties through Copy, while
                        // Hatch and FrameColor are assigned directly.
                        label.FontData = labelSource.FontData.Clone();
                        label.Hatch = labelSource.Hatch;
                        label.HatchProperties = labelSource.HatchProperties.Copy();
                        label.FrameColor = labelSource.FrameColor;
                    }
                }

                // Inserted under the CREATE_LABEL name with factor 1, like the other page
                // insertions in this class.
                OutputPageCommands.InsertNamedPageElement(CommandsStrings.CREATE_LABEL,
                    Get.CurrentCustomPage,
                    new DraftPageElement(label, label.Location, bounds, 1));
            }
        }

        /// <summary>
        /// On the draft branch the colour is passed into CreateOutputSymbolCommand.
        /// </summary>
        public void CreateSimpleOutputSymbol(AssociatedMode associatedMode, string filepath, Color color, Point2D location, SizeF size)
        {
            if (Get.CurrentCustomPage == null  || DraftElementManager.Mode == DraftElementsMode.Draft)
            {
                (new CreateOutputSymbolCommand(associatedMode, filepath, color, location, size)).Invoke(true);
            }
            else
            {
                // On a page the symbol is built first and the colour is set after construction.
                OutputSymbol outputSymbol = OutputSymbolConstructor.Construct(associatedMode, filepath, location, size);
                // The constructor may return any OutputSymbol, so the cast guards the colour
                // assignment.
                SimpleOutputSymbol simpleOutputSymbol = outputSymbol as SimpleOutputSymbol;
                if (simpleOutputSymbol != null)
                {
                    // Applied only when the built symbol is a SimpleOutputSymbol; other kinds keep
                    // whatever colour the constructor gave them.
                    simpleOutputSymbol.Color = color;
                }
                
                // Unlike labels and lines, the page element gets Rectangle2D.Empty as bounds and
                // the symbol's own Location.
                OutputPageCommands.InsertNamedPageElement(CommandsStrings.CREATE_OUTPUT_SYMBOL,
                    Get.CurrentCustomPage,
                    new DraftPageElement(outputSymbol, outputSymbol.Location, Rectangle2D.Empty, 1));
            }
        }

        /// <summary>
        /// Only the draft branch exists. When a custom page is current and the mode is not Draft,
        /// the method returns without creating anything.
        /// </summary>
        public void CreatePictureOutputSymbol(AssociatedMode associatedMode, string filepath, Rectangle2D originalBounds, Point2D location, double scale)
        {
            // originalBounds and scale are forwarded together so the command can size the picture.
            if (Get.CurrentCustomPage == null  || DraftElementManager.Mode == DraftElementsMode.Draft)
            {
                (new CreatePictureSymbolCommand(associatedMode, filepath, originalBounds, location, scale)).Invoke(true);
            }
        }
        

        /// <summary>
        /// The page branch derives placement from the constructed line's endpoints rather than from
        /// p1 and p2 directly.
        /// </summary>
        public void CreateOutputLine(AssociatedMode associatedMode, Point2D p1, Point2D p2)
        {
            if (Get.CurrentCustomPage == null  || DraftElementManager.Mode == DraftElementsMode.Draft)
            {
                (new CreateLineCommand(associatedMode, p1, p2)).Invoke(true);
            }
            else
            {
                // The line is built by OutputLineConstructor in the given mode; its P1 and P2 are
                // then read back for placement.
                OutputLine line = OutputLineConstructor.Construct(associatedMode, p1, p2);

                // Bounds span the two endpoints.
                Rectangle2D bounds = new Rectangle2D(line.P1, line.P2);

                // The page element is placed at the bounds' (MinX, MinY) corner; for bounds
                // spanning X 10..30 and Y 5..40, that is (10, 5).
                OutputPageCommands.InsertNamedPageElement(CommandsStrings.CREATE_LINE,
                    Get.CurrentCustomPage,
                    new DraftPageElement(line,
                    new Point2D(bounds.MinX, bounds.MinY), bounds, 1));
            }
        }

        /// <summary>
        /// Overload for an existing line. The draft branch hands the given instance to
        /// CreateLineCommand, while the page branch inserts a copy made in the line's own
        /// associated mode.
        /// </summary>
        public void CreateOutputLine(OutputLine line)
        {
            if (Get.CurrentCustomPage == null  || DraftElementManager.Mode == DraftElementsMode.Draft)
            {
                (new CreateLineCommand(line)).Invoke(true);
            }
            else
            {
                // Copy returns a DraftElement-typed value, hence the cast; the argument line
                // itself is not placed on the page.
                OutputLine newline = (OutputLine)line.Copy(line.AssociatedMode);

                // Same endpoint-spanning bounds and min-corner location as the point-based
                // overload.
                Rectangle2D bounds = new Rectangle2D(newline.P1, newline.P2);

                OutputPageCommands.InsertNamedPageElement(CommandsStrings.CREATE_LINE,
                    Get.CurrentCustomPage,
                    new DraftPageElement(newline,
                    new Point2D(bounds.MinX, bounds.MinY), bounds, 1));
            }
        }

        #region Установка и чтение свойств размера

        /// <summary>
        /// Each setter in this region forwards its value to the named command, which acts on
        /// whatever that command treats as the current selection.
        /// </summary>
        static public void SetDimensionLineWidth(double value)
        {
            (new SetDimensionValueCommand(value)).Invoke(true);
        }

        /// <summary>
        /// The flag is forwarded alongside the value to SetDimensionShiftCommand.
        /// </summary>
        static public void SetDimensionShift(double value, bool flag)
        {
            (new SetDimensionShiftCommand(value, flag)).Invoke(true);
        }

        static public void SetDimensionFontSize(double value)
        {
            (new SetDimensionThicknessCommand(value)).Invoke(true);
        }

        /// <summary>
        /// Color.Empty is the "no single colour" sentinel returned by every colour getter here. A
        /// selection whose shared colour is Color.Empty therefore reads the same as a mixed one.
        /// </summary>
        static private Color STANDARD_COLOR = Color.Empty;

        /// <summary>
        /// Passes -1 where SetTextValueAt passes a caller's index; GetChainElementText likewise
        /// treats -1 as the chain's own text rather than a segment's.
        /// </summary>
        static public void SetTextValue(string text)
        {
            (new SetDimensionTextCommand(text, -1)).Invoke(true);
        }

        /// <summary>
        /// selectedIndex picks the target segment of a chain dimension in SetDimensionTextCommand.
        /// </summary>
        static public void SetTextValueAt(string text, int selectedIndex)
        {
            (new SetDimensionTextCommand(text, selectedIndex)).Invoke(true);
        }

        static public void SetColor(Color color)
        {
            (new SetDimensionColorCommand(color)).Invoke(true);
        }

        static public void SetLabelText(string fontName)
        {
            (new SetDimensionFontCommand(fontName)).Invoke(true);
        }

        static public void SetFontSize(double fontSize)
        {
            (new SetDimensionFontSizeCommand(fontSize)).Invoke(true);
        }


        #region Нанесение изменений на все элементы

        /// <summary>
        /// Does nothing without a document. Otherwise every Dimension in the document is restyled
        /// in one command, regardless of selection, visibility or associated mode.
        /// </summary>
        static public void ApplyFontToAllDimensions(string fontFamily, double fontSize, Color fontColor, double fontpercentRange)
        {
            Document document = Get.Document;
            if (document == null)
            {
                return;
            }

            // ToList gives the command its own list, taken at call time.
            List<Dimension> dimensions = document.DraftElements.OfType<Dimension>().ToList();

            (new ApplyDimensionStyleCommand(CommandsStrings.APPLY_FONT_TO_ALL_DIMENSIONS, dimensions, fontFamily, fontSize, fontColor, fontpercentRange)).Invoke(true);
        }

        /// <summary>
        /// Same whole-document scope as ApplyFontToAllDimensions, but for line style, width and
        /// colour.
        /// </summary>
        static public void ApplyLineStyleToAllDimensions(OutputLineStyle lineStyle, float lineWidth, Color lineColor)
        {
            Document document = Get.Document;
            if (document == null)
            {
                return;
            }

            List<Dimension> dimensions = document.DraftElements.OfType<Dimension>().ToList();

            (new SetDimensionLineStyleCommand(CommandsStrings.APPLY_PROPERTIES_TO_ALL_DIMENSIONS, dimensions, lineStyle, lineWidth, lineColor)).Invoke(true);
        }

        /// <summary>
        /// Only dimensions whose category is a key in dimensionsColors reach
        /// ApplyCategoryColorsCommand; the others are dropped before the command is built.
        /// </summary>
        static public void SetDimensionColors(Dictionary<DimensionCategories, Color> dimensionsColors, bool useOriginalCategoryColors, Color savedExtensionLinesColor)
        {
            Document document = Get.Document;
            if (document == null)
            {
                return;
            }

            // Snapshot of all dimensions, filtered in place below.
            List<Dimension> dimensions = document.DraftElements.OfType<Dimension>().ToList();

            // The walk runs backwards so RemoveAt never shifts an index still to be visited. With
            // 5 items, removing index 3 leaves indices 0..2 unchanged for the next steps.
            for (int i = dimensions.Count - 1; i >= 0; i--)
            {
                // A category absent from the map excludes that dimension entirely; it is not given
                // a default colour.
                if (dimensionsColors.ContainsKey(dimensions[i].Category) == false)
                {
                    dimensions.RemoveAt(i);
                }
            }

            (new ApplyCategoryColorsCommand(CommandsStrings.SET_DIMENSION_COLOR, dimensions, dimensionsColors, useOriginalCategoryColors, savedExtensionLinesColor)).Invoke(true);


        }

        /// <summary>
        /// Builds the category-to-colour map from the current user settings and applies it to
        /// matching dimensions. Unlike SetDimensionColors, it runs the command through BlankInvoke
        /// instead of Invoke(true).
        /// </summary>
        static public void ApplyDimensionColorsFromSettings()
        {

            Document document = Get.Document;
            if (document == null)
            {
                return;
            }


            bool colorByCategory = Get.PritezaSettings.CurrentUserSettings.ColorDimensionsByCategory;//Нанесёен ли цвет по категории
            // When ColorDimensionsByCategory is off, this single font colour fills every entry of
            // the map below.
            Color standardColor = Get.PritezaSettings.CurrentUserSettings.DimensionFontColor;
            // Forwarded to the command as the extension-line colour.
            Color savedExtensionLinesColor = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineColor;

            // Every key is added once; Dictionary.Add throws on a repeated key, so a category must
            // not appear twice below.
            Dictionary<DimensionCategories, Color> dimensionsColors = new Dictionary<DimensionCategories, Color>();

            //Устанавливаем все цвета в виде карты
            dimensionsColors.Add(DimensionCategories.WallDimension, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.WallDimensionColor : standardColor);
            // Several categories share one setting: Sink and Stay both use SanitaryDimensionColor;
            // Outlet, Switch and Scheme use ElectricalDimensionColor; Equipment and OtherElement
            // use OthersSanitaryDimensionColor.
            dimensionsColors.Add(DimensionCategories.ApertureDimension, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.ApertureDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.MuralDimension, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.MuralDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.GroupDimension, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.GroupDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Sink, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.SanitaryDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Stay, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.SanitaryDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Outlet, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.ElectricalDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Switch, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.ElectricalDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Scheme, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.ElectricalDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Furniture, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.FurnitureDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.BaseCabinet, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.BaseCabinetDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.WallCabinet, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.WallCabinetDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Armature, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.ArmatureDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Heating, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.HeatingDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.WaterConnection, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.WaterConnectionDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.Equipment, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.OthersSanitaryDimensionColor : standardColor);
            dimensionsColors.Add(DimensionCategories.OtherElement, colorByCategory ? Get.PritezaSettings.CurrentUserSettings.OthersSanitaryDimensionColor : standardColor);


            // Dimensions whose category is not one of the seventeen listed are removed next and
            // left untouched by the command.
            List<Dimension> dimensions = document.DraftElements.OfType<Dimension>().ToList();

            // Backwards walk for the same reason as in SetDimensionColors.
            for (int i = dimensions.Count - 1; i >= 0; i--)
            {
                if (dimensionsColors.ContainsKey(dimensions[i].Category) == false)
                {
                    dimensions.RemoveAt(i);
                }
            }

            (new ApplyCategoryColorsCommand(CommandsStrings.SET_DIMENSION_COLOR, dimensions, dimensionsColors, colorByCategory, savedExtensionLinesColor)).BlankInvoke();

        }

        #endregion

        #endregion

        #region Установка и чтение свойств выноски

        /// <summary>
        /// Does nothing without a document. It targets every OutputLine in the document; the
        /// dependence and all flags are forwarded for the command to interpret.
        /// </summary>
        static public void SetLineAppearance(float width, Color color, bool dependence, bool all)
        {
            Document document = Get.Document;
            if (document == null)
            {
                return;
            }

            // Collected without any visibility or selection filter.
            List<OutputLine> outputLines = document.DraftElements.OfType<OutputLine>().ToList();

            (new ApplyLinePropertiesCommand(outputLines, width, color, dependence, all)).Invoke(true);
        }
        
        /// <summary>
        /// The setters in this region act through their commands on the selection; none checks for
        /// a document here.
        /// </summary>
        static public void SetLineColor(Color color)
        {
            (new SetLineColorCommand(color)).Invoke(true);
        }

        static public void SetLineWidth(float width)
        {
            (new SetLineWidthCommand(width)).Invoke(true);
        }

        /// <summary>
        /// The parameter value is handed to SetLineArrowheadCommand unchanged.
        /// </summary>
        static public void SetEndArrowhead(bool initialArrowhead)
        {
            (new SetLineArrowheadCommand(initialArrowhead)).Invoke(true);
        }

        /// <summary>
        /// The parameter value is handed to SetLineStartArrowheadCommand unchanged.
        /// </summary>
        static public void SetStartArrowhead(bool terminalArrowhead)
        {
            (new SetLineStartArrowheadCommand(terminalArrowhead)).Invoke(true);
        }

        static public void SetLineStyle(OutputLineStyle style)
        {
            (new SetLineStyleCommand(style)).Invoke(true);
        }

        /// <summary>
        /// Pattern shared by the line getters. Take the current element as an OutputLine and
        /// require it to be visible. With fewer than two selected visible lines, return its own
        /// value. Otherwise compare it with every selected line. For lines coloured red, red, blue,
        /// the third comparison fails and STANDARD_COLOR is returned.
        /// </summary>
        static public Color GetLineColor()
        {
            OutputLine element = GetCurrentDraftElement() as OutputLine;
            if (element == null)
            {
                return STANDARD_COLOR;
            }

            if (DraftElementManager.IsVisibleDraftElement(element) == false)
            {
                return STANDARD_COLOR;
            }

            // The current element is compared against this list, which normally includes it, so
            // comparing it with itself is harmless.
            List<OutputLine> lines = DraftElementManager.GetSelectedVisibleLines();

            if (lines.Count < 2)
            {
                return element.Color;
            }

            Color colors = element.Color;

            foreach (OutputLine line in lines)
            {
                if (colors != line.Color)
                {
                    return STANDARD_COLOR;
                }
            }

            return colors;
        }

        /// <summary>
        /// A mixed selection gives DoubleEx.NaN, the same value as "no line", not DoubleEx.Empty.
        /// </summary>
        static public DoubleEx GetLineWidth()
        {
            OutputLine element = GetCurrentDraftElement() as OutputLine;
            if (element == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(element) == false)
            {
                return DoubleEx.NaN;
            }

            List<OutputLine> lines = DraftElementManager.GetSelectedVisibleLines();

            if (lines.Count < 2)
            {
                return new DoubleEx(element.Width);
            }

            double width = element.Width;

            foreach (OutputLine line in lines)
            {
                // Widths within 0.01 count as equal: 0.5 and 0.505 match, while 0.5 and 0.52 yield
                // NaN.
                if (Math.Abs(width - line.Width) > 0.01)
                {
                    return DoubleEx.NaN;
                }
            }

            return new DoubleEx(width);
        }

        /// <summary>
        /// Returns true only when the current line and every selected line have EnabledArrowhead.
        /// If the current line's flag is off, the loop can never return early and false comes back
        /// directly.
        /// </summary>
        static public bool GetArrowheadEnabled()
        {
            OutputLine element = GetCurrentDraftElement() as OutputLine;
            if (element == null)
            {
                return false;
            }

            if (DraftElementManager.IsVisibleDraftElement(element) == false)
            {
                return false;
            }

            List<OutputLine> lines = DraftElementManager.GetSelectedVisibleLines();

            if (lines.Count < 2)
            {
                return element.EnabledArrowhead;
            }

            bool initialArrowhead = element.EnabledArrowhead;

            foreach (OutputLine line in lines)
            {
                // Only the true-then-false case matters, because a false starting value is already
                // the answer.
                if (initialArrowhead == true && line.EnabledArrowhead == false)
                {
                    return false;
                }
            }

            return initialArrowhead;
        }

        /// <summary>
        /// Same AND rule as GetArrowheadEnabled, applied to EnabledStartArrowhead.
        /// </summary>
        static public bool GetStartArrowheadEnabled()
        {
            OutputLine element = GetCurrentDraftElement() as OutputLine;
            if (element == null)
            {
                return false;
            }

            if (DraftElementManager.IsVisibleDraftElement(element) == false)
            {
                return false;
            }

            List<OutputLine> lines = DraftElementManager.GetSelectedVisibleLines();

            if (lines.Count < 2)
            {
                return element.EnabledStartArrowhead;
            }

            bool terminalArrowhead = element.EnabledStartArrowhead;

            foreach (OutputLine line in lines)
            {
                if (terminalArrowhead == true && line.EnabledStartArrowhead == false)
                {
                    return false;
                }
            }

            return terminalArrowhead;
        }

        /// <summary>
        /// The return value says whether one style applies to the whole selection; the out value is
        /// meaningful only when it returns true.
        /// </summary>
        static public bool GetLineStyle(out OutputLineStyle style)
        {
            style = OutputLineStyle.Tube; //empty значение, чтобы устранить ошибку компиляции

            OutputLine element = GetCurrentDraftElement() as OutputLine;
            if (element == null)
            {
                return false;
            }

            if (DraftElementManager.IsVisibleDraftElement(element) == false)
            {
                return false;
            }

            // Assigned before the selection check, so on a mixed selection the out parameter still
            // holds the current line's style while the method returns false.
            style = element.Style;

            List<OutputLine> lines = DraftElementManager.GetSelectedVisibleLines();

            if (lines.Count < 2)
            {
                return true;
            }

            foreach (OutputLine line in lines)
            {
                if (style != line.Style)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Text and bounds are applied together by one EditLabelCommand.
        /// </summary>
        public void EditLabel(Label label, string text, Rectangle2D bounds)
        {
            (new EditLabelCommand(label, text, bounds)).Invoke(true);
        }

        /// <summary>
        /// Both endpoints are replaced by one EditLineCommand.
        /// </summary>
        public void EditOutputLine(OutputLine line, Point2D p1, Point2D p2)
        {
            (new EditLineCommand(line, p1, p2)).Invoke(true);
        }

        /// <summary>
        /// Requires a current associated mode, like CreateLabel. This one uses
        /// CreateTileSizeDimensionCommand2, the class whose UpdateSizeValues refreshes
        /// TileSizeDimension in UpdateInfoDimensions.
        /// </summary>
        public void CreateTileSizeDimension(Point2D tilePointer, Point2D position)
        {
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

            if (associatedMode == null)
            {
                throw new InvalidOperationException("associatedMode == null");
            }

            (new CreateTileSizeDimensionCommand2(associatedMode, tilePointer, position)).Invoke(true);
        }

        /// <summary>
        /// Uses CreateTileSizeDimensionCommand, whose AssignGrout refreshes GroutInfoDimension in
        /// UpdateInfoDimensions; the mode precondition is the same.
        /// </summary>
        public void CreateGroutInfoDimension(Point2D pointer, Point2D position)
        {
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

            if (associatedMode == null)
            {
                throw new InvalidOperationException("associatedMode == null");
            }

            (new CreateTileSizeDimensionCommand(associatedMode, pointer, position)).Invoke(true);
        }

        #region Установка и чтение свойств надписи

        /// <summary>
        /// The label setters below build a command with the given value and invoke it on whatever
        /// that command treats as the current selection.
        /// </summary>
        static public void SetFontName(string fontFamily)
        {
            (new SetLabelFontCommand(fontFamily)).Invoke(true);
        }

        static public void SetLabelAngle(double fontSize)
        {
            (new SetLabelFontSizeCommand(fontSize)).Invoke(true);
        }

        /// <summary>
        /// choosen is forwarded so the command can set or clear the given style bit.
        /// </summary>
        static public void SetFontStyle(FontStyle fontStyle, bool choosen)
        {
            (new SetLabelFontStyleCommand(fontStyle, choosen)).Invoke(true);
        }

        static public void SetFontColor(Color fontColor)
        {
            (new SetLabelColorCommand(fontColor)).Invoke(true);
        }

        static public void SetBackgroundColor(Color backgroundColor)
        {
            (new SetLabelBackgroundColorCommand(backgroundColor)).Invoke(true);
        }

        static public void SetFrameColor(Color frameColor)
        {
            (new SetLabelFrameColorCommand(frameColor)).Invoke(true);
        }

        /// <summary>
        /// choosen is forwarded with the alignment, as in SetFontStyle.
        /// </summary>
        static public void SetTextAlignment(StringAlignment alignment, bool choosen)
        {
            (new AlignLabelTextCommand(alignment, choosen)).Invoke(true);
        }

        /// <summary>
        /// The hatch kind and its properties are set together by one command.
        /// </summary>
        static public void SetHatch(Hatches hatch, HatchProperties hatchProperties)
        {
            (new SetLabelHatchCommand(hatch, hatchProperties)).Invoke(true);
        }

        static public void SetHatchColor(Color hatchColor)
        {
            (new SetLabelHatchColorCommand(hatchColor)).Invoke(true);
        }

        static public void SetSymbolAngle(double angle)
        {
            (new SetLabelAngleCommand(angle)).Invoke(true);
        }

        /// <summary>
        /// append is forwarded to SetLabelTextCommand together with the text.
        /// </summary>
        static public void SetTextWithFlag(string text, bool append)
        {
            (new SetLabelTextCommand(text, append)).Invoke(true);
        }

        #region Нанесение изменений на все элементы

        /// <summary>
        /// Does nothing without a document. Every Label in the document gets its own
        /// SetLabelFontDataCommand, all grouped in one CumulativeCommand so they run from a single
        /// Invoke.
        /// </summary>
        static public void ApplyFontToAllLabels(FontData fontData, Color frameColor)
        {
            Document document = Get.Document;
            if (document == null)
            {
                return;
            }

            List<Label> labels = document.DraftElements.OfType<Label>().ToList();

            // The cumulative command carries the APPLY_PROPERTIES_TO_ALL_LABELS name for the whole
            // batch.
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.APPLY_PROPERTIES_TO_ALL_LABELS);

            foreach (Label l in labels)
            {
                // The same fontData instance and frame colour are passed to each label's command.
                cmd.Add(new SetLabelFontDataCommand(l, fontData, frameColor));
            }

            // Invoked even when the document has no labels; the batch is then empty.
            cmd.Invoke(true);
        }

        /// <summary>
        /// All dimension changes described by data go through one EditDimensionDataCommand.
        /// </summary>
        public void EditDimension(DimensionData data)
        {
            (new EditDimensionDataCommand(data)).Invoke(true);
        }

        /// <summary>
        /// knotIndex selects which point of the chain is moved to point.
        /// </summary>
        public void EditChainDimensionKnot(ChainDimension dimension, int knotIndex, Point2D point)
        {
            (new EditDimensionPointCommand(dimension, knotIndex, point)).Invoke(true);
        }

        #endregion

        #endregion

        #region Установка и чтение свойств размера

        /// <summary>
        /// Instance entry point that forwards to the static CreateAutoDimensions.
        /// </summary>
        public void AutocreateDimensions(AssociatedMode associatedMode)
        {
            CreateAutoDimensions(associatedMode);
        }

        static public void CreateAutoDimensions(AssociatedMode associatedMode)
        {
            (new DimensionAutoCreateCommand(associatedMode)).Invoke(true);
        }

        /// <summary>
        /// Unlike CreateLabel, a missing associated mode is not an error here; the call simply does
        /// nothing.
        /// </summary>
        static public void AutoCreateForCurrentMode()
        {
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

            if (associatedMode != null)
            {
                AutoCreateAllElements(associatedMode);
            }
        }

        /// <summary>
        /// Fetches the shell for the mode once and gives the same instance to both commands. They
        /// are added in order, dimensions first and electric symbols second, and invoked together
        /// as one CumulativeCommand.
        /// </summary>
        static public void AutoCreateAllElements(AssociatedMode associatedMode)
        {
            // Named with a literal string rather than a CommandsStrings entry.
            CumulativeCommand cmd = new CumulativeCommand("AutoCreateDraftElements");

            AssociatedModeShell associatedModeShell = DraftElementManager.GetAssociatedModeShell(associatedMode);

            cmd.Add(new DimensionAutoCreateCommand(associatedModeShell));
            cmd.Add(new AutoCreateElectricSymbolsCommand(associatedModeShell));

            cmd.Invoke(true);
        }


        /// <summary>
        /// Same effect as CreateAutoDimensions for the manager's current mode, but with a null-mode
        /// guard instead of requiring the caller to supply one.
        /// </summary>
        static public void CreateDefaultDimensions()
        {
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

            if (associatedMode != null)
            {
                new DimensionAutoCreateCommand(associatedMode).Invoke(true);
            }

        }

        /// <summary>
        /// Returns a value only for a single visible dimension; more than one selected visible
        /// dimension gives NaN rather than a comparison.
        /// </summary>
        static public DoubleEx GetCalculatedValue()
        {
            Dimension dimension = GetCurrentDraftElement() as Dimension;
            if (dimension == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return DoubleEx.NaN;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count > 1)
            {
                return DoubleEx.NaN;
            }

            // The second DoubleEx argument is true here. Other getters fill it from ReadOnly,
            // AutoCreated or the negated EnableChange flags.
            return new DoubleEx(dimension.CalculatedValue, true);
        }

        /// <summary>
        /// For several dimensions, each shift is compared with the previous one, not the first.
        /// Shifts 5.0, 5.08, 5.16 all pass the 0.1 tolerance, while 5.0, 5.05, 5.3 stop at the
        /// third. The flag passed to DoubleEx is true when any dimension seen so far lacks
        /// EnableChangeShift.
        /// </summary>
        public static DoubleEx GetDimensionShift()
        {
            Dimension dimension = GetCurrentDraftElement() as Dimension;
            if (dimension == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return DoubleEx.NaN;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count < 2)
            {
                return new DoubleEx(dimension.Shift, dimension.EnableChangeShift == false);
            }

            // NaN marks "no shift seen yet", so the first dimension only seeds the value.
            double shift = double.NaN;

            bool result = true;

            foreach (Dimension d in dimensions)
            {
                // Accumulated before the comparison, so an early return still reflects the
                // dimension that caused it.
                result &= d.EnableChangeShift;
                
                if (double.IsNaN(shift) == false && Math.Abs(shift - d.Shift) > 0.1)
                {
                    return new DoubleEx(double.NaN, result == false);
                }

                shift = d.Shift;
            }

            return new DoubleEx(shift, result == false);
        }

        /// <summary>
        /// Single selection: NaN when the line width cannot be changed. Several: widths are
        /// compared pairwise within 0.1. A mismatch gives Empty if every dimension seen so far was
        /// changeable, NaN otherwise; after the loop any unchangeable dimension also gives NaN.
        /// </summary>
        static public DoubleEx GetDimensionLineWidth()
        {
            Dimension dimension = GetCurrentDraftElement() as Dimension;
            if (dimension == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return DoubleEx.NaN;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count < 2)
            {
                if (!dimension.EnableChangeLineWidth)
                {
                    return DoubleEx.NaN;
                }

                return new DoubleEx(dimension.LineWidth);
            }

            double width = double.NaN;

            bool result = true;

            foreach (Dimension d in dimensions)
            {
                result &= d.EnableChangeLineWidth;

                // NaN > 0 is false, so the first dimension only seeds width; a width of 0 also
                // skips the comparison for the next element.
                if (width > 0 && Math.Abs(width - d.LineWidth) > 0.1)
                {
                    return result ? DoubleEx.Empty : DoubleEx.NaN;
                }
                width = d.LineWidth;
            }

            if (!result)
            {
                return DoubleEx.NaN;
            }

            return new DoubleEx(width);
        }

        /// <summary>
        /// Any non-simple dimension in the selection gives an empty string. With several
        /// SimpleDimensions, the common Text is returned, or empty on a difference.
        /// </summary>
        static public string GetSimpleDimensionText()
        {
            SimpleDimension dimension = GetCurrentDraftElement() as SimpleDimension;
            if (dimension == null)
            {
                return String.Empty;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return String.Empty;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count < 2)
            {
                return dimension.Text ?? String.Empty;
            }

            string text = String.Empty;
            foreach (Dimension d in dimensions)
            {
                dimension = (d as SimpleDimension);
                if (dimension == null)
                {
                    return String.Empty;
                }

                // An empty or null running text does not anchor the comparison. Texts "" then "A"
                // return "A", while "A" then "" return empty.
                if (String.IsNullOrEmpty(text) == false && text != dimension.Text)
                {
                    return String.Empty;
                }

                text = dimension.Text;
            }

            return text??String.Empty;
        }

        /// <summary>
        /// True when the current element is a visible SimpleDimension and fewer than two visible
        /// dimensions are selected.
        /// </summary>
        static public bool IsSingleSimpleDimension()
        {
            SimpleDimension dimension = GetCurrentDraftElement() as SimpleDimension;
            if (dimension == null)
            {
                return false;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return false;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            return dimensions.Count < 2;
        }

        /// <summary>
        /// With one dimension selected, an index of -1, or one not below SegmentsCount, returns the
        /// chain's own Text; other indices return that segment's Text. Any multi-selection returns
        /// empty.
        /// </summary>
        static public string GetChainElementText(int index)
        {
            ChainDimension dimension = GetCurrentDraftElement() as ChainDimension;
            if (dimension == null)
            {
                return String.Empty;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return String.Empty;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count < 2)
            {
                if (index != -1 && index < dimension.SegmentsCount)
                {
                    return dimension.GetChainElement(index).Text ?? String.Empty;
                }
                else
                {
                    return dimension.Text ?? String.Empty;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Works on the given element, not the selection; anything but a SimpleDimension yields an
        /// empty string and null Text becomes empty.
        /// </summary>
        static public string GetDimensionText(DraftElement draftElement)
        {
            SimpleDimension dimension = draftElement as SimpleDimension;
            if (dimension == null)
            {
                return String.Empty;
            }

            return dimension.Text ?? String.Empty;
        }


        /// <summary>
        /// With several dimensions, sizes are compared pairwise within 0.1; a mismatch returns
        /// DoubleEx.Empty.
        /// </summary>
        public static DoubleEx GetDimensionFontSize()
        {
            Dimension dimension = GetCurrentDraftElement() as Dimension;
            if (dimension == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return DoubleEx.NaN;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count < 2)
            {
                return new DoubleEx(dimension.FontData.Size, HasDimension(dimension) == false);
            }

            double size = double.NaN;

            bool result = true;

            foreach (Dimension d in dimensions)
            {
                // As in GetDimensionLineWidth, the NaN start value fails the > 0 test, so the
                // first size only seeds the comparison.
                if (size > 0 && Math.Abs(size - d.FontData.Size) > 0.1)
                {
                    return DoubleEx.Empty;
                }

                size = d.FontData.Size;
                result &= HasDimension(d);
            }

            return new DoubleEx(size, result == false);
        }
        

        /// <summary>
        /// With several dimensions, null marks "no name seen yet"; the first differing name returns
        /// an empty string.
        /// </summary>
        static public string GetDimensionFontName()
        {
            Dimension dimension = GetCurrentDraftElement() as Dimension;
            if (dimension == null)
            {
                return String.Empty;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return String.Empty;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count < 2)
            {
                return dimension.FontData.Name;
            }

            string name = null;

            foreach (Dimension d in dimensions)
            {
                if (name != null && name != d.FontData.Name)
                {
                    return String.Empty;
                }

                name = d.FontData.Name;
            }

            return name ?? String.Empty;
        }

        /// <summary>
        /// STANDARD_COLOR serves both as "no colour seen yet" in the loop and as the
        /// mixed-selection result.
        /// </summary>
        static public Color GetDimensionFontColor()
        {
            Dimension dimension = GetCurrentDraftElement() as Dimension;
            if (dimension == null)
            {
                return STANDARD_COLOR;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return STANDARD_COLOR;
            }

            List<Dimension> dimensions = DraftElementManager.GetSelectedVisibleDimensions();

            if (dimensions.Count < 2)
            {
                return dimension.FontData.Color;
            }

            Color color = STANDARD_COLOR;

            foreach (Dimension d in dimensions)
            {
                if (color != STANDARD_COLOR && color != d.FontData.Color)
                {
                    return STANDARD_COLOR;
                }

                color = d.FontData.Color;
            }

            return color;
        }

        /// <summary>
        /// All three must hold: the current element is a SimpleDimension, its EnableModifyText is
        /// set, and it is visible. Selection size is not considered.
        /// </summary>
        static public bool CanModifyDimensionText()
        {
            SimpleDimension dimension = GetCurrentDraftElement() as SimpleDimension;
            if (dimension == null)
            {
                return false;
            }

            if (dimension.EnableModifyText == false)
            {
                return false;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the given element only; anything but a SimpleDimension cannot be modified here.
        /// </summary>
        static public bool CanModifyText(DraftElement draftElement)
        {
            SimpleDimension dimension = draftElement as SimpleDimension;
            if (dimension == null)
            {
                return false;
            }

            return dimension.EnableModifyText;
        }


        /// <summary>
        /// Requires a visible current Dimension before asking HasDimension.
        /// </summary>
        static public bool HasValidDimension()
        {
            Dimension dimension = GetCurrentDraftElement() as Dimension;
            if (dimension == null)
            {
                return false;
            }

            if (DraftElementManager.IsVisibleDraftElement(dimension) == false)
            {
                return false;
            }

            return HasDimension(dimension);
        }

        /// <summary>
        /// Inspects only whether a reference was passed; no property of the dimension is read.
        /// </summary>
        static public bool HasDimension(Dimension dimension)
        {
            if (dimension == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region Чтение свойств общих свойств чертежных обозначений

        /// <summary>
        /// Single source of "current element" for every getter in this class. Get.CurOutputElement
        /// is returned directly if it is a DraftElement, unwrapped if it is a DraftPageElement, and
        /// treated as null for any other IOutputableElement.
        /// </summary>
        public static DraftElement GetCurrentDraftElement()
        {
            IOutputableElement curOutputElement = Get.CurOutputElement;

            if (curOutputElement == null)
            {
                return null;
            }

            DraftElement d = curOutputElement as DraftElement;

            if (d != null)
            {
                return d;
            }

            // Page-hosted elements are reached through their wrapper, so getters work the same on
            // pages and in the draft.
            DraftPageElement draftPageElement = curOutputElement as DraftPageElement;
            if (draftPageElement != null)
            {
                return draftPageElement.DraftElement;
            }

            return null;
        }

        #endregion

        #region Чтение свойств надписи

        /// <summary>
        /// Each label's size is compared with the current label's size within 0.1, and a mismatch
        /// returns Empty. The read-only flag is ANDed, so it is true only when every selected label
        /// is read-only.
        /// </summary>
        public static DoubleEx GetLabelFontSize()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return DoubleEx.NaN;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return new DoubleEx(label.FontData.Size, label.ReadOnly);
            }

            double size = label.FontData.Size;

            bool result = label.ReadOnly;

            foreach (Label l in labels)
            {
                if (Math.Abs(size - l.FontData.Size) > 0.1)
                {
                    return DoubleEx.Empty;
                }

                result &= l.ReadOnly;
            }

            return new DoubleEx(size, result);
        }

        /// <summary>
        /// With several labels, every name must equal the current label's name; otherwise the
        /// result is an empty string.
        /// </summary>
        static public string GetLabelFontName()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return String.Empty;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return String.Empty;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.FontData.Name;
            }

            string name = label.FontData.Name;
            foreach (Label l in labels)
            {
                if (name != l.FontData.Name)
                {
                    return String.Empty;
                }
            }

            return name??String.Empty;
        }

        /// <summary>
        /// A mixed selection returns FontStyle.Regular, the same value as an all-regular selection
        /// or no label at all.
        /// </summary>
        public static FontStyle GetLabelFontStyle()
        {
            Label label =  GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return FontStyle.Regular;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return FontStyle.Regular;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.FontData.Style;
            }

            FontStyle fontStyle = label.FontData.Style;
            foreach (Label l in labels)
            {
                if (fontStyle != l.FontData.Style)
                {
                    return FontStyle.Regular;
                }
            }

            return fontStyle;
        }

        /// <summary>
        /// Colour getters for labels compare every selected label with the current one and return
        /// STANDARD_COLOR on the first difference.
        /// </summary>
        static public Color GetLabelFontColor()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return STANDARD_COLOR;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return STANDARD_COLOR;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.FontData.Color;
            }

            Color color = label.FontData.Color;
            foreach (Label l in labels)
            {
                if (color != l.FontData.Color)
                {
                    return STANDARD_COLOR;
                }
            }

            return color;
        }

        /// <summary>
        /// Same comparison as GetLabelFontColor, on FontData.BackgroundColor.
        /// </summary>
        static public Color GetLabelBackgroundColor()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return STANDARD_COLOR;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return STANDARD_COLOR;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.FontData.BackgroundColor;
            }

            Color color = label.FontData.BackgroundColor;
            foreach (Label l in labels)
            {
                if (color != l.FontData.BackgroundColor)
                {
                    return STANDARD_COLOR;
                }
            }

            return color;
        }

        /// <summary>
        /// Same comparison, on the label's FrameColor.
        /// </summary>
        static public Color GetLabelFrameColor()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return STANDARD_COLOR;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return STANDARD_COLOR;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.FrameColor;
            }

            Color color = label.FrameColor;
            foreach (Label l in labels)
            {
                if (color != l.FrameColor)
                {
                    return STANDARD_COLOR;
                }
            }

            return color;
        }

        /// <summary>
        /// Reads the colour from HatchProperties rather than FontData.
        /// </summary>
        static public Color GetLabelHatchColor()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return STANDARD_COLOR;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return STANDARD_COLOR;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.HatchProperties.HatchColor;
            }

            Color color = label.HatchProperties.HatchColor;
            foreach (Label l in labels)
            {
                if (color != l.HatchProperties.HatchColor)
                {
                    return STANDARD_COLOR;
                }
            }

            return color;
        }

        /// <summary>
        /// With no visible label, returns Dashed with fresh HatchProperties.
        /// </summary>
        static public Tuple<Hatches, HatchProperties> GetLabelHatch()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return new Tuple<Hatches, HatchProperties>(Hatches.Dashed, new HatchProperties());
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return new Tuple<Hatches, HatchProperties>(Hatches.Dashed, new HatchProperties());
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return new Tuple<Hatches, HatchProperties>(label.Hatch, label.HatchProperties);
            }

            Tuple<Hatches, HatchProperties> mixedChoice = new Tuple<Hatches, HatchProperties>(label.Hatch, label.HatchProperties);

            foreach (Label l in labels)
            {
                // Only the hatch kind is compared. When kinds agree, the current label's
                // HatchProperties are returned even if other labels' properties differ.
                if (mixedChoice.Item1 != l.Hatch)
                {
                    return new Tuple<Hatches, HatchProperties>(Hatches.Dashed, new HatchProperties());
                }
            }

            return mixedChoice;
        }

        /// <summary>
        /// Angles within 0.1 of the current label's count as equal; the DoubleEx flag is always
        /// false here.
        /// </summary>
        static public DoubleEx GetLabelAngle()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return DoubleEx.NaN;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return new DoubleEx(label.Angle, false);
            }

            double angle = label.Angle;
            foreach (Label l in labels)
            {
                if (Math.Abs(angle - l.Angle) > 0.1)
                {
                    return DoubleEx.Empty;
                }
            }

            return new DoubleEx(angle, false);
        }

        /// <summary>
        /// Texts must match the current label's exactly; any difference returns an empty string.
        /// </summary>
        static public string GetLabelText()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return String.Empty;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return String.Empty;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.Text;
            }

            string text = label.Text;

            foreach (Label l in labels)
            {
                if (text != l.Text)
                {
                    return String.Empty;
                }
            }

            return text;
        }
        
        /// <summary>
        /// Defaults to true when there is no visible current label. For several labels, the result
        /// is true only if every one is ReadOnly.
        /// </summary>
        public static bool IsLabelReadOnly()
        {
            Label label = GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return true;
            }

            if (DraftElementManager.IsVisibleDraftElement(label) == false)
            {
                return true;
            }

            List<Label> labels = DraftElementManager.GetSelectedVisibleLabels();

            if (labels.Count < 2)
            {
                return label.ReadOnly;
            }

             bool result = label.ReadOnly;
            foreach (Label l in labels)
            {
                result &= l.ReadOnly;
            }

            return result;
        }

        #endregion


        #region Чтение свойств изображения

        /// <summary>
        /// Same 0.1 tolerance and Empty-on-mismatch rule as GetLabelAngle, applied to any
        /// OutputSymbol.
        /// </summary>
        public static DoubleEx GetOutputSymbolAngle()
        {
            OutputSymbol outputSymbol = GetCurrentDraftElement() as OutputSymbol;
            if (outputSymbol == null)
            {
                return DoubleEx.NaN;
            }

            if (DraftElementManager.IsVisibleDraftElement(outputSymbol) == false)
            {
                return DoubleEx.NaN;
            }

            List<OutputSymbol> outputSymbols = DraftElementManager.GetSelectedVisibleOutputSymbols();

            if (outputSymbols.Count < 2)
            {
                return new DoubleEx(outputSymbol.Angle, false);
            }

            double angle = outputSymbol.Angle;
            foreach (OutputSymbol l in outputSymbols)
            {
                if (Math.Abs(angle - l.Angle) > 0.1)
                {
                    return DoubleEx.Empty;
                }
            }

            return new DoubleEx(angle, false);
        }

        /// <summary>
        /// Stored widths are divided by 10 for the returned value; 250 becomes 25. A single symbol
        /// passes its AutoCreated flag, while a uniform multi-selection passes false.
        /// </summary>
        public static DoubleEx GetSimpleSymbolWidth()
        {
            SimpleOutputSymbol simpleOutputSymbol = GetSimpleOutputSymbol();
            if (simpleOutputSymbol == null)
            {
                return DoubleEx.NaN;
            }

            List<SimpleOutputSymbol> simpleOutputSymbols = DraftElementManager.GetSelectedVisibleDraftElements<SimpleOutputSymbol>();

            if (simpleOutputSymbols.Count < 2)
            {
                return new DoubleEx(simpleOutputSymbol.Width / 10, simpleOutputSymbol.AutoCreated);
            }

            double width = simpleOutputSymbol.Width;
            foreach (OutputSymbol l in simpleOutputSymbols)
            {
                // Compared on the raw stored width, so the 0.1 tolerance is 0.01 in returned
                // units.
                if (Math.Abs(width - l.Width) > 0.1)
                {
                    return DoubleEx.Empty;
                }
            }

            return new DoubleEx(width / 10, false);
        }

        /// <summary>
        /// Mirrors GetSimpleSymbolWidth for Height: divided by 10, raw values compared within 0.1.
        /// </summary>
        public static DoubleEx GetSimpleSymbolHeight()
        {
            SimpleOutputSymbol simpleOutputSymbol = GetSimpleOutputSymbol();
            if (simpleOutputSymbol == null)
            {
                return DoubleEx.NaN;
            }

            List<SimpleOutputSymbol> simpleOutputSymbols = DraftElementManager.GetSelectedVisibleDraftElements<SimpleOutputSymbol>();

            if (simpleOutputSymbols.Count < 2)
            {
                return new DoubleEx(simpleOutputSymbol.Height / 10, simpleOutputSymbol.AutoCreated);
            }

            double height = simpleOutputSymbol.Height;
            foreach (OutputSymbol l in simpleOutputSymbols)
            {
                if (Math.Abs(height - l.Height) > 0.1)
                {
                    return DoubleEx.Empty;
                }
            }

            return new DoubleEx(height / 10, false);
        }

        /// <summary>
        /// Every selected SimpleOutputSymbol must share the current one's colour, or STANDARD_COLOR
        /// is returned.
        /// </summary>
        static public Color GetSimpleSymbolColor()
        {
            SimpleOutputSymbol simpleOutputSymbol = GetSimpleOutputSymbol();
            if (simpleOutputSymbol == null)
            {
                return STANDARD_COLOR;
            }

            List<SimpleOutputSymbol> simpleOutputSymbols = DraftElementManager.GetSelectedVisibleDraftElements<SimpleOutputSymbol>();

            if (simpleOutputSymbols.Count < 2)
            {
                return simpleOutputSymbol.Color;
            }

            Color colors = simpleOutputSymbol.Color;

            foreach (SimpleOutputSymbol line in simpleOutputSymbols)
            {
                if (colors != line.Color)
                {
                    return STANDARD_COLOR;
                }
            }

            return colors;
        }

        /// <summary>
        /// Shared guard for the simple-symbol getters: the current element must be a visible
        /// SimpleOutputSymbol.
        /// </summary>
        static private SimpleOutputSymbol GetSimpleOutputSymbol()
        {
            SimpleOutputSymbol simpleOutputSymbol = GetCurrentDraftElement() as SimpleOutputSymbol;
            if (simpleOutputSymbol == null)
            {
                return null;
            }

            if (DraftElementManager.IsVisibleDraftElement(simpleOutputSymbol) == false)
            {
                return null;
            }

            return simpleOutputSymbol;
        }

        #endregion

        /// <summary>
        /// Does nothing without a document; both colours are forwarded to
        /// SetOutputSymbolColorCommand.
        /// </summary>
        static public void SetDefaultColors(Color draftColor, Color standardColor)
        {
            if (Get.Document == null)
            {
                return;
            }

            (new SetOutputSymbolColorCommand(draftColor, standardColor)).Invoke(true);
        }

        /// <summary>
        /// Returns the current element as T only when it is of that type and visible; CreateLabelAt
        /// uses this to pick a style template.
        /// </summary>
        static public T GetSelectedDraftElementCommon<T> () where T : DraftElement
        {
            T element = GetCurrentDraftElement() as T;
            if (element == null)
            {
                return null;
            }
            else
            {
                return DraftElementManager.IsVisibleDraftElement(element) ? element : null;
            }
        }

        static public void SetSymbolWidth(double value)
        {
            (new SetOutputSymbolAngleCommand(value)).Invoke(true);
        }

        /// <summary>
        /// The flag is forwarded with the value to SetOutputSymbolWidthCommand.
        /// </summary>
        static public void SetValueFlag(double value, bool flag)
        {
            (new SetOutputSymbolWidthCommand(value, flag)).Invoke(true);
        }

        /// <summary>
        /// The flag is forwarded with the value to SetOutputSymbolHeightCommand.
        /// </summary>
        static public void SetAngleFlag(double value, bool flag)
        {
            (new SetOutputSymbolHeightCommand(value, flag)).Invoke(true);
        }

        static public void SetSimpleSymbolColor(Color color)
        {
            (new SetSimpleSymbolColorCommand(color)).Invoke(true);
        }

        /// <summary>
        /// modifiedObject carries the new transform applied to symbol by one command.
        /// </summary>
        public void EditOutputSymbol(OutputSymbol symbol, Transformed2DObject modifiedObject)
        {
            (new EditOutputSymbolCommand(symbol, modifiedObject)).Invoke(true);
        }

        /// <summary>
        /// Refreshes info dimensions directly through static helpers rather than through an invoked
        /// command. Each visible element in the mode is checked as a TileSizeDimension first and as
        /// a GroutInfoDimension otherwise; all other elements are skipped.
        /// </summary>
        public void UpdateInfoDimensions(AssociatedMode associatedMode)
        {
            foreach (DraftElement draftElement in DraftElementManager.GetVisibleDraftElements(associatedMode))
            {
                TileSizeDimension tileSizeDimension = draftElement as TileSizeDimension;
                if (tileSizeDimension != null)
                {
                    CreateTileSizeDimensionCommand2.UpdateSizeValues(tileSizeDimension);
                }
                else
                {
                    GroutInfoDimension groutInfoDimension = draftElement as GroutInfoDimension;
                    if (groutInfoDimension != null)
                    {
                        CreateTileSizeDimensionCommand.AssignGrout(groutInfoDimension);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes dimension shifts for a layout scale. The visible elements of the mode are
        /// measured, additionalBounds are merged in, and the scale that fits those bounds inside
        /// targetBounds is derived. Only dimensions flagged NeedShiftRecalculation change, and they
        /// are changed directly rather than through a command.
        /// </summary>
        static public void FitDimensionsToBounds(Document document, bool inverted, Rectangle2D additionalBounds, AssociatedMode associatedMode, Rectangle2D targetBounds)
        {
            DraftElementCollection draftElements = CollectVisibleElements(document, associatedMode);

            // Scale factors of 1 give the elements' extent in their own units; inverted is passed
            // through.
            Rectangle2D bounds = DraftElementManager.GetOldDraftElementsBounds(draftElements, inverted, 1, 1, 1);

            // With no measurable elements, additionalBounds alone is used; when both exist, Add
            // merges additionalBounds into the measured rectangle.
            if (bounds == null)
            {
                bounds = additionalBounds;
            }
            else if (additionalBounds != null)
            {
                bounds.Add(additionalBounds);
            }

            // Null or empty bounds leave every dimension untouched, including its
            // NeedShiftRecalculation flag.
            if (bounds == null || bounds.IsEmpty())
            {
                return;
            }

            // The smaller ratio keeps both axes inside the target: target 200×100 over bounds
            // 400×100 gives min(0.5, 1.0) = 0.5.
            double scale = Math.Min(targetBounds.Width / bounds.Width, targetBounds.Height / bounds.Height);

            foreach (DraftElement draftElement in draftElements)
            {
                Dimension dimension = draftElement as Dimension;
                if (dimension != null && dimension.NeedShiftRecalculation)
                {
                    Point2D controlPoint = dimension.ControlPoint;

                    // The shift is recomputed from the control point only when the control point
                    // is enabled, and is then floored: 12.7 becomes 12 and -3.2 becomes -4.
                    if (dimension.EnabledControlPoint)
                    {
                        Point2D startLinePoint = DimensionShell.GetStartLinePoint(dimension, inverted, true);
                        SetDimensionShiftCommand.UpdateShiftFromControlPoint(dimension, controlPoint, startLinePoint, inverted, scale);
                        dimension.Shift = Math.Floor(dimension.Shift);
                    }

                    // Cleared whether or not a shift was recomputed, so each flagged dimension is
                    // handled once per flag.
                    dimension.NeedShiftRecalculation = false;
                }
            }
        }

        /// <summary>
        /// Keeps document order and includes only elements that are Visible and whose
        /// AssociatedMode equals the given one.
        /// </summary>
        static private DraftElementCollection CollectVisibleElements(Document document, AssociatedMode associatedMode)
        {
            DraftElementCollection draftElements = new DraftElementCollection();

            foreach (DraftElement draftElement in document.DraftElements)
            {
                if (draftElement.Visible && draftElement.AssociatedMode.Equals(associatedMode))
                {
                    draftElements.Add(draftElement);
                }
            }

            return draftElements;
        }

        /// <summary>
        /// The new height is applied to marks through MoveElevationMarkCommand.
        /// </summary>
        static public void SetElevationMarkValue(SegmentElevationMark marks, double height)
        {
            (new MoveElevationMarkCommand(marks, height)).Invoke(true);
        }

        #region Расположение объектов

        /// <summary>
        /// The target index is the last index of the document's DraftElements list, the opposite
        /// end from BringToFront's index 0.
        /// </summary>
        static public void SendToBack(DraftElement draftElement)
        {
            (new MoveDraftElementCommand(CommandsStrings.SEND_TO_BACK, draftElement, Get.Document.DraftElements.Count - 1)).Invoke(true);

        }
        /// <summary>
        /// Moves the element to index 0 of the document's DraftElements list.
        /// </summary>
        static public void BringToFront(DraftElement draftElement)
        {
            (new MoveDraftElementCommand(CommandsStrings.BRING_TO_FRONT, draftElement, 0)).Invoke(true);
        }

        #endregion

    }
}
