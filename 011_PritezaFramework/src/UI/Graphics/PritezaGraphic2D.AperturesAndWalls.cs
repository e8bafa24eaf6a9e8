/*
 * Draws walls and their openings in the 2D plan. DrawWall cuts each aperture's ground footprint
 * out of the wall shape, then fills and outlines the result in one of several ways: for output or
 * print, for navigation, while walls are being drawn, or in the normal view. DrawApertureHoles
 * breaks face lines where openings cut through them, and DrawStandardApertureSegments draws door
 * and window swings as lines and bezier arcs. DrawWallFaces and DrawApertures walk a room, work
 * out the current and highlight flags from the work mode and ToolManager.BackObjects, and delegate
 * to DrawWall and DrawAperture. The highlight pen and brush are static lazy caches shared by all
 * instances, and InvalidateDrawingResources resets them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using I2D = Priteza.Datamodel.Architect.IAperturable;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;

namespace Priteza.Framework.UI.Graphics
{
    /// <summary>
    /// Graphik pro 2D vykreslování výkresu
    /// </summary>
    public partial class PritezaGraphic2D : Graphic2D
    {
        /// <summary>
        /// Přepočítá pozici podkresu v prostoru podle pozice aperture a transformace
        /// </summary>
        /// <param name="ap"></param>
        /// <param name="regionInView"></param>
        /// <returns></returns>
        private static AffineTransform GetPositionedRegionTransform(Aperture ap, RegionInView regionInView)
        {
            // Stays null when no half of the aperture lies on the region's face, and the caller
            // then receives null. If several halves match, each match overwrites the matrix, so
            // the last one wins.
            AffineTransform matrix = null;
            Surface surface = regionInView.Region.Surface;
            ConstructionFace parentFace = surface.Face;

            foreach (HalfAperture half in ap.Halfs)
            {
                ConstructionFace face = parentFace;
                // A half on a slave surface never equals the parent face directly, so the matching
                // slave of the parent's main region supplies the face to compare against instead.
                if (!half.Face.Surface.MainRegion.IsMaster)
                {
                    foreach (MainRegion reg in parentFace.Surface.MainRegion.Slaves)
                    {
                        if (reg.Surface == half.Face.Surface)
                        {
                            face = reg.Surface.Face;
                            break;
                        }
                    }
                }

                if (half.Face == face)
                {
                    // Projects the top face's main region area onto the region's surface. The
                    // bottom face is tried next, either when there is no top face or when the
                    // projection yields null.
                    Area projectArea = half.TopFace != null ? surface.Project(half.TopFace.Surface.MainRegion.Area, half.TopFace.Surface, true) : null;

                    if (projectArea == null)
                    {
                        projectArea = half.BottomFace != null ? surface.Project(half.BottomFace.Surface.MainRegion.Area, half.BottomFace.Surface, true) : null;
                    }

                    // Cloned so that the translation below leaves the region's own view matrix
                    // unchanged.
                    matrix = regionInView.Matrix.Clone() as AffineTransform;
                    if (projectArea != null)
                    {
                        Rectangle2D bounds = projectArea.GetBounds();
                        // Shifts the origin to the top-left corner of the projected bounds; with
                        // no projection the untranslated clone is returned.
                        matrix.Translate(bounds.X, bounds.Y);
                    }
                }

            }

            return matrix;
        }


        /// <summary>
        /// Renders the image into a new bitmap sized to the shape, with width and height truncated
        /// to int. The image is stretched 5 units wider and taller than the bitmap, so its last
        /// strip on the right and bottom falls outside and is cropped.
        /// </summary>
        private static Image CreateMirroredImage(Image image, RectangularShape shape)
        {
            Bitmap mirroredImage = new Bitmap((int)shape.Width, (int)shape.Height);
            System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(mirroredImage);

            graph.DrawImage(image, 0, 0, (float)shape.Width + 5, (float)shape.Height + 5);
            // The Graphics object is released once the single draw call is done; the bitmap itself
            // goes to the caller.
            graph.Dispose();
            return mirroredImage;
        }

        /// <summary>
        /// Nakreslí otevírání aperture do aktuálního výkresu
        /// </summary>
        /// <param name="a">Dílo kterého chceme vykreslit</param>
        protected void DrawStandardApertureSegments(StandardAperture a, bool OutputMode_ = true)
        {

            // Nothing is drawn for a null aperture, for one with no opening or hinge direction, or
            // for one whose front face lies on a curved surface.
            if (a == null || a.OpeningDirection == OpeningDirections.none
                || a.HingesDirection == HingesDirections.none || a.FrontAperturableFace.Surface is CurvedSurface )
                return;

            // Read once per call; it decides whether the extra thickness arc is drawn at the end
            // of each loop pass.
            bool segmentThickness = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.SegmentThickness);

            Pen pen = new Pen(OpeningApertureColor);

            // Each tuple supplies panel1, fix, panel2 and a segment point, and the segment point
            // may be NaN.
            foreach (var tOpening in a.GetOpeningContourPoints())
            {
                Point2D panel1, fix, panel2, segmentPoint;
                panel1 = tOpening.Item1;
                fix = tOpening.Item2;
                panel2 = tOpening.Item3;
                segmentPoint = tOpening.Item4;

                bool needArc = true;

                // For an outward-opening aperture in a wall, the full arc is replaced by a
                // shortened swing. This happens in output mode, or whenever the caller passes
                // false; the parameter defaults to true, so a default call depends only on
                // OutputMode.
                if (a.OpeningDirection == OpeningDirections.ToOutside && a.Owner is Wall)
                {
                    if (OutputMode || !OutputMode_)
                    {
                        needArc = false;
                    }
                }


                if (needArc)
                {
                    // Full swing: a straight leaf from panel1 to panel2, plus a bezier arc from
                    // panel1 to panel2 through fix.
                    DrawLine(pen, panel1, panel2);

                    drawBezierSegment(pen, panel1, fix, panel2);
                }
                else
                {
                    // height is the panel1 to panel2 distance, taken before normalizing; both
                    // vectors become unit directions.
                    Vector2D baseVector = new Vector2D(panel1, panel2);
                    double height = baseVector.Length();
                    baseVector.Normalize();

                    Vector2D cathetusVector = new Vector2D(panel1, fix);
                    cathetusVector.Normalize();

                
                    double l = OpeningSwingOffset;
                    // The end point moves OpeningSwingOffset along the base direction and
                    // sqrt(height² − l²) along the panel1 to fix direction. Example: height 800
                    // and l 100 give 793.7 and 100; when the two directions are perpendicular, the
                    // point stays 800 from panel1. A height below 100 makes the root NaN.
                    Point2D panel1Projection = (panel1 + (Math.Sqrt(height * height - l * l) * cathetusVector + l * baseVector));

                    DrawLine(pen, panel1, panel1Projection);

                    drawBezierSegment(pen, panel1, fix, panel1Projection);
                }



                Line2D line = new Line2D(a.BackAperturableFace.GlobalStartPoint, a.BackAperturableFace.GlobalEndPoint);
                Line2D sameSideLine = new Line2D(a.FrontAperturableFace.GlobalStartPoint, a.FrontAperturableFace.GlobalEndPoint);

                double distBack = line.GetDistanceFromPoint(panel1);
                double distFront = sameSideLine.GetDistanceFromPoint(panel1);

                // Uses whichever aperture face line, back or front, lies nearer to panel1, so the
                // connecting lines go to the side the swing is drawn on.
                Line2D sameSideLineUsable = (distBack < distFront) ? line : sameSideLine;

                Point2D panel1ProjectionToGlobal = sameSideLineUsable.GetProjection(panel1);
                // Connects panel1 and fix to their foot points on the chosen face line.
                DrawLine(pen, panel1, panel1ProjectionToGlobal);

                Point2D panel2ProjectionToGlobal = sameSideLineUsable.GetProjection(fix);
                DrawLine(pen, fix, panel2ProjectionToGlobal);

                // The extra arc through the segment point needs the SegmentThickness layer, a real
                // (non-NaN) point and the full-arc mode.
                if (segmentThickness && !segmentPoint.IsNaN() && needArc)
                {
                    drawBezierSegment(pen, panel1, panel2, segmentPoint);
                }
            }

        }

        /// <summary>
        /// Length in drawing units that the shortened swing moves along the base direction.
        /// </summary>
        private double OpeningSwingOffset
        {
            get
            {
                return 100;
            }
        }


        /// <summary>
        /// Returns up to two points placed 100 units along the normal of the base plane's X axis,
        /// one from each inner start or end point that is not NaN. The list stays empty for a null
        /// aperture and for any aperture that is not SwungAround. It also stays empty for a
        /// standard or constructive aperture that does not open ToOutside; a SwungAround aperture
        /// of any other type passes these checks.
        /// </summary>
        public List<Point2D> GetApertureOpeningPoints(Aperture ap)
        {
            List<Point2D> points = new List<Point2D>();
            if (ap == null)
                return points;
            if (ap.OpeningType != OpeningType.SwungAround)
                return points;
            if ((ap is StandardAperture) &&
                ((StandardAperture)ap).OpeningDirection != OpeningDirections.ToOutside)
                return points;
            if ((ap is ConstructiveAperture) &&
                ((ConstructiveAperture)ap).OpeningDirection != OpeningDirections.ToOutside)
                return points;

            Vector2D normalVect = new Vector2D(ap.BasePlane.OrtX.X, ap.BasePlane.OrtX.Y).Normal();

            if (!ap.InnerStartPoint.IsNaN())
                points.Add(ap.InnerStartPoint + 100 * normalVect);
            if (!ap.InnerEndPoint.IsNaN())
                points.Add(ap.InnerEndPoint + 100 * normalVect);

            return points;
        }


        /// <summary>
        /// Vykreslí stěny v daném room
        /// </summary>
        /// <param name="room"></param>
        public void DrawWallFaces(Room room)
        {
            foreach (WallFace face in room.WallFaces)
            {
                // A face is highlighted only when it is among the tool's back objects, dimension
                // view mode is off and HighlightMode is on. It is never drawn as current or
                // selected from here.
                bool b = ToolManager.BackObjects.Contains(face) && !this.DimensionViewMode && HighlightMode;
                DrawWallFace(face, false, false, b);
            } 
        }

        protected void DrawWallFace(WallFace a, bool isCurrent, bool isSelected, bool isHighlight)
        {
            // The whole owning wall is drawn first, so the dashed face outline drawn afterwards
            // sits on top of it.
            this.DrawWall(a.Wall, isCurrent, isSelected, isHighlight, IsShadowingObject(a.Wall));
            if (isHighlight)
            {
                if (ToolManager.BackObjects.Contains(a))
                {
                    Pen pen = HighlightWallFacePen;
                    // The pen is a shared static, so its width is set again before every use from
                    // the current scale.
                    pen.Width = this.HighlightWallFacePenWidth;

                    this.DrawShape(a.Shape, pen, null);
                }
               
            }
        }

        /// <summary>
        /// Vykreslí obrysy děr
        /// </summary>
        /// <param name="aperturable"></param>
        /// <param name="faceShape"></param>
        /// <param name="pen"></param>
        protected void DrawApertureHoles(I2D aperturable, Shape faceShape, Pen pen)
        {
            // The first line produced from the face shape serves as the reference line that the
            // aperture gaps are measured against.
            var lines = ShapeTools.CreateLinesFromShape(faceShape, null, 1);
            var shortIndent = lines[0];
            var apertureSegments = new List<Tuple<Point2D, Point2D>>();

            foreach (var aperture in aperturable.Apertures)
            {
                // Only apertures with both an outer and an inner start point take part.
                if (!aperture.OuterStartPoint.IsNaN())
                {
                    if (!aperture.InnerStartPoint.IsNaN())
                    {
                        var distOuter = shortIndent.GetDistanceFromPoint(aperture.OuterStartPoint);
                        var distInner = shortIndent.GetDistanceFromPoint(aperture.InnerStartPoint);

                        // NaN distances count as 0, which lets that aperture pass the on-line test
                        // below.
                        if (Util.Util.IsNan(distOuter))
                        {
                            distOuter = 0;
                        }
                        if (Util.Util.IsNan(distInner))
                        {
                            distInner = 0;
                        }
                        // Math.Round(d) > 1e-27 means d rounds to at least 1, so an aperture is
                        // kept when either start point rounds to distance 0, that is within about
                        // half a unit of the line. Example: outer 0.3 and inner 250 is kept; outer
                        // 0.6 and inner 250 is skipped.
                        if (!(Math.Round(distOuter) > 1e-27) || !(Math.Round(distInner) > 1e-27))
                        {
                            Point2D pFrom, pTo;
                            // The gap comes from the edge nearer the reference line: the outer
                            // start and end if the outer point is closer, otherwise the inner
                            // ones.
                            if (distOuter < distInner)
                            {
                                pFrom = aperture.OuterStartPoint;
                                pTo = aperture.OuterEndPoint;
                            }
                            else
                            {
                                pFrom = aperture.InnerStartPoint;
                                pTo = aperture.InnerEndPoint;
                            }

                            apertureSegments.Add(new Tuple<Point2D, Point2D>(pFrom, pTo));
                        }
                    }
                }
            }

            // Builds the lines to draw from the reference line and the collected gap segments.
            var lineCollection = LineTools.GetLinesFromLine(shortIndent, apertureSegments);

            // When that produces nothing, every line of the face shape is drawn instead, so the
            // face never disappears.
            if (!lineCollection.Any())
            {
                lineCollection.AddRange(lines);
            }

            foreach (var line in lineCollection)
            {
                DrawLine(pen, line);
            }
        }
     
        /// <summary>
        /// True in the apertures work mode, where the current and highlighted apertures are marked.
        /// </summary>
        protected static bool IsEditRoomAperturesMode => (WorkMode & WorkModes.Aperture) == WorkModes.Aperture;

        /// <summary>
        /// True while walls are being drawn: the walls work mode with a drawing tool active.
        /// </summary>
        protected static bool IsWallDrawingMode => WorkMode == WorkModes.Walls && UIManager.GetActive2DTool() is Tool tool && (tool.Mode & ToolModes.Draw) == ToolModes.Draw;

        /// <summary>
        /// Vykreslí otvory v místnosti <paramref name="room"/>.
        /// </summary>
        /// <param name="room">Místnost.</param>
        /// <param name="highlight">Zda se má zvýraznit aktuální otvor.</param>
        public void DrawApertures(Room room, bool highlight, bool skipFloorApertures = false, bool skipCeilApertures = true)
        {
            var halfApertures = room.GetHalfsApertures();

            foreach (var ha in halfApertures)
            {
                Aperture ap = ha.Aperture;
                // Apertures owned by a roof bevel, or by a dormer whose mounting height is more
                // than 1 in magnitude, are left to the projection path.
                if (ap.Owner is RoofBevel || ((ap.Owner is RoofDormer) && Math.Abs(((RoofDormer)ap.Owner).MountingHeight) > 1))
                {
                    // potrebujeme vzdy dane otvory promitat: proto nic nedelej
                    continue;
                }       

                // By default floor apertures are drawn and ceiling apertures are skipped.
                if (skipFloorApertures && ap.Owner is RoomFloor)
                	continue;
                
                if (skipCeilApertures && ap.Owner is RoomCeil)
                    continue;
                
                // The current aperture is marked only in the apertures work mode, and only when
                // the caller asks for highlighting and this is the level's current aperture.
                bool isCurApert = IsEditRoomAperturesMode && ap == room.Level.CurrentAperture && highlight;
                // Evaluates to false in both branches, so DrawAperture always receives false for
                // this flag.
                bool isCurSymApert = IsEditRoomAperturesMode ? false : false;
                // Hover highlighting also needs the apertures work mode, the aperture among the
                // back objects and HighlightMode on.
                bool isHighligtObj = IsEditRoomAperturesMode && ToolManager.BackObjects.Contains(ap) && HighlightMode;

                DrawAperture(ap, isCurApert, isCurSymApert, isHighligtObj, IsShadowingObject(ap));
            }
        }
        
        /// <summary>
        /// Lazily built, static caches shared by every PritezaGraphic2D instance. They are rebuilt
        /// from the current ColorSchema after InvalidateDrawingResources nulls them.
        /// </summary>
        private static SolidBrush highlightWallFacePenBrush;
        private static Pen highlightWallFacePen;

        private static SolidBrush HighlightWallFacePenBrush
        {
            get
            {
                if (highlightWallFacePenBrush == null)
                {
                    // The highlight fill colour with alpha 60 of 255, so the wall beneath stays
                    // visible.
                    highlightWallFacePenBrush = new SolidBrush(Color.FromArgb(60, ColorSchema.LevelGraphic.HighlightFillColor));
                }

                return highlightWallFacePenBrush;
            }
        }

        protected static Pen HighlightWallFacePen
        {
            get
            {
                if (highlightWallFacePen == null)
                {
                    // Created with width 3 and a dashed centred stroke; callers overwrite the
                    // width from HighlightWallFacePenWidth before drawing.
                    highlightWallFacePen = new Pen(ColorSchema.LevelGraphic.HighlightFacePenColor, 3)
                    {
                        Alignment = PenAlignment.Center,
                        DashStyle = DashStyle.Dash
                    };
                }
                
                return highlightWallFacePen;
            }
        }

        /// <summary>
        /// One unit thicker than the scaled normal line, with a floor of 3. Example: a scaled width
        /// of 2 returns 3, and 4 returns 5.
        /// </summary>
        protected float HighlightWallFacePenWidth
        {
            get
            {
                float penWidth = LineDrawingHelper.Instance.GetScaledLineThickness(LineThickness.Normal, this);
                if (penWidth < 3f)
                {
                    return 3f;
                }
                return penWidth + 1;
            }
        }

        /// <summary>
        /// Forces the next access of the highlight pen and brush to create them again with the
        /// current colour schema.
        /// </summary>
        public static void InvalidateDrawingResources()
        {
            highlightWallFacePen = null;
            highlightWallFacePenBrush = null;
        }

        /// <summary>
        /// Vykresli daný wall      
        /// </summary>
        /// <param name="wall">Wall, který chceme vykreslit.</param>
        /// <param name="isCurrent">Indikuje, jestli je wall aktuální.</param>
        /// <param name="isSelected">Indikuje, jestli je wall označený.</param>
        /// <param name="isHighlight">Indikuje, jestli je zobrazen highlight material.</param>
        public virtual void DrawWall(Wall wall, bool isCurrent, bool isSelected, bool isHighlight, bool isShadowing)
        {
            // Saved so that every switch back to default quality restores the system quality
            // setting as it was.
            bool uSQS = UseSystemQualitySetting;
            double angle = wall.GlobalAngle;
            // High quality drawing is switched on around the outlines only at Default quality and
            // only for walls that are not axis-aligned. Example: a 45° wall qualifies, while a 90°
            // wall keeps its crisp default rendering.
            bool availableForQuality = Quality == GraphicQuality.Default && angle != 0 &&
                                       angle != 90 && angle != 180 && angle != 270;

            Shape wallShape = wall.GetShapeOnGround();
            Area wallArea = new Area(wallShape);
            // Includes roof apertures as well as the wall's own, so both are cut out of the fill.
            ApertureCollection apertures = FacesHelper.GetAperturesIncludingRoof(wall);

            // In navigation mode no footprints are subtracted and the wall is drawn solid.
            if (!NavigationMode)
            {
                // While an ApertureOnFloor is being edited, the current aperture's stored
                // footprint is skipped. The tool's live shape is cut out below instead, so the
                // hole follows the drag.
                bool editingApertureOnFloor = Get.UIManager.GetActiveToolMode().HasFlag(ToolModes.Edit) && ToolManager.CurrentTransformedObject is ApertureOnFloor;

                foreach (Aperture aperture in apertures)
                {
                    if (editingApertureOnFloor && aperture == Get.CurAperture)
                    {
                        continue;
                    }

                    Area apertureFront = aperture.ShapeOnGround.Clone() as Area;
                    double distance = Math.Round(aperture.Distance);
                    // Applies to straight walls only (Radius is NaN). An aperture touching the
                    // start (rounded distance ≤ 0) or reaching the end is not scaled. Example:
                    // length 500, distance 420 and width 80 give 500 ≥ 500, so the aperture is not
                    // scaled.
                    bool skipAperture = double.IsNaN(wall.Radius) && (distance <= 0 || (distance + aperture.Width) >= wall.Length);
                    // Compares the wall material's contour line type with the default aperture
                    // line type by enum order. When the wall's type is higher, the footprint is
                    // scaled with ScaleShapeProtected before it is subtracted.
                    bool fullScale = wall.BuildingMaterial.ContourLineType > LineDrawingHelper.Instance.GetDefaultApertureLineType();
                    if (fullScale && !skipAperture)
                    {
                        apertureFront = ShapeScaler.ScaleShapeProtected(apertureFront, 1, false);
                    }
                    wallArea.Subtract(apertureFront);
                }

                // This check uses the wall's own apertures, not the list that includes the roof.
                if (editingApertureOnFloor && wall.Apertures.Any())
                {
                    Shape activeShape = (UIManager.GetActive2DTool() as PritezaTool).GetActiveDrawingShape();
                    if (activeShape != null)
                    {
                        Area activeArea = new Area(activeShape);
                        Point2D wallStart = wall.Line.P1;
                        Point2D wallEnd = wall.Line.P2;
                        Rectangle2D bounds = activeShape.GetBounds();
                        // The bounds and wall end points are rounded to whole units, so that
                        // fractional drift does not change the containment test.
                        bounds.X = Math.Round(bounds.X);
                        bounds.Y = Math.Round(bounds.Y);
                        wallStart = new Point2D(Math.Round(wallStart.X), Math.Round(wallStart.Y));
                        wallEnd = new Point2D(Math.Round(wallEnd.X), Math.Round(wallEnd.Y));

                        bool fullScale = wall.BuildingMaterial.ContourLineType > LineDrawingHelper.Instance.GetDefaultApertureLineType();
                        // The live shape is scaled only when it covers neither wall end.
                        if (fullScale && !bounds.Contains(wallStart) && !bounds.Contains(wallEnd))
                        {
                            activeArea = ShapeScaler.ScaleShapeProtected(activeArea, 1, false);
                        }
                        wallArea.Subtract(activeArea);
                    }
                }
            }

            // From here on the cut-out area stands for the wall in every drawing path.
            wallShape = wallArea;
            Color color = WallColor;
            if (isShadowing)
            {
                color = ShadowColor(WallColor);
            }

            // Borders are black in print preview and output. Shadowing recolours them only on
            // screen.
            Color penColor = PrintPreviewMode || PritezaView.OutputMode ? Color.Black : WallBorderColor;
            if (isShadowing && (!PrintPreviewMode && !PritezaView.OutputMode))
            {
                penColor = ShadowColor(WallBorderColor);
            }
            
            SolidBrush brush = new SolidBrush(color);

            // The brush, including its shadow colour, is used only in the wall-drawing branch.
            // Invisible walls therefore get no fill there.
            if (!wall.Visible)
            {
                brush = null;
            }
            
            // The highlight path fills the wall translucently and draws dashed outlines of the
            // highlighted faces. It skips the normal outline and the selection overlay.
            if (isHighlight)
            {
                this.DrawShape(wallShape as Shape, null, HighlightWallFacePenBrush);

                Pen pen = HighlightWallFacePen;
                pen.Width = this.HighlightWallFacePenWidth;

                bool noFaceHighlighted = true;
                foreach (ConstructionFace face in wall.Faces)
                {
                    if (ToolManager.BackObjects.Contains(face))
                    {
                        noFaceHighlighted = false;
                        // Faces of aperturable constructions on flat surfaces are outlined with
                        // gaps at their apertures; other faces get a plain outline.
                        if(face.Construction is I2D && !(face.Surface is CurvedSurface))
                        {
                            this.DrawApertureHoles((I2D)(face.Construction), face.Shape, pen);
                        }
                        else
                        {
                            this.DrawShape(face.Shape, pen);
                        }                                 
                    }
                }

                // When no face of this wall is highlighted, the wall's faces toward the current
                // room are outlined instead, except the current wall face.
                if (noFaceHighlighted && Get.CurRoom != null)
                {
                    foreach (ConstructionFace face in wall.Faces)
                    {
                        if (face != Get.CurWallFace && face.Room == Get.CurRoom)
                        {
                            this.DrawShape(face.Shape, pen);
                        }
                    }
                }
            }
            else
            {
                // The wall pen is created per call and disposed at the end of the using block.
                using (Pen pen = LineDrawingHelper.Instance.GetPen(wall, this, penColor))
                {
                    pen.LineJoin = LineJoin.Round;
                    
                    if (OutputMode && !NavigationMode)
                    {
                        // Material hatching goes first so that the outlines drawn next lie over
                        // it.
                        DrawConstructionBuildingMaterial(wallShape, wall);

                        if (!PrintPreviewMode && availableForQuality)
                        {
                            this.repairGraphicsQuality(GraphicQuality.HighQuality, false);
                        }

                        if (apertures.Any())
                        {
                            DrawWallOpenings(wall, wallShape, pen);
                        }
                        else
                        {
                            this.DrawShape(((WallFace)wall.FrontFace).Shape, pen);
                            this.DrawShape(((WallFace)wall.BackFace).Shape, pen);
                        }

                        this.DrawRenderVisualizationCoveringLayers(wall, pen);

                        // When the covering-layer dimension is allowed, layers use their own line
                        // style and colour. DrawRenderVisualizationCoveringLayers returns early in
                        // that case, so they are not drawn twice.
                        if (DimensionsBuilder.AllowedCoveringLayerDimension(wall))
                        {
                            var LineStyle = wall.BuildingMaterial.CoveringLayerProperties.LineStyle;
                            var LineColor = wall.BuildingMaterial.CoveringLayerProperties.LineColor;

                            using (var pen2 = new Pen(LineColor))
                            {
                                ApplyOutputLineStyle(LineStyle, pen2);

                                if (wall.FrontFace.Room != null)
                                {
                                    RenderVisualizationCoveringLayer(pen2, wall, wall.FrontFace, wall.BuildingMaterial.CoveringLayerProperties);
                                }

                                if (wall.BackFace.Room != null)
                                {
                                    RenderVisualizationCoveringLayer(pen2, wall, wall.BackFace, wall.BuildingMaterial.CoveringLayerProperties);
                                }
                            }
                        }

                        if (!PrintPreviewMode && availableForQuality)
                        {
                            this.repairGraphicsQuality(GraphicQuality.Default, uSQS);
                        }
                    }
                    else if (NavigationMode)
                    {
                        // Navigation uses a pen at 75% width, capped at 1 when zoomed far out.
                        // Example: a width of 4 becomes 3, or 1 at a Scale of 0.01.
                        pen.Width = pen.Width * 0.75f;
                        if (Scale < 0.02 && pen.Width > 1)
                        {
                            pen.Width = 1;
                        }
                        Color color_;
                        // The 3D view follows Visible and the 2D view follows Hidden; a wall that
                        // fails the check is filled white.
                        if (Get.UIManager.ViewMode == ViewModes.View3D)
                        {
                            color_ = wall.Visible ? wall.BuildingMaterial.SolidColor : Color.White;
                        }
                        else
                        {
                            color_ = !wall.Hidden ? wall.BuildingMaterial.SolidColor : Color.White;
                        }
                        this.DrawShape(wallShape, new SolidBrush(color_));

                        if (availableForQuality)
                        {
                            this.repairGraphicsQuality(GraphicQuality.HighQuality, false);
                        }
                        if (wall.Apertures.Any())
                        {
                            DrawWallOpenings(wall, wallShape, pen);
                        }
                        else
                        {
                            this.DrawShape(((WallFace)wall.FrontFace).Shape, pen);
                            this.DrawShape(((WallFace)wall.BackFace).Shape, pen);
                        }
                        this.DrawRenderVisualizationCoveringLayers(wall, pen);
                        if (availableForQuality)
                        {
                            this.repairGraphicsQuality(GraphicQuality.Default, uSQS);
                        }
                    }
                    else if (IsWallDrawingMode)
                    {
                        // The level's last wall is taken to be the one being drawn.
                        var currentDrawingWall = wall.Level.Walls[wall.Level.Walls.Count - 1];
                        // && binds tighter than ||. A wall takes this branch when it is current,
                        // or when the drawn wall has width and a zero-length wall at its start
                        // knot.
                        if (currentDrawingWall.Width > 0 && currentDrawingWall.StartKnot.Walls.Any(x => x.Length == 0) || isCurrent)
                        {
                            this.DrawShape(wallShape, brush);

                            if (availableForQuality)
                            {
                                this.repairGraphicsQuality(GraphicQuality.HighQuality, false);
                            }

                            this.DrawShape(((WallFace)wall.FrontFace).Shape, pen);
                            this.DrawShape(((WallFace)wall.BackFace).Shape, pen);

                            // The start cap is drawn when the start knot joins the drawn wall, or
                            // when the start is a free end.
                            if (wall.StartKnot.Walls.Contains(currentDrawingWall) || wall.StartKnot.Walls.Count < 2)
                            {
                                this.DrawShape(((WallFace)wall.LeftFrontFace).Shape, pen);
                            }

                            if (availableForQuality)
                            {
                                this.repairGraphicsQuality(GraphicQuality.Default, uSQS);
                            }
                        }
                        else
                        {
                            if (currentDrawingWall != wall)
                            {
                                this.DrawShape(wallShape, brush);

                                if (availableForQuality)
                                {
                                    this.repairGraphicsQuality(GraphicQuality.HighQuality, false);
                                }

                                this.DrawShape(((WallFace)wall.FrontFace).Shape, pen);
                                this.DrawShape(((WallFace)wall.BackFace).Shape, pen);

                                if (availableForQuality)
                                {
                                    this.repairGraphicsQuality(GraphicQuality.Default, uSQS);
                                }

                                // Other walls get end caps at free ends, and at an end whose
                                // neighbouring wall has zero length.
                                if (wall.StartKnot.Walls.Count < 2)
                                {
                                    this.DrawLine(pen, wall.StartPoint, ((WallFace)wall.FrontFace).EndPoint);
                                }
                                Wall otherWall = wall.EndKnot.Walls.FirstOrDefault(x => x != wall);
                                if (wall.EndKnot.Walls.Count < 2 || (otherWall != null && otherWall.Length == 0))
                                {
                                    this.DrawLine(pen, wall.EndPoint, ((WallFace)wall.FrontFace).StartPoint);
                                }
                            }
                            else
                            {
                                // The wall being drawn is outlined as one closed shape, without
                                // separate face lines.
                                this.DrawShape(wallShape, brush);
                                if (availableForQuality)
                                {
                                    this.repairGraphicsQuality(GraphicQuality.HighQuality, false);
                                }
                                this.DrawShape(wallShape, pen);

                                if (availableForQuality)
                                {
                                    this.repairGraphicsQuality(GraphicQuality.Default, uSQS);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!isCurrent && !isSelected)
                        {
                            // Hidden walls get a transparent fill. Current and selected walls get
                            // no fill here, since the overlay below colours them.
                            this.DrawShape(wallShape, new SolidBrush(!wall.Hidden ? wall.BuildingMaterial.SolidColor : Color.Transparent));
                        }

                        if (availableForQuality)
                        {
                            this.repairGraphicsQuality(GraphicQuality.HighQuality, false);
                        }

                        if (apertures.Any())
                        {
                            DrawWallOpenings(wall, wallShape, pen);
                        }
                        else
                        {
                            this.DrawShape(((WallFace)wall.FrontFace).Shape, pen);
                            this.DrawShape(((WallFace)wall.BackFace).Shape, pen);
                        }
                        this.DrawRenderVisualizationCoveringLayers(wall, pen);
                        if (availableForQuality)
                        {
                            this.repairGraphicsQuality(GraphicQuality.Default, uSQS);
                        }
                    }
                }
                // Both operands are plain bools, so the non-short-circuit | gives the same result
                // as ||.
                if (isCurrent | isSelected)
                {
                    using (Brush selecetedBrush = new SolidBrush(Color.FromArgb(60, ColorSchema.SelectedWallColor)))
                    {
                        this.DrawShape(wallShape, null, selecetedBrush);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the front and back face lines of the wall with gaps where its apertures cut
        /// through; a curved wall is drawn as its whole outline.
        /// </summary>
        private void DrawWallOpenings(Wall wall, Shape wallShape, Pen pen)
        {
            // For a curved wall the outline of the cut shape is drawn, without splitting it into
            // face lines.
            if (wall.FrontFace.Surface is CurvedSurface)
            {
                DrawShape(wallShape, pen);
                return;
            }

            // Both faces are checked against the same wall aperture list, so a gap that reaches
            // each face shows on both sides.
            DrawApertureHoles(wall, ((WallFace)wall.FrontFace).Shape, pen);
            DrawApertureHoles(wall, ((WallFace)wall.BackFace).Shape, pen);
        }

        /// <summary>
        /// Outlines the covering layers on the room sides of the wall with the wall pen, unless
        /// the covering-layer dimension draws them in its own line style.
        /// </summary>
        public void DrawRenderVisualizationCoveringLayers(Wall wall, Pen pen)
        {
            // Nothing is drawn when the material or its covering-layer properties are null. Sides
            // without a room are skipped.
            var properties = wall.BuildingMaterial?.CoveringLayerProperties;
            if (properties == null || DimensionsBuilder.AllowedCoveringLayerDimension(wall))
                return;

            if (wall.FrontFace.Room != null)
                RenderVisualizationCoveringLayer(pen, wall, wall.FrontFace, properties);

            if (wall.BackFace.Room != null)
                RenderVisualizationCoveringLayer(pen, wall, wall.BackFace, properties);
        }

        private void RenderVisualizationCoveringLayer(Pen pen, Wall wall, WallFace wallFace, CoveringLayerProperties properties)
        {
            // Only the outline is drawn, because the brush is null.
            Shape tempShape = FloorShell.GetFaceCoveringLayerShape(wall, wallFace);
            this.DrawShape(tempShape, pen, null);
        }
    }
}
