/*
 * Extends the base tool manager with mode switching driven by what lies under the cursor, and with
 * five extra tools that are only handed out when the view allows draft element tools. The UI
 * manager's tool change event makes it activate the matching tool, falling back to Select when the
 * view cannot supply it. ProcessMouseUpEvent records the background object under the cursor and
 * whether the right button was used. The following ProcessMouseDownEvent compares against that
 * record and may ask the UI manager to change the work mode. Left clicks in the output plan mode
 * reset the editing state around labels and output symbols.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Document;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.UI.Tools.UnderlayImageFunctionality;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

using ZoomingTool = Priteza.Framework.UI.Tools.ZoomingTool;

namespace Priteza.Framework.UI.Tools
{
    public class PritezaToolManager : ToolManager
    {
        /// <summary>
        /// Represents the transform underlay image tool.
        /// </summary>
        private readonly TransformUnderlayImageTool transformUnderlayImageTool;

        /// <summary>
        /// Represents the transform underlay dxf tool.
        /// </summary>
        private readonly TransformUnderlayDxfTool transformUnderlayDxfTool;

        /// <summary>
        /// Handed out for the SpecifyScale tool type.
        /// </summary>
        private readonly ZoomSetDistanceTool specifyScaleTool;

        private readonly RulerTool rulerTool;
        private readonly Transform.EditGridTool editGridTool;

        /// <summary>
        /// Background object found under the cursor by the last ProcessMouseUpEvent;
        /// ProcessMouseDownEvent clears it after use and closing the main document clears it too,
        /// so a stale object from an earlier event or document never matches.
        /// </summary>
        private object consideredObject;
        /// <summary>
        /// True when the last ProcessMouseUpEvent came from the right button; a right-button event
        /// never triggers the mode switch in ProcessMouseDownEvent.
        /// </summary>
        private bool isRightMouseButtonActive;

        /// <summary>
        /// Partially initilize class.
        /// </summary>
        /// <param name="view">Value of the View property;</param>
        public PritezaToolManager(PritezaView view) : base(view)
        {
            // Subscribed before the tools exist; OnToolChange only acts while this view is
            // current.
            Get.UIManager.CurrentToolChangedEvent += OnToolChange;
            transformUnderlayImageTool = new TransformUnderlayImageTool(this);
            transformUnderlayDxfTool = new TransformUnderlayDxfTool(this);
            specifyScaleTool = new ZoomSetDistanceTool(this);
            rulerTool = new RulerTool(this);
            editGridTool = new Transform.EditGridTool(this);

            Get.DocumentManager.OnCloseMainDocument += OnCloseMainDocument;
        }

        void OnCloseMainDocument()
        {
            consideredObject = null;
        }

        public override void Dispose()
        {
            base.Dispose();

            // Removes the handler added in the constructor, so a disposed manager no longer reacts
            // to tool changes.
            Get.UIManager.CurrentToolChangedEvent -= OnToolChange;

            editGridTool.Dispose();
            transformUnderlayImageTool.Dispose();
            specifyScaleTool.Dispose();
            rulerTool.Dispose();
        }

        /// <summary>
        /// Uses as, so this is null when the base view is not a PritezaView.
        /// </summary>
        public new PritezaView View => base.View as PritezaView;

        protected virtual void OnToolChange()
        {
            if (View.IsCurrent)
            {
                // A type this manager cannot supply resolves to the base's empty tool, which is
                // what NoTool tests below.
                SetActiveTool(Get.UIManager.CurrentToolType);

                // Example: Ruler chosen while EnableDraftElementTools is false gives the empty
                // tool, so unless the view ignores unsupported tools the UI is switched back to
                // Select; Select and none are left alone because they are valid without a tool.
                if (!View.IgnoreUnsupportedTools && NoTool &&
                    (Get.UIManager.CurrentToolType != ToolTypes.Select) &&
                    (Get.UIManager.CurrentToolType != ToolTypes.none))
                {
                    Get.UIManager.SetCurrentToolType(ToolTypes.Select);
                }
            }
        }

        /// <summary>
        /// Cancels the edit mode and switches to the select tool.
        /// </summary>
        /// <param name="autoAccept"></param>
        public override bool CancelEditMode(bool autoAccept)
        {
            // The base returns true only when the active tool is a complicated edit tool that is
            // in editing mode, so the UI is switched to Select only after such an edit has
            // actually been cancelled.
            var res = base.CancelEditMode(autoAccept);

            if (res)
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.Select);
            }

            return res;
        }

        internal override bool ProcessLeftMouseClick()
        {
            if (Get.UIManager.WorkMode == WorkModes.Mural ||
                Get.UIManager.WorkMode == WorkModes.RoomObject ||
                Get.UIManager.WorkMode == WorkModes.Kitchen)
            {
                // In these modes, a click while room elements are selected is declined here,
                // before the base or the background lookup can run.
                if (Get.CurRoom.GetSelectedElements().Count > 0)
                {
                    return false;
                }
            }

            if (Get.UIManager.WorkMode == WorkModes.OutputPlan)
            {
                DraftElement desiredElement = null;

                // In project mode the element comes from the current custom page's element, and is
                // null when that is not a DraftPageElement.
                if (DraftElementManager.Mode == DraftElementsMode.Project && Get.CurrentCustomPage != null)
                {
                    desiredElement = (Get.CurrentCustomPage.CurrentElement as DraftPageElement)?.DraftElement;
                }
                else
                {
                    desiredElement = Get.CurDraftElement;
                }

                if (desiredElement is Label label)
                {
                    // Leaves editing mode, selects the Select tool, then tries to re-enter
                    // complicated editing with no point check, and finally forces editing mode on,
                    // so a label click always ends in editing and consumes the click.
                    SetEditingMode(false);
                    Get.UIManager.SetCurrentToolType(ToolTypes.Select);
                    SwitchEditingMode();
                    SetEditingMode(true);

                    return true;
                }
                else if (desiredElement is OutputSymbol && ((ActiveTool.Mode & ToolModes.ComplicatedEdit) != ToolModes.ComplicatedEdit))
                {
                    // Output symbols drop any simple editing state but fall through to normal
                    // click handling; a complicated edit in progress is kept.
                    SetEditingMode(false);
                    Get.UIManager.SetCurrentToolType(ToolTypes.Select);
                }
            }

            if (base.ProcessLeftMouseClick())
                return true;

            if ((ActiveTool.Mode & ToolModes.Select) == ToolModes.Select)
            {
                // This local shadows the field, so the click never changes the object recorded for
                // the next press.
                var consideredObject = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);

                if (consideredObject != null)
                    TryActivateSuitableWork(consideredObject);

                // Any click with a selecting tool is consumed, whether or not an object was found.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Calls when any event with left and right mouse buttons are just performed.
        /// </summary>
        internal override void ProcessMouseUpEvent()
        {
            base.ProcessMouseUpEvent();

            isRightMouseButtonActive = ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Right;
            // Stored for the next ProcessMouseDownEvent to compare against.
            consideredObject = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);
        }

        internal override void ProcessMouseDownEvent()
        {
            // Read before the base call because the base may replace the active tool (leaving edit
            // mode or returning to the default tool).
            var mouseDown = GetSelectTool() == ActiveTool;
            base.ProcessMouseDownEvent();

            if (mouseDown)
            {
                var underlayImage = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);
                var backgroundObjectUnderlined = underlayImage != null && consideredObject == underlayImage;

                // The switch happens only when the same object was under the cursor at both events
                // and no Ctrl key is held.
                if (backgroundObjectUnderlined && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
                {
                    if (!isRightMouseButtonActive)
                    {
                        var mural = underlayImage as Mural;
                        var roomObject = underlayImage as RoomObject;
                        if (Get.CurRoom.GetSelectedElements().Count == 0)
                        {
                            // A bit test: any work mode that includes the RoomObject flag lets a
                            // mural switch modes, while a room object only switches from the exact
                            // Mural mode.
                            if (mural != null && (Get.UIManager.WorkMode & WorkModes.RoomObject) == WorkModes.RoomObject)
                            {
                                TryActivateSuitableWork(mural);
                            }
                            else if (roomObject != null && Get.UIManager.WorkMode == WorkModes.Mural)
                            {
                                TryActivateSuitableWork(roomObject);
                            }
                        }
                    }
                }

                consideredObject = null;
            }
        }

        /// <summary>
        /// When this event is called a view will try to get a background object and change the work mode.
        /// </summary>
        /// <param name="point">mouse position</param>
        protected virtual object GetBackgroundObject(Point2D point)
        {
            // Returns null, so the background-object handling in this class finds nothing unless a
            // derived class overrides this.
            return null;
        }

        /// <summary>
        /// Maps the object's type to a work mode and sends a ChangeUIModeMessage only when that
        /// differs from the current one; an unknown type keeps the current mode, so nothing is
        /// sent.
        /// </summary>
        private void TryActivateSuitableWork(object underlayObject)
        {
            var workMode = Get.UIManager.WorkMode;

            if (underlayObject is Wall)
            {
                workMode = WorkModes.Walls;
            }
            else if (underlayObject is Aperture)
            {
                workMode = WorkModes.Aperture;
            }
            else if (underlayObject is RoomObject)
            {
                var roomObject = (RoomObject)underlayObject;

                // A room object whose light has a container goes to LightGroup, otherwise
                // RoomObject; a kitchen sanitary object then overrides either to Kitchen.
                workMode = (roomObject.GetRoomObjectLight()?.Container is not null) ? WorkModes.LightGroup : WorkModes.RoomObject;

                if (roomObject.SanitaryObject is ISanitary sanitary && sanitary.DatabaseType == SanitaryDatabaseTypes.Kitchens)
                {
                    workMode = WorkModes.Kitchen;
                }
            }
            else if (underlayObject is RoofBevel || underlayObject is RoofCornerMural)
            {
                workMode = WorkModes.Roof;
            }
            else if (underlayObject is Mural)
            {
                workMode = WorkModes.Mural;
            }
            else if (underlayObject is RoofDormer)
            {
                workMode = WorkModes.RoofDormer;
            }
            else if (underlayObject is EdgeBorder)
            {
                workMode = WorkModes.Edges;
            }
            else if (underlayObject is IBorder)
            {
                workMode = WorkModes.Borders;
            }
            else if (underlayObject is Light)
            {
                workMode = WorkModes.Light;
            }

            if (workMode != Get.UIManager.WorkMode)
            {
                Get.UIManager.SendMessage(new ChangeUIModeMessage(this, workMode));
            }
        }

        protected override Tool GetTool(ToolTypes type)
        {
            // When the view disables draft element tools, none of this class's five tools can be
            // reached; every type goes to the base.
            if (!EnableDraftElementTools)
                return base.GetTool(type);

            switch (type)
            {
                case ToolTypes.TransformUnderlayDxf:
                    return transformUnderlayDxfTool;
                case ToolTypes.TransformUnderlayImage:
                    return transformUnderlayImageTool;
                case ToolTypes.EditGridTool:
                    return editGridTool;
                case ToolTypes.SpecifyScale:
                    return specifyScaleTool;
                case ToolTypes.Ruler:
                    return rulerTool;
                default:
                    return base.GetTool(type);
            }
        }

        private bool EnableDraftElementTools => View.EnableDraftElementTools;

        public static bool DrawObjectBeforePlacing => true;
    }
}
