/*
 * Two floor-plan views draw through a LevelGraphic2D kept in m_graphic2D: one shows the current
 * level and the other the current room. Each view subscribes to Updator change events and to
 * drag-and-drop handlers in its constructor, and removes them in Dispose. MercenaryArea joins the
 * geometry bounds, the draft-element bounds and the base area. In output mode it then grows the
 * result with aperture opening points, margins and, for older documents, label room; otherwise it
 * scales the result by a margin factor. GetRefreshType maps a changed object to a resize, a
 * repaint or nothing. PanelsBuffer copies its named panels into another container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;

using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect;

using Priteza.Datamodel.Output;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel;
using System.Linq;

using Priteza.Framework.UI.Tools;

using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Document;
using Priteza.Framework.UI.Graphics;

using Priteza.Framework.DraftElements;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.Settings;
using DraftElement = Priteza.Datamodel.DraftElements.DraftElement;
using System.Windows.Forms.Integration;

namespace Priteza.Framework.UI
{
    #region Views

    /// <summary>
    /// Floor view of Get.CurLevel. The property grid colours and font forward to LevelGraphic, so
    /// they need m_graphic2D to be a LevelGraphic2D.
    /// </summary>
    public class BaseLevelView : PritezaView
	{

        #region Constructors

        public BaseLevelView()
            : base()
        {
            // The LevelGraphic property casts m_graphic2D to LevelGraphic2D, so this has to be
            // set before any paint or colour property is used.
            LevelGraphic = new LevelGraphic2D();
            
            // These three handlers are the only subscriptions this class makes to Updator; Dispose
            // removes them with the drag handlers.
            Updator.CurWall.Change += InvalidateOnCurrentObjectChanged;
            Updator.CurAperture.Change += InvalidateOnCurrentObjectChanged;
            Updator.CurFace.Change += InvalidateOnCurrentObjectChanged;
            // WinForms raises DragEnter and DragDrop only on controls with AllowDrop set, so this
            // must stay true for the handlers below to run.
            AllowDrop = true;
            DragEnter += DragDropHandler.DragEnter;
            DragLeave += DragDropHandler.DragLeave;
            DragDrop += DragDropHandler.DragDrop;
        }
        
        #endregion

        #region Constants

        /// <summary>
        /// Groups the colour and font properties under one heading in a property grid.
        /// </summary>
        private const string categoryName = "Advanced graphic settings";

        #endregion

        #region Fields

        /// <summary>
        /// When false, DrawBackLayer skips drawing the level and its draft elements, while the base
        /// back layer is still drawn.
        /// </summary>
        private bool _repaintFloor = true;

        #endregion

        #region Paintings

        [CategoryAttribute(categoryName)]
		public Color WallColor
		{
			get{return LevelGraphic.WallColor; }
            set{LevelGraphic.WallColor=value; }
		}

		[CategoryAttribute(categoryName)]
		public Color WallBorderColor
		{
			get{return LevelGraphic.WallBorderColor; }
            set{LevelGraphic.WallBorderColor=value; }
		}

		[CategoryAttribute(categoryName)]
		public Color ApertureColor
		{
			get{return LevelGraphic.ApertureColor; }
            set{LevelGraphic.ApertureColor=value; }
		}	

		[CategoryAttribute(categoryName)]
		public Color ApertureFrameColor
		{
			get{return LevelGraphic.ApertureFrameColor; }
            set{LevelGraphic.ApertureFrameColor=value; }
		}

        [CategoryAttribute(categoryName)]
        public Color OpeningApertureColor
        {
            get { return LevelGraphic.OpeningApertureColor; }
            set { LevelGraphic.OpeningApertureColor=value; }
        }


        [CategoryAttribute(categoryName)]
        public Font WallPropertyFont
        {
            get { return LevelGraphic.WallPropertyFont; }
            set { LevelGraphic.WallPropertyFont = value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// This hides the base LevelGraphic with a hard cast. A m_graphic2D that is not a
        /// LevelGraphic2D throws an InvalidCastException here instead of returning null.
        /// </summary>
        protected new LevelGraphic2D LevelGraphic
        {
            get { return (LevelGraphic2D)m_graphic2D; }
            set { m_graphic2D=value; }
        }

        protected override bool FullInvalidateOnChangeCurrentObject
        {
            get { return false; }
        }

        /// <summary>
        /// Read again on every access, so MercenaryArea and DrawBackLayer follow the current level.
        /// Subclasses can override it to show a fixed level.
        /// </summary>
        public virtual Level Level
        {
            get { return Get.CurLevel; }
        }

        protected bool RepaintFloor { get => _repaintFloor; set => _repaintFloor = value; }

        public override Rectangle2D MercenaryArea
        {
            get
            {
                if (Level == null)
                    return base.MercenaryArea;
                // The level's bounding rectangle is joined with the draft-element bounds and then
                // with the base area. The join can yield null, which is checked below.
                Rectangle2D result = JoinMercenaryArea(Level.BoundingRectangle, GetDraftElementsBounds(Level.Document));
                result = JoinMercenaryArea(result, base.MercenaryArea);
                if (result == null)
                    return null;

                // Called before the output-mode growth and the margin scaling below, so it
                // receives the joined bounds as they stand at this point.
                UpdateMercenaryAreaOfScrollBars(result);

                if (OutputMode)
                {
                    // Each opening point is added to the rectangle, so the drawn aperture openings
                    // stay inside the scrollable area in output mode.
                    foreach (Aperture ap in Level.Apertures)
                        foreach (Point2D point in LevelGraphic.GetApertureOpeningPoints(ap))
                            result.Add(point);

                    result.Enlarge(DEFAULT_MARGIN + GetDefaultFloorMargin());

                    // Only documents whose version is at or below the one compared here get the
                    // extra room for labels.
                    if (Level.Document.DocumentVersion <= new Version(2022, 2, 0, 0))
                    {
                        if (ViewDrawingConfiguration.RoomFloorDrawingLayers.IsEnabled(DrawingLayersTypes.LABELS ))
                        {
                            AssociatedMode mode = DraftElementManager.GetAssociatedMode();
                            // With no associated mode, or with no page settings stored for it, no
                            // label room is added.
                            if (mode != null && Get.Document.PlanPageNodeSettings.ContainsKey(mode))
                            {
                                PlanPageNodeSettings settings = Get.Document.PlanPageNodeSettings[mode];
                                // flag means a print scale is known: either a custom paper scale
                                // that is set and not NaN, or a default scale that the operation
                                // manager returns as a non-null, non-NaN value.
                                bool flag = false;
                                if (settings.HasCustomPaperSettings)
                                    flag = settings.PaperPrintSettings != null && settings.PaperPrintSettings.HasCustomScale && !double.IsNaN(settings.PaperPrintSettings.Scale);
                                else
                                {
                                    object value = Get.OperationManager.Execute("double Output::GetDefaultScale()");
                                    // The returned object is unboxed as a double, so the operation
                                    // must return a boxed double.
                                    if (value != null && !double.IsNaN((double)value))
                                        flag = true;
                                }
                                // Without a known scale, the output label bounds computed with the
                                // argument 1 are joined into the area.
                                if (!flag)
                                    result = JoinMercenaryArea(result, GetOutputLabelsBounds(Level.Document, 1));
                                else
                                {
                                    bool customLabelOrSymbol = false;
                                    // The source of the label check is chosen in order: print
                                    // preview with a preview mode uses that mode; temporary draft
                                    // elements force false; otherwise the current associated mode
                                    // is used.
                                    if (PrintPreviewMode && PrintPreviewAssociatedMode != null)
                                        customLabelOrSymbol = DraftElementManager.HasVisibleCustomLabelsAndSymbols(Level.Document, PrintPreviewAssociatedMode);
                                    else if (TempDraftElements != null)
                                        customLabelOrSymbol = false;
                                    else
                                        customLabelOrSymbol = DraftElementManager.HasVisibleCustomLabelsAndSymbols(Level.Document, DraftElementManager.GetAssociatedMode());
                                    // The amounts passed to the two Enlarge calls add up to
                                    // DEFAULT_MARGIN + 100 whatever the floor margin. For example,
                                    // a floor margin of 20 passes DEFAULT_MARGIN + 20 first and 80
                                    // here.
                                    if (customLabelOrSymbol)
                                        result.Enlarge(100 - GetDefaultFloorMargin());
                                }
                            }
                        }
                    }
                }
                else
                    result.Scale(DEFAULT_MARGIN_SCALE);
                return result;
            }
        }

        public override ViewModes RepresentedViewMode
        {
            get { return ViewModes.Floor; }
        }

        public override HashSet<Priteza.Datamodel.Output.DrawingLayersTypes> ChangeableDrawingLayerTypes
        {
            get 
            {
                // In navigation mode the user can toggle no layers. Otherwise the base set is
                // extended, and the HashSet ignores any layer that is already present.
                if (NavigationMode)
                    return new HashSet<Priteza.Datamodel.Output.DrawingLayersTypes>();
                var result = base.ChangeableDrawingLayerTypes;
                result.Add(DrawingLayersTypes.Source);   
                result.Add(DrawingLayersTypes.Wall);  
                result.Add(DrawingLayersTypes.Aperture);  
                result.Add(DrawingLayersTypes.Furnishing);  
                result.Add(DrawingLayersTypes.Mural);  
                result.Add(DrawingLayersTypes.RoomObject);  
                result.Add(DrawingLayersTypes.Text);  
                result.Add(DrawingLayersTypes.RoomFloor);   
                result.Add(DrawingLayersTypes.FieldOfView);   
                result.Add(DrawingLayersTypes.Opening);
                result.Add(DrawingLayersTypes.Dimension);   
                result.Add(DrawingLayersTypes.View3D);   
                // NADA can be toggled only in output mode.
                if (OutputMode)
                    result.Add(DrawingLayersTypes.NADA);   
                return result; 
            }
        }

        public override HashSet<DrawingLayersTypes> MainDrawingLayerTypes
        {
            get
            {
                // Starts from the base class's changeable layer set, not its main set, then adds
                // Wall, and NADA in output mode.
                var result = base.ChangeableDrawingLayerTypes;
                result.Add(DrawingLayersTypes.Wall);
                if (OutputMode)
                    result.Add(DrawingLayersTypes.NADA);
                return result;
            }
        }

        /// <summary>
        /// Repaints when the current light or roof dormer changes.
        /// </summary>
        public void LightWallCurRoomChange()
        {
            InvalidateOnCurrentObjectChanged();
        }

        /// <summary>
        /// Another room shows another level: the cached 3D projection goes and the view is redrawn.
        /// </summary>
        public void RoofCurRoomChange()
        {
            Clear3DImage();
            HardInvalidate();
        }

        #endregion

        #region Paintings Handling
        
        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();

            if (Level != null && RepaintFloor)
            {
                // The level is drawn first, so draft elements are painted over it.
                LevelGraphic.DrawLevel(Level);
                DrawDraftElements(Level.Document);
            }
                
        }

        protected override List<Tuple<Image, Area, AffineTransform>> CreateProjectionsFrom3DView()
        {
            // The matrix is disposed when the using block ends, after the projection has been
            // built from it. A null projection gives a null list rather than an empty one.
            using (var matrix = LevelGraphic.GetMatrix())
            {
                var projection = ParallelProjectionMaker.GetFloorThumbnail(matrix, ActiveDrawingLayers.View3DProperties, true);
                if (projection == null)
                    return null;
                return new List<Tuple<Image, Area, AffineTransform>>()
                {
                    projection
                };
            }
        }
        #endregion

        #region Operation

        public override Priteza.Framework.ModuleCommunications.ViewRefreshTypes GetRefreshType(object obj, Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
        {
            // The first matching type decides the result. Walls can change the level's extent and
            // so need a resize; the other geometry types only need a repaint.
            if (obj is Wall)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Resize;
            if (obj is Aperture)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            if (obj is Mural)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            if (obj is RoomObject)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            if (obj is ConstructionFace)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;

            // A material change matters only when the Source layer is shown.
            if (obj is Material && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Source))
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;

            return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.none;
        }

        public override void Refresh(Priteza.Framework.ModuleCommunications.ViewRefreshTypes refreshType)
        {
            // A resize drops the cached 3D image before the base refresh, so the next paint builds
            // a new projection.
            if (refreshType == Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Resize)
                Clear3DImage();
            base.Refresh(refreshType);
        }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes the same handlers the constructor added, whatever the disposing flag;
            // both lists must change together.
            DragEnter -= DragDropHandler.DragEnter;
            DragLeave -= DragDropHandler.DragLeave;
            DragDrop -= DragDropHandler.DragDrop;

            Updator.CurWall.Change -= InvalidateOnCurrentObjectChanged;
            Updator.CurAperture.Change -= InvalidateOnCurrentObjectChanged;
            Updator.CurFace.Change -= InvalidateOnCurrentObjectChanged;

            base.Dispose(disposing);
        }
        

        #endregion
    }

    /// <summary>
    /// Floor view of Get.CurRoom, drawn by a LevelGraphic2D that uses the shared room-floor drawing
    /// layers.
    /// </summary>
    public class BaseRoomView : PritezaView
    {

        #region Constructors

        public BaseRoomView()
            : base()
        {
            LevelGraphic = new LevelGraphic2D();
            LevelGraphic.HighlightMode = false;
            // The layer configuration is the shared ViewDrawingConfiguration instance. Any change
            // to its parallel projection settings triggers a HardInvalidate of this view.
            LevelGraphic.ActiveDrawingLayers = ViewDrawingConfiguration.RoomFloorDrawingLayers;
            LevelGraphic.ActiveDrawingLayers.ParallelProjectionSettingsChanged += HardInvalidate;

            Updator.CurMural.Change += InvalidateOnCurrentObjectChanged;
            Updator.CurRoomObject.Change += InvalidateOnCurrentObjectChanged;
            Updator.CurFace.Change += InvalidateOnCurrentObjectChanged;
            AllowDrop = true;
            DragEnter += DragDropHandler.DragEnter;
            DragLeave += DragDropHandler.DragLeave;
            DragDrop += DragDropHandler.DragDrop;
        }

        #endregion

        #region Constants

        private const string categoryName = "Advanced graphic settings";

        #endregion

        #region Paintings

        [CategoryAttribute(categoryName)]
        public Color WallColor
        {
            get { return LevelGraphic.WallColor; }
            set { LevelGraphic.WallColor = value; }
        }


        #endregion

        #region Properties

        /// <summary>
        /// Unlike the level view, this uses an "as" cast, so it returns null when m_graphic2D is
        /// not a LevelGraphic2D.
        /// </summary>
        protected LevelGraphic2D LevelGraphic
        {
            get { return m_graphic2D as LevelGraphic2D; }
            set { m_graphic2D=value; }
        }

        /// <summary>
        /// Read on every access, so the view follows the current room unless a subclass overrides
        /// it.
        /// </summary>
        public virtual Room Room
        {
            get { return Get.CurRoom; }
        }

        public override Rectangle2D MercenaryArea
        {
            get
            {
                if (Room == null)
                    return base.MercenaryArea;

                Area area = new Area();
                // Unions the bounding box of each wall's ground shape, not the exact shapes.
                foreach (WallFace cf in Room.WallFaces)
                {
                   area.Add(new Area(cf.Wall.GetShapeOnGround().GetBounds()));
                }
                // With exactly one wall face, the floor area is added as well.
                if (Room.WallFaces.Count == 1)
                    area.Add(Room.Floor.Area);

                Rectangle2D result = JoinMercenaryArea(area.GetBounds(), GetDraftElementsBounds(Room.Document));
                result = JoinMercenaryArea(result, base.MercenaryArea);
                if (result == null)
                    return null;

                UpdateMercenaryAreaOfScrollBars(result);

                if (OutputMode)
                {
                    // Apertures are reached through each wall face's half-apertures. An aperture
                    // seen from two faces adds its points twice, which leaves the bounds
                    // unchanged.
                    foreach (ConstructionFace face in Room.WallFaces)
                        foreach (HalfAperture halfAp in face.HalfsApertures)
                            foreach (Point2D point in LevelGraphic.GetApertureOpeningPoints(halfAp.Aperture))
                                result.Add(point);

                    result.Enlarge(DEFAULT_MARGIN + GetDefaultFloorMargin());

                    if (Room.Document.DocumentVersion <= new Version(2022, 2, 0, 0))
                    {
                        if (ViewDrawingConfiguration.RoomFloorDrawingLayers.IsEnabled(DrawingLayersTypes.LABELS ))
                        {
                            AssociatedMode mode = DraftElementManager.GetAssociatedMode();
                            if (mode != null && Get.Document.PlanPageNodeSettings.ContainsKey(mode))
                            {
                                PlanPageNodeSettings settings = Get.Document.PlanPageNodeSettings[mode];
                                bool flag = false;
                                if (settings.HasCustomPaperSettings)
                                    flag = settings.PaperPrintSettings != null && settings.PaperPrintSettings.HasCustomScale && !double.IsNaN(settings.PaperPrintSettings.Scale);
                                else
                                {
                                    object value = Get.OperationManager.Execute("double Output::GetDefaultScale()");
                                    if (value != null && !double.IsNaN((double)value))
                                        flag = true;
                                }
                                if (!flag)
                                    result = JoinMercenaryArea(result, GetOutputLabelsBounds(Room.Document, 1));
                                else
                                {
                                    bool customLabelOrSymbol = false;
                                    if (PrintPreviewMode && PrintPreviewAssociatedMode != null)
                                        customLabelOrSymbol = DraftElementManager.HasVisibleCustomLabelsAndSymbols(Room.Document, PrintPreviewAssociatedMode);
                                    else if (TempDraftElements != null)
                                        customLabelOrSymbol = false;
                                    else
                                        customLabelOrSymbol = DraftElementManager.HasVisibleCustomLabelsAndSymbols(Room.Document, DraftElementManager.GetAssociatedMode());
                                    if (customLabelOrSymbol)
                                        result.Enlarge(100 - GetDefaultFloorMargin());
                                }
                            }

                        }
                    }
                }
                else
                {
                    
                    // The margin factor is halved when the Dimension layer is both changeable and
                    // enabled and this view has at least one dimension. This gives
                    // DEFAULT_MARGIN_SCALE / 2 instead of the full factor.
                    double marginScale = DEFAULT_MARGIN_SCALE;
                    if (ChangeableDrawingLayerTypes.Contains(DrawingLayersTypes.Dimension) &&
                        ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimension))
                    {
                        var dims = DraftElementManager.GetViewDimensions(RepresentedWorkModeCategory, RepresentedViewMode);
                        if(dims !=null && dims.Count > 0)
                        {
                            marginScale = marginScale / 2;
                        }
                    }

                    result.Scale(marginScale);
                }


                return result;
            }
        }

       
        protected override bool FullInvalidateOnChangeCurrentObject
        {
            get { return false; }
        }
        #endregion

        #region Paintings Handling

        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();
            // Unlike the level view, nothing here gates the drawing except a null room; draft
            // elements are drawn after the room so they appear on top.
            if (Room != null)
            {
                LevelGraphic.DrawRoom(Room);
                DrawDraftElements(Room.Document);
            }
        }
        
        public override ViewModes RepresentedViewMode
        {
            get { return ViewModes.Floor; }
        }

       

        protected override Rectangle2D GetSelectedObjectArea()
        {
            // A non-null base result takes precedence over the room-specific cases below.
            Rectangle2D result = base.GetSelectedObjectArea();
            if (result != null)
                return result;
            if (Room == null)
                return null;
            // Selected elements come first. The Mural work-mode flag is tested before the
            // RoomObject flag, so the mural wins when both flags are set.
            if (Room.GetSelectedElements().Any())
            {
                return SelectedElementsArea;
            }
            else if ((Get.UIManager.WorkMode & WorkModes.Mural) == WorkModes.Mural)
            {
                Mural mural = Get.CurMural;
                if (mural != null)
                {
                    // An object in a group reports the bounds of the whole group; a null ground
                    // shape gives null through the ?. operator.
                    if (mural.Group == null)
                        return mural.GetShapeOnGround()?.GetBounds();
                    return mural.Group.GetShapeOnGround()?.GetBounds();
                }
            }
            else if ((Get.UIManager.WorkMode & WorkModes.RoomObject) == WorkModes.RoomObject)
            {
                 RoomObject ro = Get.CurRoomObject;
                 if (ro != null)
                 {
                     if (ro.Group == null)
                         return ro.GetShapeOnGround()?.GetBounds();
                     return ro.Group.GetShapeOnGround()?.GetBounds();
                 }
            }

            return null;
        }

        /// <summary>
        /// Bounding box of all selected elements' ground shapes. It is used only after Any() is
        /// true; with no elements, the min and max values would stay at their extremes. Example:
        /// boxes (0,0)-(2,1) and (1,-1)-(3,0) give the rectangle (0, -1, 3, 2).
        /// </summary>
        Rectangle2D SelectedElementsArea
        {
            get
            {
                double minX = double.MaxValue;
                double maxX = double.MinValue;
                double minY = double.MaxValue;
                double maxY = double.MinValue;
                foreach (var se in Room.GetSelectedElements())
                {
                    var area = se.GetShapeOnGround().GetBounds();
                    if (area.MinX < minX) minX = area.MinX;
                    if (area.MaxX > maxX) maxX = area.MaxX;
                    if (area.MinY < minY) minY = area.MinY;
                    if (area.MaxY > maxY) maxY = area.MaxY;
                }
                return new Rectangle2D(minX, minY, maxX - minX, maxY - minY);
            }
        }
        #endregion

        #region Operation

        public override Priteza.Framework.ModuleCommunications.ViewRefreshTypes GetRefreshType(object obj, Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
        {
            // A wall change clears the cached 3D image here, before returning Resize, because
            // Refresh is not overridden in this class.
            if (obj is Wall)
            {
                Clear3DImage();
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Resize;
            }

            // Draft elements count toward MercenaryArea, so a change to one needs a resize.
            if (obj is DraftElement)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Resize;
            if (obj is Mural)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            if (obj is RoomObject)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            if (obj is Aperture)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            if (obj is ConstructionFace)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            if (obj is RoomFloor)
                return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;

            if (obj is Material)
            {
                // A material change matters when either the Source layer or the View3D layer is
                // shown.
                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Source) ||
                    ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.View3D))
                    return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.Repaint;
            }

            return Priteza.Framework.ModuleCommunications.ViewRefreshTypes.none;

        }
        
        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            DragEnter -= DragDropHandler.DragEnter;
            DragLeave -= DragDropHandler.DragLeave;
            DragDrop -= DragDropHandler.DragDrop;

            // These must match the constructor's three Updator subscriptions.
            Updator.CurMural.Change -= InvalidateOnCurrentObjectChanged;
            Updator.CurRoomObject.Change -= InvalidateOnCurrentObjectChanged;
            Updator.CurFace.Change -= InvalidateOnCurrentObjectChanged;

            base.Dispose(disposing);
        }

        #endregion

        #region IEmbeddedView Members

        public override void SetToolBarProperties(StandardToolBar toolBar)
        {
            // Base settings are applied first, then the room view turns on its distance, centering
            // and align-to-center buttons.
            base.SetToolBarProperties(toolBar);

            toolBar.UseSetDistanceButton = true;
            toolBar.UseSetCenteringButton = true;
            toolBar.UseSetAlignToCenterButton = true;
        }

        #endregion
        
    }
    #endregion

    /// <summary>
    /// Holds named panels in a container of its own until CopyPanelsTo moves them into a target.
    /// </summary>
    internal sealed class PanelsBuffer : ViewPanelContainer
    {
        internal PanelsBuffer()
        {
        }

        internal void CopyPanelsTo(ViewPanelContainer target)
        {
            // Adds each panel under its name in the target, then sets the target's current name.
            // The current name is set last, so that name already exists in the target when it is
            // assigned.
            foreach (string name in Panels.Names)
                target.Panels.Add(name, Panels[name]);
            target.Panels.CurrentName = Panels.CurrentName;
        }
    }
}
