using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureTools
{
    /// <summary>
    /// Tool of creating roofdormer.
    /// </summary>
    public class CreateRoofDormerTool : PlaceObjectTool
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRoofDormerTool"/> class.
        /// </summary>
        /// <param name="tm">The tool manager is assigned to instance.</param>
        public CreateRoofDormerTool(PritezaToolManager tm) : base(tm, "PlaceRoofDormer.cur", false)
        {
        }
        #endregion

        /// <summary>
        /// Gets the internal description of the tool.
        /// </summary>
        public override string InternalDescription
        {
            get
            {
                return "Create Roof Dormer Tool";
            }
        }

        /// <summary>
        /// Called when end the operation
        /// </summary>
        protected override void OnEndOperation()
        {
            // Placement uses this tool's DormerTypes value and the raw cursor, not the preview
            // position.
            TransformApplier.CreateRoofDormer(DormerTypes, Manager.ToolEventArgs.OriginalCursorPosition);
            base.OnEndOperation();
        }

        /// <summary>
        /// Returns the roofbevel under cursor
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        protected override object GetBackgroundObject(Point2D p)
        {
            Level level = Get.CurLevel;
            if (level == null)
            {
                return null;
            }
            foreach (Wall wall in level.Walls)
            {
                // Walls are checked in level order and the first matching bevel is returned, so
                // with overlapping bevels the earlier wall wins.
                if (wall.RoofBevel.IsAvailable)
                {
                    // The cursor is tested, not the parameter p, so the passed point has no
                    // effect.
                    if (wall.RoofBevel.GetShapeOnGround().Contains(Manager.ToolEventArgs.OriginalCursorPosition))
                    {
                        return wall.RoofBevel;
                    }
                }
            }
            return null;
        }

        #region Property CanActivate

        /// <summary>
        /// Returns true if any wall of the current level has an available roof bevel.
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                Level level = Get.CurLevel;
                if (level == null)
                {
                    return false;
                }
                // Activation needs at least one wall of the current level with an available bevel;
                // with no walls it is false.
                return level.Walls.Any(delegate(Wall e)
                {
                    return e.RoofBevel.IsAvailable;
                });

            }
        }
        #endregion

        #region Static Field SharedDormerTypes : RoofDormerTypes
        private static RoofDormerTypes m_roofDormerType;

        /// <summary>
        /// Sets / Gets the RoofDormerType of the RoofDormer
        /// </summary>
        public static RoofDormerTypes SharedDormerTypes
        {
            get
            {
                return m_roofDormerType;
            }
            set
            {
                m_roofDormerType = value;
            }
        }
        #endregion

        /// <summary>
        /// Per instance, so each tool keeps its own DormerTypes, apart from
        /// SharedDormerTypes.
        /// </summary>
        private RoofDormerTypes m_type;

        /// <summary>
        /// Gets/sets the type of the roofdormers that will be created by this tool.
        /// </summary>
        public RoofDormerTypes DormerTypes
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        #region Field TempRoofDormer
        /// <summary>
        /// Holds tempRoofDormer
        /// </summary>
        private RoofDormer TempRoofDormer
        { get; set; }
        #endregion

        /// <summary>
        /// Called when the tool is activated.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            if (PritezaToolManager.DrawObjectBeforePlacing)
            {
                RoofDormerConstructor constructor = RoofDormerConstructorClassFactory.CreateConstructor(DormerTypes);
                TempRoofDormer = new RoofDormer(constructor);                
            }
        }

        /// <summary>
        /// This method is called when deactivate tool
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            // Clears the connector first so the discarded template does not stay linked to a
            // bevel.
            if (TempRoofDormer != null)
            {
                TempRoofDormer.Connector = null;
            }
            TempRoofDormer = null;
            m_tempDrawingObject?.Dispose();
            m_tempDrawingObject = null;
            m_bev = null;
        }

        /// <summary>
        /// Called when the mouse is moved
        /// </summary>
        protected override bool OnMouseMove()
        {
            base.OnMouseMove();

            if (PritezaToolManager.DrawObjectBeforePlacing)
            {
                object bgObject = GetBackgroundObject(Manager.ToolEventArgs.OriginalCursorPosition);
                // The flag hides the preview while the cursor is off every bevel, without throwing
                // away the built preview.
                m_drawTransformedObject = bgObject != null;
                if (bgObject == null)
                {
                    return true;
                }

                RoofBevel newbev = (RoofBevel)bgObject;
                // The preview shape is rebuilt only when the cursor enters a different bevel;
                // within the same bevel only the distance and location are updated.
                if (!ReferenceEquals(newbev, m_bev))
                {
                    CreateDrawingObject(newbev);
                    m_bev = newbev;
                }
                else
                {
                    TempRoofDormer.DistanceX = global::ApertureCommands.MoveDormerCommand.ClampDistanceX(m_bev, TempRoofDormer.Width, Manager.ToolEventArgs.CursorPosition);
                    m_tempDrawingObject.Location = TempRoofDormer.Location.ToPointXY();
                }
            }

            return true;
        }

        /// <summary>
        /// Creates object to preview
        /// </summary>
        /// <param name="bev"></param>
        private void CreateDrawingObject(RoofBevel bev)
        {
            // The connector must be set before DistanceX and the plane transforms, since these
            // read the dormer's placement on the bevel.
            TempRoofDormer.Connector = new RoofBevelConnector(bev);
            TempRoofDormer.DistanceX = global::ApertureCommands.MoveDormerCommand.ClampDistanceX(bev, TempRoofDormer.Width, Manager.ToolEventArgs.CursorPosition);
            if (TempRoofDormer.Constructor is RoofDelimiterConstructor)
            {
                // Delimiter dormers take their height from the bevel's distance to the wall top.
                TempRoofDormer.Height = bev.DistanceFromWallTop;
            }
            // The bevel's bottom plane is cloned so the bevel is left unchanged, moved into world
            // space and then into dormer space, and reversed to serve as the dormer's top plane.
            Plane plane = bev.BottomPlane.Clone();
            plane.Transform(bev.GlobalMatrix);
            plane.Transform(TempRoofDormer.GlobalMatrix.Inverse);
            plane.Reverse();
            TempRoofDormer.TopPlane = plane;
            // Cap surfaces must be rebuilt after the top plane changes, or TopFace below keeps the
            // old geometry.
            TempRoofDormer.UpdateCapSurfaces(true);
            // The top face is projected on the level plane to get the dormer's outline on the
            // ground.
            Area newArea = bev.Level.Connector.Plane.Project2(TempRoofDormer.TopFace.Surface);
            Rectangle2D rectangle2D = newArea.GetBounds();
            // The area is moved to start at 0,0 so the rotation below turns it around its own
            // corner.
            newArea = Priteza.Geom2D.Shapes.AffineTransform.GetTranslateInstance(-rectangle2D.X, -rectangle2D.Y).
                CreateTransformedArea(newArea);
            Vector2D targetOrt = new Vector2D(TempRoofDormer.Connector.OrtX.X, TempRoofDormer.Connector.OrtX.Y);
            Vector2D sourceOrt = Vector2D.OrtX;
            // Rotates the outline from the X axis to the wall direction taken from the connector.
            newArea = Priteza.Geom2D.Shapes.AffineTransform.GetRotateInstance(sourceOrt.GetAngle(targetOrt)).CreateTransformedArea(newArea);

            // After rotating, the bounds move away from 0,0, so the area is moved back again
            // before it is placed.
            rectangle2D = newArea.GetBounds();
            m_tempDrawingObject = new Transformed2DObject(AffineTransform.GetTranslateInstance(-rectangle2D.X, -rectangle2D.Y).
                CreateTransformedArea(newArea));
            m_tempDrawingObject.SetOrigin(TempRoofDormer.Connector.Origin.ToPointXY());
            m_tempDrawingObject.Location = TempRoofDormer.Location.ToPointXY();
            m_tempDrawingObject.OrtXLength = bev.Wall.Length;
            m_tempDrawingObject.SetOrtX(targetOrt);
        }

        /// <summary>
        /// Is called when tool "draw"
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphic2D g)
        {
            base.Draw(g);
            if (PritezaToolManager.DrawObjectBeforePlacing)
            {
                if (m_tempDrawingObject != null)
                {
                    if (m_drawTransformedObject)
                    {
                        Shape shape = m_tempDrawingObject.ShapeOnPlane;
                        // The preview uses wall colours, unlike the face tool, which uses the
                        // create object pen.
                        g.DrawShape(shape, new System.Drawing.Pen(ColorSchema.LevelGraphic.WallBorderColor), new System.Drawing.SolidBrush(ColorSchema.LevelGraphic.WallColor));
                        PritezaGraphic2D vg = g as PritezaGraphic2D;
                        if (vg != null)
                        {
                            vg.DrawDistances(m_tempDrawingObject, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the snap lines of the object; this tool has none.
        /// </summary>
        protected override Line2DCollection GetObjectSnapLines()
        {
            // An empty collection rather than null, so callers can always iterate it.
            Line2DCollection lines = new Line2DCollection();
            return lines;
        }

        /// <summary>
        /// Holds the m_bev
        /// </summary>
        private RoofBevel m_bev
        { set; get; }

        /// <summary>
        /// Holds the m_tempDrawingObject
        /// </summary>
        private Transformed2DObject m_tempDrawingObject
        { get; set; }

        /// <summary>
        /// Holds whether the preview object is drawn
        /// </summary>
        private bool m_drawTransformedObject;

        /// <summary>
        /// Gets the drawing bounds. Should return null if the activate object does not has a size.
        /// </summary>
        /// <returns></returns>
        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }
    }
}
