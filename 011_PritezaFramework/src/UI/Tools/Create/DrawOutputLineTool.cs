using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Framework.DraftElements;

namespace Priteza.Framework.UI.Tools.Create
{
    public class DrawOutputLineTool : BaseCreateDraftElementTool
    {
        #region Fields
        /// <summary>
        /// Tool items
        /// </summary>
        private ToolStripItem[] _menuItems;
        #endregion
        #region .ctor
        /// <summary>
        /// Initializes a new instance of the DrawOutputLineTool class with specified tool manager
        /// </summary>
        /// <param name="manager">Tool manager</param>
        public DrawOutputLineTool(PritezaToolManager manager)
            : base(manager, true)
        {

        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Gets or sets current output line
        /// </summary>
        protected Priteza.Datamodel.DraftElements.Lines.OutputLine Line { get; set; }
        /// <summary>
        /// Tool mode
        /// </summary>
        public override ToolModes Mode
        {
            get
            {
                return ToolModes.Single;
            }
        }
        /// <summary>
        /// Gets or sets whether Shift was pressed and snapping is on
        /// </summary>
        private Boolean ShiftPressed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets whether tool can be activated
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                if (!base.CanActivate)
                    return false;

                Priteza.Datamodel.DraftElements.AssociatedMode mode = DraftElementManager.GetAssociatedMode();

                if (mode == null)
                    return false;

                if (mode.ViewMode == (int)ViewModes.OutputPlan)
                    return false;

                return true;
            }
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Called when tool is activated
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            // Clearing the cursor means the new line starts with NaN ends until the first press.
            Manager.SetCursorPosition(Priteza.Geom2D.Point2D.NaN);
            CreateNewLine();
        }

        /// <summary>
        /// Called when operation is started
        /// </summary>
        protected override void OnStartOperation()
        {
            base.OnStartOperation();
            // Only the first press sets P1; when chaining, P1 has already been set by the previous
            // release.
            if (Line.P1.IsNaN())
            {
                Line.P1 = ToolEventArgs.CursorPosition;
                Line.P2 = Line.P1;
            }
        }
        /// <summary>
        /// Creates new Line
        /// </summary>
        private void CreateNewLine()
        {
            Priteza.Datamodel.DraftElements.AssociatedMode mode = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode() ?? new Priteza.Datamodel.DraftElements.AssociatedMode();

            var cpoint = ToolEventArgs.CursorPosition;
            Line = OutputLineConstructor.Construct(mode, cpoint, cpoint);
            UpdateLineProperties();      //style, width and color
        }
        /// <summary>
        /// Called when mouse is moved
        /// </summary>
        protected override bool OnMouseMove()
        {
            base.OnMouseMove();
            if (IsDrawing)
            {
                Line.P2 = CalculateLineEndPoint();
            }
            return true;
        }

        protected void UpdateLineProperties()
        {
            // The operation is named by its signature string and is given the line to restyle from
            // current settings.
            Get.OperationManager.Execute("void UpdateOutputLineProperties(OutputLine)", Line);
        }

        /// <summary>
        /// Gets whether tool is in Drawing state
        /// </summary>
        protected virtual bool IsDrawing
        {
            get
            {
                if (Line == null)
                    return false;

                return !Line.P1.IsNaN();
            }
        }

        /// <summary>
        /// Called when operation is ended
        /// </summary>
        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            CreateLine();
            View.Invalidate();

            // Holding Ctrl on release chains lines: the next line starts at this end, otherwise
            // the tool goes back to idle.
            Line.P1 = ToolEventArgs.Control ? Line.P2 : Priteza.Geom2D.Point2D.NaN;
            Line.P2 = Line.P1;

            if (View.ChangeableDrawingLayerTypes.Contains(Datamodel.Output.DrawingLayersTypes.OutputLines) && !View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.OutputLines))
            {
                PritezaMessageBox.Show(String.Format(FrameworkStrings.TO_SEE_LABELS_AND_SYMBOLS_CHECK_IN, FrameworkStrings.LABELS_AND_SYMBOLS, FrameworkStrings.DRAWING_LAYERS));
            }
        }
        /// <summary>
        /// Creates output line
        /// </summary>
        /// <returns>True, if line was created and pushed in undo stack</returns>
        protected virtual bool CreateLine()
        {
            // Lines of 0.01 units or less are taken as clicks and not created.
            bool result = Line.Length > 0.01;
            if (result)
            {
                DraftElementManager.CreateOutputLine(Line);
            }
            return result;
        }
        /// <summary>
        /// Called when Key is down
        /// </summary>
        /// <param name="e">Key event parameters</param>
        protected override bool OnKeyDown(KeyEventArgs e)
        {
            // Reacts only to the first Shift press, because key repeat would toggle again.
            if (!ShiftPressed && e.Shift)
            {
                ToggleShiftPressed();
                ShiftPressed = true;
            }

            return base.OnKeyDown(e);
        }

        /// <summary>
        /// Called when Key is up
        /// </summary>
        /// <param name="e">Key event parameters</param>
        protected override bool OnKeyUp(KeyEventArgs e)
        {
            // Any key release while snapping is on turns it off, not only the Shift key.
            if (ShiftPressed)
            {
                ToggleShiftPressed();
                ShiftPressed = false;
            }

            return base.OnKeyUp(e);
        }
        /// <summary>
        /// Snapping toogles
        /// </summary>
        private void ToggleShiftPressed()
        {
            // Runs the mouse move again so the end point snaps or unsnaps at once, without the
            // mouse moving.
            OnMouseMove();
            View.Invalidate();
        }
        /// <summary>
        /// Called when tool must be deactivated
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            Line = null;
            // Called with a null line after deactivation, so the operation has to accept null.
            UpdateLineProperties();
        }

        /// <summary>
        /// Called when editing cancelled, e.g., cursor state must be return to defaults
        /// </summary>
        protected override void OnAbort()
        {
            base.OnAbort();
            View.HardInvalidate();
        }

        /// <summary>
        /// Draws the tool
        /// </summary>
        /// <param name="vg">Graphic system to draw with</param>
        protected override void Draw(Priteza.Framework.UI.Graphics.PritezaGraphic2D vg)
        {
            base.Draw(vg);

            if (!IsDrawing)
            {
                if (!ToolEventArgs.CursorPosition.IsNaN())
                {
                    DrawCursor(vg);
                }

            }

            if (!IsDrawing)
            {
                return;
            }
            vg.DrawOutputLine(Line, true, false, false);
        }

        /// <summary>
        /// Gets rectangle of drawing area
        /// </summary>
        /// <returns>In case when output line is not drawable, default rectangle is returned</returns>
        public override Priteza.Geom2D.Shapes.Rectangle2D GetDrawingBounds()
        {
            if (Line == null)
            {
                return base.GetDrawingBounds();
            }

            // Null while a line exists means the whole view is redrawn, because the preview can
            // reach any point.
            return null;
        }
        /// <summary>
        /// Calculates current coordinates of endpoint of output line
        /// </summary>
        protected virtual Priteza.Geom2D.Point2D CalculateLineEndPoint()
        {
            if (!Shift)
            {
                return ToolEventArgs.CursorPosition;
            }

            // While Shift is held the end point is forced orthogonal to P1.
            return DrawDimensionTool.CalcEndPoint(Line.P1, ToolEventArgs.CursorPosition);
        }

        /// <summary>
        /// Gets whether Shift is pressed
        /// </summary>
        protected bool Shift
        {
            get { return ToolEventArgs.Shift; }
        }

        protected override ToolStripItem[] GetMenuItems()
        {
            if (_menuItems == null)
            {
                List<ToolStripItem> items = new List<ToolStripItem>( new ToolStripItem[] { CreateContextMenu_zoomItem() });
                _menuItems = items.ToArray();
            }

            return _menuItems;
        }


        #endregion
    }
}
