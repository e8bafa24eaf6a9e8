/*
 * Tool for placing apertures in plan. Its static state (the selected ApertureType, CursorName,
 * CreateFromClipboard and CurrentAperture) is shared by every instance. Setting CurrentAperture
 * also moves that aperture into its wall-local position. The constructor ties the tool to the
 * document's current-aperture change event, so the preview is dropped whenever another aperture
 * becomes current. GetAperturableElement finds the wall or element under the cursor, or a wall
 * corner in CornerApertureMode, and UpdatePreviewShape then centres the rotated aperture outline
 * on the cursor.
 */
namespace ApertureTools
{
    using System;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Architect;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Framework;
    using Priteza.Framework.UI.Graphics;
    using Priteza.Framework.UI.Tools;
    using Priteza.Framework.UI.Tools.Create;
    using Priteza.Geom3D;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Framework.UI.Auxiliary;
    using Priteza.Framework.Clipboard;
    using Priteza.Framework.DraftElements.AssociatedModeShells;
    using Cursor = System.Windows.Forms.Cursor;

    public partial class ApertureTool : PlaceObjectTool
    {
        /// <summary>
        /// Backing field for CurrentAperture, shared by all tool instances.
        /// </summary>
        private static Aperture lastCreatedAperture;       
        public static bool CornerApertureMode { get; set; }
        private static ApertureTypes _type = ApertureTypes.From_Management;
        private static string _subType = string.Empty;
        private ApertureOnFloor apertureOnFloor;
        /// <summary>
        /// Each cursor is looked up by id only on first use and then kept by the Lazy.
        /// </summary>
        private readonly Lazy<Cursor> lazyApertureOrdinarCursor = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("PlaceDoor.cur"));
        private readonly Lazy<Cursor> lazyApertureWindowCursor = new Lazy<Cursor>(() => Get.SkinManager.GetCursorById("PlaceWindow.cur"));
        /// <summary>
        /// GetObjectSnapLines returns this same instance each time, so lines put into it are the
        /// ones used for snapping.
        /// </summary>
        private readonly Line2DCollection objectSnapLines = new Line2DCollection();

        public override string InternalDescription
        {
            get
            {
                return $"Create Aperture Tool";
            }
        }

        public ApertureTool(PritezaToolManager manager)
            : base(manager, string.Empty, true)
        {
            // Subscribes to the document's current-aperture changes; OnCurrentApertureChanged
            // clears the preview in response.
            Priteza.Datamodel.Document.Updator.CurAperture.Change += OnCurrentApertureChanged;
        }

        /// <summary>
        /// The tool can be activated only when there is a current wall.
        /// </summary>
        public override bool CanActivate =>
                Get.CurWall != null;

        protected override Line2DCollection GetObjectSnapLines()
        {
            return objectSnapLines;
        }

        public override bool ManualSnapping
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Scans the current level for straight walls (NaN Radius) whose start knot joins exactly
        /// two walls, and returns the start point nearest to source. Ties keep the first wall found
        /// because the comparison is strict. It returns Point2D.NaN when no wall qualifies.
        /// </summary>
        private Point2D ClosestBound(Point2D source)
        {
            double distance = double.MaxValue;
            var closest = Point2D.NaN;
            var curLevel = Get.CurLevel;
            for (int i = 0; i < curLevel.Walls.Count; i++)
            {
                if (double.IsNaN(curLevel.Walls[i].Radius) && curLevel.Walls[i].StartKnot.Walls.Count == 2)
                {
                    double value = curLevel.Walls[i].StartPoint.Distance(source);
                    if (value < distance)
                    {
                        distance = value;
                        closest = curLevel.Walls[i].StartPoint;
                    }
                }
            }
            return closest;
        }

        /// <summary>
        /// Returns null when the clipboard is empty or holds something other than an Aperture.
        /// </summary>
        public static Aperture GetClipboardAperture()
        {
            var data = Clipboard.GetData();
            if (data == null)
                return null;
            else
                return data.Object as Aperture;
        }

        public static ApertureTypes ApertureType
        {
            get { return _type; }
            // Choosing a type turns clipboard placement off, so CreateFromClipboard has to be set
            // after ApertureType to take effect.
            set
            {
                _type = value;
                CreateFromClipboard = false;
            }
        }

        public static string CursorName
        {
            get { return _subType; }
            set { _subType = value; }
        }

        public static bool CreateFromClipboard { get; set; }

        public static Aperture CurrentAperture
        {
            get { return lastCreatedAperture; }
            // The aperture is stored first and then repositioned; a null value is stored and left
            // as it is.
            set
            {
                lastCreatedAperture = value;
                ApertureTool_RotateApertureTo90(lastCreatedAperture);
            }
        }

        private Shape PreviewShape { get; set; }

        /// <summary>
        /// Another current aperture drops the preview drawn for the previous one; the next mouse
        /// move draws it again.
        /// </summary>
        private void OnCurrentApertureChanged()
        {
            PreviewShape = null;
        }

        private double DefaultWidth { get; set; }
        private double DefaultDepth { get; set; }
        private double DefaultHeight { get; set; }

        /// <summary>
        /// Clears the forced parameters, then translates the shape so that its bounding-box minimum
        /// lands on (Distance, MountingHeight). For bounds starting at (200, 50) with Distance 1000
        /// and MountingHeight 900, the net shift is (800, 850).
        /// </summary>
        private static void ApertureTool_RotateApertureTo90(Aperture curAperture)
        {
            if (curAperture == null)
                return;
            curAperture.SetForcedParams(null, null);

            Rectangle2D bounds0 = curAperture.Shape.GetBounds();
            AffineTransform tr0 = AffineTransform.GetTranslateInstance(-bounds0.MinX, -bounds0.MinY);
            tr0.Translate(curAperture.Distance, curAperture.MountingHeight);
            curAperture.Transform(tr0, true);
        }

        /// <summary>
        /// Computes width and depth from the two construction faces via ApertureEditor2 and writes
        /// only those two values back to the aperture; its height is not set.
        /// </summary>
        public static void ComputeApertureSize(Aperture aperture, ConstructionFace face1, ConstructionFace face2, double height0, double thickness0)
        {
            double width;
            double depth;
            ApertureEditor2.CalcDepthAndWidth(face1, face2, height0, thickness0, out width, out depth);

            aperture.Width = width;
            aperture.Depth = depth;
        }

        /// <summary>
        /// Returns null for a NaN cursor. In corner mode, it returns the first straight wall whose
        /// start point equals the cursor exactly, whose knot joins at least two walls, whose angle
        /// differs from 180 by at least 0.001 (so a straight continuation is excluded), and whose
        /// neighbouring wall is also straight. Otherwise it returns the background object if it is
        /// IAperturable, and null if it is not.
        /// </summary>
        IAperturable GetAperturableElement(Point2D cursorPosition)
        {
            if (Point2D.IsNaN(cursorPosition))
                return null;
            if (CornerApertureMode)
            {
                foreach (var wall in Get.CurLevel.Walls)
                    if (double.IsNaN(wall.Radius) && wall.StartPoint == cursorPosition && wall.StartKnot.Walls.Count >= 2)
                        if (Math.Abs(wall.Angle - 180) >= 0.001)
                            if (double.IsNaN(GetLastWallFromWall(wall).Radius))
                                return wall;
                return null;
            }
            return GetBackgroundObject(cursorPosition) as IAperturable;
        }

        /// <summary>
        /// Returns the other wall at this wall's start knot: the second entry if this wall is
        /// first, otherwise the first entry. The knot must join at least two walls.
        /// </summary>
        Wall GetLastWallFromWall(Wall wall)
        {
            var index = wall.StartKnot.Walls[0] == wall ? 1 : 0;
            return wall.StartKnot.Walls[index];
        }

        private void CreateDistanceDimensions(ConstructionFace face)
        {
            DimensionsBuilder.UpdateDistanceDimensions(apertureOnFloor, face);
        }

        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }

        /// <summary>
        /// Rotates the aperture outline by the element's Z rotation, converted from degrees to
        /// radians, then moves its bounding-box centre onto the cursor. For bounds 900 by 200 at
        /// the origin and a cursor at (5000, 3000), the translation is (4550, 2900). elementWall
        /// must be a Construction, or the cast throws.
        /// </summary>
        private void UpdatePreviewShape(Aperture aperture, IAperturable elementWall, Point2D cursorPosition)
        {
            Area shape = aperture.Shape;
            shape = AffineTransform.GetRotateInstance(((Construction)elementWall).GlobalConnector.RotationZ * Math.PI / 180).CreateTransformedArea(shape);
            var shapeBounds = shape.GetBounds();
            shape = AffineTransform.GetTranslateInstance(-shapeBounds.X + cursorPosition.X - shapeBounds.Width / 2,
                -shapeBounds.Y + cursorPosition.Y - shapeBounds.Height / 2).CreateTransformedArea(shape);
            PreviewShape = shape;
        }

        /// <summary>
        /// Only the PresentDoor and PresentWindow types count as corner apertures; null gives
        /// false.
        /// </summary>
        private bool IsCornerAperture(Aperture aperture)
        {
            if (aperture == null)
                return false;
            return aperture.Type == ApertureTypes.From_PresentDoor || aperture.Type == ApertureTypes.From_PresentWindow;
        }
    }
}
