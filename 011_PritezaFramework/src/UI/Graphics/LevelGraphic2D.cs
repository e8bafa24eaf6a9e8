/*
 * Draws a building level's floor plan and the interactive overlays on top of it. The plan covers
 * walls, apertures, room floors with their murals, room objects, regions and impacts, roof bevels
 * and dormers, lights, the sun and the environment. DrawLevel, DrawRoom and OutputModeDrawWalls
 * paint the content. DrawSelection, DrawHighlightings and DrawLevelProperties then add selection
 * corners, orts, dimensions, wall length and angle labels and resize arrows, based on the
 * ToolManager state and the Get.* globals. Mode flags such as OutputMode, NavigationMode, WorkMode
 * and DimensionViewMode decide what is drawn and in which colors. Static pens, brushes and light
 * icons are created lazily and shared by all instances. RenderToBitmap and
 * DrawSurfaceTechnicalRegions replace the Graphics target to draw into a bitmap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using AffineTransform = Priteza.Geom2D.Shapes.AffineTransform;
using Area = Priteza.Geom2D.Shapes.Area;
using Rectangle = System.Drawing.Rectangle;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;
using Region = Priteza.Datamodel.Regions.Region;
using Brushes = System.Drawing.Brushes;
using StringFormat = System.Drawing.StringFormat;

namespace Priteza.Framework.UI.Graphics
{
    /// <summary>
    /// Inherits the drawing primitives, mode flags and color properties it calls throughout, such
    /// as DrawShape, DrawCorners, Scale, SelectedObjectColor and WallBorderColor.
    /// </summary>
    public class LevelGraphic2D : PritezaGraphic2D
    {
        /// <summary>
        /// Kinds of hit-testable wall property shapes: Text is the frame around a wall length
        /// label, Direction is one of the two resize arrows beside it, and AngleShape is the angle
        /// marker between walls. HighlightDrawWallProperty paints each kind differently.
        /// </summary>
        public enum WallPropertyShapeType
        {
            Text,
            Direction,
            AngleShape
        }

        /// <summary>
        /// Pairs a shape in ground coordinates with its kind. Lists of these come from
        /// DrawLevelProperties and GetWallLenghtTextShapes, and DrawHighlightings repaints one when
        /// it appears among ToolManager.BackObjects. The constructor is internal, so only this
        /// assembly creates them.
        /// </summary>
        public class WallPropertyShape
        {
            internal WallPropertyShape(Shape shape, WallPropertyShapeType type)
            {
                Shape = shape;
                ShapeType = type;
            }

            public Shape Shape { get; }

            public WallPropertyShapeType ShapeType { get; }
        }

        /// <summary>
        /// Cached selection pens and brush shared by every instance. Each is built on first access
        /// from ColorSchema.SelectedObjectColor and keeps that color until
        /// InvalidateDrawingResources sets it back to null.
        /// </summary>
        static Pen multiselectionPen;
        static SolidBrush selectionBrush;
        static Pen highlightPen;
        static Pen faceHighlightPen;
        /// <summary>
        /// Light icons loaded once by GetLightIcon. InvalidateDrawingResources does not reset them.
        /// </summary>
        static Image iconpointlightOn;
        static Image iconpointlightOff;
        static Image iconspotlightOn;
        static Image iconspotlightOff;

        /// <summary>
        /// Alpha 100 of 255 gives a semi-transparent black frame. It is used only while
        /// UseColorSchema is off.
        /// </summary>
        private Color apertureFrameColor = Color.FromArgb(100, Color.Black);
        private Color tileBorderColor = Color.Gray;
        /// <summary>
        /// Taken from the skin's default font when the instance is created. Later skin changes
        /// reach it only through the WallPropertyFont setter.
        /// </summary>
        private Font wallPropertyFont = Get.SkinManager.DefaultFont;
        // Nothing turns the fast renderer on, so selections and resize previews are always drawn.
        private bool useFastrenderer = false;

        /// <summary>
        /// When false, DrawHighlightings skips ConstructionFace back objects entirely, including
        /// the mural room element highlight tied to them.
        /// </summary>
        public bool HighlightConstruction { get; set; } = true;

        public Color ApertureFrameColor
        {
            // With UseColorSchema on, the schema color wins. A value set through the setter is
            // kept but has no effect until the schema is turned off again.
            get
            {
                if (!UseColorSchema) return apertureFrameColor;
                else return ColorSchema.LevelGraphic.ApertureFrameColor;
            }
            set => apertureFrameColor = value;
        }

        public Color TileBorderColor
        {
            // Same rule as ApertureFrameColor: the schema value overrides the stored one while
            // UseColorSchema is on.
            get
            {
                if (!UseColorSchema) return tileBorderColor;
                else return ColorSchema.LevelGraphic.TileBorderColor;
            }
            set => tileBorderColor = value;
        }

        /// <summary>
        /// Rooms, walls and knots show their current and selected look only in an interactive
        /// view, not in output.
        /// </summary>
        protected virtual bool EnabledDrawRooms
        {
            get { return !OutputMode; }
        }

        /// <summary>
        /// True when any floor, covering, ceiling or wall surface layer is enabled.
        /// DrawRoomElements uses it, together with the WallBackSide layer, to decide whether to
        /// paint the floor surface's tiled and textured regions.
        /// </summary>
        protected virtual bool EnableDrawRegions
        {
            get
            {
                return ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerFloor)
                    || ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Covering)
                    || ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerCeiling)
                    || ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerWallSurface);
            }
        }

        public Font WallPropertyFont
        {
            get => wallPropertyFont;
            set => wallPropertyFont = value;
        }

        /// <summary>
        /// The output index font settings are read from the current user settings on each access,
        /// so a changed setting takes effect on the next draw without a cache reset.
        /// </summary>
        private static FontStyle OutputIndexFontStyle
        {
            get
            {
                return FontStyle.Bold;
            }
        }

        private static Color OutputIndexColor
        {
            get
            {
                return Get.PritezaSettings.CurrentUserSettings.OutputIndexColor;
            }
        }

        private static double OutputIndexFontSize
        {
            get
            {
                return Get.PritezaSettings.CurrentUserSettings.OutputIndexFontSize;
            }
        }

        private static string OutputIndexFontName
        {
            get
            {
                return Get.PritezaSettings.CurrentUserSettings.OutputIndexFontName;
            }
        }

        /// <summary>
        /// Alpha applied to the fill of disabled lights, in both DrawLightWithIcon and
        /// DrawPortalLight.
        /// </summary>
        public static int InvisibleLightColorTransparency => 70;

        /// <summary>
        /// Outset alignment puts the 1-pixel stroke outside the bounds it outlines, so the
        /// multiselection frame does not cover the edge of the outermost element.
        /// </summary>
        private static Pen MultiselectionPen
        {
            get
            {
                if (multiselectionPen == null)
                {
                    multiselectionPen = new Pen(ColorSchema.SelectedObjectColor, 1) { Alignment = PenAlignment.Outset };
                }

                return multiselectionPen;
            }
        }

        /// <summary>
        /// Alpha 30 makes a faint fill, so the highlighted object stays visible under the selection
        /// tint.
        /// </summary>
        private static SolidBrush SelectionBrush
        {
            get
            {
                if (selectionBrush == null)
                {
                    selectionBrush = new SolidBrush(Color.FromArgb(30, ColorSchema.SelectedObjectColor));
                }

                return selectionBrush;
            }
        }

        /// <summary>
        /// Twice as wide as the multiselection pen. It is used with SelectionBrush to outline back
        /// objects in HighlightSelectedRoomElements and HighlightSelectedApertures.
        /// </summary>
        private static Pen HighlightPen
        {
            get
            {
                if (highlightPen == null)
                {
                    highlightPen = new Pen(ColorSchema.SelectedObjectColor, 2) { Alignment = PenAlignment.Outset };
                }

                return highlightPen;
            }
        }

        /// <summary>
        /// Paints one level's content in a fixed order. Later calls paint over earlier ones, so the
        /// order of walls and apertures decides which lies on top. A null level draws nothing.
        /// </summary>
        public void DrawLevel(Level level)
        {
            if (level == null)
                return;
            // In navigation mode the apertures are painted over the walls. In the other modes the
            // walls are painted over the apertures.
            if (NavigationMode)
            {
                DrawWalls(level);
                DrawApertures(level);
            }
            else
            {
                DrawApertures(level);
                DrawWalls(level);
            }

            DrawRooms(level);
            DrawRoofBevels(level);

            // Impacts are shown only outside navigation mode. Each room is scanned for RoomObjects
            // that are Impact instances.
            if (!NavigationMode)
                foreach (Room room in level.Rooms)
                    DrawImpacts(room);

            // Wall numbers appear only in output mode, and then only when the OutputIndexes layer
            // is on or navigation mode is also active.
            if (OutputMode)
                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.OutputIndexes) || NavigationMode)
                    DrawWallNumbers(level);
        }

        /// <summary>
        /// Uses the globally current level and asks for resize arrows, so the returned list
        /// includes the arrow shapes that tools can hit-test.
        /// </summary>
        public List<WallPropertyShape> DrawLevelProperties()
        {
            return DrawLevelProperties(Get.CurLevel, true);
        }

        /// <summary>
        /// Returns null when there is nothing to label: a null level, output or navigation mode, or
        /// a level without a current wall. Otherwise it returns a list, possibly empty. For each
        /// wall it draws the length label when EnabledDrawWallProperty allows it, and the angle at
        /// the wall's start knot when EnabledDrawWallAngleProperty allows it. The returned shapes
        /// are the ones a tool can later put into BackObjects for hovering.
        /// </summary>
        public List<WallPropertyShape> DrawLevelProperties(Level level, bool drawResizingArrows = false)
        {
            if (level == null || OutputMode || NavigationMode)
                return null;
            if (level.CurrentWall == null)
                return null;

            List<WallPropertyShape> resultList = new();
            foreach (Wall wall in level.Walls)
            {
                if (EnabledDrawWallProperty(wall))
                {
                    // DrawWallWidth paints the text in every case but returns shapes only when
                    // drawResizingArrows is true. Without arrows nothing is added for this wall.
                    List<WallPropertyShape> widthPropertiesShapes = DrawWallWidth(wall, drawResizingArrows);
                    if (widthPropertiesShapes != null)
                        resultList.AddRange(widthPropertiesShapes);
                }

                if (EnabledDrawWallAngleProperty(wall.StartKnot))
                {
                    Shape wallAngleShape = DrawWallAngle(wall);
                    if (wallAngleShape != null)
                    {
                        resultList.Add(new WallPropertyShape(wallAngleShape, WallPropertyShapeType.AngleShape));
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Decides whether a wall's length label is shown. Only walls with a NaN Radius qualify; a
        /// numeric Radius is the arc case that DrawWallArcCenterKnot and DrawWallNumber handle. A
        /// qualifying wall is shown when its level has a current wall and the wall is either that
        /// wall, operating, has a selected knot, or shares a knot with the current wall. Example:
        /// the current wall A starts at knot K, and wall B also ends at K, so B gets a label too.
        /// </summary>
        public static bool EnabledDrawWallProperty(Wall wall)
        {
            if (!double.IsNaN(wall.Radius)) return false;
            if (wall.Level == null) return false;
            Wall currentWall = wall.Level.CurrentWall;
            if (currentWall == null)
                return false;
            if (wall == currentWall) return true;
            if (IsWallOperating(wall)) return true;
            if (wall.Level.Knots.IsSelected(wall.StartKnot)) return true;
            if (wall.Level.Knots.IsSelected(wall.EndKnot)) return true;
            if (currentWall.StartKnot != null && currentWall.StartKnot.Walls.Contains(wall))
                return true;
            if (currentWall.EndKnot != null && currentWall.EndKnot.Walls.Contains(wall)) return true;
            return false;
        }

        /// <summary>
        /// Decides whether the angle is shown at a knot. The knot needs at least two walls. It is
        /// shown when the knot is the current knot, an end of the current wall, or selected. When
        /// the current knot joins exactly two walls, the far ends of those walls qualify as well,
        /// so the angles next to the current knot are shown too.
        /// </summary>
        public static bool EnabledDrawWallAngleProperty(WallKnot knot)
        {
            if (knot == null) return false;
            if (knot.Walls.Count < 2) return false;
            WallKnot currentKnot = knot.Level.CurrentKnot;
            if (knot == currentKnot) return true;
            Wall currentWall = knot.Level.CurrentWall;
            // Assumes the level has a current wall; the only null check is on
            // the current wall, in DrawLevelProperties.
            if (currentWall.StartKnot == knot || currentWall.EndKnot == knot) return true;
            if (knot.Level.Knots.Selected.Contains(knot)) return true;
            if (currentKnot != null && currentKnot.Walls.Count == 2)
            {
                var wall = currentKnot.Walls[0];
                if (wall.StartKnot == knot || wall.EndKnot == knot) return true;
                wall = currentKnot.Walls[1];
                if (wall.StartKnot == knot || wall.EndKnot == knot) return true;
            }

            return false;
        }

        /// <summary>
        /// Draws walls for output. First come the vertical apertures, skipping horizontal ones and
        /// those whose owner is a Mural; an EmptyAperture is drawn even then. After that the walls
        /// and roof bevels are drawn, and then only the outline of each listed mural on the ground,
        /// with its material's contour pen.
        /// </summary>
        internal void OutputModeDrawWalls(Level level, List<Mural> list)
        {
            foreach (var aperture in level.Apertures)
                if (!aperture.IsHorizontal())
                    if (!(aperture.Owner is Mural) || aperture is EmptyAperture)
                        DrawAperture(aperture, false, false, false, false);
            DrawWalls(level);
            DrawRoofBevels(level);
            foreach (Mural mural in list)
            {
                using Pen pen = LineDrawingHelper.Instance.GetPen(mural, this, WallBorderColor);
                DrawShape(mural.GetShapeOnGround(), pen);
            }
        }

        /// <summary>
        /// Each room is drawn with current, selected and highlighted flags. The flags can be true
        /// only in an interactive view, and highlighting also needs HighlightMode and the room
        /// being among ToolManager.BackObjects.
        /// </summary>
        private void DrawRooms(Level level)
        {
            foreach (Room room in level.Rooms)
            {
                bool isCurrent = EnabledDrawRooms && room == level.CurrentRoom;
                bool isSelected = EnabledDrawRooms && level.Rooms.IsSelected(room);
                bool isHighlighted = EnabledDrawRooms && ToolManager.BackObjects.Contains(room) && HighlightMode;
                DrawRoomElements(room, isCurrent, isSelected, isHighlighted, true);
            }
        }

        /// <summary>
        /// Draws one room with its wall faces, floor elements, apertures and, in output, sanitary
        /// indexes, impacts and wall numbers. A null room draws nothing.
        /// </summary>
        public void DrawRoom(Room room)
        {
            if (room == null) return;
            // DrawSaniIndecies is turned off while the faces, elements and apertures are drawn, so
            // anything consulting it during those calls sees false. It is restored before the
            // output step below, which draws the sanitary indexes itself.
            bool drawSaniIndecies = DrawSaniIndecies;
            DrawSaniIndecies = false;
            DrawWallFaces(room);
            DrawRoomElements(room, false, false, false, false);
            // Apertures are drawn with highlighting in aperture work mode or in the aperture side
            // view, but not in a dimension view or in output.
            bool highlightApertures = EnabledDrawRooms && !DimensionViewMode && (WorkMode == WorkModes.Aperture || ViewMode == ViewModes.ApertureSide);
            // Projection lines are drawn for every wall of the current level, not only the walls
            // of this room. Both projection methods return early for walls without an available
            // roof bevel.
            foreach (Wall wall in Get.CurLevel.Walls)
            {
                DrawRoofBevelProjectionLine(wall);

                // The depth-2 line is drawn when its setting is on, unless the tile-view
                // projection line is also enabled at a height within 1 of 2000. In that case the
                // depth-2 line is left out.
                if (Get.PritezaSettings.CurrentUserSettings.RoofBevelDepth2MProjectionLineEnabled)
                {
                    if (!Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineEnable || Math.Abs(Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineHeight - 2000) > 1)
                    {
                        DrawRoofBevelDepth2ProjectionLine(wall);
                    }
                }
            }

            DrawApertures(room, highlightApertures, false, true);
            DrawSaniIndecies = drawSaniIndecies;
            if (OutputMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.SanitaryIndexes) && DrawSaniIndecies)
            {
                // Loads the kitchen position collections through the operation manager by name. If
                // the operation returns any other type, the as-cast leaves the field null.
                roomObjectCollections = Get.OperationManager.Execute("List<string, RoomObjectCollection>::GetKitchenPositions(void)", null) as List<(string, RoomObjectCollection)>;
                IEnumerable<RoomObject> allRoomObjects = OutputShell.GetVisibleRoomObjectsOnFloor(room);
                foreach (var roomObject in allRoomObjects)
                {
                    DrawRoomObjectType(roomObject);
                }
            }

            if (!NavigationMode) DrawImpacts(room);
            if (OutputMode)
            {
                // Wall numbers are drawn for the walls bordering this room, found through its wall
                // faces, instead of every wall on the level as in DrawWallNumbers.
                if (NavigationMode || ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.OutputIndexes))
                {
                    foreach (WallFace wallFace in room.WallFaces)
                    {
                        DrawWallNumber(wallFace.Wall);
                    }
                }
            }
        }

        /// <summary>
        /// Renders a room and all walls of its level into a new bitmap at a fixed scale and returns
        /// it to the caller. The bitmap size comes from the combined ground bounds of the level's
        /// walls. Example: bounds of 10000 by 6000 model units at scale 0.035 give a 350 by 210
        /// pixel image. Bounds small enough to round to 0 pixels produce a zero-size Bitmap, which
        /// the System.Drawing constructor rejects. The call replaces this instance's Graphics and
        /// Scale.
        /// </summary>
        public Bitmap RenderToBitmap(Room room, double padding)
        {
            GeneralPath area = new();
            foreach (Wall wall in room.Level.Walls)
                area.Append(wall.GetShapeOnGround(), false);
            var bounds = area.GetBounds();
            Scale = 0.035;
            var bitmap = new Bitmap((int)(bounds.Width * Scale), (int)(bounds.Height * Scale));
            // A clip rectangle spanning almost the whole double range stops any shape from being
            // dropped by the ClipRectangle checks in the drawing methods.
            SetClipRectangle(new Rectangle2D(-double.MaxValue / 2, -double.MaxValue / 2, double.MaxValue, double.MaxValue));
            Graphics = System.Drawing.Graphics.FromImage(bitmap);
            Graphics.Clear(Color.White);
            // The view transform maps the bounds' top-left corner to device coordinates.
            // Translating by the negated result moves that corner to pixel (0,0), so the drawing
            // starts at the bitmap's origin.
            Matrix matrix = new();
            var pointArray = new PointF[1];
            pointArray[0] = new PointF((float)bounds.X, (float)bounds.Y);
            Matrix.TransformPoints(pointArray);
            matrix.Translate((int)-pointArray[0].X, (int)-pointArray[0].Y);
            Graphics.MultiplyTransform(matrix);
            // Room elements are drawn first and the walls over them, with every state flag false
            // so nothing appears selected or highlighted.
            DrawRoomElements(room, false, false, false, true);
            foreach (Wall wall in room.Level.Walls)
                DrawWall(wall, false, false, false, false);
            return bitmap;
        }

        /// <summary>
        /// The default set of selection kinds, Mural and RoomObject. Subclasses can override it.
        /// </summary>
        protected virtual DrawSelectionParams SelectionParams => DrawSelectionParams.Mural | DrawSelectionParams.RoomObject;

        /// <summary>
        /// Draws the selection overlay for the current room after the base selection. What it draws
        /// depends on the work mode: selected murals and room objects, selected or current
        /// apertures with their dimensions, the current roof element, the current dormer, or
        /// operating and previewed walls with their knots. Unless an object is being transformed,
        /// it then adds corners, orts and dimensions for the selection.
        /// </summary>
        public override void DrawSelection()
        {
            if (useFastrenderer) return;
            base.DrawSelection();
            var room = Get.CurRoom;
            if (room == null)
                return;
            // True in mural mode or whenever the RoomObject flag bits are set in WorkMode. This
            // covers combined modes as well.
            var viewRoomObjectsToolBehavMode = WorkMode == WorkModes.Mural || (WorkMode & WorkModes.RoomObject) == WorkModes.RoomObject;
            var useSystemQuality = UseSystemQualitySetting;
            var isDefaultQuality = Quality == GraphicQuality.Default;
            // With default quality, the current face outline is drawn in high quality. Afterwards
            // the default quality and the saved system-quality flag are restored, so the rest of
            // the frame is unchanged.
            if (isDefaultQuality) repairGraphicsQuality(GraphicQuality.HighQuality, false);
            // In walls mode the current face outline is drawn only when the current face is a wall
            // face. In other modes it is always drawn.
            var drawLevelElement = WorkMode != WorkModes.Walls || room.CurrentFace is WallFace;
            DrawCurrentLevelRoomResizingArea(room, drawLevelElement);
            if (isDefaultQuality) repairGraphicsQuality(GraphicQuality.Default, useSystemQuality);
            var selectedGroupList = new List<GroupObject>();
            var selectedElements = new List<RoomElement>();
            // Selected or current murals are drawn again on top in their selected colors, except
            // in navigation mode or when hidden. Every such mural is collected into
            // selectedElements either way, for the corner and dimension logic further down.
            if (viewRoomObjectsToolBehavMode)
            {
                foreach (var mural in room.Murals)
                {
                    var isSelected = IsSelected(mural);
                    var isCurrent = IsCurrent(mural);
                    if (isSelected || isCurrent)
                    {
                        if (!NavigationMode && !mural.Hidden)
                            DrawMural(mural, isCurrent, isSelected, false, false);
                        selectedElements.Add(mural);
                    }
                }
            }

            if (viewRoomObjectsToolBehavMode)
            {
                foreach (RoomObject roomObject in room.RoomObjects)
                {
                    bool isSelected = IsSelected(roomObject);
                    var isCurrent = IsCurrent(roomObject);
                    if (isSelected || isCurrent)
                    {
                        // Room objects are redrawn only when the primary room object layer is on
                        // and the secondary one is off. They are collected into selectedElements
                        // even when not redrawn.
                        if (!NavigationMode && !roomObject.Hidden && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerRoomObject) && !ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerRoomObject2nd))
                            DrawRoomObject(roomObject, isCurrent, isSelected, false, false);
                        selectedElements.Add(roomObject);
                    }
                }
            }
            else if (WorkMode == WorkModes.Aperture || ViewMode == ViewModes.ApertureSide)
            {
                // Apertures are reached through the room's aperture halves. Halves whose aperture
                // no longer belongs to a level are skipped.
                foreach (var halfAperture in room.GetHalfsApertures())
                {
                    var aperture = halfAperture.Aperture;
                    if (aperture.Level == null) continue;
                    var isSelected = aperture.Level.Apertures.IsSelected(aperture);
                    var isCurrent = aperture == room.Level.CurrentAperture;
                    if (isCurrent || isSelected)
                    {
                        DrawAperture(aperture, isCurrent, isSelected, false, false);
                        // Edge corners and distance dimensions are added only while no object is
                        // being transformed. With the select tool the dimensions are built lazily
                        // the first time they are missing.
                        if (ToolManager.CurrentTransformedObject == null)
                        {
                            DrawElementEdgeSelection(aperture, SelectedObjectColor);
                            if (!NavigationMode && Get.UIManager.CurrentToolType == ToolTypes.Select)
                            {
                                if (aperture != null && aperture.Dimensions == null)
                                {
                                    DimensionsBuilder.UpdateDistanceDimensionsOnFloor(aperture);
                                }
                                if (aperture.Dimensions != null)
                                {
                                    foreach (var d in aperture.Dimensions)
                                    {
                                        DrawSimpleDimension(d, false, false, false, false, 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (WorkMode == WorkModes.Roof)
            {
                // In roof mode the current roof element decides what is highlighted. An available
                // roof bevel is drawn with its corners, a roof corner mural is drawn as selected,
                // and a dormer is drawn only when its constructor is a RoofDelimiterConstructor.
                if (Get.CurRoofUIElement is RoofBevel)
                {
                    var roofBevel = (RoofBevel)Get.CurRoofUIElement;
                    if (roofBevel.IsAvailable)
                    {
                        DrawRoofBevel(roofBevel.Wall, true, true, false, false);
                        DrawRoofBevelSelection(roofBevel, SelectedObjectColor);
                    }
                }
                else if (Get.CurRoofUIElement is RoofCornerMural)
                {
                    DrawMural((RoofCornerMural)Get.CurRoofUIElement, true, true, false, false);
                }
                else
                {
                    var roofDormer = Get.CurRoofUIElement as RoofDormer;
                    if (roofDormer?.Constructor is RoofDelimiterConstructor)
                    {
                        DrawRoofDormer(roofDormer, true, true, false, false);
                        DrawRoofDormerSelection(roofDormer, SelectedObjectColor);
                    }
                }
            }
            else if (WorkMode == WorkModes.RoofDormer)
            {
                var roofDormer = Get.CurRoofDormer;
                if (roofDormer != null)
                {
                    DrawRoofDormer(roofDormer, true, true, false, false);
                    DrawRoofDormerSelection(roofDormer, SelectedObjectColor);
                }
            }
            else if (WorkMode == WorkModes.Walls && !NavigationMode && Get.CurLevel != null && Get.UIManager.GetActiveToolMode() != ToolModes.Edit)
            {
                foreach (var wall in Get.CurLevel.Walls)
                {
                    var isResizePreview = IsWallResizePreview(wall);
                    var isOperating = IsWallOperating(wall);
                    if (isOperating || isResizePreview)
                    {
                        DrawWall(wall, isResizePreview, isOperating, false, false);
                        if (isResizePreview)
                        {
                            if (!double.IsNaN(wall.Radius))
                            {
                                DrawWallArcCenterKnot(wall);
                            }

                            if (room.CurrentWallFace != null)
                            {
                                var areaOnGround = new GeneralPath(room.CurrentWallFace.Shape).CreateTransformedPath(wall.GetMatrix2D());
                                DrawFace(room.CurrentWallFace, areaOnGround);
                            }
                        }
                    }
                }

                // Knots are drawn after the walls so the knot markers stay on top of the wall
                // outlines.
                DrawWallKnots(Get.CurLevel);
            }
            // The remaining overlays appear only while nothing is being transformed, so the
            // corners do not lag behind a dragged object.
            if (ToolManager.CurrentTransformedObject == null)
            {
                if (viewRoomObjectsToolBehavMode)
                {
                    // A single ungrouped selection gets its own corners, its orts and, with the
                    // select tool, its floor dimensions. The dimensions are built on first use,
                    // and the RoomObject overload of the builder is used when the element is a
                    // RoomObject.
                    if (selectedElements.Count == 1 && selectedElements[0].Group == null)
                    {
                        DrawSelectedRoomElement(selectedElements[0], selectedGroupList, true, true);
                        DrawSelectedElementOrts(selectedElements[0]);
                        if (!NavigationMode && Get.UIManager.CurrentToolType == ToolTypes.Select)
                        {
                            var roomElement = selectedElements[0];
                            if (roomElement.Dimensions == null)
                            {
                                RoomObject roomObject = roomElement as RoomObject;
                                if (roomObject != null)
                                    DimensionsBuilder.UpdateDistanceDimensionsOnFloor(roomObject);
                                else
                                    DimensionsBuilder.UpdateDistanceDimensionsOnFloor(roomElement);
                            }
                            DrawObjectDimensions(roomElement);
                        }
                    }

                    // When every selected element sits under the same root group, each one is
                    // passed through DrawSelectedRoomElement with a shared selectedGroupList. That
                    // list collects the groups already outlined and is passed on to
                    // NeedDrawElementForGroupSelection. Orts go to the root group unless the UI is
                    // in single element mode.
                    if (selectedElements.Count > 0 && AreSelectedGroupedInOneGroup(selectedElements))
                    {
                        foreach (var roomElement in selectedElements)
                        {
                            DrawSelectedRoomElement(roomElement, selectedGroupList, true, true);
                        }

                        if (!Get.UIManager.SingleElementMode)
                            DrawSelectedElementOrts(selectedElements[0].GetRootParentGroup());
                        if (!NavigationMode && Get.UIManager.CurrentToolType == ToolTypes.Select)
                        {
                            RoomElement lastSelected = null;
                            // Within a group selection, dimensions are shown only for the current
                            // room object, and only when it is among the selected elements. The
                            // same check applies in room object, kitchen and mural modes.
                            if (Get.UIManager.WorkMode == WorkModes.RoomObject || Get.UIManager.WorkMode == WorkModes.Kitchen)
                            {
                                var currentRoomObject = Get.CurRoomObject;
                                if (currentRoomObject != null && selectedElements.Contains(currentRoomObject))
                                {
                                    lastSelected = currentRoomObject;
                                }
                            }
                            else if (Get.UIManager.WorkMode == WorkModes.Mural)
                            {
                                var currentRoomObject = Get.CurRoomObject;
                                if (currentRoomObject != null && selectedElements.Contains(currentRoomObject))
                                {
                                    lastSelected = currentRoomObject;
                                }
                            }
                            if (lastSelected != null)
                            {
                                if (lastSelected.Dimensions == null)
                                {
                                    DimensionsBuilder.UpdateDistanceDimensionsOnFloor(lastSelected);
                                }
                                DrawObjectDimensions(lastSelected);
                            }
                        }
                    }

                    // With more than one selected element, one axis-aligned frame encloses all of
                    // them. With the select tool, orts are also drawn at the model origin.
                    var selectedRoomElements = room.GetSelectedElements();
                    if (selectedRoomElements.Count > 1)
                    {
                        DrawMultiselectionOrts((IEnumerable<RoomElement>)selectedRoomElements);
                        if (Get.UIManager.CurrentToolType == ToolTypes.Select && !NavigationMode)
                        {
                            DrawOrts(Point2D.Zero, Vector2D.OrtX, Vector2D.OrtY);
                        }
                    }

                    // A selected subgroup that is not itself in the room's selection gets its own
                    // corners and the orts of its root group. processGroup is false so its own
                    // bounds are used, not the root group's.
                    if (Priteza.Framework.Util.Util.TryGetSingleSelectionSubgroup(out GroupObject group) && !selectedRoomElements.Contains(group))
                    {
                        DrawSelectedRoomElement(group, selectedGroupList, true, false);
                        DrawSelectedElementOrts(group.GetRootParentGroup());
                    }
                }

                // For several selected lights, a bounding frame is drawn unless the selection is
                // exactly the container of the current light, judged by the container's light
                // count matching the selection count.
                if (WorkMode == WorkModes.Light && !NavigationMode)
                {
                    var selectedLights = Get.Document.Lights.Selected;
                    if (selectedLights.Count > 1)
                    {
                        if (Get.CurLight.Container == null || Get.CurLight.Container.LightsCount != selectedLights.Count)
                            DrawMultiselectionOrts((IEnumerable<Light>)selectedLights);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a room element's stored dimensions. For an element attached to a side face, it
        /// first draws extension lines from the wall segment the connector spans. A dimension point
        /// whose projection onto that segment lies within 0.1 of a segment end is joined to that
        /// end. Example: a start point 300 off the wall whose projection lands on P1 gets a line
        /// from P1 to it.
        /// </summary>
        public void DrawObjectDimensions(RoomElement el)
        {
            if (el?.Dimensions == null) return;

            StreightLine2D wallLine = null;
            if (el.Connector is SideFaceConnector sfc && (sfc?.Face != null))
            {
                var point1 = Point2D.NaN;
                var point2 = Point2D.NaN;

                // The connector origin is in its parent's frame and is moved to global
                // coordinates. A missing parent uses a new Matrix4D, treated here as identity.
                point1 = (el.Connector.Parent == null ? new Matrix4D() : el.Connector.Parent.GlobalMatrix).Transform(el.Connector.Origin).ToPointXY();

                var length = el.Connector.Length;
                // With a NaN length, point2 stays NaN and the segment runs along the face
                // direction only when a length is known.
                if (!double.IsNaN(length))
                    point2 = point1 + (sfc.Face.GlobalDirection * length);

                if (!Point2D.IsNaN(point1) && !Point2D.IsNaN(point1))
                    wallLine = new StreightLine2D(point1, point2);
            }

            using Pen pen = new(ColorSchema.TransformObjectDimensionExtensionLineColor);
            SetPenStyle(pen, (OutputLineStyle)Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineStyle);
            foreach (SimpleDimension dim in el.Dimensions)
            {
                if (wallLine != null)
                {
                    var project = wallLine.Project(dim.StartPoint);
                    if (project.Equals(wallLine.P1, 0.1))
                    {
                        DrawLine(pen, wallLine.P1, dim.StartPoint);
                    }
                    else if (project.Equals(wallLine.P2, 0.1))
                    {
                        DrawLine(pen, wallLine.P2, dim.StartPoint);
                    }

                    project = wallLine.Project(dim.EndPoint);
                    if (project.Equals(wallLine.P1, 0.1))
                    {
                        DrawLine(pen, wallLine.P1, dim.EndPoint);
                    }
                    else if (project.Equals(wallLine.P2, 0.1))
                    {
                        DrawLine(pen, wallLine.P2, dim.EndPoint);
                    }
                }
                DrawSimpleDimension(dim, false, false, false, false, 0);
            }
        }

        /// <summary>
        /// Orts are shown only for the select tool and outside navigation mode.
        /// </summary>
        private void DrawSelectedElementOrts(RoomElement element)
        {
            if (Get.UIManager.CurrentToolType != ToolTypes.Select)
                return;
            if (NavigationMode)
                return;
            DrawRoomElementOrts(element);
        }

        /// <summary>
        /// Draws the orientation axes of a room element at its connector. The connector's X ort is
        /// taken into global space, flattened to XY and normalized. The origin moves the same way.
        /// When the location is measured from the wall length beginning and the connector length is
        /// known, the point moves to the far end and the forward hint is reversed. Example: forward
        /// (1,0) and length 600 move the point 600 along X and make the hint (-1,0).
        /// </summary>
        public void DrawRoomElementOrts(RoomElement element)
        {
            if (element?.Connector == null)
                return;

            var parentMatrix = element.Connector.Parent == null ? new Matrix4D() : element.Connector.Parent.GlobalMatrix;
            var wallXvec = parentMatrix.Transform(element.Connector.OrtX);
            var forwardOrt = new Vector2D(wallXvec.X, wallXvec.Y);
            forwardOrt.Normalize();

            var orthoPoint = parentMatrix.Transform(element.Connector.Origin).ToPointXY();
            var hint3 = forwardOrt;
            if (element.UserLocationType == RoomElement.UserLocationTypes.UsePointIntoIpWallLengthBeginning || element.Connector.UserOriginType == UserConnectorOriginTypes.UsePointIntoIpWallLengthBeginning)
            {
                if (!double.IsNaN(element.Connector.Length))
                {
                    orthoPoint = orthoPoint + (forwardOrt * element.Connector.Length);
                    hint3 = -forwardOrt;
                }
            }

            var orthoIpWall = -forwardOrt.Normal();

            DrawOrts(orthoPoint, hint3, orthoIpWall);
        }

        /// <summary>
        /// The width of 3 is only the starting value. Each use first sets Width to
        /// HighlightWallFacePenWidth.
        /// </summary>
        static Pen FaceHighlightPen
        {
            get
            {
                if (faceHighlightPen == null)
                {
                    faceHighlightPen = new(ColorSchema.SelectedObjectColor, 3);
                }

                return faceHighlightPen;
            }
        }

        /// <summary>
        /// Drops the cached selection pens and brush so the next access rebuilds them with the
        /// current ColorSchema colors. The cached light icons are kept.
        /// </summary>
        public static void InvalidateDrawingResources()
        {
            faceHighlightPen = null;
            multiselectionPen = null;
            highlightPen = null;
            selectionBrush = null;
        }

        /// <summary>
        /// Outlines the current room face for resizing, outside edit tool modes, dimension views
        /// and output. Faces of room elements are moved onto the ground by the element's matrix,
        /// except in work mode 0 or for vertical murals and aperture halves, whose outline is then
        /// left out. Wall faces also highlight the current mural face, outside walls mode, and
        /// their slave faces. Mural faces are drawn from the room's current wall face with aperture
        /// holes.
        /// </summary>
        void DrawCurrentLevelRoomResizingArea(Room room, bool drawLevelElement)
        {
            if (!(Get.UIManager.GetActiveToolMode() == ToolModes.Edit || Get.UIManager.GetActiveToolMode() == ToolModes.ComplicatedEdit) && EnabledDrawRooms && !DimensionViewMode && !OutputMode && room.CurrentFace != null)
            {
                var cloneShape = new GeneralPath(room.CurrentFace.Shape);
                var roomElement = room.CurrentFace.Parent as RoomElement;
                if (roomElement != null)
                {
                    if (WorkMode != 0 && !(roomElement is VerticalMural) && !(roomElement is HalfAperture)) cloneShape = cloneShape.CreateTransformedPath(roomElement.GetMatrix2D());
                    else cloneShape = null;
                }

                if (cloneShape != null & drawLevelElement)
                {
                    DrawFace(room.CurrentFace, cloneShape);
                }

                FaceHighlightPen.Width = HighlightWallFacePenWidth;
                if (room.CurrentFace is WallFace)
                {
                    if (Get.CurrentMuralFace != null && WorkMode != WorkModes.Walls)
                    {
                        HighlightFace(FaceHighlightPen, Get.CurrentMuralFace);
                    }

                    HighlightSlaveFaces(FaceHighlightPen, room.CurrentFace);
                    return;
                }

                if (room.CurrentFace.Parent is Mural)
                {
                    var mural = room.CurrentWallFace.Construction as IAperturable;
                    if (mural != null && !(room.CurrentWallFace.Surface is CurvedSurface))
                        DrawApertureHoles(mural, room.CurrentWallFace.Shape, FaceHighlightPen);
                    else DrawShape(room.CurrentWallFace.Shape, FaceHighlightPen, null);
                    HighlightSlaveFaces(FaceHighlightPen, room.CurrentFace);
                }
            }
        }

        /// <summary>
        /// Aperturable constructions on flat surfaces are drawn with their aperture holes. Curved
        /// surfaces and other constructions get a plain outline of the given shape.
        /// </summary>
        public void DrawFace(ConstructionFace face, GeneralPath shape)
        {
            var aperturable = face.Construction as IAperturable;
            FaceHighlightPen.Width = HighlightWallFacePenWidth;
            if (aperturable != null && !(face.Surface is CurvedSurface))
            {
                DrawApertureHoles(aperturable, shape, FaceHighlightPen);
                return;
            }

            DrawShape(shape, FaceHighlightPen);
        }

        /// <summary>
        /// Draws corners for one selected element unless a transform is running. processGroup false
        /// uses the element's own bounds. A grouped element defers to its root group. An impact is
        /// highlighted instead of framed. A free connector uses axis-aligned ground bounds.
        /// Anything else uses local bounds mapped by its matrix, so the corners follow its
        /// rotation. A grouped element that counts as a single selection then also gets its own
        /// corners and orts.
        /// </summary>
        private void DrawSelectedRoomElement(RoomElement element, List<GroupObject> selectedGroupList, bool isSingleElementSelected, bool processGroup = true)
        {
            if (ToolManager.CurrentTransformedObject == null)
            {
                if (!processGroup)
                {
                    DrawCorners(element.Shape.GetBounds(), element.GetMatrix2D(), SelectedObjectColor);
                }
                else if (element.Group != null)
                {
                    DrawSelectedGroup(GroupObject.GetRootGroup(element.Group), selectedGroupList, isSingleElementSelected);
                }
                else if (element is Impact impact)
                {
                    HighlightImpact(impact, SelectedObjectColor);
                }
                else if (element.Connector is FreeObjectConnector)
                {
                    DrawCorners(element.GetShapeOnGround().GetBounds(), new AffineTransform(), SelectedObjectColor);
                }
                else
                {
                    DrawCorners(element.Shape.GetBounds(), element.GetMatrix2D(), SelectedObjectColor);
                }

                if (element.Group != null && element.Shape != null && Priteza.Framework.Util.Util.IsRoomElementSingleSelection(element))
                {
                    DrawCorners(element.Shape.GetBounds(), element.GetMatrix2D(), SelectedObjectColor);
                    DrawSelectedElementOrts(element);
                }
            }
        }

        /// <summary>
        /// NeedDrawElementForGroupSelection decides whether the group is drawn. Only a drawn group
        /// is added to selectedGroupList, which the next call receives.
        /// </summary>
        private void DrawSelectedGroup(GroupObject selectedGroup, List<GroupObject> selectedGroupList, bool isSingleElementSelected)
        {
            if (!NeedDrawElementForGroupSelection(selectedGroup, selectedGroupList, isSingleElementSelected))
                return;
            DrawCorners(selectedGroup.Shape.GetBounds(), selectedGroup.GetMatrix2D(), SelectedGroupColor);
            selectedGroupList.Add(selectedGroup);
        }

        /// <summary>
        /// Paints a room's floor content in layers: the floor outline in interactive views, then
        /// the floor surface's regions, the murals, the technical regions, the room objects and the
        /// sockets. The three Boolean flags after the room are not read in this body.
        /// skipDrawConditions is passed on to the region and mural drawing.
        /// </summary>
        protected void DrawRoomElements(Room room, Boolean hiddenMirrorSurface, Boolean selectedMirrorSurface, Boolean highlightedMirrorSurface, Boolean skipDrawConditions)
        {
            var textureLayerEnabled = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerTexture);
            var floorLayerEnabled = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerFloor);
            var ceilingLayerEnabled = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerCeiling);
            var wallSurfaceLayerEnabled = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerWallSurface);
            Boolean outputMode = OutputMode;
            if (!outputMode && !NavigationMode)
            {
                DrawRoomFace(room);
            }

            if (EnableDrawRegions || ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.WallBackSide))
            {
                // The layer switches go to the region flags by position: the ceiling layer becomes
                // drawTiles, the wall-surface layer drawPattern, the floor layer drawOutline, and
                // the texture layer drawTexture. No bitmap clipping is used.
                if (!NavigationMode)
                    DrawSurfaceTechnicalRegions(room.Floor.Surface, outputMode, room, ceilingLayerEnabled, wallSurfaceLayerEnabled, floorLayerEnabled, textureLayerEnabled, skipDrawConditions, false);
            }

            DrawMurals(room, outputMode, skipDrawConditions);
            DrawRegions(room.Floor.Surface);
            // Room objects are drawn outside navigation, in the side elevation view, or in
            // navigation with the RoomObject flag set in WorkMode.
            if (!NavigationMode || ViewMode == ViewModes.SideElevation || NavigationMode && (WorkMode & WorkModes.RoomObject) == WorkModes.RoomObject)
            {
                DrawRoomObjects(room);
            }

            if (!NavigationMode && Get.UIManager.IsCurrentlySupported(WorkModes.RoomObject))
            {
                DrawSocketConnections(room);
            }
        }

        /// <summary>
        /// Fills the technical regions of a surface's main region when the TechnicalDevices layer
        /// is on, and also draws their dashed outline when the WallBackSide layer is on. For a
        /// ceiling surface it adds the technical regions of every shower drain group in the current
        /// room, projected onto the ceiling plane. The cast to PlaneSurface assumes the ceiling is
        /// planar.
        /// </summary>
        void DrawRegions(Surface surface)
        {
            if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnicalDevices))
                return;
            using var outLinePen = new Pen(OutputMode ? Color.Black : TileBorderColor);
            foreach (TechnicalRegion subRegion in surface.MainRegion.TechnicalRegions)
            {
                FillTechnicalRegion(outLinePen, subRegion.TechnicalType, subRegion.Area);
                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.WallBackSide))
                {
                    DrawWallBackSideShape(subRegion.Area);
                }
            }
            if (surface.Type == SurfaceType.Ceil)
            {
                foreach (var group in Get.CurRoom.GroupObjects)
                {
                    if (group is ShowerDrainGroup showerDrainGroup)
                    {
                        foreach (var groupSurface in showerDrainGroup.GetSurfaces())
                        {
                            var technicalRegions = groupSurface.MainRegion?.TechnicalRegions;
                            if (technicalRegions == null)
                                continue;
                            foreach (TechnicalRegion subRegion in technicalRegions)
                            {
                                var newArea = ((PlaneSurface)surface).Plane.Project2(subRegion.Area, groupSurface);
                                FillTechnicalRegion(outLinePen, subRegion.TechnicalType, newArea);
                                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.WallBackSide))
                                {
                                    DrawWallBackSideShape(newArea);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when every element has a group and all share one root parent group. Any
        /// ungrouped element or a second root group gives false. An empty sequence gives true, so
        /// callers check Count &gt; 0 first.
        /// </summary>
        bool AreSelectedGroupedInOneGroup(IEnumerable<RoomElement> selectedElements)
        {
            GroupObject owner = null;
            foreach (var element in selectedElements)
            {
                if (element.Group == null)
                    return false;
                if (owner == null)
                    owner = element.GetRootParentGroup();
                else if (owner != element.GetRootParentGroup())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the ground shapes of the lights and draws corners around their axis-aligned
        /// bounds with the multiselection pen. An empty sequence draws nothing.
        /// </summary>
        void DrawMultiselectionOrts(IEnumerable<Light> selectedElements)
        {
            GeneralPath generalPath = null;
            foreach (var element in selectedElements)
            {
                if (generalPath == null)
                    generalPath = new GeneralPath(element.GetShapeOnGround());
                else
                    generalPath.Append(element.GetShapeOnGround(), false);
            }

            if (generalPath != null)
            {
                var bounds2D = generalPath.GetBounds();
                DrawCorners(bounds2D, new AffineTransform(), MultiselectionPen);
            }
        }

        /// <summary>
        /// Same as the light overload, but for room elements.
        /// </summary>
        void DrawMultiselectionOrts(IEnumerable<RoomElement> selectedElements)
        {
            GeneralPath generalPath = null;
            foreach (var element in selectedElements)
            {
                if (generalPath == null)
                    generalPath = new GeneralPath(element.GetShapeOnGround());
                else
                    generalPath.Append(element.GetShapeOnGround(), false);
            }

            if (generalPath != null)
            {
                var bounds2D = generalPath.GetBounds();
                DrawCorners(bounds2D, new AffineTransform(), MultiselectionPen);
            }
        }

        /// <summary>
        /// Walls get the current and selected looks here only in navigation mode. In the other
        /// modes DrawSelection redraws them on top. Highlighting always starts false here and is
        /// added by DrawHighlightings.
        /// </summary>
        private void DrawWalls(Level level)
        {
            for (var index = 0; index < level.Walls.Count; ++index)
            {
                var wall1 = level.Walls[index];
                var isCurrent = NavigationMode && !useFastrenderer && IsWallResizePreview(wall1);
                var isSelected = NavigationMode && IsWallOperating(wall1);
                var isShadowingObject = IsShadowingObject(wall1);
                var isHighlight = false;
                DrawWall(wall1, isCurrent, isSelected, isHighlight, isShadowingObject);
            }
        }

        /// <summary>
        /// Picks the wall through FacesHelper and draws its angle, discarding the returned shape.
        /// </summary>
        private void DrawWallAngle(Level level)
        {
            var wallToShowAngle = FacesHelper.GetWallToShowAngle(level);
            DrawWallAngle(wallToShowAngle);
        }

        /// <summary>
        /// Draws the angle at a wall's start knot and returns its shape. A null wall gives null.
        /// With exactly two walls at the knot, the angle is measured to the other wall. Otherwise
        /// it is measured to a reference line along global +X, and angles under 0.5 are skipped.
        /// Curved walls get a light gray chord line so the angle legs are visible.
        /// </summary>
        public Shape DrawWallAngle(Wall wall)
        {
            if (wall == null)
                return null;

            var walls = wall.StartKnot.Walls;
            Wall otherWall = (walls.Count != 2) ? null : (wall == walls[0] ? walls[1] : walls[0]);

            if (otherWall == null && Math.Abs(wall.Angle) < .5)
            {
                return null;
            }
            Line2D line1 = (otherWall == null)
                ? new Line2D(wall.StartPoint + Vector2D.OrtX * wall.Length, wall.StartPoint)
                : new Line2D(otherWall.StartPoint, otherWall.EndPoint);
            var face1 = new LightFace(line1);

            var wallLine = new Line2D(wall.StartPoint, wall.EndPoint);
            var face2 = new LightFace(wallLine);

            if (otherWall != null && !double.IsNaN(otherWall.Radius))
            {
                DrawLine(Pens.LightGray, line1);
            }

            if (!double.IsNaN(wall.Radius))
            {
                DrawLine(Pens.LightGray, face2.StartPoint, face2.EndPoint);
            }

            // Decides which side of the angle marker the current wall is on. True when this wall
            // is current, false when the other wall is, and otherwise true only if this wall is
            // listed first at the start knot.
            bool? parallelState;
            if (wall == wall.Level.CurrentWall)
                parallelState = true;
            else if (otherWall == wall.Level.CurrentWall)
                parallelState = false;
            else
                parallelState = wall.StartKnot.Walls[0] == wall;

            // The larger marker is used when the start knot is current, or when this is the
            // current wall and its end knot is free. When exactly two walls are selected, one of
            // them being this wall, the choice depends only on whether the other wall is the
            // second selected one.
            var highlight1Size = wall.StartKnot == wall.Level.CurrentKnot || (wall == wall.Level.CurrentWall && wall.EndKnot.Walls.Count == 1);
            if (wall.Level.Walls.Selected.Count == 2 && wall.Level.Walls.Selected.Contains(wall))
            {
                highlight1Size = wall.Level.Walls.Selected.Contains(otherWall);
            }

            return Priteza.Framework.UI.Tools.Transform.LightFaceDimensionHelper.DrawLastFaceLineAngle(this, face2, face1, new AffineTransform(), otherWall == null, GetDefaultEmbinFontSize(), highlight1Size, parallelState);
        }

        /// <summary>
        /// Draws a wall's length label rotated along the wall and optionally its two resize arrows.
        /// It returns the frame and arrow shapes only when arrows are drawn. An empty label returns
        /// null and draws nothing. The text turns toward upright with angle1 = 180 - GlobalAngle,
        /// minus 180 when at least 90 or below -90. Example: GlobalAngle 30 gives 150, then -30.
        /// </summary>
        protected List<WallPropertyShape> DrawWallWidth(Wall wall, bool drawResizingArrows)
        {
            var s = GetWallLenghtTextString(wall);
            if (string.IsNullOrEmpty(s))
                return null;
            var fontSize = GetDefaultEmbinFontSize();
            using Font font = new(WallPropertyFont.FontFamily, fontSize, WallPropertyFont.Style);
            var roomColor = WallBorderColor;
            if (wall.Level != null && wall == wall.Level.CurrentWall)
                roomColor = SelectedObjectColor;
            var angle1 = 180 - wall.GlobalAngle;
            if (angle1 >= (double)90 || Math.Abs(angle1 - (double)90) < 0.001 || angle1 < (double)-90)
                angle1 -= 180;
            var textCenter = GetWallLengthTextCenter(wall, fontSize);
            using SolidBrush solidBrush = new(roomColor);
            DrawString(s, font, solidBrush, textCenter, angle1, null);
            if (drawResizingArrows)
            {
                // The current wall keeps the selected color. For other walls the active arrow is
                // painted DimGray.
                if (roomColor != SelectedObjectColor)
                {
                    solidBrush.Color = Color.DimGray;
                }
                var shapes = DrawWidthResizeArrows(s, font, wall.GlobalAngle, textCenter);
                // The arrow builder returns the frame first and then two arrows. Any other count
                // makes the method return null after the text has already been drawn.
                if (shapes == null || shapes.Count != 3)
                {
                    return null;
                }
                // DirectResizing picks which arrow is the solid active one. The other arrow gets
                // an alpha of 100 of the label color.
                var shape = wall.DirectResizing
                    ? shapes[1].Shape
                    : shapes[2].Shape;
                DrawShapeSmooth(shape, null, solidBrush);
                solidBrush.Color = Color.FromArgb(100, roomColor);
                var first = shape == shapes[1].Shape
                    ? shapes[2].Shape
                    : shapes[1].Shape;
                DrawShapeSmooth(first, null, solidBrush);
                return shapes;
            }

            return null;
        }

        /// <summary>
        /// Paints a hovered wall property shape. A text frame gets the control background and an
        /// active color outline, an arrow is filled with the active color, and an angle marker gets
        /// a translucent selected wall tint.
        /// </summary>
        void HighlightDrawWallProperty(WallPropertyShape highlight)
        {
            if (highlight == null)
                return;
            if (highlight.ShapeType == WallPropertyShapeType.Text)
            {
                using SolidBrush solidBrush = new(ColorSchema.ControlBackColor);
                using Pen pen = new(ColorSchema.ActiveControlColor);
                DrawShapeSmooth(highlight.Shape, pen, solidBrush);
            }
            else if (highlight.ShapeType == WallPropertyShapeType.Direction)
            {
                using SolidBrush solidBrush = new(ColorSchema.ActiveControlColor);
                DrawShapeSmooth(highlight.Shape, null, solidBrush);
            }
            else if (highlight.ShapeType == WallPropertyShapeType.AngleShape)
            {
                using Brush brush = new SolidBrush(Color.FromArgb(60, ColorSchema.SelectedWallColor));
                DrawShapeSmooth(highlight.Shape, null, brush);
            }
        }

        /// <summary>
        /// Scales the wall property font with the view and clamps the result to between 8 and 12
        /// points. Example: Scale 0.1 and a 9 pt font give 7.2, raised to 8. Scale 0.2 gives 14.4,
        /// lowered to 12.
        /// </summary>
        private float GetDefaultEmbinFontSize()
        {
            var fontSize = (float)(Scale * 8.0 * WallPropertyFont.Size);
            if (fontSize < 8f)
                fontSize = 8f;
            else if (fontSize > 12f)
                fontSize = 12f;

            return fontSize;
        }

        /// <summary>
        /// Builds the wall length text. The length goes through NumericFormatter.FromMillimetre,
        /// and values up to 0.1 give an empty string, so no label is drawn. Metric text uses the
        /// invariant culture. The imperial system uses the feet value formatted with the current
        /// culture instead.
        /// </summary>
        private string GetWallLenghtTextString(Wall wall)
        {
            string str;
            var litrValue = NumericFormatter.FromMillimetre(wall.Length);

            if (litrValue > 0.1)
            {
                str = litrValue.ToString(CultureInfo.InvariantCulture);
                if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                    str = Unit.ConvertMillimetersToFeet(wall.Length).ToString();
            }
            else
                str = string.Empty;

            return str;
        }

        /// <summary>
        /// Places the label at the middle of the wall's outer edge, moved against the wall normal
        /// by the font height in model units plus twice a DPI-compensated 5. Example: a 10 pt font
        /// at Scale 0.1 moves it 100 plus 2 × CompensateDpi(5).
        /// </summary>
        public Point2D GetWallLengthTextCenter(Wall wall, float fontSize)
        {
            double sizeOffset = fontSize / Scale + DpiCompensateHelper.CompensateDpi(5) * 2;
            var p = wall.OuterStartPoint;
            return p + (wall.OuterEndPoint - p) / 2 - wall.Normal * sizeOffset;
        }

        /// <summary>
        /// Works out the same label frame and arrow shapes as DrawWallWidth without painting,
        /// measuring the text with the given Graphics. This lets callers hit-test the label of a
        /// wall that is not drawn at the moment.
        /// </summary>
        public List<WallPropertyShape> GetWallLenghtTextShapes(Wall wall, System.Drawing.Graphics g)
        {
            var widthContent = GetWallLenghtTextString(wall);
            var fontSize = GetDefaultEmbinFontSize();
            var wallLengthTextCenter = GetWallLengthTextCenter(wall, fontSize);
            using Font font = new(WallPropertyFont.FontFamily, fontSize, WallPropertyFont.Style);
            return DrawWidthResizeArrows(widthContent, font, wall.GlobalAngle, wallLengthTextCenter, g);
        }

        /// <summary>
        /// Builds, but does not paint, the label frame and two arrows in model coordinates. The
        /// text is measured in pixels and divided by Scale. The arrow size is in pixels too: 12
        /// long, 2 tail and half the font size high, each divided by Scale and DPI-compensated. The
        /// text direction follows the same upright rule as DrawWallWidth. Returns the frame, the
        /// arrow on the wall direction side, then the other arrow.
        /// </summary>
        List<WallPropertyShape> DrawWidthResizeArrows(string widthContent, Font font, double angle, Point2D textCenter, System.Drawing.Graphics g = null)
        {
            var sizeForText = g?.MeasureString(widthContent, font) ?? Graphics.MeasureString(widthContent, font);
            var m = Vector2D.OrtX;
            var vectorX = m.Rotate((-angle * Math.PI) / 180);
            angle = 180 - angle;
            if (angle >= (double)90 || Math.Abs(angle - (double)90) < 0.001 || angle < (double)-90)
                angle -= 180;
            m = Vector2D.OrtX;
            var textDirection = m.Rotate((angle * Math.PI) / 180);
            var textNormal = textDirection.Normal();
            var textWidth = sizeForText.Width / Scale;
            var textHeight = sizeForText.Height / Scale;
            // The frame corner is the text center moved back by half the text width and half its
            // height, so the four-point path encloses the measured text.
            var frameCorner = textCenter - textDirection * textWidth / 2 - textNormal * textHeight / 2;
            GeneralPath textFrame = new();
            textFrame.MoveTo(frameCorner);
            textFrame.LineTo(frameCorner + textNormal * textHeight);
            textFrame.LineTo(frameCorner + textNormal * textHeight + textDirection * textWidth);
            textFrame.LineTo(frameCorner + textDirection * textWidth);
            textFrame.ClosePath();
            var arrowHalfHeight = DpiCompensateHelper.CompensateDpi(font.Size / (double)Scale / 2);
            var arrowLength = DpiCompensateHelper.CompensateDpi(12 / Scale);
            var arrowTail = DpiCompensateHelper.CompensateDpi(2 / Scale);
            var arrowOffset = textDirection * (textWidth / 2 + arrowLength + arrowTail);
            // Both arrow tips are moved along the text normal so the arrows line up with the
            // text's vertical position. The lift is divided by the screen DPI ratio to 96.
            var arrowLift = textNormal * (textHeight / 2 - arrowHalfHeight - (2 / Scale));
            var leftArrowTip = textCenter - arrowOffset + arrowLift / (Graphic2D.ScreenDpi / 96f);
            GeneralPath leftArrow = new();
            leftArrow.MoveTo(leftArrowTip - textDirection * arrowLength);
            leftArrow.LineTo(leftArrowTip - textNormal * arrowHalfHeight);
            leftArrow.LineTo(leftArrowTip - textNormal * arrowTail);
            leftArrow.LineTo(leftArrowTip - textNormal * arrowTail + textDirection * (arrowTail * 2));
            leftArrow.LineTo(leftArrowTip + textNormal * arrowTail + textDirection * (arrowTail * 2));
            leftArrow.LineTo(leftArrowTip + textNormal * arrowTail);
            leftArrow.LineTo(leftArrowTip + textNormal * arrowHalfHeight);
            leftArrow.ClosePath();
            // The right arrow's offset is shortened by 2 pixels in model units, so it sits
            // slightly closer to the text than the left one.
            arrowOffset -= textDirection * 2 / Scale;
            var rightArrowTip = textCenter + arrowOffset + arrowLift / (Graphic2D.ScreenDpi / 96f);
            GeneralPath rightArrow = new();
            rightArrow.MoveTo(rightArrowTip + textDirection * arrowLength);
            rightArrow.LineTo(rightArrowTip - textNormal * arrowHalfHeight);
            rightArrow.LineTo(rightArrowTip - textNormal * arrowTail);
            rightArrow.LineTo(rightArrowTip - textNormal * arrowTail - textDirection * (arrowTail * 2));
            rightArrow.LineTo(rightArrowTip + textNormal * arrowTail - textDirection * (arrowTail * 2));
            rightArrow.LineTo(rightArrowTip + textNormal * arrowTail);
            rightArrow.LineTo(rightArrowTip + textNormal * arrowHalfHeight);
            rightArrow.ClosePath();
            // vectorX follows the wall's global direction. The arrow whose tip lies on the
            // positive side of that direction becomes the primary arrow, at index 1, regardless of
            // how the text was turned.
            var primaryArrow = vectorX * new Vector2D(textCenter, leftArrowTip) > 0
                ? leftArrow
                : rightArrow;
            WallPropertyShape otherArrowShape = primaryArrow == leftArrow ? new(rightArrow, WallPropertyShapeType.Direction) : new(leftArrow, WallPropertyShapeType.Direction);
            return new()
            {
                new(textFrame, WallPropertyShapeType.Text),
                new(primaryArrow, WallPropertyShapeType.Direction),
                otherArrowShape
            };
        }

        /// <summary>
        /// Builds the angle marker shape at a knot without drawing it. A null knot or one without
        /// walls gives null. With exactly two walls, otherWall is walls[1] when the knot is
        /// walls[0]'s start knot, and walls[0] otherwise. The measured wall is the remaining one,
        /// or walls[0] when there is no other wall. As in DrawWallAngle, a lone wall with an angle
        /// under 0.5 gives null.
        /// </summary>
        public WallPropertyShape GetWallArcShape(WallKnot knot, bool showAcuteAngle = true)
        {
            if (knot == null || knot.Walls == null || knot.Walls.Count == 0) return null;
            var walls = knot.Walls;
            Wall otherWall = (walls.Count != 2) ? null : (knot == walls[0].StartKnot ? walls[1] : walls[0]);
            Wall wallForWidth = (otherWall == walls[0]) ? walls[1] : walls[0];

            if (otherWall == null && Math.Abs(wallForWidth.Angle) < .5)
            {
                return null;
            }
            var face1 = new LightFace(
                otherWall == null
                    ? new Line2D(wallForWidth.StartPoint + Vector2D.OrtX * wallForWidth.Length, wallForWidth.StartPoint)
                    : new Line2D(otherWall.StartPoint, otherWall.EndPoint));
            var face2 = new LightFace(new Line2D(wallForWidth.StartPoint, wallForWidth.EndPoint));
            var transform = new AffineTransform();

            var result = Priteza.Framework.UI.Tools.Transform.LightFaceDimensionHelper.GetLastFaceLineAngleShape(this, face2, face1, transform, otherWall == null);
            if (result == null) return null;
            return new WallPropertyShape(result, WallPropertyShapeType.AngleShape);
        }

        /// <summary>
        /// Draws the knot markers. The current knot is marked as current. A knot that is selected,
        /// or touches the current wall without being current itself, is marked as selected.
        /// Shadowing is judged from the knot's first wall. No knot is marked in a dimension view or
        /// outside interactive views.
        /// </summary>
        void DrawWallKnots(Level level)
        {
            foreach (var knot in level.Knots)
            {
                var currentWall = level.CurrentWall;
                var isCurrent = EnabledDrawRooms && level.CurrentKnot == knot && !DimensionViewMode;
                var isSelected = EnabledDrawRooms && (level.Knots.IsSelected(knot) || (!isCurrent && knot.Walls.Contains(currentWall))) && !DimensionViewMode;
                var isShadowing = EnabledDrawRooms && knot.Walls.Count > 0 && IsShadowingObject(knot.Walls[0]);
                DrawWallKnot(knot, isCurrent, isSelected, false, isShadowing);
            }
        }

        /// <summary>
        /// Marks a curved wall's arc center with a 12-pixel circle, dashed radii to both knots and
        /// the radius value. Nothing is drawn for a null wall or a NaN center. The radius label
        /// casts the back face shape to Arc2D.
        /// </summary>
        public void DrawWallArcCenterKnot(Wall wall)
        {
            if (wall == null) return;
            var center = wall.GetArcCenterPoint();
            if (center.IsNaN()) return;

            var size = 12 / Scale;
            var centerShape = new Ellipse2D(center.X - size / 2, center.Y - size / 2, size, size);

            using (var pen = new Pen(SelectedObjectColor))
            {
                DrawDashLine(pen, center, wall.StartKnot.Point, false);
                DrawDashLine(pen, center, wall.EndKnot.Point, false);
                TransformationsHelper.DrawArcRadiusValue(this, (Arc2D)wall.BackFace.Shape, new AffineTransform(), pen);
            }

            using (var pen = new Pen(SelectedObjectColor, 3))
            {
                DrawShapeSmooth(centerShape, pen, Brushes.White);
            }
        }

        /// <summary>
        /// Draws a knot as a small square hot point, DPI-compensated to 8 pixels, only in walls
        /// mode, outside navigation, when not shadowed and when at least one flag is set. Current
        /// wins over selected in the fill color. A highlight adds a translucent outlined square on
        /// top of either.
        /// </summary>
        public void DrawWallKnot(WallKnot knot, bool isCurrent, bool isSelected, bool isHighlight, bool isShadowing)
        {
            if (NavigationMode)
                return;

            if (!isSelected && !isHighlight && !isCurrent)
                return;

            if (WorkMode != WorkModes.Walls)
                return;

            if (isShadowing)
                return;

            var size = DpiCompensateHelper.CompensateDpi(8 / Scale);
            if (isCurrent)
            {
                using Brush brush = new SolidBrush(SelectedObjectColor);
                FillHotPointRectangle2D(brush, knot.Point, size, size);
            }
            else if (isSelected)
            {
                using Brush brush = new SolidBrush(ColorSchema.PRITEZA_BLUE_11);
                FillHotPointRectangle2D(brush, knot.Point, size, size);
            }

            if (isHighlight)
            {
                var availableShapeOnGround = new Rectangle2D(knot.Point.X - size / 2, knot.Point.Y - size / 2, size, size);
                using (var brush = new SolidBrush(Color.FromArgb(60, ColorSchema.SelectedWallColor)))
                {
                    using var pen = new Pen(ColorSchema.SelectedWallColor, 1);
                    DrawShapeSmooth(availableShapeOnGround, pen, brush);
                }
            }
        }

        /// <summary>
        /// Draws the sockets available to the current sanitary object's pin, or to no pin when none
        /// is current. Sockets of hidden room objects are skipped.
        /// </summary>
        void DrawSocketConnections(Room room)
        {
            Pin pin = null;
            if (Get.SaniSelector.CurrentRoomObject != null)
                pin = Get.SaniSelector.CurrentRoomObject.Pin;
            foreach (Socket socket in ConnectorUtil.GetAvailableSockets(room, pin))
            {
                if (IsHidden(socket.RoomObject))
                    continue;
                DrawSocketConnection(socket, false);
            }
        }

        /// <summary>
        /// Outlines a socket and draws an X whose ends lie on the circle inscribed in its bounds: d
        /// = r × (1 − 1/√2) with r half the width. Example: width 100 gives r 50 and d ≈ 14.64, so
        /// each end sits at 45° on the circle. Sockets whose object has no room are skipped.
        /// </summary>
        protected void DrawSocketConnection(Socket socket, bool isHighlight)
        {
            if (((RoomElement)socket.RoomObject).Room == null)
                return;
            var shapeOnGround = ConnectorUtil.GetShapeOnGround(socket);
            var pen = isHighlight
                ? new Pen(Color.Magenta, 2)
                : new Pen(Color.Magenta);
            DrawShape(shapeOnGround, pen, null);
            var bounds2D = shapeOnGround.GetBounds();
            var d = bounds2D.Width / 2 * (1 - 1 / Math.Sqrt(2));
            DrawLine(pen, new Point2D(bounds2D.MinX + d, bounds2D.MinY + d), new Point2D(bounds2D.MaxX - d, bounds2D.MaxY - d));
            DrawLine(pen, new Point2D(bounds2D.MaxX - d, bounds2D.MinY + d), new Point2D(bounds2D.MinX + d, bounds2D.MaxY - d));
            pen.Dispose();
        }

        /// <summary>
        /// In output, only murals visible on the floor are drawn, and each gets its index when the
        /// OutputIndexes layer is on and skipDrawConditions is false. Otherwise every mural of the
        /// room is drawn. The current look is used only in navigation mode.
        /// </summary>
        private void DrawMurals(Room room, bool outputDrawing, bool skipDrawConditions)
        {
            foreach (var mural in outputDrawing
                     ? OutputShell.GetVisibleMuralsOnFloor(room)
                     : room.Murals)
            {
                var isCurrent = NavigationMode && IsCurrent(mural);
                var isHighlighted = EnabledDrawRooms && ToolManager.BackObjects.Contains(mural) && !DimensionViewMode && HighlightMode;
                var hasShadowing = IsShadowingObject(mural);
                DrawMural(mural, isCurrent, false, isHighlighted, hasShadowing);
                if (outputDrawing && !skipDrawConditions)
                    if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.OutputIndexes))
                        DrawMuralIndex(mural);
            }
        }

        /// <summary>
        /// Draws one mural's floor shape with its aperture openings cut out. Separate paths cover
        /// navigation geometry murals, output and print preview with material fills and covering
        /// layers, shower drain or dragged hidden murals in gray, and the interactive look. The
        /// interactive look is chosen in priority order: shadowed, highlighted, current or
        /// selected.
        /// </summary>
        protected void DrawMural(Mural mural, bool current, bool selected, bool highlighted, bool shadowing)
        {
            var isHidden = IsHidden(mural);
            // Hidden murals are skipped unless DrawHiddenObject is set. Murals without a connector
            // or room are skipped too.
            if (!DrawHiddenObject & isHidden) return;
            if (mural.Connector == null)
                return;
            if (mural.Room == null)
                return;

            // A mural flagged Hidden keeps its material color at alpha 60, so it shows faintly.
            var colorFromMaterial = mural.Hidden
                ? Color.FromArgb(60, mural.BuildingMaterial.SolidColor)
                : mural.BuildingMaterial.SolidColor;

            var penColor = mural.Hidden ? ColorSchema.HiddenRoomElementPenColor : (PrintPreviewMode || PritezaView.OutputMode) ? Color.Black : WallBorderColor;

            var selectedColor = new Color();
            if (mural.Group == null)
                selectedColor = SelectedMuralColor;
            else if (mural.Group != null)
                selectedColor = SelectedGroupColor;

            // Only ungrouped murals have a highlight pen color. A highlighted grouped mural is not
            // drawn at all further down.
            var highlightPenColor = mural.Group == null ? ColorSchema.LevelGraphic.HighlightPenColor : Color.Empty;
            var drawPreview = !NavigationMode && (PrintPreviewMode || PritezaView.OutputMode);

            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerOutline))
                colorFromMaterial = Color.Empty;
            var shape = mural.GetShapeOnGround();

            // Murals whose bounds fall outside the clip rectangle are skipped before any costly
            // area arithmetic.
            if (!ClipRectangle.Intersects(shape.GetBounds()))
                return;

            var area = new Area(shape);
            // In navigation mode a geometry mural is reduced to its local bounding rectangle,
            // mapped by its matrix and outlined without fill.
            if (NavigationMode && mural is GeometryMural)
            {
                var bounds = mural.Shape.GetBounds();
                area = mural.GetMatrix2D().CreateTransformedArea(new Area(bounds));
                using var pen1 = LineDrawingHelper.Instance.GetPen(mural, this, penColor);
                DrawShape(area, pen1);
                return;
            }

            // While an aperture on the floor is being edited, that aperture is left out of the
            // cuts. The active tool's shape is subtracted in its place further down.
            var isEditingApertureOnFloor = Get.UIManager.GetActiveToolMode().HasFlag(ToolModes.Edit) && ToolManager.CurrentTransformedObject is ApertureOnFloor;
            foreach (var aperture in mural.Apertures)
            {
                if (isEditingApertureOnFloor && aperture == Get.CurAperture)
                    continue;
                var apertureArea = aperture.ShapeOnGround?.Clone() ?? new Area();
                // The enum order of contour line types is compared as integers. A mural drawn with
                // a heavier line than the default aperture line gets its aperture areas scaled
                // before subtraction.
                if ((int)mural.BuildingMaterial.ContourLineType > (int)LineDrawingHelper.Instance.GetDefaultApertureLineType())
                    apertureArea = ShapeScaler.ScaleShapeProtected(apertureArea, 1, true);
                area.Subtract(apertureArea);
            }

            // The live tool shape is cut from the mural only when the result is not empty, so a
            // tool shape covering the whole mural cannot make it disappear.
            if (isEditingApertureOnFloor && !(mural is FreeOutlinedMural) && mural.Apertures.Any())
            {
                Shape shapeWhichMakeAperture = (UIManager.GetActive2DTool() as PritezaTool).GetActiveDrawingShape();
                if (shapeWhichMakeAperture != null)
                {
                    var shape1 = new Area(shapeWhichMakeAperture);
                    if ((int)mural.BuildingMaterial.ContourLineType > (int)LineDrawingHelper.Instance.GetDefaultApertureLineType())
                        shape1 = ShapeScaler.ScaleShapeProtected(shape1, 1, false);
                    var shape2 = new Area((Shape)area);
                    shape2.Subtract(shape1);
                    if (!shape2.IsEmpty())
                        area = shape2;
                }
            }

            shape = area;

            // Because | binds tighter than &&, this branch runs outside navigation when either
            // output mode or the preview flag is set.
            if (!NavigationMode && OutputMode | drawPreview)
            {
                if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.LayerOutline) && !(mural is WindowSillMural) && !(mural.Group is ShowerDrainGroup))
                    DrawConstructionBuildingMaterial(shape, mural);
                using var pen = LineDrawingHelper.Instance.GetPen(mural, this, penColor);
                DrawShape(shape, pen);
                // Covering layer outlines are drawn face by face, each using its neighbors, and
                // the last face wraps around to the first. Example with 4 faces: face 0 uses faces
                // 3 and 1, and face 3 uses faces 2 and 0. With fewer than 3 faces the first face
                // has no previous face.
                if (DimensionsBuilder.AllowedCoveringLayerDimension(mural))
                {
                    var coveringLayerThickness = mural.BuildingMaterial.CoveringLayerProperties.Thickness;
                    var lineStyle = mural.BuildingMaterial.CoveringLayerProperties.LineStyle;

                    using var pen2 = new Pen(mural.BuildingMaterial.CoveringLayerProperties.LineColor);
                    SetPenStyle(pen2, lineStyle);
                    var previousFace = mural.Faces.Count >= 3 ? mural.Faces[mural.Faces.Count - 1] : null;
                    for (var i = 0; i < mural.Faces.Count; i++)
                    {
                        var nextIndex = i == mural.Faces.Count - 1 ? 0 : i + 1;
                        var nextFace = mural.Faces[nextIndex];
                        var fillArea = FloorShell.GetFaceCoveringLayerShape(mural.Faces[i], previousFace, nextFace, coveringLayerThickness);
                        if (fillArea != null)
                            DrawShape(fillArea, pen2);
                        previousFace = mural.Faces[i];
                    }
                }
                return;
            }

            // Shower drain murals and hidden murals being dragged are drawn as a plain gray
            // outline without fill.
            if (mural.Group is ShowerDrainGroup || IsDraggingHiddenObject(mural, isHidden))
            {
                DrawShape(shape, Pens.Gray, null);
                return;
            }

            if (shadowing)
            {
                if (!drawPreview)
                    penColor = ShadowColor(penColor);
                colorFromMaterial = ShadowColor(colorFromMaterial);
            }
            else if (highlighted)
            {
                penColor = highlightPenColor;
                colorFromMaterial = Color.Empty;
            }
            else if (current | selected)
            {
                colorFromMaterial = Color.FromArgb(60, selectedColor);
                if (!NavigationMode)
                    penColor = selectedColor;
            }

            using var muralPen = LineDrawingHelper.Instance.GetPen(mural, this, penColor);
            // In navigation an invisible mural gets no brush, so only its outline is drawn.
            using var b1 = NavigationMode && !mural.Visible ? null : (Brush)new SolidBrush(colorFromMaterial);

            if (highlighted && mural.Group != null)
                return;
            DrawShape(shape, muralPen, b1);
        }

        /// <summary>
        /// Draws every aperture of the level. The current look is never used here. The selected
        /// look appears only in navigation with aperture work mode, and highlighting and shadowing
        /// only in interactive views.
        /// </summary>
        public void DrawApertures(Level level)
        {
            foreach (var aperture in level.Apertures)
            {
                var isCurrent = false;
                var isSelected = NavigationMode && level.Apertures.Selected.Contains(aperture) && WorkMode == WorkModes.Aperture;
                var isHighlighted = EnabledDrawRooms && ToolManager.BackObjects.Contains(aperture) && HighlightMode;
                var isShadowing = EnabledDrawRooms && IsShadowingObject(aperture);
                DrawAperture(aperture, isCurrent, isSelected, isHighlighted, isShadowing);
            }
        }

        /// <summary>
        /// Draws a numeric label at the area's center of mass, optionally on a white box with a
        /// black border. Labels outside the clip rectangle are skipped. The font size is
        /// OutputIndexFontSize / InnerScale × s, where s is 1 in print preview and Scale /
        /// UnitScale otherwise. The box is measured in pixels and divided by Scale to get model
        /// units.
        /// </summary>
        private void DrawOutputIndex(Area area, int index, bool drawBackground)
        {
            var bounds = area.GetBounds();
            if (!ClipRectangle.Intersects(bounds))
                return;
            var format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            var center = ShapeTools.FindCenterOfMass(area);
            var indexText = index.ToString();
            var scale = PrintPreviewMode ? 1 : Scale / UnitScale;
            using var font = new Font(OutputIndexFontName, (float)(OutputIndexFontSize / InnerScale * scale), OutputIndexFontStyle);
            if (drawBackground)
            {
                var point = new PointF((float)center.X, (float)center.Y);
                var size = Graphics.MeasureString(indexText, font, point, format);
                size.Width /= (float)Scale;
                size.Height /= (float)Scale;
                var background = new Rectangle2D(center.X - size.Width / 2f, center.Y - size.Height / 2f, size.Width, size.Height);
                DrawShape(background, Pens.Black, Brushes.White);
            }

            using var brush = new SolidBrush(OutputIndexColor);
            DrawString(indexText, font, brush, center, format);
        }

        /// <summary>
        /// Shower drain murals get no index. The mural's ID is the number shown.
        /// </summary>
        protected void DrawMuralIndex(Mural mural)
        {
            if (mural == null || mural.Group is ShowerDrainGroup)
                return;
            DrawOutputIndex(mural.GetShapeOnGround(), mural.ID, false);
        }

        public void DrawWallNumbers(Level level)
        {
            foreach (Wall wall in level.Walls)
                DrawWallNumber(wall);
        }

        /// <summary>
        /// Places a wall's ID label. A wall with a NaN Radius is labeled at the center of its
        /// ground shape. A curved wall is labeled on the arc at |Radius + Thickness/2| from its
        /// center, along the direction from the center to the chord midpoint.
        /// </summary>
        private void DrawWallNumber(Wall wall)
        {
            if (double.IsNaN(wall.Radius))
            {
                DrawOutputIndex(wall.GetShapeOnGround(), wall.ID, true);
                return;
            }

            var arcCenter = wall.GetArcCenterPoint();
            var middlePoint = Point2D.GetMiddlePoint(wall.StartPoint, wall.EndPoint);
            var direction = new Vector2D(arcCenter, middlePoint);
            direction.Normalize();
            // A zero direction, as when the center and the chord midpoint coincide, falls back to
            // the wall normal.
            if (direction.IsZero())
                direction = wall.Normal;
            // The direction is reversed unless its dot product with the normal is within 0.001 of
            // 1. A negative radius reverses it again.
            if (Math.Abs(direction * wall.Normal - 1) > 0.001)
                direction *= -1;
            if (wall.Radius < 0)
                direction *= -1;
            var halfThickness = wall.Thickness / 2;
            var labelCenter = arcCenter + direction * Math.Abs(wall.Radius + halfThickness);
            // A circle with a radius of half the thickness around the label point serves as the
            // area, so DrawOutputIndex's center of mass lands exactly on that point.
            DrawOutputIndex(new Area(new Ellipse2D(labelCenter, halfThickness)), wall.ID, true);
        }

        /// <summary>
        /// Only room objects that are Impact instances are drawn. The current look also needs the
        /// RoomObject flag in WorkMode.
        /// </summary>
        private void DrawImpacts(Room room)
        {
            foreach (RoomObject roomObject in room.RoomObjects)
            {
                if (roomObject is Impact impact)
                {
                    var isCurrent = EnabledDrawRooms && roomObject == room.CurrentRoomObject && !DimensionViewMode && (WorkMode & WorkModes.RoomObject) == WorkModes.RoomObject;
                    var isSelected = EnabledDrawRooms && room.RoomObjects.IsSelected(roomObject) && !DimensionViewMode;
                    var isHighlighted = EnabledDrawRooms && ToolManager.BackObjects.Contains(roomObject) && !DimensionViewMode && HighlightMode;
                    var isShadowing = IsShadowingObject(roomObject);
                    DrawImpact(impact, isCurrent, isSelected, isHighlighted, isShadowing);
                }
            }
        }

        /// <summary>
        /// Draws an impact's image. Shadowed impacts are skipped. Outside navigation, an impact
        /// being transformed is skipped whether it is transformed directly, wrapped in an
        /// XYTransformable, or through its group, so the tool's preview is the only copy on screen.
        /// </summary>
        protected void DrawImpact(Impact impact, bool isCurrent, bool isSelected, bool isHighlighted, bool isShadowing)
        {
            if (isShadowing)
                return;
            if (!NavigationMode)
            {
                if (impact == ToolManager.CurrentTransformedObject)
                    return;
                var xyTransformable = ToolManager.CurrentTransformedObject as XYTransformable;
                if (xyTransformable != null && xyTransformable.Object == impact)
                    return;
                if (xyTransformable != null && impact.Group == xyTransformable.Object)
                    return;
                if (impact.Group != null && impact.Group == ToolManager.CurrentTransformedObject)
                    return;
            }

            if (!ClipRectangle.Intersects(impact.GetShapeOnGround().GetBounds()))
                return;
            DrawImpactImage(impact, isCurrent);
        }

        /// <summary>
        /// True only for the level's current wall, in walls mode outside a dimension view or in
        /// navigation with the wall view.
        /// </summary>
        protected bool IsWallResizePreview(Wall wall)
        {
            if (wall.Level == null)
                return false;
            if (wall != wall.Level.CurrentWall)
                return false;
            return (WorkMode == WorkModes.Walls && !DimensionViewMode) || NavigationMode && ViewMode == ViewModes.Wall;
        }

        /// <summary>
        /// True for a selected wall in walls or mobile mode. The wall must have a level, since
        /// Level is read without a check.
        /// </summary>
        protected static bool IsWallOperating(Wall wall)
        {
            return wall.Level.Walls.IsSelected(wall) && (WorkMode == WorkModes.Walls || WorkMode == WorkModes.Mobile);
        }

        /// <summary>
        /// Outside navigation, a mural is hidden when it is among the objects RoomShell hides for
        /// the room element being transformed. The transformed object is passed as null when it is
        /// not a RoomElement.
        /// </summary>
        protected virtual bool IsHidden(Mural mural)
        {
            return !NavigationMode &&
                   RoomShell.GetHiddenObjects(ToolManager.CurrentTransformedObject as RoomElement)
                       .Contains(mural);
        }

        /// <summary>
        /// A light is hidden while it is being transformed directly, through its container, or
        /// wrapped in an XYTransformable. Nothing is hidden in navigation.
        /// </summary>
        protected virtual bool IsHidden(Light light)
        {
            if (!NavigationMode)
            {
                if (light == ToolManager.CurrentTransformedObject)
                    return true;
                if (light.HasContainer && light.Container == ToolManager.CurrentTransformedObject)
                    return true;
                if (ToolManager.CurrentTransformedObject is XYTransformable xyTransformable &&
                    xyTransformable.Object == light)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Needs the object to belong to a room, be that room's current object, lie outside a
        /// dimension view and have the RoomObject bits set in WorkMode.
        /// </summary>
        protected virtual bool IsCurrent(RoomObject roomObject)
        {
            return roomObject.Room != null && roomObject == roomObject.Room.CurrentRoomObject &&
                   !DimensionViewMode && (WorkMode & WorkModes.RoomObject) == WorkModes.RoomObject;
        }

        /// <summary>
        /// A light counts as current only while no lights are selected, so a multi-selection shows
        /// the selected look instead.
        /// </summary>
        protected virtual bool IsCurrent(Light light)
        {
            return light == Get.CurLight && !DimensionViewMode && (WorkMode & WorkModes.Light) == WorkModes.Light && Get.Document.Lights.Selected.Count == 0;
        }

        /// <summary>
        /// Roof elements are drawn here without the current or selected look. DrawSelection adds
        /// that look on top in roof and dormer modes.
        /// </summary>
        protected void DrawRoofBevels(Level level)
        {
            foreach (var wall in level.Walls)
            {
                if (wall.RoofBevel.IsAvailable)
                {
                    var current = false;
                    var selected = false;
                    var highlighted = EnabledDrawRooms && ToolManager.BackObjects.Contains(wall.RoofBevel) && HighlightMode;
                    var hasShadowing = EnabledDrawRooms && IsShadowingObject(wall.RoofBevel);
                    DrawRoofBevel(wall, current, selected, highlighted, hasShadowing);
                }
            }

            foreach (var roofDormer in level.RoofDormers)
            {
                var current = false;
                var selected = false;
                var highlighted = EnabledDrawRooms && ToolManager.BackObjects.Contains(roofDormer) && HighlightMode;
                var hasShadowing = IsShadowingObject(roofDormer);
                DrawRoofDormer(roofDormer, current, selected, highlighted, hasShadowing);
            }
        }

        /// <summary>
        /// Draws a dormer's ground shape, skipping a dormer that is being transformed. Despite its
        /// name, penColor is the fill color, and color is the stroke. The line type comes from the
        /// material of the wall under the dormer's bevel, or Normal when any link is missing.
        /// </summary>
        protected void DrawRoofDormer(RoofDormer roofDormer, bool isCurrent, bool isSelected, bool isHighlight, bool isShadowing)
        {
            if (roofDormer == ToolManager.CurrentTransformedObject)
                return;
            var availableShapeOnGround = roofDormer.GetShapeOnGround();
            var color = WallBorderColor;
            var penColor = Color.FromArgb(30, Color.Gray);
            if (isShadowing)
            {
                color = ShadowColor(color);
                penColor = ShadowColor(penColor);
            }
            else if (isHighlight)
            {
                color = ColorSchema.LevelGraphic.HighlightPenColor;
                penColor = Color.FromArgb(50, ColorSchema.LevelGraphic.HighlightFillColor);
            }
            else if (isCurrent || isSelected)
            {
                color = SelectedObjectColor;
                penColor = Color.FromArgb(60, SelectedObjectColor);
            }

            var pen = LineDrawingHelper.Instance.GetPen(roofDormer.RoofBevel?.Wall?.BuildingMaterial?.ContourLineType ?? LineThickness.Normal, this, color, isShadowing);
            var brush = new SolidBrush(penColor);
            DrawShape(availableShapeOnGround, pen, brush);
            pen.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Draws an available roof bevel with the same color rules as a dormer, then its projection
        /// line and, under the same settings rule as DrawRoom, its depth-2 line.
        /// </summary>
        protected void DrawRoofBevel(Wall wall, bool isCurrent, bool isSelected, bool isHighlight, bool isShadowing)
        {
            if (!wall.RoofBevel.IsAvailable)
                return;
            var availableShapeOnGround = wall.RoofBevel.GetShapeOnGround();
            var color = WallBorderColor;
            var penColor = Color.FromArgb(30, Color.Gray);
            if (isShadowing)
            {
                color = ShadowColor(color);
                penColor = ShadowColor(penColor);
            }
            else if (isHighlight)
            {
                color = ColorSchema.LevelGraphic.HighlightPenColor;
                penColor = Color.FromArgb(50, ColorSchema.LevelGraphic.HighlightFillColor);
            }
            else if (isCurrent || isSelected)
            {
                color = SelectedObjectColor;
                penColor = Color.FromArgb(60, SelectedObjectColor);
            }

            var pen = LineDrawingHelper.Instance.GetPen(wall?.BuildingMaterial?.ContourLineType ?? LineThickness.Normal, this, color, isShadowing);
            var brush = new SolidBrush(penColor);
            DrawShape(availableShapeOnGround, pen, brush);
            DrawRoofBevelProjectionLine(wall);
            if (Get.PritezaSettings.CurrentUserSettings.RoofBevelDepth2MProjectionLineEnabled)
            {
                if (!Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineEnable || Math.Abs(Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineHeight - 2000) > 1)
                {
                    DrawRoofBevelDepth2ProjectionLine(wall);
                }
            }
            pen.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Draws a dashed projection line across the bevel at the tile-view line height H, when
        /// that line is enabled. The front face line is moved along its normal by −(H − wall
        /// height) × tan(bevel angle), because cos(π/2 − a)/sin(π/2 − a) = tan a. It is then
        /// clipped to the bevel's bounding box. Example: H 2000, height 1500, angle π/4 gives −500.
        /// Anti-aliasing is switched on only for high quality and then restored.
        /// </summary>
        public void DrawRoofBevelProjectionLine(Wall wall)
        {
            if (wall == null) return;
            if (!wall.RoofBevel.IsAvailable) return;
            if (!Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineEnable) return;
            var angle = (Math.PI / 2 - wall.RoofBevel.Angle);
            var offset = -(Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineHeight - wall.Height) * Math.Cos(angle) / Math.Sin(angle) * wall.RoofBevel.FrontWallFace.Line.Normal;
            Point2D p1 = wall.RoofBevel.FrontWallFace.Line.P1;
            Point2D p2 = wall.RoofBevel.FrontWallFace.Line.P2;
            var extendedLine = new Line2D(p1 + offset, p2 + offset);
            wall.RoofBevel.GetShapeOnGround().GetBounds().IntersectWithLine(extendedLine, out p1, out p2);
            var smoothingMode = Graphics.SmoothingMode;
            if (Get.PritezaSettings.CurrentUserSettings.VisualizationQuality == GraphicQuality.HighQuality)
            {
                Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }

            DrawDashLine(ProjectionLinePen.Value, p1, p2, false);
            Graphics.SmoothingMode = smoothingMode;
        }

        /// <summary>
        /// Draws a dashed line at Depth2 behind the bevel's front face, clipped to the bevel
        /// bounds. The face angle to the X axis is in degrees, and the line is shifted by Depth2
        /// along (−sin, cos) of it. Example: angle 0 moves it by (0, Depth2). The smoothing mode is
        /// restored afterwards.
        /// </summary>
        public void DrawRoofBevelDepth2ProjectionLine(Wall wall)
        {
            if (wall == null) return;
            if (!wall.RoofBevel.IsAvailable) return;
            var bevelShape = wall.RoofBevel.GetShapeOnGround();
            Point2D p1 = wall.RoofBevel.FrontWallFace.Line.P1;
            Point2D p2 = wall.RoofBevel.FrontWallFace.Line.P2;
            var angle = wall.RoofBevel.FrontWallFace.Line.GetAngle(new StreightLine2D(new Point2D(0, 0), new Point2D(1, 0)));
            var offsetX = wall.RoofBevel.Depth2 * Math.Sin(angle * Math.PI / 180);
            var offsetY = wall.RoofBevel.Depth2 * Math.Cos(angle * Math.PI / 180);
            p1.X -= offsetX;
            p1.Y += offsetY;
            p2.X -= offsetX;
            p2.Y += offsetY;
            var transformedLine = new Line2D(p1, p2);
            bevelShape.GetBounds().IntersectWithLine(transformedLine, out p1, out p2);
            var smoothingMode = Graphics.SmoothingMode;
            if (Get.PritezaSettings.CurrentUserSettings.VisualizationQuality == GraphicQuality.HighQuality)
            {
                Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }

            using (var pen = new Pen(ColorSchema.RoofBevel2MLineColor))
            {
                DrawDashLine(pen, p1, p2, false);
            }
            Graphics.SmoothingMode = smoothingMode;
        }

        /// <summary>
        /// Draws lights in the order given, so later lights cover earlier ones. Nothing is drawn
        /// without a current level or walls. A container's connector is drawn once, when its first
        /// light comes up, in the selected color if that light is current or selected. It is
        /// skipped when that light is hidden.
        /// </summary>
        public void DrawLights(ICollection<Light> sortedLights, LightCollection lights)
        {
            if (Get.CurLevel == null || Get.CurLevel.Walls.Count == 0)
                return;
            var lightContainerList = new List<LightContainer>();
            foreach (var light in sortedLights)
            {
                var current = EnabledDrawRooms && IsCurrent(light);
                var selected = lights.Selected.Contains(light);
                var isHighlight = EnabledDrawRooms && ToolManager.BackObjects.Contains(light) && !DimensionViewMode && HighlightMode;
                if (light.Container != null && !lightContainerList.Contains(light.Container))
                {
                    lightContainerList.Add(light.Container);
                    if (!IsHidden(light))
                        DrawLightConnector(light.Container, current || selected);
                }

                DrawLight(light, current, selected, isHighlight);
            }
        }

        /// <summary>
        /// A chain container is drawn as one straight line from its start to its end. Any other
        /// container type throws NotImplementedException.
        /// </summary>
        void DrawLightConnector(LightContainer container, bool selected)
        {
            switch (container)
            {
                case SimpleChainLightContainer chainLightContainer:
                {
                    using var pen = new Pen(selected ? ColorSchema.SelectedObjectColor : ColorSchema.LevelGraphic.LightColor);
                    DrawLine(pen, chainLightContainer.Start, chainLightContainer.End);
                    break;
                }
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Draws a light unless it is hidden. Portal lights have their own path. Other lights show
        /// their lighting extent only when enabled: a spotlight as its cone shape, any other light
        /// as the ellipse filling that shape's bounds. The icon and disk follow, 2 pixels thick
        /// when current or selected.
        /// </summary>
        protected void DrawLight(Light light, bool current, bool selected, bool highlighted)
        {
            if (IsHidden(light))
                return;
            if (light is PortalLight)
            {
                DrawPortalLight(light, current, selected, highlighted);
            }
            else
            {
                var color = current || selected ? SelectedObjectColor : ColorSchema.LevelGraphic.LightColor;
                var penThickness = current || selected ? 2.0f : 1.0f;
                var enabled = light.IsEnabled;
                if (enabled)
                {
                    using var pen = new Pen(color);
                    var lightingShapeOnGround = light.GetLightingShapeOnGround();
                    if (light is SpotLight)
                    {
                        DrawShape(lightingShapeOnGround, pen);
                    }
                    else
                    {
                        DrawEllipse(lightingShapeOnGround.GetBounds(), pen);
                    }
                }

                DrawLightWithIcon(this, light, light.Location2D, light.Color, enabled, color, penThickness);
            }
        }

        /// <summary>
        /// Fills an ellipse in the light's color at alpha 160, or at
        /// InvisibleLightColorTransparency when not visible. FromArgb replaces the alpha instead of
        /// multiplying it. The icon is drawn on top. A NaN angle becomes the spotlight's own angle,
        /// or 0 for other lights.
        /// </summary>
        public static void DrawLightWithIcon(PritezaGraphic2D g, Light light, Point2D location, Color lightColor, bool visible, Color penColor, float penThickness, double angle = Double.NaN)
        {
            var brushColor = Color.FromArgb(160, lightColor);
            if (!visible)
                brushColor = Color.FromArgb(InvisibleLightColorTransparency, brushColor);
            using (Brush brush = new SolidBrush(brushColor))
            {
                using (var pen = new Pen(penColor, penThickness))
                {
                    var bounds = GetLightShape(light.Width, light.Height, location, g.Scale / g.UnitScale).GetBounds();
                    g.DrawEllipse(bounds, pen, brush);
                }
            }

            if (Double.IsNaN(angle))
                angle = light is SpotLight ? ((SpotLight)light).Angle : 0;

            DrawLightIcon(g, light, location, angle);
        }

        /// <summary>
        /// Fills the portal's aperture floor shape in the light color, at the reduced alpha when
        /// disabled, then adds the direction arrows.
        /// </summary>
        void DrawPortalLight(Light light, bool current, bool selected, bool highlighted)
        {
            var portalLight = (PortalLight)light;
            var brushColor = light.Color;
            var penColor = current || selected ? SelectedObjectColor : ColorSchema.LevelGraphic.LightColor;

            using var pen = new Pen(penColor);

            if (!light.IsEnabled)
            {
                brushColor = Color.FromArgb(InvisibleLightColorTransparency, brushColor);
            }
            using (Brush brush = new SolidBrush(brushColor))
            {
                DrawShape(portalLight.Aperture.ShapeOnGround, pen, brush);
            }

            DrawPortalLightArrows(portalLight);
        }

        /// <summary>
        /// Spreads arrows along the portal width, one per full 200 units and at least one, each at
        /// the center of its share. Example: width 650 gives 3 shares of about 216.7, with arrows
        /// at about 108, 325 and 542. Each arrow starts 100 units off along the base plane normal
        /// and points at the base line.
        /// </summary>
        void DrawPortalLightArrows(PortalLight light)
        {
            var basePoint = light.BasePoint.ToPointXY();
            var v = new Vector2D(light.BasePlane.OrtX.X, light.BasePlane.OrtX.Y);
            int wcnt = (int)light.Width / 200;
            if (wcnt == 0) wcnt = 1;
            var width = wcnt > 0 ? light.Width / wcnt : light.Width;
            for (var index = 0; index < wcnt; ++index)
            {
                var point2 = basePoint + v * width * (index + 0.5);
                DrawLightArrow(this, point2 + v.Normal() * 100, point2, light.IsEnabled);
            }
        }

        /// <summary>
        /// Draws an arrow from p1 to p2, gold when active. The head is a triangle from p2 back to
        /// the midpoint, half as wide as the arrow is long. Example: length 100 gives a base 50
        /// from the tip spanning ±25. High-quality smoothing is used only for the head and then
        /// restored.
        /// </summary>
        public static void DrawLightArrow(PritezaGraphic2D g, Point2D p1, Point2D p2, bool isActive)
        {
            Pen pen = new(isActive ? Color.Gold : Color.LightGray, 2);
            g.DrawLine(pen, p1, p2);
            var middlePoint = Point2D.GetMiddlePoint(p1, p2);
            var normal = new Vector2D(p1, p2).Normal();
            normal.Normalize();
            var quarterLength = p1.Distance(p2) / 4;
            var point2 = middlePoint + normal * quarterLength;
            var point3 = middlePoint - normal * quarterLength;
            var brush = new SolidBrush(pen.Color);
            var smoothingMode = g.Graphics.SmoothingMode;
            g.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            GeneralPath generalPath = new();
            generalPath.MoveTo(p2);
            generalPath.LineTo(point2);
            generalPath.LineTo(point3);
            generalPath.ClosePath();
            g.DrawShape(generalPath, null, brush);
            g.Graphics.SmoothingMode = smoothingMode;
            brush.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// The sun is not drawn while it is being transformed, so only the tool's preview is shown.
        /// </summary>
        public void DrawSun()
        {
            if (Get.Document == null)
                return;
            if (ToolManager.CurrentTransformedObject == Get.Document.Sun)
                return;
            DrawSun(Get.Document.Sun, false);
        }

        /// <summary>
        /// Only a partial environment sky has a floor plan mark. Any other sky draws nothing.
        /// </summary>
        public void DrawEnvironment()
        {
            if (Get.Document == null)
                return;
            if (!(Get.Document.Sky is PartialEnvironment partialEnvironment))
                return;
            DrawPartialEnvironment(partialEnvironment);
        }

        /// <summary>
        /// Draws the partial environment as a segment tangent to the sun trajectory. The radius is
        /// half the trajectory ellipse height. The segment center sits on that circle at −YawAngle
        /// degrees, and its half-length is half the real-world width scaled by radius /
        /// DistanceToCenterPoint. Example: yaw 90 puts the center at (cx, cy − r). Nothing is drawn
        /// unless the trajectory projection is an Ellipse2D.
        /// </summary>
        private void DrawPartialEnvironment(PartialEnvironment environment)
        {
            if (!(SunUtils.GetTrajectoryProjection2D(Get.Document.LandArea) is Ellipse2D trajectory2d))
                return;
            double radius = trajectory2d.Height / 2.0;
            var radiusRatio = radius / PartialEnvironment.DistanceToCenterPoint;
            var halfWidth = environment.GetRealWorldWidth() / 2.0 * radiusRatio;
            double centerX = (float)(radius * Math.Cos(environment.YawAngle * -1f * Math.PI / 180.0)) + trajectory2d.CenterX;
            double centerY = (float)(radius * Math.Sin(environment.YawAngle * -1f * Math.PI / 180.0)) + trajectory2d.CenterY;
            Vector2D v = new(centerX - trajectory2d.CenterX, centerY - trajectory2d.CenterY);
            v.Normalize();
            var normal = v.Normal();
            var point1 = new Point2D(centerX, centerY) + normal * halfWidth;
            var point2 = new Point2D(centerX, centerY) - normal * halfWidth;
            var smoothingMode = Graphics.SmoothingMode;
            using var pen = new Pen(SelectedObjectColor, 2);
            Graphics.SmoothingMode = SmoothingMode.HighQuality;
            DrawLine(pen, new Point2D(point1.X, point1.Y), new Point2D(point2.X, point2.Y));
            Graphics.SmoothingMode = smoothingMode;
        }

        public void DrawSun(Sun sun)
        {
            DrawSun(sun, false);
        }

        /// <summary>
        /// Draws the sun icon on the floor. Nothing is drawn when the icon is missing or when
        /// automatic settings hide the sun. A visible sun first draws the portal sunlight
        /// projections. Gray lines from the trajectory center show north and the azimuth, with the
        /// rounded azimuth labeled between them. A highlight disk sized from the icon bounds goes
        /// under the icon, which is drawn last.
        /// </summary>
        public void DrawSun(Sun sun, bool highlighted)
        {
            var icon = sun.Visible
                ? SunUtils.SunIcon
                : SunUtils.SunOffIcon;
            if (icon == null)
                return;

            if (sun.AutoSettings && !sun.Visible)
                return;

            if (sun.Visible)
                DrawLightsProjections(sun);

            var locationProjectionOnFloor = SunUtils.GetLocationProjection2D(sun);
            var semiSphereRadius = SunUtils.GetTrajectorySemiSphereRadius(sun.Document.LandArea);
            var semiSphereCenter = SunUtils.GetTrajectorySemiSphereCenter(sun.Document.LandArea).ToPointXY();
            var northDirection = new Vector2D(sun.Document.LandArea.NorthDirection.X, sun.Document.LandArea.NorthDirection.Y);
            DrawLine(Pens.Gray, semiSphereCenter, semiSphereCenter + semiSphereRadius * northDirection);
            var rhs = northDirection.Rotate((sun.Azimuth * Math.PI) / 180);
            DrawLine(Pens.Gray, semiSphereCenter, semiSphereCenter + semiSphereRadius * rhs);
            Priteza.Framework.UI.Tools.Transform.LightFaceDimensionHelper.DrawAngle(this, Pens.Gray, Brushes.Gray, Math.Round(sun.Azimuth), semiSphereCenter, northDirection, rhs, 100);
            if (highlighted)
            {
                var bounds2D = SunUtils.GetSunIconBounds();
                using Brush brush = new SolidBrush(TransformedObjectColor);
                DrawEllipse(new Ellipse2D(locationProjectionOnFloor, bounds2D.Width / Scale / 2).GetBounds(), Pens.Gray,
                    brush);
            }

            DrawIcon(icon, locationProjectionOnFloor);
        }

        /// <summary>
        /// For each portal light the portal is drawn, and its sunlit floor patch is filled in
        /// translucent yellow when it is not empty. Other lights are ignored.
        /// </summary>
        void DrawLightsProjections(Sun sun)
        {
            foreach (Light light in sun.Document.Lights)
            {
                var portalLight = light as PortalLight;
                if (portalLight != null)
                {
                    DrawPortalLight(portalLight, false, false, false);
                    var sunlightProjectionOnFloor = SunUtils.CalculateSunlightProjectionOnFloor(portalLight, sun);
                    if (sunlightProjectionOnFloor != null && !sunlightProjectionOnFloor.IsEmpty())
                    {
                        using Brush brush = new SolidBrush(Color.FromArgb(90, Color.Yellow));
                        DrawShape(sunlightProjectionOnFloor, brush);
                    }
                }
            }
        }

        /// <summary>
        /// Outlines the bounds of the sun trajectory projection in gray.
        /// </summary>
        public void DrawSunTrajectory()
        {
            DrawEllipse(
                SunUtils.GetTrajectoryProjection2D(Get.Document.LandArea).GetBounds(),
                Pens.Gray, null);
        }

        /// <summary>
        /// Divides the light's size by the view scale clamped to the range 1 to 8, keeping its
        /// on-screen size limited. Example: scale 0.5 keeps the full size, 4 quarters it, and 20
        /// divides it by 8.
        /// </summary>
        public static Shape GetLightShape(double width, double height, Point2D location, double scale)
        {
            var shapeWidth = width / Math.Min(Math.Max(scale, 1), 8);
            var shapeHeight = height / Math.Min(Math.Max(scale, 1), 8);
            return new Ellipse2D(location.X - shapeWidth / 2, location.Y - shapeHeight / 2,
                shapeWidth, shapeHeight);
        }

        public static void DrawLightIcon(PritezaGraphic2D g, Light light, Point2D p, double angle)
        {
            var lightIcon = GetLightIcon(light);
            DrawLightIcon(g, lightIcon, p, light is SpotLight, angle);
        }

        /// <summary>
        /// Draws an icon centered on p, shrunk by the same clamped scale as GetLightShape.
        /// Spotlight icons are rotated about their center by the angle. In an inverted view the Y
        /// axis is flipped and the angle a becomes 180 − a. Example: 30 becomes 150. A null image
        /// draws nothing.
        /// </summary>
        public static void DrawLightIcon(Graphic2D g, Image image, Point2D p, bool isSpotLight, double angle)
        {
            var scale = g.Scale / g.UnitScale;
            if (image != null)
            {
                var iconWidth = image.Width / Math.Min(Math.Max(scale, 1), 8);
                var iconHeight = image.Height / Math.Min(Math.Max(scale, 1), 8);
                var r = new Rectangle2D(0, 0, iconWidth, iconHeight);
                var areaOnGround = AffineTransform.GetTranslateInstance(p.X - iconWidth / 2, p.Y - iconHeight / 2);
                if (isSpotLight)
                {
                    if (g.Inverted)
                    {
                        areaOnGround.Scale(1, -1);
                        angle -= 180;
                        angle = -angle;
                    }

                    areaOnGround.Rotate((angle * Math.PI) / 180, iconWidth / 2, iconHeight / 2);
                }

                g.DrawImage(image, r, areaOnGround);
            }
        }

        /// <summary>
        /// Loads each of the four icons on first use and keeps them for the process. The spotlight
        /// images are cloned before being turned 180°, so the skin manager's own images stay
        /// unrotated. Spotlights get a spot icon and other lights a point icon, each with on and
        /// off versions by IsEnabled.
        /// </summary>
        public static Image GetLightIcon(Light light)
        {
            if (iconpointlightOn == null)
            {
                iconpointlightOn = Get.SkinManager.GetImageById(@"Lights\PointLight_On_NoCompress.png");
            }
            if (iconpointlightOff == null)
            {
                iconpointlightOff = Get.SkinManager.GetImageById(@"Lights\PointLight_Off_NoCompress.png");
            }
            if (iconspotlightOn == null)
            {
                iconspotlightOn = (Image)Get.SkinManager.GetImageById(@"Lights\SpotLight_ON_NoCompress.png").Clone();
                iconspotlightOn.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            if (iconspotlightOff == null)
            {
                iconspotlightOff = (Image)Get.SkinManager.GetImageById(@"Lights\SpotLight_Off_NoCompress.png").Clone();
                iconspotlightOff.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            if (light is SpotLight)
            {
                if (light.IsEnabled)
                {
                    return iconspotlightOn;
                }
                else
                {
                    return iconspotlightOff;
                }
            }
            else
            {
                if (light.IsEnabled)
                {
                    return iconpointlightOn;
                }
                else
                {
                    return iconpointlightOff;
                }
            }
        }

        /// <summary>
        /// Outlines each back object with the highlight pen and a faint selection fill. The foreach
        /// casts every element to RoomElement, so any other element type throws
        /// InvalidCastException.
        /// </summary>
        public void HighlightSelectedRoomElements(ArrayList backObjects)
        {
            if (backObjects == null)
                return;
            foreach (RoomElement roomElement in backObjects)
            {
                var outlineOnGround = roomElement.GetShapeOnGround();
                DrawShape(outlineOnGround, HighlightPen, SelectionBrush);
            }
        }

        /// <summary>
        /// Same as HighlightSelectedRoomElements, but the elements are cast to Aperture and their
        /// ground shape is used.
        /// </summary>
        public void HighlightSelectedApertures(ArrayList backObjects)
        {
            if (backObjects == null)
                return;
            foreach (Aperture aperture in backObjects)
            {
                var shapeOnGround = aperture.ShapeOnGround;
                DrawShape(shapeOnGround, HighlightPen, SelectionBrush);
            }
        }

        /// <summary>
        /// Repaints each hovered back object after the base highlightings. The type tests run in
        /// order and the first match wins. Walls and wall faces are redrawn highlighted, and a
        /// hovered wall on the current level also redraws its knots. Room objects need a visible
        /// type outside navigation and output, and roof bevels only count in roof mode.
        /// </summary>
        public override void DrawHighlightings()
        {
            base.DrawHighlightings();
            foreach (var backObject in ToolManager.BackObjects)
            {
                if (backObject is Wall wall)
                {
                    if (wall.Level != null)
                    {
                        DrawWall(wall, false, false, true, false);
                        if (!NavigationMode && wall.Level == Get.CurLevel)
                            DrawWallKnots(wall.Level);
                    }
                }
                else if (backObject is WallFace wallFace)
                {
                    var faceWall = wallFace.Wall;
                    if (faceWall.Level != null)
                        DrawWall(faceWall, false, false, true, false);
                }
                else if (backObject is ConstructionFace constructionFace)
                {
                    if (constructionFace.Shape != null && HighlightConstruction)
                    {
                        HighlightCurrentWallFace(constructionFace);

                        if (WorkMode == WorkModes.RoomObject && constructionFace.Construction is Mural)
                            HighlightRoomElement(constructionFace.Construction);
                    }
                }
                else if (backObject is Mural mural)
                    HighlightRoomElement(mural);
                else if (backObject is RoomObject roomObject)
                {
                    if (!NavigationMode && !OutputMode)
                    {
                        if (ActiveDrawingLayers.IsVisibleRoomObjectType(roomObject.SanitaryObject?.GetObjectType(), 1))
                            HighlightRoomElement(roomObject);
                    }
                }
                else if (backObject is Aperture aperture)
                    DrawElementEdgeSelection(aperture, HighlightRoomElementPenColor);
                else if (backObject is RoofBevel roofBevel && WorkMode == WorkModes.Roof)
                    DrawRoofBevelSelection(roofBevel, HighlightRoomElementPenColor);
                else if (backObject is RoofDormer roofDormer)
                    DrawRoofDormerSelection(roofDormer, HighlightRoomElementPenColor);
                else if (backObject is WallKnot knot)
                    DrawWallKnot(knot, false, false, true, false);
                else if (backObject is Socket socket)
                    DrawSocketConnection(socket, true);
                else if (backObject is Sun sun)
                    DrawSun(sun, true);
                else if (backObject is GroupObject groupObject)
                    HighlightRoomElement(groupObject);
                else if (backObject is WallPropertyShape highlight)
                    HighlightDrawWallProperty(highlight);
            }
        }

        /// <summary>
        /// Draws corners on the aperture's bounds in a frame aligned with its owner. Skipped during
        /// a transform. A bevel or dormer owner is replaced by the wall beneath. A wall uses a
        /// rotation by its global angle, a one-sided aperture uses its face's start and direction,
        /// other owners use their matrix, and no owner leaves identity. The area is mapped back
        /// through the inverse, so the bounds and corners form a box turned with the owner.
        /// </summary>
        void DrawElementEdgeSelection(Aperture aperture, Color color)
        {
            if (ToolManager.CurrentTransformedObject != null) return;
            var owner = aperture.Owner as Construction;
            var areaOnGround = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.ApertureFrame) ? aperture.GetOutlineShape() : aperture.ShapeOnGround;
            var transform = new AffineTransform();
            if (owner != null)
            {
                if (owner is RoofBevel)
                    owner = ((RoofBevel)owner).Wall;
                else if (owner is RoofDormer)
                    owner = ((RoofDormer)owner).RoofBevel.Wall;

                if (owner is Wall)
                    transform = AffineTransform.GetRotateInstance(-(((Wall)owner).GlobalAngle * Math.PI) / 180);
                else if (aperture.IsOnesided)
                {
                    var face = aperture.BackAperturableFace ?? aperture.FrontAperturableFace;
                    transform = new AffineTransform();
                    var globalStartPoint = face.GlobalStartPoint;
                    transform.Translate(globalStartPoint.X, globalStartPoint.Y);
                    var faceAngle = face.GlobalDirection.GetAngle(Vector2D.OrtX);
                    transform.Rotate(faceAngle);
                }
                else
                    transform = owner.GetMatrix2D();
            }

            areaOnGround = areaOnGround.CreateTransformedArea(transform.Inverse);
            DrawCorners(areaOnGround.GetBounds(), transform, color);
        }

        /// <summary>
        /// The bevel's ground shape is boxed in its wall's rotated frame, so the corners line up
        /// with the wall. Skipped while an object is transformed.
        /// </summary>
        void DrawRoofBevelSelection(RoofBevel roofBevel, Color color)
        {
            if (ToolManager.CurrentTransformedObject != null)
                return;
            var transform = AffineTransform.GetRotateInstance(-(roofBevel.Wall.GlobalAngle * Math.PI) / 180);
            var areaOnGround = roofBevel.GetShapeOnGround();
            areaOnGround = areaOnGround.CreateTransformedArea(transform.Inverse);
            DrawCorners(areaOnGround.GetBounds(), transform, color);
        }

        /// <summary>
        /// Same as DrawRoofDormerSelection's bevel counterpart, using the wall under the dormer's
        /// bevel.
        /// </summary>
        void DrawRoofDormerSelection(RoofDormer roofDormer, Color color)
        {
            if (ToolManager.CurrentTransformedObject != null)
                return;
            var transform = AffineTransform.GetRotateInstance(-(roofDormer.RoofBevel.Wall.GlobalAngle * Math.PI) / 180);
            var areaOnGround = roofDormer.GetShapeOnGround();
            areaOnGround = areaOnGround.CreateTransformedArea(transform.Inverse);
            DrawCorners(areaOnGround.GetBounds(), transform, color);
        }

        /// <summary>
        /// The shared pen's width is set before each use, because other highlight paths change it.
        /// </summary>
        void HighlightCurrentWallFace(ConstructionFace wallFace)
        {
            HighlightWallFacePen.Width = HighlightWallFacePenWidth;
            HighlightFace(HighlightWallFacePen, wallFace);
        }

        void HighlightFace(Pen pen, ConstructionFace face)
        {
            DrawFaceShape(pen, face);
            HighlightSlaveFaces(pen, face);
        }

        /// <summary>
        /// Copies the face shape so the construction's matrix is not applied to the stored shape.
        /// Shapes that are not ShapePart draw nothing. Aperturable flat faces are drawn with their
        /// holes.
        /// </summary>
        void DrawFaceShape(Pen pen, ConstructionFace face)
        {
            var shape = ((ICloneableShape)face.Shape).Copy() as ShapePart;
            if (shape == null) return;
            shape.ApplyTransformation(face.Construction.GetMatrix2D());
            var iAperturable = face.Construction as IAperturable;
            if (iAperturable != null && !(face.Surface is CurvedSurface))
            {
                DrawApertureHoles(iAperturable, (Shape)shape, pen);
                return;
            }
            DrawShape((Shape)shape, pen, null);
        }

        /// <summary>
        /// Also outlines faces whose regions are slaves of this face's main region, as long as they
        /// belong to murals. A null face or missing main region draws nothing.
        /// </summary>
        void HighlightSlaveFaces(Pen pen, ConstructionFace face)
        {
            if (face == null || face.Surface.MainRegion == null) return;
            foreach (MainRegion slaveRegion in face.Surface.MainRegion.Slaves)
            {
                if (slaveRegion != null && slaveRegion.Surface.Face != null && slaveRegion.Surface.Face.Construction is Mural)
                    DrawFaceShape(pen, slaveRegion.Surface.Face);
            }
        }

        /// <summary>
        /// Draws room objects of visible types, filtered by view height when
        /// IsObjectsFilteringEnabled holds. When the accessibility mode and working area layer
        /// allow it, a dashed wheelchair access area is drawn under each object first.
        /// </summary>
        public void DrawRoomObjects(Room room)
        {
            var solidBrush = new SolidBrush(Color.FromArgb(50, Color.Yellow));
            var pen = new Pen(Color.FromArgb(150, Color.Gray)) { DashStyle = DashStyle.Dash };
            foreach (var roomObject1 in IsObjectsFilteringEnabled() ? OutputShell.GetVisibleRoomObjectsOnFloor(room) : room.RoomObjects)
            {
                if (ActiveDrawingLayers.IsVisibleRoomObjectType(roomObject1.SanitaryObject?.GetObjectType(), 1))
                {
                    if (Priteza.Framework.Settings.ViewDrawingConfiguration.IsAvailableModeForSanitaryAccessibilityArea && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.SanitaryEquipmentWorkingArea))
                    {
                        var wheelchairAccessArea = SanitarySizeHelper.GetWheelchairAccessArea(roomObject1);
                        DrawShape(wheelchairAccessArea, pen, solidBrush);
                    }

                    var isHighlighted = EnabledDrawRooms && ToolManager.BackObjects.Contains(roomObject1) &&
                                !DimensionViewMode && HighlightMode;
                    var hasShadowing = IsShadowingObject(roomObject1);
                    DrawRoomObject(roomObject1, false, false, isHighlighted, hasShadowing);
                }
            }
        }

        /// <summary>
        /// Output always filters. Otherwise filtering needs HideObjectsByViewHeight and one of the
        /// kitchen, room object or SaniFast work modes.
        /// </summary>
        bool IsObjectsFilteringEnabled()
        {
            if (OutputMode)
                return true;
            if (!OutputShell.HideObjectsByViewHeight)
                return false;
            var workMode = Get.UIManager.WorkMode;
            if (workMode == WorkModes.Kitchen)
                return true;
            if (workMode == WorkModes.RoomObject)
                return true;
            return workMode == WorkModes.SaniFast;
        }

        /// <summary>
        /// Draws a surface's tiled and textured regions, and under ceilings the regions of shower
        /// drain groups. With clipToSurfaceMainRegion the drawing goes into a temporary bitmap the
        /// size of the main region bounds, with fast rendering and a translation putting the bounds
        /// corner at pixel (0,0). The original Graphics is then restored and the bitmap is drawn at
        /// that corner's device position.
        /// </summary>
        protected void DrawSurfaceTechnicalRegions(Surface surface, bool outputMode, Room room1, bool drawTiles, bool drawPattern, bool drawOutline, bool drawTexture, bool skipDrawConditions, bool clipToSurfaceMainRegion)
        {
            var graphics1 = Graphics;
            Bitmap bitmap = null;
            var rectangle2D = Rectangle2D.Empty;
            Matrix matrix = new();
            var isCeiling = surface.Type == SurfaceType.Ceil;
            if (clipToSurfaceMainRegion)
            {
                rectangle2D = surface.MainRegion.Area.GetBounds();

                bitmap = new Bitmap((int)(rectangle2D.Width * Scale), (int)(rectangle2D.Height * Scale));
                Graphics = System.Drawing.Graphics.FromImage(bitmap);
                Graphics.CompositingQuality = CompositingQuality.HighSpeed;
                Graphics.InterpolationMode = InterpolationMode.Low;
                Graphics.SmoothingMode = SmoothingMode.HighSpeed;

                var pointArray = new PointF[1];
                pointArray[0] = new PointF((float)rectangle2D.X, (float)rectangle2D.Y);
                Matrix.TransformPoints(pointArray);
                matrix.Translate((int)-pointArray[0].X, (int)-pointArray[0].Y);
                Graphics.MultiplyTransform(matrix);
            }

            var color1 = TileBorderColor;
            using (var pen = new Pen(outputMode ? Color.Black : color1))
            {
                pen.Alignment = PenAlignment.Inset;
                foreach (Region subRegion in ((ContainerRegion)surface.MainRegion).RegionsInHiererhy)
                {
                    var positive = subRegion is TiledRegion;
                    var negative = subRegion is TexturedRegion;
                    if (positive || negative)
                    {
                        DrawRoomFaceRegion(pen, subRegion, outputMode, drawTiles, drawPattern, drawOutline, drawTexture, skipDrawConditions, null, null);
                    }
                    else if (isCeiling && subRegion is RoomObjectConnectionRegion)
                    {
                        // Under a ceiling, a connection region whose room object is its shower
                        // drain group's cut object draws all of that group's surface regions,
                        // projected onto the ceiling plane.
                        var roomObjectConnectionRegion = (RoomObjectConnectionRegion)subRegion;
                        var showerDrainGroup = roomObjectConnectionRegion.RoomObject?.Group as ShowerDrainGroup;
                        if (showerDrainGroup != null && showerDrainGroup.CutObject == roomObjectConnectionRegion.RoomObject)
                        {
                            var plane = ((PlaneSurface)surface).Plane;
                            foreach (var groupSurface in showerDrainGroup.GetSurfaces())
                            {
                                foreach (Region region in ((ContainerRegion)groupSurface.MainRegion).RegionsInHiererhy)
                                {
                                    DrawRoomFaceRegion(pen, region, outputMode, drawTiles, drawPattern, drawOutline, drawTexture, skipDrawConditions, plane, groupSurface);
                                }
                            }
                        }
                    }
                }
            }

            if (clipToSurfaceMainRegion)
            {
                Graphics = graphics1;
                var pointArray = new PointF[1];
                pointArray[0] = new PointF((float)rectangle2D.X, (float)rectangle2D.Y);
                Matrix.TransformPoints(pointArray);
                Graphics.DrawImage(bitmap, new Rectangle(new Point((int)pointArray[0].X, (int)pointArray[0].Y),
                    new Size((int)(rectangle2D.Width * Scale), (int)(rectangle2D.Height * Scale))));
            }
        }

        /// <summary>
        /// Draws one region. Tiled regions are shown as tile patterns in output, as tile outlines
        /// with optional cut-part colors, or as a plain outline. Textured regions are shown as a
        /// texture fill in output or as an outline, and only when drawOutline is set. The
        /// WallBackSide layer adds a dashed copy. With a plane and surface, areas are first
        /// projected onto the plane.
        /// </summary>
        private void DrawRoomFaceRegion(Pen pen, Region subregion, bool outputMode, bool drawTiles, bool drawPattern, bool drawOutline, bool drawTexture, bool skipDrawConditions, Plane surfacePlane = null, Surface surface = null)
        {
            var positive = subregion is TiledRegion;
            var negative = subregion is TexturedRegion;
            if (!negative && !positive)
            {
                return;
            }
            Area area = subregion.Area;
            if (surfacePlane != null && surface != null)
            {
                area = surfacePlane.Project2(area, surface);
            }

            if (positive)
            {
                // Without tiles, in output with patterns and without skip conditions, only the
                // tile pattern is drawn, using the construction matrix when a surface is given.
                if (!drawTiles & outputMode & drawPattern && !skipDrawConditions)
                {
                    var parentMatrix = new AffineTransform();
                    if (surface != null)
                    {
                        parentMatrix = surface.Construction.GetMatrix2D();
                    }
                    DrawTileRegions((TiledRegion)subregion, parentMatrix, Inverted, false, false, surfacePlane, surface);
                }
                else if (drawTiles)
                {
                    var drawSegmentFill = outputMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RegionSegmentFill);
                    var drawSegmentBorder = outputMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RegionSegmentBorder);

                    TiledRegion currentTiledRegion = (TiledRegion)subregion;
                    if (outputMode & drawPattern && !skipDrawConditions)
                    {
                        var t = new AffineTransform();
                        if (surface != null)
                        {
                            t = surface.Construction.GetMatrix2D();
                        }
                        DrawTileRegions(currentTiledRegion, t, Inverted, false, true, surfacePlane, surface);
                    }
                    else
                    {
                        foreach (TileRegion tileRegion in currentTiledRegion.TileRegions)
                        {
                            var color = Color.Empty;
                            var color2 = Color.Empty;
                            // With the segment fill or border layers on in output, each tile's cut
                            // part selects a border color and, for fill, a fill color from the
                            // database.
                            if (drawSegmentFill | drawSegmentBorder)
                            {
                                var cutPart = tileRegion.GetCutPart();
                                color = GetTileCutPartBorderColorFromDB(cutPart);
                                if (drawSegmentFill)
                                    color2 = GetTileCutPartFillColorFromDB(cutPart);
                            }

                            var seperatorLineArea = tileRegion.Area;
                            if (surfacePlane != null && surface != null)
                            {
                                seperatorLineArea = surfacePlane.Project2(tileRegion.Area, surface);
                            }

                            // Tiles whose area has no MoveTo segments have no outline and are
                            // skipped.
                            if (seperatorLineArea.GetMoveToQuantity() > 0)
                            {
                                if (color.IsEmpty)
                                {
                                    DrawShape(seperatorLineArea, pen, null);
                                }
                                else
                                {
                                    using (var pen2 = new Pen(color, pen.Width))
                                    {
                                        if (color2.IsEmpty)
                                        {
                                            DrawShape(seperatorLineArea, pen2, null);
                                        }
                                        else
                                        {
                                            using (var brush = new SolidBrush(color2))
                                            {
                                                DrawShape(seperatorLineArea, pen2, brush);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (drawOutline)
                {
                    DrawShape(area, pen, null);
                }

                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.WallBackSide))
                {
                    DrawWallBackSideShape(area);
                }
            }
            else if (negative && drawOutline)
            {
                // A texture fill needs output mode, drawTexture, no skip conditions and a textured
                // material. A null brush returns before the back side outline is drawn.
                if (!skipDrawConditions && drawTexture && OutputMode)
                {
                    TexturedRegion texturedRegion = (TexturedRegion)subregion;
                    if (texturedRegion.Material.HasTexture)
                    {
                        Brush brush = CreateTexturedRegionBrush(texturedRegion, new AffineTransform(), Inverted, false, Matrix);
                        if (brush == null) return;
                        DrawShape(area, pen, brush);
                    }
                }
                else
                {
                    DrawShape(area, pen, null);
                }
                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.WallBackSide))
                {
                    DrawWallBackSideShape(area);
                }
            }
        }

        /// <summary>
        /// Draws the outline of a region that lies on the back side of a wall as a dashed line,
        /// the way hidden edges are shown.
        /// </summary>
        private void DrawWallBackSideShape(Shape area)
        {
            using (var pen = new Pen(TileBorderColor))
            {
                DrawDashedShape(area, pen);
            }
        }

        /// <summary>
        /// Outlines the room's floor area in gray. DrawRoomElements calls it only in interactive
        /// views.
        /// </summary>
        protected void DrawRoomFace(Room room)
        {
            DrawShape(room.Floor.Area, Pens.Gray, null);
        }

        /// <summary>
        /// Draws an impact's type image in its local frame, centered horizontally and starting at
        /// half the impact height. The pixel size times Dpi/96 is divided by Scale in print
        /// preview, or else by UnitScale × InnerScale. Example: 32 pixels at 96 dpi with a divisor
        /// of 0.1 gives 320 model units. Types without an image draw nothing.
        /// </summary>
        public void DrawImpactImage(Impact impact, bool isCurrent)
        {
            var impactImage = ImpactConstructor.GetImpactImage(impact.Type);
            if (impactImage == null)
                return;
            var transform = impact.GetMatrix2D();
            var dpiFactor = Dpi / 96f;
            var screenScale = UnitScale * InnerScale;
            var imageWidth = impactImage.Width * dpiFactor / (PrintPreviewMode ? Scale : screenScale);
            var imageHeight = impactImage.Height * dpiFactor / (PrintPreviewMode ? Scale : screenScale);
            transform.Translate(impact.Width / 2 - imageWidth / 2, impact.Height / 2);
            Rectangle2D imageBounds = new(0, 0, imageWidth, imageHeight);
            DrawImage(impactImage, imageBounds, transform);
        }
    }
}
