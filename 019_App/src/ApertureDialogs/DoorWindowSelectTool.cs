/*
 * Lets the user pick one pane (DoorWindow) of a door aperture in the 2D view by clicking inside
 * its schematic outline. The current pane lives in a static field, and every assignment raises the
 * static DoorWindowSelected event. As a result the selection is shared by all instances, and
 * DoorWindowView redraws from it. The tool manager passes the view's door in through SetDoor, and
 * a new non-null door selects that door's first pane. While the cursor hovers, Draw lightens the
 * pane under it unless that pane is already selected.
 */
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Framework.UI.Graphics;

using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;

namespace ApertureDialogs
{
    sealed partial class DoorWindowSelectTool : SelectTool
    {
        DoorAperture pritezaDoorAperture;

        public DoorWindowSelectTool(PritezaToolManager toolManager) : base(toolManager)
        {
        }

        public override bool CanActivate
        {
            get
            {
                return true;
            }
        }

        DoorAperture Door
        {
            get
            {
                return pritezaDoorAperture;
            }

            // Assigning the same door again returns early, so the SetDoor call made each time the
            // tool is fetched keeps the user's current selection; assigning null leaves the old
            // selection in place.
            set
            {
                if (value == pritezaDoorAperture)
                {
                    return;
                }

                pritezaDoorAperture = value;

                if (value != null)
                {
                    SelectDefaultElement(value);
                }
            }
        }

        public delegate void DoorWindowSelectedHandler(DoorWindow doowWindow);

        public static event DoorWindowSelectedHandler DoorWindowSelected;

        static DoorWindow selectedDoorWindow;

        public static DoorWindow SelectedDoorWindow
        {
            get
            {
                return selectedDoorWindow;
            }

            set
            {
                // The event fires on every assignment, including null and an unchanged value, so
                // listeners redraw even when nothing new is chosen.
                selectedDoorWindow = value;

                if (DoorWindowSelected != null)
                {
                    DoorWindowSelected(value);
                }
            }
        }

        protected override void OnActivate()
        {
            // Only an empty selection is replaced, so a pane chosen before the tool was
            // deactivated survives reactivation.
            if (Door != null && SelectedDoorWindow == null)
            {
                SelectDefaultElement(Door);
            }
        }

        bool IsDefaultElementActive()
        {
            if (SelectedDoorWindow != null)
            {
                return Door.GetElementsOfType<DoorWindow>().Any(e => e == SelectedDoorWindow);
            }

            return false;
        }

        /// <summary>
        /// Selects the door's first pane, or nothing when the door has none.
        /// </summary>
        public static void SelectDefaultElement(DoorAperture door)
        {
            SelectedDoorWindow = door.GetElementsOfType<DoorWindow>().FirstOrDefault();
        }

        /// <summary>
        /// Selects the given pane of the door, as the create tool does with the pane it has just made.
        /// </summary>
        public static void SelectDoorWindow(DoorAperture door, DoorWindow doorWindow)
        {
            SelectedDoorWindow = doorWindow;
        }

        /// <summary>
        /// The manager hands the view's door over each time the tool is taken.
        /// </summary>
        public void SetDoor(DoorAperture door)
        {
            Door = door;
        }

        protected override bool OnMouseMove()
        {
            return true;
        }

        public override void Draw(Graphic2D g)
        {
            var p = ToolEventArgs.OriginalCursorPosition;

            Priteza.Geom2D.Shapes.Area area;

            var doorWindow = GetTarget(p, out area);

            if (doorWindow != null)
            {
                if (doorWindow != SelectedDoorWindow)
                {
                    var shapes = doorWindow.GetSchematicPresentationOnWall();

                    foreach (var item in shapes)
                    {
                        g.DrawShape(item.Shape, new System.Drawing.SolidBrush(
                                System.Drawing.Color.FromArgb(100, System.Drawing.Color.White)));
                    }
                }
            }
        }

        DoorWindow GetTarget(Priteza.Geom2D.Point2D p, out Priteza.Geom2D.Shapes.Area area)
        {
            area = null;

            if (Door == null)
            {
                return null;
            }

            // Panes are tested in the door's element order, and the first whose outline contains
            // the point wins. Disabled panes and panes inside a SightWindow cannot be picked. On
            // return, area holds the last outline built, or null when no pane was tested.
            foreach (var item in Door.GetElementsOfType<DoorWindow>())
            {
                if (item.Enabled && !(item.ParentElement is SightWindow))
                {
                    area = new Priteza.Geom2D.Shapes.Area();

                    var shapes = item.GetSchematicPresentationOnWall();

                    foreach (var shape in shapes)
                    {
                        area.Add(shape.Shape);
                    }

                    if (area.Contains(p))
                    {
                        return item;
                    }
                }
            }

            return null;
        }
    }
}
