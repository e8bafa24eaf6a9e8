using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureTools
{
    /// <summary>
    /// This tool allows creating roof dormer on a face.
    /// </summary>
    public class CreateRoofDormerOnFaceTool : PritezaTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRoofDormerOnFaceTool"/> class
        /// </summary>
        public CreateRoofDormerOnFaceTool(PritezaToolManager manager) : base(manager)
        {
            // The cursor lookup is guarded so a missing skin cursor is reported but never stops
            // the tool from being built; the tool then keeps the base cursor.
            try
            {
                Cursor = Get.SkinManager.GetCursorById("PlaceRoofDormer.cur");
            }
            catch (Exception ex)
            {
                ErrorManager.Report("CreateRoofDormerOnFaceTool::Constructor", "", ex, "", true);
            }
        }

        /// <summary>
        /// Gets the internal description of the tool.
        /// </summary>
        public override string InternalDescription
        {
            get
            {
                return "Create RoofDormer On Face Tool";
            }
        }

        /// <summary>
        /// Called when end the operation
        /// </summary>
        protected override void OnEndOperation()
        {
            // The dormer is created from the type held in the shared static field and the raw
            // cursor position, so the last type set on any instance decides what is placed.
            TransformApplier.CreateRoofDormer(DormerTypes, Manager.ToolEventArgs.OriginalCursorPosition);
            base.OnEndOperation();
        }

        /// <summary>
        /// Holds the mode of the tool
        /// </summary>
        public override ToolModes Mode
        {
            get
            {
                return ToolModes.AddObject;
            }
        }

        #region Static Field DormerTypes : RoofDormerTypes
        /// <summary>
        /// Static, so every instance of this tool shares one dormer type; setting DormerTypes on
        /// one instance changes it for all.
        /// </summary>
        private static RoofDormerTypes m_roofDormerType;

        /// <summary>
        /// Sets / Gets the RoofDormerType of the RoofDormer
        /// </summary>
        public RoofDormerTypes DormerTypes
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
        /// Returns the face view
        /// </summary>
        public BaseFaceView FaceView
        {
            get
            {
                return View as BaseFaceView;
            }
        }

        /// <summary>
        /// Contains the value indicating if the tool is available for the current selection
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                // Only wall faces can carry a dormer; any other face, or a face view with no wall
                // face, disables the tool.
                WallFace sf = FaceView.Face as WallFace;
                if (sf == null)
                {
                    return false;
                }
                // A wall without an available roof bevel has no slope to place a dormer on.
                return sf.Wall.RoofBevel.IsAvailable;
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
        /// Holds the m_tempDrawingObject
        /// </summary>
        private Transformed2DObject m_tempDrawingObject
        { get; set; }

        /// <summary>
        /// Holds the original height of TempRoofDormer
        /// </summary>
        private double DefaultHeight
        { get; set; }

        /// <summary>
        /// Draws
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphic2D g)
        {
            // The preview is drawn only while the mouse is over the bevel's bottom face; otherwise
            // OnMouseMove leaves m_tempDrawingObject null.
            base.Draw(g);     
            if (PritezaToolManager.DrawObjectBeforePlacing && (m_tempDrawingObject != null))
            {
                Shape shape = m_tempDrawingObject.ShapeOnPlane;
				g.DrawShape(shape, new Pen(Priteza.Framework.Skin.ColorSchema.CreateObjectPenColor));

                PritezaGraphic2D vg = g as PritezaGraphic2D;
                if (vg != null)
                {
                    vg.DrawDistances(m_tempDrawingObject, false);
                }
            }
        }

        /// <summary>
        /// Gets the drawing bounds. Should return null if the activate object does not has a size.
        /// </summary>
        /// <returns></returns>
        public override Rectangle2D GetDrawingBounds()
        {            
            return null;            
        }      

        /// <summary>
        /// Is called when tool is activated
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            if (PritezaToolManager.DrawObjectBeforePlacing)
            {
                // The template dormer is built only when previews are enabled; OnMouseMove relies
                // on this, since TempRoofDormer is otherwise null.
                RoofDormerConstructor constructor = RoofDormerConstructorClassFactory.CreateConstructor(DormerTypes);
                TempRoofDormer = new RoofDormer(constructor);
                // Keeps the constructor's height so each mouse move can restart from it before the
                // slope correction is applied again.
                DefaultHeight = TempRoofDormer.Height;
            }
        }         

        /// <summary>
        /// Mouse move
        /// </summary>
        protected override bool OnMouseMove()
        {
            base.OnMouseMove();
            if (PritezaToolManager.DrawObjectBeforePlacing)
            {
                // The previous preview is disposed first so an early return below leaves no stale
                // preview on screen.
                m_tempDrawingObject?.Dispose();
                m_tempDrawingObject = null;
                WallFace sourceface = FaceView.Face as WallFace;
                if (sourceface == null)
                {
                    return true;
                }

                if (!(sourceface.Wall.RoofBevel.IsAvailable))
                {
                    return true;
                }

                // Face coordinates count Y from the wall base, while the bevel's bottom face
                // starts at the wall top; subtracting the wall height moves the cursor into bevel
                // space. For a 2.5 wall, a cursor at Y 3.0 becomes 0.5 on the bevel.
                double heightlevelzero = sourceface.Wall.Height + 0.0;

                Point2D p = Manager.ToolEventArgs.OriginalCursorPosition;
                p.Y -= heightlevelzero;

                // Outside the bevel's bottom face no preview is built, so nothing is drawn.
                if (!(sourceface.Wall.RoofBevel.BottomFace.Surface.MainRegion.FullArea.Contains(p)))
                {
                    return true;
                }

                // Resetting to the default height is needed because line 215 divides the height
                // every move; without it the height would grow on each move.
                TempRoofDormer.Height = DefaultHeight;                
                RoofBevel roofbevel = sourceface.Wall.RoofBevel;
                // A temporary connector is needed for UpdateBevelConnection and is cleared again
                // at the end of this block.
                TempRoofDormer.Connector = new RoofBevelConnector(roofbevel);
                global::ApertureCommands.ApertureUtilities.PlaceRoofDormerOnBevel(TempRoofDormer, roofbevel, p);
                // Stretches the height along the slope: with a 1.0 height and a 60 degree bevel
                // angle, 1.0 / cos(60°) gives 2.0.
                TempRoofDormer.Height = TempRoofDormer.Height / Math.Cos(roofbevel.Angle);
                m_tempDrawingObject = new Transformed2DObject(TempRoofDormer.Shape);

                // The preview origin is put back at the wall top so it is drawn in face
                // coordinates, not bevel coordinates.
                m_tempDrawingObject.SetOrigin(new Point2D(0, heightlevelzero));
                m_tempDrawingObject.OrtXLength = sourceface.Wall.Length;
                // The dormer's Z becomes the preview's vertical coordinate because the face view
                // shows the wall's X and Z.
                m_tempDrawingObject.Location = new Point2D(TempRoofDormer.Location.X, TempRoofDormer.Location.Z);

                // Unhooks the template so it stays detached from the bevel between moves.
                TempRoofDormer.Connector = null;
            }

            return true;
        }

        /// <summary>
        /// This method is called when deactivate tool
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            if (PritezaToolManager.DrawObjectBeforePlacing)
            {
                TempRoofDormer = null;
                m_tempDrawingObject?.Dispose();
                m_tempDrawingObject = null;
                DefaultHeight = 0;

            }
        }
    }
}
