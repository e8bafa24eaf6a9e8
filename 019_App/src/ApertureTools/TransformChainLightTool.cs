/*
 * Edits a chain of lights held in one light container, one light at a time. The active light is
 * edited through the inherited transform shape, while every light is also kept as a LightEntry
 * holding its own location and angle, and the other lights are drawn around it. Switching lights
 * stores the shape back into its entry, moves the newly chosen model light onto its entry so base
 * activation builds the shape there, and then moves it back. Moving the active light, or dragging
 * the chain, shifts every entry by the same offset. The context menu adds, removes or evenly
 * respaces lights, and accept passes all entries to LightCommands.RotateLightContainer. When
 * IsSingleLight is true, most overrides defer to the base single-light tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using DralaVan;

namespace ApertureTools
{
    public class TransformChainLightTool : TransformLightTool
    {
        /// <summary>
        /// Step direction along the chain. OnAddLight and SetPedistance use it to place lights from
        /// the last or first entry, and it is reset to NaN on deactivation.
        /// </summary>
        Vector2D m_direction;
        /// <summary>
        /// Entries of the chain in order; the first and last are the ends that SetPedistance keeps
        /// fixed. Only the active entry follows EditableShape directly, and the others change only
        /// by offsets or respacing.
        /// </summary>
        List<LightEntry> m_points;
        /// <summary>
        /// Its colour is used to draw the other lights, it is copied by OnAddLight and it is
        /// restored as EditedLight on deactivation. After accept it is replaced by Get.CurLight.
        /// </summary>
        Light m_lightToModify;
        List<StreightLine2D> m_segments;
        LightContainer m_objectToModify;
        LightTypes m_lightType;
        ToolStripItem[] m_items;
        /// <summary>
        /// Index of the edited entry, or -1 when there is none, in which case GetCurrentLight falls
        /// back to the base light.
        /// </summary>
        int m_activeLightIndex = -1;
        /// <summary>
        /// Mirrors the same-space menu toggle. When true, deleting a light respaces the chain, and
        /// adding a light uses the last gap as its step.
        /// </summary>
        bool m_defaultPedistance = true;

        #region Messages
        /// <summary>
        /// With more than two lights, the active light's edits are saved, its entry is removed and
        /// the first light becomes active. With two or fewer, the whole edit is cancelled and the
        /// default tool restored, so the chain never drops below two entries here. Returns true in
        /// both cases.
        /// </summary>
        protected override bool ProcessDeleteKey()
        {
            if (m_points.Count > 2)
            {
                // Must run before RemoveAt, while the index still names the entry being edited.
                StoreCurrentLigth();
                m_points.RemoveAt(m_activeLightIndex);
                // Index 0 is valid because at least two entries remain.
                ChangeActiveLigth(0);


                // Respacing uses the chain's new first and last entries.
                if (m_defaultPedistance)
                    SetPedistance();
            }
            else
            {
                Manager.CancelEditMode(false);
                Get.UIManager.SetDefaultToolType();
                ToolNavigation.CancelEdit();
            }
            return true;
        }
        #endregion

        #region IModifier Properties
        public override string InternalDescription
        {
          get  {return "Transform Chain Light Tool";}
        }
        #endregion

        #region Methods

        #region Methods to Override
        public override void Draw(Priteza.Framework.UI.Graphics.Graphic2D g)
        {
            // Other lights are drawn before base.Draw, so the active light is painted over them.
            if (!IsSingleLight)
                DrawOtherLights(g);
            base.Draw(g);
        }

        /// <summary>
        /// <see cref="Priteza.Framework.UI.Tools.Tool.HandlesDeleteKeyItself"/>
        /// </summary>
        public override bool HandlesDeleteKeyItself
        {
            get
            {
                // A chain handles Delete itself in ProcessDeleteKey; a single light leaves it to
                // the framework.
                return !IsSingleLight;
            }
        }

        /// <summary>
        /// Shrinks the shape's bounds about their own centre by the view scale factor and draws an
        /// ellipse with a black outline. It then draws the light icon at the centre of the unshrunk
        /// bounds. Example: 200×100 bounds at factor 4 give a 50×25 ellipse with the same centre.
        /// </summary>
        protected override void DrawModifiedObject(Priteza.Framework.UI.Graphics.Graphic2D g, System.Drawing.Pen pen, System.Drawing.Brush brush)
        {
            Priteza.Geom2D.Shapes.Rectangle2D rect = ModifiedObjectShape.GetBounds();
            double scaleFactor = GetViewScaleFactor();
            double width = rect.Width / scaleFactor;
            double thickness = rect.Height / scaleFactor;
            // CenterX and CenterY are read before Width and Height are overwritten, so they are
            // still the original centre.
            rect.X = rect.CenterX - width / 2;
            rect.Y = rect.CenterY - thickness / 2;
            rect.Width = width;
            rect.Height = thickness;
            g.DrawEllipse(rect, System.Drawing.Pens.Black, brush);
            LevelGraphic2D.DrawLightIcon((Priteza.Framework.UI.Graphics.PritezaGraphic2D)g, EditedLight, ModifiedObjectShape.GetBounds().Center, ModifiedObjectAngle);
        }
        #endregion
        /// <summary>
        /// View scale over unit scale, clamped to 1..8: a ratio of 0.5 gives 1, 3 gives 3 and 20
        /// gives 8. Drawing and hit tests divide marker sizes by it.
        /// </summary>
        double GetViewScaleFactor()
        {
            return Math.Min( Math.Max(View.GetScale() / View.UnitScale, 1), 8);
        }
        #region Access Methods

        /// <summary>
        /// Location of the first entry, or the origin when no chain is loaded.
        /// </summary>
        Point2D FirstCenter
        {
            get
            {
                return m_points?[0].Location ?? Point2D.Zero;
            }
        }
        Point2D LastCenterPoint
        {
            get
            {
                return m_points?[m_points.Count - 1].Location ?? Point2D.Zero;
            }
        }
        /// <summary>
        /// While a chain light is active, the base editor works on that entry's light.
        /// </summary>
        protected override Light GetCurrentLight()
        {
            if (m_activeLightIndex < 0 )
                return base.GetCurrentLight();
            return m_points[m_activeLightIndex].Light;
        }
        /// <summary>
        /// When true, the tool behaves as the base single-light tool.
        /// </summary>
        bool IsSingleLight { get; set; }     

        protected override bool EnableDrawStandardDimensions
        {
            get
            {
                return false;
            }
        }

        protected override bool EnableDrawDistances
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Only a SimpleChainLightContainer can count as evenly spaced; any other container gives
        /// false. Every gap is compared with the first, with a tolerance of 1 unit: gaps 100,
        /// 100.6, 99.5 pass, and gaps 100, 102 fail. At least two points are read.
        /// </summary>
        internal static bool IsEvenlySpaced(LightContainer container, List<Point2D> points)
        {
            if (container is SimpleChainLightContainer)
            {
                double distance = points[0].Distance(points[1]);
                for (int i = 1; i < points.Count - 1; i++)
                {
                    if (Math.Abs(points[i].Distance(points[i + 1]) - distance) > 1)
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// One dimension per consecutive pair of entries, so n lights give n−1 dimensions. The list
        /// is empty when no chain is loaded.
        /// </summary>
        private List<SimpleDimension> GetChainDimensions()
        {
            List<SimpleDimension> dimensions = new List<SimpleDimension>();
            if (m_points == null)
                return dimensions;
            for (int i = 0; i < m_points.Count - 1; i++)
            {
                dimensions.Add(new SimpleDimension(new Priteza.Datamodel.DraftElements.AssociatedMode(), m_points[i].Location, m_points[i + 1].Location));
            }
            return dimensions;
        }

        protected override bool ObjectCheckZone   
        {
            get
            {
                // For a chain, the cursor is also on the object when it hits any other light's
                // ellipse. Each ellipse is the shape's width and thickness divided by the view
                // scale factor.
                if (IsSingleLight)
                    return base.ObjectCheckZone;

                if (base.ObjectCheckZone)
                    return true;
               
                List<Point2D> list = new List<Point2D>();
                for (int i =0; i < m_points.Count; i++)
                {
                    if (i != m_activeLightIndex)
                        list.Add(m_points[i].Location);
                }
                double scaleFactor = GetViewScaleFactor();
                return HitsChainLight(OriginalCursorPosition, EditableShape.Width / scaleFactor, EditableShape.Thickness / scaleFactor, list );
            }
        }
        /// <summary>
        /// Check if p lies on one of light of circles with radiuses r and centers in list
        /// </summary>
        internal static bool HitsChainLight(Point2D p, double r, double thickness,  List<Point2D> list)
        {
            // The ellipse is centred on the origin and then translated to each point, so r serves
            // as its full width.
            Area area = new Area(new Ellipse2D(-r / 2, -thickness / 2, r, thickness));
            foreach (Point2D point in list)
            {
                if (AffineTransform.GetTranslateInstance(point.X, point.Y).CreateTransformedArea(area).Contains(p))
                    return true;
            }
            return false;
        }
    
        /// <summary>
        /// Builds a rectangle around the segment end1–end2, extended past both ends and widened on
        /// both sides by 4 / scaleFactor along direction and its normal, and tests p against it. At
        /// factor 2 the margin is 2 units each way, scaled by the length of direction.
        /// </summary>
        internal static bool HitsChainSegment(Vector2D direction, Point2D p, Point2D end1, Point2D end2, double scaleFactor)
        {
            double thickness = 4 / scaleFactor;
            Vector2D v = direction;
            Vector2D norm = v.Normal();
            GeneralPath path = new GeneralPath();
            Point2D p1 = end1 - v * thickness;
            Point2D p2 = end2 + v * thickness;
            path.MoveTo(p1 + norm * thickness);
            path.LineTo(p2 + norm * thickness);
            path.LineTo(p2 - norm * thickness);
            path.LineTo(p1 - norm * thickness);
            path.ClosePath();
            return path.Contains(p);
        }
        /// <summary>
        /// Returns false when the cursor is on the active shape. Otherwise the first other light
        /// whose ellipse contains the cursor becomes active and true is returned; before that, the
        /// current light is stored and the held hot point cleared.
        /// </summary>
        bool CheckMoveZone(Point2D cursor)
        {
            if (EditableShape.ShapeOnPlane.Contains(cursor)) 
                return false;
            for (int i = 0; i < m_points.Count; i++)
            {
                if (m_points[i].Light == EditedLight)
                    continue;
                Area area = GetPointArea(m_points[i].Location);
                if (area.Contains(cursor))
                {
                    StoreCurrentLigth();
                    ResetMoveSelection();
                    ChangeActiveLigth(i);
                    return true;
                }
            }
            return false;
        }
       

        protected override void OnBeforeShowContextMenu(Point2D p)
        {
            base.OnBeforeShowContextMenu(p);
            // A right-click on another light makes it active before the menu is built, so the menu
            // actions apply to that light.
            if (!IsSingleLight)

                CheckMoveZone(p);

        }
        /// <summary>
        /// The model light is moved onto the entry's stored location, and a spot light is given the
        /// stored angle, so base.OnActivate builds the edit shape there. Afterwards both are put
        /// back, so the model stays unchanged until accept.
        /// </summary>
        private void ChangeActiveLigth(int newActiveLightIndex)
        {


            Vector2D dif = CalculateLightCenterCorrection(newActiveLightIndex);
            SpotLight spotLight = m_lightType == LightTypes.SpotLight ? (SpotLight)m_points[newActiveLightIndex].Light : null;
            double oldAngle = spotLight?.Angle ?? 0;
            if (spotLight != null) 
                spotLight.Angle = m_points[newActiveLightIndex].Angle;

            // Must be set before base.OnActivate, because GetCurrentLight reads it.
            m_activeLightIndex = newActiveLightIndex;
            base.OnActivate();

            ResetRoomDrawingProperties();

            // Keeps the container, not the single light, as the transformed object.
            ToolManager.CurrentTransformedObject = m_objectToModify;
            Light light = m_points[newActiveLightIndex].Light;

            if (m_lightType == LightTypes.RoomObjectLight)
            {
                // Room-object lights are moved through their room object's connector rather than
                // through Location2D.
                RoomObjectLight roomObjLight = light as RoomObjectLight;
                if (roomObjLight != null)
                    ((Priteza.Datamodel.Architect.RoomElement)roomObjLight.RoomObject).GlobalConnector.Location -= new Priteza.Geom3D.Vector3D(dif, 0);
                else
                    light.Location2D -= dif;
            }
            else
                light.Location2D -= dif;
            if (spotLight != null)
            {
                spotLight.Angle = oldAngle;
            }

            ActiveZone = null;
        }
        /// <summary>
        /// The hot point being dragged belonged to the light left behind, so none is held.
        /// </summary>
        private void ResetMoveSelection()
        {
            HotPoints.SetCurrent(null);
        }

        /// <summary>
        /// Copies the shape's location and angle into the active entry so they survive a switch or
        /// removal. It then registers View.OnBeforeChangeCurrentObject with IgnoreOnCurrentChange
        /// on the document's lights.
        /// </summary>
        private void StoreCurrentLigth()
        {
            m_points[m_activeLightIndex].Location = EditableShape.UserLocation;
            m_points[m_activeLightIndex].Angle = EditableShape.Angle;
            Get.Document.Lights.IgnoreOnCurrentChange(View.OnBeforeChangeCurrentObject);
        }

        /// <summary>
        /// Offset from the model light's location to its entry's location. The light is moved by
        /// this offset, through the room object's connector for room-object lights. The offset is
        /// returned so ChangeActiveLigth can undo the move. Example: a light at (0,0) with its
        /// entry at (50,10) gives (50,10).
        /// </summary>
        private Vector2D CalculateLightCenterCorrection(int newActiveLightIndex)
        {
            Light light = m_points[newActiveLightIndex].Light;
            Vector2D correction = new Vector2D(light.Location2D, m_points[newActiveLightIndex].Location);
            if (m_lightType == LightTypes.RoomObjectLight)
            {
                RoomObjectLight roomObjLight = light as RoomObjectLight;
                if (roomObjLight != null)
                    ((Priteza.Datamodel.Architect.RoomElement)roomObjLight.RoomObject).GlobalConnector.Location += new Priteza.Geom3D.Vector3D(correction, 0);
                else
                    light.Location2D += correction;
            }
            else
                light.Location2D += correction;
            return correction;
        }

        /// <summary>
        /// <see cref="Priteza.Framework.UI.Tools.Tool.OnAccept()"/>
        /// </summary>
        protected override void OnAccept()
        {
            // For a chain, one tuple is built per entry, taking the live shape location for the
            // edited light. Angles are included only for non-room-object lights. The list goes
            // with the container to RotateLightContainer.
            if (IsSingleLight)
            {
                base.OnAccept();
                return;
            }
            if (m_lightType == LightTypes.RoomObjectLight)
           {
                List<Tuple<Priteza.Datamodel.Architect.Lights.Light, Priteza.Geom2D.Point2D>> lightsInfo =
                    new List<Tuple<Light, Point2D>>();
                foreach (LightEntry lightInfo in m_points)
                {
                    if (lightInfo.Light == EditedLight)
                        lightInfo.Location = EditableShape.UserLocation;
                    lightsInfo.Add(new Tuple<Light, Point2D>(lightInfo.Light, lightInfo.Location));
                }
                global::ApertureCommands.LightCommands.RotateLightContainer(m_objectToModify, lightsInfo);
            }
            else

            {
                List<Tuple<Priteza.Datamodel.Architect.Lights.Light, Priteza.Geom2D.Point2D, double>> lightsInfo =
                    new List<Tuple<Light, Point2D, double>>();
                foreach (LightEntry lightInfo in m_points)
                {
                    if (lightInfo.Light == EditedLight)
                    {
                        lightInfo.Location = EditableShape.UserLocation;
                        lightInfo.Angle = EditableShape.Angle;
                    }
                    lightsInfo.Add(new Tuple<Light, Point2D, double>(lightInfo.Light, lightInfo.Location, lightInfo.Angle));
                }
                global::ApertureCommands.LightCommands.RotateLightContainer(m_objectToModify, lightsInfo);
            }


            // The light restored on deactivation becomes Get.CurLight after the command.
            m_lightToModify = Get.CurLight;
        }

        protected override void OnUpdate()
        {
            Vector2D diff;
            // The offset from the entry to the shape is added to every entry, so the whole chain
            // moves rigidly. Example: dragging the active light from (0,0) to (10,5) shifts every
            // light by (10,5).
            if (m_activeLightIndex >= 0)
            {
                diff =  new Vector2D(m_points[m_activeLightIndex].Location, EditableShape.UserLocation);   
                m_points[m_activeLightIndex].Location += diff;
                if (!diff.IsZero())
                {
                    for (int i = 0; i < m_points.Count; i++)
                    {
                        if (i == m_activeLightIndex)
                            continue;
                        m_points[i].Location += diff;
                    }
                }
            }
            base.OnUpdate();
        }
        /// <summary>
        /// Ellipse the size of the modified object divided by the view scale factor, centred on
        /// location; used to pick other lights.
        /// </summary>
        Area GetPointArea(Point2D location)
        {
            double scaleFactor = GetViewScaleFactor();
            double width = ModifiedObjectWidth / scaleFactor;
            double thickness = ModifiedObjectThickness / scaleFactor;
            double x = location.X - width / 2;
            double y = location.Y - thickness / 2;
            return new Area(new Ellipse2D(x, y, width, thickness));
        }
        private bool IsMoveZone
        {
            get
            {
                // True when the active light is at either end of the chain.
                return m_activeLightIndex == 0 || m_activeLightIndex == m_points.Count - 1;
            }
        }
   
 
        /// <summary>
        /// <see cref="Priteza.Framework.UI.Tools.Tool.OnMouseMove()"/>
        /// </summary>
        protected override bool OnMouseMove()
        {
            if (IsSingleLight)
                return  base.OnMouseMove();

            // While a segment zone is dragged, every entry (the active one included) and the shape
            // move by the mouse step before OnUpdate runs.
            if (ActiveZone is StreightLine2D) // it means that this tool must be moved
            {
                Vector2D d = Manager.ToolEventArgs.MoveDirection;
                for (int i = 0; i < m_points.Count; i++)
                {
                    m_points[i].Location += d;
                }
                EditableShape.Location += d;
                OnUpdate();
            }
            return base.OnMouseMove();
        }

        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the tool
        /// </summary>
        /// <param name="toolManager">Container for the modifier</param>
        public TransformChainLightTool(PritezaToolManager toolManager) : base(toolManager){}
        #endregion
      
        private void DrawOtherLights(Graphic2D graphics)
        {
            // Draws every entry except the active one at its stored location, using
            // m_lightToModify's colour. Nothing is drawn when no chain is loaded.
            if (m_points == null)
                return;
            LevelGraphic2D g = (LevelGraphic2D)graphics;
            for (int i = 0; i < m_points.Count; i++)
            {
                if (m_activeLightIndex != i)

                    LevelGraphic2D.DrawLightWithIcon(g, m_points[i].Light, m_points[i].Location, m_lightToModify.Color,
                        true, Priteza.Framework.Skin.ColorSchema.LevelGraphic.LightColor, 1, double.NaN);

            }
        }

        protected override void OnDeactivate()
        {
            // EditedLight holds m_lightToModify only for the base call. All chain state is then
            // cleared, so the next activation starts fresh.
            EditedLight = m_lightToModify;
            base.OnDeactivate();
            EditedLight = null;
            m_objectToModify = null;
            m_direction = Vector2D.NaN;
            m_points = null;
            m_lightToModify = null;
            m_segments = null;
            m_activeLightIndex = -1;
        }
        /// <summary>
        /// Copy of one light's 2D location and angle; the angle is 0 for lights that are not spot
        /// lights. The tool edits these values rather than the model lights until accept.
        /// </summary>
        private class LightEntry
        {
            public LightEntry(Light light)
            {
                Light = light;
                Location = light.Location2D;
                var spotLight = light as Priteza.Datamodel.Architect.Lights.SpotLight;
                Angle = spotLight?.Angle ?? 0;
            }
            public Light Light { get; private set; }
            public Point2D Location { get; set; }
            public double Angle { get; set; }
        }

        #region ContextMenu
        protected override System.Windows.Forms.ToolStripItem[] GetMenuItems()
        {
            if (IsSingleLight)
                return base.GetMenuItems();

            // Items are created once and reused. Each call refreshes the check state and enables
            // delete only when there are more than two lights, then appends the base items after a
            // separator.
            if (m_items == null)
                m_items = CreateMenuItems();

            List<ToolStripItem> items = new List<ToolStripItem>();
            items.AddRange(m_items);
            m_menuItemMakeSameSpace.Checked = m_defaultPedistance;
            m_menuItemDeleteLight.Enabled = m_points.Count > 2;

            if (base.GetMenuItems() != null)
            {
                items.Add(new ToolStripSeparator());
                items.AddRange(base.GetMenuItems());

            }
            return items.ToArray();
        }
        ToolStripMenuItem m_menuItemMakeSameSpace;
        ToolStripMenuItem m_menuItemAddLight;
        ToolStripMenuItem m_menuItemDeleteLight;

        /// <summary>
        /// References to the items are kept so GetMenuItems can update their state. The same-space
        /// item toggles its check on click.
        /// </summary>
        private ToolStripItem[] CreateMenuItems()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();

            m_menuItemMakeSameSpace = new AdvancedToolStripMenuItem(CommandsStrings.MAKE_SAME_SPACE, null, OnMakeSameSpace);
            m_menuItemMakeSameSpace.Name = "m_menuItemMakeSameSpace";
            m_menuItemMakeSameSpace.AccessibleDescription = "TransformChainLightTool";
            m_menuItemMakeSameSpace.CheckOnClick = true;
            m_menuItemMakeSameSpace.CheckedChanged += new EventHandler(OnMakeSameSpace_CheckedChanged);
            m_menuItemMakeSameSpace.Image = GetImage(@"\Menu\checkMenu.ico");
            items.Add(m_menuItemMakeSameSpace);

            m_menuItemAddLight = new AdvancedToolStripMenuItem(CommandsStrings.ADD_LIGTH, null, OnAddLight);
            m_menuItemAddLight.Name = "m_menuItemAddLight";
            m_menuItemAddLight.AccessibleDescription = "TransformChainLightTool";

            m_menuItemAddLight.Image = GetImage(@"\Main\plus.ico", 16);
            items.Add(m_menuItemAddLight);


            m_menuItemDeleteLight = new AdvancedToolStripMenuItem(CommandsStrings.REMOVE_LIGTH, null, OnDeleteLight);
            m_menuItemDeleteLight.Name = "m_menuItemDeleteLight";
            m_menuItemDeleteLight.AccessibleDescription = "TransformChainLightTool";

            m_menuItemDeleteLight.Image = GetImage(@"\Main\minus.ico", 16);
            items.Add(m_menuItemDeleteLight);
            return items.ToArray();
        }

        private void OnMakeSameSpace(object sender, EventArgs e)
        {
            SetPedistance();
        }
        /// <summary>
        /// Adds a copy of m_lightToModify after the last entry and makes it active. If the average
        /// spacing (first-to-last distance over the count) is below 100 plus the object width, or
        /// same-space is off, the light goes one step past the last along m_direction: the last gap
        /// with same-space on, 600 with it off. Otherwise it lands on the last point and the chain
        /// is respaced. Example: 3 lights spanning 1200 with width 50 give 400 ≥ 150, so
        /// SetPedistance then spreads 4 lights 400 apart.
        /// </summary>
        private void OnAddLight(object sender, EventArgs e)
        {
            Light newLight = m_lightToModify.Copy();
            // Must run while m_activeLightIndex still names the previous light.
            StoreCurrentLigth();
            Point2D lastPoint = m_points[m_points.Count - 1].Location;
            double dist = m_points[0].Location.Distance(lastPoint) / m_points.Count;
            bool StopOperation = true;
            if (dist < 100 + ModifiedObjectWidth || !m_defaultPedistance)
            {
                double distInterval = 600;
                if (m_defaultPedistance)
                    distInterval = lastPoint.Distance(m_points[m_points.Count - 2].Location);
                newLight.Location2D = lastPoint + m_direction * distInterval;
                StopOperation = false;
            }
            else
            {
                newLight.Location2D = lastPoint;
            }


            m_points.Add(new LightEntry(newLight));
            m_points[m_points.Count - 1].Location = newLight.Location2D;


            m_activeLightIndex = m_points.Count - 1;

            // The new model light already sits at its entry, so no correction is needed before
            // activation.
            base.OnActivate();
            ResetRoomDrawingProperties();


            ToolManager.CurrentTransformedObject = m_objectToModify;
            ActiveZone = null;
            if (StopOperation)
                SetPedistance();
        }

        private void ResetRoomDrawingProperties()
        {
            // Clears SaniShape only for chains of room-object lights.
            if (IsSingleLight)
                return;
            if (m_lightType != LightTypes.RoomObjectLight)
                return;

            EditableShape.SaniShape = null;
        }

        /// <summary>
        /// Reached only through the menu item, which GetMenuItems enables only when there are more
        /// than two lights.
        /// </summary>
        private void OnDeleteLight(object sender, EventArgs e)
        {
            StoreCurrentLigth();
            m_points.RemoveAt(m_activeLightIndex);
            ChangeActiveLigth(0);


            if (m_defaultPedistance)
                SetPedistance();
        }


        /// <summary>
        /// Keeps the first and last entries and moves each interior entry i to first +
        /// m_direction·i·d, where d is the first-to-last distance over count−1. Example: ends at 0
        /// and 900 with four lights give 0, 300, 600, 900. If the edited light is interior, the
        /// shape moves by the same offset, and PerformUpdate then runs.
        /// </summary>
        private void SetPedistance()
        {
            // Syncing the active entry first leaves OnUpdate no offset, so it does not shift the
            // whole chain.
            m_points[m_activeLightIndex].Location = EditableShape.UserLocation;
            Point2D fistPoint = m_points[0].Location;
            Point2D lastPoint = m_points[m_points.Count - 1].Location;


            double dist = fistPoint.Distance(lastPoint) / (m_points.Count - 1);

            for (int i = 1; i < m_points.Count - 1; i++)
            {
                Vector2D diff = new Vector2D(m_points[i].Location, fistPoint + m_direction * i * dist);
                m_points[i].Location += diff;
                if (EditedLight == m_points[i].Light)
                {
                    EditableShape.Location += diff;
                }
            }
            PerformUpdate();

        }

        private void OnMakeSameSpace_CheckedChanged(object sender, EventArgs e)
        {
            m_defaultPedistance = m_menuItemMakeSameSpace.Checked;
        }

        #endregion
    }
}
