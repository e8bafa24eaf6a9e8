/*
 * Builds the level editor window and keeps its parts in step. The centre tab control holds the
 * level, face and mural face drawing views, and the level and face tabs also hold sun-sky views.
 * The right side panel holds the property pages, and a bottom panel holds the standard toolbar.
 * The constructor builds the controls, puts an inner view into each view panel and a property page
 * into each side panel, tags tabs with mode values, and hooks the views' current-change events.
 * When a view becomes current, its inner view goes to every property page and to the shared
 * toolbar; when it stops being current, the pages get null instead. Changing tabs writes the view
 * or work mode to the shared UI manager.
 */
namespace App.Apertures
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using Priteza.Framework.Command;
    using Priteza.Framework.UI;
    using static Priteza.Framework.Get;
    using Priteza.Framework.Skin.Controls;
    using Priteza.LevelEditor;


    public partial class LevelEditorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the form set by the most recently run constructor; each new form overwrites it,
        /// and it is null until the first one is built.
        /// </summary>
        static LevelEditorForm instance;

        /// <summary>
        /// Disposed in Dispose; the main menu is created inside it, so the menu is released with
        /// it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// メインメニュー
        /// </summary>
        private MainMenu mainMenu;
        /// <summary>
        /// Side tab control whose six pages carry a WorkModes value in Tag; changing its selection
        /// updates the work mode.
        /// </summary>
        private AdvancedTabControl rightTabControl;
        /// <summary>
        /// Created and suspended here but never given pages or added to the form.
        /// </summary>
        private AdvancedTabControl subTabControl;
        /// <summary>
        /// RightTabページを置くパネル
        /// </summary>
        public Panel SidePanel;
        /// <summary>
        /// Centre tab control whose three pages carry a ViewModes value in Tag; changing its
        /// selection updates the view mode.
        /// </summary>
        private TabControl viewTabControl;
        /// <summary>
        /// Undoメニュー
        /// </summary>
        public MenuItem UndoMenuItem;
        /// <summary>
        /// Redoメニュー
        /// </summary>
        public MenuItem RedoMenuItem;
        /// <summary>
        /// Hosts both LevelView and SunSkyView, just as the face tab hosts FaceView and
        /// SunSkyFaceView.
        /// </summary>
        private TabPage levelTabPage;
        /// <summary>
        /// レベルビュー
        /// </summary>
        internal ViewPanel LevelView;
       /// <summary>
        /// ファイスビュー
        /// </summary>
        internal ViewPanel FaceView;
        /// <summary>
        /// ムラールファイスビュー
        /// </summary>
        internal ViewPanel MuralFaceView;
        /// <summary>
        /// サンスカイビュー（レベル）
        /// </summary>
        internal ViewPanel SunSkyView;
        /// <summary>
        /// サンスカイビュー（ファイス）
        /// </summary>
        internal ViewPanel SunSkyFaceView;
        /// <summary>
        /// The side tab pages each hold one ScrollableViewPanel, which in turn gets its property
        /// page in InitializeTabPages.
        /// </summary>
        private TabPage wallTabPage;
        /// <summary>
        /// ドア・窓タブページ
        /// </summary>
        private TabPage apertureTabPage;
        /// <summary>
        /// 屋根タブ
        /// </summary>
        private TabPage roofTabPage;
        private TabPage faceTabPage;
        private TabPage muralFaceTabPage;
        internal ViewPanel WallView;
        internal ViewPanel ApertureView;
        internal ViewPanel RoofView;
        /// <summary>
        /// Inner views placed inside the view panels by InitializeViews; GetCurrentView returns one
        /// of these, not the panel.
        /// </summary>
        private ArchitectLevelView levelInnerView;
        private WallFaceView faceInnerView;
        private MuralFaceView muralFaceInnerView;
        private LevelSunView levelSunInnerView;
        private FaceSunView faceSunInnerView;
        /// <summary>
        /// Property pages that all receive the same work view through SetTabPagesWorkView.
        /// </summary>
        private WallTabPage wallTabPageControl;
        private ApertureTabPage apertureTabPageControl;
        private RoofPropertyTabPage roofTabPageControl;
        private RoofDormerTabPage roofDormerTabPageControl;
        private LightingTabPage lightTabPageControl;
        private InsideLightTabPage insideLightTabPageControl;
        private TabPage lightTabPage;
        private TabPage insideLightTabPage;
        private TabPage roofDormerTabPage;
        internal ViewPanel RoofDormerView;
        /// <summary>
        /// ツールバーを置くパネル
        /// </summary>
        private Panel toolBarPanel;
        /// <summary>
        /// Menu item with no click handler here; only its index, name and text are set.
        /// </summary>
        private MenuItem dimensionToolBarMenuItem;
        private MenuItem editMenuItem;
        internal ViewPanel LightView;
        internal ViewPanel InsideLightView;

        public LevelEditorForm()
        {
            // Stored first, so Current returns this form while the rest of the constructor runs.
            global::App.Apertures.LevelEditorForm.instance = this;
            // Updates the splash screen text before the slower control construction below.
            Priteza.Framework.Get.UIManager.SetSplashScrText(LevelStrings.LOADIND_MODULE);
            //-------------------------------------
            // 初期化
            //
            this.InitializeComponent();
			// Must follow InitializeComponent, because both methods add children to view panels
			// that InitializeComponent creates.
			InitializeViews();
			InitializeTabPages();
            wallTabPage.Tag = WorkModes.Wall;
            apertureTabPage.Tag = WorkModes.Aperture;
            roofTabPage.Tag = WorkModes.Roof;
            roofDormerTabPage.Tag = WorkModes.RoofDormer;
            // Both light pages carry Light0, so choosing either one sets the same work mode.
            lightTabPage.Tag = WorkModes.Light0;
            insideLightTabPage.Tag = WorkModes.Light0;
            
            // Read back by onTabControlsChanged; the sun-sky views share these tabs and add no tag
            // of their own.
            levelTabPage.Tag = ViewModes.VIEW_LEVEL;
            faceTabPage.Tag = ViewModes.VIEW_FACE;
            muralFaceTabPage.Tag = ViewModes.VIEW_MURAL_FACE;
            // All three main views share one handler set, so any of them becoming current updates
            // the pages and toolbar the same way.
            LevelView.SetCurrent += new System.EventHandler(this.onViewSetCurrent);
            FaceView.SetCurrent += new System.EventHandler(this.onViewSetCurrent);
            MuralFaceView.SetCurrent += new System.EventHandler(this.onViewSetCurrent);

            LevelView.ResetCurrent += new System.EventHandler(this.onViewResetCurrent);
            FaceView.ResetCurrent += new System.EventHandler(this.onViewResetCurrent);
            MuralFaceView.ResetCurrent += new System.EventHandler(this.onViewResetCurrent);

            LevelView.BeforeResetCurrent += new System.EventHandler(this.OnViewBeforeResetCurrent);
            FaceView.BeforeResetCurrent += new System.EventHandler(this.OnViewBeforeResetCurrent);
            MuralFaceView.BeforeResetCurrent += new System.EventHandler(this.OnViewBeforeResetCurrent);
            // The sun-sky views are hooked to the same three handlers as the main views.
            SunSkyView.SetCurrent += new System.EventHandler(this.onViewSetCurrent);
            SunSkyFaceView.SetCurrent += new System.EventHandler(this.onViewSetCurrent);

            SunSkyView.ResetCurrent += new System.EventHandler(this.onViewResetCurrent);
            SunSkyFaceView.ResetCurrent += new System.EventHandler(this.onViewResetCurrent);

            SunSkyView.BeforeResetCurrent += new System.EventHandler(this.OnViewBeforeResetCurrent);
            SunSkyFaceView.BeforeResetCurrent += new System.EventHandler(this.OnViewBeforeResetCurrent);
        }


        /// <summary>
        /// Returns the last constructed form, or null if none has been built yet.
        /// </summary>
        public static global::App.Apertures.LevelEditorForm Current
        {
            get { return global::App.Apertures.LevelEditorForm.instance; }
        }

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Calls the base first so Load subscribers run before the views are made current.
            base.OnLoad(e);

            //-------------------------------------
            WallView.IsCurrent = true;
            // GetCurrentView checks LevelView first, so with it current the toolbar below is given
            // levelInnerView.
            LevelView.IsCurrent = true;
            //-------------------------------------
			AddStandardToolBar();
            //ツールバー初期化
            Priteza.Framework.Get.UIManager.StandardToolBar.SetWorkView(GetCurrentView() );

        }

        protected override void Dispose( bool disposing )
        {
            // Managed children are released only on an explicit dispose, not from a finalizer.
            if( disposing )
            {
                if( components != null ) 
                {
                    components.Dispose();
                }
            }
            // The base still runs on both paths, so the form's own handle and controls are
            // released.
            base.Dispose( disposing );
        }

       #region Windows Form Designer generated code
        /// <summary>
        /// 初期化
        /// </summary>
        private void InitializeComponent()
        {
			components = new Container();
			mainMenu = new MainMenu(components);
			UndoMenuItem = new AdvancedMenuItem();
			RedoMenuItem = new AdvancedMenuItem();
			dimensionToolBarMenuItem = new AdvancedMenuItem();
            editMenuItem = new AdvancedMenuItem();
            
			SidePanel = new Panel();
			viewTabControl = new TabControl();
			levelTabPage = new TabPage();
			faceTabPage = new TabPage();
			muralFaceTabPage = new TabPage();
			toolBarPanel = new Panel();
			LevelView = new AdvancedScrollViewPanel();
			FaceView = new AdvancedScrollViewPanel();
			MuralFaceView = new AdvancedScrollViewPanel();
			SunSkyView = new AdvancedScrollViewPanel();
			SunSkyFaceView = new AdvancedScrollViewPanel();
			rightTabControl = new AdvancedTabControl();
			subTabControl = new AdvancedTabControl();
			wallTabPage = new TabPage();
			WallView = new ScrollableViewPanel();
			apertureTabPage = new TabPage();
			ApertureView = new ScrollableViewPanel();
			roofTabPage = new TabPage();
			RoofView = new ScrollableViewPanel();
			roofDormerTabPage = new TabPage();
			RoofDormerView = new ScrollableViewPanel();
			insideLightTabPage = new TabPage();
			lightTabPage = new TabPage();
			LightView = new ScrollableViewPanel();
			InsideLightView = new ScrollableViewPanel();
			SidePanel.SuspendLayout();
			viewTabControl.SuspendLayout();
			levelTabPage.SuspendLayout();
			faceTabPage.SuspendLayout();
			muralFaceTabPage.SuspendLayout();
			rightTabControl.SuspendLayout();
			wallTabPage.SuspendLayout();
			apertureTabPage.SuspendLayout();
			roofTabPage.SuspendLayout();
			roofDormerTabPage.SuspendLayout();
			lightTabPage.SuspendLayout();
			subTabControl.SuspendLayout();
			insideLightTabPage.SuspendLayout();
			SuspendLayout();
			
			//---------------------
            mainMenu.MenuItems.AddRange(new MenuItem[]{UndoMenuItem, RedoMenuItem, dimensionToolBarMenuItem, editMenuItem});
            mainMenu.Name = "m_mainMenu";
            UndoMenuItem.Index = 0;
            UndoMenuItem.Shortcut = Shortcut.CtrlZ;
            
            UndoMenuItem.Name = "m_menuUndo";
            UndoMenuItem.Text = "Undo";
            UndoMenuItem.Click += new System.EventHandler(this.Undo);
            RedoMenuItem.Index = 1;
            RedoMenuItem.Shortcut = Shortcut.CtrlY;
            RedoMenuItem.Name = "m_menuRedo";
            RedoMenuItem.Text = "Redo";
            RedoMenuItem.Click += new System.EventHandler(this.Redo);

            dimensionToolBarMenuItem.Index = 2;
            dimensionToolBarMenuItem.Name = "m_menuItemDimensionToolBar";
            dimensionToolBarMenuItem.Text = "DimensionToolBar";
            
            editMenuItem.Index = 3;
            editMenuItem.Name = "m_menuItemEdit";
            editMenuItem.Text = "Edit";
            editMenuItem.Popup += new System.EventHandler(this.m_menuItemEdit_Popup);
			SidePanel.Controls.Add(rightTabControl);
			SidePanel.Dock = DockStyle.Right;
			SidePanel.Location = new System.Drawing.Point(696, 0);
			SidePanel.Name = "m_panelX";
			SidePanel.Size = new System.Drawing.Size(296, 485);
			SidePanel.TabIndex = 5;
			//
			// tabControl1
			//
			viewTabControl.Appearance = TabAppearance.FlatButtons;
			viewTabControl.Controls.Add(levelTabPage);
			viewTabControl.Controls.Add(faceTabPage);
			viewTabControl.Controls.Add(muralFaceTabPage);
			viewTabControl.Dock = DockStyle.Fill;
			viewTabControl.ItemSize = new System.Drawing.Size(100, 30);
			viewTabControl.Location = new System.Drawing.Point(0, 0);
			viewTabControl.Name = "m_tabControlViews";
			viewTabControl.SelectedIndex = 0;
			viewTabControl.Size = new System.Drawing.Size(696, 453);
			viewTabControl.SizeMode = TabSizeMode.Fixed;
			viewTabControl.TabIndex = 6;
			viewTabControl.SelectedIndexChanged += new System.EventHandler(this.onTabControlsChanged);
			// 
			// tabPage1
			// 
			levelTabPage.Controls.Add(LevelView);
			levelTabPage.Controls.Add(SunSkyView);
			levelTabPage.Location = new System.Drawing.Point(4, 34);
			levelTabPage.Name = "m_tabPageLevel0";
			levelTabPage.Size = new System.Drawing.Size(688, 415);
			levelTabPage.TabIndex = 0;
			levelTabPage.Text = "Level";
			// 
			// tabPage2
			// 
			faceTabPage.Controls.Add(FaceView);
			faceTabPage.Controls.Add(SunSkyFaceView);
			faceTabPage.Location = new System.Drawing.Point(4, 34);
			faceTabPage.Name = "m_tabPageFace0";
			faceTabPage.Size = new System.Drawing.Size(688, 435);
			faceTabPage.TabIndex = 1;
			faceTabPage.Text = "Face";
			faceTabPage.Visible = false;
			//
			// tabPage3
			// 
			muralFaceTabPage.Controls.Add(MuralFaceView);
			muralFaceTabPage.Location = new System.Drawing.Point(4, 34);
			muralFaceTabPage.Name = "m_tabPageMuralFace0";
			muralFaceTabPage.Size = new System.Drawing.Size(688, 435);
			muralFaceTabPage.TabIndex = 2;
			muralFaceTabPage.Text = "MuralFace";
			muralFaceTabPage.Visible = false;
			// 
			// panel1
			// 
			toolBarPanel.Dock = DockStyle.Bottom;
			toolBarPanel.Location = new System.Drawing.Point(0, 453);
			toolBarPanel.Name = "m_panelToolBar";
			toolBarPanel.Size = new System.Drawing.Size(696, 32);
			toolBarPanel.TabIndex = 0;
			// 
			// m_viewLevel
			// 
			LevelView.Dock = DockStyle.Fill;
			LevelView.IsCurrent = false;
			LevelView.Location = new System.Drawing.Point(0, 0);
			LevelView.Name = "m_viewLevel";
			LevelView.Size = new System.Drawing.Size(688, 415);
			LevelView.TabIndex = 1;
			//
			// m_viewFace
			//
			FaceView.Dock = DockStyle.Fill;
			FaceView.IsCurrent = false;
			FaceView.Location = new System.Drawing.Point(0, 0);
			FaceView.Name = "m_viewFace";
			FaceView.Size = new System.Drawing.Size(688, 435);
			FaceView.TabIndex = 1;
			//
			// m_viewMuralFace
			//
			MuralFaceView.Dock = DockStyle.Fill;
			MuralFaceView.IsCurrent = false;
			MuralFaceView.Location = new System.Drawing.Point(0, 0);
			MuralFaceView.Name = "m_viewMuralFace";
			MuralFaceView.Size = new System.Drawing.Size(688, 435);
			MuralFaceView.TabIndex = 1;
			//
			// m_viewSunSky
			//
			SunSkyView.Dock = DockStyle.Fill;
			SunSkyView.IsCurrent = false;
			SunSkyView.Location = new System.Drawing.Point(0, 0);
			SunSkyView.Name = "m_viewSunSky";
			SunSkyView.Size = new System.Drawing.Size(688, 415);
			SunSkyView.TabIndex = 1;
			//
			// m_viewSunSkyFace
			// 
			SunSkyFaceView.Dock = DockStyle.Fill;
			SunSkyFaceView.IsCurrent = false;
			SunSkyFaceView.Location = new System.Drawing.Point(0, 0);
			SunSkyFaceView.Name = "m_viewSunSkyFace";
			SunSkyFaceView.Size = new System.Drawing.Size(688, 435);
			SunSkyFaceView.TabIndex = 1;
			// 
			// tabControl
			// 
			rightTabControl.BackColorGradient = Color.White;
			rightTabControl.BackColorGradientSelected = Color.White;
			rightTabControl.BoldFont = false;
			rightTabControl.Controls.Add(wallTabPage);
			rightTabControl.Controls.Add(apertureTabPage);
			rightTabControl.Controls.Add(roofTabPage);
			rightTabControl.Controls.Add(roofDormerTabPage);
			rightTabControl.Controls.Add(lightTabPage);
			rightTabControl.Controls.Add(insideLightTabPage);
			rightTabControl.Dock = DockStyle.Fill;
			rightTabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			rightTabControl.ForeColorGradient = Color.FromArgb(233, 229, 224);
			rightTabControl.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			rightTabControl.HotTrack = true;
			rightTabControl.ItemSize = new System.Drawing.Size(55, 30);
			rightTabControl.Location = new System.Drawing.Point(0, 0);
			rightTabControl.Name = "m_tabControl";
			rightTabControl.SelectedIndex = 0;
			rightTabControl.Size = new System.Drawing.Size(296, 485);
			rightTabControl.SizeMode = TabSizeMode.Fixed;
			rightTabControl.TabIndex = 0;
			rightTabControl.SelectedIndexChanged += new System.EventHandler(this.onRightTabControlsChanged);
			// 
			// tabPage0
			// 
			wallTabPage.Controls.Add(WallView);
			wallTabPage.Location = new System.Drawing.Point(4, 34);
			wallTabPage.Name = "m_tabPageWall0";
			wallTabPage.Size = new System.Drawing.Size(288, 447);
			wallTabPage.TabIndex = 0;
			wallTabPage.Text = "Wall";
			//
			// m_tabPageWall
			//
			WallView.Dock = DockStyle.Fill;
			WallView.IsCurrent = false;
			WallView.Location = new System.Drawing.Point(0, 0);
			WallView.Name = "m_tabPageWall";
			WallView.Size = new System.Drawing.Size(288, 447);
			WallView.TabIndex = 1;
			//
			// tabPage1
			//
			apertureTabPage.Controls.Add(ApertureView);
			apertureTabPage.Location = new System.Drawing.Point(4, 34);
			apertureTabPage.Name = "m_tabPageAperture0";
			apertureTabPage.Size = new System.Drawing.Size(288, 467);
			apertureTabPage.TabIndex = 2;
			apertureTabPage.Text = "Door Win";
			//
			// m_tabPageAperture
			//
			ApertureView.Dock = DockStyle.Fill;
			ApertureView.IsCurrent = false;
			ApertureView.Location = new System.Drawing.Point(0, 0);
			ApertureView.Name = "m_tabPageAperture";
			ApertureView.Size = new System.Drawing.Size(288, 467);
			ApertureView.TabIndex = 1;
			//
			// tabPage2
			//
			roofTabPage.Controls.Add(RoofView);
			roofTabPage.Location = new System.Drawing.Point(4, 34);
			roofTabPage.Name = "m_tabPageRoof0";
			roofTabPage.Size = new System.Drawing.Size(288, 467);
			roofTabPage.TabIndex = 3;
			roofTabPage.Text = "Roof";
			//
			// m_tabPageRoof
			//
			RoofView.Dock = DockStyle.Fill;
			RoofView.IsCurrent = false;
			RoofView.Location = new System.Drawing.Point(0, 0);
			RoofView.Name = "m_tabPageRoof";
			RoofView.Size = new System.Drawing.Size(288, 467);
			RoofView.TabIndex = 1;
			//
			// tabPage4
			//
			roofDormerTabPage.Controls.Add(RoofDormerView);
			roofDormerTabPage.Location = new System.Drawing.Point(4, 34);
			roofDormerTabPage.Name = "m_tabPageRoofDormer0";
			roofDormerTabPage.Size = new System.Drawing.Size(288, 467);
			roofDormerTabPage.TabIndex = 5;
			roofDormerTabPage.Text = "Roof Dormer";
			//
			// m_tabPageRoofDormer
			//
			RoofDormerView.Dock = DockStyle.Fill;
			RoofDormerView.IsCurrent = false;
			RoofDormerView.Location = new System.Drawing.Point(0, 0);
			RoofDormerView.Name = "m_tabPageRoofDormer";
			RoofDormerView.Size = new System.Drawing.Size(288, 467);
			RoofDormerView.TabIndex = 2;
			// 
			// tabPage3
			// 
			lightTabPage.Controls.Add(LightView);
			lightTabPage.Location = new System.Drawing.Point(4, 34);
			lightTabPage.Name = "m_tabPageLight0";
			lightTabPage.Size = new System.Drawing.Size(288, 467);
			lightTabPage.TabIndex = 4;
			lightTabPage.Text = "Light";
			// 
			// m_tabPageLight
			// 
			LightView.Dock = DockStyle.Fill;
			LightView.IsCurrent = false;
			LightView.Location = new System.Drawing.Point(0, 0);
			LightView.Name = "m_tabPageLight";
			LightView.Size = new System.Drawing.Size(288, 467);
			LightView.TabIndex = 2;
			// 
			// tabPage
			// 
			insideLightTabPage.Controls.Add(InsideLightView);
			insideLightTabPage.Location = new System.Drawing.Point(4, 34);
			insideLightTabPage.Name = "m_tabPageInsideLight0";
			insideLightTabPage.Size = new System.Drawing.Size(288, 467);
			insideLightTabPage.TabIndex = 0;
			insideLightTabPage.Text = "Inside";
			// 
			// m_tabPageInsideLight
			// 
			InsideLightView.Dock = DockStyle.Fill;
			InsideLightView.IsCurrent = false;
			InsideLightView.Location = new System.Drawing.Point(0, 0);
			InsideLightView.Name = "m_tabPageInsideLight";
			InsideLightView.Size = new System.Drawing.Size(288, 467);
			InsideLightView.TabIndex = 0;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 485);
            this.Controls.Add(viewTabControl);
            this.Controls.Add(toolBarPanel);
            this.Controls.Add(SidePanel);
            this.Font = new Font( "Microsoft Sans Serif", 8.25F);
            this.Menu = mainMenu;
            this.Name = "LevelEditorForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Level Editor";
            SidePanel.ResumeLayout(false);
            viewTabControl.ResumeLayout(false);
            levelTabPage.ResumeLayout(false);
            faceTabPage.ResumeLayout(false);
            muralFaceTabPage.ResumeLayout(false);
            rightTabControl.ResumeLayout(false);
            wallTabPage.ResumeLayout(false);
            apertureTabPage.ResumeLayout(false);
            roofTabPage.ResumeLayout(false);
            roofDormerTabPage.ResumeLayout(false);
            lightTabPage.ResumeLayout(false);
            insideLightTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

       /// <summary>
       /// Undo
       /// </summary>
       /// <param name="e"></param>
       /// <param name="f"></param>
        private void Undo(object e,EventArgs f) 
        {                    
            // Checked first so that an empty undo history gives a message instead of calling Undo.
            if (Priteza.Framework.Command.Command.Processor.CanUndo())
            {
                Priteza.Framework.Command.Command.Processor.Undo(true);
            }
            else
            {
                // Shown whenever the processor reports nothing to undo, including after a full
                // undo.
                MessageBox.Show(LevelStrings.CANNOT_EXECUTE_UNDO_COMMAND); //undo出来ません
            }

        }
       /// <summary>
       /// redo
       /// </summary>
       /// <param name="e"></param>
       /// <param name="f"></param>
        private void Redo(object e,EventArgs f) 
        { 
            // Same pattern as Undo: redo runs only when the processor reports something to redo.
            if (Priteza.Framework.Command.Command.Processor.CanRedo())
            {
                Priteza.Framework.Command.Command.Processor.Redo(true);
            }
            else
            {
            	MessageBox.Show(LevelStrings.CANNOT_EXECUTE_REDO_COMMAND); //命令できません
            }
        }
       //****************************************************************************************************
       /// <summary>
       /// タブページのビューの現働を解除する
       /// </summary>
        private void ReseterIsCurrentExceptTabPage()
        {
            // Clears the current flag on all six side panels and leaves the centre views
            // untouched.
            ApertureView.IsCurrent = false;//ドアウィンドウ
            RoofView.IsCurrent = false;//屋根
            RoofDormerView.IsCurrent = false;//屋根窓
            LightView.IsCurrent = false;//ライト
            WallView.IsCurrent = false;//壁
            InsideLightView.IsCurrent = false;  

        }
        /// <summary>
        /// WorkModeの取得・設定
        /// </summary>
        public WorkModes WorkMode
        {
            // Has no backing field; reads and writes go straight to the shared UI manager, so
            // every user of that manager sees the same value.
            get
            {
                return Priteza.Framework.Get.UIManager.WorkMode;
            }
            set
            {
                Priteza.Framework.Get.UIManager.WorkMode = value;
            }
        }
        /// <summary>
        /// Managerクラスへの設定
        /// </summary>
        public ViewModes ViewMode
        {
            // Also passes through to the UI manager; onTabControlsChanged writes the same setting
            // directly.
            get 
            {
                return Priteza.Framework.Get.UIManager.ViewMode;
            }
            set 
            {
                Priteza.Framework.Get.UIManager.ViewMode = value;
            }
        }

        /// <summary>
        /// ビューの設定
        /// </summary>
        private void InitializeViews()
        {
            // Each inner view is added with layout suspended and docked to fill; BringToFront puts
            // it first in z-order, so it takes the space left by other docked children.
            LevelView.SuspendLayout();
            levelInnerView = new ArchitectLevelView();
            levelInnerView.Name = "m_innerViewLevel";
            levelInnerView.Dock = DockStyle.Fill;
            LevelView.Controls.Add(levelInnerView);
            levelInnerView.BringToFront();
            LevelView.ResumeLayout();
            // 
            FaceView.SuspendLayout();
            faceInnerView = new WallFaceView();
            faceInnerView.Name = "m_innerViewFace";
            faceInnerView.Dock = DockStyle.Fill;
            FaceView.Controls.Add(faceInnerView);
            faceInnerView.BringToFront();
            FaceView.ResumeLayout();
            // 
            MuralFaceView.SuspendLayout();
            // Same pattern for the mural face view; these inner views are what GetCurrentView
            // returns.
            muralFaceInnerView = new MuralFaceView();
            muralFaceInnerView.Name = "m_innerViewMuralFace";
            muralFaceInnerView.Dock = DockStyle.Fill;
            MuralFaceView.Controls.Add(muralFaceInnerView);
            muralFaceInnerView.BringToFront();
            MuralFaceView.ResumeLayout();
            // 
            SunSkyView.SuspendLayout();
            // The sun-sky inner views are built the same way and sit in panels that share a tab
            // with the level or face view.
            levelSunInnerView = new LevelSunView();
            levelSunInnerView.Name = "m_innerSunSkyView";
            levelSunInnerView.Dock = DockStyle.Fill;
            SunSkyView.Controls.Add(levelSunInnerView);
            levelSunInnerView.BringToFront();
            SunSkyView.ResumeLayout();
            // 
            SunSkyFaceView.SuspendLayout();
            faceSunInnerView = new FaceSunView();
            faceSunInnerView.Name = "m_innerSunSkyViewFace";
            faceSunInnerView.Dock = DockStyle.Fill;
            SunSkyFaceView.Controls.Add(faceSunInnerView);
            faceSunInnerView.BringToFront();
            SunSkyFaceView.ResumeLayout();
        }
        /// <summary>
        /// タブページの設定
        /// </summary>
        private void InitializeTabPages()
        {
            // Each property page fills its side panel and is stored in a field so
            // SetTabPagesWorkView can reach it.
            wallTabPageControl = new WallTabPage();
            wallTabPageControl.Name = "m_innerTabPageWall";
            wallTabPageControl.Dock = DockStyle.Fill;
            // With Dpi scaling against 96, a page is scaled by the screen DPI over 96; at 144 DPI
            // that is 1.5 times.
            wallTabPageControl.AutoScaleDimensions = new SizeF(96, 96);
            wallTabPageControl.AutoScaleMode = AutoScaleMode.Dpi;            
            WallView.Controls.Add(wallTabPageControl);    
            // 
            // m_innerTabPageAperture
            // 
            apertureTabPageControl = new ApertureTabPage();
            apertureTabPageControl.Name = "m_innerTabPageAperture";
            apertureTabPageControl.Dock = DockStyle.Fill;
            apertureTabPageControl.AutoScaleDimensions = new SizeF(96, 96);
            apertureTabPageControl.AutoScaleMode = AutoScaleMode.Dpi;         
            ApertureView.Controls.Add(apertureTabPageControl);        
            // 
            // m_innerTabPageRoof
            // 
            roofTabPageControl = new RoofPropertyTabPage();
            roofTabPageControl.Name = "m_innerTabPageRoof";
            roofTabPageControl.Dock = DockStyle.Fill;
            roofTabPageControl.AutoScaleDimensions = new SizeF(96, 96);
            roofTabPageControl.AutoScaleMode = AutoScaleMode.Dpi;
            RoofView.Controls.Add(roofTabPageControl);
            // 
            // m_innerTabPageRoofDormer
            // 
            roofDormerTabPageControl = new RoofDormerTabPage();
            roofDormerTabPageControl.Name = "m_innerTabPageRoofDormer";
            roofDormerTabPageControl.Dock = DockStyle.Fill;
            roofDormerTabPageControl.AutoScaleDimensions = new SizeF(96, 96);
            roofDormerTabPageControl.AutoScaleMode = AutoScaleMode.Dpi;
            RoofDormerView.Controls.Add(roofDormerTabPageControl);
            // 
            // m_innerTabPageLight
            // 
            lightTabPageControl = new LightingTabPage();
            lightTabPageControl.Name = "m_innerTabPageLight";
            lightTabPageControl.Dock = DockStyle.Fill;
            lightTabPageControl.AutoScaleDimensions = new SizeF(96, 96);
            lightTabPageControl.AutoScaleMode = AutoScaleMode.Dpi;
            LightView.Controls.Add(lightTabPageControl);
            // 
            // m_innerTabPageInsideLight
            // 
            insideLightTabPageControl = new InsideLightTabPage();
            insideLightTabPageControl.Name = "m_innerTabPageInsideLight";
            insideLightTabPageControl.Dock = DockStyle.Fill;
            insideLightTabPageControl.AutoScaleDimensions = new SizeF(96, 96);
            insideLightTabPageControl.AutoScaleMode = AutoScaleMode.Dpi;
            InsideLightView.Controls.Add(insideLightTabPageControl);

        }


        /// <summary>
        /// 現働中ビューの取得
        /// </summary>
        public PritezaView GetCurrentView()
        {
            // Checked in fixed order and the first current panel wins; if LevelView and SunSkyView
            // were both current, levelInnerView is returned.
            if (LevelView.IsCurrent)
            {
                return levelInnerView;
            }
            else if (FaceView.IsCurrent)
            {
                return faceInnerView;
            }
            else if (MuralFaceView.IsCurrent) 
            {
                return muralFaceInnerView;
            }
            else if (SunSkyView.IsCurrent)
            {
                return levelSunInnerView;
            }
            else if (SunSkyFaceView.IsCurrent) 
            {
                return faceSunInnerView;

            }            
            // Reached when no centre view is current; callers receive null.
            return null;
        }
        /// <summary>
        /// ビューが現働に設定された時
        /// </summary>
        /// <param name="e"></param>
        /// <param name="f"></param>
        private void onViewSetCurrent(object e,EventArgs f)
        {
            // Asks for the current view again instead of using the sender, so the result follows
            // the priority order in GetCurrentView.
            PritezaView v = GetCurrentView();
            // The pages are updated even when v is null, which clears them.
            SetTabPagesWorkView(v);//Observerへのデータ設定
            // The toolbar is only updated for a non-null view, so it keeps its previous view
            // otherwise.
            if (v != null)
            {
                OnCurrentViewChanged();
            }
        }
        /// <summary>
        /// The standard toolbar follows the view that became current.
        /// </summary>
        private void OnCurrentViewChanged()
        {
            // Looks the view up again, so the toolbar gets the same view the pages just received.
            Priteza.Framework.Get.UIManager.StandardToolBar.SetWorkView(GetCurrentView());
        }

        /// <summary>
        /// Before a view stops being current, an edit left open in it is accepted.
        /// </summary>
        private void OnViewBeforeResetCurrent(object sender, EventArgs e)
        {
            ((sender as ViewPanel)?.GetInnerView() as Priteza.Framework.UI.View)?.ToolManager?.CancelEditMode(true);
        }

        /// <summary>
        /// ビューが非現働時
        /// </summary>
        /// <param name="e"></param>
        /// <param name="f"></param>
        private void onViewResetCurrent(object e,EventArgs f)
        {
            // Passing null clears the work view on every property page at once.
            SetTabPagesWorkView(null);
        }

        /// <summary>
        /// Observerへのデータ設定ルーチン
        /// </summary>
        /// <param name="view"></param>
        private void SetTabPagesWorkView(PritezaView view)
        {
            // Every page gets the same view, so all six stay bound to one drawing view.
            wallTabPageControl.SetWorkView(view);            
            apertureTabPageControl.SetWorkView(view);
            roofTabPageControl.SetWorkView(view);
            roofDormerTabPageControl.SetWorkView(view);
            lightTabPageControl.SetWorkView(view);
            insideLightTabPageControl.SetWorkView(view);
        }
        //****************************************************************************************************

        /// <summary>
        /// バーとModeの対応・実際にはなし
        /// </summary>
        private bool IsBarLinked
        {
            // Plain accessor for barLinked with no side effects.
            get { return barLinked; }
            set { barLinked = value; }
        }

		/// <summary>
		/// Defaults to false; only the IsBarLinked property reads or writes it.
		/// </summary>
		private bool barLinked;

        /// <summary>
        /// ツールバーの追加
        /// </summary>
        private void AddStandardToolBar()
        {
            // The toolbar belongs to the UI manager; adding it to this panel moves it here,
            // because a control has only one parent.
            Priteza.Framework.UI.StandardToolBar b = Priteza.Framework.Get.UIManager.StandardToolBar; 
            toolBarPanel.SuspendLayout();
            // Docked left, so it keeps its width and fills the panel's height.
            b.Dock = DockStyle.Left;
            toolBarPanel.Controls.Add(b);
            toolBarPanel.ResumeLayout();
        }
        /// <summary>
        /// クローズ時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Clears Cancel before the base raises Closing, so subscribers can still set it to
            // keep the form open.
            e.Cancel = false;
            base.OnClosing(e);
        }

        /// <summary>
        /// Wired to the Edit menu's Popup event; opening that menu runs no code.
        /// </summary>
        private void m_menuItemEdit_Popup(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// A view tab carries its ViewModes value in Tag, so the tab chosen sets the view mode.
        /// </summary>
        private void onTabControlsChanged(object sender, System.EventArgs e)
        {
            // Skips the update when no tab is selected or the tag is not a ViewModes value.
            if (viewTabControl.SelectedTab != null && viewTabControl.SelectedTab.Tag is ViewModes)
            {
                Priteza.Framework.Get.UIManager.ViewMode = (ViewModes)viewTabControl.SelectedTab.Tag;
            }
        }

        /// <summary>
        /// A side tab carries its WorkModes value in Tag, so the tab chosen sets the work mode.
        /// </summary>
        private void onRightTabControlsChanged(object sender, System.EventArgs e)
        {
            // Skips untagged tabs; both light tabs map to Light0, so switching between them writes
            // the same value.
            if (rightTabControl.SelectedTab != null && rightTabControl.SelectedTab.Tag is WorkModes)
            {
                Priteza.Framework.Get.UIManager.WorkMode = (WorkModes)rightTabControl.SelectedTab.Tag;
            }
        }
    }
}
