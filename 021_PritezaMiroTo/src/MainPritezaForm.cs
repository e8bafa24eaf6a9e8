/*
 * Builds and wires the application's main window. The constructor builds the designer controls,
 * keeps the form invisible at zero opacity while splash text shows module loading, then builds the
 * function panels and the welcome screen. It places the floating navigation panel and subscribes
 * to tool, edition and colour events. The form becomes visible only when the welcome screen
 * reports its content rendered. Tool changes refresh the undo/redo state, and loading an edition
 * resets the language. The navigation panel's collapse event resizes the strip that holds its
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Util;
using Priteza.Framework.Util.GlobalHook;
using Priteza.Framework.UI;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.Preferences;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.MiroTo.SelectionBasket;
using Priteza.MiroTo.WelcomeScreenNew;
using Color = System.Drawing.Color;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace Priteza.MiroTo
{
	public partial class MainPritezaForm : Form
	{
		/// <summary>
		/// Created in the constructor and given its show button, a right dock panel, a left dock
		/// panel and a collapse handler before its starting location is computed from its own size.
		/// </summary>
		public NavigationPanelForm m_navigationViewPanel;

		private AdvancedButton vh;

		private AdvancedButton vi;

		private AdvancedButton vj;

		private AdvancedButton vk;

		private AdvancedButton vl;

		private AdvancedButton vm;

		private AdvancedButton vn;

		private AdvancedButton vo;

		private AdvancedButton a;

		private AdvancedButton vq;

		private AdvancedButton vr;

		internal AdvancedPanel vs;

		internal ViewPanelTabControl m_functionTabControl;

		internal ViewPanelContainer vu;

		private AdvancedMainMenu vv;

		private MenuSetting vw;

		internal ContextMenu vx;

		internal ContextMenu vy;

		internal ContextMenu vz;

		internal ContextMenu wa;

		private MenuItem wb;

		private MenuItem wc;

		private MenuItem wd;

		private MenuItem we;

		private MenuItem wf;

		private MenuItem wg;

		private MenuItem wh;

		private MenuItem wi;

		private MenuItem wj;

		private MenuItem wk;

		private MenuItem wl;

		private MenuItem A;

		private MenuItem b;

		private MenuItem B;

		private MenuItem c;

		private MenuItem C;

		private MenuItem wm;

		private MenuItem D;

		private MenuItem e;

		private MenuItem E;

		private MenuItem f;

		private MenuItem F;

		private MenuItem g;

		private MenuItem G;

		private MenuItem h;

		private MenuItem H;

		private MenuItem i;

		private MenuItem wn;

		private MenuItem j;

		private MenuItem J;

		private MenuItem wo;
		private MenuItem wp;

		private MenuItem l;

		private MenuItem L;

		private MenuItem m;

		private MenuItem M;

		private MenuItem n;

		private MenuItem N;

		private MenuItem o;

		private MenuItem wq;

		private MenuItem wr;

		private MenuItem ws;

		private MenuItem wt;

		private MenuItem wu;

		private MenuItem wv;

		private MenuItem ww;

		private MenuItem wx;

		private MenuItem wy;

		private MenuItem wz;

		private MenuItem xa;

		private MenuItem xb;

		private MenuItem xc;

		private MenuItem xd;

		private MenuItem xe;

		private MenuItem xf;

		private MenuItem xg;

		private MenuItem xh;

		private MenuItem xi;

		private MenuItem xj;

		private MenuItem xk;

		private MenuItem xl;

		private MenuItem xm;

		private MenuItem xn;

		private MenuItem xo;

		private MenuItem xp;

		private MenuItem xq;

		private MenuItem xr;

		private MenuItem xs;

		private MenuItem xt;

		private MenuItem xu;

		private MenuItem xv;

		private MenuItem xw;

		private MenuItem xx;

		private AdvancedPanel xy;

		private AdvancedPanel xz;

		private AdvancedPanel ya;

		private AdvancedPanel yb;

		private AdvancedPanel yc;

		private AdvancedButton yd;

		private AdvancedButton ye;

		private AdvancedButton yf;

		/// <summary>
		/// Built in the constructor with this form passed in, after the welcome screen has been
		/// attempted.
		/// </summary>
		internal RecoverForm m_recoverForm;

		private Label yh;

		private Panel yk;

		private PictureBox yl;

		private PictureBox ym;

		private VerticalSeparator yn;

        private VerticalSeparator yo;

		private AdvancedPanel yp;

        private AdvancedPanel yq;

        internal Panel yr;

		internal Panel ys;

		internal Panel yt;

		internal BasketTabButtonControl yu;

		internal Splitter basketSplitterAdv;

		private MenuItem yw;
		private MenuItem yx;
		private MenuItem yy;
		private MenuItem yz;
		private MenuItem za;
		private AdvancedButton zb;
		private AdvancedButton zc;
		private MenuItem zd;
		private MenuItem ze;
		private MenuItem zf;
		private MenuItem zg;
		private MenuItem zh;
		private MenuItem zi;
		private MenuItem zj;
        internal Label zk;
		internal AdvancedPanel zl;
		private Label zm;
		private AdvancedButton zn;
		private AdvancedButton zo;
        private IContainer zp;
        private MenuItem zq;
        private MenuItem zr;
        private MenuItem zs;
        private MenuItem zt;
        private MenuItem zu;
        private MenuItem zv;
        private MenuItem zw;
        private MenuItem zx;
        private MenuItem zy;
        private MenuItem zz;
        private MenuItem aaa;
        private MenuItem aab;
        private MenuItem aac;
        private PictureBox aad;
        private MenuItem aae;
        private MenuItem aaf;
        private MenuItem aag;
        private MenuItem aah;
        private System.Windows.Forms.Timer aai;
        private MenuItem aaj;
		private VerticalSeparator aak;
		private VerticalSeparator aal;
		private AdvancedButton aam;
		private MenuItem aan;
        private Panel aao;
        private MenuItem aap;
        private MenuItem aaq;
        private MenuItem aar;
        private MenuItem aas;
        private MenuItem aat;
        private MenuItem aau;
        private MenuItem aav;
        private GlobalEventProvider aaw;
        private MenuItem aax;
        private MenuItem aay;
        private MenuItem aaz;
        private AdvancedButton aba;
        private MenuItem abb;
        private MenuItem abc;
        private MenuItem abd;
        private MenuItem abe;
        private MenuItem abf;
        private MenuItem abg;
        private MenuItem abh;
        private MenuItem abi;
        private MenuItem abj;
        private MenuItem abk;
        private MenuItem abl;
        private MenuItem abm;
        private MenuItem abn;
        private MenuItem abo;
        private MenuItem abp;
        private AdvancedPanel abr;
        private Panel abs;

        private VerticalSeparator abt;

		private Panel abu;
        private Panel abv;
        private Panel abw;
        private AdvancedButton abx;
        private Label aby;
        private AdvancedButton abz;
        private AdvancedButton aca;
        private AdvancedButton acb;
        private Panel acc;
        private AdvancedButton acd;
        private MenuItem ace;
        private MenuItem acf;
        private MenuItem acg;
        private MenuItem ach;
        private MenuItem aci;
        private MenuItem acj;
        private MenuItem ack;
        private UpdatesManagerInfoPanel acl;
        /// <summary>
        /// Stays null if the welcome screen's constructor throws, because CreateWelcomeScreen
        /// reports and swallows the exception.
        /// </summary>
        internal WelcomeScreenControlNew m_welcomeScreen;
        private VerticalSeparator acn;
		private MenuItem aco;
        private MenuItem acp;
        private MenuItem acq;
        private AdvancedButton acr;
        private AdvancedButton acs;
        private AdvancedButton act;
        private MenuItem acu;
        private MenuItem acv;
		private MenuItem acw;
		private MenuItem acx;
        private ViewPanelTabControl m_roomTabControl;
        private ViewPanelTabControl m_tileTabControl;
        private ViewPanelTabControl m_tilePlaceTabControl;
        private ViewPanelTabControl m_tileFastTabControl;
        private ViewPanelTabControl m_saniTabControl;
        private ViewPanelTabControl m_viewTabControl;
        private ViewPanelTabControl m_outputTabControl;
        private ViewPanelTabControl m_innerLightTabControl;
        private Point m_windowedLocation;
        private Size m_windowedSize;

        private bool m_hasWindowedGeometry;
		private FormWindowState m_trackedWindowState;
		private bool m_navigationPanelMisplaced;
		private const uint ado = 10000012u;
		private const uint adp = 10000014u;
		private ViewModes adt;
		private ContextMenuStrip startDownMenu;
		private AdvancedToolStripMenuItem browserOpenMenuItem;
		private AdvancedToolStripMenuItem explorerOpenMenuItem;
		private AdvancedToolStripMenuItem basketOpenMenuItem;
		private uint aeb;
		private Icon _mainMenuInfoIcon;
		private Icon _mainMenuInfoHighlightIcon;
		private ViewModes adm = ViewModes.Model;
		private bool adn = true;
		/// <summary>
		/// Computed once at construction from the base value 450 through DPI compensation. The
		/// constructor copies it into the widths of abr and zk so both start equally wide.
		/// </summary>
		private int adq = DpiCompensateHelper.CompensateDpi(450);
		private bool adr = true;
		private bool ads = true;
		/// <summary>
		/// Field initialisers run before the constructor body, so this basket control and the two
		/// objects below exist before InitializeComponent is called.
		/// </summary>
		internal SelectionBasketControl basketControl = new SelectionBasketControl();
		private Form extendedBasketControl = new Form();
		private ContextMenuFunctionality aea = new ContextMenuFunctionality();

		public MainPritezaForm()
		{
			// Must come first, because every later step reads designer-created controls such as
			// m_mainMenu, m_buttonNavigationPanel and m_panelNavigationCotrols.
			InitializeComponent();
			// The window stays fully transparent from here until
			// NsWelcomeScreen_OnContentRenderedEvent sets opacity back to 1, so the user never
			// sees a half-built main form.
			Opacity = 0.0;
			Priteza.Framework.Get.UIManager.SetSplashScrText(ControlsStrings.MODULE_LOADING_STRING);
			InitializeFunctionPanels();
			// The welcome screen subscribes its rendered handler here, and that handler makes this
			// form visible. If creation fails, nothing in the shown code raises the opacity again.
			CreateWelcomeScreen();
            m_recoverForm = new RecoverForm(this);
            m_navigationViewPanel = new NavigationPanelForm();
            // Subscribed before the dock targets are set, so a collapse raised while the panel is
            // being set up still resizes m_panelNavigationCotrols.
            m_navigationViewPanel.CollapseParentPanel += M_navigationViewPanel_CollapseParentPanel;
			m_mainMenu.PopupEx += OnContextMenuStrip_Popup;
            int x = 0;
            int y = 0;
            // Only the chosen screen's Bounds width and height are used below. Its Bounds origin
            // is not read.
            Screen MainformScreen = UIManager.GetInitialMainformScreen();
            int width = MainformScreen.Bounds.Width;
            int height = MainformScreen.Bounds.Height;

            // The panel uses this button as its show control, and in the collapsed layout the
            // control strip shrinks to this button's height.
            m_navigationViewPanel.ShowMeButton = m_buttonNavigationPanel;
            m_navigationViewPanel.SetDockToRightPanel(m_dockNavigationPanel);
			m_navigationViewPanel.DockToLeftPanel = yr;
			// This places the navigation panel at the bottom-right of the screen, lifted by m_panelNavigationCotrols's
			// height. For example, on a 1920x1080 screen with a 300x200 panel and m_panelNavigationCotrols 40 high, it
			// starts at (1620, 840). x and y are 0, so the screen's own Bounds origin is not
			// added.
			m_navigationViewPanel.StartingLocation = new Point(x + width - m_navigationViewPanel.Width, y + height - m_navigationViewPanel.Height - m_panelNavigationCotrols.Height);
            // abr and zk get the same DPI-compensated width.
            abr.Width = adq;
            zk.Width = adq;
            acx.Visible = true;
            acx.Enabled = true;
            // The edition is given a reference to this form only when one is loaded. Later loads
            // reach the form through OnEditionLoaded instead.
            if (Priteza.Framework.Get.EditionManager.CurrentEdtion != null)
			{
				Priteza.Framework.Get.EditionManager.CurrentEdtion.SetForm(this);
			}
            // In developer mode, ym gets a translucent tint of the active colour. For example, an
            // active colour of (255, 0, 0) becomes ARGB (50, 255, 0, 0), which is about 20 percent
            // opaque.
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                ym.BackColor = Color.FromArgb(50, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ActiveColor);
            }
            else
            {
                ym.BackColor = Color.Transparent;
            }
			// These subscriptions come last, after every control the handlers touch has been
			// created.
			Priteza.Framework.Get.UIManager.TransformToolChange += OnTransformToolChange;
            Priteza.Framework.Get.UIManager.CurrentToolChangedEvent += OnCurrentToolChanged;
			Priteza.Framework.Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;
			ColorSchema.ActiveColorChanged += OnActiveColorChanged;
		}

		/// <summary>
		/// Creates the welcome screen as a WPF window and sets its owner to the handle of a fresh
		/// Windows Forms form, whose own Owner is this main form. This places the WPF window in the
		/// Windows Forms ownership chain. Reading form.Handle forces that helper form's native
		/// window to be created so it can serve as the owner.
		/// </summary>
		private void CreateWelcomeScreen()
		{
			// A failure here is reported and swallowed, so the constructor goes on with m_welcomeScreen
			// possibly unset or only partly wired.
			try
			{
				m_welcomeScreen = new WelcomeScreenControlNew(this);
				// Both handlers are attached before the owner is set, so events raised from that
				// point on reach this form.
				m_welcomeScreen.IsVisibleChanged += OnWelcomeScreenVisibleChanged;
				m_welcomeScreen.ContentRendered += NsWelcomeScreen_OnContentRenderedEvent;
				Form form = new Form();
				form.Owner = this;
				// WindowInteropHelper exposes the native owner handle of a WPF window, which is
				// how a Win32 handle can own it.
				System.Windows.Interop.WindowInteropHelper owner = new System.Windows.Interop.WindowInteropHelper(m_welcomeScreen);
				owner.Owner = form.Handle;
			}
			catch (Exception ex)
			{
                Priteza.Framework.Diagnostics.ErrorManager.Report("MainPritezaForm::CreateWelcomeScreen()", ex);
            }
		}

        /// <summary>
        /// The event argument selects between two layouts. When true, the splitter is hidden and m_panelNavigationCotrols
        /// shrinks to exactly the height of the button handed to the panel as ShowMeButton. When
        /// false, the splitter returns and m_panelNavigationCotrols takes the configured dock height.
        /// </summary>
        private void M_navigationViewPanel_CollapseParentPanel(bool ShowButton)
        {
           if(ShowButton)
            {
                m_splitterNavigationPanel.Visible = false;
                m_panelNavigationCotrols.Height = m_buttonNavigationPanel.Height;
            }
            else
            {
                m_splitterNavigationPanel.Visible = true;
                // Docking order in Windows Forms follows z-order, so the shown splitter is moved
                // back to the front of that order.
                m_splitterNavigationPanel.BringToFront();
                // The expanded height comes from module settings rather than from any current
                // control size, so each expand returns to the same height.
                m_panelNavigationCotrols.Height = ModuleProperties.Instance.NavigationPanelDockRightHeight;
            }
        }

        /// <summary>
        /// Pairs with the zero opacity set in the constructor. The first rendered event reveals the
        /// form, and the check leaves later events with nothing to do.
        /// </summary>
        private void NsWelcomeScreen_OnContentRenderedEvent(object sender, EventArgs e)
		{
			if (Opacity != 1.0)
			{
				Opacity = 1.0;
			}
		}

		private void OnActiveColorChanged(object sender, EventArgs e)
		{
		}

        private bool IsInitializedSidePanel { get; set; }

        /// <summary>
        /// Changes to the current tool and to the transform tool both lead to the same UpdateUndoRedoState refresh.
        /// </summary>
        private void OnCurrentToolChanged()
        {
            UpdateUndoRedoState();
        }

		/// <summary>
		/// A null argument throws before the refresh. Because event delegates run in order, any
		/// handlers subscribed after this one are skipped for that raise.
		/// </summary>
		private void OnTransformToolChange(Framework.UI.Tools.IUndoRedoSupportable iUndoRedoSupportable_0)
        {
            if (iUndoRedoSupportable_0 == null)
            {
                throw new ArgumentNullException("undoRedoSupportable");
            }
            UpdateUndoRedoState();
        }

        /// <summary>
        /// After ResetLanguage, the current project is closed only when the network update server is enabled.
        /// Otherwise the project stays open.
        /// </summary>
        private void ResetLanguageAndCloseNetworkProject()
	    {
	        ResetLanguage();
	        if (Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer)
	            NetworkProjectOperation.CloseCurrentProject();
	    }

        /// <summary>
        /// Unlike ResetLanguageAndCloseNetworkProject, an edition load only resets the language and
        /// never closes the current project.
        /// </summary>
        private void OnEditionLoaded()
	    {
	        ResetLanguage();
	    }

	    protected override void Dispose(bool disposing)
		{
		    // components is disposed only on explicit disposal, not from the finaliser path, because
		    // managed components must not be touched during finalisation.
		    if (disposing && components != null)
			{
				components.Dispose();
			}
			// Runs on both the explicit and the finaliser path, so the base Form always gets to
			// release its own resources.
			base.Dispose(disposing);
		}
	}
}
