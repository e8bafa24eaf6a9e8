/*
 * Hosts the door-pane editor: a scrollable, auto-scaling 2D view that draws an aperture's
 * projected geometry on the wall and highlights the selected door pane. SetAperture stores the
 * aperture, hands it to DoorWindowToolManager's tools and fits the view to it. The view listens to
 * the static selection event from DoorWindowSelectTool and repaints and updates the door's
 * schematic on each change. DeleteSelectedDoorWindow removes the selected pane and selects the
 * door's first remaining one.
 */
using System.Windows.Forms;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures;

using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

using Priteza.Geom2D.Shapes;

namespace ApertureDialogs
{
    sealed class DoorWindowView : PritezaView
    {
        public DoorWindowView()
        {
            m_graphic2D = new Priteza.Framework.UI.Graphics.PritezaGraphic2D();

            ToolManager = new DoorWindowToolManager(this);

            IsInvertedCoordSystem = true;
            CenteringView = true;
            AutoScale = true;
            this.AutoScroll = true;
            IgnoreUnsupportedTools = true;

            EnableDrawGrid = true;

            WasScrollInvalidate = false;

            // The selection event is static, so this view unsubscribes when it is disposed.
            DoorWindowSelectTool.DoorWindowSelected += DoorWindowSelected;
            Disposed += (s, a) => DoorWindowSelectTool.DoorWindowSelected -= DoorWindowSelected;
        }

        void DoorWindowSelected(Priteza.Datamodel.Architect.Apertures.Elements.DoorWindow doowWindow)
        {
            // The repaint is requested first, and the schematic update runs only when a pane, not
            // null, was selected.
            HardInvalidate();

            if (doowWindow != null)
            {
                (doowWindow.ParentAperture as DoorAperture).UpdateSchematic();
            }
        }

        internal Aperture Aperture { get; private set; }

        private ISupportSchematicPresentation SchematicSupported
        {
            get
            {
                return Aperture as ISupportSchematicPresentation;
            }
        }

        public void SetAperture(Aperture aperture)
        {
            Aperture = aperture;
            (ToolManager as DoorWindowToolManager).UpdateAperture(aperture as StandardAperture);
            FitToAll();
        }

        public override Rectangle2D MercenaryArea
        {
            get
            {
                if (Aperture == null)
                {
                    return base.MercenaryArea;
                }

                if (SchematicSupported != null)
                {
                    var path = new GeneralPath();
                    foreach (var item in SchematicSupported.GetSchematicGeometryOnWall())
                    {
                        path.Append(item.Shape, false);
                    }

                    var rect = path.GetBounds();
                    // The schematic bounds are padded by a seventh of their size, so a 700 by 2100
                    // box calls Enlarge(100, 300); apertures without schematic support yield an
                    // empty rectangle.
                    rect.Enlarge(rect.Width / 7, rect.Height / 7);

                    return rect;
                }

                return new Rectangle2D();
            }
        }

        /// <summary>
        /// Both IsCurrent and IsActive simply follow the control's visibility.
        /// </summary>
        public override bool IsCurrent
        {
            get
            {
                return Visible;
            }
        }

        public override bool IsActive
        {
            get
            {
                return Visible;
            }
        }

        public void SetSnappingEnabled(bool enabled)
        {
            (ToolManager as DoorWindowToolManager).SetSnappingEnabled(enabled);
        }

        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();

            if (Aperture != null)
            {
                var graphic = m_graphic2D as Priteza.Framework.UI.Graphics.PritezaGraphic2D;
                graphic.DrawApertureProjectedGeometryOnWall(Aperture, new Priteza.Geom2D.Shapes.AffineTransform(), null, true);
            }

            // Constructive apertures stop after their own geometry is drawn, so no pane highlight
            // is drawn for them.
            if (Aperture is ConstructiveAperture)
            {
                return;
            }

            var e = DoorWindowSelectTool.SelectedDoorWindow;

            if (e != null)
            {
                var shapes = e.GetSchematicPresentationOnWall();

                foreach (var item in shapes)
                {
                    // The selected pane gets a blue outline and a blue fill at alpha 30.
                    m_graphic2D.DrawShape(item.Shape, System.Drawing.Pens.Blue,
                            new System.Drawing.SolidBrush(
                                System.Drawing.Color.FromArgb(30, System.Drawing.Color.Blue)));
                }
            }
        }

        public void DeleteSelectedDoorWindow()
        {
            if (DoorWindowSelectTool.SelectedDoorWindow != null)
            {
                var parentLeaf = DoorWindowSelectTool.SelectedDoorWindow.ParentElement as Doorleaf;

                // Only panes whose parent is a Doorleaf are removed; otherwise nothing changes.
                if (parentLeaf != null)
                {
                    parentLeaf.ChildElements.Remove(DoorWindowSelectTool.SelectedDoorWindow);

                    // Reselecting raises DoorWindowSelected, which repaints the view; the cast
                    // requires the view's aperture to be a door.
                    DoorWindowSelectTool.SelectDefaultElement((DoorAperture)Aperture);

                    if (SchematicSupported != null)
                    {
                        SchematicSupported.UpdateSchematic();
                    }
                }
            }
        }
    }
}
