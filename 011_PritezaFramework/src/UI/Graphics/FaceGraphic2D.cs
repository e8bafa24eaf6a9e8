/*
 * Renders the 2D view of one construction face with GDI+: the face fill and border, its tiled and
 * textured regions, roof bevels and dormers, apertures, murals, room objects, lights, the sun,
 * sockets, dimension lines and elevation projections. The caller hands in objects already
 * projected onto the face, one collection per kind, and each Draw method picks colours from the
 * public colour properties, the active drawing layers, output or print-preview mode, shadowing and
 * selection state. DrawFace records the face in PrevDrawedFace, and DrawHighlightings and the
 * group-bounds code measure against that face, so DrawFace has to run before them. DrawSelection,
 * DrawSelectedLights and DrawHighlightings then draw selection states, corners and axis orts over
 * the normal drawing. Several routines leave out an object that the tool manager is currently
 * transforming.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Graphics
{
    /// <summary>
    /// Holds no geometry of its own: every draw call receives projected objects from its caller.
    /// The only state kept between calls is PrevDrawedFace, _selectedElements and the lazily built
    /// selection pen and brush.
    /// </summary>
    public class FaceGraphic2D : PritezaGraphic2D
    {

        #region Public fields
        /// <summary>
        /// The default fill is gray at alpha 100 of 255, so anything painted beneath shows through.
        /// It is read only when UseColorSchema is false.
        /// </summary>
        private Color wallColor = Color.FromArgb(100, Color.Gray);
        /// <summary>
        /// Each of the four colour properties returns the schema's FaceGraphic colour while
        /// UseColorSchema is set, and the stored field otherwise. The setter writes the field even
        /// in schema mode, so an assigned value takes effect only once UseColorSchema is cleared.
        /// </summary>
        public Color WallColor
        {
            get
            {
                return UseColorSchema ? ColorSchema.FaceGraphic.WallColor : wallColor;
            }
            set
            {
                wallColor = value;
            }
        }

        private Color wallBorderColor = Color.Black;
        public Color WallBorderColor
        {
            get
            {
                return UseColorSchema ? ColorSchema.FaceGraphic.WallBorderColor : wallBorderColor;
            }
            set
            {
                wallBorderColor = value;
            }
        }

        /// <summary>
        /// Used as the full aperture fill when the OpenInspection layer is off. When that layer is
        /// on, it is the base of the alpha-140 fill for current or selected apertures.
        /// </summary>
        private Color apertureColor = Color.White;
        public Color ApertureColor
        {
            get
            {
                return UseColorSchema ? ColorSchema.FaceGraphic.ApertureColor : apertureColor;
            }
            set
            {
                apertureColor = value;
            }
        }

        /// <summary>
        /// Tile outline colour for on-screen drawing; the region routines use a black pen in output
        /// mode instead.
        /// </summary>
        private Color tileBorderColor = Color.Gray;
        public Color TileBorderColor
        {
            get
            {
                return UseColorSchema ? ColorSchema.FaceGraphic.TileBorderColor : tileBorderColor;
            }
            set
            {
                tileBorderColor = value;
            }
        }

        /// <summary>
        /// When false, DrawFace, DrawRoofBevel and DrawWallProjections skip all region and tile
        /// drawing, so only the plain surfaces are painted.
        /// </summary>
        private bool enableDrawRegions = true;
        public bool EnableDrawRegions 
        {
            get
            {
                return enableDrawRegions;
            }
            set
            {
                enableDrawRegions = value;
            }
        }
        #endregion

        /// <summary>
        /// Clears PrevDrawedFace when the main document closes, so DrawHighlightings stops
        /// measuring against a face from the closed document.
        /// </summary>
        public FaceGraphic2D()
        {
            Get.DocumentManager.OnCloseMainDocument += OnCloseMainDocument;
        }

        private void OnCloseMainDocument()
        {
            PrevDrawedFace = null;
        }

        /// <summary>
        /// Face passed to the latest DrawFace call. Highlight and selection-bounds code measure
        /// group boxes on its Surface, and a null value makes DrawHighlightings return at once.
        /// </summary>
        private ConstructionFace PrevDrawedFace { get; set; }
        /// <summary>
        /// Returning true keeps hidden murals and room objects in the draw path. There,
        /// IsDraggingHiddenObject decides whether such an object appears only as a gray outline.
        /// </summary>
        protected override bool DrawHiddenObject
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Paints the face and what belongs to it, in this order: the main-region fill and border,
        /// the regions (when enabled), the wall's own roof bevel, and, for a master region, the
        /// roof bevels of its slave walls. PrevDrawedFace is set first so later selection and
        /// highlight calls use this face.
        /// </summary>
        public void DrawFace(ConstructionFace face)
        {
            bool isOutputMode = OutputMode || PrintPreviewMode;

            PrevDrawedFace = face;

            Color wallColor = WallColor;
            Color wallBorderColor = WallBorderColor;

            // PlaceFullTileMeasures takes precedence over output mode. Color.Empty has zero alpha,
            // so the face is outlined without any fill; in output or print preview the fill is
            // solid white instead of the translucent wall colour.
            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
            {
                wallColor = Color.Empty;
            }
            else if(isOutputMode)
            {
                wallColor = Color.White;
            }

            using (var brush = new SolidBrush(wallColor))
            {
                using (var pen = LineDrawingHelper.Instance.GetPen(face.Construction, this, wallBorderColor))
                {
                   DrawShape(face.Surface.MainRegion.Area, pen, brush);
                }

            }

            if (EnableDrawRegions)
            {
                // Regions are drawn straight onto the current Graphics here, because the bitmap
                // path in DrawRegions is taken only when its isOutputMode argument is true.
                DrawRegions(face, false);
            }

            WallFace wall = (face as WallFace);
            if (wall != null && wall.Wall.RoofBevel.IsAvailable)
            {
                // The bevel is shifted up by the wall height, so its bottom face starts at the
                // wall's top edge in face coordinates.
                DrawRoofBevel(wall.Wall.RoofBevel, wall.Wall.Height + 0);
            }

            // The drawing of a master region also covers its slave walls. Their roof bevels are
            // therefore placed here, each shifted sideways by the signed distance from this wall's
            // start to the slave wall's start, measured along this wall.
            if (wall != null && wall.Surface.MainRegion.IsMaster)
            {
                StreightLine2D baseLine = new Segment2D(wall.StartPoint, wall.EndPoint);
                foreach (Priteza.Datamodel.Regions.MainRegion slave in wall.Surface.MainRegion.Slaves)
                {
                    WallFace slaveFace = slave.Surface.Face as WallFace;
                    if (slaveFace != null && slaveFace.Wall.RoofBevel.IsAvailable)
                    {
                        // Example: with the base line (0,0)-(4000,0), a slave start of (1500,200)
                        // projects to (1500,0). diff is (1500,0), its dot product with the base
                        // direction is positive, and shiftX is +1500. A slave start of (-500,100)
                        // gives diff (-500,0), sign -1 and shiftX -500.
                        Point2D proj = baseLine.Project(slaveFace.StartPoint);
                        Vector2D diff = new Vector2D(baseLine.P1, proj);
                        int sgn = System.Math.Sign(diff * new Vector2D(baseLine.P1, baseLine.P2));

                        DrawRoofBevel(slaveFace.Wall.RoofBevel, slaveFace.Wall.Height + 0, sgn * diff.Length());
                    }
                }
            }
        }

        /// <summary>
        /// Writes the face width, taken from the bounds of the main-region area, as a gray label.
        /// The label sits at half that width and one font height below Y zero. Imperial measurement
        /// shows the value converted to feet; otherwise the NumericFormatter text is used.
        /// </summary>
        public void DrawFaceProperty(ConstructionFace face)
        {
            double wordth = face.Surface.MainRegion.Area.GetBounds().Width;
            // The size grows with Scale but is clamped to the range 8 to 12: a very small scale
            // gives 8 and a large one gives 12.
            float fontSize = (float)(8 * Scale * 8.0d);

            if (fontSize < 8) fontSize = 8.0f;
            if (fontSize > 12) fontSize = 12.0f;

            using (Font font = new Font(Get.SkinManager.RegularFontFamily, fontSize))
            {
                using (Brush brush = new SolidBrush(Color.Gray))
                {
                    // Turns the font height into drawing units at the current scale and corrects
                    // it for screen DPI, so the label sits one text line clear of the face edge.
                    double fontHeightMM = fontSize / Scale;

                    fontHeightMM = DpiCompensateHelper.CompensateDpi(fontHeightMM);

                    Point2D location = new Point2D(wordth / 2.0, -fontHeightMM);
                    var millimetres = NumericFormatter.FromMillimetre(wordth);

                    string value = millimetres.ToString();
                    
                    Priteza.Framework.Unit.MeasurementSystem currentMeasurementSystem = Get.CurrentMeasurementSystem;

                    if (currentMeasurementSystem == Priteza.Framework.Unit.MeasurementSystem.Imperial)
                    {
                        Priteza.Framework.Unit.Foot foots = Priteza.Framework.Unit.ConvertMillimetersToFeet(wordth);
                        DrawString(foots.ToString(), font, brush, location, 0);
                    }
                    else
                    {
                        DrawString(value, font, brush, location);
                    }
                }
            }

        }

        /// <summary>
        /// Draws the user-configured horizontal dashed line across the full width of the visible
        /// Area, at the height stored in the user settings. Nothing is drawn when the setting is
        /// off.
        /// </summary>
        public void DrawProjectionLine()
        {
            if (!Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineEnable)
            {
                return;
            }
            double y = Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineHeight;

            Rectangle2D rectangle = Area;

            Point2D start = new Point2D(rectangle.X, y);
            Point2D end = new Point2D(rectangle.X + rectangle.Width, y);

            DrawDashLine(this.ProjectionLinePen.Value, start, end, false);
        }



        /// <summary>
        /// Built on first use and then reused by every HighlightSelectedRoomElements call. The
        /// selected-object colour is read only once, at creation, so later schema changes do not
        /// reach this pen or brush. Outset alignment asks GDI+ to put the 2-pixel line outside the
        /// shape edge.
        /// </summary>
        private readonly Lazy<Pen> pcmPen = new Lazy<Pen>(() =>
            new Pen(ColorSchema.SelectedObjectColor, 2f)
            {
                Alignment = PenAlignment.Outset
            });

        /// <summary>
        /// The fill uses alpha 30 of 255, so the highlighted object stays visible underneath it.
        /// </summary>
        private readonly Lazy<SolidBrush> pcmBrush = new Lazy<SolidBrush>(() =>
            new SolidBrush(Color.FromArgb(30, ColorSchema.SelectedObjectColor)));

        /// <summary>
        /// True when the current room has at least one selected room object or mural; with no
        /// current room it is false. DrawSelection and DrawSelectedLights use it to stop treating
        /// an element as current while an explicit selection exists.
        /// </summary>
        private bool IsAnyRegionAnyMuralObjectSelected
        {
            get
            {
                Priteza.Datamodel.Architect.Room room = Get.CurRoom;
                if (room == null)
                    return false;
                return room.RoomObjects.Selected.Count + room.Murals.Selected.Count > 0;
            }
        }
        /// <summary>
        /// Walks up the group chain recursively. It returns true as soon as the current room's
        /// CurrentGroupObject contains elem or one of its ancestors, and false when the chain ends
        /// at a group with no parent.
        /// </summary>
        private bool IsCurrentInGroupHierarchy(GroupObject elem)
        {
            if (Get.CurRoom.CurrentGroupObject.Contains(elem))
                return true;

            if (elem.Group == null)
                return false;

            return IsCurrentInGroupHierarchy(elem.Group);
        }

        /// <summary>
        /// In output mode, OutputShell first narrows the list to the murals visible in the output,
        /// and murals without a room are skipped. Every mural is drawn as neither current nor
        /// selected; only the highlight and shadow flags vary.
        /// </summary>
        public void DrawMuralsOnFace(System.Collections.Generic.ICollection<MuralOnFace> list)
        {
            System.Collections.Generic.ICollection<MuralOnFace> elements =
                OutputMode ? OutputShell.GetVisibleMuralsOnFace(list.ToList()) : list;

            foreach (MuralOnFace mural in elements)
            {
                Priteza.Datamodel.Architect.Murals.Mural m = mural.Mural;

                if (m.Room == null)
                    continue;

                // A mural is highlighted only when highlighting is on, the mural is among the tool
                // manager's BackObjects, and the view is not in dimension mode.
                bool isHighlight = highlightMode && (ToolManager.BackObjects.Contains(m)) && (!DimensionViewMode) && HighlightMode;

                bool isShadow = IsShadowingObject(m);

                DrawMuralOnFace(mural, false, false, isHighlight, isShadow);
                
            }
        }

        /// <summary>
        /// Uses the same output filtering and room check as DrawMuralsOnFace, for the extended
        /// mural projections, but these are never drawn highlighted.
        /// </summary>
        public void DrawMuralsOnFaceEx(System.Collections.Generic.ICollection<MuralOnFaceEx> list)
        {
            System.Collections.Generic.ICollection<MuralOnFaceEx> elements =
                OutputMode ? OutputShell.GetVisibleMuralsOnFaceEx(list.ToList()) : list;

            foreach (MuralOnFaceEx muralEx in elements)
            {
                Priteza.Datamodel.Architect.Murals.Mural m = muralEx.Mural;

                if (m.Room == null)
                    continue;

                bool isShadow = IsShadowingObject(m);

                DrawMuralOnFaceEx(muralEx, false, false, false, isShadow);
            }
        }

        /// <summary>
        /// Recurses into group objects through their children, so nested groups are expanded down
        /// to leaf elements. Each leaf is looked up among the face view's projected objects; if it
        /// is present on this face, its shape is drawn with the outset selection pen and the faint
        /// brush. A null list draws nothing.
        /// </summary>
        public void HighlightSelectedRoomElements(System.Collections.ArrayList backObjects, BaseFaceView faceView)
        {
            if (backObjects != null)
            {
                foreach (RoomElement roomElement in backObjects)
                {
                    if (roomElement is GroupObject)
                    {
                        HighlightSelectedRoomElements(new System.Collections.ArrayList(roomElement.GetChildren()), faceView);
                    }
                    else
                    {
                        Transformed2DObject proj = faceView.FindProjectedObject(roomElement);

                        if (proj != null)
                        {
                            var sh = proj.ShapeOnPlane;
                            DrawShape(sh, pcmPen.Value, pcmBrush.Value);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Apertures whose Level is null are skipped. The flag built from highlightMode and
        /// BackObjects is passed as DrawApertureOnFace's isHighlight argument, while current and
        /// selected stay false.
        /// </summary>
        public void DrawAperturesOnFace(System.Collections.Generic.ICollection<ApertureOnFace> list)
        {
            foreach (ApertureOnFace apertureOnFace in list)
            {
                Priteza.Datamodel.Architect.Apertures.Aperture a = apertureOnFace.Aperture;

                if (a.Level == null)
                    continue;

                bool isCurrent = highlightMode && (ToolManager.BackObjects.Contains(a));

                bool isShadow = IsShadowingObject(a);

                DrawApertureOnFace(apertureOnFace, false, false, isCurrent, isShadow);
            }
        }

        /// <summary>
        /// Returns without drawing when the tool manager is transforming this aperture, whether it
        /// holds the aperture itself or an ApertureOnFace wrapping it. Otherwise it draws, in
        /// order: the projected opening geometry in inspection mode, the shape with border and
        /// fill, an alpha-60 selection overlay when current or selected and not shadowed, and, for
        /// doors, the outline shape.
        /// </summary>
        protected void DrawApertureOnFace(ApertureOnFace a, bool isCurrent, bool isSelected, bool isHighlight, bool isShadow)
        {
            if (a.Aperture == ToolManager.CurrentTransformedObject)
                return;
            ApertureOnFace a2 = ToolManager.CurrentTransformedObject as ApertureOnFace;
            if (a2 != null && a2.Aperture == a.Aperture)
                return;

            bool measuresMode = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.OpenInspection);

            
            if (measuresMode)
            {
                DrawApertureProjectedGeometryOnWall(a.Aperture, a.Matrix, null, true);
            }
            
            
            Area shape = a.ShapeOnPlane;

            // In inspection mode the opening is transparent unless current or selected
            // (ApertureColor at alpha 140), so the projected geometry drawn earlier stays visible.
            // Outside inspection mode the fill is the full ApertureColor before shadowing.
            Color fillColor = (isCurrent | isSelected) ? Color.FromArgb(140, ApertureColor) : Color.Transparent;

            if (!measuresMode)
            {
                fillColor = ApertureColor;
            }

            Color borderColor = WallBorderColor;
            if (isShadow)
            {
                borderColor = ShadowColor(borderColor);
                fillColor = ShadowColor(fillColor);
            }

            using (Pen pen = LineDrawingHelper.Instance.GetPen(a.Aperture.BackAperturableFace.Construction, this, borderColor))
            {
                // With the ApertureOpening layer off, only the outline is drawn and the wall fill
                // stays visible through the opening.
                if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.ApertureOpening))
                {
                    DrawShape(shape, pen);

                }
                else
                {
                    using (Brush brush = new SolidBrush(fillColor))
                    {
                        DrawShape(shape, pen, brush);
                    }
                }
            }
            // The selection overlay replaces borderColor, so the outline of a selected door drawn
            // below uses the selection colour rather than the wall border colour.
            if ((isCurrent | isSelected) && !isShadow)
            {
                borderColor = SelectedObjectColor;
                fillColor = Color.FromArgb(60, SelectedObjectColor);
                using (Pen pen = new Pen(borderColor))
                using (Brush brush = new SolidBrush(fillColor))
                {
                    DrawShape(shape, pen, brush);
                }
            }

            if (a.Aperture is DoorAperture)
            {
                using (Pen pen = new Pen(borderColor))
                {
                    DrawShape(a.GetOutlineShape(), pen);
                }
            }
        }

        /// <summary>
        /// In navigation mode nothing counts as hidden. Otherwise the mural is hidden when it is
        /// among the objects RoomShell reports as hidden by whatever the tool manager is
        /// transforming. For a transformed MuralOnFace the check uses its mural; in any other case
        /// the transformed object is taken as a RoomElement, which is null when it is not one.
        /// </summary>
        protected virtual bool IsHidden(MuralOnFace mural)
        {
            if (NavigationMode)
            {
                return false;
            }
            else
            {
                MuralOnFace moof = ToolManager.CurrentTransformedObject as MuralOnFace;
                if (moof != null)
                    return Priteza.Framework.UI.Auxiliary.RoomShell.GetHiddenObjects(moof.Mural).Contains(mural.Mural);
                else
                    return Priteza.Framework.UI.Auxiliary.RoomShell.GetHiddenObjects(ToolManager.CurrentTransformedObject as
                                                                                    Priteza.Datamodel.Architect.RoomElement)
                                                                                      .Contains(mural.Mural);
            }
        }

        /// <summary>
        /// Same rule as the MuralOnFace overload, with the transformed object checked as a
        /// MuralOnFaceEx.
        /// </summary>
        protected virtual bool IsHidden(MuralOnFaceEx mural)
        {
            if (NavigationMode)
            {
                return false;
            }
            else
            {
                MuralOnFaceEx moof = ToolManager.CurrentTransformedObject as MuralOnFaceEx;
                if (moof != null)
                    return Priteza.Framework.UI.Auxiliary.RoomShell.GetHiddenObjects(moof.Mural).Contains(mural.Mural);
                else
                    return Priteza.Framework.UI.Auxiliary.RoomShell.GetHiddenObjects(ToolManager.CurrentTransformedObject as
                                                                                    Priteza.Datamodel.Architect.RoomElement)
                                                                                      .Contains(mural.Mural);
            }
        }

        /// <summary>
        /// Has no navigation-mode shortcut. A transformed RoomObjectOnFace or MuralOnFace decides
        /// through RoomShell, and any other case falls back to the base class test on the room
        /// object.
        /// </summary>
        protected virtual bool IsHidden(RoomObjectOnFace roomObject)
        {
            RoomObjectOnFace roOf = ToolManager.CurrentTransformedObject as RoomObjectOnFace;
            if (roOf != null)
                return Priteza.Framework.UI.Auxiliary.RoomShell.GetHiddenObjects(roOf.RoomObject).Contains(roomObject.RoomObject);
            else
            {
                MuralOnFace moof = ToolManager.CurrentTransformedObject as MuralOnFace;
                if (moof != null)
                    return Priteza.Framework.UI.Auxiliary.RoomShell.GetHiddenObjects(moof.Mural).Contains(roomObject.RoomObject);
                else
                    return base.IsHidden(roomObject.RoomObject);
            }
        }

        /// <summary>
        /// Colours are settled in a fixed order. First the material colour (alpha 60 when the mural
        /// is hidden) and the wall border; then the shadow colours; then the selection colour if
        /// current or selected and not highlighted; then transparency under PlaceFullTileMeasures.
        /// Last comes the white output fill, which overrides any earlier fill except under
        /// PlaceFullTileMeasures.
        /// </summary>
        protected void DrawMuralOnFace(MuralOnFace mof, bool isCurrent, bool isSelected, bool isHighlight, bool isShadow)
        {
            bool isHidden = IsHidden(mof);

            if (!DrawHiddenObject & isHidden)
                return;

            Area shape = mof.ShapeOnPlane;

            Color fillColor = (mof.Mural.Hidden ? Color.FromArgb(60, mof.Mural.BuildingMaterial.SolidColor) : mof.Mural.BuildingMaterial.SolidColor);

            Color borderColor = mof.Mural.Hidden ? ColorSchema.FaceGraphic.HiddenRoomElementOnFacePenColor : WallBorderColor;

            Color color = default;

            // Ungrouped murals use the mural selection colour and grouped murals use the group
            // selection colour.
            if (mof.Mural.Group is null)
            {
                color = SelectedMuralColor;

            }
            else if (mof.Mural.Group != null)
            {
                color = SelectedGroupColor;
            }


            // A hidden mural being dragged is reduced to a plain gray outline, and none of the
            // colour rules below apply to it.
            if(IsDraggingHiddenObject(mof.Mural, isHidden))
            {
                DrawShape(shape, Pens.Gray, null);
                return;
            }



            if (isShadow)
            {
                borderColor = ShadowColor(borderColor);
                fillColor = ShadowColor(fillColor);
            }
            else if (!isHighlight)
            {
                if (isCurrent | isSelected)
                {
                    fillColor = Color.FromArgb(60, color);
                    borderColor = color;
                }
                else if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
                {
                    fillColor = Color.Empty;
                }
            }

            if (PrintPreviewMode || PritezaView.OutputMode)
            {
                if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
                {
                    fillColor = Color.White;
                }
            }

            using (Pen pen = LineDrawingHelper.Instance.GetPen(mof.Mural, this, borderColor))
            using (Brush brush = new SolidBrush(fillColor))
            {
                DrawShape(shape, pen, brush);
            }

        }

        /// <summary>
        /// Draws extended mural projections lighter than ordinary murals: fill and border pass
        /// through ControlPaint.LightLight, and the fill has alpha 120. In output or print preview
        /// the border goes back to the plain wall border colour. The state order matches
        /// DrawMuralOnFace, but here the highlight flag does not suppress the selection colours.
        /// </summary>
        protected void DrawMuralOnFaceEx(MuralOnFaceEx mof, bool isCurrent, bool isSelected, bool isHighlight, bool isShadow)
        {
            bool isHidden = IsHidden(mof);

            if (!DrawHiddenObject & isHidden)
                return;

            Area shape = mof.ShapeOnPlane;

            Color fillColor = Color.FromArgb(120, ControlPaint.LightLight(mof.Mural.Hidden ? ColorSchema.HiddenRoomElementPenColor : WallColor));

            Color borderColor = ControlPaint.LightLight(mof.Mural.Hidden ? ColorSchema.FaceGraphic.HiddenRoomElementOnFacePenColor : WallBorderColor);

            Color muralColor = mof.Mural.Group == null ? SelectedMuralColor : SelectedGroupColor;

            if (PrintPreviewMode || PritezaView.OutputMode)
            {
                borderColor = WallBorderColor;
            }

            if (IsDraggingHiddenObject(mof.Mural, isHidden))
            {
                DrawShape(shape, Pens.Gray, null);
                return;
            }

            if (isShadow)
            {
                borderColor = ShadowColor(borderColor);
                fillColor = ShadowColor(fillColor);
            }
            else if (isCurrent | isSelected)
            {
                fillColor = Color.FromArgb(60, ControlPaint.LightLight(muralColor));
                borderColor = ControlPaint.LightLight(muralColor);
            }
            else if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
            {
                fillColor = Color.Empty;
            }

            if (PrintPreviewMode || PritezaView.OutputMode)
            {
                if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
                {
                    fillColor = Color.White;
                }
            }

            using (Pen pen = new Pen(borderColor))
            using (Brush brush = new SolidBrush(fillColor))
            {
                // Shadowed projections keep the default pen width of 1; all others use the
                // construction line thickness.
                if (!isShadow)
                    pen.Width = ConstructionPenThickness;
                DrawShape(shape, pen, brush);
            }
        }


        /// <summary>
        /// Draws room objects on the face, clipped to the wall outlines and cut below roof bevels.
        /// Each wallFaceData entry gives a wall face's outline area, a bounding rectangle and the
        /// WallFace; objects listed in elementsToSkip are not drawn. In output mode, OutputShell
        /// narrows the list to visible objects. When sanitary indices are on, roomObjectCollections
        /// is refreshed through the operation manager before the empty check.
        /// </summary>
        public void DrawRoomObjectsOnFace(ICollection<RoomObjectOnFace> list, List<RoomObject> elementsToSkip, List<(Area Item1, Rectangle2D Item2, WallFace Item3)> wallFaceData)
        {
            ICollection<RoomObjectOnFace> elements =
               OutputMode ? OutputShell.GetVisibleRoomObjectsOnFace(list.ToList()) : list;
            if (DrawSaniIndecies)
            {
                roomObjectCollections = Get.OperationManager.Execute("List<string, RoomObjectCollection>::GetKitchenPositions(void)", null) as List<(string, RoomObjectCollection)>;
            }

            if (elements.Count == 0)
                return;

            // A copy of the clip is taken before any change. It is restored at the end only when
            // wallFaceData is non-empty, because only then is the clip changed for the whole loop.
            System.Drawing.Region clip = this.Graphics.Clip.Clone();

            if(wallFaceData.Count > 0)
            {
                foreach (var wallFaceData_item in wallFaceData)
                {
                    Rectangle2D bounds = wallFaceData_item.Item1.GetBounds();

                    double wh_prod = bounds.Width * bounds.Height;
                    double area = wallFaceData_item.Item1.CalculateArea();

                    // Only outlines that differ from their bounding box by more than 10 square
                    // units are treated as non-rectangular. Example: 4000 by 2500 bounds with a
                    // sloped top covering 9,000,000 of their 10,000,000 get clipped, while a plain
                    // rectangle gives a difference near zero and is left alone.
                    if (System.Math.Abs(wh_prod - area) > 10)
                    {
                        Area area2 = new Area(wallFaceData_item.Item2);//создаём Area из класса == Rectangle2D , чтобы была доступна функция exclusiveOr
                        // The exclusive-or keeps the parts covered by exactly one of the rectangle
                        // and the outline. Excluding that region from the clip, after mapping it
                        // to device space with the current matrix, allows drawing only where both
                        // overlap or outside both.
                        area2.ExclusiveOr(wallFaceData_item.Item1);
                        AffineTransform at = new AffineTransform(this.Matrix);
                        
                        System.Drawing.Drawing2D.GraphicsPath g_p = Priteza.Geom2D.Shapes.Converter.Shape2GraphicsPath(area2, at);

                        this.Graphics.ExcludeClip(new System.Drawing.Region(g_p));
                    }
                }
            }

            foreach (var roomObjectOnFace in elements)
            {
                System.Drawing.Region clipElement = null;

                // Objects in elementsToSkip, and objects whose sanitary type is switched off in
                // the SaniObjects layer, are passed over. A null object type is handed to
                // IsVisibleRoomObjectType as it is.
                if (elementsToSkip.Contains(roomObjectOnFace.RoomObject)) continue;

                if (!this.ActiveDrawingLayers.IsVisibleRoomObjectType(roomObjectOnFace.RoomObject?.SanitaryObject?.GetObjectType(), DrawingLayersTypes.SaniObjects))
                    continue;

                // A non-null roof cut rectangle is intersected into the clip for this object only.
                // The previous clip is cloned first and restored right after the object is drawn,
                // so each object gets its own cut.
                Rectangle2D clp = GetCutAreaByRoof(roomObjectOnFace, wallFaceData);

                if(clp != null)
                {
                    AffineTransform at = new AffineTransform(this.Matrix);
                    System.Drawing.Drawing2D.GraphicsPath p = Priteza.Geom2D.Shapes.Converter.Shape2GraphicsPath(clp, at);
                    clipElement = this.Graphics.Clip.Clone();
                    this.Graphics.IntersectClip(new System.Drawing.Region(p));
                }

                DrawRoomObjectOnFace(roomObjectOnFace, false, false);

                if(clipElement != null)
                {
                    this.Graphics.Clip = clipElement;
                }

                // Indices are drawn after the clip has been restored, so a label is not cut off by
                // the roof; impacts never get an index.
                if (this.DrawSaniIndecies && !(roomObjectOnFace.RoomObject is Impact))
                {
                    DrawRoomObjectIndex(roomObjectOnFace);
                }
            }
            if (wallFaceData.Count > 0)
            {
                this.Graphics.Clip = clip;
            }

        }

        /// <summary>
        /// Finds the first wall with a roof bevel that the object reaches under. It returns the
        /// object's bounds on the face with the top lowered to the bevel's height above the
        /// footprint, or null when no cut is needed. A wall is skipped when it has no bevel, when
        /// the object's top (mounting height plus height) does not rise above the wall, when the
        /// face has no room, or when the object overlaps the wall outline by less than 10000 square
        /// units.
        /// </summary>
        public static Rectangle2D GetCutAreaByRoof(RoomObjectOnFace roomObjectOnFace, List<(Area Item1, Rectangle2D Item2, WallFace Item3)> wallFaceData)
        {
            if (wallFaceData == null || wallFaceData.Count == 0) return null;


            RoomObject roomObject = roomObjectOnFace.RoomObject;

            double totalHeight = roomObject.GlobalMountingHeight + roomObject.Height;

            foreach(var wallFaceData_item in wallFaceData)
            {
                double minDepth = -1.0d;

                if (!wallFaceData_item.Item3.Wall.RoofBevel.IsAvailable || totalHeight <= wallFaceData_item.Item3.Wall.Height || wallFaceData_item.Item3.Room == null)
                {
                    continue;
                }

                Area area = wallFaceData_item.Item1.Clone();
                area.Intersect(roomObjectOnFace.ShapeOnFace);
                if (area.CalculateArea() < 10000)
                {
                    continue;
                }
                List<Point2D> pointsInWall = new List<Point2D>();
                AffineTransform at = roomObject.GetMatrix2D();

                double delta = 0.1;

                // The four corners of the object's footprint in its own frame, taken into room
                // coordinates by the object's 2D matrix.
                List<Point2D> toCheck = new List<Point2D>();
                toCheck.Add(Point2D.Zero);
                toCheck.Add(new Point2D(roomObject.Width, 0d));
                toCheck.Add(new Point2D(roomObject.Width, roomObject.Thickness));
                toCheck.Add(new Point2D(0, roomObject.Thickness));

                Area floorArea = wallFaceData_item.Item3.Room.Floor.Area;
                Area ceilArea = wallFaceData_item.Item3.Room.Ceil.Area;
                if(!wallFaceData_item.Item3.Room.Ceil.Surface.MainRegion.IsMaster)
                {
                    ceilArea = wallFaceData_item.Item3.Room.Floor.Surface.Project(wallFaceData_item.Item3.Room.Ceil.Surface.MainRegion.MasterRegion.Area, wallFaceData_item.Item3.Room.Ceil.Surface.MainRegion.MasterRegion.Surface, true);
                }



                // With no floor area, every corner counts. Otherwise a corner inside the ceiling
                // area (within 0.1) clears the list, so this wall yields no cut; corners inside
                // the floor area are kept.
                foreach (Point2D p in toCheck)
                {
                    Point2D p2 = at.Transform(p);
                    if(floorArea == null)
                    {
                        pointsInWall.Add(p2);
                    }else
                    {
                        if(ceilArea.ApproximateContains(p2, delta))
                        {
                            pointsInWall.Clear();
                            break;
                        }
                        if(floorArea.ApproximateContains(p2, delta))
                        {
                            pointsInWall.Add(p2);
                        }
                    }
                }

                if (pointsInWall.Count == 0)
                {
                    continue;
                }


                // Each kept corner's distance from the wall line must stay within the bevel depth.
                // A single corner beyond it resets minDepth to -1, and this wall gives no cut.
                // Otherwise minDepth ends as the largest distance, the deepest point of the
                // footprint under the slope.
                StreightLine2D s = new Segment2D(wallFaceData_item.Item3.GlobalStartPoint, wallFaceData_item.Item3.GlobalEndPoint);

                foreach (Point2D p in pointsInWall)
                {
                    double d = s.Distance(p);
                    if (wallFaceData_item.Item3.Wall.RoofBevel.Depth < d)
                    {
                        minDepth = -1.0d;
                        break;
                    }
                    minDepth = System.Math.Max(minDepth, d);

                }

                
                if (minDepth > 0.0d)
                {
                    // Height of the bevel above the wall top at that depth: depth times tan(π/2 -
                    // Angle), with Angle in radians. Example: wall height 2000, depth 300 and
                    // angle π/4 give minHeight 300 and a limit of 2300. An object reaching 2500 is
                    // cut, and with its bounds starting at Y 1800 the returned height is 2300 -
                    // 1800 = 500.
                    double minHeight = minDepth * System.Math.Tan(System.Math.PI / 2 - wallFaceData_item.Item3.Wall.RoofBevel.Angle);


                    if(minHeight + wallFaceData_item.Item3.Wall.Height - totalHeight < 0)
                    {
                        Rectangle2D sh = roomObjectOnFace.ShapeOnFace.GetBounds();
                        sh.Height = minHeight + wallFaceData_item.Item3.Wall.Height - sh.Y;
                        return sh;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Draws one room object in stages, with early returns at several points. It stops when
        /// there is no room; when the object is hidden and DrawHiddenObject is false; when it is
        /// hidden in kitchen work mode; for impacts, which get an icon unless shadowed; after the
        /// optional gray bounds, when it is neither current nor selected and the sanitary layer is
        /// off; while a hidden object is dragged; and after a shadow outline in picture mode. What
        /// remains may draw a bitmap and then an outline.
        /// </summary>
        protected void DrawRoomObjectOnFace(RoomObjectOnFace roomObjectOnFace, bool isCurrent, bool isSelected, bool isCurrentCollection = false)
        {
            if (roomObjectOnFace.RoomObject.Room == null)
                return;


            bool isHidden = IsHidden(roomObjectOnFace);

            if (!DrawHiddenObject & isHidden)
                return;
            if (roomObjectOnFace.RoomObject.Hidden && Get.UIManager.WorkMode == Priteza.Framework.UI.WorkModes.Kitchen) return;

            bool isShadow = IsShadowingObject(roomObjectOnFace.RoomObject);

            if (roomObjectOnFace.RoomObject is Impact)
            {
                if (!isShadow)
                    DrawImpactImage(roomObjectOnFace, isCurrent);
                return;
            }

            // The SaniObjectBounds layer outlines the shape in gray even when the object itself is
            // not drawn further.
            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.SaniObjectBounds))
            {
                DrawShape(roomObjectOnFace.ShapeOnPlane, Pens.Gray, null);
            }

            if (!isCurrent && !isSelected && !ActiveDrawingLayers.DrawSaniObjects)
                return;

            Area shape = roomObjectOnFace.ShapeOnPlane;

            if (IsDraggingHiddenObject(roomObjectOnFace.RoomObject, isHidden))
            {
                DrawShape(shape, Pens.Gray, null);

                return;
            }

            Color borderColor = roomObjectOnFace.RoomObject.Hidden ? ColorSchema.FaceGraphic.HiddenRoomElementOnFacePenColor : Color.Black;

            Color color = default;

            if (roomObjectOnFace.RoomObject.Group is null)
            {
                color = SelectedObjectColor;

            }
            else if (roomObjectOnFace.RoomObject.Group != null)
            {
                color = SelectedGroupColor;
            }
                
            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.SaniObjectPicture) && !roomObjectOnFace.RoomObject.Hidden)
            {
                if (isShadow)
                {
                    using (Pen pen = new Pen(ShadowColor(borderColor)))
                    {
                        DrawShape(shape, pen, null);
                    }
                    return;
                }
                else
                {
                    // The picture layer draws the object's bitmap stretched over its bounds on the
                    // face.
                    Rectangle2D r = roomObjectOnFace.ShapeOnFace.GetBounds();
                    RoomObject.ViewMode = RoomObject.ViewModes.Details;
                    var resp = roomObjectOnFace.RoomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                    // Sink2 objects, ports and port lights get an image widened by one unit on
                    // each side. Every other type, including objects with no IDM data, keeps the
                    // exact bounds.
                    if (IsUsefullDecoration(resp) == false)
                    {
                        r = new Rectangle2D(r.X - 1, r.Y, r.Width + 2, r.Height);
                    }
                    DrawImage(roomObjectOnFace.Bitmap, r, AffineTransform.Empty);
                }
            }

            // The outline is drawn when the SaniOutline layer is on, or for a current or selected
            // object while the picture layer is off. Its colour is the shadow colour, the
            // selection colour, or, for distant selections (isCurrentCollection), the chosen
            // colour at alpha 100.
            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.SaniOutline) || (isCurrent || isSelected) && !ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.SaniObjectPicture))
            {
                if (isShadow)
                {
                    borderColor = ShadowColor(borderColor);
                }
                else if (isCurrent || isSelected)
                {
                    borderColor = color;
                }
                if (isCurrentCollection)
                {
                    borderColor = System.Drawing.Color.FromArgb(100, borderColor);
                }
                using (Pen pen = new Pen(borderColor))
                {
                    pen.Width = RoomObjectPenThickness;

                    // Default quality is raised to high quality only for the outline, then
                    // restored together with the previous antialias setting, so other drawing
                    // keeps its quality mode.
                    bool oldAntialiasMode = UseSystemQualitySetting;
                    bool restore = Quality == GraphicQuality.Default;
                    if (restore) repairGraphicsQuality(GraphicQuality.HighQuality, false);
                    // In output, Sink2, Port and PortLight objects are drawn as a simplified
                    // frame: the bottom edge at MaxY, plus the MinX and MaxX edges only when
                    // GetConnectedCabinet finds no cabinet for the true and false calls
                    // respectively. Sink2 queries by SinkHole, the others by HingeLeft. Objects
                    // without IDM data count as useful decorations, so dataModel is not null in
                    // the else branch.
                    if (OutputMode)
                    {
                        IDMObject dataModel = roomObjectOnFace.RoomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                        if (this.IsUsefullDecoration(dataModel))
                        {
                            DrawShape(roomObjectOnFace.SegmentsOnFace, pen, null);
                        }
                        else
                        {
                            var rect = roomObjectOnFace.ShapeOnPlane.GetBounds();
                            DrawLine(pen, new Priteza.Geom2D.Shapes.Line2D(rect.MinX, rect.MaxY, rect.MaxX, rect.MaxY));
                            Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys queryType = IDMTypeKeys.HingeLeft;
                            if (dataModel.BaseType == IDMTypeKeys.Sink2)
                            {
                                queryType = IDMTypeKeys.SinkHole;
                            }
                            if (dataModel.Parent.GetConnectedCabinet(queryType, true) == null)
                            {
                                DrawLine(pen, new Priteza.Geom2D.Shapes.Line2D(rect.MinX, rect.MinY, rect.MinX, rect.MaxY));
                            }
                            if (dataModel.Parent.GetConnectedCabinet(queryType, false) == null)
                            {
                                DrawLine(pen, new Priteza.Geom2D.Shapes.Line2D(rect.MaxX, rect.MinY, rect.MaxX, rect.MaxY));
                            }
                        }
                    }
                    else
                    {
                        DrawShape(roomObjectOnFace.SegmentsOnFace, pen, null);
                    }
                    if (restore) repairGraphicsQuality(GraphicQuality.Default, oldAntialiasMode);
                }
            }
        }

        /// <summary>
        /// Returns false only for Sink2, Port and PortLight objects, and true for everything else,
        /// including a null data model. A false result selects the widened picture and the
        /// simplified output frame.
        /// </summary>
        private bool IsUsefullDecoration(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject dataModel)
        {
            if (dataModel == null)
            {
                return true;
            }
            if (dataModel.BaseType == IDMTypeKeys.Sink2)
            {
                return false;
            }
            if (dataModel.BaseType == IDMTypeKeys.Port)
            {
                return false;
            }
            if (dataModel.BaseType == IDMTypeKeys.PortLight)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Draws the impact type's image at a fixed pixel size, centred in the impact's width and
        /// height at its location. Pixels are scaled by Dpi/96 and divided by the view factor
        /// (Scale in print preview) to get drawing units. Example: a 32-pixel image at 192 dpi with
        /// factor 0.5 spans 32*2/0.5 = 128 units, and on a 600-wide impact it is shifted by 300 -
        /// 64 = 236.
        /// </summary>
        public void DrawImpactImage(RoomObjectOnFace roomObjectOnFace, bool isCurrent)
        {
            Impact impact = roomObjectOnFace.RoomObject as Impact;
            if (impact == null)
                return;

            Image image = ImpactConstructor.GetImpactImage(impact.Type);
            
            if (image == null)
                return;
            

            AffineTransform transform = new AffineTransform();
            transform.Translate(roomObjectOnFace.LocationX, roomObjectOnFace.LocationY);

            double factor = UnitScale * InnerScale;
            float fi = Dpi / 96.0f;

            double width = image.Width * fi / ((PrintPreviewMode) ? Scale : factor);
            double height = image.Height * fi / ((PrintPreviewMode) ? Scale : factor);

            transform.Translate((impact.Width / 2) - width / 2, impact.Height / 2 - height / 2);

            Rectangle2D bounds = new Rectangle2D(0, 0, width, height);

            DrawImage(image, bounds, transform);
        }

        /// <summary>
        /// Draws the sanitary index label unless the object is missing, is flagged to hide its
        /// index in output, is switched off in the SaniObjects layer, or is a worktop hole
        /// accessory.
        /// </summary>
        private void DrawRoomObjectIndex(RoomObjectOnFace roomObjectOnFace)
        {
            if (roomObjectOnFace.RoomObject == null)
            {
                return;
            }
            if (roomObjectOnFace.RoomObject.HideIndexInOutput)
            {
                return;
            }
            if (!ActiveDrawingLayers.IsVisibleRoomObjectType(roomObjectOnFace.RoomObject.SanitaryObject?.GetObjectType(), DrawingLayersTypes.SaniObjects))
            {
                return;
            }
            if (IDMDefaultEquipmentsManager.Instance.IsWorktopHoleAccessory(roomObjectOnFace.RoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject))
            {
                return;
            }
            string index = GetSaniText(roomObjectOnFace.RoomObject);
            DrawIndex(index, roomObjectOnFace.Shape, roomObjectOnFace.Matrix);
        }

        /// <summary>
        /// Each light container is drawn once, when its first light appears in the list, unless
        /// that light or the container is being transformed. Every light is then drawn through
        /// DrawLightOnFace, which applies the same transform check.
        /// </summary>
        public void DrawLightsOnFace(List<LightOnFace> lightsOnFace)
        {
            List<LightContainer> containers = new List<LightContainer>();

            foreach (LightOnFace lightOnFace in lightsOnFace)
            {
                if (lightOnFace.Light.Container != null && !containers.Contains(lightOnFace.Light.Container))
                {
                    containers.Add(lightOnFace.Light.Container);

                    if (!DrawLightIfInContour(lightOnFace))
                    {

                        DrawLightContainer(lightOnFace.Light.Container, lightsOnFace, false);
                    }
                }
                DrawLightOnFace(lightOnFace, false, false, false);
            }
        }

        /// <summary>
        /// Joins the centres of the container's first and last lights with one line, in the
        /// selection colour when isCurrent. Nothing is drawn unless both end lights are among the
        /// lights projected on this face.
        /// </summary>
        private void DrawLightContainer(LightContainer container, ICollection<LightOnFace> lightsOnFace, bool isCurrent)
        {
            SimpleChainLightContainer lightContainer = container as SimpleChainLightContainer;

            if (lightContainer != null)
            {
                List<Light> lights = lightContainer.GetLights();

                LightOnFace currentLop = GetLightOnFase(lightsOnFace, lights[0]);
                LightOnFace lastLop = GetLightOnFase(lightsOnFace, lights[lights.Count - 1]);

                if (currentLop != null && lastLop != null)
                {
                    using (Pen pen = new Pen(isCurrent ? ColorSchema.SelectedObjectColor : ColorSchema.LevelGraphic.LightColor))
                    {
                        DrawLine(pen, currentLop.CenterPoint, lastLop.CenterPoint);
                    }
                }
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Linear search by reference; returns null when the light has no projection on this face.
        /// </summary>
        private LightOnFace GetLightOnFase(ICollection<LightOnFace> lightsOnFace, Light light)
        {
            foreach (LightOnFace lightOnFase in lightsOnFace)
            {
                if (lightOnFase.Light == light)
                {
                    return lightOnFase;
                }
            }
            return null;
        }

        /// <summary>
        /// Skips the sun when there is no document or when the tool manager is transforming the
        /// sun.
        /// </summary>
        public void DrawSun(ConstructionFace face)
        {
            if (Get.Document == null)
                return;

            if (ToolManager.CurrentTransformedObject == Get.Document.Sun)
                return;

            DrawSun(Get.Document.Sun, face);
        }
        /// <summary>
        /// Draws the sun's path projected onto the face as a smoothed gray curve; a null face draws
        /// nothing.
        /// </summary>
        public void DrawSunTrajectory(ConstructionFace face)
        {
            if (face == null)
                return;
            DrawShapeSmooth(SunUtils.GetTrajectoryProjectionOnFace(Get.Document.LandArea, face), Pens.Gray, null);
        }
        /// <summary>
        /// Chooses the on or off icon by visibility. A sun with auto settings that is not visible
        /// draws nothing, and a NaN projection means the sun position has no point on this face.
        /// </summary>
        public void DrawSun(Priteza.Datamodel.Architect.Lights.Sun sun, ConstructionFace face)
        {
            Icon icon = sun.Visible ? SunUtils.SunIcon : SunUtils.SunOffIcon;
            if (icon == null)
                return;

            if (sun.AutoSettings && !sun.Visible)
                return;

            Point2D point = SunUtils.GetLocationProjectionOnFace(sun, face);

            if (!point.IsNaN())
                DrawIcon(icon, point);
        }

        /// <summary>
        /// Leaves out transformed lights and sends portal lights to their own routine. For enabled
        /// lights the lit area is outlined first: spot lights with their exact lighting shape,
        /// others with an ellipse fitted to its bounds. The icon is drawn in both cases, with a
        /// 2-unit selection-coloured pen when the light is current or selected.
        /// </summary>
        public void DrawLightOnFace(LightOnFace lightOnFace, bool isCurrent, bool isSelected, bool isHighlight)
        {
            if(DrawLightIfInContour(lightOnFace))
                return;

            if(lightOnFace.Light is PortalLight)
            {
                DrawPortalLightOnFace(lightOnFace, isCurrent);
                return;
            }

            Color borderColor = Color.Gray;
            float penWidth = 1.0f;
            if (isCurrent | isSelected)
            {
                penWidth = 2.0f;
                borderColor = SelectedObjectColor;
            }


            bool enabled = lightOnFace.Light.IsEnabled;

            if(enabled)
            {
                using (Pen pen = new Pen(borderColor))
                {
                    Area areaOnFace = lightOnFace.LightingShapeOnFace;
                    if (lightOnFace.Light is SpotLight)
                    {
                        DrawShape(areaOnFace, pen);
                    }
                    else
                    {
                        DrawEllipse(areaOnFace.GetBounds(), pen);
                    }
                }
            }

            LevelGraphic2D.DrawLightWithIcon(this, lightOnFace.Light, lightOnFace.CenterPoint, lightOnFace.Light.Color, enabled, borderColor, penWidth, lightOnFace.Angle);
        }

        /// <summary>
        /// Draws nothing. It returns true when the tool manager holds this LightOnFace, the light's
        /// container, or another LightOnFace of the same light; callers then leave the light or its
        /// container undrawn.
        /// </summary>
        private bool DrawLightIfInContour(LightOnFace lightOnFace)
        {
            if(lightOnFace == ToolManager.CurrentTransformedObject)
            {
                return true;
            }
            if (lightOnFace.Light.HasContainer && lightOnFace.Light.Container == ToolManager.CurrentTransformedObject)
            {
                return true;
            }
            LightOnFace contourLightOnFace = ToolManager.CurrentTransformedObject as LightOnFace;
            if (contourLightOnFace != null && contourLightOnFace.Light == lightOnFace.Light)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the portal shape with the light colour and a gray or selection-coloured border. A
        /// disabled light keeps its colour at the transparency LevelGraphic2D defines for invisible
        /// lights. The arrows are drawn on top.
        /// </summary>
        private void DrawPortalLightOnFace(LightOnFace lightOnFace, bool isCurrent)
        {
            PortalLight light = (PortalLight)lightOnFace.Light;
            Color c = light.Color;
            float borderWidth = 1.0f;
            Color borderColor;
            if (isCurrent)
            {
                borderColor = SelectedObjectColor;
            }
            else
            {
                borderColor = Color.Gray;
            }
            if (!light.IsEnabled)
            {
                c = Color.FromArgb(LevelGraphic2D.InvisibleLightColorTransparency, c);
            }
            using (Pen pen = new Pen(borderColor, borderWidth))
            using (Brush brush = new SolidBrush(c))
            {
                DrawShape(lightOnFace.ShapeOnFace, pen, brush);
            }

            DrawPortalLightArrows(lightOnFace);
        }

        /// <summary>
        /// Places arrows along the portal's X axis through its centre. The nominal span is the
        /// light's width centred on CenterPoint. When that segment crosses the outline of the shape
        /// exactly twice, the two crossing points, ordered by X, replace it.
        /// </summary>
        private void DrawPortalLightArrows(LightOnFace lightOnFace)
        {
            Point2D perpendicular = (lightOnFace.CenterPoint - lightOnFace.OrtX * lightOnFace.Width / 2);
            Point2D start = perpendicular;
            Point2D end = start + lightOnFace.OrtX * lightOnFace.Width;

            Segment2D mid = new Segment2D(start, end);
            Point2DCollection result = new Point2DCollection();

            foreach (Segment2D segment in ShapeTools.CreateSegmentsFromShape(lightOnFace.ShapeOnFace, AffineTransform.Empty))
            {
                Point2D p = default(Point2D);
                if (mid.CrossedWith(segment, out p, true))
                {
                    result.Add(p);
                }
            }
            if (result.Count == 2)
            {
                if (result[0].X < result[1].X)
                {
                    start = result[0];
                    end = result[1];
                }
                else
                {
                    start = result[1];
                    end = result[0];
                }
            }

            //static variables
            double distanceBetweenArrows = 200;//in milimiters
            double arrowLength = 100;          //in milimiters

            //calculated variables
            double distance = start.Distance(end);
            // Integer division gives one arrow per full 200 units, with at least one. Example: a
            // 650-unit span gives 3 arrows and a step of about 216.7, placed at half steps of
            // about 108, 325 and 542 from the start; a 150-unit span gives one arrow at 75.
            int arrowCount = (int)distance / (int)distanceBetweenArrows;
            if (arrowCount == 0)
            {
                arrowCount = 1;
            }
            double step = arrowCount > 0 ? distance / arrowCount : distance;

            for (int i = 0; i < arrowCount; i++)
            {
                Point2D p = start + (lightOnFace.OrtX * step * (i + 0.5));
                // Each arrow is 100 units long and points along the normal of OrtX; its enabled
                // look follows the light.
                LevelGraphic2D.DrawLightArrow(this, p, p + (lightOnFace.OrtX.Normal() * arrowLength), lightOnFace.Light.IsEnabled);
            }
        }

        /// <summary>
        /// Dormers without a room are skipped. The highlight test (highlighting on and dormer in
        /// BackObjects) is passed as the current flag, while selected and highlight stay false.
        /// </summary>
        public void DrawRoofDormersOnFace(ICollection<RoofDormerOnFace> list)
        {
            foreach (RoofDormerOnFace rdof in list)
            {
                Priteza.Datamodel.Architect.RoofDormers.RoofDormer rd = rdof.RoofDormer;

                if (rd.Room != null)
                {
                    bool isCurrent = highlightMode && (ToolManager.BackObjects.Contains(rd));

                    DrawRoofDormerOnFace(rdof, false, false, isCurrent);
                }
            }
        }

        /// <summary>
        /// Returns when the dormer is being transformed or has no room. Otherwise it draws the
        /// hatched contour frame first, then the dormer shape, then an alpha-60 selection overlay
        /// when current or selected and not shadowed. Under PlaceFullTileMeasures the shape itself
        /// is left out.
        /// </summary>
        protected void DrawRoofDormerOnFace(RoofDormerOnFace a, bool isCurrent, bool isSelected, bool isHighlight)
        {
            if (a == ToolManager.CurrentTransformedObject)
                return;
            RoofDormerOnFace a2 = ToolManager.CurrentTransformedObject as RoofDormerOnFace;
            if (a2 != null && a2.RoofDormer == a.RoofDormer)
                return;

            if (a.RoofDormer.Room == null)
                return;

            bool isShadow = IsShadowingObject(a);

            if (a.Contour != null)
            {
                DrawRoofDormerContour(a, isCurrent, isSelected, isHighlight, isShadow);
            }

            Area shape = a.ShapeOnPlane;

            Color fillColor = (OutputMode || PrintPreviewMode) ? Color.White : WallColor;
            Color borderColor = WallBorderColor;
            if (isShadow)
            {
                borderColor = ShadowColor(borderColor);
                fillColor = ShadowColor(fillColor);
            }

            if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
            {
                using (Brush brush = new SolidBrush(fillColor))
                using (Pen pen = LineDrawingHelper.Instance.GetPen(a.RoofDormer.RoofBevel, this, borderColor))
                {
                    // Painting white first gives the translucent wall colour an opaque base, so
                    // the contour hatch and anything else beneath does not show through the
                    // dormer.
                    DrawShape(shape, pen, Brushes.White);
                    DrawShape(shape, pen, brush);
                }
            }

            if ((isCurrent || isSelected) && !isShadow)
            {
                using (Pen pen = LineDrawingHelper.Instance.GetPen(a.RoofDormer.RoofBevel, this, borderColor))
                using (Brush brush = new SolidBrush(Color.FromArgb(60, SelectedObjectColor)))
                {
                    DrawShape(shape, pen, brush);
                }
            }
        }

        /// <summary>
        /// The frame is the contour shape minus the dormer shape. It is filled with a
        /// backward-diagonal hatch in the border colour over white, and only the border turns to
        /// the selection colour when current or selected.
        /// </summary>
        protected void DrawRoofDormerContour(RoofDormerOnFace a, bool isCurrent, bool isSelected, bool isHighlight, bool isShadow)
        {
            Area shape = a.ShapeOnPlane;

            Area diff = new Area(a.Contour.ShapeOnPlane);
            diff.Subtract(new Area(shape));

            Color borderColor = WallBorderColor;
            Color fillColor = Color.White;

            Color hatchColor = WallBorderColor;

            if (isShadow)
            {
                borderColor = ShadowColor(borderColor);
                fillColor = ShadowColor(fillColor);
                hatchColor = ShadowColor(hatchColor);
            }
            else if (isCurrent || isSelected)
            {
                borderColor = SelectedObjectColor;
            }

            using (Brush brush = new HatchBrush(HatchStyle.BackwardDiagonal, hatchColor, fillColor))
            using (Pen pen = LineDrawingHelper.Instance.GetPen(a.RoofDormer.RoofBevel, this, borderColor))
            {
                DrawShape(diff, pen, brush);
            }
        }



        /// <summary>
        /// Runs only when the RoomObject work mode is supported. Sockets are filtered by the pin of
        /// the current room object; with no current object the pin stays null.
        /// </summary>
        public void DrawSockets(ConstructionFace face)
        {
            if (Get.UIManager.IsCurrentlySupported(WorkModes.RoomObject))
            {
                Pin pin = null;

                if (Get.SaniSelector.CurrentRoomObject != null)
                {
                    pin = Get.SaniSelector.CurrentRoomObject.Pin;
                }

                foreach (Socket socket in FaceShell.GetAvailableSockets(face, pin))
                {
                    DrawSocket(face, socket, false);
                }
            }
        }

        /// <summary>
        /// Outlines the socket shape in magenta (2 units wide when highlighted) and draws a
        /// diagonal cross inside it.
        /// </summary>
        protected void DrawSocket(ConstructionFace face, Socket socket, bool isHighlight)
        {
            Shape shape = FaceShell.GetShapeOnFace(face, socket);

            using (Pen pen = isHighlight ? new Pen(Color.Magenta, 2) : new Pen(Color.Magenta))
            {
                DrawShape(shape, pen);

                Rectangle2D rect = shape.GetBounds();

                //x + (w/2)*cos(45) = x + ((w/2))*(1-(1/sqrt(2)));
                double delta = rect.Width / 2 * (1 - 1 / System.Math.Sqrt(2));

                // For bounds 100 units wide, delta is about 14.6, so each diagonal starts at (MinX
                // + 14.6, MinY + 14.6), a point on the circle inscribed in the bounds.
                DrawLine(pen, new Point2D(rect.MinX + delta, rect.MinY + delta), new Point2D(rect.MaxX - delta, rect.MaxY - delta));
                DrawLine(pen, new Point2D(rect.MaxX - delta, rect.MinY + delta), new Point2D(rect.MinX + delta, rect.MaxY - delta));

            }

        }



        /// <summary>
        /// Draws the selected and current elements of the active work mode, then their selection
        /// corners and axis orts. In mural or room-object mode, each current or selected mural,
        /// extended mural and room object is redrawn in selection colours unless hidden. It is
        /// registered in _selectedElements when it or its group is in the room's selection, and
        /// otherwise handed to SolveMuralGroupSelection. Aperture and roof-dormer modes draw their
        /// own corners. Nothing happens without a current room.
        /// </summary>
        public void DrawSelection(System.Collections.Generic.ICollection<MuralOnFace> muralsOnFace,
                                  System.Collections.Generic.ICollection<MuralOnFaceEx> muralsOnFaceEx,
                                  System.Collections.Generic.ICollection<ApertureOnFace> aperturesOnFace,
                                  System.Collections.Generic.ICollection<RoomObjectOnFace> roomObjectsOnFace,
                                  System.Collections.Generic.ICollection<RoofDormerOnFace> roofDormersOnFace,
                                  List<RoomObject> distantSelectedObjects)
        {
            if (Get.CurRoom == null)
                return;

            WorkModes workMode = Get.UIManager.WorkMode;
            // WorkModes is tested as flags for RoomObject, so any combined mode that includes
            // RoomObject counts, while Mural must match exactly.
            bool murWroMode = (workMode == WorkModes.Mural || (workMode & WorkModes.RoomObject) == WorkModes.RoomObject);

            System.Collections.Generic.List<RoomElement> sel = Get.CurRoom.GetSelectedElements();

            // Rebuilt on every call, so the registrations reflect only this pass.
            _selectedElements = new List<KeyValuePair<Transformed2DObject, RoomElement>>();
            Transformed2DObject singleSelectedObject = null;

            System.Collections.Generic.List<GroupObject> selectedGroupList = new System.Collections.Generic.List<GroupObject>();

            if (murWroMode)
            {
                foreach (MuralOnFace mof in muralsOnFace)
                {
                    Priteza.Datamodel.Architect.Murals.Mural m = mof.Mural;

                    if (m.Room == null)
                        continue;

                    // A mural counts as current only in Mural mode and only while no room object
                    // or mural is selected, so an explicit selection takes precedence over the
                    // current element.
                    bool isCurMur = (m == m.Room.CurrentMural && workMode == WorkModes.Mural && !this.IsAnyRegionAnyMuralObjectSelected);
                    bool isSelMur = IsSelected(m);

                    if (isSelMur || isCurMur)
                    {
                        if (!m.Hidden)
                            DrawMuralOnFace(mof, isCurMur, isSelMur, false, false);

                        if (!IsCurrentElementIsChildOfSelected(m, mof, sel))
                        {
                            SolveMuralGroupSelection(m, mof, sel, isCurMur, selectedGroupList);

                            if (isCurMur)
                            {
                                singleSelectedObject = mof;
                            }
                        }
                    }
                }

                foreach (MuralOnFaceEx muralEx in muralsOnFaceEx)
                {
                    Priteza.Datamodel.Architect.Murals.Mural m = muralEx.Mural;

                    if (m.Room == null)
                        continue;

                    bool isCurMur = (m == m.Room.CurrentMural && workMode == WorkModes.Mural && !this.IsAnyRegionAnyMuralObjectSelected);
                    bool isSelMur = IsSelected(m);

                    if (isSelMur || isCurMur)
                    {
                        if (!m.Hidden)
                            DrawMuralOnFaceEx(muralEx, isCurMur, isSelMur, false, false);

                        if (!IsCurrentElementIsChildOfSelected(m, muralEx, sel))
                        {
                            SolveMuralGroupSelection(m, muralEx, sel, isCurMur, selectedGroupList);

                            if (isCurMur)
                            {
                                singleSelectedObject = muralEx;
                            }
                        }
                    }
                }

                foreach (RoomObjectOnFace r in roomObjectsOnFace)
                {
                    Priteza.Datamodel.Architect.RoomObject ro = r.RoomObject;

                    if (ro.Room == null)
                        continue;

                    bool isCurRo = (ro == ro.Room.RoomObjects.Current && ((workMode & WorkModes.RoomObject) == WorkModes.RoomObject) && !this.IsAnyRegionAnyMuralObjectSelected);
                    bool isSelRo = IsSelected(ro);

                    if (isSelRo || isCurRo)
                    {
                        if (!ro.Hidden)
                            DrawRoomObjectOnFace(r, isCurRo, isSelRo, distantSelectedObjects.Contains(r.RoomObject));

                        if (!IsCurrentElementIsChildOfSelected(ro, r, sel))
                        {
                            SolveMuralGroupSelection(ro, r, sel, isCurRo, selectedGroupList);

                            if (isCurRo)
                            {
                                singleSelectedObject = r;
                            }
                        }
                    }
                }

                // With a selection, a single selected group gets group bounds and anything else
                // gets the union of _selectedElements. With the Select tool, the orts start at the
                // first registered element's origin and axis for a single selection, and at
                // Point2D.Zero with the X ort otherwise. Without a selection, the current
                // element's own orts are used, unless a group was marked and single-element mode
                // is off.
                if (sel.Count > 0)
                {
                    Point2D currenctPoint = Point2D.Zero;
                    Vector2D axisX = Vector2D.OrtX;
                    if (sel.Count == 1)
                    {
                        GroupObject elem = sel[0] as GroupObject;
                        if (elem != null)
                        {
                            SolveGroupSingleSelection(elem, selectedGroupList, true, SelectedGroupColor);
                        }
                        else
                        {
                            DrawSelectionBoundsOnFace(_selectedElements);
                        }
                        if (_selectedElements.Count > 0)
                        {
                            currenctPoint = _selectedElements[0].Key.Origin + _selectedElements[0].Key.UserOrigin;
                            axisX = _selectedElements[0].Key.UserOrtX;
                        }
                    }
                    else
                    {
                        DrawSelectionBoundsOnFace(_selectedElements);
                    }
                    if (Get.UIManager.CurrentToolType == Priteza.Framework.UI.Tools.ToolTypes.Select)
                    {
                        DrawOrts(currenctPoint, axisX, Vector2D.OrtY);
                    }
                }
                else if (singleSelectedObject != null && Get.UIManager.CurrentToolType == Priteza.Framework.UI.Tools.ToolTypes.Select)
                {
                    if (selectedGroupList.Count == 0 || Get.UIManager.SingleElementMode)
                        DrawOrts(singleSelectedObject.Origin + singleSelectedObject.UserOrigin, singleSelectedObject.UserOrtX, Vector2D.OrtY);
                    else
                        DrawOrts(Point2D.Zero, Vector2D.OrtX, Vector2D.OrtY);
                }
            }
            else if (workMode == WorkModes.Aperture)
            {
                // Apertures are drawn in selection state and boxed only when no object is being
                // transformed; a door is boxed by its outline shape instead of its opening.
                foreach (ApertureOnFace ap in aperturesOnFace)
                {
                    Priteza.Datamodel.Architect.Apertures.Aperture a = ap.Aperture;

                    if (a.Level == null)
                        continue;

                    bool isCurAp = (a == Get.CurAperture);
                    bool isSelAp = a.Level.Apertures.Selected.Contains(a);

                    if (isSelAp || isCurAp)
                    {
                        Area shape = ap.ShapeOnPlane;
                        
                        if (a is Priteza.Datamodel.Architect.Apertures.DoorAperture)
                        {
                            shape = ap.GetOutlineShape();
                        }

                        if (ToolManager.CurrentTransformedObject == null)
                        {
                            DrawApertureOnFace(ap, isCurAp, isSelAp, false, false);
                            DrawSelectionBoundsOnFace(shape, SelectedObjectColor);
                        }

                    }
                }

            }
            else if (workMode == WorkModes.RoofDormer)
            {
                // Current or selected dormers are redrawn and boxed by the bounds of their
                // contour.
                foreach (RoofDormerOnFace rdof in roofDormersOnFace)
                {
                    Priteza.Datamodel.Architect.RoofDormers.RoofDormer rd = rdof.RoofDormer;

                    if (rd.Room != null)
                    {
                        bool isCurrentRD = (rd == rd.Level.CurrentRoofDormer && workMode == WorkModes.RoofDormer);
                        bool isSelectedRD = rd.Level.RoofDormers.IsSelected(rd);

                        if (isCurrentRD || isSelectedRD)
                        {
                            DrawRoofDormerOnFace(rdof, isCurrentRD, isSelectedRD, false);
                            DrawSelectionBoundsOnFace(rdof.Contour.ShapeOnPlane, SelectedObjectColor);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works only in Light work mode. Current or selected lights are drawn in selection state,
        /// each container once, and groupSelection collects the union of their bounds. Corners
        /// around that union appear when more than one light is selected, unless the current
        /// light's container holds exactly as many lights as are selected.
        /// </summary>
        public void DrawSelectedLights(System.Collections.Generic.ICollection<LightOnFace> lightsOnFace)
        {
            if (WorkMode != WorkModes.Light)
                return;

            Rectangle2D groupSelection = null;
            List<LightContainer> containers = new List<LightContainer>();


            foreach (LightOnFace lightOnFace in lightsOnFace)
            {
                bool isCurLight = (lightOnFace.Light == Get.CurLight && WorkMode == WorkModes.Light && !this.IsAnyRegionAnyMuralObjectSelected);
                bool isSelLight = Get.Document.Lights.Selected.Contains(lightOnFace.Light);

                if (isCurLight || isSelLight)
                {
                    if (lightOnFace.Light.Container != null && !containers.Contains(lightOnFace.Light.Container))
                    {
                        containers.Add(lightOnFace.Light.Container);

                        if (!DrawLightIfInContour(lightOnFace))
                        {
                            DrawLightContainer(lightOnFace.Light.Container, lightsOnFace, true);
                        }
                    }

                    DrawLightOnFace(lightOnFace, isCurLight, isSelLight, false);

                    if (groupSelection == null)
                    {
                        groupSelection = lightOnFace.ShapeOnPlane.GetBounds();
                    }
                    else
                    {
                        groupSelection.Add(lightOnFace.ShapeOnPlane.GetBounds());
                    }
                }
            }
            if (Get.Document.Lights.Selected.Count > 1)
            {
                if (Get.CurLight.Container == null || Get.CurLight.Container.LightsCount != Get.Document.Lights.Selected.Count)
                {
                    using (Pen pen = new Pen(SelectedObjectColor))
                    {
                        DrawCorners(groupSelection, AffineTransform.Empty, pen);
                    }
                }
            }
        }
        /// <summary>
        /// Both overloads draw selection corners around the bounds with a pen of the given colour.
        /// </summary>
        protected void DrawSelectionBoundsOnFace(Area a, Color color)
        {
            using (Pen pen = new Pen(color))
            {
                DrawCorners(a.GetBounds(), AffineTransform.Empty, pen);
            }
        }
        protected void DrawSelectionBoundsOnFace(Rectangle2D a, Color color)
        {
            using (Pen pen = new Pen(color))
            {
                DrawCorners(a.GetBounds(), AffineTransform.Empty, pen);
            }
        }

        /// <summary>
        /// Lets the base class decide, through NeedDrawElementForGroupSelection, whether the group
        /// still needs drawing. If it does, the bounds are measured on the current visible face, or
        /// on the current mural face in Mural view mode when one exists, and the group is added to
        /// selectedGroupList.
        /// </summary>
        private void SolveGroupSingleSelection(GroupObject roomElement, List<GroupObject> selectedGroupList, bool isCheckOutOfSelection, Color col)
        {
            if (NeedDrawElementForGroupSelection(roomElement, selectedGroupList, isCheckOutOfSelection) == false)
            {
                return;
            }
            Priteza.Datamodel.Architect.Surface face = Get.CurrentVisibleFace.Surface;
            if (Get.UIManager.ViewMode == ViewModes.Mural)
            {
                if (Get.CurrentMuralFace != null)
                {
                    face = Get.CurrentMuralFace.Surface;
                }
            }
            DrawGroupBoundsOnFace(roomElement, face, col);
            selectedGroupList.Add(roomElement);
        }

        /// <summary>
        /// Registers the element in _selectedElements and returns true in three cases: the element
        /// is selected itself; its root group is selected and the explorer is not active (it is
        /// registered under its direct group); or its direct group is selected (registered once per
        /// group). When none applies it returns false, and the caller then handles the element's
        /// own marks.
        /// </summary>
        private bool IsCurrentElementIsChildOfSelected(RoomElement roomElement, Transformed2DObject obj, List<RoomElement> sel)
        {
            if (sel.Contains(roomElement))
            {
                _selectedElements.Add(new KeyValuePair<Transformed2DObject, RoomElement>(obj, roomElement));
                return true;
            }
            if (roomElement.Group != null && !Get.UIManager.ExplorerActivated() && sel.Contains(roomElement.GetRootParentGroup()))
            {
                _selectedElements.Add(new KeyValuePair<Transformed2DObject, RoomElement>(obj, roomElement.Group));
                return true;
            }
            if (roomElement.Group != null && sel.Contains(roomElement.Group))
            {
                if (_selectedElements.Any(item => item.Value == roomElement.Group) == false)
                {
                    _selectedElements.Add(new KeyValuePair<Transformed2DObject, RoomElement>(obj, roomElement.Group));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges the bounds of every registered entry into one path: groups through
        /// GetBoundsOnFace on PrevDrawedFace, others through their projected shape. Corners are
        /// then drawn around the path's total bounds. Nothing is drawn during a transform or for an
        /// empty list.
        /// </summary>
        private void DrawSelectionBoundsOnFace(List<KeyValuePair<Transformed2DObject, RoomElement>> _selectedElements)
        {
            if (ToolManager.CurrentTransformedObject != null)
            {
                return;
            }
            GeneralPath path = null;
            foreach (KeyValuePair<Transformed2DObject, RoomElement> element in _selectedElements)
            {
                if (element.Value is GroupObject)
                {
                    Rectangle2D rect = GetBoundsOnFace(element.Value as GroupObject, PrevDrawedFace.Surface);
                    if (path == null)
                    {
                        path = new GeneralPath(rect);
                    }
                    else
                    {
                        path.Append(rect, false);
                    }
                }
                else
                {
                    if (path == null)
                    {
                        path = new GeneralPath(element.Key.ShapeOnPlane);
                    }
                    else
                    {
                        path.Append(element.Key.ShapeOnPlane, false);
                    }
                }
            }
            if (path != null)
            {
                DrawSelectionBoundsOnFace(path.GetBounds(), SelectedObjectColor);
            }

        }

        /// <summary>
        /// Draws selection marks for an element not covered by a selected group; nothing is drawn
        /// without a room or during a transform. A grouped element marks its root group, and the
        /// element itself is boxed when it is in sel. For a grouped element with a visible face, a
        /// single selected subgroup missing from sel is boxed in the object colour; other elements
        /// are boxed directly. In single-element mode with nothing selected, the current mural or
        /// room object of the matching work mode is boxed too.
        /// </summary>
        private void SolveMuralGroupSelection(RoomElement roomElement, Transformed2DObject obj, List<RoomElement> sel, bool isCurrent, List<GroupObject> selectedGroupList)
        {
            if (roomElement.Room == null)
                return;
            if (ToolManager.CurrentTransformedObject != null)
            {
                return;
            }

            Priteza.Datamodel.Architect.Murals.Mural m = roomElement as Priteza.Datamodel.Architect.Murals.Mural;
            Priteza.Datamodel.Architect.RoomObject r = roomElement as Priteza.Datamodel.Architect.RoomObject;

            if (roomElement.Group != null)
            {
                SolveGroupSingleSelection(roomElement.GetRootParentGroup(), selectedGroupList, true, SelectedGroupColor);
            }

            if (sel.Count > 0 && sel.Contains(roomElement))
            {
                DrawSelectionBoundsOnFace(obj.ShapeOnPlane, SelectedObjectColor);
            }

            if (roomElement.Group != null && Get.CurrentVisibleFace != null)
            {
                GroupObject sel2 = null;
                if (Util.Util.TryGetSingleSelectionSubgroup(out sel2))
                {
                    if (sel2 != null && sel.Contains(sel2) == false)
                    {
                        SolveGroupSingleSelection(sel2, selectedGroupList, true, SelectedObjectColor);
                    }
                }
            }
            else
            {
                DrawSelectionBoundsOnFace(obj.ShapeOnPlane, SelectedObjectColor);
            }

            bool fl = false;

            bool a = Get.UIManager.SingleElementMode && !Get.CurRoom.GetSelectedElements().Any();
            if (m != null)
            {
                fl = (Get.CurRoom.CurrentMural == m && Get.UIManager.WorkMode == WorkModes.Mural) && a;
            }
            else if (r != null)
            {
                fl = (Get.CurRoom.CurrentRoomObject == r && Get.UIManager.WorkMode == WorkModes.RoomObject) && a;
            }
            if (fl)
            {
                DrawSelectionBoundsOnFace(obj.ShapeOnPlane, SelectedObjectColor);
            }

        }

        /// <summary>
        /// After the base highlights, draws highlight corners for each object in the tool manager's
        /// BackObjects. Sockets are redrawn thicker. Grouped murals and room objects are boxed by
        /// their root group's bounds on PrevDrawedFace, and other objects by their own shape; room
        /// objects are not boxed in output mode. Without PrevDrawedFace, that is before DrawFace or
        /// after the document closed, nothing is drawn.
        /// </summary>
        public override void DrawHighlightings()
        {
            if (PrevDrawedFace == null)
            {
                return;
            }

            base.DrawHighlightings();

            foreach (object obj in ToolManager.BackObjects)
            {
                Socket socket = obj as Socket;
                if (socket != null)
                {
                    DrawSocket(PrevDrawedFace, socket, true);
                }
                else if (obj is RoomObjectOnFace roomObjectOnFace)
                {
                    if (!OutputMode)
                    {
                        if (roomObjectOnFace.RoomObject?.Group != null)
                        {
                            DrawGroupBoundsOnFace(roomObjectOnFace.RoomObject.GetRootParentGroup(), PrevDrawedFace.Surface, this.HighlightPenColor);
                        }
                        else
                        {
                            DrawSelectionBoundsOnFace(roomObjectOnFace.ShapeOnPlane, HighlightRoomElementPenColor);
                        }
                    }
                    
                }
                else if (obj is MuralOnFace muralOnFace)
                {
                    if (muralOnFace.Mural?.Group != null)
                    {
                        DrawGroupBoundsOnFace(muralOnFace.Mural.GetRootParentGroup(), PrevDrawedFace.Surface, this.HighlightPenColor);
                    }
                    else
                    {
                        DrawSelectionBoundsOnFace(muralOnFace.ShapeOnPlane, HighlightRoomElementPenColor);
                    }
                }
                else if (obj is MuralOnFaceEx muralOnFace2)
                {
                    if (muralOnFace2.Mural?.Group != null)
                    {
                        DrawGroupBoundsOnFace(muralOnFace2.Mural.GetRootParentGroup(), PrevDrawedFace.Surface, this.HighlightPenColor);
                    }
                    else
                    {
                        DrawSelectionBoundsOnFace(muralOnFace2.ShapeOnPlane, HighlightRoomElementPenColor);
                    }
                }
                else if (obj is ApertureOnFace apertureOnFace)
                {
                    Area area = apertureOnFace.ShapeOnPlane;
                    if (apertureOnFace.Aperture is DoorAperture door)
                    {
                        // A door with an enabled platband is boxed by the platband's schematic
                        // shape instead of its opening.
                        Platband platband = door.GetElementsOfType<Platband>().FirstOrDefault();
                        if (platband != null && platband.Enabled)
                        {
                            area = new Area(platband.GetSchematicPresentation(false).Shape);
                        }
                    }
                    DrawSelectionBoundsOnFace(area, HighlightRoomElementPenColor);
                }
                else if (obj is RoofDormerOnFace)
                {
                    RoofDormerOnFace rdof = (RoofDormerOnFace)obj;
                    if (rdof.Contour?.ShapeOnPlane != null)
                    {
                        DrawSelectionBoundsOnFace(rdof.Contour.ShapeOnPlane, HighlightRoomElementPenColor);
                    }
                }
                else if (obj is GroupObject)
                {
                    DrawGroupBoundsOnFace((GroupObject)obj, PrevDrawedFace.Surface, HighlightRoomElementPenColor);
                }
            }
        }

        /// <summary>
        /// Pairs each selection-marked projected object with the element or group it stands for.
        /// DrawSelection rebuilds it, and it is read for the combined selection bounds and the ort
        /// origin.
        /// </summary>
        private List<KeyValuePair<Transformed2DObject, RoomElement>> _selectedElements = new List<KeyValuePair<Transformed2DObject, RoomElement>>();

        /// <summary>
        /// Builds a group's box on a face. The width and thickness directions are rotated by the
        /// connector's Z rotation (degrees converted to radians) and projected at mounting height,
        /// and their X extent is moved to the group's projected location. Y starts at the lower
        /// projected value and spans group.Height. Example, for a surface whose X follows global X:
        /// rotation 0, width 1200 and thickness 600 give projected X values of globOrig.X + 1200
        /// and globOrig.X, so the box spans rlc.X to rlc.X + 1200.
        /// </summary>
        private Rectangle2D GetBoundsOnFace(GroupObject group, Priteza.Datamodel.Architect.Surface surface)
        {
            double grH = group.GlobalMountingHeight;
            Point3D grLoc = group.GlobalConnector.Location;
            Vector2D axisX = Vector2D.OrtX;
            axisX = axisX.Rotate(group.GlobalConnector.RotationZ * System.Math.PI / 180);
            Vector2D directionX = axisX * group.Width;

            axisX = axisX.Rotate(System.Math.PI / 2);

            Vector2D directionY = axisX * group.Thickness;

            Point2D p1 = surface.Project(new Point3D(directionX.X, directionX.Y, grH));
            Point2D p2 = surface.Project(new Point3D(directionY.X, directionY.Y, grH));

            Point2D rlc = surface.Project(grLoc); // rlc = room location on Current face
            Point2D globOrig = surface.Project(Point3D.Zero);

            double rWidth = System.Math.Min(p1.X, p2.X) + rlc.X - globOrig.X;
            double rHeigth = System.Math.Min(p1.Y, p2.Y);
            double rWidthEnd = System.Math.Max(p1.X, p2.X) + rlc.X - globOrig.X;
            Rectangle2D ret = new Rectangle2D(rWidth, rHeigth, rWidthEnd - rWidth, group.Height);
            return ret;
        }

        private void DrawGroupBoundsOnFace(GroupObject group, Priteza.Datamodel.Architect.Surface surface, Color col)
        {
            Rectangle2D ret = GetBoundsOnFace(group, surface);
            using (Pen pen = new Pen(col))
            {
                DrawCorners(ret, AffineTransform.Empty, pen);
            }
        }

        /// <summary>
        /// Outlines or renders the regions of the face according to the layers. A tiled region with
        /// the Tiles layer gets full tile rendering in output mode when RenderAllRegions is on, and
        /// otherwise each tile is outlined; with tiles off, the region is outlined when
        /// technological textures are on. Textured regions are drawn only with the
        /// TechnologicTextures layer: filled with their texture in output when decorative textures
        /// are on and the material has one, and outlined otherwise.
        /// </summary>
        private void DrawRegions(ConstructionFace face, bool isOutputMode)
        {
            // Сохраняем параметры вывода.
            System.Drawing.Graphics drawGraphics = this.Graphics;
            Bitmap image = null;

            Rectangle2D bounds = Rectangle2D.Empty;
            Matrix scaleMatrix = new Matrix();
            System.Drawing.Point shift = System.Drawing.Point.Empty;
            // Offscreen path: the regions are rendered into a bitmap of the bounds size times
            // Scale. Its origin is moved to the device position of the bounds corner, further by
            // the bitmap height when the view is inverted, and the bitmap is composited back at
            // the opposite offset once drawing is done.
            if (isOutputMode)
            {
                // Определяем области вывода.
                bounds = face.CalculateFaceArea(false).GetBounds();

                // Расчитываем положения и размер битмапа.
                image = new Bitmap((int)(bounds.Width * Scale), (int)(bounds.Height * Scale));
                this.Graphics = System.Drawing.Graphics.FromImage(image);

                System.Drawing.PointF[] lp = { new System.Drawing.PointF((float)bounds.X, (float)bounds.Y) };
                Matrix.TransformPoints(lp);

                shift.X = (int)-lp[0].X;
                shift.Y = -(int)(lp[0].Y - (Inverted ? bounds.Height * Scale : 0));

                scaleMatrix.Translate(shift.X, shift.Y);

                this.Graphics.MultiplyTransform(scaleMatrix);

            }

            bool renderAllRegions = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RenderAllRegions);
            bool renderTiles = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Tiles);

            bool renderTextrues = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.DecorativeTextures);
            bool renderTechTextrues = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnologicTextures);

            Color tileBorderColor = TileBorderColor;

            if (OutputMode)
            {
                tileBorderColor = ShadowColor(tileBorderColor);
            }

            // Output mode uses a black pen; on screen the tile border colour is used.
            using (Pen pen = new Pen(OutputMode ? Color.Black : tileBorderColor))
            {
                foreach (Priteza.Datamodel.Regions.Region r in face.Surface.MainRegion.RegionsInHiererhy)
                {
                    bool isTiled = r is Priteza.Datamodel.Regions.TiledRegion;
                    bool isTextured = r is Priteza.Datamodel.Regions.TexturedRegion;

                    if (isTiled)
                    {
                        if (renderTiles)
                        {
                            Priteza.Datamodel.Regions.TiledRegion tr = (Priteza.Datamodel.Regions.TiledRegion)r;
                            if (renderAllRegions && OutputMode)
                            {
                                this.DrawTileRegions(tr, AffineTransform.Empty, Inverted, false, true, null, null);
                            }
                            else
                            {
                                foreach (Priteza.Datamodel.Regions.TileRegion br in tr.TileRegions)
                                {
                                    DrawShape(br.Area, pen, null);
                                }
                            }
                        }
                        else if (renderTechTextrues)
                        {
                            DrawShape(r.Area, pen, null);
                        }
                    }
                    else if (isTextured && renderTechTextrues)
                    {
                        if (renderTextrues && OutputMode)
                        {
                            Priteza.Datamodel.Regions.TexturedRegion textured = (Priteza.Datamodel.Regions.TexturedRegion)r;
                            if (textured.Material.HasTexture)
                            {
                                Brush textureBrush = CreateTexturedRegionBrush(textured, AffineTransform.Empty, Inverted, false, Matrix);
                                if (textureBrush != null)
                                {
                                    DrawShape(r.Area, pen, textureBrush);
                                }
                            }
                        }
                        else
                        {
                            DrawShape(r.Area, pen, null);
                        }
                    }
                }
            }

            if (isOutputMode)
            {
                // Восстанавливаем Graphics.
                this.Graphics.Dispose();
                this.Graphics = drawGraphics;
                this.Graphics.DrawImage(image, new System.Drawing.Rectangle(new System.Drawing.Point(-shift.X, -shift.Y), new System.Drawing.Size((int)(bounds.Width * Scale), (int)(bounds.Height * Scale))));

                image.Dispose();
            }
        }

        /// <summary>
        /// Works only with the TechnologicTextures layer. It fills each technical region of the
        /// main region by its technical type and, with the building-material layer on, adds the
        /// construction's material pattern.
        /// </summary>
        public void DrawTechnicalRegions(ConstructionFace face)
        {
            
            if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnologicTextures))
            {
                return;
            }


            Color tileBorderColor = TileBorderColor;

            if (OutputMode)
            {
                tileBorderColor = ShadowColor(tileBorderColor);
            }

            using (Pen pen = new Pen(OutputMode ? Color.Black : tileBorderColor))
            {
                foreach (Priteza.Datamodel.Regions.TechnicalRegion particolarRegion in face.Surface.MainRegion.TechnicalRegions)
                {
                   
                    FillTechnicalRegion(pen, particolarRegion.TechnicalType, particolarRegion.Area);

                    if (this.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnologicTexturesBuildingMaterial))
                    {
                        this.DrawConstructionBuildingMaterial(particolarRegion.Area, face.Construction);
                    }
                }
            }
        }

        protected void DrawRoofBevel(RoofBevel roofBevel, double shiftY)
        {
            DrawRoofBevel(roofBevel, shiftY, 0);
        }
        /// <summary>
        /// Paints the bevel's bottom face translated by (shiftX, shiftY), then its regions with the
        /// same translation unless regions are disabled or the bevel is shadowed. The region rules
        /// follow DrawRegions.
        /// </summary>
        protected void DrawRoofBevel(RoofBevel roofBevel, double shiftY, double shiftX)
        {
            // The back face is the wall colour lightened by 40 percent per channel, capped at 255,
            // with the alpha kept: gray 128 becomes 179, and 200 would give 280 and is capped.
            // Shadowing is applied next, and PlaceFullTileMeasures (transparent) or output mode
            // (white) overrides the result after that.
            double red = WallColor.R * 1.4;
            double green = WallColor.G * 1.4;
            double blue = WallColor.B * 1.4;
            Color backFaceColor = Color.FromArgb(WallColor.A, System.Math.Min(255, (int)red), System.Math.Min(255, (int)green), System.Math.Min(255, (int)blue));
            Color borderColor = WallBorderColor;
            bool isShadow = IsShadowingObject(roofBevel);
            if (isShadow)
            {
                borderColor = ShadowColor(borderColor);
                backFaceColor = ShadowColor(backFaceColor);
            }
            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
            {
                backFaceColor = Color.Empty;
            }
            else if (OutputMode || PrintPreviewMode)
            {
                backFaceColor = Color.White;
            }
            AffineTransform at = new AffineTransform();
            at.Translate(shiftX, shiftY);
            using (Pen pen = LineDrawingHelper.Instance.GetPen(roofBevel.BackWallFace.Construction, this, borderColor))
            {
                Area area = at.CreateTransformedArea(roofBevel.BottomFace.Surface.MainRegion.Area);
                using (Brush brush = new SolidBrush(backFaceColor))
                {
                    DrawShape(area, pen, brush);
                }
            }

            if (EnableDrawRegions && !isShadow)
            {
                AffineTransform transformer = AffineTransform.GetTranslateInstance(shiftX, shiftY);

                bool renderAllRegions = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RenderAllRegions);
                bool renderTiles = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Tiles);
                bool renderTextures = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.DecorativeTextures);
                bool renderTechTextures = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnologicTextures);

                using (Pen pen = new Pen(OutputMode ? Color.Black : TileBorderColor))
                {
                    foreach (Priteza.Datamodel.Regions.Region r in roofBevel.BottomFace.Surface.MainRegion.RegionsInHiererhy)
                    {
                        bool isTiled = r is Priteza.Datamodel.Regions.TiledRegion;
                        bool isTextured = r is Priteza.Datamodel.Regions.TexturedRegion;

                        if (isTiled)
                        {
                            if (renderTiles)
                            {
                                Priteza.Datamodel.Regions.TiledRegion tr = (Priteza.Datamodel.Regions.TiledRegion)r;
                                if (renderAllRegions && OutputMode)
                                {
                                    this.DrawTileRegions(tr, transformer, Inverted, false, true, null, null);
                                }
                                else
                                {
                                    foreach (Priteza.Datamodel.Regions.TileRegion sr in tr.TileRegions)
                                    {
                                        DrawShape(sr.Area.CreateTransformedArea(at), pen, null);
                                    }
                                }
                            }
                            else if (renderTechTextures)
                            {
                                DrawShape(r.Area.CreateTransformedArea(at), pen, null);
                            }
                        }
                        else if (isTextured)
                        {
                            if (renderTechTextures)
                            {
                                if (renderTextures && OutputMode)
                                {
                                    Priteza.Datamodel.Regions.TexturedRegion tr = (Priteza.Datamodel.Regions.TexturedRegion)r;
                                    if (tr.Material.HasTexture)
                                    {
                                        Brush textureBrush = CreateTexturedRegionBrush(tr, transformer, Inverted, false, Matrix);
                                        if (textureBrush != null)
                                        {
                                            DrawShape(r.Area.CreateTransformedArea(at), pen, textureBrush);
                                        }
                                    }
                                }
                                else
                                {
                                    DrawShape(r.Area.CreateTransformedArea(at), pen, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws dimension lines for bounds on a face of the given length: horizontal ones 100
        /// units above (MinX, MaxY), and a vertical one down to Y zero. shiftX picks the reference
        /// point. Zero uses the horizontal centre; a value inside the bounds width moves the start
        /// there and is then used up; any other value adds an extra dimension from the start to
        /// start + shiftX.
        /// </summary>
        public void DrawDistances(Rectangle2D bounds, double length, Vector2D shiftX, bool center = false)
        {
            double deltaY = 100;

            Point2D start = new Point2D(bounds.MinX, bounds.MaxY);

            if (shiftX == Vector2D.Zero)
                start += new Vector2D(bounds.Width / 2, 0);
            else if (shiftX.X > 0 && shiftX.X < bounds.Width - 1)
            {
                start += shiftX;
                shiftX = Vector2D.Zero;
            }

            var dy = new Vector2D(0, deltaY);

            // Example: bounds X 1000 to 1600, MaxY 900, length 3000 and zero shift give start
            // (1300, 900). The dimensions run from 1300 to 0 and from 1300 to 3000 at Y 1000, and
            // a vertical one runs at X 1300 from 900 to 0, because deltaY drops to 0 when no shift
            // remains.
            if (length >= start.X)
                DrawDistance(start + dy, new Point2D(0, start.Y) + dy);

            if (shiftX != Vector2D.Zero)
                DrawDistance(start + dy, start + shiftX + dy);

            if (start.X >= 0)
                DrawDistance(start + shiftX + dy, new Point2D(length, start.Y) + dy);

            if (start.Y > 0)
            {
                // With center set, the vertical dimension runs from the bounds centre down to Y
                // zero and the method ends.
                if (center)
                {
                    DrawDistance(new Point2D(bounds.CenterX, bounds.CenterY), new Point2D(bounds.CenterX, 0));
                    return;
                }
                if (shiftX == Vector2D.Zero)
                    deltaY = 0;

                shiftX = new Vector2D(deltaY, 0);
                DrawDistance(start - shiftX, new Point2D(start.X, 0) - shiftX);
            }
        }

        /// <summary>
        /// Draws an elevation of several faces onto a projection plane. A face whose direction has
        /// a positive dot product with the plane's X axis counts as front. Front faces are filled
        /// white (transparent under PlaceFullTileMeasures) and get their projected tiles when
        /// regions are enabled. Back faces are hatched with the building material and outlined in
        /// black at normal thickness unless the back colour is empty. A roof bevel projection, if
        /// present, is handled before the wall.
        /// </summary>
        public void DrawWallProjections(List<ElevationViewFloorDataItem> elevationViewData, Plane projectionPlane)
        {
            Color fillColor = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures) ? Color.Empty : Color.White;

            Color backDrawermFaceColor = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures) ? Color.Empty : ColorSchema.LevelGraphic.OutputWallColor;

            Vector2D axisX = new Vector2D(projectionPlane.OrtX.X, projectionPlane.OrtX.Y);
            axisX.Normalize();
            Point2D origin = projectionPlane.BasePoint.ToPointXY();
            StreightLine2D line = new StreightLine2D(origin, axisX);

            using (Pen pen = new Pen(WallBorderColor, ConstructionPenThickness))
            using (SolidBrush fillBrush = new SolidBrush(fillColor))
            using (SolidBrush backFaceBrush = new SolidBrush(backDrawermFaceColor))
            {
                foreach (ElevationViewFloorDataItem elevationViewDataItem in elevationViewData)
                {
                    if (elevationViewDataItem.Face == null)
                    {
                        continue;
                    }
                    pen.Width = LineDrawingHelper.Instance.GetScaledLineThickness(elevationViewDataItem.Face.Construction.BuildingMaterial.ContourLineType, this);

                    bool isFront = axisX * elevationViewDataItem.Face.Direction > 0;

                    Area wallShapeProjection = elevationViewDataItem.WallShapeProjection;
                    Area roofBevelShapeProjection = elevationViewDataItem.RoofBevelShapeProjection;

                    SolidBrush brush = isFront ? fillBrush : backFaceBrush;

                    bool isProjectTiles = isFront && EnableDrawRegions;

                    double diff = 0;
                    if (isProjectTiles)
                    {
                        Point2D p = line.Project(elevationViewDataItem.Face.GlobalStartPoint);
                        Vector2D vec = new Vector2D(origin, p);
                        diff = vec.Length() * System.Math.Sign(vec * elevationViewDataItem.Face.Direction);
                    }

                    if (roofBevelShapeProjection != null)
                    {

                        if (!isFront && !backDrawermFaceColor.IsEmpty)
                        {
                            DrawConstructionBuildingMaterial(roofBevelShapeProjection, elevationViewDataItem.Face.Construction);
                            float thickness = LineDrawingHelper.Instance.GetScaledLineThickness(LineThickness.Normal, this);
                            DrawConstructionContour(roofBevelShapeProjection, Color.Black, thickness);
                        }
                        else
                        {
                            DrawShape(roofBevelShapeProjection, pen, brush);
                            // A cut roof bevel gets a light gray line along the top edge (MaxY) of
                            // its cut projection.
                            if (elevationViewDataItem.CutRoofBevelShapeProjection != null)
                            {
                                using (Pen penAux = new Pen(Color.LightGray))
                                {
                                    Rectangle2D bounds = elevationViewDataItem.CutRoofBevelShapeProjection.GetBounds();
                                    DrawLine(penAux, new Line2D(bounds.MinX, bounds.MaxY, bounds.MaxX, bounds.MaxY));
                                }
                            }
                        }
                        if (isProjectTiles)
                        {
                            // The cast expects a Wall construction whenever a roof bevel
                            // projection is present. The bevel's tiles are raised by its mounting
                            // height.
                            RoofBevel rb = ((Wall)elevationViewDataItem.Face.Construction).RoofBevel;
                            DrawProjectedTiles(rb.BottomFace, projectionPlane, roofBevelShapeProjection, diff, rb.MountingHeight);
                        }
                    }

                    if (!isFront && !backDrawermFaceColor.IsEmpty)
                    {
                        DrawConstructionBuildingMaterial(wallShapeProjection, elevationViewDataItem.Face.Construction);
                        float thickness = LineDrawingHelper.Instance.GetScaledLineThickness(LineThickness.Normal, this);
                        DrawConstructionContour(wallShapeProjection, Color.Black, thickness);
                    }
                    else
                    {
                        DrawShape(wallShapeProjection, pen, brush);
                    }
                    if (isProjectTiles)
                    {
                        DrawProjectedTiles(elevationViewDataItem.Face, projectionPlane, wallShapeProjection, diff);
                    }
                }
            }
        }

        /// <summary>
        /// Projects the regions of a face onto an elevation plane, clipped to clipBounds and
        /// shifted by (shiftX, shiftY). Layer flags choose between full tile rendering, per-tile
        /// outlines with cut-part colours, plain region outlines and texture fills, and the method
        /// returns at once when none is on. Technical regions are collected in the loop and filled
        /// afterwards, on top of the rest, when the TechnicalRegions layer is on.
        /// </summary>
        public void DrawProjectedTiles(ConstructionFace face, Plane plane, Area clipBounds, double shiftX, double shiftY = 0)
        {
            Vector2D axisX = new Vector2D(face.GlobalStartPoint, face.GlobalEndPoint);
            axisX.Normalize();
            bool isOutputMode = OutputMode;
            
            // Full tile rendering needs the plane's X axis to match the face direction within 1e-6
            // (a dot product of 1), meaning the face is seen straight on, and also needs the
            // RenderAllRegions layer.
            bool regionsBOLT = System.Math.Abs(new Vector2D(plane.OrtX.X, plane.OrtX.Y) * axisX - 1) < 1e-6 && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RenderAllRegions);
            bool regionsEXPM = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RenderAllRegionsEXPM);
            bool cutTilesRegionsEXPM = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnologicMaterial);
            bool tiles = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Tiles);
            bool startingPoint = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.StartingPoint);
            bool breakTilesTextures = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnologicTextures);
            bool textures = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.DecorativeTextures);

            if (!regionsBOLT && !tiles && !breakTilesTextures && !textures && !regionsEXPM && !cutTilesRegionsEXPM)
            {
                return;
            }

            Color tileBorderColor = TileBorderColor;

            if (OutputMode)
            {
                tileBorderColor = ShadowColor(tileBorderColor);
            }
            Priteza.Datamodel.Architect.Surface surface = face.Surface;
            // A slave surface takes its regions from the master surface. Those are used here, and
            // the horizontal shift is recomputed from the master face's start point projected onto
            // the plane.
            if (surface.MainRegion.MasterRegion != null)
            {
                surface = face.Surface.MainRegion.MasterRegion.Surface;
                shiftX = plane.Project(new Point3D(surface.Face.GlobalStartPoint, 0)).X;
            }

            List<(Priteza.Datamodel.Regions.TechnicalRegion Region, Area Area)> technicalRegions = new List<(Priteza.Datamodel.Regions.TechnicalRegion Region, Area Area)>();

            using (Pen pen = new Pen(isOutputMode ? Color.Black : tileBorderColor))
            {
                foreach (Priteza.Datamodel.Regions.Region r in surface.MainRegion.RegionsInHiererhy)
                {
                    Area area = r.Area;
                    bool isRegionsMode = r is Priteza.Datamodel.Regions.TiledRegion;
                    bool isTextured = r is Priteza.Datamodel.Regions.TexturedRegion;
                    AffineTransform transformer = AffineTransform.GetTranslateInstance(shiftX, shiftY);
                    Area projectedArea = plane.Project2(area, surface);

                    Rectangle2D bounds1 = area.GetBounds();
                    Rectangle2D bounds3 = projectedArea.GetBounds();
                    // Ratios of projected to original bounds, used later to scale texture brushes.
                    // Example: a region 2000 wide that is seen obliquely and projected to 1000
                    // gives wf 0.5.
                    double wf = bounds3.Width / bounds1.Width;
                    double hf = bounds3.Height / bounds1.Height;

                    projectedArea.Intersect(clipBounds);
                    Rectangle2D bounds2 = projectedArea.GetBounds();

                    // Regions left with under 0.1 units of width or height after clipping are
                    // skipped.
                    if (System.Math.Abs(bounds2.Width - 0) < 0.1 || System.Math.Abs(bounds2.Height - 0) < 0.1)
                    {
                       continue;
                    }

                    if (r is Priteza.Datamodel.Regions.TechnicalRegion technicalRegion)
                    {
                        technicalRegions.Add((technicalRegion, projectedArea));
                    }
                    else if (isRegionsMode)
                    {
                        if (tiles || cutTilesRegionsEXPM || regionsEXPM || regionsBOLT)
                        {
                            Priteza.Datamodel.Regions.TiledRegion tiledRegion = (Priteza.Datamodel.Regions.TiledRegion)r;

                            // Full rendering: each tile is filled with its texture brush, aligned
                            // through CreateTextureMatrix, or with its diffuse brush. Tile edges
                            // use a tile pen when the Tiles or TechnologicMaterial layer is on,
                            // recoloured from the cut part's database border colour for the
                            // latter; with neither layer, tilePen stays null.
                            if (regionsBOLT && isOutputMode && !regionsEXPM)
                            {
                                for (int i = 0; i < tiledRegion.TileRegions.Count; i++)
                                {
                                    Priteza.Datamodel.Regions.TileRegion tr = tiledRegion.TileRegions[i];

                                    Area trArea = plane.Project2(tr.Area, surface);
                                    trArea.Intersect(clipBounds);

                                    TileDrawingInfo info = TileBrushesManager.GetTileBrush(tr);
                                    if (info != null)
                                    {
                                        if (info.TextureBrush != null)
                                        {
                                            using (Matrix translation = CreateTextureMatrix(Matrix, transformer, tiledRegion, tr, Inverted, info.ImageWidth, info.ImageHeight))
                                            {
                                                info.TextureBrush.Transform = translation;
                                            }
                                        }

                                        Brush brush = (Brush)info.TextureBrush ?? info.DiffuseBrush;

                                        Pen tilePen = tiles || cutTilesRegionsEXPM ? new Pen(TilePenColor) : null;

                                        if (cutTilesRegionsEXPM)
                                        {
                                            Priteza.Datamodel.Regions.TileCutPart part = tr.GetCutPart();
                                            Color borderColor = GetTileCutPartBorderColorFromDB(part);
                                            if (!borderColor.IsEmpty)
                                            {
                                                tilePen.Color = borderColor;
                                            }
                                        }

                                        DrawShape(trArea, tilePen, brush);
                                        tilePen?.Dispose();

                                    }

                                }
                            }
                            else
                            {
                                // Outline mode: every tile is outlined. Under RenderAllRegionsEXPM
                                // it also gets the fill colour of its cut part, and that brush is
                                // disposed after each tile.
                                Brush bruch = null;
                                Color basePenColor = pen.Color;
                                foreach (Priteza.Datamodel.Regions.TileRegion sr in tiledRegion.TileRegions)
                                {
                                    Area trArea = plane.Project2(sr.Area, surface);
                                    trArea.Intersect(clipBounds);

                                    if (regionsEXPM)
                                    {
                                        Priteza.Datamodel.Regions.TileCutPart part = sr.GetCutPart();
                                        Color borderColor = GetTileCutPartBorderColorFromDB(part);
                                        Color fillColor = GetTileCutPartFillColorFromDB(part);

                                        if (!borderColor.IsEmpty)
                                        {
                                            // The shared pen's colour is changed for this tile
                                            // only and is put back after the tile is drawn.
                                            pen.Color = borderColor;
                                        }
                                        if (!fillColor.IsEmpty)
                                        {
                                            bruch = new SolidBrush(fillColor);
                                        }

                                    }
                                    else if (cutTilesRegionsEXPM)
                                    {
                                        Priteza.Datamodel.Regions.TileCutPart part = sr.GetCutPart();
                                        Color borderColor = GetTileCutPartBorderColorFromDB(part);
                                        if (!borderColor.IsEmpty)
                                        {
                                            pen.Color = borderColor;
                                        }
                                    }

                                    DrawShape(trArea, pen, bruch);
                                    bruch?.Dispose();
                                    bruch = null;
                                    pen.Color = basePenColor;
                                }
                            }


                            // The starting point marker is drawn only when its projection falls
                            // inside the clipped region; in print preview its radius is scaled by
                            // Dpi/100.
                            if (startingPoint)
                            {
                                Point2D sp = plane.Project(tiledRegion.StartingPoint, surface);
                                if (projectedArea.Contains(sp))
                                {
                                    DrawStartingPoint(sp, null, (float)SelectedStartingPointRadius * (PrintPreviewMode ? Dpi / 100f : 1), false);
                                }
                            }

                        }
                        else if (breakTilesTextures)
                        {
                            DrawShape(projectedArea, pen, null);
                        }
                    }
                    else if (isTextured && breakTilesTextures)
                    {
                        if (textures && isOutputMode)
                        {
                            Priteza.Datamodel.Regions.TexturedRegion textured = (Priteza.Datamodel.Regions.TexturedRegion)r;
                            if (textured.Material.HasTexture)
                            {
                                // The texture brush is scaled by the width and height ratios, so
                                // the texture follows the foreshortened projection.
                                TextureBrush tb = CreateTexturedRegionBrush(textured, transformer, Inverted, false, Matrix);
                                if (tb != null)
                                {
                                    tb.ScaleTransform((float)wf, (float)hf);
                                    DrawShape(projectedArea, pen, tb);
                                }

                            }
                        }
                        else
                        {
                            DrawShape(projectedArea, pen, null);
                        }
                    }
                }

                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnicalRegions))
                {
                    foreach (var technicalRegion in technicalRegions)
                    {
                        FillTechnicalRegion(pen, technicalRegion.Region.TechnicalType, technicalRegion.Area);
                    }
                }
            }
        }


        /// <summary>
        /// Works out the colours as DrawMuralOnFaceEx does: lightened, with alpha 120, transparent
        /// under PlaceFullTileMeasures, and white in output unless that layer is on. Every face
        /// projection of the mural is then drawn with them.
        /// </summary>
        public void DrawMuralProjectionOnFaceEx(MuralProjectionOnFace muralProjection, Segment2D projectionLine, Plane plane)
        {
            Color backMuralFaceColor = Color.FromArgb(120, ControlPaint.LightLight(muralProjection.Mural.Hidden ? ColorSchema.HiddenRoomElementPenColor : WallColor));
            Color muralPenColor = ControlPaint.LightLight(muralProjection.Mural.Hidden ? ColorSchema.FaceGraphic.HiddenRoomElementOnFacePenColor : WallBorderColor);
            if (PrintPreviewMode || PritezaView.OutputMode)
            {
                muralPenColor = WallBorderColor;
            }

            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
            {
                backMuralFaceColor = Color.Empty;
            }

            if (PrintPreviewMode || PritezaView.OutputMode)
            {
                if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
                {
                    backMuralFaceColor = Color.White;
                }
            }

            foreach (var faceProjectionData in muralProjection.FaceProjectionData)
            {
                DrawMuralProjectionOnFaceExData(muralPenColor, backMuralFaceColor, faceProjectionData, plane, projectionLine);
            }
        }

        /// <summary>
        /// Uses the same colours for a single face projection. A face whose construction is not a
        /// mural uses the non-hidden colours, and a null face draws nothing.
        /// </summary>
        public void DrawMuralFaceProjection(FaceProjectionData data, Plane plane, Segment2D projectionLine)
        {
            if (data.Face == null)
            {
                return;
            }

            Priteza.Datamodel.Architect.Murals.Mural mural = data.Face.Construction as Priteza.Datamodel.Architect.Murals.Mural;

            Color backMuralFaceColor = Color.FromArgb(120, ControlPaint.LightLight(mural != null && mural.Hidden ? ColorSchema.HiddenRoomElementPenColor : WallColor));
            Color muralPenColor = ControlPaint.LightLight(mural != null && mural.Hidden ? ColorSchema.FaceGraphic.HiddenRoomElementOnFacePenColor : WallBorderColor);
            if (PrintPreviewMode || PritezaView.OutputMode)
            {
                muralPenColor = WallBorderColor;
            }

            if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
            {
                backMuralFaceColor = Color.Empty;
            }

            if (PrintPreviewMode || PritezaView.OutputMode)
            {
                if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.PlaceFullTileMeasures))
                {
                    backMuralFaceColor = Color.White;
                }
            }

            DrawMuralProjectionOnFaceExData(muralPenColor, backMuralFaceColor, data, plane, projectionLine);
        }

        /// <summary>
        /// Draws one projected face with its apertures; a missing or empty area returns before
        /// anything is drawn. Faces that are not straight lines get a plain fill. For a line face,
        /// a normal pointing against the projection line's normal marks a back face, which gets the
        /// material hatch and an outline, plus an extra outline first when the back colour is
        /// empty. Front faces are filled and get projected tiles shifted by the plane X of the face
        /// start.
        /// </summary>
        private void DrawMuralProjectionOnFaceExData(Color muralPenColor, Color backMuralFaceColor, FaceProjectionData basis, Plane plane, Segment2D projectionLine)
        {
            using (Pen pen = LineDrawingHelper.Instance.GetPen(basis.Face.Construction, this, muralPenColor))
            using (Brush brush = new SolidBrush(backMuralFaceColor))
            {
                pen.Width = ConstructionPenThickness;
                ConstructionFace fac = basis.Face;
                if (basis.Area == null || basis.Area.IsEmpty())
                {
                    return;
                }
                Area shape = basis.Area;
                if (fac == null || (fac.Shape is Line2D) == false)
                {
                    DrawShape(shape, pen, brush);
                }
                else
                {
                    Vector2D f = new Vector2D(fac.GlobalStartPoint, fac.GlobalEndPoint).Normal();
                    if (f * projectionLine.Normal < 0)
                    {
                        if (backMuralFaceColor.IsEmpty)
                        {
                            DrawShape(shape, pen);
                        }
                        DrawConstructionBuildingMaterial(shape, basis.Face.Construction);
                        DrawShape(shape, pen);
                    }
                    else
                    {
                        DrawShape(shape, pen, brush);
                        Point2D origin = plane.Project(new Point3D(fac.GlobalStartPoint, 0));
                        double diff = origin.X;
                        DrawProjectedTiles(fac, plane, shape, diff);
                    }
                }

                // Apertures are drawn on top of the face. Extended aperture shapes are outlined,
                // or filled white when the ApertureOpening layer is on.
                DrawAperturesOnFace(basis.AperturesOnFace);
                foreach (var od in basis.AperturesOnFaceEx)
                {
                    if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.ApertureOpening))
                    {
                        DrawShape(od.ShapeOnPlane, pen);
                    }
                    else
                    {
                        DrawShape(od.ShapeOnPlane, pen, Brushes.White);
                    }
                }
            }

        }
    }
}
