using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.ConstructionProperties;

namespace Priteza.MiroTo.Preferences
{
    partial class PreferencesForm
    {
        private AdvancedTextBox adressBox;
        private AdvancedTextBox companyBox;
        private AdvancedTextBox customerIDBox;
        private AdvancedTextBox emailAdressBox;
        private AdvancedTextBox nameBox;
        private AdvancedTextBox textBoxCustomOutputPictureFolder;
        private AdvancedTextBox txtNetworkServerAddress;
        private AdvancedTextBox txtNetworkServerSSPIWindowsUserLogin;
        private AdvancedTextBox txtNetworkServerSSPIWindowsUserPassword;
        private AdvancedTextBox txtProxyAddress;
        private AdvancedTextBox txtProxyPassword;
        private AdvancedTextBox txtProxyUserName;
        private AdvancedCheckBox bgCheckbox;
        private AdvancedCheckBox cb3DCatalogSynchronizationSaniPrices;
        private AdvancedCheckBox cb3DCatalogSynchronizationTilePrices;
        private AdvancedCheckBox cbAnimateCameraDuringViewpointsChange;
        private AdvancedCheckBox cbDoorSill;
        private AdvancedCheckBox cbDoorTop;
        private AdvancedCheckBox cbEnableSplineAnimation;
        private AdvancedCheckBox cbHideWallsDuringAnimation;
        private AdvancedCheckBox cbMailNotification;
        private AdvancedCheckBox cbMirrorSanitaryGeometryWhileRoomFlip;
        private AdvancedCheckBox cbNetworkCheckUpdates;
        private AdvancedCheckBox cbNetworkServerEnableSSPI;
        private AdvancedCheckBox cbShowBasePlane;
        private AdvancedCheckBox cbShowTooltips;
        private AdvancedCheckBox cbUseCustomProxy;
        private AdvancedCheckBox cbUseNetworkServer;
        private AdvancedCheckBox cbUseRandomViewpointOrder;
        private AdvancedCheckBox checkBoxBathIsImmured;
        private AdvancedCheckBox checkBoxCustomOutputPictureFolder;
        private AdvancedCheckBox checkboxRecoverInfo;
        private AdvancedCheckBox checkboxSaveObjectGeometry;
        private AdvancedCheckBox checkboxSaveTilePictures;
        private AdvancedCheckBox chkChangesBetweenUpdates;
        private AdvancedCheckBox chkFullScreen;
        private AdvancedCheckBox chkFullScreenOnlyTiles;
        private AdvancedCheckBox CreateFootSpaceForBathCheckBox;
        private AdvancedCheckBox CreateLedLightForBathCheckBox;
        private AdvancedCheckBox downloadTileMapsOnDemandCheckBox;
        private AdvancedCheckBox mvCheckbox;
        private AdvancedCheckBox RoofBevelDepth2MProjectionLineEnabledCheckBox;
        private AdvancedCheckBox showStartupScreenBox;
        private AdvancedCheckBox WallTileViewProjectionLineEnabledCheckBox;
        private AdvancedRadioButton fullRecoveryRadioButton;
        private AdvancedRadioButton radioButtonShapeTypeAngular;
        private AdvancedRadioButton radioButtonShapeTypeRound;
        private AdvancedRadioButton rbShowMenuBar;
        private AdvancedRadioButton recoveryPeriodRadioButton;
        private AdvancedComboBox cbNetworkServerProtocol;
        private AdvancedComboBox cbSideBrowserProfiles;
        private AdvancedComboBox cmbUpdatesAutoApply;
        private AdvancedComboBox cmbUpdatesCheckHour;
        private AdvancedComboBox cmbUpdatesCheckMode;
        private AdvancedComboBox doorOpeningDirectionList;
        private AdvancedComboBox periodBox;
        private AdvancedComboBox visualizationModeBox;
        private ColorBox bgColor;
        private ColorBox mvkColor;
        private AdvancedButton buttonBrouseCustomOutputPictureFolder;
        private SeparatedGroupBox gbLocalSourceDBPath;
        private AdvancedPanel panelSideBrowserProfilesSettings;
        private AdvancedPanel pnFullScreen;
        private AdvancedLabel lblWallTileViewProjectionLineHeight;
        private AdvancedLabel lblName;
        private AdvancedLabel lblCompany;
        private AdvancedLabel lblAddress;
        private AdvancedLabel lblEmailAddress;
        private AdvancedLabel lblCustomerID;
        private AdvancedLabel lblSideThickness;
        private PictureBox logoPicutreBox;
        private CustomTrackBar Navigation_trackBar;
        private NumericUpDownEx nudBathtubFootSpaceDepth;
        private NumericUpDownEx nudBathtubFootSpaceHeight;
        private NumericUpDownEx nudChannelSideThickness;
        private NumericUpDownEx nudChannelThickness;
        private NumericUpDownEx nudChannelWidth;
        private NumericUpDownEx nudColumnHeight;
        private NumericUpDownEx nudColumnThickness;
        private NumericUpDownEx nudColumnWidth;
        private NumericUpDownEx nudConstructionBlockHeight;
        private NumericUpDownEx nudConstructionBlockThickness;
        private NumericUpDownEx nudConstructionBlockWidth;
        private NumericUpDownEx nudCornerHeight;
        private NumericUpDownEx nudCornerThickness;
        private NumericUpDownEx nudCornerWidth;
        private NumericUpDownEx nudCounterTopHeight;
        private NumericUpDownEx nudCounterTopThickness;
        private NumericUpDownEx nudCounterTopWidth;
        private NumericUpDownEx nudDefaultCameraViewAngle;
        private NumericUpDownEx nudDefaultCenterViewpointHeight;
        private NumericUpDownEx nudDoorHeight;
        private NumericUpDownEx nudDoorMountingHeight;
        private NumericUpDownEx nudDoorWidth;
        private NumericUpDownEx nudFreeMuralHeight;
        private NumericUpDownEx nudHollowHeight;
        private NumericUpDownEx nudHollowWidth;
        private NumericUpDownEx nudIndoorDoorHeight;
        private NumericUpDownEx nudIndoorDoorMountingHeight;
        private NumericUpDownEx nudIndoorDoorWidth;
        private NumericUpDownEx nudIndoorOpeningDepth;
        private NumericUpDownEx nudIndoorOpeningHeight;
        private NumericUpDownEx nudIndoorOpeningMountingHeight;
        private NumericUpDownEx nudIndoorOpeningWidth;
        private NumericUpDownEx nudIndoorWindowHeight;
        private NumericUpDownEx nudIndoorWindowMountingHeight;
        private NumericUpDownEx nudIndoorWindowWidth;
        private NumericUpDownEx nudNetworkServerPort;
        private NumericUpDownEx nudProxyPort;
        private NumericUpDownEx nudSeparateWallHeight;
        private NumericUpDownEx nudSeparateWallThickness;
        private NumericUpDownEx nudSeparateWallWidth;
        private NumericUpDownEx nudWallHeight;
        private NumericUpDownEx nudWallThickness;
        private NumericUpDownEx nudWallTileViewProjectionLineHeight;
        private NumericUpDownEx nudWashbasinMountingHeightCorrection;
        private NumericUpDownEx nudWindowHeight;
        private NumericUpDownEx nudWindowMountingHeight;
        private NumericUpDownEx nudWindowSill;
        private NumericUpDownEx nudWindowWidth;
        private NumericUpDownEx numericBathtubImmureEnlargeSize;
        private NumericUpDownEx numericBathtubImmureSegmentLength;
        private NumericUpDownEx numericCountObjectToShowPerPage;
        private NumericUpDownEx proportionsBox;
        private NumericUpDownEx recoverTimeMinutesBox;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tabPages = new AdvancedTabControl();
            this.m_tabPage1 = new TabPage();
            this.m_tabPage2 = new TabPage();
            this.m_tabPage3 = new TabPage();
            this.m_tabPage4 = new TabPage();
            this.m_panel1 = new AdvancedPanel();
            this.m_label1 = new AdvancedLabel();
            this.languageBox = new AdvancedComboBox();
            this.measurementSystemBox = new AdvancedComboBox();
            this.m_label2 = new AdvancedLabel();
            this.m_label3 = new AdvancedLabel();
            this.currencyBox = new AdvancedComboBox();
            this.m_button1 = new AdvancedButton();
            this.m_button2 = new AdvancedButton();
            this.m_button3 = new AdvancedButton();
            this.m_button4 = new AdvancedButton();
            this.m_button5 = new AdvancedButton();
            this.m_button6 = new AdvancedButton();
            this.m_checkBox1 = new AdvancedCheckBox();
            this.m_checkBox2 = new AdvancedCheckBox();
            this.m_checkBox3 = new AdvancedCheckBox();
            this.m_radioButton1 = new AdvancedRadioButton();
            this.m_radioButton2 = new AdvancedRadioButton();
            this.m_label4 = new AdvancedLabel();
            this.m_label5 = new AdvancedLabel();
            this.m_textBox1 = new AdvancedTextBox();
            this.m_label6 = new AdvancedLabel();
            this.m_textBox2 = new AdvancedTextBox();
            this.m_textBox3 = new AdvancedTextBox();
            this.m_label7 = new AdvancedLabel();
            this.m_colorBox1 = new ColorBox();
            this.m_button7 = new AdvancedButton();
            this.m_pictureBox1 = new PictureBox();
            this.m_groupBox1 = new SeparatedGroupBox();
            this.m_label8 = new AdvancedLabel();
            this.m_label9 = new AdvancedLabel();
            this.m_label10 = new AdvancedLabel();
            this.m_label11 = new AdvancedLabel();
            this.m_numeric1 = new NumericUpDownEx();
            this.m_numeric2 = new NumericUpDownEx();
            this.m_numeric3 = new NumericUpDownEx();
            this.m_numeric4 = new NumericUpDownEx();
            this.m_groupBox2 = new SeparatedGroupBox();
            this.m_panel2 = new AdvancedPanel();
            this.m_panel3 = new AdvancedPanel();
            this.m_panel4 = new AdvancedPanel();
            this.m_panel5 = new AdvancedPanel();
            this.m_tabPage5 = new TabPage();
            this.m_panel6 = new AdvancedPanel();
            this.m_tabControl2 = new AdvancedTabControl();
            this.m_tabPage6 = new TabPage();
            this.m_tabPage7 = new TabPage();
            this.m_checkBox4 = new AdvancedCheckBox();
            this.m_panel7 = new AdvancedPanel();
            this.m_panel8 = new AdvancedPanel();
            this.m_groupBox3 = new SeparatedGroupBox();
            this.m_groupBox4 = new SeparatedGroupBox();
            this.m_label12 = new AdvancedLabel();
            this.m_label13 = new AdvancedLabel();
            this.m_numeric5 = new NumericUpDownEx();
            this.m_label14 = new AdvancedLabel();
            this.m_label15 = new AdvancedLabel();
            this.m_comboBox4 = new AdvancedComboBox();
            this.m_label16 = new AdvancedLabel();
            this.m_numeric6 = new NumericUpDownEx();
            this.m_numeric7 = new NumericUpDownEx();
            this.m_numeric8 = new NumericUpDownEx();
            this.m_groupBox5 = new SeparatedGroupBox();
            this.m_numeric9 = new NumericUpDownEx();
            this.m_numeric10 = new NumericUpDownEx();
            this.m_label17 = new AdvancedLabel();
            this.m_label18 = new AdvancedLabel();
            this.m_label19 = new AdvancedLabel();
            this.m_label20 = new AdvancedLabel();
            this.m_numeric11 = new NumericUpDownEx();
            this.m_numeric12 = new NumericUpDownEx();
            this.m_label21 = new AdvancedLabel();
            this.m_advancedPictureBox1 = new AdvancedPictureBox();
            this.m_advancedPictureBox2 = new AdvancedPictureBox();
            this.m_textBox4 = new AdvancedTextBox();
            this.m_label22 = new AdvancedLabel();
            this.m_tabPage8 = new TabPage();
            this.m_groupBox6 = new SeparatedGroupBox();
            this.m_label23 = new AdvancedLabel();
            this.m_numeric13 = new NumericUpDownEx();
            this.m_checkBox5 = new AdvancedCheckBox();
            this.m_checkBox6 = new AdvancedCheckBox();
            this.m_panel9 = new AdvancedPanel();
            this.m_checkBox7 = new AdvancedCheckBox();
            this.m_checkBox8 = new AdvancedCheckBox();
            this.m_groupBox7 = new SeparatedGroupBox();
            this.m_updatesTabPage = new TabPage();
            this.m_panel10 = new AdvancedPanel();
            this.m_groupBox8 = new SeparatedGroupBox();
            this.m_numeric14 = new NumericUpDownEx();
            this.m_textBox5 = new AdvancedTextBox();
            this.m_checkBox9 = new AdvancedCheckBox();
            this.m_label24 = new AdvancedLabel();
            this.m_label25 = new AdvancedLabel();
            this.m_label26 = new AdvancedLabel();
            this.m_groupBox9 = new SeparatedGroupBox();
            this.m_textBox6 = new AdvancedTextBox();
            this.m_numeric15 = new NumericUpDownEx();
            this.m_textBox7 = new AdvancedTextBox();
            this.m_textBox8 = new AdvancedTextBox();
            this.m_textBox9 = new AdvancedTextBox();
            this.m_textBox10 = new AdvancedTextBox();
            this.m_checkBox10 = new AdvancedCheckBox();
            this.m_label27 = new AdvancedLabel();
            this.m_label28 = new AdvancedLabel();
            this.m_label29 = new AdvancedLabel();
            this.m_label30 = new AdvancedLabel();
            this.m_label31 = new AdvancedLabel();
            this.m_label32 = new AdvancedLabel();
            this.m_label33 = new AdvancedLabel();
            this.m_comboBox5 = new AdvancedComboBox();
            this.m_button8 = new AdvancedButton();
            this.m_textBox11 = new AdvancedTextBox();
            this.m_label34 = new AdvancedLabel();
            this.m_label35 = new AdvancedLabel();
            this.m_numeric16 = new NumericUpDownEx();
            this.m_numeric17 = new NumericUpDownEx();
            this.m_comboBox6 = new AdvancedComboBox();
            this.m_comboBox7 = new AdvancedComboBox();
            this.m_label36 = new AdvancedLabel();
            this.m_tabPage9 = new TabPage();
            this.m_panel11 = new AdvancedPanel();
            this.m_groupBox10 = new SeparatedGroupBox();
            this.comboBoxAntialiazing = new AdvancedComboBox();
            this.m_label37 = new AdvancedLabel();
            this.cbImageQuality = new AdvancedComboBox();
            this.m_groupBox11 = new SeparatedGroupBox();
            this.m_checkBox11 = new AdvancedCheckBox();
            this.m_checkBox12 = new AdvancedCheckBox();
            this.m_checkBox13 = new AdvancedCheckBox();
            this.m_checkBox14 = new AdvancedCheckBox();
            this.m_checkBox15 = new AdvancedCheckBox();
            this.m_label38 = new AdvancedLabel();
            this.comboBoxSkies = new AdvancedComboBox();
            this.themeBox = new AdvancedComboBox();
            this.m_checkBox16 = new AdvancedCheckBox();
            this.m_tabPage10 = new TabPage();
            this.m_groupBox12 = new SeparatedGroupBox();
            this.m_radioButton3 = new AdvancedRadioButton();
            this.m_radioButton4 = new AdvancedRadioButton();
            this.m_checkBox17 = new AdvancedCheckBox();
            this.m_numeric18 = new NumericUpDownEx();
            this.m_numeric19 = new NumericUpDownEx();
            this.m_label39 = new AdvancedLabel();
            this.m_label40 = new AdvancedLabel();
            this.m_textBox12 = new AdvancedTextBox();
            this.m_label41 = new AdvancedLabel();
            this.m_tabPage11 = new TabPage();
            this.m_panel12 = new AdvancedPanel();
            this.m_groupBox13 = new SeparatedGroupBox();
            this.m_label42 = new AdvancedLabel();
            this.m_label43 = new AdvancedLabel();
            this.m_trackBar1 = new CustomTrackBar();
            this.m_label44 = new AdvancedLabel();
            this.m_checkBox18 = new AdvancedCheckBox();
            this.m_checkBox19 = new AdvancedCheckBox();
            this.m_checkBox20 = new AdvancedCheckBox();
            this.m_checkBox21 = new AdvancedCheckBox();
            this.m_groupBox14 = new SeparatedGroupBox();
            this.m_label45 = new AdvancedLabel();
            this.m_label46 = new AdvancedLabel();
            this.m_numeric20 = new NumericUpDownEx();
            this.m_label47 = new AdvancedLabel();
            this.m_numeric21 = new NumericUpDownEx();
            this.m_label48 = new AdvancedLabel();
            this.cbDefaultViewType = new AdvancedComboBox();
            this.m_label49 = new AdvancedLabel();
            this.lbxMenuButtons = new AdvancedCheckedListBox();
            this.lbxFavoriteViewpoints = new AdvancedCheckedListBox();
            this.m_button9 = new AdvancedButton();
            this.m_button10 = new AdvancedButton();
            this.m_button11 = new AdvancedButton();
            this.m_button12 = new AdvancedButton();
            this.m_tabPage12 = new TabPage();
            this.m_panel13 = new AdvancedPanel();
            this.wallMaterialsControl = new BuildingMaterialPropertiesControl();
            this.muralMaterialsControl = new BuildingMaterialPropertiesControl();
            this.m_groupBox15 = new SeparatedGroupBox();
            this.m_numeric22 = new NumericUpDownEx();
            this.m_label50 = new AdvancedLabel();
            this.m_numeric23 = new NumericUpDownEx();
            this.m_numeric24 = new NumericUpDownEx();
            this.m_numeric25 = new NumericUpDownEx();
            this.m_label51 = new AdvancedLabel();
            this.m_numeric26 = new NumericUpDownEx();
            this.m_numeric27 = new NumericUpDownEx();
            this.m_numeric28 = new NumericUpDownEx();
            this.m_label52 = new AdvancedLabel();
            this.m_numeric29 = new NumericUpDownEx();
            this.m_numeric30 = new NumericUpDownEx();
            this.m_numeric31 = new NumericUpDownEx();
            this.m_label53 = new AdvancedLabel();
            this.m_label54 = new AdvancedLabel();
            this.m_label55 = new AdvancedLabel();
            this.m_numeric32 = new NumericUpDownEx();
            this.m_numeric33 = new NumericUpDownEx();
            this.m_label56 = new AdvancedLabel();
            this.m_numeric34 = new NumericUpDownEx();
            this.m_label57 = new AdvancedLabel();
            this.m_groupBox16 = new SeparatedGroupBox();
            this.m_groupBox17 = new SeparatedGroupBox();
            this.m_groupBox18 = new SeparatedGroupBox();
            this.m_checkBox22 = new AdvancedCheckBox();
            this.m_groupBox19 = new SeparatedGroupBox();
            this.m_checkBox23 = new AdvancedCheckBox();
            this.m_checkBox24 = new AdvancedCheckBox();
            this.m_groupBox20 = new SeparatedGroupBox();
            this.m_label58 = new AdvancedLabel();
            this.m_label59 = new AdvancedLabel();
            this.m_comboBox13 = new AdvancedComboBox();
            this.m_comboBox14 = new AdvancedComboBox();
            this.m_comboBox15 = new AdvancedComboBox();
            this.m_label60 = new AdvancedLabel();
            this.m_label61 = new AdvancedLabel();
            this.m_label62 = new AdvancedLabel();
            this.m_tabPage13 = new TabPage();
            this.m_phototuningControl = new PreferencesPhototuningControl();
            this.m_checkBox25 = new AdvancedCheckBox();
            this.m_groupBox21 = new SeparatedGroupBox();
            this.m_numericOpenVRInitialRotation = new NumericUpDownEx();
            this.m_labelOpenVRInitialRotation = new AdvancedLabel();
            this.m_tabPage14 = new TabPage();
            this.m_tabPage15 = new TabPage();
            this.m_tabPage16 = new TabPage();
            this.m_panel14 = new AdvancedPanel();
            this.m_panel15 = new AdvancedPanel();
            this.m_comboBox16 = new AdvancedComboBox();
            this.m_label63 = new AdvancedLabel();
            this.m_numeric35 = new NumericUpDownEx();
            this.m_databaseList = new DataGridView();
            this.columnName = new DataGridViewTextBoxColumn();
            this.columnShortcut = new DataGridViewComboBoxColumn();
            this.columnVisibleInPriteza = new DataGridViewCheckBoxColumn();
            this.columnVisibleInConsultationMode = new DataGridViewCheckBoxColumn();
            this.m_groupBox22 = new SeparatedGroupBox();
            this.m_label64 = new AdvancedLabel();
            this.m_numeric36 = new NumericUpDownEx();
            this.m_checkBox26 = new AdvancedCheckBox();
            this.m_button13 = new AdvancedButton();
            this.textBoxProjectsPath = new AdvancedTextBox();
            this.m_label65 = new AdvancedLabel();
            this.m_label66 = new AdvancedLabel();
            this.m_button14 = new AdvancedButton();
            this.m_button15 = new AdvancedButton();
            this.chkUseBumpedBorders = new AdvancedCheckBox();
            this.chkFitViewpointToMaxView = new AdvancedCheckBox();
            this.chkAddCheckedViewpointsToNavigationPanel = new AdvancedCheckBox();
            this.chk3DTiles = new AdvancedCheckBox();
            this.m_label67 = new AdvancedLabel();
            this.nudWindowDepth = new NumericUpDownEx();
            this.m_button16 = new AdvancedButton();
            this.cbWindowSill = new AdvancedCheckBox();
            this.m_tilingControl = new PreferencesTilingControl();
            this.m_groupBox23 = new SeparatedGroupBox();
            this.m_button17 = new AdvancedButton();
            this.m_numeric38 = new NumericUpDownEx();
            this.m_numeric39 = new NumericUpDownEx();
            this.m_numeric40 = new NumericUpDownEx();
            this.m_numeric41 = new NumericUpDownEx();
            this.m_numeric42 = new NumericUpDownEx();
            this.m_numeric43 = new NumericUpDownEx();
            this.m_label68 = new AdvancedLabel();
            this.m_label69 = new AdvancedLabel();
            this.m_label70 = new AdvancedLabel();
            this.m_panel16 = new AdvancedPanel();
            this.m_numeric44 = new NumericUpDownEx();
            this.m_checkBox32 = new AdvancedCheckBox();
            this.m_label71 = new AdvancedLabel();
            this.m_numeric45 = new NumericUpDownEx();
            this.m_label72 = new AdvancedLabel();
            this.m_checkBox33 = new AdvancedCheckBox();
            this.m_checkBox34 = new AdvancedCheckBox();
            this.m_numeric46 = new NumericUpDownEx();
            this.m_label73 = new System.Windows.Forms.Label();
            this.m_outputControl = new PreferencesOutputControl();
            this.m_advancedControl = new PreferencesAdvancedControl();
            this.adressBox = new AdvancedTextBox();
            this.companyBox = new AdvancedTextBox();
            this.customerIDBox = new AdvancedTextBox();
            this.emailAdressBox = new AdvancedTextBox();
            this.nameBox = new AdvancedTextBox();
            this.textBoxCustomOutputPictureFolder = new AdvancedTextBox();
            this.txtNetworkServerAddress = new AdvancedTextBox();
            this.txtNetworkServerSSPIWindowsUserLogin = new AdvancedTextBox();
            this.txtNetworkServerSSPIWindowsUserPassword = new AdvancedTextBox();
            this.txtProxyAddress = new AdvancedTextBox();
            this.txtProxyPassword = new AdvancedTextBox();
            this.txtProxyUserName = new AdvancedTextBox();
            this.bgCheckbox = new AdvancedCheckBox();
            this.cb3DCatalogSynchronizationSaniPrices = new AdvancedCheckBox();
            this.cb3DCatalogSynchronizationTilePrices = new AdvancedCheckBox();
            this.cbAnimateCameraDuringViewpointsChange = new AdvancedCheckBox();
            this.cbDoorSill = new AdvancedCheckBox();
            this.cbDoorTop = new AdvancedCheckBox();
            this.cbEnableSplineAnimation = new AdvancedCheckBox();
            this.cbHideWallsDuringAnimation = new AdvancedCheckBox();
            this.cbMailNotification = new AdvancedCheckBox();
            this.cbMirrorSanitaryGeometryWhileRoomFlip = new AdvancedCheckBox();
            this.cbNetworkCheckUpdates = new AdvancedCheckBox();
            this.cbNetworkServerEnableSSPI = new AdvancedCheckBox();
            this.cbShowBasePlane = new AdvancedCheckBox();
            this.cbShowTooltips = new AdvancedCheckBox();
            this.cbUseCustomProxy = new AdvancedCheckBox();
            this.cbUseNetworkServer = new AdvancedCheckBox();
            this.cbUseRandomViewpointOrder = new AdvancedCheckBox();
            this.checkBoxBathIsImmured = new AdvancedCheckBox();
            this.checkBoxCustomOutputPictureFolder = new AdvancedCheckBox();
            this.checkboxRecoverInfo = new AdvancedCheckBox();
            this.checkboxSaveObjectGeometry = new AdvancedCheckBox();
            this.checkboxSaveTilePictures = new AdvancedCheckBox();
            this.chkChangesBetweenUpdates = new AdvancedCheckBox();
            this.chkFullScreen = new AdvancedCheckBox();
            this.chkFullScreenOnlyTiles = new AdvancedCheckBox();
            this.CreateFootSpaceForBathCheckBox = new AdvancedCheckBox();
            this.CreateLedLightForBathCheckBox = new AdvancedCheckBox();
            this.downloadTileMapsOnDemandCheckBox = new AdvancedCheckBox();
            this.mvCheckbox = new AdvancedCheckBox();
            this.RoofBevelDepth2MProjectionLineEnabledCheckBox = new AdvancedCheckBox();
            this.showStartupScreenBox = new AdvancedCheckBox();
            this.WallTileViewProjectionLineEnabledCheckBox = new AdvancedCheckBox();
            this.fullRecoveryRadioButton = new AdvancedRadioButton();
            this.radioButtonShapeTypeAngular = new AdvancedRadioButton();
            this.radioButtonShapeTypeRound = new AdvancedRadioButton();
            this.rbShowMenuBar = new AdvancedRadioButton();
            this.recoveryPeriodRadioButton = new AdvancedRadioButton();
            this.cbNetworkServerProtocol = new AdvancedComboBox();
            this.cbSideBrowserProfiles = new AdvancedComboBox();
            this.cmbUpdatesAutoApply = new AdvancedComboBox();
            this.cmbUpdatesCheckHour = new AdvancedComboBox();
            this.cmbUpdatesCheckMode = new AdvancedComboBox();
            this.doorOpeningDirectionList = new AdvancedComboBox();
            this.periodBox = new AdvancedComboBox();
            this.visualizationModeBox = new AdvancedComboBox();
            this.bgColor = new ColorBox();
            this.mvkColor = new ColorBox();
            this.buttonBrouseCustomOutputPictureFolder = new AdvancedButton();
            this.gbLocalSourceDBPath = new SeparatedGroupBox();
            this.panelSideBrowserProfilesSettings = new AdvancedPanel();
            this.pnFullScreen = new AdvancedPanel();
            this.lblWallTileViewProjectionLineHeight = new AdvancedLabel();
            this.lblName = new AdvancedLabel();
            this.lblCompany = new AdvancedLabel();
            this.lblAddress = new AdvancedLabel();
            this.lblEmailAddress = new AdvancedLabel();
            this.lblCustomerID = new AdvancedLabel();
            this.lblSideThickness = new AdvancedLabel();
            this.logoPicutreBox = new PictureBox();
            this.Navigation_trackBar = new CustomTrackBar();
            this.nudBathtubFootSpaceDepth = new NumericUpDownEx();
            this.nudBathtubFootSpaceHeight = new NumericUpDownEx();
            this.nudChannelSideThickness = new NumericUpDownEx();
            this.nudChannelThickness = new NumericUpDownEx();
            this.nudChannelWidth = new NumericUpDownEx();
            this.nudColumnHeight = new NumericUpDownEx();
            this.nudColumnThickness = new NumericUpDownEx();
            this.nudColumnWidth = new NumericUpDownEx();
            this.nudConstructionBlockHeight = new NumericUpDownEx();
            this.nudConstructionBlockThickness = new NumericUpDownEx();
            this.nudConstructionBlockWidth = new NumericUpDownEx();
            this.nudCornerHeight = new NumericUpDownEx();
            this.nudCornerThickness = new NumericUpDownEx();
            this.nudCornerWidth = new NumericUpDownEx();
            this.nudCounterTopHeight = new NumericUpDownEx();
            this.nudCounterTopThickness = new NumericUpDownEx();
            this.nudCounterTopWidth = new NumericUpDownEx();
            this.nudDefaultCameraViewAngle = new NumericUpDownEx();
            this.nudDefaultCenterViewpointHeight = new NumericUpDownEx();
            this.nudDoorHeight = new NumericUpDownEx();
            this.nudDoorMountingHeight = new NumericUpDownEx();
            this.nudDoorWidth = new NumericUpDownEx();
            this.nudFreeMuralHeight = new NumericUpDownEx();
            this.nudHollowHeight = new NumericUpDownEx();
            this.nudHollowWidth = new NumericUpDownEx();
            this.nudIndoorDoorHeight = new NumericUpDownEx();
            this.nudIndoorDoorMountingHeight = new NumericUpDownEx();
            this.nudIndoorDoorWidth = new NumericUpDownEx();
            this.nudIndoorOpeningDepth = new NumericUpDownEx();
            this.nudIndoorOpeningHeight = new NumericUpDownEx();
            this.nudIndoorOpeningMountingHeight = new NumericUpDownEx();
            this.nudIndoorOpeningWidth = new NumericUpDownEx();
            this.nudIndoorWindowHeight = new NumericUpDownEx();
            this.nudIndoorWindowMountingHeight = new NumericUpDownEx();
            this.nudIndoorWindowWidth = new NumericUpDownEx();
            this.nudNetworkServerPort = new NumericUpDownEx();
            this.nudProxyPort = new NumericUpDownEx();
            this.nudSeparateWallHeight = new NumericUpDownEx();
            this.nudSeparateWallThickness = new NumericUpDownEx();
            this.nudSeparateWallWidth = new NumericUpDownEx();
            this.nudWallHeight = new NumericUpDownEx();
            this.nudWallThickness = new NumericUpDownEx();
            this.nudWallTileViewProjectionLineHeight = new NumericUpDownEx();
            this.nudWashbasinMountingHeightCorrection = new NumericUpDownEx();
            this.nudWindowHeight = new NumericUpDownEx();
            this.nudWindowMountingHeight = new NumericUpDownEx();
            this.nudWindowSill = new NumericUpDownEx();
            this.nudWindowWidth = new NumericUpDownEx();
            this.numericBathtubImmureEnlargeSize = new NumericUpDownEx();
            this.numericBathtubImmureSegmentLength = new NumericUpDownEx();
            this.numericCountObjectToShowPerPage = new NumericUpDownEx();
            this.proportionsBox = new NumericUpDownEx();
            this.recoverTimeMinutesBox = new NumericUpDownEx();
            this.SuspendLayout();
            // 
            // m_tabPages
            // 
            this.m_tabPages.Controls.AddRange(new Control[] { this.m_tabPage1, this.m_tabPage2, this.m_tabPage3, this.m_tabPage4, this.m_tabPage5, this.m_tabPage8, this.m_updatesTabPage, this.m_tabPage9, this.m_tabPage10, this.m_tabPage11, this.m_tabPage12, this.m_tabPage13, this.m_tabPage14, this.m_tabPage15, this.m_tabPage16 });
            this.m_tabPages.Dock = DockStyle.Fill;
            // 
            // m_tabPage1
            // 
            this.m_tabPage1.Controls.AddRange(new Control[] { this.lblName, this.nameBox, this.lblCompany, this.companyBox, this.lblAddress, this.adressBox, this.lblEmailAddress, this.emailAdressBox, this.lblCustomerID, this.customerIDBox, this.logoPicutreBox });
            // 
            // m_tabPage2
            // 
            this.m_tabPage2.Controls.AddRange(new Control[] { this.checkboxSaveObjectGeometry, this.checkboxSaveTilePictures });
            // 
            // m_tabPage3
            // 
            this.m_tabPage3.Controls.AddRange(new Control[] { this.cbShowTooltips, this.showStartupScreenBox, this.checkBoxCustomOutputPictureFolder, this.textBoxCustomOutputPictureFolder, this.buttonBrouseCustomOutputPictureFolder });
            // 
            // m_tabPage4
            // 
            this.m_tabPage4.Controls.AddRange(new Control[] { this.m_label1, this.languageBox, this.m_label2, this.measurementSystemBox, this.m_label3, this.currencyBox, this.m_checkBox1, this.m_label66, this.m_colorBox1, this.m_button7, this.m_groupBox1, this.m_groupBox2 });
            this.languageBox.Size = new System.Drawing.Size(80, 21);
            this.measurementSystemBox.Size = new System.Drawing.Size(122, 21);
            this.currencyBox.Size = new System.Drawing.Size(209, 21);
            // 
            // m_panel1
            // 
            this.m_panel1.Controls.AddRange(new Control[] { this.m_button1, this.m_button2, this.m_button3, this.m_button4, this.m_button5, this.m_button6 });
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.Controls.AddRange(new Control[] { this.m_label8, this.nudIndoorOpeningHeight, this.m_label9, this.nudIndoorOpeningWidth, this.m_label10, this.nudIndoorOpeningMountingHeight, this.m_label11, this.nudIndoorOpeningDepth });
            // 
            // m_groupBox2
            // 
            this.m_groupBox2.Controls.AddRange(new Control[] { this.pnFullScreen });
            // 
            // m_tabPage5
            // 
            this.m_tabPage5.Controls.AddRange(new Control[] { this.m_tabControl2 });
            // 
            // m_tabControl2
            // 
            this.m_tabControl2.Controls.AddRange(new Control[] { this.m_tabPage6, this.m_tabPage7 });
            this.m_tabControl2.Dock = DockStyle.Fill;
            // 
            // m_tabPage6
            // 
            this.m_tabPage6.Controls.AddRange(new Control[] { this.m_label4, this.doorOpeningDirectionList, this.m_label17, this.nudIndoorDoorWidth, this.m_label18, this.nudIndoorDoorHeight, this.m_label19, this.nudIndoorDoorMountingHeight, this.m_groupBox19 });
            // 
            // m_tabPage7
            // 
            this.m_tabPage7.Controls.AddRange(new Control[] { this.m_groupBox3, this.m_groupBox4 });
            // 
            // m_groupBox3
            // 
            this.m_groupBox3.Controls.AddRange(new Control[] { this.cbWindowSill, this.m_button16 });
            // 
            // m_groupBox4
            // 
            this.m_groupBox4.Controls.AddRange(new Control[] { this.m_label12, this.nudIndoorWindowWidth, this.m_label13, this.nudIndoorWindowHeight, this.m_label14, this.nudIndoorWindowMountingHeight, this.m_label16, this.nudWindowDepth });
            this.m_comboBox4.Size = new System.Drawing.Size(98, 21);
            // 
            // m_tabPage8
            // 
            this.m_tabPage8.Controls.AddRange(new Control[] { this.m_groupBox6, this.m_groupBox7 });
            // 
            // m_groupBox6
            // 
            this.m_groupBox6.Controls.AddRange(new Control[] { this.lblWallTileViewProjectionLineHeight, this.nudWallTileViewProjectionLineHeight, this.WallTileViewProjectionLineEnabledCheckBox, this.RoofBevelDepth2MProjectionLineEnabledCheckBox });
            // 
            // m_groupBox7
            // 
            this.m_groupBox7.Controls.AddRange(new Control[] { this.m_label5, this.visualizationModeBox });
            this.visualizationModeBox.Size = new System.Drawing.Size(101, 21);
            // 
            // m_updatesTabPage
            // 
            this.m_updatesTabPage.Controls.AddRange(new Control[] { this.m_groupBox8, this.m_groupBox9, this.cbNetworkServerEnableSSPI, this.cbNetworkCheckUpdates, this.m_label34, this.cmbUpdatesCheckMode, this.m_label58, this.cmbUpdatesCheckHour, this.m_label59, this.cmbUpdatesAutoApply, this.chkChangesBetweenUpdates, this.cb3DCatalogSynchronizationSaniPrices, this.cb3DCatalogSynchronizationTilePrices, this.cbMailNotification, this.downloadTileMapsOnDemandCheckBox, this.gbLocalSourceDBPath });
            this.cmbUpdatesAutoApply.Size = new System.Drawing.Size(277, 21);
            this.cmbUpdatesCheckHour.Size = new System.Drawing.Size(87, 21);
            this.cmbUpdatesCheckMode.Size = new System.Drawing.Size(148, 21);
            // 
            // m_groupBox8
            // 
            this.m_groupBox8.Controls.AddRange(new Control[] { this.cbUseCustomProxy, this.m_label24, this.txtProxyAddress, this.m_label25, this.nudProxyPort, this.m_label26, this.txtProxyUserName, this.m_label27, this.txtProxyPassword });
            // 
            // m_groupBox9
            // 
            this.m_groupBox9.Controls.AddRange(new Control[] { this.cbUseNetworkServer, this.m_label28, this.txtNetworkServerAddress, this.m_label29, this.nudNetworkServerPort, this.m_label30, this.cbNetworkServerProtocol, this.m_label31, this.txtNetworkServerSSPIWindowsUserLogin, this.m_label32, this.txtNetworkServerSSPIWindowsUserPassword });
            this.m_comboBox6.Size = new System.Drawing.Size(135, 21);
            this.m_comboBox7.Size = new System.Drawing.Size(164, 21);
            // 
            // gbLocalSourceDBPath
            // 
            this.gbLocalSourceDBPath.Controls.AddRange(new Control[] { this.m_label33, this.m_textBox11, this.m_button8 });
            // 
            // m_tabPage9
            // 
            this.m_tabPage9.Controls.AddRange(new Control[] { this.m_groupBox10, this.m_groupBox11 });
            // 
            // m_groupBox10
            // 
            this.m_groupBox10.Controls.AddRange(new Control[] { this.m_label6, this.comboBoxAntialiazing, this.m_label37, this.cbImageQuality });
            this.cbImageQuality.Size = new System.Drawing.Size(89, 21);
            // 
            // m_groupBox11
            // 
            this.m_groupBox11.Controls.AddRange(new Control[] { this.m_label7, this.themeBox, this.m_label38, this.comboBoxSkies, this.cbShowBasePlane });
            this.comboBoxSkies.Size = new System.Drawing.Size(149, 21);
            // 
            // m_tabPage10
            // 
            this.m_tabPage10.Controls.AddRange(new Control[] { this.m_groupBox12 });
            // 
            // m_groupBox12
            // 
            this.m_groupBox12.Controls.AddRange(new Control[] { this.checkboxRecoverInfo, this.m_label39, this.recoverTimeMinutesBox, this.fullRecoveryRadioButton, this.recoveryPeriodRadioButton, this.m_label41, this.periodBox, this.m_label40, this.proportionsBox });
            // 
            // m_tabPage11
            // 
            this.m_tabPage11.Controls.AddRange(new Control[] { this.m_groupBox13, this.m_groupBox14 });
            // 
            // m_groupBox13
            // 
            this.m_groupBox13.Controls.AddRange(new Control[] { this.m_label44, this.m_label42, this.Navigation_trackBar, this.m_label43, this.cbHideWallsDuringAnimation, this.cbUseRandomViewpointOrder, this.cbAnimateCameraDuringViewpointsChange, this.cbEnableSplineAnimation });
            // 
            // m_groupBox14
            // 
            this.m_groupBox14.Controls.AddRange(new Control[] { this.m_label46, this.nudDefaultCenterViewpointHeight, this.m_label47, this.nudDefaultCameraViewAngle, this.m_label48, this.cbDefaultViewType, this.m_label45, this.lbxFavoriteViewpoints, this.m_button12, this.m_button11, this.m_label49, this.lbxMenuButtons, this.m_button9, this.m_button10 });
            this.cbDefaultViewType.Size = new System.Drawing.Size(275, 21);
            // 
            // m_tabPage12
            // 
            this.m_tabPage12.Controls.AddRange(new Control[] { this.m_groupBox15, this.m_groupBox16, this.m_groupBox17, this.m_groupBox18 });
            // 
            // m_groupBox16
            // 
            this.m_groupBox16.Controls.AddRange(new Control[] { this.wallMaterialsControl });
            // 
            // m_groupBox17
            // 
            this.m_groupBox17.Controls.AddRange(new Control[] { this.muralMaterialsControl });
            // 
            // m_groupBox15
            // 
            this.m_groupBox15.Controls.AddRange(new Control[] { this.m_label53, this.m_label54, this.m_label55, this.lblSideThickness, this.m_label50, this.nudSeparateWallWidth, this.nudSeparateWallThickness, this.nudSeparateWallHeight, this.m_label51, this.nudConstructionBlockWidth, this.nudConstructionBlockThickness, this.nudConstructionBlockHeight, this.m_label52, this.nudCornerWidth, this.nudCornerThickness, this.nudCornerHeight, this.m_label56, this.nudWallThickness, this.nudWallHeight, this.m_label57, this.nudFreeMuralHeight, this.m_label68, this.nudColumnWidth, this.nudColumnThickness, this.nudColumnHeight, this.m_label69, this.nudChannelWidth, this.nudChannelThickness, this.nudChannelSideThickness, this.m_label70, this.nudCounterTopWidth, this.nudCounterTopThickness, this.nudCounterTopHeight });
            // 
            // m_groupBox18
            // 
            this.m_groupBox18.Controls.AddRange(new Control[] { this.cbMirrorSanitaryGeometryWhileRoomFlip, this.m_label20, this.nudWashbasinMountingHeightCorrection, this.checkBoxBathIsImmured, this.m_label21, this.numericBathtubImmureEnlargeSize, this.radioButtonShapeTypeAngular, this.radioButtonShapeTypeRound, this.m_label22, this.numericBathtubImmureSegmentLength, this.CreateFootSpaceForBathCheckBox, this.m_label71, this.nudBathtubFootSpaceHeight, this.m_label72, this.nudBathtubFootSpaceDepth, this.CreateLedLightForBathCheckBox });
            // 
            // m_groupBox19
            // 
            this.m_groupBox19.Controls.AddRange(new Control[] { this.cbDoorTop, this.cbDoorSill });
            // 
            // m_tabPage13
            // 
            this.m_tabPage13.Controls.AddRange(new Control[] { this.m_phototuningControl, this.m_groupBox21 });
            // 
            // m_groupBox21
            // 
            this.m_groupBox21.Controls.AddRange(new Control[] { this.m_labelOpenVRInitialRotation, this.m_numericOpenVRInitialRotation });
            // 
            // m_tabPage14
            // 
            this.m_tabPage14.Controls.AddRange(new Control[] { this.m_label63, this.numericCountObjectToShowPerPage, this.m_databaseList });
            this.m_databaseList.Size = new System.Drawing.Size(740, 400);
            // 
            // m_tabPage15
            // 
            this.m_tabPage15.Controls.AddRange(new Control[] { this.m_tilingControl });
            // 
            // m_tabPage16
            // 
            this.m_tabPage16.Controls.AddRange(new Control[] { this.m_groupBox22, this.m_groupBox23, this.m_panel16 });
            // 
            // m_groupBox22
            // 
            this.m_groupBox22.Controls.AddRange(new Control[] { this.m_checkBox26, this.m_label65, this.textBoxProjectsPath, this.m_button13, this.chkUseBumpedBorders, this.chkFitViewpointToMaxView, this.chkAddCheckedViewpointsToNavigationPanel, this.m_button14, this.m_button15, this.chk3DTiles });
            // 
            // m_groupBox23
            // 
            this.m_groupBox23.Controls.AddRange(new Control[] { this.m_button17 });
            // 
            // m_panel16
            // 
            this.m_panel16.Controls.AddRange(new Control[] { this.m_label73, this.m_outputControl, this.m_advancedControl });
            // 
            // panelSideBrowserProfilesSettings
            // 
            this.panelSideBrowserProfilesSettings.Controls.AddRange(new Control[] { this.m_label60, this.cbSideBrowserProfiles });
            // Along the bottom of the dialog, above its buttons (the form places it when its settings are read).
            this.panelSideBrowserProfilesSettings.Dock = DockStyle.Bottom;
            this.cbSideBrowserProfiles.Size = new System.Drawing.Size(90, 21);
            // 
            // pnFullScreen
            // 
            this.pnFullScreen.Controls.AddRange(new Control[] { this.chkFullScreen, this.chkFullScreenOnlyTiles, this.rbShowMenuBar, this.bgCheckbox, this.bgColor, this.mvCheckbox, this.mvkColor });
            this.m_databaseList.Columns.AddRange(new DataGridViewColumn[] { this.columnName, this.columnShortcut, this.columnVisibleInPriteza, this.columnVisibleInConsultationMode });
            this.m_databaseList.AllowUserToAddRows = false;
            this.m_panel1.Dock = DockStyle.Bottom;
            this.m_button1.DialogResult = DialogResult.OK;
            this.m_button2.DialogResult = DialogResult.Cancel;
            this.periodBox.Items.AddRange(new object[] { "7", "14", "21", "28" });
            this.doorOpeningDirectionList.Items.AddRange(new object[] { "0", "1" });
            this.m_radioButton1.CheckedChanged += new System.EventHandler(this.firstColorRadioButton_CheckedChanged);
            this.m_button8.Click += new System.EventHandler(this.abbrowse3_Click);
            this.themeBox.SelectedIndexChanged += new System.EventHandler(this.SelectTheme);
            this.m_button7.Click += new System.EventHandler(this.advancedButton_3_Click);
            this.m_button17.Click += new System.EventHandler(this.btAdvancedPathConfigurations_Click);
            this.chk3DTiles.CheckedChanged += new System.EventHandler(this.use3DTilesCheckBox_CheckedChanged);
            this.chkUseBumpedBorders.CheckedChanged += new System.EventHandler(this.bumpedBordersCheckBox_CheckedChanged);
            this.chkFitViewpointToMaxView.CheckedChanged += new System.EventHandler(this.fitViewpointsCheckBox_CheckedChanged);
            this.chkAddCheckedViewpointsToNavigationPanel.CheckedChanged += new System.EventHandler(this.openViewpointsCheckBox_CheckedChanged);
            this.m_button1.Click += new System.EventHandler(this.btnOK_Click);
            this.m_button3.Click += new System.EventHandler(this.OnLoadSettingsClick);
            this.m_button4.Click += new System.EventHandler(this.OnExportSettings_Click);
            this.m_button5.Click += new System.EventHandler(this.OnResetSettingsClick);
            this.m_button6.Click += new System.EventHandler(this.OnCompareSettingsClick);
            this.showStartupScreenBox.CheckedChanged += new System.EventHandler(this.OnShowStartupScreenChanged);
            this.logoPicutreBox.Click += new System.EventHandler(this.OnLoadLogoClick);
            this.cmbUpdatesAutoApply.SelectedIndexChanged += new System.EventHandler(this.cbTimeVariant_CheckedChanged);
            this.cmbUpdatesCheckMode.SelectedIndexChanged += new System.EventHandler(this.OnOnlyCheckupdatesChanged);
            this.measurementSystemBox.SelectedIndexChanged += new System.EventHandler(this.OnMeasurementSystemChanged);
            this.m_button11.Click += new System.EventHandler(this.OnMovePresenterClick);
            this.m_button12.Click += new System.EventHandler(this.OnMovePresenterClick);
            this.chkFullScreen.CheckedChanged += new System.EventHandler(this.OnFullScreenChkCheckChanged);
            this.bgCheckbox.CheckedChanged += new System.EventHandler(this.OnBgCheckboxCheckedChanged);
            this.mvCheckbox.CheckedChanged += new System.EventHandler(this.OnMvCheckboxCheckedChanged);
            this.rbShowMenuBar.CheckedChanged += new System.EventHandler(this.rbMenu_CheckedChanged);
            this.chkChangesBetweenUpdates.CheckedChanged += new System.EventHandler(this.OnAutoSaveCheckedChanged);
            this.m_databaseList.CellValueChanged += new DataGridViewCellEventHandler(this.OnCellValueChanged);
            this.m_button13.Click += new System.EventHandler(this.m_changeProjectFolderButton_Click);
            this.m_checkBox26.CheckedChanged += new System.EventHandler(this.m_useDefaultProjectsFolderCheckBox_CheckedChanged);
            this.m_button14.Click += new System.EventHandler(this.selectAllViewpointsButton_Click);
            this.m_button15.Click += new System.EventHandler(this.selectNoneViewpointsButton_Click);
            this.m_button16.Click += new System.EventHandler(this.m_windowSillSettingsButton_Click);
            this.cbWindowSill.CheckedChanged += new System.EventHandler(this.m_windowSillEnabled_CheckedChanged);
            this.m_tabPages.SelectedIndexChanged += new System.EventHandler(this.m_tabControl_SelectedIndexChanged);
            this.cbSideBrowserProfiles.SelectedIndexChanged += new System.EventHandler(this.OnCbSideBrowserProfilesSelectedChanged);
            this.FormClosed += new FormClosedEventHandler(this.preferencesForm_FormClosed);
            this.Navigation_trackBar.Minimum = 1;
            this.Navigation_trackBar.Maximum = 15;
            this.nudProxyPort.Minimum = 0;
            this.nudProxyPort.Maximum = 65535;
            this.nudNetworkServerPort.Minimum = 0;
            this.nudNetworkServerPort.Maximum = 65535;
            // The default sizes are stored in mm, up to the program's own wall height cap (IfcRoomImporter.MaxWallHeight),
            // and shown and typed in the unit of the settings, as the tiling page's wall board boxes are.
            foreach (NumericUpDownEx box in new[] { this.nudWallHeight, this.nudWallThickness, this.nudIndoorDoorHeight, this.nudIndoorDoorWidth, this.nudIndoorDoorMountingHeight, this.nudIndoorWindowHeight, this.nudIndoorWindowWidth, this.nudIndoorWindowMountingHeight, this.nudWindowDepth, this.nudIndoorOpeningHeight, this.nudIndoorOpeningWidth, this.nudIndoorOpeningMountingHeight, this.nudIndoorOpeningDepth, this.nudSeparateWallWidth, this.nudSeparateWallThickness, this.nudSeparateWallHeight, this.nudConstructionBlockWidth, this.nudConstructionBlockThickness, this.nudConstructionBlockHeight, this.nudCornerWidth, this.nudCornerThickness, this.nudCornerHeight, this.nudColumnWidth, this.nudColumnThickness, this.nudColumnHeight, this.nudChannelWidth, this.nudChannelThickness, this.nudChannelSideThickness, this.nudCounterTopWidth, this.nudCounterTopThickness, this.nudCounterTopHeight, this.nudFreeMuralHeight })
            {
                box.Minimum = 0;
                box.Maximum = 10000;
                box.UseUnitsFromSettings = true;
            }
            this.cbUseCustomProxy.CheckedChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.txtProxyAddress.TextChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.nudProxyPort.ValueChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.txtProxyUserName.TextChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.txtProxyPassword.TextChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.cbUseNetworkServer.CheckedChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.txtNetworkServerAddress.TextChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.nudNetworkServerPort.ValueChanged += new System.EventHandler(this.OnNetworkSettingChanged);
            this.comboBoxAntialiazing.SelectedIndexChanged += new System.EventHandler(this.OnAntialiazingChanged);
            this.Navigation_trackBar.ValueChanged += new System.EventHandler(this.OnNavigationTrackBarValueChanged);
            // 
            // captions
            // 
            this.Text = "Preferences";
            this.m_tabPage1.Text = "User data";
            this.m_tabPage2.Text = "Recovery";
            this.m_tabPage3.Text = "View";
            this.m_tabPage4.Text = "General";
            this.m_label1.Text = "Language";
            this.m_label2.Text = "Measurement system";
            this.m_label2.AutoSize = true;
            this.m_label3.Text = "Currency";
            this.m_button1.Text = "OK";
            this.m_button2.Text = "Cancel";
            this.m_button3.Text = "Load settings";
            this.m_button4.Text = "Export settings";
            this.m_button5.Text = "Reset settings";
            this.m_button6.Text = "Compare settings";
            this.m_checkBox1.Text = "Required databases";
            this.m_checkBox2.Text = "Save tile pictures";
            this.m_checkBox3.Text = "Save object geometry";
            this.m_radioButton1.Text = "First color";
            this.m_radioButton2.Text = "Material";
            this.m_label4.Text = "Door opening direction";
            this.m_label4.AutoSize = true;
            this.m_label5.Text = "Visualization mode";
            this.m_label5.AutoSize = true;
            this.m_label6.Text = "Antialiasing";
            this.m_label7.Text = "Theme";
            this.m_button7.Text = "Apply";
            this.m_groupBox1.Text = "Hollow";
            this.m_label8.Text = "Height";
            this.m_label9.Text = "Width";
            this.m_label10.Text = "Mounting height";
            this.m_label11.Text = "Depth";
            this.m_groupBox2.Text = "Full-Screen";
            this.m_tabPage5.Text = "Doors and windows";
            this.m_tabPage6.Text = "Doors";
            this.m_tabPage7.Text = "Windows";
            this.m_checkBox4.Text = "Window sill";
            this.m_groupBox3.Text = "Window";
            this.m_groupBox4.Text = "Dimensions";
            this.m_label12.Text = "Width";
            this.m_label13.Text = "Height";
            this.m_label14.Text = "Mounting height";
            this.m_label15.Text = "Unit";
            this.m_label16.Text = "Depth";
            this.m_groupBox5.Text = "Window sill settings";
            this.m_label17.Text = "Width";
            this.m_label18.Text = "Height";
            this.m_label19.Text = "Mounting height";
            this.m_label20.Text = "Washbasin mounting height correction";
            this.m_label20.AutoSize = true;
            this.m_label21.Text = "Bathtub immure enlarge size";
            this.m_label21.AutoSize = true;
            this.m_label22.Text = "Bathtub immure segment length";
            this.m_label22.AutoSize = true;
            this.m_tabPage8.Text = "Display";
            this.m_groupBox6.Text = "Projection lines";
            this.m_label23.Text = "Wall tile view projection line height";
            this.m_label23.AutoSize = true;
            this.m_checkBox5.Text = "Wall tile view projection line enabled";
            this.m_checkBox6.Text = "Roof bevel depth 2 m projection line enabled";
            this.m_checkBox7.Text = "Show tooltips";
            this.m_checkBox8.Text = "Show startup screen";
            this.m_groupBox7.Text = "Visualization quality";
            this.m_updatesTabPage.Text = "Updates";
            this.m_groupBox8.Text = "Proxy settings";
            this.m_checkBox9.Text = "Use custom proxy";
            this.m_label24.Text = "IP address";
            this.m_label25.Text = "Port";
            this.m_label26.Text = "User name";
            this.m_groupBox9.Text = "Network server";
            this.m_checkBox10.Text = "Use network server";
            this.m_label27.Text = "Proxy password";
            this.m_label28.Text = "Server address";
            this.m_label29.Text = "Server port";
            this.m_label30.Text = "Protocol";
            this.m_label31.Text = "SSPI Windows user login";
            this.m_label31.AutoSize = true;
            this.m_label32.Text = "SSPI Windows user password";
            this.m_label32.AutoSize = true;
            this.m_label33.Text = "Local source DB path";
            this.m_label33.AutoSize = true;
            this.m_button8.Text = "Browse";
            this.m_label34.Text = "Updates check mode";
            this.m_label34.AutoSize = true;
            this.m_label35.Text = "First color";
            this.m_label36.Text = "Hardware";
            this.m_tabPage9.Text = "3D settings";
            this.m_groupBox10.Text = "Antialiasing and image quality";
            this.m_label37.Text = "Image quality";
            this.m_groupBox11.Text = "Sky and theme";
            this.m_checkBox11.Text = "Show land grid";
            this.m_checkBox12.Text = "Disable visualization effects during camera navigation";
            this.m_checkBox13.Text = "Visualization effects";
            this.m_checkBox14.Text = "Reflection";
            this.m_checkBox15.Text = "Shadows";
            this.m_label38.Text = "Default sky";
            this.m_checkBox16.Text = "Global Illumination";
            this.m_tabPage10.Text = "Auto recovery";
            this.m_groupBox12.Text = "Auto recovery";
            this.m_radioButton3.Text = "Full recovery";
            this.m_radioButton4.Text = "Recovery period";
            this.m_checkBox17.Text = "Recover info";
            this.m_label39.Text = "Recover time (minutes)";
            this.m_label39.AutoSize = true;
            this.m_label40.Text = "Count last recover projects";
            this.m_label40.AutoSize = true;
            this.m_label41.Text = "Count days recover projects";
            this.m_label41.AutoSize = true;
            this.m_tabPage11.Text = "Viewpoints";
            this.m_groupBox13.Text = "Animation";
            this.m_label42.Text = "Slow";
            this.m_label43.Text = "Fast";
            this.m_label44.Text = "Animation speed";
            this.m_label44.AutoSize = true;
            this.m_checkBox18.Text = "Hide walls during animation";
            this.m_checkBox19.Text = "Use random viewpoint order";
            this.m_checkBox20.Text = "Animate camera during viewpoints change";
            this.m_checkBox21.Text = "Enable spline animation";
            this.m_groupBox14.Text = "Viewpoints";
            this.m_label45.Text = "Favorite viewpoints";
            this.m_label45.AutoSize = true;
            this.m_label46.Text = "Default center viewpoint height";
            this.m_label46.AutoSize = true;
            this.m_label47.Text = "Default camera view angle";
            this.m_label47.AutoSize = true;
            this.m_label48.Text = "Default viewpoint";
            this.m_label48.AutoSize = true;
            this.m_label49.Text = "Menu buttons";
            this.m_button9.Text = "Move up";
            this.m_button10.Text = "Move down";
            this.m_button11.Text = "Move down";
            this.m_button12.Text = "Move up";
            this.m_tabPage12.Text = "Construction";
            this.m_groupBox15.Text = "Default sizes";
            this.m_label50.Text = "Separate wall";
            this.m_label51.Text = "Construction block";
            this.m_label51.AutoSize = true;
            this.m_label52.Text = "Corner";
            this.m_label53.Text = "Width";
            this.m_label54.Text = "Thickness";
            this.m_label55.Text = "Height";
            this.m_label56.Text = "Wall";
            this.m_label57.Text = "Free mural height";
            this.m_label57.AutoSize = true;
            this.m_groupBox16.Text = "Walls";
            this.m_groupBox17.Text = "Murals";
            this.m_groupBox18.Text = "Sanitary";
            this.m_checkBox22.Text = "Mirror sanitary geometry while room flip";
            this.m_groupBox19.Text = "Door";
            this.m_checkBox23.Text = "Door top";
            this.m_checkBox24.Text = "Door sill";
            this.m_groupBox20.Text = "Regional settings";
            this.m_label58.Text = "Updates check hour";
            this.m_label58.AutoSize = true;
            this.m_label59.Text = "Updates auto apply";
            this.m_label59.AutoSize = true;
            this.m_label60.Text = "Side browser profile";
            this.m_label60.AutoSize = true;
            this.m_label61.Text = "Unit";
            this.m_label62.Text = "Changes will take effect after you restart PriteZa";
            this.m_label62.AutoSize = true;
            this.m_tabPage13.Text = "Photo Tuning";
            this.m_checkBox25.Text = "Custom output picture folder";
            this.m_groupBox21.Text = "OpenVR";
            this.m_labelOpenVRInitialRotation.Text = "OpenVR initial rotation";
            this.m_labelOpenVRInitialRotation.AutoSize = true;
            this.m_tabPage14.Text = "Side browser";
            this.m_tabPage15.Text = "Tiling";
            this.m_tabPage16.Text = "Advanced";
            this.m_label63.Text = "Count objects to show per page";
            this.m_label63.AutoSize = true;
            this.m_groupBox22.Text = "Projects and tiling";
            this.m_label64.Text = "Count projects to show per page";
            this.m_label64.AutoSize = true;
            this.m_checkBox26.Text = "Use default projects folder";
            this.m_button13.Text = "Change project folder";
            this.m_label65.Text = "Projects path";
            this.m_label66.Text = "Active control color";
            this.m_label66.AutoSize = true;
            this.m_button14.Text = "Select all";
            this.m_button15.Text = "Select none";
            this.chkUseBumpedBorders.Text = "Use bumped borders";
            this.chkFitViewpointToMaxView.Text = "Fit viewpoint to max view";
            this.chkAddCheckedViewpointsToNavigationPanel.Text = "Add checked viewpoints to navigation panel";
            this.chk3DTiles.Text = "3D tiles";
            this.m_label67.Text = "Window depth";
            this.m_button16.Text = "Window sill settings";
            this.cbWindowSill.Text = "Window sill";
            this.m_groupBox23.Text = "Database and custom data";
            this.m_button17.Text = "Advanced path configurations";
            this.m_label68.Text = "Column";
            this.m_label69.Text = "Pipe shaft";
            this.m_label70.Text = "Countertop";
            this.m_checkBox32.Text = "Create foot space for bath";
            this.m_label71.Text = "Bathtub foot space height";
            this.m_label71.AutoSize = true;
            this.m_label72.Text = "Bathtub foot space depth";
            this.m_label72.AutoSize = true;
            this.m_checkBox33.Text = "Bath is immured";
            this.m_checkBox34.Text = "Create LED light for bath";
            this.m_label73.Text = "Output";
            this.bgCheckbox.Text = "Background";
            this.cb3DCatalogSynchronizationSaniPrices.Text = "3D catalog synchronization sani prices";
            this.cb3DCatalogSynchronizationTilePrices.Text = "3D catalog synchronization tile prices";
            this.cbAnimateCameraDuringViewpointsChange.Text = "Animate camera during viewpoints change";
            this.cbDoorSill.Text = "Door sill";
            this.cbDoorTop.Text = "Door top";
            this.cbEnableSplineAnimation.Text = "Enable spline animation";
            this.cbHideWallsDuringAnimation.Text = "Hide walls during animation";
            this.cbMailNotification.Text = "Mail notification";
            this.cbMirrorSanitaryGeometryWhileRoomFlip.Text = "Mirror sanitary geometry while room flip";
            this.cbNetworkCheckUpdates.Text = "Network check updates";
            this.cbNetworkServerEnableSSPI.Text = "Network server enable SSPI";
            this.cbShowBasePlane.Text = "Show base plane";
            this.cbShowTooltips.Text = "Show tooltips";
            this.cbUseCustomProxy.Text = "Use custom proxy";
            this.cbUseNetworkServer.Text = "Use network server";
            this.cbUseRandomViewpointOrder.Text = "Use random viewpoint order";
            this.checkBoxBathIsImmured.Text = "Bath is immured";
            this.checkBoxCustomOutputPictureFolder.Text = "Custom output picture folder";
            this.checkboxRecoverInfo.Text = "Recover info";
            this.checkboxSaveObjectGeometry.Text = "Save object geometry";
            this.checkboxSaveTilePictures.Text = "Save tile pictures";
            this.chkChangesBetweenUpdates.Text = "Changes between updates";
            this.chkFullScreen.Text = "Full screen";
            this.chkFullScreenOnlyTiles.Text = "Full screen only tiles";
            this.CreateFootSpaceForBathCheckBox.Text = "Create foot space for bath";
            this.CreateLedLightForBathCheckBox.Text = "Create LED light for bath";
            this.downloadTileMapsOnDemandCheckBox.Text = "Download tile maps on demand";
            this.mvCheckbox.Text = "Mv";
            this.RoofBevelDepth2MProjectionLineEnabledCheckBox.Text = "Roof bevel depth 2 m projection line enabled";
            this.showStartupScreenBox.Text = "Show startup screen";
            this.WallTileViewProjectionLineEnabledCheckBox.Text = "Wall tile view projection line enabled";
            this.fullRecoveryRadioButton.Text = "Full recovery";
            this.radioButtonShapeTypeAngular.Text = "Shape type angular";
            this.radioButtonShapeTypeRound.Text = "Shape type round";
            this.rbShowMenuBar.Text = "Show menu bar";
            this.recoveryPeriodRadioButton.Text = "Recovery period";
            this.buttonBrouseCustomOutputPictureFolder.Text = "Browse";
            this.gbLocalSourceDBPath.Text = "Local source DB path";
            this.lblWallTileViewProjectionLineHeight.Text = "Wall tile view projection line height";
            this.lblWallTileViewProjectionLineHeight.AutoSize = true;
            this.lblName.Text = "Name";
            this.lblCompany.Text = "Company";
            this.lblAddress.Text = "Address";
            this.lblEmailAddress.Text = "E-mail";
            this.lblCustomerID.Text = "Customer ID";
            this.lblSideThickness.Text = "Side thickness";
            // 
            // layout
            // 
            foreach (TabPage page in this.m_tabPages.TabPages)
            {
                LayOutInRows(page);
            }
            this.m_panel1.Height = LayOutInRows(this.m_panel1).Height;
            LayOutInRows(this.panelSideBrowserProfilesSettings);
            // Default sizes: the captions Width, Thickness, Height and Side thickness stand in one row over their columns, the
            // wall's boxes, the free mural height and the pipe shaft's side thickness under the captions they hold; what stands
            // below rises by the three rows this frees.
            int rise = this.lblSideThickness.Top - this.m_label53.Top, pitch = this.nudSeparateWallHeight.Left - this.nudSeparateWallThickness.Left;
            foreach (Control c in this.m_groupBox15.Controls)
            {
                c.Top -= rise;
            }
            this.nudChannelSideThickness.Left = this.nudSeparateWallHeight.Left + pitch;
            Control[] captions = { this.m_label53, this.m_label54, this.m_label55, this.lblSideThickness }, columns = { this.nudSeparateWallWidth, this.nudSeparateWallThickness, this.nudSeparateWallHeight, this.nudChannelSideThickness };
            for (int k = 0; k < 4; k++)
            {
                captions[k].Location = new System.Drawing.Point(columns[k].Left, this.lblSideThickness.Top);
            }
            this.nudWallThickness.Left = this.nudSeparateWallThickness.Left;
            this.nudWallHeight.Left = this.nudFreeMuralHeight.Left = this.nudSeparateWallHeight.Left;
            this.m_groupBox15.Height -= rise;
            this.m_groupBox15.Width += pitch;
            foreach (Control c in this.m_tabPage12.Controls)
            {
                c.Top -= c.Top > this.m_groupBox15.Top ? rise : 0;
            }
            this.ClientSize = new System.Drawing.Size(1120, 700);
            this.Controls.Add(this.m_tabPages);
            this.Controls.Add(this.panelSideBrowserProfilesSettings);
            this.Controls.Add(this.m_panel1);
            this.Name = "PreferencesForm";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Places the controls of a page, group box or panel in rows, in the order they were added: a label, check box or
        /// radio button starts a row and the boxes and buttons after it stand beside it (a label names the box beside it,
        /// the boxes after labels in one column); every other control has a row of its own. A group box or panel is laid
        /// out first and made as large as what it holds; a page scrolls what it cannot show. Answers the size it takes.
        /// </summary>
        private static System.Drawing.Size LayOutInRows(Control parent)
        {
            const int margin = 8, gap = 6, wrapWidth = 760;
            Func<Control, bool> isBox = c => c is TextBoxBase || c is ComboBox || c is NumericUpDownEx || c is TrackBar || c is ColorBox || c is Button;
            Func<Control, bool> startsRow = c => c is Label || c is CheckBox || c is RadioButton;
            List<Control> children = new List<Control>();
            foreach (Control child in parent.Controls)
            {
                if (child is TabControl)
                {
                    foreach (TabPage page in ((TabControl)child).TabPages)
                    {
                        LayOutInRows(page);
                    }
                }
                // A docked control keeps its place, and so does a group box's own check box (it has no caption: the group
                // box shows it on its caption).
                if (child.Dock != DockStyle.None || child is CheckBox && child.Text.Length == 0)
                {
                    continue;
                }
                if (child is GroupBox || child is Panel)
                {
                    child.Size = LayOutInRows(child);
                }
                else if (child is ButtonBase && !child.AutoSize)
                {
                    child.Width = Math.Max(child.Width, TextRenderer.MeasureText(child.Text, child.Font).Width + 24);
                }
                children.Add(child);
            }
            int column = 0;
            for (int i = 0; i + 1 < children.Count; i++)
            {
                if (startsRow(children[i]) && isBox(children[i + 1]))
                {
                    column = Math.Max(column, children[i].Width);
                }
            }
            System.Drawing.Rectangle area = parent.DisplayRectangle;
            int y = area.Top + margin + (parent is GroupBox ? parent.Font.Height : 0), right = 0, bottom = y;
            for (int i = 0; i < children.Count; )
            {
                // A row: its first control, the boxes after it (a row of boxes goes on below when it grows too wide)
                // and a label after a track bar (the end of its scale).
                List<Control> row = new List<Control> { children[i++] };
                int x = margin + (startsRow(row[0]) ? column : row[0].Width) + gap;
                while ((startsRow(row[0]) || isBox(row[0])) && i < children.Count && (isBox(children[i]) || children[i] is Label && row[row.Count - 1] is TrackBar)
                    && (row.Count == 1 || x + children[i].Width <= wrapWidth))
                {
                    x += children[i].Width + gap;
                    row.Add(children[i++]);
                }
                int height = 0;
                foreach (Control c in row)
                {
                    height = Math.Max(height, c.Height);
                }
                x = margin;
                for (int k = 0; k < row.Count; k++)
                {
                    row[k].Location = new System.Drawing.Point(x, y + (height - row[k].Height) / 2);
                    x += (k == 0 && startsRow(row[0]) && row.Count > 1 ? Math.Max(column, row[0].Width) : row[k].Width) + gap;
                    right = Math.Max(right, row[k].Right);
                }
                y += height + gap;
                bottom = y - gap;
            }
            if (parent is TabPage)
            {
                ((TabPage)parent).AutoScroll = true;
            }
            int width = right + margin;
            if (parent is GroupBox)
            {
                // Its caption is drawn in bold, 16 px in from either side.
                using (System.Drawing.Font bold = new System.Drawing.Font(parent.Font, System.Drawing.FontStyle.Bold))
                {
                    width = Math.Max(width, TextRenderer.MeasureText(parent.Text, bold).Width + 4 * margin + gap);
                }
            }
            if (parent.Controls.Count == 0 && !(parent is GroupBox))
            {
                return System.Drawing.Size.Empty;
            }
            return new System.Drawing.Size(width + parent.Width - area.Right, bottom + margin + parent.Height - area.Bottom);
        }
    }
}
