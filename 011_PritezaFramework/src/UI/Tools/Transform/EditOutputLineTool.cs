using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Output.CustomPageElements;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// Defines a transform tool that edits a output line.
    /// </summary>
    public class EditOutputLineTool : BaseDraftElementTool
    {
        #region Fields
        private Cursor m_moveHotPointCursor;
        private object m_transformedObject;
        private bool m_movingFirstKnotPoint;
        private bool m_movingSecondKnotPoint;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EditOutputLineTool"/> class with the given <see cref="PritezaToolManager"/>.
        /// </summary>
        /// <param name="manager"></param>
        public EditOutputLineTool(PritezaToolManager manager)
            : base(manager, true)
        {
            m_moveHotPointCursor = Get.SkinManager.GetCursorById("MoveHotPoint.cur");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the <see cref="ToolModes"/> of this tool.
        /// </summary>
        public override ToolModes Mode
        {
            get
            {
                return ToolModes.Edit;
            }
        }
        /// <summary>
        /// Gets and sets the transformed <see cref="OutputLine"/> during this tool operation.
        /// </summary>
        private object TransformedLine
        {
            get
            {
                return m_transformedObject;
            }
            set
            {
                m_transformedObject = value;
            }
        }
        /// <summary>
        /// Gets the original <see cref="OutputLine"/>. If none is selected, it is null.
        /// </summary>
        private OutputLine OriginalLine { get; set; }
        /// <summary>
        /// Gets the <see cref="OutputLine"/> which is displayed when editing.
        /// </summary>
        private OutputLine EditingLine { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the given line as the tool's target, or releases the current one when it is null.
        /// The edits go to a copy, so the original line stays unchanged until OnEndOperation passes
        /// the new end points to EditOutputLine.
        /// </summary>
        private void ProcessLineUnderCursor(OutputLine originalLine)
        {
            OriginalLine = originalLine;
            ToolManager.CurrentTransformedObject = originalLine;
            if (originalLine != null)
                EditingLine = (OutputLine)originalLine.Copy();
            else
                EditingLine = null;

            TransformedLine = EditingLine;
        }
        /// <summary>
        /// Makes the main operation when starting the tool.
        /// </summary>
        protected override void OnStartOperation()
        {
            base.OnStartOperation();

            // The cursor is moved into drawing coordinates so that the hit tests and knot-radius
            // distances below use the same units as the line's end points.
            Point2D position = Transform(ToolEventArgs.OriginalCursorPosition, View);
            double scale = View.GetScale();

            DraftPageElement page = null;
            OutputLine originalLine = null;

            // In output mode with a custom page open, the hit test finds the page element and not
            // the line itself. The line is taken from that page, and the page is what gets
            // selected further down.
            if (DraftElementManager.Mode == DraftElementsMode.Local &&
                Get.CurrentCustomPage != null)
            {
                // Editing a page element
                page = DraftElementManager.GetDraftElementComponent(position, View.GetScale(), View.InnerGraphicsScale,
                    View.UnitScale, View.IsInvertedCoordSystem) as
                    DraftPageElement;
                if (page != null)
                    originalLine = page.DraftElement as OutputLine;
            }
            else
            {
                // Editing a draft element
                originalLine = DraftElementManager.GetDraftElement(position, scale, Scale, View.UnitScale,
                    View.IsInvertedCoordSystem) as OutputLine;
            }

            ProcessLineUnderCursor(originalLine);

            // The knot flags are cleared on every start so a drag never carries over from the
            // previous operation. When neither flag is set, the whole line is moved.
            m_movingFirstKnotPoint = m_movingSecondKnotPoint = false;

            if (EditingLine != null)
            {
                // The hit radius comes from the line width and the view scale, so the end-point
                // grab zone matches the drawn knot shape at every zoom. P1 is tested first, so it
                // wins when both end points are inside the radius.
                double knotRadius = OutputLineShell.GetKnotShapeRadius(EditingLine.Width, scale, Scale);
                if (position.Distance(EditingLine.P1) < knotRadius)
                    m_movingFirstKnotPoint = true;
                else if (position.Distance(EditingLine.P2) < knotRadius)
                    m_movingSecondKnotPoint = true;
            }

            Cursor = (m_movingFirstKnotPoint || m_movingSecondKnotPoint) ? m_moveHotPointCursor : Cursors.Default;

            if (EditingLine != null && OriginalLine != null)
            {
                DraftElementCollection selectedElements = DraftElementManager.GetSelectedVisibleDraftElements();

                // The edited line is removed from the list first so it does not count as another
                // selection. The other elements are deselected only when something other than this
                // line is selected.
                if (selectedElements.Contains(OriginalLine))
                    selectedElements.Remove(OriginalLine);
                if (selectedElements.Count > 0)
                {
                    DraftElementManager.DeselectAll();
                }

                if (page != null)
                    DraftElementManager.Select(page);
                else
                    DraftElementManager.Select(OriginalLine);
            }
        }
        /// <summary>
        /// Makes the main operation when moving the mouse.
        /// </summary>
        /// <returns>Whether the <see cref="View"/> should be invalidated.</returns>
        protected override bool OnMouseMove()
        {
            bool result = base.OnMouseMove();

            if (EditingLine == null)
                return result;

            Vector2D dir = ToolEventArgs.OriginalMoveDirection;
            Point2D pos = ToolEventArgs.CursorPosition;

            if (m_movingFirstKnotPoint || m_movingSecondKnotPoint)
            {
                if (m_movingFirstKnotPoint)
                {
                    // With Shift held, the dragged end is snapped against the fixed opposite end.
                    if (ToolEventArgs.Shift)
                        pos = DrawDimensionTool.CalcEndPoint(EditingLine.P2, pos);
                    EditingLine.P1 = pos;
                }
                else if (m_movingSecondKnotPoint)
                {
                    if (ToolEventArgs.Shift)
                        pos = DrawDimensionTool.CalcEndPoint(EditingLine.P1, pos);
                    EditingLine.P2 = pos;
                }
            }
            else if (EditingLine != null)
            {
                // The move direction is divided by the tool scale to convert screen movement into
                // drawing units. Both end points shift by the same amount, so the length and angle
                // of the line are kept.
                EditingLine.P1 += dir / Scale;
                EditingLine.P2 += dir / Scale;
            }

            // Runs on every move, so the line properties shown elsewhere follow the copy while it
            // is being dragged.
            Get.OperationManager.Execute("void UpdateOutputLineProperties(OutputLine)", new object[] { EditingLine });

            // Always returns true so the view repaints the edited copy, including on moves that
            // only changed the snapping.
            return true;
        }
        /// <summary>
        /// Makes the main operation when ending the tool operation.
        /// </summary>
        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            if (EditingLine != null && OriginalLine != null)
            {
                DraftElementManager.EditOutputLine(OriginalLine, EditingLine.P1, EditingLine.P2);
                // Releases the line after the commit, so a later deactivate or ClearData cannot
                // apply it a second time.
                ProcessLineUnderCursor(null);
            }
        }
        /// <summary>
        /// Makes the main operation when deactivating the tool.
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            ProcessLineUnderCursor(null);

            // The tool has already been cleared at this point, so the update receives a null line.
            Get.OperationManager.Execute("void UpdateOutputLineProperties(OutputLine)", new object[] { EditingLine });
        }
        /// <summary>
        /// Draws this tool in the given <see cref="PritezaGraphic2D"/>.
        /// </summary>
        /// <param name="vg"></param>
        protected override void Draw(PritezaGraphic2D vg)
        {
            base.Draw(vg);

            if (EditingLine != null)
                vg.DrawOutputLine(EditingLine, true, false, true);
        }
        /// <summary>
        /// Makes the main operation when the shift key is pressed or released. Overriden to be able to
        /// magnetize hot point even without the <see cref="ToolModes.MagnetizeXY"/> mode.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool OnKeyDown(KeyEventArgs e)
        {
            // The flag makes the key-repeat events of a held Shift trigger only one refresh. Shift
            // is handled here so the hot point is snapped without MagnetizeXY mode.
            if (!ShiftPressed && e.Shift)
            {
                ChangeShift();
                ShiftPressed = true;
            }

            return base.OnKeyDown(e);
        }
        /// <summary>
        /// Makes the main operation when the shift key is pressed or released. Overriden to be able to
        /// magnetize hot point even without the <see cref="ToolModes.MagnetizeXY"/> mode.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool OnKeyUp(KeyEventArgs e)
        {
            // Any key released while Shift is marked as pressed clears the flag. It is not limited
            // to the Shift key itself.
            if (ShiftPressed)
            {
                ChangeShift();
                ShiftPressed = false;
            }

            return base.OnKeyUp(e);
        }
        private bool ShiftPressed { get; set; }

        private void ChangeShift()
        {
            // Replays the last mouse move so that snapping turns on or off at once, without the
            // cursor having to move.
            OnMouseMove();
            View.InvalidateView();
            View.Invalidate();
        }
        /// <summary>
        /// Gets the area occupied by this tool.
        /// </summary>
        /// <returns>The area occupied.</returns>
        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }
        /// <summary>
        /// Clears the data. Overriden in order to release the edited
        /// <see cref="OutputLine"/> when clearing the information.
        /// </summary>
        public override void ClearData()
        {
            base.ClearData();

            ProcessLineUnderCursor(null);
        }
        #endregion
    }
}
