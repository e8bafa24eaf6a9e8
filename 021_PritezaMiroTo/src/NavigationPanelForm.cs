using Priteza.Framework.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using System.Reflection;
using Priteza.MiroTo.NavigationViews;

namespace Priteza.MiroTo
{
    /// <summary>
    /// Holds the help topic keys for the navigation modules. The private constructor blocks
    /// instances, so the keys are read only through the static fields.
    /// </summary>
    internal class HelpIDResurce
    {
        // Zugriff nur über statische Eigenschaften - erlaubt Lesezugriff auf die statischen Konstanten
        private HelpIDResurce() { }

        /// <summary>
        /// Navigation Module - "remarks"
        /// </summary>
        public static readonly string Remarks = "remarks";

        /// <summary>
        /// Navigation Module - "installation"
        /// </summary>
        public static readonly string Installation = "installation";

        /// <summary>
        /// Navigation Module - "activation"
        /// </summary>
        public static readonly string Activation = "activation";

        /// <summary>
        /// Navigation Module - "tech_support"
        /// </summary>
        public static readonly string Technical = "tech_support";

        /// <summary>
        /// Navigation Module - "system_requirements"
        /// </summary>
        public static readonly string System_Requirements = "system_requirements";

        /// <summary>
        /// Navigation Module - "first_steps"
        /// </summary>
        public static readonly string First_Steps = "first_steps";

        /// <summary>
        /// Navigation Module - "welcome_screen"
        /// </summary>
        public static readonly string Welcome_Screen = "welcome_screen";

        /// <summary>
        /// Navigation Module - "projects"
        /// </summary>
        public static readonly string Projects = "projects";

        /// <summary>
        /// Navigation Module - "project_browser"
        /// </summary>
        public static readonly string Project_Browser = "project_browser";

        /// <summary>
        /// Navigation Module - "save_project"
        /// </summary>
        public static readonly string Save_Project = "save_project";

        /// <summary>
        /// Navigation Module - "customer_info"
        /// </summary>
        public static readonly string Customer_Information = "customer_info";

        /// <summary>
        /// Navigation Module - "priteza_7_import"
        /// </summary>
        public static readonly string Import_PriteZa_7x_Projects = "priteza_7_import";

        /// <summary>
        /// Navigation Module - "emotion"
        /// </summary>
        public static readonly string PriteZa_Emotion = "emotion";

        /// <summary>
        /// Navigation Module - "general"
        /// </summary>
        public static readonly string General = "general";

        /// <summary>
        /// Navigation Module - "program_settings"
        /// </summary>
        public static readonly string Program_Settings = "program_settings";

        /// <summary>
        /// Navigation Module - "general_settings"
        /// </summary>
        public static readonly string General_Settings = "general_settings";

        /// <summary>
        /// Navigation Module - "default_settings"
        /// </summary>
        public static readonly string Default_Settings = "default_settings";

        /// <summary>
        /// Navigation Module - "user_info"
        /// </summary>
        public static readonly string User_Information = "user_info";

        /// <summary>
        /// Navigation Module - "other_settings"
        /// </summary>
        public static readonly string Other_Settings = "other_settings";

        /// <summary>
        /// Navigation Module - "views"
        /// </summary>
        public static readonly string Views = "views";

        /// <summary>
        /// Navigation Module - "grouping"
        /// </summary>
        public static readonly string Grouping_of_Objects = "grouping";

        /// <summary>
        /// Navigation Module - "auto_recovery"
        /// </summary>
        public static readonly string Auto_Recovery = "auto_recovery";

        /// <summary>
        /// Navigation Module - "save_groups"
        /// </summary>
        public static readonly string Save_custom_groups = "save_groups";

        /// <summary>
        /// Navigation Module - "interface"
        /// </summary>
        public static readonly string User_Interface = "interface";

        /// <summary>
        /// Navigation Module - "main_menu"
        /// </summary>
        public static readonly string Main_Menu = "main_menu";

        /// <summary>
        /// Navigation Module - "file_menu"
        /// </summary>
        public static readonly string File_Menu = "file_menu";

        /// <summary>
        /// Navigation Module - "edit_menu"
        /// </summary>
        public static readonly string Edit_Menu = "edit_menu";

        /// <summary>
        /// Navigation Module - "view_menu"
        /// </summary>
        public static readonly string View_Menu = "view_menu";

        /// <summary>
        /// Navigation Module - "2d_view"
        /// </summary>
        public static readonly string _2D_View = "2d_view";

        /// <summary>
        /// Navigation Module - "2d_previews"
        /// </summary>
        public static readonly string _2D_Previews = "2d_previews";

        /// <summary>
        /// Navigation Module - "nav_panel"
        /// </summary>
        public static readonly string Navigation_Panel = "nav_panel";

        /// <summary>
        /// Navigation Module - "3d_view"
        /// </summary>
        public static readonly string _3D_View = "3d_view";

        /// <summary>
        /// Navigation Module - "nav_in_3d"
        /// </summary>
        public static readonly string Navigation_in_3D = "nav_in_3d";

        /// <summary>
        /// Navigation Module - "viewpoints"
        /// </summary>
        public static readonly string Viewpoints = "viewpoints";

        /// <summary>
        /// Navigation Module - "selection_basket"
        /// </summary>
        public static readonly string Selection_Basket = "selection_basket";

        /// <summary>
        /// Navigation Module - "browser"
        /// </summary>
        public static readonly string Browsers = "browser";

        /// <summary>
        /// Navigation Module - "custom_controls"
        /// </summary>
        public static readonly string Custom_Controls = "custom_controls";

        /// <summary>
        /// Navigation Module - "room"
        /// </summary>
        public static readonly string Room = "room";

        /// <summary>
        /// Navigation Module - "room_fast"
        /// </summary>
        public static readonly string Room_Fast = "room_fast";

        /// <summary>
        /// Navigation Module - "wall"
        /// </summary>
        public static readonly string Wall = "wall";

        /// <summary>
        /// Navigation Module - "wall_properties"
        /// </summary>
        public static readonly string Wall_Properties = "wall_properties";

        /// <summary>
        /// Navigation Module - "mural"
        /// </summary>
        public static readonly string Mural = "mural";

        /// <summary>
        /// Navigation Module - "mural_lib"
        /// </summary>
        public static readonly string Mural_Library = "mural_lib";

        /// <summary>
        /// Navigation Module - "advanced_mural_properties"
        /// </summary>
        public static readonly string Advanced_Mural_Properties = "advanced_mural_properties";

        /// <summary>
        /// Navigation Module - "natural_plate_assistant"
        /// </summary>
        public static readonly string Natural_Plate_Assistant = "natural_plate_assistant";

        /// <summary>
        /// Navigation Module - "apertures"
        /// </summary>
        public static readonly string Apertures = "apertures";

        /// <summary>
        /// Navigation Module - "door"
        /// </summary>
        public static readonly string Door = "door";

        /// <summary>
        /// Navigation Module - "window"
        /// </summary>
        public static readonly string Window = "window";

        /// <summary>
        /// Navigation Module - "constructor"
        /// </summary>
        public static readonly string Door_Window_Constructor = "constructor";

        /// <summary>
        /// Navigation Module - "hollow"
        /// </summary>
        public static readonly string Hollow = "hollow";

        /// <summary>
        /// Navigation Module - "hole"
        /// </summary>
        public static readonly string Hole = "hole";

        /// <summary>
        /// Navigation Module - "roof"
        /// </summary>
        public static readonly string Roof = "roof";

        /// <summary>
        /// Navigation Module - "dormer"
        /// </summary>
        public static readonly string Dormer = "dormer";

        /// <summary>
        /// Navigation Module - "tile"
        /// </summary>
        public static readonly string Tile = "tile";

        /// <summary>
        /// Navigation Module - "tile_fast"
        /// </summary>
        public static readonly string Tile_fast = "tile_fast";

        /// <summary>
        /// Navigation Module - "tile_set_browser"
        /// </summary>
        public static readonly string Tile_set_browser = "tile_set_browser";

        /// <summary>
        /// Navigation Module - "create_tile_set"
        /// </summary>
        public static readonly string Creation_of_Tilesets = "create_tile_set";

        /// <summary>
        /// Navigation Module - "wallboard_assi"
        /// </summary>
        public static readonly string Wallboard_Assistant = "wallboard_assi";

        /// <summary>
        /// Navigation Module - "floorboard_assi"
        /// </summary>
        public static readonly string Floorboard_Assistant = "floorboard_assi";

        /// <summary>
        /// Navigation Module - "module_assi"
        /// </summary>
        public static readonly string Module_Assistant = "module_assi";

        /// <summary>
        /// Navigation Module - "region"
        /// </summary>
        public static readonly string Region = "region";

        /// <summary>
        /// Navigation Module - "insert_tiles"
        /// </summary>
        public static readonly string Insert_tiles = "insert_tiles";

        /// <summary>
        /// Navigation Module - "optimize_tiling"
        /// </summary>
        public static readonly string Optimize_tiling = "optimize_tiling";

        /// <summary>
        /// Navigation Module - "place"
        /// </summary>
        public static readonly string Place = "place";

        /// <summary>
        /// Navigation Module - "joint_settings"
        /// </summary>
        public static readonly string Joint_settings = "joint_settings";

        /// <summary>
        /// Navigation Module - "tile_stack"
        /// </summary>
        public static readonly string Tile_Stack = "tile_stack";

        /// <summary>
        /// Navigation Module - "texture_lib"
        /// </summary>
        public static readonly string Texture_Library = "texture_lib";

        /// <summary>
        /// Navigation Module - "border"
        /// </summary>
        public static readonly string Border = "border";

        /// <summary>
        /// Navigation Module - "decor"
        /// </summary>
        public static readonly string Decor = "decor";

        /// <summary>
        /// Navigation Module - "texture"
        /// </summary>
        public static readonly string Texture = "texture";

        /// <summary>
        /// Navigation Module - "parquet"
        /// </summary>
        public static readonly string Parquet = "parquet";

        /// <summary>
        /// Navigation Module - "edges"
        /// </summary>
        public static readonly string Edges = "edges";

        /// <summary>
        /// Navigation Module - "profile_browser"
        /// </summary>
        public static readonly string Profile_Browser = "profile_browser";

        /// <summary>
        /// Navigation Module - "tile_browser"
        /// </summary>
        public static readonly string Tile_Browser = "tile_browser";

        /// <summary>
        /// Navigation Module - "tile_database"
        /// </summary>
        public static readonly string Tile_Database = "tile_database";

        /// <summary>
        /// Navigation Module - "catalogue"
        /// </summary>
        public static readonly string Catalogue_Pictures = "catalogue";

        /// <summary>
        /// Navigation Module - "tile_favs"
        /// </summary>
        public static readonly string Tile_Favourites = "tile_favs";

        /// <summary>
        /// Navigation Module - "tile_search"
        /// </summary>
        public static readonly string Tile_Search = "tile_search";

        /// <summary>
        /// Navigation Module - "tile_history"
        /// </summary>
        public static readonly string Tile_History = "tile_history";

        /// <summary>
        /// Navigation Module - "patterns"
        /// </summary>
        public static readonly string Patterns = "patterns";

        /// <summary>
        /// Navigation Module - "complex_patterns"
        /// </summary>
        public static readonly string Complex_Patterns = "complex_patterns";

        /// <summary>
        /// Navigation Module - "natural_stone_assistant"
        /// </summary>
        public static readonly string Natural_Stone_Assistant = "natural_stone_assistant";

        /// <summary>
        /// Navigation Module - "sanitary"
        /// </summary>
        public static readonly string Sanitary = "sanitary";

        /// <summary>
        /// Navigation Module - "sani_browser"
        /// </summary>
        public static readonly string Sanitary_Browser = "sani_browser";

        /// <summary>
        /// Navigation Module - "sani_favs"
        /// </summary>
        public static readonly string Sanitary_Favourites = "sani_favs";

        /// <summary>
        /// Navigation Module - "sani_search"
        /// </summary>
        public static readonly string Sanitary_Search = "sani_search";

        /// <summary>
        /// Navigation Module - "auto_mural"
        /// </summary>
        public static readonly string Auto_Sani_Murals = "auto_mural";

        /// <summary>
        /// Navigation Module - "sani_fast"
        /// </summary>
        public static readonly string Sanitary_Fast = "sani_fast";

        /// <summary>
        /// Navigation Module - "impacts"
        /// </summary>
        public static readonly string Impacts = "impacts";

        /// <summary>
        /// Navigation Module - "object_sets"
        /// </summary>
        public static readonly string ObjectSets = "object_sets";

        /// <summary>
        /// Navigation Module - "view"
        /// </summary>
        public static readonly string View = "view";

        /// <summary>
        /// Navigation Module - "light"
        /// </summary>
        public static readonly string Light = "light";

        /// <summary>
        /// Navigation Module - "material"
        /// </summary>
        public static readonly string Material = "material";

        /// <summary>
        /// Navigation Module - "material_advanced"
        /// </summary>
        public static readonly string Material_Advanced = "material_advanced";

        /// <summary>
        /// Navigation Module - "extended"
        /// </summary>
        public static readonly string Advanced = "extended";

        /// <summary>
        /// Navigation Module - "output"
        /// </summary>
        public static readonly string Output = "output";

        /// <summary>
        /// Navigation Module - "plan"
        /// </summary>
        public static readonly string Plan = "plan";

        /// <summary>
        /// Navigation Module - "part_list"
        /// </summary>
        public static readonly string PartList = "part_list";

        /// <summary>
        /// Navigation Module - "picture_print"
        /// </summary>
        public static readonly string PicturePrint = "picture_print";

        /// <summary>
        /// Navigation Module - "photo_tuning"
        /// </summary>
        public static readonly string Photo_Tuning = "photo_tuning";

        /// <summary>
        /// Navigation Module - "turbo_tuning"
        /// </summary>
        public static readonly string Turbo_Tuning = "turbo_tuning";

        /// <summary>
        /// Navigation Module - "pics"
        /// </summary>
        public static readonly string Pictures = "pics";

        /// <summary>
        /// Navigation Module - "video"
        /// </summary>
        public static readonly string Video = "video";

        /// <summary>
        /// Navigation Module - "save_pics"
        /// </summary>
        public static readonly string Save_Pictures = "save_pics";

        /// <summary>
        /// Navigation Module - "printer_output"
        /// </summary>
        public static readonly string Printer_Output = "printer_output";

        /// <summary>
        /// Navigation Module - "tech_specs"
        /// </summary>
        public static readonly string Technical_Specifications = "tech_specs";

        /// <summary>
        /// Navigation Module - "print_pic"
        /// </summary>
        public static readonly string Picture_Printout = "print_pic";

        /// <summary>
        /// Navigation Module - "print_preview"
        /// </summary>
        public static readonly string Print_Preview = "print_preview";

        /// <summary>
        /// Navigation Module - "print_settings"
        /// </summary>
        public static readonly string Print_Settings = "print_settings";

        /// <summary>
        /// Navigation Module - "export"
        /// </summary>
        public static readonly string Export = "export";

        /// <summary>
        /// Navigation Module - "dxf_export"
        /// </summary>
        public static readonly string _3D_DXF_Export = "dxf_export";

        /// <summary>
        /// Navigation Module - "vrml_export"
        /// </summary>
        public static readonly string VRML_Export = "vrml_export";

        /// <summary>
        /// Navigation Module - "gaeb_export"
        /// </summary>
        public static readonly string GAEB_XML_Export = "gaeb_export";

        /// <summary>
        /// Navigation Module - "network"
        /// </summary>
        public static readonly string Network = "network";

        /// <summary>
        /// Navigation Module - "server"
        /// </summary>
        public static readonly string Server = "server";

        /// <summary>
        /// Navigation Module - "client"
        /// </summary>
        public static readonly string Client = "client";

        /// <summary>
        /// Navigation Module - "hints"
        /// </summary>
        public static readonly string Hints = "hints";

        /// <summary>
        /// Navigation Module - "custom_tiles"
        /// </summary>
        public static readonly string Integrate_Custom_Tiles = "custom_tiles";

        /// <summary>
        /// Navigation Module - "custom_logos"
        /// </summary>
        public static readonly string Integrate_Custom_Logo = "custom_logos";

        /// <summary>
        /// Navigation Module - "free_murals"
        /// </summary>
        public static readonly string Create_Free_Murals = "free_murals";

        /// <summary>
        /// Navigation Module - "rounded_shapes"
        /// </summary>
        public static readonly string Create_Rounded_Shapes = "rounded_shapes";

        /// <summary>
        /// Navigation Module - "shortcuts"
        /// </summary>
        public static readonly string Shortcuts = "shortcuts";

        /// <summary>
        /// Navigation Module - "living_wall"
        /// </summary>
        public static readonly string Living_Wall = "living_wall";

        /// <summary>
        /// Navigation Module - "project_variations"
        /// </summary>
        public static readonly string Project_Variations = "project_variations";

        /// <summary>
        /// Navigation Module - "page_templates"
        /// </summary>
        public static readonly string Page_Templates = "page_templates";

        /// <summary>
        /// Navigation Module - "panorama"
        /// </summary>
        public static readonly string Panorama = "panorama";

        /// <summary>
        /// Navigation Module - "symbol_lib"
        /// </summary>
        public static readonly string Output_Symbol_Library = "symbol_lib";

        /// <summary>
        /// Navigation Module - "sani_stack"
        /// </summary>
        public static readonly string Sanitary_Stack = "sani_stack";

        /// <summary>
        /// Navigation Module - "drametro_object_prop"
        /// </summary>
        public static readonly string Drametro_Object_Properties = "drametro_object_prop";

        /// <summary>
        /// Navigation Module - "sani_prop"
        /// </summary>
        public static readonly string Sanitary_Object_Properties = "sani_prop";

        /// <summary>
        /// Navigation Module - "tile_styles"
        /// </summary>
        public static readonly string Tile_Styles = "tile_styles";

        /// <summary>
        /// Navigation Module - "sun_sky"
        /// </summary>
        public static readonly string Sun_Sky = "sun_sky";

        /// <summary>
        /// Navigation Module - "rendering_styles"
        /// </summary>
        public static readonly string Rendering_Styles = "rendering_styles";

        /// <summary>
        /// Navigation Module - "priteza_360"
        /// </summary>
        public static readonly string PriteZa_360 = "priteza_360";

        /// <summary>
        /// Navigation Module - "lorlerel"
        /// </summary>
        public static readonly string LorleRel = "lorlerel";

        /// <summary>
        /// Navigation Module - "updates_manager"
        /// </summary>
        public static readonly string Updates_Manager = "updates_manager";

        /// <summary>
        /// Navigation Module - ""
        /// </summary>
        public static readonly string None = "";
    }

    /// <summary>
    /// The Navigation form, containing the basket, the viewpoints and the 3d navigation panel.
    /// </summary>
    public class NavigationPanelForm : Form
    {
        #region Variables
        /// <summary>
        /// This button is showing the Navigation Panel whey pressed
        /// and shows that the Navigation Panel is visible when the button is Pressed
        /// </summary>
        private AdvancedButton m_buttonShowMe;

        /// <summary>
        /// The panel where the Navigation Panel is docked right.
        /// </summary>
        private Panel m_dockToRightPanel;

        /// <summary>
        /// When this variable is true, the size and coordinates will not be saved
        /// </summary>
        private bool m_ignoreSizeSaving = false;

        /// <summary>
        /// Determines wether we are in the very first priteza session 
        /// or not.
        /// </summary>
        private bool firstLoad = true;

        /// <summary>
        /// The height of the Caption of the NavigationPanel.
        /// </summary>
        private int m_captionHeight = 20;

        /// <summary>
        /// Determines the initial position of the form in case it is not 
        /// docked.
        /// </summary>
        private Point m_startingLocation = new Point(0, 0);

		#endregion

		#region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public NavigationPanelForm()
        {
            InitializeComponent();

            // The designer sets 200 x 200 unscaled. It is rescaled only when the DPI differs from
            // 96.
            if (DeviceDpi != 96)
                MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(200, 200));
    

            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuView);
        }
        #endregion

        #region Methods overridden

        /***************************************************************************************************/
        /// <summary>
        /// Overrides <see cref="Form.OnLoad"></see>.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialization and the event subscriptions run only on the first load. This keeps
            // repeated loads from adding duplicate handlers.
            if (firstLoad)
            {
                firstLoad = false;
                Init();
                // The form starts at StartingLocation, not at the saved NavigationPanelPosition.
                Location = this.StartingLocation;

                Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
                // Edition changes only refresh the strings. Skin changes (786) only reload the
                // icons.
                Get.EditionManager.EditionLoadedEvent += new Framework.Edition.EditionLoadedDelegate(OnEditionLoadedEvent);

                UpdateStrings();
            }
               
        }

        private void OnEditionLoadedEvent()
        {
            UpdateStrings();
        }

        private void UpdateStrings()
        {
            Text = ControlsStrings.NAVIGATION_PANEL;
            dockToRightToolStripMenuItem.Text = ControlsStrings.DOCK_TO_RIGHT;
            dockToLeftToolStripMenuItem.Text = ControlsStrings.DOCK_TO_LEFT;
        }

        /// <summary>
        /// Fires when the navigation panel is closing.
        /// </summary>
        public event CollapseParentPanelHandler CollapseParentPanel;

        /***************************************************************************************************/
        /// <summary>
        /// Overrides <see cref="Form.OnClosing"></see>.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The close is always cancelled so the form is never destroyed. The same instance is
            // hidden here and shown again later through Show or the show button.
            e.Cancel = true;
            base.OnClosing(e);

            // A docked form is first turned back into a floating window, so the next Show starts
            // from the top-level state.
            if (TopLevel == false)
            {
                DesignDockTopLevel();
            }

            // Passing true collapses the parent panel, because the closed panel no longer takes
            // any space there.
            CollapseParentPanel?.Invoke(true);
            base.Hide();
        }

        /// <summary>
        /// Hides the NavigationPanel in verbose fashion.
        /// </summary>
        public new void Hide()
        {
            // Hides the form and collapses the parent panel, but without undocking first, unlike
            // closing.
            base.Hide();
            CollapseParentPanel?.Invoke(true);

        }


        /// <summary>
        /// The dock type of the Navigation Panel. Can be changed by all users.
        /// </summary>
        public NavigationPanelDockType DockType
        {
            get 
            { 
                // The dock type is kept in ModuleProperties rather than in the form, so it
                // outlives the form instance.
                return ModuleProperties.Instance.NavigationPanelDockType; 
            }
            private set 
            { 
                ModuleProperties.Instance.NavigationPanelDockType = value; 
            }
        }

        /*****************************************************************************************************
         * Event Handling
         * ***************************************************************************************************/
        /***************************************************************************************************/
        /// <summary>
        /// Loads and sets up all the icons and button description of the Navigtaion Panel.
        /// Also calls skin.ProcessControlHirerarchy
        /// </summary>
        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            Init();
        }

        /// <summary>
        /// Loads and sets up all the icons and button description of the Navigtaion Panel.
        /// </summary>
        private void Init()
        {
            // Dock Buttons
            if (this.DockType == NavigationPanelDockType.NotDock)
            {
                // The icon shows the action available next: "dock" while floating, "undock" while
                // docked.
                m_buttonDockUnDockBasketBrowser.Icon = Get.SkinManager.GetIconById("Main\\DockWindow.ico", 16);
            }
            else
            {
                m_buttonDockUnDockBasketBrowser.Icon = Get.SkinManager.GetIconById("Main\\undockWindow.ico", 16);
            }

            // Close Button
            m_buttonClose.Icon = Get.SkinManager.GetIconById("Menu\\_delete_small.ico", 16);
            // The skin is reapplied to the caption bar after the icons change.
            Get.SkinManager.Skin.ProcessControlHirerarchy((Control)m_panelTop, new List<Type>());
        }


        /// <summary>
        /// Determines the height in pixels of the caption.
        /// </summary>
        public int CaptionHeight
        {
            // The stored value is unscaled. At 144 DPI, 20 becomes about 30 pixels, assuming a
            // linear scale.
            get { return DpiCompensateHelper.CompensateDpi(m_captionHeight); }
            protected set { m_captionHeight = value; }
        }

        /// <summary>
        /// Returns the component of the Navigation panel that represents its contents. Gives read-only access
        /// to these contents.
        /// </summary>
        internal NavigationViews.Navigation3DPanel Navigation3dPanel
        {
            get { return m_navigationPanelControl.m_navigation3DPanel; }
        }

        private NavigationPanelControl NavigationPanelUserControl
        {
            get { return m_navigationPanelControl; }
        }

        /// <summary>
        /// The preferred size of this form in case it is docked.
        /// </summary>
        internal static Size PreferredSize
        {
            get
            {
                // This matches the designer size of 295 x 285, scaled to the current DPI.
                return new Size(DpiCompensateHelper.CompensateDpi(295), DpiCompensateHelper.CompensateDpi(285));
            }
        }

        /// <summary>
        /// Whenever the user changes the position of the Navigation Panel save the new position.
        /// </summary>
        private void This_LocationChanged(object sender, EventArgs e)
        {
            // The position is saved only while the form floats. When docked, Location is relative
            // to the dock panel.
            if (TopLevel == false || Dock == DockStyle.Fill)
            {
                return;
            }

            ModuleProperties.Instance.NavigationPanelPosition = Location;
            Refresh();
        }

        /// <summary>
        /// Whenever the user resizes the Navigation Panel save the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The size is saved only while the form floats. When docked, it only fills its panel.
            if (TopLevel == false || Dock == DockStyle.Fill)
            {
                return;
            }

            // The saved size is 2 pixels wider and 3 pixels taller than the current size. For
            // example, 295 x 285 is stored as 297 x 288.
            ModuleProperties.Instance.NavigationPanelSize = new Size(Width + 2, Height + 3);
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible == true)
            {
                Get.ViewPanelManager.SetRootPanelContainerCurrentState("NAV", true);

                // When the form is docked right, the show button is hidden while the form is
                // visible.
                if (m_dockToRightPanel.Controls.Contains(this))
                {
                    ShowMeButton.Visible = false;
                }
            }
            else
            {
                ShowMeButton.Visible = true;
            }

            if (ShowMeButton != null)
            {
                ShowMeButton.Checked = Visible;
            }

            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// The button that collapses or expands the Navigation Panel.
        /// </summary>
        public AdvancedButton ShowMeButton
        {
            get { return m_buttonShowMe; }
            set
            {
                // The click handler is removed from the previous button, so a replaced button no
                // longer toggles the panel.
                if (m_buttonShowMe != null)
                {
                    m_buttonShowMe.Click -= new EventHandler(m_buttonShowMe_Click);
                }

                m_buttonShowMe = value;

                if (m_buttonShowMe != null)
                {
                    m_buttonShowMe.Click += new EventHandler(m_buttonShowMe_Click);
                }
            }
        }

        /// <summary>
        /// Handles click events of the Show Me Button.
        /// </summary>
        private void m_buttonShowMe_Click(object sender, EventArgs e)
        {
            // The dock type is read before anything changes. It decides where the form goes back
            // to after it is shown as a floating window.
            var oldType = DockType;
            bool oldVisible = Visible;

            // The form always passes through the floating state first. The Design methods below
            // expect to start from a top-level form.
            DesignDockTopLevel();

            if (oldVisible == false)
            {
                // The parent panel is expanded only for the right dock, which lives inside it.
                CollapseParentPanel?.Invoke(DockType != NavigationPanelDockType.DockToRight);
                base.Show(Get.EditionManager.CurrentEdtion.MainForm);
                  
                if(oldType == NavigationPanelDockType.DockToRight)
                {
                    DesignDockNaviPosition();
                }
                if (oldType == NavigationPanelDockType.DockToLeft)
                {
                    DesignDockLeftPanelNaviPosition();
                }
            }
            else
            {
                CollapseParentPanel?.Invoke(true);
                base.Hide();
            }
        }

        private void DesignDockTopLevel()
        {
            // This has nothing to do if the form already floats. Otherwise it detaches the form
            // from both dock panels.
            if (TopLevel == true)
            {
                return;
            }

            // The form is hidden while its parent, border and TopLevel flag are switched. The
            // caller shows it again.
            Visible = false;

            this.m_buttonDockUnDockBasketBrowser.Description = FrameworkStrings.DOCK;
            this.m_buttonDockUnDockBasketBrowser.Icon = Get.SkinManager.GetIconById("Main\\DockWindow.ico", 16);

            // Clearing both panels removes this form from whichever one held it. Both panel
            // references must be set before any dock change.
            m_dockToRightPanel.Controls.Clear();
            DockToLeftPanel.Controls.Clear();
            DockToLeftPanel.Visible = false;
            
            TopLevel = true;
            MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(200, 200));

            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Dock = DockStyle.None;

            this.m_buttonClose.Visible = false;
            this.m_panelTop.TopBorder = false;

        }



        /// <summary>
        /// The point of the screen where the form should be shown if it is not docked right.
        /// </summary>
        public Point StartingLocation
        {
            get { return m_startingLocation; }
            set { m_startingLocation = value; }
        }


        /// <summary>
        /// Sets the docking panel on the right for this form.
        /// </summary>
        /// <param name="panel"></param>
        /// <summary>
        /// Shows the navigation view of the current work and view mode.
        /// </summary>
        public void ChangeNavigationView()
        {
            m_navigationPanelControl.ChangeNavigationView(Get.UIManager.WorkMode, Get.UIManager.ViewMode);
        }

        public void SetDockToRightPanel(Panel panel)
        {
            // The height handler is attached on every call, so a panel passed twice raises it
            // twice.
            m_dockToRightPanel = panel;
            panel.SizeChanged += OnDockToRightPanelSizeChanged;
        }

        /// <summary>
        /// Handles size changing of the docking panel for this form.
        /// </summary>
        private void OnDockToRightPanelSizeChanged(object sender, EventArgs e)
        {
            // The dock height is not saved when the panel is collapsed to 0, when either side is
            // hidden, or during a switch to the right dock. This keeps layout passes from
            // overwriting the height the user chose.
            if (m_dockToRightPanel.Size.Height == 0 || Visible == false || m_dockToRightPanel.Visible == false || m_ignoreSizeSaving == true)
                return;

            ModuleProperties.Instance.NavigationPanelDockRightHeight = m_dockToRightPanel.Size.Height;

        }

        /// <summary>
        /// Focus on the little static panel on the left side where the bars should dock when
        /// in DockToLeft mode.
        /// </summary>
        public Panel DockToLeftPanel { get; internal set; }

        /// <summary>
        /// Shows the form dock to the parent. If the dock type is NotDock, shows it as top level window.
        /// </summary>
        /// <param name="parent">Only supports the mainform, as it refers to its viewpanelmanager.</param>
        public new void Show(Control parent)
        {
            // This does nothing when the form is already visible. Otherwise it shows the form
            // floating and then re-docks it according to the persisted DockType.
            if(Visible == false)
            {
                CollapseParentPanel?.Invoke(DockType != NavigationPanelDockType.DockToRight);

                DesignDockTopLevel();
                // The form is always owned by the current edition's main form, whatever parent is
                // passed in.
                base.Show(Get.EditionManager.CurrentEdtion.MainForm);

                if (DockType == NavigationPanelDockType.DockToRight)
                {
                    DesignDockNaviPosition();
                }
                if (DockType == NavigationPanelDockType.DockToLeft)
                {
                    DesignDockLeftPanelNaviPosition();
                }
            }

            
        }        



        /// <summary>
        /// Determines the dock type of the navigation panel.
        /// </summary>
        private void _dockToRight_Click(object sender, EventArgs e)
        {
            // While floating, the dock button only opens the dock menu at the button's position,
            // converted to this form's client coordinates. Docking itself happens in the menu
            // items.
            if (TopLevel == true)
            {
                var p2 = sender as Priteza.Framework.Skin.Controls.AdvancedButton;
                Point screenLocationPaddingFix = this.PointToClient(p2.Parent.PointToScreen(p2.Location));

                p2.ContextMenuStrip.Show(this, screenLocationPaddingFix);
                return;
            }

            // When docked, the dock button undocks. It restores the last floating position and
            // size that were saved while the form was floating.
            DockType = NavigationPanelDockType.NotDock;

            DesignUndockPosition();

            Location = ModuleProperties.Instance.NavigationPanelPosition;
            Size = ModuleProperties.Instance.NavigationPanelSize;

            CollapseParentPanel?.Invoke(DockType != NavigationPanelDockType.DockToRight);
        }

        /// <summary>
        ///  Closes the window.
        /// </summary>
        private void m_buttonClose_Click(object sender, EventArgs e)
        {
            if (TopLevel == false)
            {
                DesignDockTopLevel();
            }

            CollapseParentPanel?.Invoke(true);
            base.Hide();
        }

        /// <summary>
        /// Designs the window so that it is docked right to the 3D-Area.
        /// </summary>
        private void DesignDockNaviPosition()
        {
            // This is hidden during the switch and made visible again at the end. Requires
            // SetDockToRightPanel to have been called.
            Visible = false;

            m_buttonDockUnDockBasketBrowser.Description = FrameworkStrings.UNDOCK;
            m_buttonDockUnDockBasketBrowser.Icon = Get.SkinManager.GetIconById("Main\\undockWindow.ico", 16);

            // TopLevel must be false before the form can be added as a child control of the dock
            // panel.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            // The minimum size is smaller when docked (100 x 100 scaled) than when floating (200 x
            // 200 scaled).
            MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100));

            Dock = DockStyle.Fill;
            m_dockToRightPanel.Controls.Add(this);
            this.m_buttonClose.Visible = true;

            Visible = true;
        }

        /// <summary>
        /// Designs the window so that it is docked left to the 3D-Area.
        /// </summary>
        private void DesignDockLeftPanelNaviPosition()
        {
            // This works like DesignDockNaviPosition, but it also shows the left panel and draws a
            // top border. DockToLeftPanel must be set first.
            Visible = false;

            m_buttonDockUnDockBasketBrowser.Description = FrameworkStrings.UNDOCK;
            m_buttonDockUnDockBasketBrowser.Icon = Get.SkinManager.GetIconById("Main\\undockWindow.ico", 16);

            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100));

            Dock = DockStyle.Fill;
            DockToLeftPanel.Visible = true;
            DockToLeftPanel.Controls.Add(this);
            
            this.m_buttonClose.Visible = true;
            this.m_panelTop.TopBorder = true;

            Visible = true;
        }

        /// <summary>
        /// Designs the window so that it is undocked.
        /// </summary>
        private void DesignUndockPosition()
        {
            // This is the same detach as DesignDockTopLevel, but it runs even if the form already
            // floats, and it makes the form visible at the end.
            Visible = false;

            m_buttonDockUnDockBasketBrowser.Description = FrameworkStrings.DOCK;
            m_buttonDockUnDockBasketBrowser.Icon = Get.SkinManager.GetIconById("Main\\DockWindow.ico", 16);

            m_dockToRightPanel.Controls.Clear();
            DockToLeftPanel.Controls.Clear();
            DockToLeftPanel.Visible = false;

            TopLevel = true;
            MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(200, 200));

            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Dock = DockStyle.None;

            this.m_buttonClose.Visible = false;

            this.m_panelTop.TopBorder = false;

            Visible = true;
        }

        /// <summary>
        /// Determines the dock type
        /// </summary>
        private void dockToLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dock menu only acts while the form floats. The menu is shown only from that
            // state.
            if (TopLevel==true)
            {
                DockType = NavigationPanelDockType.DockToLeft;
                DesignDockLeftPanelNaviPosition();
            }
        }


        /// <summary>
        /// Determines the dock type
        /// </summary>
        private void dockToRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TopLevel == true)
            {
                // This blocks OnDockToRightPanelSizeChanged while the form is moved into the right
                // panel, so that move does not change the stored dock height.
                m_ignoreSizeSaving = true;

                DockType = NavigationPanelDockType.DockToRight;
                DesignDockNaviPosition();
                
                // This is reset even though the docking code may have fired size changes, so that
                // later resizes by the user are saved again.
                m_ignoreSizeSaving = false;
            }

            // The argument is false only when docked right, so the parent panel stays expanded to
            // show the form.
            CollapseParentPanel?.Invoke(DockType != NavigationPanelDockType.DockToRight);
        }
        #endregion

        #region Automatically created by the Form Designer code

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        

		#region Windows Form Designer generated code

        /// <summary>
        /// Regiert die Delegation für die CollapseParentPanel Event.
        /// </summary>
        public delegate void CollapseParentPanelHandler(bool collapse);

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_panelTop = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonDockUnDockBasketBrowser = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_contextMenuView = new System.Windows.Forms.ContextMenuStrip();
            this.dockToRightToolStripMenuItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.dockToLeftToolStripMenuItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_buttonAutoModus = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_navigationPanelControl = new Priteza.MiroTo.NavigationPanelControl();
            this.m_panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.Advanced3DBorder = false;
            this.m_panelTop.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTop.Controls.Add(this.m_buttonDockUnDockBasketBrowser);
            this.m_panelTop.Controls.Add(this.m_buttonClose);
            this.m_panelTop.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelTop.IgnoreSkin = false;
            this.m_panelTop.IsCurrent = false;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.NeedPaintDeepness = false;
            this.m_panelTop.Size = new System.Drawing.Size(460, 24);
            this.m_panelTop.TabIndex = 3;
            this.m_panelTop.UseGradient = false;
            this.m_panelTop.BottomBorder = true;
            // 
            // m_buttonAutoModus
            // 
            this.m_buttonAutoModus.AdvancedMode = false;
            this.m_buttonAutoModus.AutoCheck = false;
            this.m_buttonAutoModus.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAutoModus.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAutoModus.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonAutoModus.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonAutoModus.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAutoModus.Checked = false;
            this.m_buttonAutoModus.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAutoModus.Description = "";
            this.m_buttonAutoModus.DisabledIcon = null;
            this.m_buttonAutoModus.Dock = DockStyle.Left;
            this.m_buttonAutoModus.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAutoModus.Icon = null;
            this.m_buttonAutoModus.IconMouseDown = null;
            this.m_buttonAutoModus.IconMouseOver = null;
            this.m_buttonAutoModus.IgnoreSkin = false;
            this.m_buttonAutoModus.Location = new System.Drawing.Point(0, 0);
            this.m_buttonAutoModus.Name = "m_buttonAutoMode";
            this.m_buttonAutoModus.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAutoModus.ShowDialogIndicator = false;
            this.m_buttonAutoModus.ShowSettingsIndicator = false;
            this.m_buttonAutoModus.Size = new System.Drawing.Size(100, 24);
            this.m_buttonAutoModus.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonAutoModus.TabIndex = 0;
            this.m_buttonAutoModus.Text = "Auto";
            this.m_buttonAutoModus.TextAntiAlias = true;
            this.m_buttonAutoModus.TextOffset = 0;
            this.m_buttonAutoModus.UseVisualStyleBackColor = false;
            // 
            // m_buttonDockUnDockBasketBrowser
            // 
            m_buttonDockUnDockBasketBrowser.AdvancedMode = false;
            this.m_buttonDockUnDockBasketBrowser.AutoCheck = false;
            this.m_buttonDockUnDockBasketBrowser.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDockUnDockBasketBrowser.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDockUnDockBasketBrowser.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonDockUnDockBasketBrowser.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonDockUnDockBasketBrowser.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDockUnDockBasketBrowser.ContextMenuStrip = this.m_contextMenuView;
            this.m_buttonDockUnDockBasketBrowser.Checked = false;
            this.m_buttonDockUnDockBasketBrowser.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDockUnDockBasketBrowser.Description = "Dock";
            this.m_buttonDockUnDockBasketBrowser.DisabledIcon = null;
            this.m_buttonDockUnDockBasketBrowser.Dock = DockStyle.Right;
            this.m_buttonDockUnDockBasketBrowser.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDockUnDockBasketBrowser.Icon = null;
            this.m_buttonDockUnDockBasketBrowser.IconMouseDown = null;
            this.m_buttonDockUnDockBasketBrowser.IconMouseOver = null;
            this.m_buttonDockUnDockBasketBrowser.IgnoreSkin = false;
            this.m_buttonDockUnDockBasketBrowser.Location = new System.Drawing.Point(388, 0);
            this.m_buttonDockUnDockBasketBrowser.Name = "m_buttonDockUnDockBasketBrowser";
            this.m_buttonDockUnDockBasketBrowser.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDockUnDockBasketBrowser.ShowDialogIndicator = false;
            this.m_buttonDockUnDockBasketBrowser.ShowSettingsIndicator = false;
            this.m_buttonDockUnDockBasketBrowser.Size = new System.Drawing.Size(24, 24);
            this.m_buttonDockUnDockBasketBrowser.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonDockUnDockBasketBrowser.TabIndex = 2;
            this.m_buttonDockUnDockBasketBrowser.TextAntiAlias = false;
            this.m_buttonDockUnDockBasketBrowser.TextOffset = 0;
            this.m_buttonDockUnDockBasketBrowser.UseVisualStyleBackColor = false;
            this.m_buttonDockUnDockBasketBrowser.Click += new System.EventHandler(this._dockToRight_Click);
            // 
            // m_contextMenuView
            // 
            this.m_contextMenuView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dockToRightToolStripMenuItem,
            this.dockToLeftToolStripMenuItem});
            this.m_contextMenuView.Name = "m_contextMenuView";
            // 
            // dockToRightToolStripMenuItem
            // 
            this.dockToRightToolStripMenuItem.Name = "m_menuItemDockToRight";
            this.dockToRightToolStripMenuItem.Text = "Dock to right";
            this.dockToRightToolStripMenuItem.Click += new System.EventHandler(this.dockToRightToolStripMenuItem_Click);
            // 
            // dockToLeftToolStripMenuItem
            // 
            this.dockToLeftToolStripMenuItem.Name = "m_menuItemDockToLeft";
            this.dockToLeftToolStripMenuItem.Text = "Dock to left";
            this.dockToLeftToolStripMenuItem.Click += new System.EventHandler(this.dockToLeftToolStripMenuItem_Click);
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.AdvancedMode = false;
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonClose.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonClose.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonClose.Description = "";
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.Dock = DockStyle.Right;
            this.m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonClose.Icon = null;
            this.m_buttonClose.IconMouseDown = null;
            this.m_buttonClose.IconMouseOver = null;
            this.m_buttonClose.IgnoreSkin = false;
            this.m_buttonClose.Location = new System.Drawing.Point(424, 0);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonClose.ShowDialogIndicator = false;
            this.m_buttonClose.ShowSettingsIndicator = false;
            this.m_buttonClose.Size = new System.Drawing.Size(24, 24);
            this.m_buttonClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonClose.TabIndex = 2;
            this.m_buttonClose.TextAntiAlias = false;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.UseVisualStyleBackColor = false;
            this.m_buttonClose.Visible = false;
            this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
            // 
            // NavigationPanelUserControl
            // 
            this.m_navigationPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_navigationPanelControl.Location = new System.Drawing.Point(0, 24);
            this.m_navigationPanelControl.Name = "m_navigationPanelControl";
            this.m_navigationPanelControl.Size = new System.Drawing.Size(342, 133);
            this.m_navigationPanelControl.TabIndex = 0;
            // 
            // NavigationPanelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.Manual;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.LocationChanged += new System.EventHandler(this.This_LocationChanged);

            this.Controls.Add(this.m_navigationPanelControl);
            this.Controls.Add(this.m_panelTop);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "NavigationPanelForm";
            this.Size = new System.Drawing.Size(295, 285);
            this.Text = "Navigation Panel";
            this.MinimumSize = new Size(200, 200);
            this.m_panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion

		#endregion

        private AdvancedButton m_buttonAutoModus;
        private IContainer components;
        private AdvancedButton m_buttonDockUnDockBasketBrowser;
        private AdvancedButton m_buttonClose;
        private AdvancedPanel m_panelTop;
        private NavigationPanelControl m_navigationPanelControl;
        internal ContextMenuStrip m_contextMenuView;
        private ToolStripMenuItem dockToLeftToolStripMenuItem;
        private ToolStripMenuItem dockToRightToolStripMenuItem;
    }


}
