/*
 * Holds the controls and state of a tabbed preferences dialog built on PritezaDialog. The
 * constructor builds the controls, then subscribes to the color schema's active-color change and
 * the UI manager's language change, so the database grid's selection tint and the localized texts
 * follow those shared settings. On load, the base Load event runs first, and then the
 * output-device list is refreshed while a flag marks that loading is in progress. Callers can
 * switch the dialog to its updates tab and read the DoReset flag. Dispose releases the container
 * of designer components.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Priteza.Framework.Get;
using Priteza.MiroTo.ConstructionProperties;

namespace Priteza.MiroTo.Preferences
{
	public partial class PreferencesForm : PritezaDialog
	{
		#region controls
		private bool m_flag1;
		private AdvancedTabControl m_tabPages;
		private TabPage m_tabPage1;
		private TabPage m_tabPage2;
		private TabPage m_tabPage3;
		private TabPage m_tabPage4;
		private AdvancedPanel m_panel1;
		private AdvancedLabel m_label1;
		private AdvancedComboBox languageBox;
		private AdvancedComboBox measurementSystemBox;
		private AdvancedLabel m_label2;
		private AdvancedLabel m_label3;
		private AdvancedComboBox currencyBox;
		private AdvancedButton m_button1;
		private AdvancedButton m_button2;
		private AdvancedButton m_button3;
		private AdvancedButton m_button4;
		private AdvancedButton m_button5;
		private AdvancedButton m_button6;
		private AdvancedCheckBox m_checkBox1;
		private AdvancedCheckBox m_checkBox2;
		private AdvancedCheckBox m_checkBox3;
		private AdvancedRadioButton m_radioButton1;
		private AdvancedRadioButton m_radioButton2;
		private AdvancedLabel m_label4;
		private AdvancedLabel m_label5;
		private AdvancedTextBox m_textBox1;
		private AdvancedLabel m_label6;
		private AdvancedTextBox m_textBox2;
		private AdvancedTextBox m_textBox3;
		private AdvancedLabel m_label7;
		private ColorBox m_colorBox1;
		private AdvancedButton m_button7;
		private PictureBox m_pictureBox1;
		private SeparatedGroupBox m_groupBox1;
		private AdvancedLabel m_label8;
		private AdvancedLabel m_label9;
		private AdvancedLabel m_label10;
		private AdvancedLabel m_label11;
		private NumericUpDownEx m_numeric1;
		private NumericUpDownEx m_numeric2;
		private NumericUpDownEx m_numeric3;
		private NumericUpDownEx m_numeric4;
		private SeparatedGroupBox m_groupBox2;
		private AdvancedPanel m_panel2;
		private AdvancedPanel m_panel3;
		private AdvancedPanel m_panel4;
		private AdvancedPanel m_panel5;
		private TabPage m_tabPage5;
		private AdvancedPanel m_panel6;
		private AdvancedTabControl m_tabControl2;
		private TabPage m_tabPage6;
		private TabPage m_tabPage7;
		private AdvancedCheckBox m_checkBox4;
		private AdvancedPanel m_panel7;
		private AdvancedPanel m_panel8;
		private SeparatedGroupBox m_groupBox3;
		private SeparatedGroupBox m_groupBox4;
		private AdvancedLabel m_label12;
		private AdvancedLabel m_label13;
		private NumericUpDownEx m_numeric5;
		private AdvancedLabel m_label14;
		private AdvancedLabel m_label15;
		private AdvancedComboBox m_comboBox4;
		private AdvancedLabel m_label16;
		private NumericUpDownEx m_numeric6;
		private NumericUpDownEx m_numeric7;
		private NumericUpDownEx m_numeric8;
		private SeparatedGroupBox m_groupBox5;
		private NumericUpDownEx m_numeric9;
		private NumericUpDownEx m_numeric10;
		private AdvancedLabel m_label17;
		private AdvancedLabel m_label18;
		private AdvancedLabel m_label19;
		private AdvancedLabel m_label20;
		private NumericUpDownEx m_numeric11;
		private NumericUpDownEx m_numeric12;
		private AdvancedLabel m_label21;
		private AdvancedPictureBox m_advancedPictureBox1;
		private AdvancedPictureBox m_advancedPictureBox2;
		private AdvancedTextBox m_textBox4;
		private AdvancedLabel m_label22;
		private TabPage m_tabPage8;
		private SeparatedGroupBox m_groupBox6;
		private AdvancedLabel m_label23;
		private NumericUpDownEx m_numeric13;
		private AdvancedCheckBox m_checkBox5;
		private AdvancedCheckBox m_checkBox6;
		private AdvancedPanel m_panel9;
		private AdvancedCheckBox m_checkBox7;
		private AdvancedCheckBox m_checkBox8;
		private SeparatedGroupBox m_groupBox7;
		private TabPage m_updatesTabPage;
		private AdvancedPanel m_panel10;
		private SeparatedGroupBox m_groupBox8;
		private NumericUpDownEx m_numeric14;
		private AdvancedTextBox m_textBox5;
		private AdvancedCheckBox m_checkBox9;
		private AdvancedLabel m_label24;
		private AdvancedLabel m_label25;
		private AdvancedLabel m_label26;
		private SeparatedGroupBox m_groupBox9;
		private AdvancedTextBox m_textBox6;
		private NumericUpDownEx m_numeric15;
		private AdvancedTextBox m_textBox7;
		private AdvancedTextBox m_textBox8;
		private AdvancedTextBox m_textBox9;
		private AdvancedTextBox m_textBox10;
		private AdvancedCheckBox m_checkBox10;
		private AdvancedLabel m_label27;
		private AdvancedLabel m_label28;
		private AdvancedLabel m_label29;
		private AdvancedLabel m_label30;
		private AdvancedLabel m_label31;
		private AdvancedLabel m_label32;
		private AdvancedLabel m_label33;
		private AdvancedComboBox m_comboBox5;
		private AdvancedButton m_button8;
		private AdvancedTextBox m_textBox11;
		private AdvancedLabel m_label34;
		private AdvancedLabel m_label35;
		private NumericUpDownEx m_numeric16;
		private NumericUpDownEx m_numeric17;
		private AdvancedComboBox m_comboBox6;
		private AdvancedComboBox m_comboBox7;
		private AdvancedLabel m_label36;
		private TabPage m_tabPage9;
		private AdvancedPanel m_panel11;
		private SeparatedGroupBox m_groupBox10;
		private AdvancedComboBox comboBoxAntialiazing;
		private AdvancedLabel m_label37;
		private AdvancedComboBox cbImageQuality;
		private SeparatedGroupBox m_groupBox11;
		private AdvancedCheckBox m_checkBox11;
		private AdvancedCheckBox m_checkBox12;
		private AdvancedCheckBox m_checkBox13;
		private AdvancedCheckBox m_checkBox14;
		private AdvancedCheckBox m_checkBox15;
		private AdvancedLabel m_label38;
		private AdvancedComboBox comboBoxSkies;
		private AdvancedComboBox themeBox;
		private AdvancedCheckBox m_checkBox16;
		/// <summary>
		/// Container for designer-created components that own resources; Dispose releases it only
		/// when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TabPage m_tabPage10;
		private SeparatedGroupBox m_groupBox12;
		private AdvancedRadioButton m_radioButton3;
		private AdvancedRadioButton m_radioButton4;
		private AdvancedCheckBox m_checkBox17;
		private NumericUpDownEx m_numeric18;
		private NumericUpDownEx m_numeric19;
		private AdvancedLabel m_label39;
		private AdvancedLabel m_label40;
		private AdvancedTextBox m_textBox12;
		private AdvancedLabel m_label41;
		private TabPage m_tabPage11;
		private AdvancedPanel m_panel12;
		private SeparatedGroupBox m_groupBox13;
		private AdvancedLabel m_label42;
		private AdvancedLabel m_label43;
		private CustomTrackBar m_trackBar1;
		private AdvancedLabel m_label44;
		private AdvancedCheckBox m_checkBox18;
		private AdvancedCheckBox m_checkBox19;
		private AdvancedCheckBox m_checkBox20;
		private AdvancedCheckBox m_checkBox21;
		private SeparatedGroupBox m_groupBox14;
		private AdvancedLabel m_label45;
		private AdvancedLabel m_label46;
		private NumericUpDownEx m_numeric20;
		private AdvancedLabel m_label47;
		private NumericUpDownEx m_numeric21;
		private AdvancedLabel m_label48;
		private AdvancedComboBox cbDefaultViewType;
		private AdvancedLabel m_label49;
		private AdvancedCheckedListBox lbxMenuButtons;
		private AdvancedCheckedListBox lbxFavoriteViewpoints;
		private AdvancedButton m_button9;
		private AdvancedButton m_button10;
		private AdvancedButton m_button11;
		private AdvancedButton m_button12;
		private TabPage m_tabPage12;
		private AdvancedPanel m_panel13;
		private BuildingMaterialPropertiesControl wallMaterialsControl;
		private BuildingMaterialPropertiesControl muralMaterialsControl;
		private SeparatedGroupBox m_groupBox15;
		private NumericUpDownEx m_numeric22;
		private AdvancedLabel m_label50;
		private NumericUpDownEx m_numeric23;
		private NumericUpDownEx m_numeric24;
		private NumericUpDownEx m_numeric25;
		private AdvancedLabel m_label51;
		private NumericUpDownEx m_numeric26;
		private NumericUpDownEx m_numeric27;
		private NumericUpDownEx m_numeric28;
		private AdvancedLabel m_label52;
		private NumericUpDownEx m_numeric29;
		private NumericUpDownEx m_numeric30;
		private NumericUpDownEx m_numeric31;
		private AdvancedLabel m_label53;
		private AdvancedLabel m_label54;
		private AdvancedLabel m_label55;
		private NumericUpDownEx m_numeric32;
		private NumericUpDownEx m_numeric33;
		private AdvancedLabel m_label56;
		private NumericUpDownEx m_numeric34;
		private AdvancedLabel m_label57;
		private SeparatedGroupBox m_groupBox16;
		private SeparatedGroupBox m_groupBox17;
		private SeparatedGroupBox m_groupBox18;
		private AdvancedCheckBox m_checkBox22;
		private SeparatedGroupBox m_groupBox19;
		private AdvancedCheckBox m_checkBox23;
		private AdvancedCheckBox m_checkBox24;
		private SeparatedGroupBox m_groupBox20;
		private AdvancedLabel m_label58;
		private AdvancedLabel m_label59;
		private AdvancedComboBox m_comboBox13;
		private AdvancedComboBox m_comboBox14;
		private AdvancedComboBox m_comboBox15;
		private AdvancedLabel m_label60;
		private AdvancedLabel m_label61;
		private AdvancedLabel m_label62;
		private TabPage m_tabPage13;
		private PreferencesPhototuningControl m_phototuningControl;
		private AdvancedCheckBox m_checkBox25;
		private SeparatedGroupBox m_groupBox21;
		/// <summary>
		/// Public, unlike the other controls here, so code outside the form can reach this numeric
		/// box and its label directly.
		/// </summary>
		public NumericUpDownEx m_numericOpenVRInitialRotation;
		public AdvancedLabel m_labelOpenVRInitialRotation;
		private TabPage m_tabPage14;
		private TabPage m_tabPage15;
		private TabPage m_tabPage16;
		private AdvancedPanel m_panel14;
		private AdvancedPanel m_panel15;
		private AdvancedComboBox m_comboBox16;
		private AdvancedLabel m_label63;
		private NumericUpDownEx m_numeric35;
		/// <summary>
		/// The only control whose colors this code changes at run time:
		/// OnColorSchemaActiveColorChanged resets its selection colors. Its rows use the text,
		/// combo and two checkbox columns declared below.
		/// </summary>
		private DataGridView m_databaseList;
		private DataGridViewTextBoxColumn columnName;
		private DataGridViewComboBoxColumn columnShortcut;
		private DataGridViewCheckBoxColumn columnVisibleInPriteza;
		private DataGridViewCheckBoxColumn columnVisibleInConsultationMode;
		private SeparatedGroupBox m_groupBox22;
		private AdvancedLabel m_label64;
		private NumericUpDownEx m_numeric36;
		private AdvancedCheckBox m_checkBox26;
		private AdvancedButton m_button13;
		private AdvancedTextBox textBoxProjectsPath;
		private AdvancedLabel m_label65;
		private AdvancedLabel m_label66;
		private AdvancedButton m_button14;
		private AdvancedButton m_button15;
		private AdvancedCheckBox chkUseBumpedBorders;
		private AdvancedCheckBox chkFitViewpointToMaxView;
		private AdvancedCheckBox chkAddCheckedViewpointsToNavigationPanel;
		private AdvancedCheckBox chk3DTiles;
		private AdvancedLabel m_label67;
		private NumericUpDownEx nudWindowDepth;
		private AdvancedButton m_button16;
		private AdvancedCheckBox cbWindowSill;
		private PreferencesTilingControl m_tilingControl;
		private SeparatedGroupBox m_groupBox23;
		private AdvancedButton m_button17;
		private NumericUpDownEx m_numeric38;
		private NumericUpDownEx m_numeric39;
		private NumericUpDownEx m_numeric40;
		private NumericUpDownEx m_numeric41;
		private NumericUpDownEx m_numeric42;
		private NumericUpDownEx m_numeric43;
		private AdvancedLabel m_label68;
		private AdvancedLabel m_label69;
		private AdvancedLabel m_label70;
		private AdvancedPanel m_panel16;
		private NumericUpDownEx m_numeric44;
		private AdvancedCheckBox m_checkBox32;
		private AdvancedLabel m_label71;
		private NumericUpDownEx m_numeric45;
		private AdvancedLabel m_label72;
		private AdvancedCheckBox m_checkBox33;
		private AdvancedCheckBox m_checkBox34;
		private NumericUpDownEx m_numeric46;
		private System.Windows.Forms.Label m_label73;
		private PreferencesOutputControl m_outputControl;
		private PreferencesAdvancedControl m_advancedControl;
		/// <summary>
		/// True only while OnLoad runs UpdateOutputDevices, so other code can tell changes made
		/// during loading from changes made by the user.
		/// </summary>
		private bool m_insideOnLoad;
		/// <summary>
		/// Backing field for DoReset; it starts false.
		/// </summary>
		private bool m_bReset;
		private Priteza.Framework.Unit.MeasurementSystem m_measurementSystem;
		private Priteza.Framework.Unit m_unit;
		/// <summary>
		/// Plain fields, separate from the proxy and update-server controls. Until something
		/// assigns them they hold defaults: false for the flags, null for the strings, 0 for the
		/// ports.
		/// </summary>
		private bool initialUseCustomProxy;
		private string initialProxyHost;
		private int initialProxyPort;
		private string initialProxyUserName;
		private string initialProxyPassword;
		private bool initialUseNetworkUpdateServer;
		private string initialNetworkServerAddress;
		private int initialNetworkServerPort;
		private ContextMenuStrip m_contextMenu;
		#endregion

		# region instance variables
		/// <summary>
		/// Gets or sets the index of the tab.
		/// </summary>
		/// <value>
		/// The index of the tab.
		/// </value>
		public int TabIndex { get; set; } = -1;
		/// <summary>
		/// The list reference is readonly, but its contents can still change; it starts empty.
		/// </summary>
		private readonly List<string> m_colorSets = new List<string>();
		/// <summary>
		/// Public readonly instance fields rather than constants, so each form carries its own copy
		/// and the values are fixed once the form is constructed.
		/// </summary>
		public readonly string DEFAULT_THEME_KEY = "Default";
		public readonly string DARK_THEME_KEY = "Dark";
		public readonly string GRAY_THEME_KEY = "Gray";

		private bool m_alreadyUpdated = true;
		
		/// <summary>
		/// Starts empty. With Dictionary, Add throws on a duplicate DatabaseTypes key, while
		/// indexer assignment replaces the existing name.
		/// </summary>
		private Dictionary<DatabaseTypes, string> m_databaseNamesByTypesMap = new Dictionary<DatabaseTypes, string>();

		/// <summary>
		/// Used to prevent unwanted color control events.
		/// </summary>
		private bool m_automaticSetOfColor = true;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public PreferencesForm()
		{
			// Must run first: the event handlers subscribed below touch controls such as
			// m_databaseList, which exist only after this call.
			InitializeComponent();

			// The handler is not invoked here, only registered, so the grid's selection colors
			// change at the next ActiveColorChanged and not at construction.
			ColorSchema.ActiveColorChanged += OnColorSchemaActiveColorChanged;

			// Registers the language handler on the shared UI manager, so each ChangeLanguageEvent
			// it raises reaches this form.
			Get.UIManager.ChangeLanguageEvent += OnUIManagerChangeLanguage;

			this.ChangeOpacityOnHide = true;
		}

		/// <summary>
		/// On the ui manager change language.
		/// </summary>
		private void OnUIManagerChangeLanguage()
		{
			// Re-applies the localized texts each time the UI manager reports a language change.
			UpdateLocalizedTexts();
		}

		/// <summary>
		/// Handles the ActiveColorChanged event of the ColorSchema control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnColorSchemaActiveColorChanged(object sender, EventArgs e)
		{
			// Combines the active control color with the form's own BackColor at 0.5 opacity, so
			// the selection tint is derived from the current back color and not used at full
			// strength.
			Color selCol = ColorSchema.GetActiveControlColorWithOpacity(BackColor, 0.5f);

			// All three styles are set because in a DataGridView, RowsDefaultCellStyle takes
			// precedence over DefaultCellStyle for row cells, and row headers take their colors
			// from RowHeadersDefaultCellStyle. Setting only one would leave some selected parts in
			// their old color.
			m_databaseList.DefaultCellStyle.SelectionBackColor = selCol;
			m_databaseList.RowHeadersDefaultCellStyle.SelectionBackColor = selCol;
			m_databaseList.RowsDefaultCellStyle.SelectionBackColor = selCol;
		}

		#region instance methods
		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad raises the Load event, so Load subscribers run before the output devices
			// are refreshed below.
			base.OnLoad(e);

			try
			{
				// Set before the refresh so any handler triggered by UpdateOutputDevices sees that
				// loading is in progress.
				m_insideOnLoad = true;

				UpdateOutputDevices(true);
			}
			finally
			{
				// Clearing the flag in finally means an exception from UpdateOutputDevices cannot
				// leave the form marked as still loading.
				m_insideOnLoad = false;
			}
		}


		/// <summary>
		/// Lets a caller open the dialog directly on the updates page instead of the tab chosen
		/// elsewhere.
		/// </summary>
		public void SetSelectedUpdateSettingsTapPage()
		{
			// Assigning SelectedTab switches the visible page of the main tab control;
			// m_updatesTabPage must be one of its pages for the switch to take effect.
			m_tabPages.SelectedTab = m_updatesTabPage;

		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="PreferencesForm"/> does the reset
		/// of preferences.
		/// </summary>
		/// <value>
		///   <c>true</c> if reset; otherwise, <c>false</c>.
		/// </value>
		public bool DoReset
		{
			// Since m_bReset starts false, DoReset reports false until code in the form sets the
			// field.
			get
			{
				// Read-only to callers. OK sets it when another language was chosen, and the caller
				// checks it after the dialog closes to decide whether to reset the language.
				return m_bReset;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is null when no container-owned components were created; the check skips
			// the call in that case, and also skips it on the finalizer path, where disposing is
			// false.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Called on both paths so the base dialog can release its own resources and child
			// controls, whatever happened to components.
			base.Dispose(disposing);
		}
		#endregion
	}
}
