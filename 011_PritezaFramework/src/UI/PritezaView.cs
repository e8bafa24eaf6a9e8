/*
 * Shows a drawing-area control that connects the document's change notifications, the tool manager
 * and the skin to a layered 2D rendering of the current room. Painting goes back to front: the
 * background is cleared, then the base layers, a visible raster or DXF underlay and cached images
 * projected from the 3D view; the front layer adds a title and warning texts. The projection
 * images are kept in one list, built lazily on first paint and disposed whenever data, layers, 3D
 * properties or the current state change. Whether the view is current comes from its parent
 * ViewPanel's events. The same state drives tool selection, edit-mode cancelling and the
 * right-click flow that builds a context menu from overridable parts. Print-preview and output
 * modes change which bounds, labels and layers take part and how the view's print properties are
 * saved and restored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Additional;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Framework.Document;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Представление
    /// </summary>
    public class PritezaView : ViewEx, I2DViewObservable, IOnDocumentClosedListener
    {
        #region Construction

        public PritezaView()
        {
            // The tool manager is created before anything else, because the updator and later
            // handlers all reach the view's tools through it.
            ToolManager = new PritezaToolManager(this);

            // The updator is registered with ChangeManager and the view with the document-closed
            // proxy, so data changes and document closing reach this view without further wiring.
            _updator = new View2DUpdator(this);
            ChangeManager.Register(_updator);
            OnDocumentClosedProxyListener<PritezaView>.Register(this);

            UpdateAddedBackgroundImage();

            // The menu icon is loaded at once and loaded again on every skin theme change, so the
            // grid-origin menu item follows the active theme.
            Get.SkinManager.SkinThemeChanged += SkinManagerOnSkinThemeChanged;
        }

        private void SkinManagerOnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateAddedBackgroundImage();
        }

        private void UpdateAddedBackgroundImage()
        {
            // The 32-pixel icon for the grid-origin menu item; if the skin has no such icon, _icon
            // stays null and the item is shown without an image.
            var icon = Get.SkinManager.GetIconById(@"Menu\SetGridOrigin.ico", 32);
            _icon = icon?.ToBitmap();
        }
        #endregion

        /// <summary>
        /// Static, so one setting is shared by every PritezaView instance.
        /// </summary>
        private static bool _enableDrawDraftElemets = true;

        /// <summary>
        /// The panel whose SetCurrent/ResetCurrent events are subscribed, kept so the handlers can
        /// be detached after Parent has already changed.
        /// </summary>
        private ViewPanel _viewPanel;

        private Image _icon;

        private static bool _enableDrawCursorCoordinates;

        /// <summary>
        /// When true, the front layer shows the "create a room first" message while no room exists.
        /// </summary>
        private bool _enableEmptyRoomScaleWarning = true;

        #region Функции очищения модели и представления

        /// <summary>
        /// Очистить данные модели, очистить кэш
        /// </summary>
        public virtual void ClearData()
        {
            // Empties the region list, disposes the context menu and the cached 3D projection
            // images, and resets the draft-element view dimensions for this view's work-mode
            // category.
            RegionsInView.Clear();
            ClearContextMenu();
            Clear3DInternalImage();
            DraftElementManager.ResetViewDimensions(RepresentedWorkModeCategory);
        }

        #endregion

        #region Управление обновлением

        /// <summary>
        /// Компонент, синхронизирующий обновления представления с общей системой обновлений
        /// </summary>
        private readonly View2DUpdator _updator;

        /// <summary>
        /// Данные, представленные данным представлением. Может быть пустым (null), если данное представление получает 
        /// свои входные данные по другому каналу
        /// </summary>
        public virtual DataRepresentation Data => null;

        /// <summary>
        /// Компонент, синхронизирующий обновления представления с общей системой обновлений
        /// </summary>
        protected View2DUpdator Updator => _updator;

        /// <summary>
        /// Выполнить обновление таблицы, если в этом есть необходимость
        /// </summary>
        public void PerforUpdateIfNeeded() => Updator.PerformUpdateIfNeeded();

        /// <summary>
        /// Вид представления, определяющий какие данные будут отображаться во view2d
        /// </summary>
        public virtual ViewModes RepresentedViewMode => ViewModes.none;

        public virtual WorkModeCategory RepresentedWorkModeCategory => WorkModeCategory.none;

        public ViewModes CurrentViewMode => Get.UIManager.ViewMode;

        /// <summary>
        /// Контейнер, в котором расположено представление
        /// </summary>
        public ViewPanel ParentViewPanel => Parent as ViewPanel;

        /// <summary>
        /// Является ли текущим представлением
        /// </summary>
        public virtual bool IsCurrent => ParentViewPanel?.IsCurrent ?? false;

        /// <summary>
        /// Handlers come off the previously stored panel, not off ParentViewPanel, because by this
        /// point Parent already points to the new container; without this the old panel would keep
        /// calling into this view.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (_viewPanel != null)
            {
                _viewPanel.SetCurrent -= OnSetCurrent;
                _viewPanel.ResetCurrent -= OnResetCurrent;
            }

            if (ParentViewPanel != null)
            {
                ParentViewPanel.SetCurrent += OnSetCurrent;
                ParentViewPanel.ResetCurrent += OnResetCurrent;
            }

            _viewPanel = ParentViewPanel;
        }

        /// <summary>
        /// Becoming current raises Activating, then selects the Select tool, either through the
        /// global UI manager or through this view's own tool manager depending on UseGlobalTools,
        /// and finally refreshes the toolbar.
        /// </summary>
        protected virtual void OnSetCurrent(object sender, EventArgs e)
        {
            Activating?.Invoke(this, EventArgs.Empty);
            if (UseGlobalTools)
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.Select);
            }
            else
            {
                ToolManager.SetActiveTool(ToolTypes.Select);
            }
            PerformUpdateToolBar();
        }

        protected virtual bool UseGlobalTools => true;

        /// <summary>
        /// On losing current status, any running tool operation is reset and this view's
        /// draft-element dimensions are cleared by passing null.
        /// </summary>
        protected virtual void OnResetCurrent(object sender, EventArgs e)
        {
            ToolManager.ResetProcessing(true);
            DraftElementManager.SetViewDimensions(RepresentedWorkModeCategory, RepresentedViewMode, null);
        }

        #endregion

        #region Функции выделения объектов

        #region Список занятых регионов в представлении

        /// <summary>
        /// Replaced as a whole by UpdateAllInternal rather than edited in place, so callers that
        /// hold the old list keep a stale copy.
        /// </summary>
        private List<RegionInView> _regionsInView = new List<RegionInView>();

        /// <summary>
        /// Список занятых регионов в представлении
        /// </summary>
        public List<RegionInView> RegionsInView => _regionsInView;

        /// <summary>
        /// Действия, выполняемые при обновления слоя управляющих объектов
        /// </summary>
        protected virtual void OnLightUpdate()
        {
        }
        #endregion

        #endregion

        #region События

        public event EventHandler Activating;

        /// <summary>
        /// Запросить обновление представления
        /// </summary>
        public void InvalidateView()
        {
            // Goes through the updator instead of painting directly, so the repaint is timed by
            // the shared update mechanism.
            Updator.InvokeUpdate();
        }

        /// <summary>
        /// Получить регионы с которых представление отображает какую либо информацию
        /// </summary>
        /// <returns></returns>
        protected virtual List<RegionInView> GetRegionsInView() => null;

        #endregion

        #region Implementation of IObservable

        /// <summary>
        /// Является ли наблюдатель текущим
        /// </summary>
        public bool ActiveObserver => true;

        /// <summary>
        /// Получить тип модификации данных на которую следует обновить представление
        /// </summary>
        /// <param name="obj">Объект, в котором оповестили о модификации</param>
        /// <param name="aspect">Аспект по которому произошеда модификация</param>
        /// <returns></returns>
        public virtual ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            // The base view reacts to no change; derived views map objects and aspects to a
            // refresh type here.
            return ViewRefreshTypes.none;
        }

        /// <summary>
        /// Обновить представление
        /// </summary>
        /// <param name="refreshType">тип обновления</param>
        public virtual void Refresh(ViewRefreshTypes refreshType)
        {
            ChangeManager.Trace(Get.GetShortClassName(this) + "::RefreshView : RefreshType = " + refreshType);
            // Repaint drops the cached 3D images (subject to the guards in Clear3DImage) before a
            // full invalidate so they are rebuilt; Resize only relayouts; any other type is
            // ignored here.
            switch (refreshType)
            {
                case ViewRefreshTypes.Repaint:
                    Clear3DImage();
                    HardInvalidate();
                    break;
                case ViewRefreshTypes.Resize:
                    Resize();
                    break;
            }
        }
        #endregion

        #region Implementation of I2DViewObservable

        /// <summary>
        /// Обновить сцену (по общим критериям: пересоздать таблицу, пересчитать регионы)
        /// </summary>
        public virtual void UpdateAll()
        {
            UpdateAll(true);
        }

        public void UpdateAll(bool fitToAll)
        {
            // The order matters: stale 3D images and snapping objects are dropped first, then
            // regions are recomputed and the tools notified, and only then is the view fitted or
            // repainted with the new data.
            Clear3DInternalImage();
            ToolManager.InvalidateSnapingObjects();
            UpdateAllInternal();
            ToolManager.OnUpdateView();
            // With fitToAll false the zoom is kept and only a repaint is requested.
            if (fitToAll)
                FitToAll();
            else
                //Нужно отрисовать что-то кроме картинок навигации
                Invalidate((Rectangle2D)null);
        }



        #endregion

        #region Текущий режим работы инструментов

        #region Функции используются для дополнительного обновления
        /// <summary>
        /// Дополнительные функции по обновлению данных, происходящие кроме перерисовки
        /// Может выполнить обновление представления не только визуальное
        /// </summary>
        protected virtual void UpdateAllInternal()
        {
            
                ChangeManager.Trace(Get.GetShortClassName(this) + "::UpdateAll");
            // A null result from GetRegionsInView becomes an empty list, so RegionsInView is never
            // null after an update.
            _regionsInView = GetRegionsInView() ?? new List<RegionInView>();
        }
        #endregion

        /// <summary>
        /// Указывает, разрешены ли рисовальные компоненты
        /// </summary>
        public virtual bool EnableDraftElementTools => true;

        /// <summary>
        /// Находится ли инструментарий в режиме редактирования
        /// </summary>
        public virtual bool IsLocalEditingMode => ToolManager.IsEditingMode;

        /// <summary>
        /// Edit mode is cancelled only on the current view, so other views' tool state is left
        /// alone.
        /// </summary>
        private void CancelEditModeIfCurrent()
        {
            if (IsCurrent)
            {
                ToolManager.CancelEditMode(true);
            }
        }

        public void OnBeforeChangeCurrentObject(object oldObject, object newObject)
        {
            CancelEditModeIfCurrent();
        }

        /// <summary>
        /// Перерисовать представление после смены текущего объекта
        /// </summary>
        protected void InvalidateOnCurrentObjectChanged()
        {
            // Non-current views ignore current-object changes; current ones do a full invalidate
            // or a plain Invalidate depending on FullInvalidateOnChangeCurrentObject.
            if (IsCurrent)
            {
                if (FullInvalidateOnChangeCurrentObject)
                {
                    HardInvalidate();
                    return;
                }
                Invalidate();
            }
        }

        protected virtual bool FullInvalidateOnChangeCurrentObject => true;

        /// <summary>
        /// Обновить начало координат сетки по стенам текущего помещения
        /// </summary>
        protected void UpdateGridOrigin()
        {
            // Without a current room the grid origin is left unchanged.
            if (Get.CurRoom == null)
                return;
            var wallFaces = Get.CurRoom.WallFaces;
            if (wallFaces.Count > 0)
            {
                // If the origin already lies within 0.1 of the last wall face's end point it is
                // kept; otherwise it moves to the first face's start. For a closed outline whose
                // last end equals the first start at (0,0), an origin at (0.05,0) is kept and one
                // at (300,0) is moved to (0,0).
                if (!GridOrigin.Equals(wallFaces[wallFaces.Count - 1].EndPoint, 0.1))
                    GridOrigin = wallFaces[0].StartPoint;
            }
            else
            {
                // A room with no wall faces puts the origin back at the coordinate zero point.
                GridOrigin = Point2D.Zero;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The active tool gets the first chance to handle Escape; only when
            // CurrentToolProcessESC returns false is edit mode cancelled and the default tool
            // restored.
            if (e.KeyCode == Keys.Escape && !ToolManager.CurrentToolProcessESC())
            {
                ToolManager.CancelEditMode(false);
                Get.UIManager.SetDefaultToolType();
            }
        }

        protected virtual bool ShowWaitCursorOnUpdate => true;

        public bool IgnoreUnsupportedTools { get; set; }

        public virtual void SetToolBarProperties(StandardToolBar toolBar)
        {
        }
        #endregion

        #region Работа с курсором

        public void InvalidateSnaping()
        {
            if (IsCurrent)
            {
                // Only PritezaTool instances carry a Snapping object, and only the current view
                // refreshes its snapping targets.
                if (ToolManager.ActiveTool is PritezaTool activeTool)
                {
                    activeTool.Snapping?.InvalidateSnappingObjects();
                }
            }
        }

        #endregion

        #region Implementation of IDataReciever
        public void SetData(object value, object type)
        {
            // Incoming data is handed unchanged to the tool manager, which decides what to do with
            // it by type.
            ToolManager.SetData(value, type);
        }
        #endregion

        #region Возможности вывода на устройство вывода

        #region Вывод чертежной сетки для установки момента нужного масштаба на принтере

        private ContextMenuStrip _contextMenu;

        #endregion

        #region Рисовальные компоненты на экране представления

        #region Area

        #region Вычисление области, занимаемой всеми объектами чертежа

        public override Rectangle2D MercenaryArea
        {
            get
            {
                // Extends the base area with the visible underlay's bounds so fitting the view
                // also shows the underlay; when underlays are not drawn or none is visible, the
                // base area is returned unchanged.
                if (!EnableDrawUnderlayImage)
                    return base.MercenaryArea;
                Underlay underlay = UnderlayImageManager.GetVisibleUnderlayImage();
                if (underlay == null || !underlay.Visible)
                    return base.MercenaryArea;
                // A DXF underlay's bounds come from its path after applying its matrix; a raster
                // underlay uses its shape placed on the ground. Any other underlay type adds
                // nothing.
                if (underlay is UnderlayDxf dxf)
                    return JoinMercenaryArea(base.MercenaryArea, dxf.TotalPath.CreateTransformedPath(dxf.Matrix).GetBounds());
                if (underlay is UnderlayImage image)
                    return JoinMercenaryArea(base.MercenaryArea, image.GetShapeOnGround.GetBounds());
                return base.MercenaryArea;
            }
        }

        /// <summary>
        /// Добавить к области габариты объектов текущего помещения
        /// </summary>
        /// <param name="area"></param>
        protected void AddRoomElementsBounds(Rectangle2D area)
        {
            if (Get.CurRoom == null)
                return;
            // Room element bounds are skipped in auto-scale (outside navigation mode) and in
            // output mode, leaving the area as it was passed in.
            if (AutoScale && !NavigationMode)
                return;
            if (OutputMode)
                return;
            foreach (Mural mural in Get.CurRoom.Murals)
            {
                // Empty or NaN boxes are skipped so one unplaced element cannot push the area to
                // NaN; each valid box is added as a rectangle of width MaxX-MinX and height
                // MaxY-MinY.
                BoundingBox box = ((RoomElement)mural).GetBoundingBox();
                if (!box.IsEmpty && !box.IsNaN())
                    area.Add(new Rectangle2D(box.MinX, box.MinY, box.MaxX - box.MinX, box.MaxY - box.MinY));
            }
            // The room objects are first copied into a new list, and the loop runs over that copy.
            var roomObjects = new List<RoomObject>();
            roomObjects.AddRange(Get.CurRoom.RoomObjects);
            foreach (RoomObject roomObject in roomObjects)
            {
                BoundingBox box = ((RoomElement)roomObject).GetBoundingBox();
                if (!box.IsEmpty && !box.IsNaN())
                    area.Add(new Rectangle2D(box.MinX, box.MinY, box.MaxX - box.MinX, box.MaxY - box.MinY));
            }
        }

        public virtual Rectangle2D GetAvailableArea()
        {
            return GetArea();
        }

        /// <summary>
        /// Получить габариты всех объектов чертежа
        /// </summary>
        /// <returns></returns>
        public Rectangle2D GetDraftElementsBounds(Priteza.Datamodel.Document.Document document, DataRepresentation data = null)
        {
            // Outside output mode the bounds come only from the associated mode's work-view
            // elements, and null is returned when there is no associated mode or its category or
            // view mode differs from this view's; the enums are compared by their integer values.
            if (!OutputMode)
            {
                var associatedMode = DraftElementManager.GetAssociatedMode();

                if (associatedMode == null)
                {
                    return null;
                }

                return ((int)associatedMode.WorkModeCategory != (int)RepresentedWorkModeCategory ||
                        (int)associatedMode.ViewMode != (int)RepresentedViewMode) ? null :
                    DraftElementManager.GetDraftElementsBounds(
                        DraftElementManager.GetWorkViewDraftElements(associatedMode, data), GetScale(), InnerGraphicsScale,
                        UnitScale, IsInvertedCoordSystem, false);
            }
            // In print preview with an associated mode set, that mode decides which of the
            // document's elements are measured.
            if (PrintPreviewMode && PrintPreviewAssociatedMode != null)
            {
                return DraftElementManager.GetDraftElementsBounds(document,PrintPreviewAssociatedMode, GetScale(), InnerGraphicsScale,
                    UnitScale, IsInvertedCoordSystem);
            }
            // Otherwise the document's elements are measured, unless TempDraftElements is set, in
            // which case no bounds are returned.
            return TempDraftElements == null ? DraftElementManager.GetDraftElementsBounds(document,GetScale(), InnerGraphicsScale,
                    UnitScale, IsInvertedCoordSystem) : null;
        }
        public Rectangle2D GetOutputLabelsBounds(Priteza.Datamodel.Document.Document document, double enlargement = 1)
        {
            // Labels and symbols are measured only in output mode and with a document; a positive
            // enlargement grows the resulting rectangle, and a null result stays null.
            if (document == null) return null;
            if (!OutputMode) return null;

            if (PrintPreviewMode && PrintPreviewAssociatedMode != null)
            {
                // The measured rectangle is stored in the local named price.
                var price = DraftElementManager.GetDraftElementsBounds(
                    DraftElementManager.GetVisibleCustomLabelsAndSymbols(document, PrintPreviewAssociatedMode),
                    GetScale(), InnerGraphicsScale, UnitScale, IsInvertedCoordSystem, false);
                if (price != null && enlargement > 0) price.Enlarge(enlargement);
                return price;
            }
            // When TempDraftElements is set, no label bounds are reported.
            if (TempDraftElements != null) return null;
            var bounds = DraftElementManager.GetDraftElementsBounds(
                DraftElementManager.GetVisibleCustomLabelsAndSymbols(document,
                    DraftElementManager.GetAssociatedMode()),
                GetScale(), InnerGraphicsScale, UnitScale, IsInvertedCoordSystem, true);
            if (bounds != null && enlargement > 0) bounds.Enlarge(enlargement);
            return bounds;
        }



        /// <summary>
        /// Временные элементы чертежа (иногда нужно для нежелательного скрытия
        /// элементов чертежа)
        /// </summary>
        public DraftElementCollection TempDraftElements { get; set; }
        #endregion

        #endregion

        #region Получение текущего режима печати
        /// <summary>
        /// Output mode is on when any of the output-plan, part-list or print-preview work modes is
        /// supported; print preview therefore always counts as output mode too.
        /// </summary>
        public static bool OutputMode => Get.UIManager.IsCurrentlySupported(WorkModes.OutputPlan) || Get.UIManager.IsCurrentlySupported(WorkModes.OutputPartList) || Get.UIManager.IsCurrentlySupported(WorkModes.PrintPreview);
        public static bool EdgesMode => Get.UIManager.IsCurrentlySupported(WorkModes.Edges);
        public static bool PrintPreviewMode => Get.UIManager.IsCurrentlySupported(WorkModes.PrintPreview);

        /// <summary>
        /// Grid editing needs the grid to be drawn and a current room, and is never available in
        /// output mode.
        /// </summary>
        public override bool EnableEditGrid => EnableDrawGrid && Get.CurRoom != null && !OutputMode;

        #endregion

        public bool EnableDrawTitle { get; set; }

        public virtual string GetTitle()
        {
            return string.Empty;
        }

        public virtual bool IsEmpty()
        {
            return false;
        }
        #region Обновление AssociatedMode при печати
        private AssociatedMode _printPreviewAssociatedMode;
        /// <summary>
        /// Проекционный видсовместно с которым управляется данный вид
        /// </summary>
        public AssociatedMode PrintPreviewAssociatedMode => _printPreviewAssociatedMode;

        /// <summary>
        /// Set before a print preview is drawn and reset to null by AfterDrawingPrintPreview.
        /// </summary>
        public void SetPrintPreviewAssociatedMode(AssociatedMode associatedMode)
        {
            _printPreviewAssociatedMode = associatedMode;
        }
        #endregion
        #region Рисование на устройстве вывода

        /// <summary>
        /// Draws with the print-preview associated mode during preview, otherwise the current one;
        /// TempDraftElements, when set, replaces the document's elements. Nothing is drawn unless
        /// the graphics is a PritezaGraphic2D.
        /// </summary>
        public void DrawDraftElements(Priteza.Datamodel.Document.Document document)
        {
            // During print preview, a null PrintPreviewAssociatedMode is passed on as is; the
            // current associated mode is not used in its place.
            AssociatedMode associatedMode = PrintPreviewMode ? PrintPreviewAssociatedMode : DraftElementManager.GetAssociatedMode();

            if (m_graphic2D is PritezaGraphic2D viewGraphic2D)
            {
                if (TempDraftElements == null)
                    viewGraphic2D.DrawDraftElements(document, associatedMode);
                else
                {
                    viewGraphic2D.DrawDraftElements(document, TempDraftElements, 0);
                }
            }
        }
        #region Функции, изменяющие AssociatedMode при печати текущего един


        /// <summary>
        /// Объединить области видимости
        /// </summary>
        /// <param name="area1"></param>
        /// <param name="area2"></param>
        /// <returns></returns>
        public static Rectangle2D JoinMercenaryArea(Rectangle2D area1, Rectangle2D area2)
        {
            // Either argument may be null, and then the other is returned as the same instance.
            // When both are present, area1 is cloned so neither input is changed: joining
            // (0,0,10,10) with (5,5,10,10) gives a new rectangle covering (0,0) to (15,15).
            if (area1 == null)
            {
                return area2;
            }
            if (area2 == null)
            {
                return area1;
            }
            var result = area1.Clone();
            result.Add(area2);
            return result;
        }
        #endregion
        #region Учет при печати параметров справки

        /// <summary>
        /// A static setting: changing it affects every view.
        /// </summary>
        public static bool EnableDrawDraftElemets
        {
            get => _enableDrawDraftElemets;
            set => _enableDrawDraftElemets = value;
        }

        public virtual bool AllowAddTileReferences => false;

        public override bool IsActive => IsCurrent;

        /// <summary>
        /// Есть ли свойства, влияющие на вывод информации вида
        /// </summary>
        /// <returns></returns>
        protected override ViewProperties GetViewPropeties()
        {
            // Saves the title flag and the inverse of the graphic's DoNotDrawDraftElements flag;
            // m_graphic2D must be a PritezaGraphic2D or the cast throws.
            return new PritezaViewProperties(base.GetViewPropeties(), EnableDrawTitle, !((PritezaGraphic2D) m_graphic2D).DoNotDrawDraftElements);
        }
        /// <summary>
        /// Установить свойства режима печати
        /// </summary>
        /// <param name="properties"></param>
        protected override void SetViewProperties(ViewProperties properties)
        {
            base.SetViewProperties(properties);
            // The properties must be the PritezaViewProperties produced by GetViewPropeties;
            // EnableDrawDraftElements is stored back inverted as DoNotDrawDraftElements.
            PritezaViewProperties viewProperties = (PritezaViewProperties)properties;
            EnableDrawTitle = viewProperties.EnableDrawTitle;
            (m_graphic2D as PritezaGraphic2D).DoNotDrawDraftElements = !viewProperties.EnableDrawDraftElements;
        }

        protected override void BeforeDrawingPreview(ViewProperties viewProperties)
        {
            base.BeforeDrawingPreview(viewProperties);


            // Applies the same title and draft-element flags as SetViewProperties, but for the
            // preview that is about to be drawn.
            PritezaViewProperties vViewProperties = (PritezaViewProperties)viewProperties;
            EnableDrawTitle = vViewProperties.EnableDrawTitle;
            (m_graphic2D as PritezaGraphic2D).DoNotDrawDraftElements = !vViewProperties.EnableDrawDraftElements;
        }

        protected override void AfterDrawingPrintPreview(ViewProperties viewProp)
        {
            // The preview's associated mode is cleared before the base cleanup, so later drawing
            // goes back to the current associated mode.
            SetPrintPreviewAssociatedMode(null);
            base.AfterDrawingPrintPreview(viewProp);
        }
        #endregion
        #endregion
        /// <summary>
        /// The title and the scale warning are placed at screen positions rather than drawing
        /// coordinates, so scrolling has to repaint the whole view instead of shifting existing
        /// pixels.
        /// </summary>
        protected override bool FullInvalidatingOnScrolling => EnableDrawTitle || EnableDrawImageScaleWarning;

        public override void DrawContent()
        {
            base.DrawContent();
            DrawBackLayer();
        }

        #region Отрисовка объектов

        protected override void DrawBackLayer()
        {
            //Очищаем фон в том случае, если не печать (т.к. печать справки удаляет предыдущую картинку), либо печать справки и навигации

            if (!OutputMode || NavigationMode)
            {
                // Clearing happens on screen and in navigation mode; in other output modes the
                // earlier content is kept, as the comment above explains.
                m_graphic2D.Graphics.Clear(ColorSchema.BackgroundColor);
            }
            if (!OutputMode)
            {
                // The unit scale is recalculated only for on-screen drawing; output mode keeps
                // whatever scale is already set.
                SetUnitScale();
            }

            // Later steps draw on top of earlier ones: the base layers first, then the underlay,
            // then the 3D projection images.
            base.DrawBackLayer();
            
            if (EnableDrawUnderlayImage)
            {
                DrawUnderlayImage();
            }

            // 3D projections are drawn only outside navigation mode and only when the Image3D
            // layer is active.
            if (!NavigationMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Image3D))
                Draw3DLayer();
        }


        protected override void DrawFrontLayer()
        {
            base.DrawFrontLayer();
            if (EnableDrawTitle)
            {
                string imageTitle = GetTitle();
                if (!string.IsNullOrEmpty(imageTitle))
                {
                    // The screen point (40,17) is converted to drawing coordinates; the title box
                    // starts there, runs to the control's right edge and is twice the point's Y in
                    // height, with the text vertically centred in it.
                    Point2D titlePoint = m_graphic2D.TransformCursorPosition(40, 17);
                    Rectangle2D rectangle =
                        new Rectangle2D(titlePoint.X, 0.0, Width - titlePoint.X, (titlePoint.Y * 2.0));
                    using (Font font = Get.SkinManager.GetDefaultFont(10f, FontStyle.Bold))
                    {
                        StringFormat format = new StringFormat
                        {
                            Alignment = StringAlignment.Near,
                            LineAlignment = StringAlignment.Center
                        };
                        using (StringFormat f = format)
                        {
                            using (SolidBrush font2 = new SolidBrush(ColorSchema.ForeColor))
                            {
                                m_graphic2D.DrawString(imageTitle, font, font2, rectangle, f);
                            }
                        }
                    }
                }
            }
            if (EnableDrawCursorCoordinates)
                DrawCurrentCoordinats();
            // The scale warning needs an open document as well as a visible underlay without a
            // scale.
            if (Get.Document != null && EnableDrawImageScaleWarning)
            {
                DrawImageScaleWarning();
            }
            // The empty-room message is suppressed in Walls mode, where the room is being created,
            // and can be turned off with EnableEmptyRoomScaleWarning.
            if (EnableEmptyRoomScaleWarning && Get.CurRoom == null && Get.UIManager.WorkMode != WorkModes.Walls)
            {
                DrawCreateRoomFirstMessage(FrameworkStrings.PLEASE_CREATE_A_ROOM_FIRST);
            }
        }

        protected void DrawCreateRoomFirstMessage(string text)
        {
            // The control's centre in pixels is turned into drawing coordinates, since
            // m_graphic2D.DrawString takes a position in drawing space.
            Point2D pointFirst = m_graphic2D.TransformCursorPosition(Width / 2f, Height / 2f);
            using (Font font = Get.SkinManager.GetDefaultFont(20f, FontStyle.Regular))
            {
                using (Brush basBrush = new SolidBrush(ColorSchema.TipTextColor))
                {
                    m_graphic2D.DrawString(text,
                        font, basBrush, pointFirst);
                }
            }
        }
        #endregion
        #region Вывод информации о позиции курсора



        protected static bool EnableDrawCursorCoordinates
        {
            get => false;
            set => _enableDrawCursorCoordinates = value;
        }

        protected bool EnableEmptyRoomScaleWarning
        {
            get => _enableEmptyRoomScaleWarning;
            set => _enableEmptyRoomScaleWarning = value;
        }

        private void DrawCurrentCoordinats()
        {
            double x = Math.Round(ToolManager.ToolEventArgs.OriginalCursorPosition.X);
            double y = Math.Round(ToolManager.ToolEventArgs.OriginalCursorPosition.Y);
            string cursor = string.Format("OCP = ({0}; {1})", x, y);
            using (Font font = new Font("Arial", 10))
            {
                this.m_graphic2D.Graphics.DrawString(cursor, font, Brushes.Red, new Point(0, 0));
                x = Math.Round(ToolManager.ToolEventArgs.CursorPosition.X);
                y = Math.Round(ToolManager.ToolEventArgs.CursorPosition.Y);
                cursor = string.Format("SCP = ({0}; {1})", x, y);
                this.m_graphic2D.Graphics.DrawString(cursor, font, Brushes.Red, new Point(0, 15));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (EnableDrawCursorCoordinates)
            {
                this.Invalidate(new Rectangle(0, 0, 200, 40));
            }
        }
        #endregion
        #region Отрисовка преобразованных проекций 3D вида
        private void Draw3DLayer()
        {
         
            // Nothing is drawn without a Graphics; reading UnderlayProjections may build the
            // projection images, so this check comes first.
            if (m_graphic2D.Graphics == null)
            {
                return;
            }

            var projections = UnderlayProjections;
            if (projections == null || projections.Count == 0)
            {
                return;
            }
            ImageAttributes imageAttributes = new ImageAttributes();

            // The layer's transparency becomes the alpha multiplier in the colour matrix: a
            // transparency of 0.3 draws the images at 70% opacity, and with no View3DProperties
            // they are fully opaque.
            float transparency = ActiveDrawingLayers.View3DProperties != null ? (float)ActiveDrawingLayers.View3DProperties.Transparency : 0;
            ColorMatrix colorMatrix = new ColorMatrix
            {
                Matrix33 = 1f - transparency
            };
            imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            foreach (var projection in projections)
            {
                if (projection.Item1 != null)
                {
                    // Each entry holds the image, its outline in drawing space and a transform;
                    // the transformed outline's bounds, converted to screen space, give the target
                    // rectangle.
                    var area = projection.Item2.CreateTransformedArea(projection.Item3);
                    var viewArea = m_graphic2D.Transform(area.GetBounds());

                    float x = viewArea.X;
                    float y = viewArea.Y;
                    float width = viewArea.Width;
                    float height = viewArea.Height;
                    if (m_graphic2D.Graphics == null)
                    {
                        return;
                    }

                    Matrix mt = null;
                    // When the view is turned by more than 0.1 degrees, the image is drawn with
                    // the Graphics rotated about the centre of the screen rectangle. The saved
                    // transform mt is put back after drawing.
                    if (Math.Abs(m_graphic2D.Angle - 0) > 0.1)
                    {
                        mt = m_graphic2D.Graphics.Transform;
                        using (Matrix mt1 = m_graphic2D.Graphics.Transform)
                        {
                            var rectangle = area.GetBounds();

                            // The rotation direction is reversed when the coordinate system is
                            // inverted.
                            double angle = IsInvertedCoordSystem ? -m_graphic2D.Angle : m_graphic2D.Angle;

                            var point = new PointF(x + width / 2, y + height / 2);

                            mt1.RotateAt((float)angle, point, MatrixOrder.Prepend);
                            m_graphic2D.Graphics.Transform = mt1;

                            // Under rotation the target rectangle is rebuilt from the unrotated
                            // drawing-space size times the view scale. A 200 by 100 outline at
                            // scale 0.5 gives an offset of (50,25), so the image is drawn as a 100
                            // by 50 rectangle centred on the rotation point.
                            var centerOffset = new Vector2D(rectangle.Width / 2, rectangle.Height / 2) * GetScale();
                            centerOffset = new Vector2D(Math.Abs(centerOffset.X), Math.Abs(centerOffset.Y));

                            x = (float)(point.X - centerOffset.X);
                            y = (float)(point.Y - centerOffset.Y);
                            width = (float)(centerOffset.X * 2);
                            height = (float)(centerOffset.Y * 2);
                        }
                    }

                    if (PrintPreviewMode)
                    {
                        // In print preview each image is disposed right after being drawn, and the
                        // list is dropped after the loop, so every preview builds fresh images.
                        using (projection.Item1)
                        {
                            // The three points mark the top-left, top-right and bottom-left
                            // corners of the target, so the whole source bitmap is stretched into
                            // the computed rectangle.
                            m_graphic2D.Graphics?.DrawImage(projection.Item1,
                                new[] { new PointF(x, y), new PointF(x + width, y), new PointF(x, y + height) }, new RectangleF(0, 0, projection.Item1.Width, projection.Item1.Height), GraphicsUnit.Pixel, imageAttributes);
                        }
                    }
                    else
                    {
                        m_graphic2D.Graphics?.DrawImage(projection.Item1,
                            new[] { new PointF(x, y), new PointF(x + width, y), new PointF(x, y + height) }, new RectangleF(0, 0, projection.Item1.Width, projection.Item1.Height), GraphicsUnit.Pixel, imageAttributes);
                    }

                    // The transform is restored before the next projection so rotations do not
                    // accumulate, and the saved copy is then disposed.
                    if (mt != null)
                    {
                        m_graphic2D.Graphics.Transform = mt;
                        mt.Dispose();
                    }
                }
            }

            // The images were already disposed inside the loop; clearing and nulling the list
            // makes the next paint build new ones.
            if (PrintPreviewMode)
            {
                _underlayProjections.Clear();
                _underlayProjections = null;
            }
        }

        public void CreateProjections()
        {
            // Any earlier images are disposed before new ones are built, so the list is always
            // replaced as a whole.
            Clear3DInternalImage();

            using (new WaitCursor())
            {

                // The view angle is set to 0 while the images are built and restored afterwards;
                // Draw3DLayer applies the angle when drawing. The camera's Initialized flag is
                // also restored, because building the images may change it.
                var angle = m_graphic2D.Angle;
                m_graphic2D.Angle = 0;
                var initialized = Get.Camera != null && Get.Camera.Initialized;

                _underlayProjections = CreateProjectionsFrom3DView();

                m_graphic2D.Angle = angle;
                if (Get.Camera != null)
                {
                    Get.Camera.Initialized = initialized;
                }
            }
        }

        /// <summary>
        /// The base view provides no 3D projections; derived views return image, area and transform
        /// triples here.
        /// </summary>
        protected virtual List<Tuple<Image, Area, AffineTransform>> CreateProjectionsFrom3DView()
        {
            return null;
        }

        private List<Tuple<Image, Area, AffineTransform>> UnderlayProjections
        {
            get
            {
                // The images are built only when missing and only while SelectionChangeUpdator is
                // not blocked; otherwise the current list, which may be null, is returned.
                if (_underlayProjections == null && !SelectionChangeUpdator.Blocked)
                {
                    // While a non-continual tool is still running, the images are not built yet
                    // and null is returned, so that paint draws no 3D layer.
                    if (ToolManager.ActiveTool.Execution &&
                        (ToolManager.ActiveTool.Mode != ToolModes.Continual)) //пока не обновили данные инструментом
                        return null;
                    CreateProjections();
                }

                return _underlayProjections;
            }
        }

        public void Clear3DImage()
        {

            // The cache is kept when 3D image updates are turned off, or while an executing tool
            // has the Edit flag in its mode, so the picture is not rebuilt during an edit
            // operation.
            if (!AvailableUpdate3DImage || ToolManager?.ActiveTool != null && ToolManager.ActiveTool.Execution && ((ToolManager.ActiveTool.Mode & ToolModes.Edit) == ToolModes.Edit))
                return;

            Clear3DInternalImage();
        }

        /// <summary>
        /// Disposes every cached image and nulls the list, with none of the guards Clear3DImage
        /// applies; null images in the list are skipped.
        /// </summary>
        void Clear3DInternalImage()
        {
            if (_underlayProjections != null)
            {
                foreach (var projection in _underlayProjections)
                {
                    projection.Item1?.Dispose();
                }

                _underlayProjections = null;
            }
        }

        private List<Tuple<Image, Area, AffineTransform>> _underlayProjections;
        private bool _enableUpdate3DImage = true;

        public bool AvailableUpdate3DImage
        {
            get => _enableUpdate3DImage;
            set => _enableUpdate3DImage = value;
        }
        #endregion



        #region Вывод на печать 3D видов
        #region Управление видимостью графических слоев в 3D

        /// <summary>
        /// A new set is built on every read: in output mode it holds the two label layer types,
        /// otherwise it is empty.
        /// </summary>
        public virtual HashSet<DrawingLayersTypes> ChangeableDrawingLayerTypes => OutputMode ?

             new HashSet<DrawingLayersTypes>()
                {
                    DrawingLayersTypes.Labels,
                    DrawingLayersTypes.CommonLabels
                }
                : new HashSet<DrawingLayersTypes>();

        /// <summary>
        /// Like ChangeableDrawingLayerTypes, but in output mode the Dimensions layer is included as
        /// well.
        /// </summary>
        public virtual HashSet<DrawingLayersTypes> MainDrawingLayerTypes =>

            OutputMode ? new HashSet<DrawingLayersTypes>()
            {
                DrawingLayersTypes.Labels,
                DrawingLayersTypes.CommonLabels,
                DrawingLayersTypes.Dimensions
            } : new HashSet<DrawingLayersTypes>();

        /// <summary>
        /// Управляет какие а видимости графические слои в 3D
        /// </summary>
        public virtual DrawingLayers ActiveDrawingLayers
        {
            // In navigation mode the view reports DrawingLayers.Empty, while the setter always
            // writes to the graphic's layers.
            get => NavigationMode ? DrawingLayers.Empty : m_graphic2D.ActiveDrawingLayers;
            set => m_graphic2D.ActiveDrawingLayers = value;
        }

        public virtual void SetActiveLayer(DrawingLayersTypes type, bool active)
        {
            ActiveDrawingLayers.SetActive(type, active);
            // For unit marks and room shape marks, the cached 3D images are dropped when the room
            // has objects, so they are rebuilt on the next paint with the new layer state.
            if (type == DrawingLayersTypes.UnitMarks ||
                type == DrawingLayersTypes.RoomShapeMarks)
            {
                if (Get.CurRoom != null && Get.CurRoom.RoomObjects.Count > 0)
                {

                    Clear3DInternalImage();
                }
            }

            // The view is hard-invalidated and then Update forces the paint straight away instead
            // of waiting for the message queue.
            HardInvalidate();
            Update();
        }

        #endregion

        #region Управление отрисовкой графических слоев 3D

        /// <summary>
        /// clearImage drops the cached images so they are rebuilt with the new properties; update
        /// forces an immediate full repaint.
        /// </summary>
        public virtual void SetPicture3DProperties(View3DProperties properties, bool update, bool clearImage)
        {
            if (clearImage)
            {
                Clear3DInternalImage();
            }
            ActiveDrawingLayers.View3DProperties = properties;
            if (update)
            {
                HardInvalidate();
                Update();
            }
        }

        protected void OnViewLostFocus()
        {
            // The cached images are kept while the view is still current.
            if (!IsCurrent)
            {
                //уход с чертежа
                Clear3DInternalImage();
            }
        }
        #endregion

        #endregion

        #endregion

        #endregion
        #region Обработка событий мыши

        private bool _mouseUpNeedForRightClick;

        /// <summary>
        /// The on mouse down.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A right press remembers that a context menu may be needed, but only while the active
            // tool is in Select mode; the flag is read and reset in OnMouseUp.
            _mouseUpNeedForRightClick = e.Button == MouseButtons.Right && ToolManager.ActiveTool.Mode == ToolModes.Select;

            // The middle button switches temporarily to the Pan tool; OnMouseUp switches back to
            // Select.
            if (e.Button == MouseButtons.Middle)
                ToolManager.SetInnerTool(ToolTypes.Pan, false);

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (_mouseUpNeedForRightClick && Focused)
            {
                var toolEventArgs = ToolManager.ToolEventArgs;
                var tool = ToolManager.ActiveTool as SelectTool;
                // When the Select tool has nothing selected under the cursor, a synthetic left
                // click at the cursor goes through the tool (press, move, end operation), and then
                // the original event arguments are replayed, so the click acts on the point under
                // the cursor before the menu opens.
                if (tool != null && !tool.IsSelectedObjectInPoint(ToolManager.ToolEventArgs.OriginalCursorPosition) || Get.UIManager.ExplorerMode == ExplorerModeStates.SwitchedOff && e.Button != MouseButtons.Right)
                {
                    ToolManager.OnPritezaMouseDown( new ToolEventArgs(toolEventArgs.OriginalCursorPosition, MouseButtons.Left, toolEventArgs.Control, toolEventArgs.Alt, toolEventArgs.Shift, 0));
                    ToolManager.ActiveTool.MoveProcessing();
                    ToolManager.ActiveTool.EndOperation();
                    ToolManager.OnPritezaMouseDown(toolEventArgs);
                }

                // The right press is then passed to the tools, and the context menu is built and
                // shown at the mouse position; when every menu part is empty, no menu appears.
                if (e.Button == MouseButtons.Right)
                {
                    ToolManager.OnPritezaMouseDown(new ToolEventArgs(toolEventArgs.OriginalCursorPosition, e.Button, toolEventArgs.Control, toolEventArgs.Alt, toolEventArgs.Shift, toolEventArgs.Delta));

                    ContextMenuStrip menu = CreateContextMenu();
                    menu?.Show(this, e.Location);
                }
            }
            // The flag is reset on every button release, so a later release cannot reopen the
            // menu.
            _mouseUpNeedForRightClick = false;

            if (e.Button == MouseButtons.Middle)
            {
                ToolManager.SetInnerTool(ToolTypes.Select, true);
            }
        }
        #endregion
        #region Обработка меню режима
        /// <summary>
        /// Создать контекстное меню
        /// </summary>
        /// <returns></returns>
        private ContextMenuStrip CreateContextMenu()
        {
            // Any earlier menu is disposed first, so only one context menu exists at a time.
            ClearContextMenu();
            // The action, view and bottom-action parts are joined in that order, with a separator
            // between each pair of non-empty parts.
            ToolStripItem[] items = ConcateMenu(ConcateMenu(GetActionMenu(), GetViewMenu()), GetActionBottomMenu());
            if (items == null) return null;
            _contextMenu = new ContextMenuStrip();
            _contextMenu.Name = ("m_pritezaViewContextMenu");
            _contextMenu.Items.AddRange(items);
            _contextMenu.Closed += _contextMenu_Closed;
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(_contextMenu);
            return _contextMenu;
        }
        // Для открепления обработчика событий контекстного меню от объекта тоже должен быть свой метод
        private void _contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {

            // When the menu closes because the application lost focus, the underlay submenu is
            // kept; for any other reason it is disposed. The handler then detaches itself.
            if (e.CloseReason != ToolStripDropDownCloseReason.AppFocusChange) DisposeUnderlayImageMenu();
            _contextMenu.Closed -= _contextMenu_Closed;
        }

        /// <summary>
        /// Getting or setting the menu builder for actions priteza view
        /// </summary>
        public IActionMenuBuilder ActionMenuBulider { get; set; }
        /// <summary>
        /// The underlay submenu builder is disposed and forgotten; calling this again with no
        /// builder does nothing.
        /// </summary>
        private void DisposeUnderlayImageMenu()
        {
            if (_unnderlayMenuBuilder != null)
            {
                _unnderlayMenuBuilder.DisposeMenu();
                _unnderlayMenuBuilder = null;
            }
        }
        /// <summary>
        /// Очистить контекстное меню
        /// </summary>
        protected void ClearContextMenu()
        {
            DisposeUnderlayImageMenu();
            if (_contextMenu == null)
                return;
            // ActionMenuBulider gets to clear its items from the menu before the strip itself is
            // disposed.
            if (ActionMenuBulider != null)
            {
                ActionMenuBulider.ClearItems(_contextMenu.Items);
            }
            _contextMenu.Dispose();
            _contextMenu = null;
        }

        protected static ToolStripItem[] ConcateMenu(ToolStripItem[] menu1, ToolStripItem[] menu2)
        {
            // Returns null only when both parts are null. With parts of length 2 and 3 the result
            // has 6 slots: the first part in slots 0 and 1, the separator in slot 2, the second
            // part in slots 3 to 5. If either part is null or empty, no separator is added.
            if (menu1 == null && menu2 == null)
                return null;
            int l1 = menu1 == null ? 0 : menu1.Length;
            int l2 = menu2 == null ? 0 : menu2.Length;

            int length = l1 + l2;
            if (l1 > 0 && l2 > 0)
                length++;
            ToolStripItem[] sumItems = new ToolStripItem[length];
            if (menu1 != null)
                menu1.CopyTo(sumItems, 0);
            ToolStripItem seporator = new ToolStripSeparator();
            if (l1 > 0 && l2 > 0)
                sumItems[l1] = seporator;
            if (menu2 != null)
                menu2.CopyTo(sumItems, length - l2);
            return sumItems;
        }
        /// <summary>
        /// Действия в контекстном меню
        /// </summary>
        /// <returns></returns>
        protected virtual ToolStripItem[] GetActionMenu()
        {
            return null;
        }

        /// <summary>
        /// Действия в контекстном меню, находящиеся между разделителями 
        /// </summary>
        /// <returns></returns>
        protected virtual ToolStripItem[] GetActionBottomMenu()
        {
            return null;
        }

        /// <summary>
        /// Действия в контекстном меню
        /// </summary>
        /// <returns></returns>
        protected virtual ToolStripItem[] GetViewMenu()
        {
            //Перехватить метод для добавления опций
            List<ToolStripItem> items = new List<ToolStripItem>();
            // The grid-origin item is disabled when grid editing is unavailable, hidden in
            // navigation mode and left out of the menu entirely in output mode.
            ToolStripMenuItem mi = new AdvancedToolStripMenuItem(FrameworkStrings.SetGridOrigin,(Image)null, ActivateDrawGridTool)
            {
                Image = _icon,
                Enabled = EnableEditGrid,
                Visible = !NavigationMode,
                Name = "menuItemEditGrid",
                AccessibleDescription = "PritezaView"
            };
            if (!OutputMode)
                items.Add( mi );
            // A new underlay builder is made for each menu; its submenu is added only when the
            // view enables underlay functions.
            ToolStripItem underlayItem = GetUnderlayMenu();
            if (underlayItem != null)
                items.Add(underlayItem);
            ToolStripItem[] result = new ToolStripItem[items.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = items[i];
            return result;
        }

        private static void ActivateDrawGridTool(object sender, EventArgs e)
        {
            Get.UIManager.SetCurrentToolType(ToolTypes.EditGridTool);
        }

        private ToolStripMenuItem GetUnderlayMenu()
        {
            if (!EnableUnderlayImageFunctionality)
                return null;
            // The builder is kept in a field so DisposeUnderlayImageMenu can release its menu when
            // the context menu closes or is cleared.
            _unnderlayMenuBuilder = new UnderlayImageMenuBuilder(this);
            return _unnderlayMenuBuilder.Create();
        }
        private UnderlayImageMenuBuilder _unnderlayMenuBuilder;
        /// <summary>
        /// Режим навигации
        /// </summary>
        public bool NavigationMode => ((PritezaGraphic2D)m_graphic2D).NavigationMode;

        protected virtual bool EnableUnderlayImageFunctionality => false;
        #endregion

        #region Underlay image

        private void DrawUnderlayImage()
        {
            // Raster underlays are handed to SetUnderlayImageProperties first and then drawn; DXF
            // underlays are drawn directly; other types are not drawn.
            Underlay underlayToDraw = UnderlayImageManager.GetVisibleUnderlayImage();
            if (underlayToDraw == null)
                return;
            UnderlayImage image = underlayToDraw as UnderlayImage;
            if (image != null)
            {
                SetUnderlayImageProperties(image);
                ((PritezaGraphic2D) m_graphic2D).DrawUnderlayImage(image);
                return;
            }
            UnderlayDxf dxf = underlayToDraw as UnderlayDxf;
            if (dxf != null)
            {
                ((PritezaGraphic2D) m_graphic2D).DrawUnderlayDxf(dxf);
                return;
            }
        }

        protected virtual void SetUnderlayImageProperties(UnderlayImage underlayImage)
        {
        }

        private void DrawImageScaleWarning()
        {
            // The warning is placed at the control's centre, converted to drawing coordinates;
            // inches use the localized unit name, and any other unit uses its enum name.
            Point2D pointFirst = new Point2D(m_graphic2D.TransformCursorPosition(Width / 2f, Height / 2f));
            Unit currentUnit = Get.CurrentUnit;
            var swither = currentUnit != Unit.inch ? currentUnit.ToString() : FrameworkStrings.UNIT_NAME_INCH;
            string text = string.Format(FrameworkStrings.SET_SCALE_FOR_IMAGE, "\"", FrameworkStrings.SCALE_FACTOR, "\"");
            text = text + "\n" + FrameworkStrings.SET_SCALE_INSTRUCTION + "\n" + FrameworkStrings.UNIT + ": " +
                                     swither;

            using (Font font = new Font("Arial", 16, FontStyle.Bold))
            {
                using (Brush brush = new SolidBrush(ColorSchema.TipTextColor))
                {
                    m_graphic2D.DrawString(text, font, brush, pointFirst);
                }
            }
        }
        #region Underlay image properties

        

        public bool EnableDrawUnderlayImage
        {
            get
            {
                // Underlays are drawn only with an open document, outside navigation, output and
                // auto-scale modes, and only when a visible underlay exists.
                if (Get.Document == null)
                    return false;
                if (NavigationMode)
                    return false;
                if (OutputMode)
                    return false;
                if (AutoScale)
                    return false;
                return UnderlayImageManager.GetVisibleUnderlayImage() != null;
            }
        }

        public bool EnableDrawImageScaleWarning
        {
            get
            {
                // The warning shows only when the underlay is drawn and has no scale; the scale
                // flag is read from the raster or the DXF type, depending on which one is visible.
                return ((UnderlayImageManager.GetVisibleUnderlayImage() as UnderlayImage) != null) ?
                    EnableDrawUnderlayImage && !((UnderlayImage)UnderlayImageManager.GetVisibleUnderlayImage()).HasScale
                    :
                    EnableDrawUnderlayImage && !((UnderlayDxf)UnderlayImageManager.GetVisibleUnderlayImage()).HasScale;
            }
        }
        #endregion
        #endregion
        void IOnDocumentClosedListener.OnDocumentClosed()
        {
            // When the document closes, cached data, the context menu and the 3D images go, the
            // background image is removed and the grid origin returns to zero.
            ClearData();
            BackgroundImage = null;

            GridOrigin = Point2D.Zero;
        }
    }
}
