/*
 * Previews a rectangular aperture being placed on a wall face in a face view, in the 3D plan mode.
 * The preview object TempApertureOnFace is the shared state. MoveApertureOnFace shifts it,
 * GetObjectSnapLines and CreateDistanceDimensions derive snap lines and distance dimensions from
 * its bounding rectangle, and Draw paints it together with the dimensions held in dimA. While the
 * preview is null, no shape, snap lines or dimensions are produced. Draw shows the dimensions from
 * the last CreateDistanceDimensions call, so that call has to follow a move for them to match the
 * shape.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace ApertureTools
{
    public class ApertureOnFaceTool : PritezaTool
    {
        public override ToolModes Mode
        {
            get
            {
                return ToolModes.Plan3D;
            }
        }

        public override string InternalDescription
        {
            get
            {
                return "Create ApertureOnFace Tool";
            }
        }
        /// <summary>
        /// Null whenever the active view is not a BaseFaceView; CreateDistanceDimensions checks for
        /// this before reading face data.
        /// </summary>
        public BaseFaceView FaceView
        {
            get
            {
                return View as BaseFaceView;
            }
        }
        public ApertureOnFaceTool(PritezaToolManager manager) : base(manager)
        {
        }
        /// <summary>
        /// Groups aperture types into four opening kinds: the door-like types give Door, the
        /// window-like ones give Window, PresentDoor and Entrance_shlagbaum give Passage, and
        /// PresentWindow and Switches give Cupboard. Any type not listed falls to the default
        /// branch and is treated as a Door.
        /// </summary>
        Priteza.Datamodel.Architect.Apertures.OpeningType TypeToOpeningType(Priteza.Datamodel.Architect.Apertures.ApertureTypes type)
        {
            switch (type)
            {
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Actor:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Interior:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Entrance:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Passage:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Station:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Siting:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Design:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Restricted:
                    return Priteza.Datamodel.Architect.Apertures.OpeningType.Door;
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Window:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_WindowWithGlass:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Refectory:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Pursuit:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_ForPersonal:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Reprographic:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_InternalPassage:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Management:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Emergency:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_CommanderPen:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_OperatorRoom:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_GallaryRoom:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_OpenArea:
                    return Priteza.Datamodel.Architect.Apertures.OpeningType.Window;
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_PresentDoor:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Entrance_shlagbaum:
                    return Priteza.Datamodel.Architect.Apertures.OpeningType.Passage;
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_PresentWindow:
                case Priteza.Datamodel.Architect.Apertures.ApertureTypes.From_Switches:
                    return Priteza.Datamodel.Architect.Apertures.OpeningType.Cupboard;
                default:
                    return Priteza.Datamodel.Architect.Apertures.OpeningType.Door;
            }
        }

        /// <summary>
        /// The aperture being previewed; null means there is nothing to draw, snap to or dimension.
        /// </summary>
        Transformed2DObject TempApertureOnFace { get; set; }

        /// <summary>
        /// Moves the preview relative to its current location rather than to an absolute point.
        /// Only X and Y of the 3D vector are used and Z is dropped, so (100, 0, 50) shifts the
        /// preview 100 units along the face's X axis.
        /// </summary>
        private void MoveApertureOnFace(Vector3D point)
        {
            if (TempApertureOnFace != null)
                TempApertureOnFace.Location += new Vector2D(point.X, point.Y);
        }

        /// <summary>
        /// Dimensions drawn with the preview. They are rebuilt by CreateDistanceDimensions and stay
        /// empty when there is no preview or no face view.
        /// </summary>
        List<SimpleDimension> dimA = new List<SimpleDimension>();

        /// <summary>
        /// Builds six snap lines from the preview's bounds: the vertical centre line, the four
        /// edges traced around the rectangle, and the horizontal centre line. For bounds
        /// (0,0)-(900,2100), the first line runs from (450,0) to (450,2100) and the last from
        /// (0,1050) to (900,1050). With no preview, the collection is empty.
        /// </summary>
        private Line2DCollection GetObjectSnapLines()
        {
            if (TempApertureOnFace == null)
                return new Line2DCollection();

            Rectangle2D rectangle = TempApertureOnFace.ShapeOnPlane.GetBounds();
            return new Line2DCollection
            {
                { rectangle.CenterX, rectangle.MinY, rectangle.CenterX, rectangle.MaxY },
                { rectangle.MinX, rectangle.MinY, rectangle.MaxX, rectangle.MinY },
                { rectangle.MaxX, rectangle.MinY, rectangle.MaxX, rectangle.MaxY },
                { rectangle.MaxX, rectangle.MaxY, rectangle.MinX, rectangle.MaxY },
                { rectangle.MinX, rectangle.MaxY, rectangle.MinX, rectangle.MinY },
                { rectangle.MinX, rectangle.CenterY, rectangle.MaxX, rectangle.CenterY }
            };
        }

        private void CreateDistanceDimensions()
        {
            // Clearing first keeps dimensions from an earlier preview position from being drawn
            // once the preview is gone.
            dimA.Clear();
            if (TempApertureOnFace == null)
                return;
            var list = new List<Segment2D>();
            var rect = TempApertureOnFace.ShapeOnPlane.GetBounds();
            var dirUp = Vector2D.OrtX;

            // Each corner sends a 5000-unit probe along dirUp: the two MinX corners probe in the
            // negative direction and the two MaxX corners in the positive one. The builder then
            // measures from the shape to the nearest object on either side.
            list.Add(new Segment2D(new Point2D(rect.MinX, rect.MinY), -5000.0 * dirUp));
            list.Add(new Segment2D(new Point2D(rect.MaxX, rect.MinY), 5000.0 * dirUp));
            list.Add(new Segment2D(new Point2D(rect.MaxX, rect.MaxY), 5000.0 * dirUp));
            list.Add(new Segment2D(new Point2D(rect.MinX, rect.MaxY), -5000.0 * dirUp));

            if (FaceView != null)
            {
                // Replaces dimA with dimensions to the nearest room objects, murals and other
                // apertures on the face.
                dimA = DimensionsBuilder.CreateDimensionsToNearestObjectsOnFace(list, null, dirUp, FaceView.RoomObjectsOnFace, FaceView.MuralsOnFace, FaceView.AperturesOnFace, null);
                var regionShape = FaceView.Face.Surface.MainRegion.Area.GetBounds();
                // Adds a dimension from the preview's top-left corner up to the top of the face's
                // main region. For a preview top at Y 2100 and a region top at Y 3000, it spans
                // 900.
                dimA.Add(new SimpleDimension(new AssociatedMode(), new Point2D(rect.MinX, rect.MaxY), new Point2D(rect.MinX, regionShape.MaxY)));
                // All dimensions, including the added one, get zero shift and the same font size
                // and colour, so they look alike in the preview.
                foreach (var item in dimA)
                {
                    item.Shift = 0;
                    item.FontData.Size = 10;
                    item.FontData.Color = ColorSchema.TransformObjectDimensionColor;
                }
            }
        }
        private double DefaultWidth { get; set; }
        private double DefaultHeight { get; set; }
        private double DefaultDepth { get; set; }

        /// <summary>
        /// Paints the base tool first and then, if placing-time preview is enabled, the filled
        /// outline of the aperture. When the graphic is a PritezaGraphic2D, it also draws the
        /// distances and the dimensions built earlier.
        /// </summary>
        public override void Draw(Graphic2D g)
        {
            base.Draw(g);

            if (PritezaToolManager.DrawObjectBeforePlacing && TempApertureOnFace != null)
                using (var fillBrush = new SolidBrush(ColorSchema.LevelGraphic.ApertureColor))
                {
                    g.DrawShape(TempApertureOnFace.ShapeOnPlane, new Pen(ColorSchema.CreateObjectPenColor), fillBrush);
                    if (g is PritezaGraphic2D pritezaGraphic)
                    {
                        pritezaGraphic.DrawDistances(TempApertureOnFace, false);
                        foreach (var item in dimA)
                            pritezaGraphic.DrawSimpleDimension(item, false, false, false, false);
                    }
                }
        }

        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }
    }
}
