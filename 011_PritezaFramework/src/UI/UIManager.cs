/*
 * Acts as a shared hub for UI state and notifications: it holds the current work, view, snap,
 * tool, fullscreen and consultation modes, and raises an event when most of these change or when
 * callers ask it to announce something. The constructor subscribes to Application.Idle, so
 * messages posted with SendMessage are held in a list and handed to ReceiveMessageEvent
 * subscribers when the WinForms loop goes idle. Tool queries resolve the current "MAINVIEW" panel
 * through ViewPanelManager and then walk to its view and active tool. Static helpers place forms
 * on the main form's screen. On shutdown, InvokeSystemClosedEvent sets a flag, notifies
 * subscribers and then saves the snap mode to user settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.ToolBars;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Get = Priteza.Framework.Get;
using Priteza.Framework.UI.Messages;
using Priteza.Geom3D;

namespace Priteza.Framework.UI
{
    public class UIManager
    {
        /// <summary>
        /// Subscribing here means the queue is drained each time the message loop runs out of
        /// pending window messages. Application.Idle is static, so the handler keeps this instance
        /// referenced for as long as it stays subscribed.
        /// </summary>
        internal UIManager()
        {
            Application.Idle += ProcessMessageQueue;
        }

        public event EventHandler ApplicationMinimized;

        /// <summary>
        /// Like most Raise methods here, it passes null as the sender, so handlers cannot use the
        /// sender to tell which manager raised it.
        /// </summary>
        public void RaiseApplicationMinimizedEvent()
        {
            if (ApplicationMinimized != null)
                ApplicationMinimized(null, EventArgs.Empty);
        }

        #region TransformTool

        public delegate void TransformToolChangeHandler(IUndoRedoSupportable undoRedoSupportable);
        public event TransformToolChangeHandler TransformToolChange;

        /// <summary>
        /// Метод для внешнего вызова события TransformToolChange
        /// </summary>
        /// <param name="undoRedoSupportable">объект, выводимый в события</param>
        public void InvokeTransformToolChange(IUndoRedoSupportable undoRedoSupportable)
        {
            if (TransformToolChange != null)
                TransformToolChange(undoRedoSupportable);
        }
        #endregion

        #region ChangeLanguage

        public event Action ChangeLanguageEvent;

        /// <summary>
        /// Метод для оповещения всех объектов, подписанных на рассылку
        /// об изменении интерфейса языке
        /// </summary>
        public void PerformChangeLanguageEvent()
        {
            // The null-conditional call reads the delegate once and does nothing when there are no
            // subscribers.
            ChangeLanguageEvent?.Invoke();
        }

        #endregion ChangeLanguage

        #region ChangeSnapMode

        /// <summary>
        /// Raised by PerformToolSnapModeEvent, which the SnapMode setter calls on every assignment.
        /// </summary>
        public event ChangeSnapModeHandler ChangeSnapModeEvent;

        #endregion

        #region changeView3DItMode
        /// <summary>
        /// Raised by the View3DInteractionMode setter on every assignment, even when the value does
        /// not change.
        /// </summary>
        public event View3DItModeChangedHandler ChangeView3DIteractionModeEvent;

        #endregion

        #region system closed
        public delegate void OnSystemClosedHandler();
        public event OnSystemClosedHandler SystemClosedEvent;

        /// <summary>
        /// Set to true before SystemClosedEvent subscribers run, so they already see it. No shown
        /// code sets it back to false.
        /// </summary>
        public bool IsSystemClosed { get; private set; }

        public bool IsLiteMode { get; set; }

        /// <summary>
        /// The order matters: flag first, then subscribers, then SaveParams. The snap mode that is
        /// saved is the value left after every handler has run.
        /// </summary>
        public void InvokeSystemClosedEvent()
        {
            IsSystemClosed = true;
            if (SystemClosedEvent != null)
                SystemClosedEvent();

            SaveParams();
        }

        public event EventHandler<CancelEventArgs> SystemClosingEvent;

        /// <summary>
        /// Handlers may set e.Cancel. The caller owns e and reads Cancel after this returns to
        /// decide whether to go on closing. The delegate is copied to a local so the null check and
        /// the call use the same invocation list.
        /// </summary>
        public void InvokeSystemClosingEvent(CancelEventArgs e)
        {
            var handler = SystemClosingEvent;

            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region measurementSystemUnitChanged

        public event EventHandler MeasurementSystemUnitChanged;

        public void RaiseMeasurementSystemUnitChanged()
        {
            if (MeasurementSystemUnitChanged != null)
                MeasurementSystemUnitChanged(null, EventArgs.Empty);
        }
        #endregion

        #region splashScreen

        /// <summary>
        /// Created lazily by ShowSplashScreen and reused by later calls. HideSplashScreen disposes
        /// it and sets it to null, so the next show builds a fresh instance.
        /// </summary>
        private SplashScreen _splashScreen;

        public void ShowSplashScreen(bool showWaitCursor, bool showProgressIndicator, Image image, int modulesNumber)
        {
            // Reads image.Size before anything else, so this overload needs a non-null image. The
            // full overload accepts a null image and just keeps the current logo.
            ShowSplashScreen(showWaitCursor, showProgressIndicator, image, modulesNumber, image.Size, false);
        }

        /// <summary>
        /// Repeated calls update the same splash form. Only the settings whose guards pass are
        /// changed; the rest keep their earlier values.
        /// </summary>
        public void ShowSplashScreen(bool showWaitCursor, bool showProgressIndicator, Image image, int modulesNumber, Size size, bool compatibilityMode)
        {

            if(_splashScreen == null)
                _splashScreen = new SplashScreen();


            // Zero or a negative count leaves EventsNumber at its previous value rather than
            // resetting it.
            if(modulesNumber > 0) //hack: есть такое, что значение по умолчанию иногда не передается
                _splashScreen.EventsNumber = modulesNumber;

            if(image != null)
                _splashScreen.SetLogoPicture(image);

            _splashScreen.ShowWaitCursor = showWaitCursor;
            _splashScreen.ShowProgress = showProgressIndicator;

            if(compatibilityMode)
                _splashScreen.SetBgCompatibilityMode();

            // Each dimension grows by the DPI-compensated value of 2. If that value were 3, a
            // 400x300 size would become 403x303.
            _splashScreen.Size = new Size(size.Width + DpiCompensateHelper.CompensateDpi(2), size.Height + DpiCompensateHelper.CompensateDpi(2));
            _splashScreen.TopMost = false;

            // Show is non-modal. Refresh forces an immediate repaint, so the splash appears even
            // while the caller keeps the UI thread busy with startup work.
            _splashScreen.Show();
            _splashScreen.Refresh();
        }

        /// <summary>
        /// Subscribers get the text first, and they get it even when no local splash exists. The
        /// local status line is updated only when a splash is open.
        /// </summary>
        public void SetSplashScrText(string text)
        {
            OnSetSplashScreenText(text);
            if (_splashScreen != null)
                _splashScreen.SetStatusLine(text);
        }

        public event Action<string> SetSplashScreenText;

        private void OnSetSplashScreenText(string text)
        {
            var handler = SetSplashScreenText;
            if (handler != null)
                handler.Invoke(text);
        }

        /// <summary>
        /// Subscribers are notified before the local form closes. They are notified even if no
        /// splash was ever shown.
        /// </summary>
        public void HideSplashScreen()
        {
            OnHideSplashScreen();
            if (_splashScreen != null)
            {
                _splashScreen.Close();
                _splashScreen.Dispose();
                _splashScreen = null;
            }
        }

        /// <summary>
        /// Only raises the event. Neither this method nor SetSplashScreenVisibility touches the
        /// local _splashScreen.
        /// </summary>
        public void ActivateSplashScreen()
        {
            ActivateSplashScreenEvent?.Invoke();
        }

        public event Action ActivateSplashScreenEvent;

        public event Action<bool> SetSplashScreenVisibilityEvent;

        public void SetSplashScreenVisibility(bool visibility)
        {
            var handler = SetSplashScreenVisibilityEvent;
            if (handler != null)
                handler.Invoke(visibility);
        }

        public event Action HideSplashScreenEvent;

        private void OnHideSplashScreen()
        {
            var handler = HideSplashScreenEvent;
            if (handler != null)
                handler.Invoke();
        }
        #endregion

        private TilePlaceModes _tilePlaceMode = TilePlaceModes.TilingSchema;

        public TilePlaceModes TilePlaceMode
        {
            get { return _tilePlaceMode; }
            set { _tilePlaceMode = value; }
        }

        private bool _warehouseEnabled = true;

        public bool WarehouseEnabled
        {
            get { return _warehouseEnabled; }
            set { _warehouseEnabled = value; }
        }

        public void InitUI()
        {
        }

        private readonly ViewControlCollection _viewPanels = new ViewControlCollection();

        public ViewControlCollection ViewPanels
        {
            get
            {
                return _viewPanels;
            }
        }

        /// <summary>
        /// Shows the named panel, brings it to the front and focuses it, then hides every other
        /// panel in the collection. If the name is not found, control is null, so the loop hides
        /// all panels.
        /// </summary>
        public void ShowViewPanel(string name)
        {
            Control control = _viewPanels.GetByName(name);
            if (control != null)
            {
                control.Visible = true;
                control.BringToFront();
                control.Focus();
            }

            //убрать все остальные контролы
            foreach (Control ctrl in _viewPanels)
            {
                if (!ReferenceEquals(ctrl, control))
                    ctrl.Visible = false;
            }
        }

        /// <summary>
        /// Does nothing when no panel has that name.
        /// </summary>
        public void HideViewPanel(string name)
        {
            Control control = _viewPanels.GetByName(name);
            if (control != null)
                control.Visible = false;
        }

        public void HideAllViewPanels()
        {
        }

        /// <summary>
        /// Leaves a margin/2 gap at the top-left and makes the form the full screen Bounds size
        /// minus margin. Example: bounds 1920x1080 at (0,0) with a 40 px taskbar on the left gives
        /// WorkingArea.X 40 and x 40. Location X becomes 40+15-40 = 15 and the size becomes
        /// 1890x1050. The size comes from Bounds, not WorkingArea, so the form can reach under a
        /// bottom or right taskbar. A null formScreen means the main form's screen.
        /// </summary>
        public static void ResizeFormToScreen(Form form, int margin = 30, Screen formScreen = null)
        {
            var screen = formScreen ?? GetMainFormScreen();
            var width = screen.Bounds.Width;
            var height = screen.Bounds.Height;

            var x = 0;
            if (screen.WorkingArea.Location.X > screen.Bounds.X)
                x = screen.WorkingArea.Location.X - screen.Bounds.X;

            var y = 0;
            if (screen.WorkingArea.Location.Y > screen.Bounds.Y)
                y = screen.WorkingArea.Location.Y - screen.Bounds.Y;

            // Subtracting x and y cancels the working-area offset, so the location is measured
            // from the Bounds origin whenever the working area starts after it.
            form.Location = new Point(screen.WorkingArea.Location.X + margin / 2 - x, screen.WorkingArea.Location.Y + margin / 2 - y);

            form.Width = width - margin;
            form.Height = height - margin;
        }

        /// <summary>
        /// Метод проверяет, находится ли точка в рабочей области одного из экранов.
        /// Точка в квадрате 50х50 у правого нижнего угла рабочей области считается невидимой.
        /// </summary>
        public static bool IsOnScreen(Point topLeftPoint)
        {
            // The first screen whose working area contains the point decides the result. A point
            // that lies on no screen returns false.
            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(topLeftPoint))
                {
                    // Rectangle.Contains excludes the right and bottom edges. For a working area
                    // of (0,0,1920,1040), the hidden square covers x 1870..1919 and y 990..1039,
                    // so (1900,1000) returns false and (1860,1000) returns true.
                    var area = new Rectangle(screen.WorkingArea.Right - 50, screen.WorkingArea.Bottom - 50, 50, 50);
                    if (area.Contains(topLeftPoint))
                        return false;
                    return true;
                }
            }
            return false;
        }

        public static bool IsOnScreen(Control control)
        {
            // Left and Top are relative to the control's parent. They are screen coordinates only
            // for a top-level form.
            return IsOnScreen(new Point(control.Left, control.Top));
        }
        /// <summary>
        /// The offset comes from the working-area origin, but the free space is measured from the
        /// full Bounds size. Example: bounds 1920x1080, working area at (0,40) and an 800x600 form
        /// give (560, 40+240) = (560,280).
        /// </summary>
        public static void CenterFormOnScreen(Form form)
        {
            var screen = GetMainFormScreen();
            var width = screen.Bounds.Width;
            var height = screen.Bounds.Height;

            form.Location = new Point(screen.WorkingArea.Location.X + (width - form.Width) / 2, screen.WorkingArea.Location.Y + (height - form.Height) / 2);
        }

        public static Screen GetInitialMainformScreen()
        {
            var screenIndex = Get.PritezaSettings.MainFormStartScreenIndex;
            // Falls back to the primary screen when the saved index is not below the number of
            // attached screens. For example, index 2 with two screens selects the primary screen.
            var currentScreen = Screen.AllScreens.Length > screenIndex ? Screen.AllScreens[screenIndex] : Screen.PrimaryScreen;
            return currentScreen;
        }

        /// <summary>
        /// Uses the primary screen when there is no current edition or it has no main form.
        /// Otherwise Screen.FromRectangle returns the screen that holds the largest part of the
        /// main form's rectangle.
        /// </summary>
        public static Screen GetMainFormScreen()
        {
            if (Get.EditionManager.CurrentEdtion == null)
            {
                //something went wrong
                return Screen.PrimaryScreen;
            }
            var applicationRoot = Get.EditionManager.CurrentEdtion.MainForm;

            if (applicationRoot == null)
            {
                //something went wrong
                return Screen.PrimaryScreen;
            }
            return Screen.FromRectangle(new Rectangle(applicationRoot.Location, applicationRoot.Size));
        }

        #region View3DInteractionMode

        private View3DInteractionModes _view3DInteractionMode;

        /// <summary>
        /// Unlike WorkMode, this setter has no equality check, so the change event fires on every
        /// assignment.
        /// </summary>
        public View3DInteractionModes View3DInteractionMode
        {
            get { return _view3DInteractionMode; }
            set
            {
                _view3DInteractionMode = value;

                if (ChangeView3DIteractionModeEvent != null)
                    ChangeView3DIteractionModeEvent();
            }
        }

        #endregion

        #region workMode

        private WorkModes _workMode;

        public event Action WorkModeChanged;

        /// <summary>
        /// Assigning the current value does nothing: the tool type stays as it is and no event
        /// fires. Otherwise the tool type is updated before WorkModeChanged fires, so subscribers
        /// already see the new CurrentToolType.
        /// </summary>
        public WorkModes WorkMode
        {
            get { return _workMode; }
            set
            {
                if (WorkMode == value)
                    return;

                _workMode = value;

                // This list differs from the Tile category in GetWorkModeCategory.
                // TileComposition, Decor and Edges are not listed, so they reset the tool type to
                // none. The guard goes through Get.UIManager while the check reads this instance's
                // _curToolType, so both must refer to the same manager for the guard to hold.
                if (value == WorkModes.Regions || value == WorkModes.Borders || value == WorkModes.Choose
                    || value == WorkModes.PlaceTiles || value == WorkModes.PlaceMaterial || value == WorkModes.Parquet)
                {
                    //Вызываем устаноку текущего инструмента только если он изменился
                    if (_curToolType != ToolTypes.SelectRegion)
                        Get.UIManager.SetCurrentToolType(ToolTypes.SelectRegion);
                }
                else
                    Get.UIManager.SetCurrentToolType(ToolTypes.none);

                if (WorkModeChanged != null)
                {
                    WorkModeChanged();
                }
            }
        }

        /// <summary>
        /// This is a bit-flag test: it returns true only when every bit of workMode is set in
        /// WorkMode. An argument with no bits set always yields true.
        /// </summary>
        public bool IsCurrentlySupported(WorkModes workMode)
        {
            return ((WorkMode & workMode) == workMode);
        }

        #endregion

        #region viewMode

        private ViewModes _viewMode;

        public ViewModes ViewMode
        {
            get { return _viewMode; }
            set
            {
                // No equality check, so ViewModeChanged is raised on every assignment.
                _viewMode = value;
                OnViewModeChanged(new EventArgs());
            }
        }

        public event EventHandler ViewModeChanged;
        public void OnViewModeChanged(EventArgs e)
        {
            var handler = ViewModeChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Recomputed from the current ViewMode on each read; nothing is cached.
        /// </summary>
        public double DistanceBetweenPlanes
        {
            get
            {
                return RegionInViewShell.GetDistanceBetweenRegions(ViewMode);
            }
        }

        #endregion

        #region SnapMode

        /// <summary>
        /// All three snap flags start on. SaveParams writes the current value back to user settings
        /// when the system closes.
        /// </summary>
        private ToolSnapModes _snapMode = ToolSnapModes.ToGrid | ToolSnapModes.ToTile | ToolSnapModes.ToObjects;

        public ToolSnapModes SnapMode
        {
            get { return _snapMode; }
            // Raises ChangeSnapModeEvent on every assignment, even when the value does not change.
            set
            {
                _snapMode = value;
                PerformToolSnapModeEvent();
            }
        }

        /// <summary>
        /// Same flag test as IsCurrentlySupported. It is true only when all bits of mode are on in
        /// SnapMode.
        /// </summary>
        public bool IsSnapModeSupported(ToolSnapModes mode)
        {
            return ((SnapMode & mode) == mode);
        }

        /// <summary>
        /// Public so that callers can re-announce the snap mode without assigning it.
        /// </summary>
        public void PerformToolSnapModeEvent()
        {
            if (ChangeSnapModeEvent != null)
                ChangeSnapModeEvent();
        }

        #endregion

        //вызывает установку полноэкранного отображения плана
        public delegate void FullscreenViewModeHandler();

        public event FullscreenViewModeHandler ChangeFullscreenViewModeEvent;


        public delegate void VisionViewModeHandler();

        public event VisionViewModeHandler ChangeVisionScreenViewModeEvent;

        public void InvokeChangeVisionScreenViewModeEvent()
        {
            ChangeVisionScreenViewModeEvent?.Invoke();
        }

        /// <summary>
        /// Вызывает обновление слоёв и кол-ва объкетов в слоях интерфейса тайл-метр
        /// </summary>
        public void UpdateSelectionBasket()
        {
            if (ChangeDataInSelectionBasketEvent != null)
                ChangeDataInSelectionBasketEvent();
        }

        public delegate void UpdateSelectionBasketHandler();

        public event UpdateSelectionBasketHandler ChangeDataInSelectionBasketEvent;

        private bool _fullscreenView;

        public bool FullscreenView
        {
            get { return _fullscreenView; }
            set
            {
                // The guard means toggling to the same value raises no fullscreen event.
                if (_fullscreenView == value)
                    return;
                _fullscreenView = value;
                if (ChangeFullscreenViewModeEvent != null)
                    ChangeFullscreenViewModeEvent();
            }
        }

        public delegate void ConsultationModeHandler();

        public event ConsultationModeHandler ChangeConsultationModeEvent;

        private bool _consultationMode;
        /// <summary>
        /// Setting the same value raises nothing. FastUltimateMode also writes through this setter.
        /// </summary>
        public bool ConsultationMode
        {
            get { return _consultationMode; }
            set
            {
                if (_consultationMode == value)
                    return;

                _consultationMode = value;

                //если меняем режим консультации, вызываем оповещение на изменение.
                ChangeConsultationModeEvent?.Invoke();
            }
        }

        private bool _fastUltimateMode;
        public bool FastUltimateMode
        {
            get { return _fastUltimateMode; }
            set
            {
                // The value is copied into ConsultationMode, so turning fast mode on switches
                // consultation mode on and turning it off switches consultation mode off. The
                // consultation event fires only if that value actually changed.
                _fastUltimateMode = value;

                //когда быстрый режим включен, автоматически включаем его
                ConsultationMode = value;
            }
        }

        #region CurrentTool

        public event CurrentToolChangedHandler CurrentToolChangedEvent;

        /// <summary>
        /// Written by SetCurrentToolType, SetCurrentToolTypeSilent and the WorkMode setter. It is
        /// read back through CurrentToolType.
        /// </summary>
        private ToolTypes _curToolType = ToolTypes.none;

        public ToolTypes CurrentToolType
        {
            get { return _curToolType; }
        }

        /// <summary>
        /// Follows the chain: current "MAINVIEW" panel name, then ViewPanel, then inner view as
        /// PritezaView, then ToolManager, then ActiveTool. The first missing link makes it return
        /// Select.
        /// </summary>
        public ToolModes GetActiveToolMode()
        {
            string viewPanelName = ViewPanelManager.Instance.GetCurViewPanelName("MAINVIEW");
            if (String.IsNullOrEmpty(viewPanelName))
                return ToolModes.Select;

            ViewPanel vp = ViewPanelManager.Instance.GetViewPanel(viewPanelName);
            if (vp == null)
                return ToolModes.Select;

            PritezaView vview = vp.GetInnerView() as PritezaView;
            if (vview == null || vview.ToolManager == null || vview.ToolManager.ActiveTool == null)
                return ToolModes.Select;

            return vview.ToolManager.ActiveTool.Mode;
        }

        /// <summary>
        /// Returns null when no panel name is current, when the panel is missing, or when the inner
        /// view is not a PritezaView.
        /// </summary>
        public PritezaView GetActiveView()
        {
            string viewPanelName = ViewPanelManager.Instance.GetCurViewPanelName("MAINVIEW");
            if (String.IsNullOrEmpty(viewPanelName))
                return null;

            ViewPanel vp = ViewPanelManager.Instance.GetViewPanel(viewPanelName);
            if (vp == null)
                return null;

            PritezaView vview = vp.GetInnerView() as PritezaView;

            return vview;
        }

        /// <summary>
        /// Returns true at once when the active 2D tool has its own UndoRedoManager. Otherwise it
        /// returns true only when the active mode has none of the Edit, Draw or Cyclic flags. With
        /// no active tool the mode falls back to Select, so the result then depends on the flags
        /// that Select carries.
        /// </summary>
        public bool CanUndoRedo()
        {
            Tool tool = GetActive2DTool();
            if (tool != null && tool.UndoRedoManager != null)
                return true;

            ToolModes t = GetActiveToolMode();
            return ((t & ToolModes.Edit) != ToolModes.Edit && (t & ToolModes.Draw) != ToolModes.Draw && (t & ToolModes.Cyclic) != ToolModes.Cyclic);
        }

        public bool IsActiveToolImplementsUndoRedo()
        {
            // Goes through the IView path, so it also covers tools in views that are not
            // PritezaView.
            ITool tool = GetActiveTool();

            if (tool != null && tool.AbleToUndoRedo)
                return true;

            return false;
        }

        /// <summary>
        /// Can return null in two cases: when there is no active tool, or when the tool has no
        /// UndoRedoManager.
        /// </summary>
        public IUndoRedoSupportable GetToolUndoRedoSupportable()
        {
            ITool tool = GetActiveTool();
            if (tool == null)
                return null;
            return tool.UndoRedoManager;
        }

        /// <summary>
        /// Same lookup chain as GetActiveToolMode, but it returns the Tool itself and returns null
        /// where that method returns Select.
        /// </summary>
        public static Tool GetActive2DTool()
        {
            string viewPanelName = ViewPanelManager.Instance.GetCurViewPanelName("MAINVIEW");
            if (String.IsNullOrEmpty(viewPanelName))
                return null;

            ViewPanel vp = ViewPanelManager.Instance.GetViewPanel(viewPanelName);
            if (vp == null)
                return null;

            PritezaView vview = vp.GetInnerView() as PritezaView;

            if (vview == null || vview.ToolManager == null || vview.ToolManager.ActiveTool == null)
                return null;

            return vview.ToolManager.ActiveTool;
        }

        public static ITool GetActiveTool()
        {
            string viewPanelName = ViewPanelManager.Instance.GetCurViewPanelName("MAINVIEW");
            if (String.IsNullOrEmpty(viewPanelName))
                return null;

            ViewPanel vp = ViewPanelManager.Instance.GetViewPanel(viewPanelName);
            if (vp == null)
                return null;

            IView vview = vp.GetInnerView() as IView;

            if (vview == null || vview.GetToolManager() == null || vview.GetToolManager().GetActiveTool() == null)
                return null;

            // Uses the IView interface, so it also finds tools in views that are not PritezaView,
            // unlike GetActive2DTool.
            return vview.GetToolManager().GetActiveTool();
        }

        public bool ProcessKeyDownByActiveTool(Keys key)
        {
            // Returns false when there is no active PritezaView. ToolManager is not checked for
            // null here.
            return GetActiveView()?.ToolManager.PerformKeyDown(new KeyEventArgs(key)) ?? false;
        }

        /// <summary>
        /// A Keys value may have modifier flags combined in. KeyEventArgs splits it into KeyCode
        /// and Modifiers for the tool manager. Returns false when there is no active PritezaView.
        /// </summary>
        public bool ProcessKeyUpByActiveTool(Keys key)
        {
            return GetActiveView()?.ToolManager.PerformKeyUp(new KeyEventArgs(key)) ?? false;
        }

        /// <summary>
        /// Raises CurrentToolChangedEvent on every call, even when the type does not change.
        /// </summary>
        public void SetCurrentToolType(ToolTypes type)
        {
            _curToolType = type;
            if (CurrentToolChangedEvent != null)
                CurrentToolChangedEvent();
        }

        /// <summary>
        /// Subscribers are not told about this change, so anything that reacts to
        /// CurrentToolChangedEvent keeps its previous state until the next notifying call.
        /// </summary>
        public void SetCurrentToolTypeSilent(ToolTypes type)
        {
            _curToolType = type;
        }

        #endregion

        /// <summary>
        /// Subscribers receive two notifications, first for none and then for Select. This happens
        /// even when the tool was already Select, so handlers always see a change ending in Select.
        /// </summary>
        public void SetDefaultToolType()
        {
            SetCurrentToolType(ToolTypes.none);
            SetCurrentToolType(ToolTypes.Select);
        }

        private void SaveParams()
        {
            //Сохраняем в userclean тип привязки к сетке
            Get.PritezaSettings.CurrentUserSettings.SnapMode = (byte)SnapMode;
        }

        /// <summary>
        /// Messages wait here until the next Application.Idle or a SendMessageUrgent call drains
        /// the list.
        /// </summary>
        private List<IMessage> _messagesQueue = new List<IMessage>();

        private List<IMessage> MessagesQueue
        {
            get { return _messagesQueue; }
        }

        /// <summary>
        /// Does not deliver anything itself. Delivery happens later on the UI thread's idle pass.
        /// </summary>
        public void SendMessage(IMessage message)
        {
            MessagesQueue.Add(message);
        }

        /// <summary>
        /// Drains the whole queue at once, so messages queued earlier are delivered first and in
        /// order, followed by this one.
        /// </summary>
        public void SendMessageUrgent(IMessage message)
        {
            SendMessage(message);
            ProcessMessageQueue(null, null);
        }

        private void ProcessMessageQueue(object sender, EventArgs e)
        {
            ProcessMessageQueue();
        }

        public delegate void ReceiveMessageHandler(IMessage message);
        public event ReceiveMessageHandler ReceiveMessageEvent;


        private void ProcessMessageQueue()
        {
            // Returns early so idle passes with nothing queued do no allocation.
            if (MessagesQueue.Count == 0)
                return;

            // Copying and then clearing before dispatch means a handler that calls SendMessage
            // adds to the emptied list. That message is delivered on the next pass, not in this
            // loop, and the list being enumerated is never modified.
            ArrayList list = new ArrayList(MessagesQueue);
            MessagesQueue.Clear();

            foreach (var message in list)
            {
                // When there are no subscribers, the snapshot's messages are dropped, because the
                // list has already been cleared.
                if (ReceiveMessageEvent != null)
                    ReceiveMessageEvent((IMessage)message);
            }
        }

        private StandardToolBar _standardToolBar;

        /// <summary>
        /// Created on first read, and the same instance is returned afterwards. The 3D and Ultimate
        /// toolbars below follow the same pattern.
        /// </summary>
        public StandardToolBar StandardToolBar
        {
            get
            {
                //На всякий случай проверим ручную очистку
                if (_standardToolBar == null)
                    _standardToolBar = new StandardToolBar();
                return _standardToolBar;
            }
        }

        private StandardToolBar3D _standardToolBar3D;

        public StandardToolBar3D StandardToolBar3D
        {
            get
            {
                if (_standardToolBar3D == null)
                    _standardToolBar3D = new StandardToolBar3D();
                return _standardToolBar3D;
            }
        }

        private StandardToolBarUltimate _standardToolBarUltimate;

        public StandardToolBarUltimate StandardToolBarUltimate
        {
            get
            {
                if (_standardToolBarUltimate == null)
                    _standardToolBarUltimate = new StandardToolBarUltimate();
                return _standardToolBarUltimate;
            }
        }

        public WorkModeCategory GetCurrentWorkModeCategory()
        {
            return GetWorkModeCategory(WorkMode);
        }

        /// <summary>
        /// Maps each listed work mode to its category. For example, Parquet gives Tile and
        /// PrintPreview gives Custom. Any mode not listed, such as Regions-like modes added later,
        /// falls through to none.
        /// </summary>
        public WorkModeCategory GetWorkModeCategory(WorkModes workMode)
        {
            switch (workMode)
            {
                case WorkModes.Walls:
                case WorkModes.Aperture:
                case WorkModes.Roof:
                case WorkModes.RoofDormer:
                case WorkModes.Light:
                case WorkModes.SunSky:
                    return WorkModeCategory.Level;

                case WorkModes.Mural:
                case WorkModes.RoomObject:
                case WorkModes.SaniFast:
                case WorkModes.Kitchen:
                    return WorkModeCategory.Room;

                case WorkModes.Regions:
                case WorkModes.Borders:
                case WorkModes.Choose:
                case WorkModes.PlaceTiles:
                case WorkModes.PlaceMaterial:
                case WorkModes.TileComposition:
                case WorkModes.Decor:
                case WorkModes.Edges:
                case WorkModes.Parquet:
                    return WorkModeCategory.Tile;

                case WorkModes.ThreeDimensional:
                case WorkModes.Material:
                    return WorkModeCategory.ThreeDimensional;

                case WorkModes.Emotion:
                case WorkModes.Mobile:
                case WorkModes.OutputPlan:
                case WorkModes.OutputPartList:
                case WorkModes.OutputPicture:
                case WorkModes.PrintPreview:
                    return WorkModeCategory.Custom;
            }
            return WorkModeCategory.none;
        }

        #region screen saver

        /// <summary>
        /// LW screensaver  started
        /// </summary>
        public void RaiseScreenSaverStartedEvent()
        {
            if (OnLWScreenSaverStartedEvent != null)
                OnLWScreenSaverStartedEvent(null, EventArgs.Empty);
        }

        /// <summary>
        /// LW screensaver  started
        /// </summary>
        public event EventHandler OnLWScreenSaverStartedEvent;

        /// <summary>
        /// LW screensaver  stop
        /// </summary>
        public void RaiseScreenSaverStopEvent()
        {
            if (OnLWScreenSaverStopEvent != null)
                OnLWScreenSaverStopEvent(null, EventArgs.Empty);
        }

        /// <summary>
        /// LW screensaver  stop
        /// </summary>
        public event EventHandler OnLWScreenSaverStopEvent;
        #endregion

        public MaterialEditorMode MaterialEditorMode
        { get; set; }

        #region MainWindowState

        public delegate void FormWindowStateHandler(FormWindowState formState);
        public event FormWindowStateHandler MainWindowStateChanged;

        /// <summary>
        /// Writes the new state to the console before notifying subscribers.
        /// </summary>
        public void RaiseWindowFormStateChanged(FormWindowState formState)
        {
            Console.WriteLine(@"Main Window state changed to : {0}", formState);
            if (MainWindowStateChanged != null)
                MainWindowStateChanged(formState);
        }

        /// <summary>
        /// MainWindowSizeChanged
        /// </summary>
        public event EventHandler MainWindowSizeChanged;

        public void RaiseWindowFormSizeChanged()
        {
            EventHandler handler = MainWindowSizeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// VariationWindowClosed
        /// </summary>
        public event EventHandler VariationWindowClosed;

        public void RaiseVariationWindowClosed()
        {
            if (VariationWindowClosed != null)
                VariationWindowClosed(null, EventArgs.Empty);
        }

        #endregion

        #region app activation/deactivation

        public event EventHandler ApplicationActivated;

        public event EventHandler ApplicationDeactivated;

        public void RaiseApplicationActivated()
        {
            if (ApplicationActivated != null)
                ApplicationActivated(null, EventArgs.Empty);
        }

        public void RaiseApplicationDeactivated()
        {
            if (ApplicationDeactivated != null)
                ApplicationDeactivated(null, EventArgs.Empty);
        }

        #endregion


        public event EventHandler Tool3DActivated;

        public void Raise3DToolActivated()
        {
            if (Tool3DActivated != null)
                Tool3DActivated(null, EventArgs.Empty);
        }


        public event EventHandler DialogShown;

        public void RaiseDialogShown()
        {
            if (DialogShown != null)
                DialogShown(null, EventArgs.Empty);
        }

        // Raised when show/hide curtains in VIEW:
        // True - show
        // False - hide curtains
        public event CancelEventHandler ShowView3DCurtains;

        /// <summary>
        /// The flag travels in CancelEventArgs.Cancel: true means show the curtains and false means
        /// hide them. Handlers read Cancel as that flag, not as a cancel request.
        /// </summary>
        public void RaiseShowView3DCurtains(bool show)
        {
            if (ShowView3DCurtains != null)
                ShowView3DCurtains(null, new CancelEventArgs(show));
        }

        // Raised when user changes grid visibility in Level --> RoomPlan:
        public event CancelEventHandler ShowGrid;
        /// <summary>
        /// Same convention as RaiseShowView3DCurtains: Cancel carries the checked state of the grid
        /// option.
        /// </summary>
        public void RaiseShowGrid(bool isChecked)
        {
            if (ShowGrid != null)
                ShowGrid(null, new CancelEventArgs(isChecked));
        }

        /// <summary>
        /// Индикатор обработки tool-ом DeleteKey
        /// </summary>
        /// <returns></returns>
        public bool IsActiveToolCanDelete()
        {
            // False when there is no active tool. Otherwise the tool's HandlesDeleteKeyItself flag
            // decides.
            ITool tool = GetActiveTool();
            return tool != null && tool.HandlesDeleteKeyItself;
        }

        public Point DefaultToolBarLocation
        {
            get { return _defaultToolBarLocation; }
        }

        /// <summary>
        /// Compensated once, when the manager is constructed. A later change in scaling does not
        /// update it.
        /// </summary>
        private readonly Point _defaultToolBarLocation = DpiCompensateHelper.CompensateDpi(new Point(4, 70));

        public bool SingleElementMode
        {
            get { return _singleElementMode; }
            set { _singleElementMode = value; }
        }

        private bool _singleElementMode;

        public ExplorerModeStates ExplorerMode
        {
            get { return _explorerMode; }
            set { _explorerMode = value; }
        }

        public SidePanelWorkModes SidePanelWorkMode
        {
            get { return _sidePanelWorkMode; }
            set { _sidePanelWorkMode = value; }
        }

        private ExplorerModeStates _explorerMode;

        private SidePanelWorkModes _sidePanelWorkMode;

        // Кастомный признак работы режима "Материал"
        // после установки его значение ставится в ИСТИНА
        // внутри функции отображения открытых функциональных панелей переключение на паннель "Внешний вид"
        // происходит только если CustomWorkMode == ИСТИНА
        private bool _overrideMaterialWorkMode = true;

        public bool OverrideMaterialWorkMode
        {
            get { return _overrideMaterialWorkMode; }
            set { _overrideMaterialWorkMode = value; }
        }

        // Кастомный признак работы режима "Вывод"
        // после установки его значение ставится в ИСТИНА
        // внутри функции отображения открытых функциональных панелей переключение на паннель "Вывод на печать"
        // происходит только если CustomWorkMode == ИСТИНА
        private bool _overrideOutputWorkMode = true;

        public bool OverrideOutputWorkMode
        {
            get { return _overrideOutputWorkMode; }
            set { _overrideOutputWorkMode = value; }
        }

        #region IDMEditWorktopMode

        public bool IsIDMWorktopEditMode()
        {
            // The worktop flag counts only while WorkMode is Kitchen. Setting IDMEditWorktopMode
            // in any other mode leaves this method false.
            return WorkMode == WorkModes.Kitchen && IDMEditWorktopMode;
        }

        public bool IDMEditWorktopMode { get; set; }

        #endregion IDMEditWorktopMode

        public bool ExplorerActivated()
        {
            // Both SwitchedOn and On count as active. Any other state returns false.
            if (_explorerMode == ExplorerModeStates.SwitchedOn || _explorerMode == ExplorerModeStates.On)
                return true;
            return false;
        }

        #region Панели функций/инструментов

        /// <summary>
        /// Opens the function panel that belongs to workMode. It does not change WorkMode itself.
        /// Modes with no case, such as Regions, Decor, Material or Emotion, open nothing.
        /// </summary>
        public void SwitchWorkMode(WorkModes workMode)
        {
            switch (workMode)
            {
                case WorkModes.Walls:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/WALL");
                    break;

                case WorkModes.Aperture:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/DW");
                    break;

                case WorkModes.Mural:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/MURAL");
                    break;

                case WorkModes.RoomObject:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/SANI/SANI");
                    break;

                case WorkModes.Kitchen:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/SANI/KITCHEN");
                    break;

                case WorkModes.SaniFast:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/SANI/FAST");
                    break;

                case WorkModes.Roof:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/ROOF");
                    break;

                case WorkModes.RoofDormer:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/ROOFDORMER");
                    break;

                case WorkModes.Borders:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE/BORDER");
                    break;

                case WorkModes.Choose:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE/FAST/TILEFAST");
                    break;

                case WorkModes.TileComposition:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE/FAST/COMPOSITION");
                    break;

                case WorkModes.PlaceTiles:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE/PLACE/TILES");
                    break;

                case WorkModes.Parquet:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE/PLACE/PARQUET");
                    break;

                case WorkModes.PlaceMaterial:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE/PLACE/TEXTURE");
                    break;

                case WorkModes.OutputPlan:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/OUTPUT/PLAN");
                    break;

                case WorkModes.OutputPartList:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/OUTPUT/PARTLIST");
                    break;

                case WorkModes.OutputPicture:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/OUTPUT/PICTURE");
                    break;

                case WorkModes.Light:
                case WorkModes.SunSky:
                    // Light and SunSky share one panel, and the tab is chosen inside
                    // ActivateLightWorkMode.
                    ActivateLightWorkMode(workMode);
                    break;

                case WorkModes.ThreeDimensional:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/VIEW/VIEW");
                    break;

                case WorkModes.Edges:
                    Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/TILE/EDGES");
                    break;
            }
        }

        // Активация функциональной панели Освещенности и затенения. 
        // Работа с ФП ведется через вкладочный контрол, таким образом достаточно активировать ФП и 
        // установить открытой только вторую вкладку (Освещенности или Затенение). 
        private void ActivateLightWorkMode(WorkModes workMode)
        {
            var lightFuncPanelId = "FUNCPANEL/VIEW/LIGHT";
            Get.ViewPanelManager.ShowViewPanel(lightFuncPanelId);

            // The panel's inner view must be a ViewPanelTabControl for a tab to be selected.
            // Otherwise the panel is shown with whatever tab it already has.
            var control = Get.ViewPanelManager.GetViewPanel(lightFuncPanelId).GetInnerView() as ViewPanelTabControl;
            if (control != null)
            {
                // SunSky selects button 1 and Light selects button 0. PerformClick runs the
                // button's normal click handling, so the tab control switches exactly as it would
                // for a user click.
                var index = (workMode == WorkModes.SunSky) ? 1 : 0;
                control.Buttons[index].PerformClick();
            }
        }

        #endregion

        public delegate void PlaceTool3DStateChangedDelegate(bool isActivated, bool isEditMode);

        public event PlaceTool3DStateChangedDelegate PlaceTool3DStateChanged;
        /// <summary>
        /// Passes both flags straight through to subscribers. Nothing here keeps the last state.
        /// </summary>
        public void NotifyPlaceTool3DStateChanged(bool isActivated, bool isEditMode)
        {
            if (PlaceTool3DStateChanged != null)
                PlaceTool3DStateChanged(isActivated, isEditMode);
        }


        public delegate void LightObject3DModifiedDelegate(LightObject3DProperties property, object value);
        public event LightObject3DModifiedDelegate LightObject3DModified;

        /// <summary>
        /// value is untyped, so each subscriber must cast it according to the property it receives.
        /// </summary>
        public void PerformLightObject3DModifiedEvent(LightObject3DProperties property, object value)
        {
            if (LightObject3DModified != null)
                LightObject3DModified(property, value);
        }

        public delegate void LightObject3DTranslatedDelegate(Point3D location);
        public event LightObject3DTranslatedDelegate LightObject3DTranslated;

        public void PerformLightObject3DTranslatedEvent(Point3D location)
        {
            if (LightObject3DTranslated != null)
                LightObject3DTranslated(location);
        }

        // Метод вызывает событие для смены сообщений в подсказке интерфейса
        public void PerformUITipChangedEvent(UITipModes mode, string mainText, string extendedText)
        {
            // Does nothing when nobody is subscribed. The texts are passed on unchanged, including
            // null.
            if (UITipChangedEvent != null)
            {
                UITipChangedEvent(mode, mainText, extendedText);
            }
        }

        public delegate void UITipChangedHandler(UITipModes mode, string mainText, string extendedText);

        public event UITipChangedHandler UITipChangedEvent;

        public delegate void WpfFontFamilyChangedHandler(string font);

        public event WpfFontFamilyChangedHandler WpfFontFamilyChangedEvent;

        public void PerformWpfFontFamilyChanged(string font)
        {
            if (WpfFontFamilyChangedEvent != null)
            {
                WpfFontFamilyChangedEvent(font);
            }
        }

        public delegate void NetworkProjectsSynchronizationHandler();
        public event NetworkProjectsSynchronizationHandler NetworkProjectsSynchronizationEvent;
        /// <summary>
        /// Only raises the event. The synchronization itself is left to the subscribers.
        /// </summary>
        public void OnNetworkProjectsSynchronization()
        {
            if (NetworkProjectsSynchronizationEvent != null)
            {
                NetworkProjectsSynchronizationEvent();
            }
        }
    }
}
