using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using GalmeRel;
using Priteza.MiroTo.BasketBrowser;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Control = System.Windows.Forms.Control;
using DrawingImage = System.Drawing.Image;
using Image = System.Windows.Controls.Image;
using DrawingSize = System.Drawing.Size;
using DrawingColor = System.Drawing.Color;
using WpfSize = System.Windows.Size;
using WpfPoint = System.Windows.Point;
using WpfAlignment = System.Windows.HorizontalAlignment;
using Priteza.Framework.UI;
using SizeF =System.Drawing.SizeF;

namespace Priteza.MiroTo.Preferences;

public partial class PreferencesForm : PritezaDialog
{
    /// <summary>
    /// Copies the saved user settings into every control. When updateFormPropertiesDialog is true
    /// it also records the proxy and update-server values as the baseline that
    /// IsChangedNetworkSettings later compares against.
    /// </summary>
    private void UpdateFormProperties(bool updateFormPropertiesDialog = true)
    {
        Get.UIManager.SetDefaultToolType();

        this.languageBox.SelectedItem = PritezaSettings.CurrentUserSettings.CurrentLanguage;

        m_measurementSystem = PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem;
        m_unit = PritezaSettings.CurrentUserSettings.CurrentUnit;

        // Metric shows millimetres or centimetres, and imperial shows inches or feet and inches.
        // Any other measurement system falls back to the metric centimetre entry.
        if (m_measurementSystem == Unit.MeasurementSystem.Metric)
        {
            if (m_unit == Unit.mm)
            {
                this.measurementSystemBox.SelectedItem = FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_MM + ")";
            }
            else
            {
                this.measurementSystemBox.SelectedItem = FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_CM + ")";
            }
        }
        else if (m_measurementSystem == Unit.MeasurementSystem.Imperial)
        {
            if (m_unit == Unit.inch)
            {
                this.measurementSystemBox.SelectedItem = FrameworkStrings.INCHES;
            }
            else
            {
                this.measurementSystemBox.SelectedItem = FrameworkStrings.FEET_INCHES;
            }
        }
        else
        {
            this.measurementSystemBox.SelectedItem = FrameworkStrings.METRIC + " (" + FrameworkStrings.UNIT_CM + ")";
        }

        this.currencyBox.SelectedItem = PritezaSettings.CurrentUserSettings.CurrentCurrency;

        var graphicQuality = PritezaSettings.CurrentUserSettings.VisualizationQuality;
        if (graphicQuality == GraphicQuality.Default)
        {
            this.visualizationModeBox.SelectedItem = FrameworkStrings.GRAPHIC_QUALITY_DEFAULT;
        }
        else if (graphicQuality == GraphicQuality.HighQuality)
        {
            this.visualizationModeBox.SelectedItem = FrameworkStrings.GRAPHIC_QUALITY_HIGH_QUALITY;
        }
        else if (graphicQuality == GraphicQuality.HighSpeed)
        {
            this.visualizationModeBox.SelectedItem = FrameworkStrings.GRAPHIC_QUALITY_HIGH_SPEED;
        }

        // Only the three known theme keys select an entry; any other skin URL leaves the theme box
        // unchanged. IndexOf returns -1 when the name is absent, which clears the selection.
        if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DEFAULT_THEME_KEY)
        {
            this.themeBox.SelectedIndex = this.themeBox.Items.IndexOf(ControlsStrings.DEFAULT_THEME_NAME);
        }
        else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DARK_THEME_KEY)
        {
            this.themeBox.SelectedIndex = this.themeBox.Items.IndexOf(ControlsStrings.DARK_THEME_NAME);
        }
        else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == GRAY_THEME_KEY)
        {
            this.themeBox.SelectedIndex = this.themeBox.Items.IndexOf(ControlsStrings.GRAY_THEME_NAME);
        }

        ModuleProperties.Instance.WatermarkFilename = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkFilename;
        ModuleProperties.Instance.WatermarkPosition = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkPosition;

        this.checkboxRecoverInfo.Checked = PritezaSettings.CurrentUserSettings.RecoverInfo;
        this.checkboxSaveTilePictures.Checked = PritezaSettings.CurrentUserSettings.SaveTilePicturesWithProject;
        this.checkboxSaveObjectGeometry.Checked = PritezaSettings.CurrentUserSettings.SaveGeometryWithProject;

        this.recoverTimeMinutesBox.Value = PritezaSettings.CurrentUserSettings.RecoverTime;
        this.proportionsBox.Value = PritezaSettings.CurrentUserSettings.CountLastRecoverProjects;
        this.recoveryPeriodRadioButton.Checked = PritezaSettings.CurrentUserSettings.UseTimePeriodForAutoRecovery;
        this.fullRecoveryRadioButton.Checked = !PritezaSettings.CurrentUserSettings.UseTimePeriodForAutoRecovery;

        var count = PritezaSettings.CurrentUserSettings.CountDaysRecoverProjects;
        switch (count)
        {
            case 7:
                {
                    this.periodBox.SelectedIndex = 0;
                    break;
                }
            case 14:
                {
                    this.periodBox.SelectedIndex = 1;
                    break;
                }
            case 21:
                {
                    this.periodBox.SelectedIndex = 2;
                    break;
                }
            case 28:
                {
                    this.periodBox.SelectedIndex = 3;
                    break;
                }
            default:
                {
                    this.periodBox.SelectedIndex = 0;
                    break;
                }
        }
        this.cbShowTooltips.Checked = PritezaSettings.CurrentUserSettings.ShowTooltips;
        this.doorOpeningDirectionList.SelectedIndex = PritezaSettings.CurrentUserSettings.DoorOpeningDirection ? 1 : 0;
        // Runs the update-parameters handler directly, with null sender and arguments, so
        // dependent controls are refreshed without a click.
#if OTHER_VERSION
        this.btnUpdateParameters_Click(null, null);
#endif
        this.cbDoorTop.Checked = PritezaSettings.CurrentUserSettings.DoorTopWindow;
        this.cbDoorSill.Checked = PritezaSettings.CurrentUserSettings.DoorSill;
        this.cbWindowSill.Checked = PritezaSettings.CurrentUserSettings.WindowSillEnabled;
        // The sill value is editable only while the window-sill checkbox is ticked.
        this.nudWindowSill.Enabled = this.cbWindowSill.Checked;
#if OTHER_VERSION
        this.UpdateCountSillInWindowAperture();
#endif

        DocumentManager.LogosManager.SelectLogoByName(PritezaSettings.CurrentUserSettings.CurrentLogo);
        if (DocumentManager.LogosManager.SelectedLogo != null)
        {
            this.logoPicutreBox.Image = ImageUtil.FitImageToScale(DocumentManager.LogosManager.SelectedLogo.Image,
                this.logoPicutreBox.Size);
        }

        this.nameBox.Text = PritezaSettings.CurrentUserSettings.CurrentName;
        this.adressBox.Text = PritezaSettings.CurrentUserSettings.CurrentAddress;
        this.companyBox.Text = PritezaSettings.CurrentUserSettings.CurrentCompany;
        this.customerIDBox.Text = PritezaSettings.CurrentUserSettings.CurrentCustomerID;
        this.emailAdressBox.Text = PritezaSettings.CurrentUserSettings.CurrentUserEmail;

        this.showStartupScreenBox.Checked = PritezaSettings.CurrentUserSettings.ShowStartupScreen;

        this.nudWallTileViewProjectionLineHeight.SetValue(PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineHeight);

        nudDefaultCenterViewpointHeight.SetValue(PritezaSettings.CurrentUserSettings.DefaultCenterViewpointHeight);
        nudDefaultCameraViewAngle.SetValue(PritezaSettings.CurrentUserSettings.DefaultCameraViewAngle);

        this.RoofBevelDepth2MProjectionLineEnabledCheckBox.Checked = PritezaSettings.CurrentUserSettings.RoofBevelDepth2MProjectionLineEnabled;
        this.WallTileViewProjectionLineEnabledCheckBox.Checked = PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineEnable;
        this.nudWallTileViewProjectionLineHeight.Enabled = this.WallTileViewProjectionLineEnabledCheckBox.Checked;
        this.lblWallTileViewProjectionLineHeight.Enabled = this.WallTileViewProjectionLineEnabledCheckBox.Checked;

        this.cbHideWallsDuringAnimation.Checked = PritezaSettings.CurrentUserSettings.HideWallsDuringAnimation;
        this.cbShowBasePlane.Checked = PritezaSettings.CurrentUserSettings.ShowView3DLandGrid;

        m_numericOpenVRInitialRotation.SetValue(PritezaSettings.CurrentUserSettings.OpenVRRoomRotationAngle);

        this.chk3DTiles.Checked = PritezaSettings.Use3DTiles;
        this.chkUseBumpedBorders.Checked = PritezaSettings.UseBumpedBorders;
        this.chkFitViewpointToMaxView.Checked = PritezaSettings.FitViewpointToMaxView;

        this.chkAddCheckedViewpointsToNavigationPanel.Checked = PritezaSettings.AddCheckedViewpointsToNavigationPanel;
        this.cbUseRandomViewpointOrder.Checked = PritezaSettings.CurrentUserSettings.UseRandomViewpointOrder;
        this.cbAnimateCameraDuringViewpointsChange.Checked = PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange;
        this.cbEnableSplineAnimation.Checked = ModuleProperties.Instance.EnableSplineAnimation;

        this.cbUseCustomProxy.Checked = PritezaSettings.UseCustomProxy;
        this.txtProxyAddress.Text = PritezaSettings.ProxyHost;
        this.nudProxyPort.Value = PritezaSettings.ProxyPort;
        this.txtProxyUserName.Text = PritezaSettings.ProxyUserName;
        this.txtProxyPassword.Text = PritezaSettings.ProxyPassword;
        // Enables or disables the proxy fields to match the checkbox; this is called explicitly
        // because the checkbox value was assigned above.
        ProxySettingsEnableChanged(PritezaSettings.UseCustomProxy);
        ChangeProfile();

        this.downloadTileMapsOnDemandCheckBox.Checked = ModuleProperties.Instance.DownloadTileMapsOnDemand;

        this.cbUseNetworkServer.Checked = PritezaSettings.EnableUseNetworkUpdateServer;
        this.txtNetworkServerAddress.Text = PritezaSettings.NetworkServerAddress;
        this.nudNetworkServerPort.Value = PritezaSettings.NetworkServerPort;

        this.cb3DCatalogSynchronizationTilePrices.Checked = PritezaSettings.NetworkSynchronizationTilePrices;
        this.cb3DCatalogSynchronizationSaniPrices.Checked = PritezaSettings.NetworkSynchronizationSaniPrices;


        this.cbNetworkServerProtocol.Items.Clear();
        this.cbNetworkServerProtocol.Items.Add("tcp");
        this.cbNetworkServerProtocol.Items.Add("http");
        // SelectedItem only takes effect when the stored protocol is exactly "tcp" or "http"; any
        // other value leaves the box without a selection.
        this.cbNetworkServerProtocol.SelectedItem = PritezaSettings.NetworkServerProtocol;

        this.cbNetworkCheckUpdates.Checked = PritezaSettings.NetworkCheckUpdates;
        this.cbNetworkServerEnableSSPI.Checked = PritezaSettings.NetworkServerEnableSSPI;
        this.txtNetworkServerSSPIWindowsUserLogin.Text = PritezaSettings.NetworkServerSSPIWindowsUserLogin;
        this.txtNetworkServerSSPIWindowsUserPassword.Text = PritezaSettings.NetworkServerSSPIWindowsUserPassword;

        // Under this product name tile-map download on demand and the network update server are
        // switched off and locked, regardless of the saved settings.
        if (System.Windows.Forms.Application.ProductName == "PriteZa Server")
        {
            this.downloadTileMapsOnDemandCheckBox.Enabled = false;
            this.cbUseNetworkServer.Enabled = false;
            this.cbUseNetworkServer.Checked = false;
            ChangeServerEnable(false);
        }
        else
        {
            ChangeServerEnable(this.cbUseNetworkServer.Checked);
        }

        // The local database path applies only when the network update server is not in use.
        this.gbLocalSourceDBPath.Enabled = !PritezaSettings.EnableUseNetworkUpdateServer;

        this.cbMailNotification.Checked = PritezaSettings.NotifyAboutIncomingPritezaMessages;

        // Limits come from ApertureConstructor so the defaults entered here stay within what
        // apertures accept.
        this.nudDoorWidth.Maximum = ApertureConstructor.MaximumDoorWidth;
        this.nudDoorHeight.Maximum = ApertureConstructor.MaximumDoorHeight;
        this.nudDoorMountingHeight.Maximum = ApertureConstructor.MaximumDoorMountingHeight;
        this.nudDoorWidth.Minimum = ApertureConstructor.MinimumDoorWidth;
        this.nudDoorHeight.Minimum = ApertureConstructor.MinimumDoorHeight;
        this.nudDoorMountingHeight.Minimum = ApertureConstructor.MinimumDoorMountingHeight;

        this.nudWindowWidth.Maximum = ApertureConstructor.MaximumWindowWidth;
        this.nudWindowWidth.Minimum = ApertureConstructor.MinimumWindowWidth;
        this.nudWindowHeight.Maximum = ApertureConstructor.MaximumWindowHeight;
        this.nudWindowHeight.Minimum = ApertureConstructor.MinimumWindowHeight;
        this.nudWindowMountingHeight.Maximum = ApertureConstructor.MaximumWindowMountingHeight;
        this.nudWindowMountingHeight.Minimum = ApertureConstructor.MinimumWindowMountingHeight;
        this.nudHollowWidth.Minimum = ApertureConstructor.MinimumHollowWidth;
        this.nudHollowHeight.Minimum = ApertureConstructor.MinimumHollowHeight;

        this.textBoxProjectsPath.Text = PritezaSettings.ProjectsPath;

        // The loading flag is raised around the checkbox assignment so its change handler can tell
        // a programmatic fill from a user click.
        isPreferencesFormLoading = true;
        this.checkBoxCustomOutputPictureFolder.Checked = PritezaSettings.UseCustomOutputPictureFolder;
        // The folder text box and browse button are shown only while a custom output folder is in
        // use.
        this.textBoxCustomOutputPictureFolder.Visible = this.buttonBrouseCustomOutputPictureFolder.Visible = this.checkBoxCustomOutputPictureFolder.Checked;
        textBoxCustomOutputPictureFolder.Text = PritezaSettings.CustomOutputPictureFolder;
        isPreferencesFormLoading = false;

        var phototuningAntialiazingType = PritezaSettings.PhotoTuningAntialiasing;
        // The combo box has two states: None maps to index 0, subsampling and FXAA both map to
        // index 1, and any other type falls back to 0.
        if (phototuningAntialiazingType == FrameworkEnum.AntialiasingType.None)
        {
            this.comboBoxAntialiazing.SelectedIndex = 0;
        }
        else if (phototuningAntialiazingType == FrameworkEnum.AntialiasingType.Subsampling ||
                 phototuningAntialiazingType == FrameworkEnum.AntialiasingType.FXAA)
        {
            this.comboBoxAntialiazing.SelectedIndex = 1;
        }
        else
        {
            this.comboBoxAntialiazing.SelectedIndex = 0;
        }

#if OTHER_VERSION
        var renderingMode = PritezaSettings.CurrentUserSettings.RenderingMode;

        switch (renderingMode)
        {
            // In ddr mode fast camera navigation is forced off and locked; in raytracing mode the
            // saved value is shown. Any other mode leaves the checkbox untouched.
            case RenderingModeEnum.ddr:
                {
                    this.checkBoxCameraFastNavigation.Checked = false;
                    this.checkBoxCameraFastNavigation.Enabled = false;
                    break;
                }
            case RenderingModeEnum.raytracing:
                {
                    this.checkBoxCameraFastNavigation.Checked = PritezaSettings.CurrentUserSettings.Is3DCameraNavigationFastRenderingModeEnabled;
                    break;
                }
        }
#endif

        this.cbImageQuality.SelectedIndex = Math.Min(PritezaSettings.CurrentUserSettings.ImageQuality, this.cbImageQuality.Items.Count - 1);

        this.comboBoxSkies.SelectedItem = SkyManager.GetUIName(PritezaSettings.DefaultSkyName);

        this.checkBoxBathIsImmured.Checked = PritezaSettings.ImmureBathtubs;

        if (PritezaSettings.ImmureBathtubsAngularShape)
        {
            this.radioButtonShapeTypeAngular.Checked = true;
        }
        else
        {
            this.radioButtonShapeTypeRound.Checked = true;
        }

        // The segment length applies only to the round immured shape.
        this.numericBathtubImmureSegmentLength.Enabled =
            this.radioButtonShapeTypeRound.Checked && this.radioButtonShapeTypeRound.Enabled;
        this.numericBathtubImmureEnlargeSize.Value = new decimal(PritezaSettings.ImmureBathtubsEnlargeSize);
        this.numericBathtubImmureSegmentLength.Value = new decimal(PritezaSettings.ImmureBathtubsSegmentLength);

        this.nudBathtubFootSpaceHeight.Value = (decimal)PritezaSettings.CurrentUserSettings.BathtubFootSpaceHeight;
        this.nudBathtubFootSpaceDepth.Value = (decimal)PritezaSettings.CurrentUserSettings.BathtubFootSpaceDepth;
        this.CreateFootSpaceForBathCheckBox.Checked = PritezaSettings.CurrentUserSettings.CreateFootSpaceForBath;
#if OTHER_VERSION
        this.ExtendSanitaryMuralCheckBox.Checked = PritezaSettings.CurrentUserSettings.ExtendSanitaryMural;
#endif
        this.CreateLedLightForBathCheckBox.Checked = PritezaSettings.CurrentUserSettings.CreateLedLightForBath;
#if OTHER_VERSION
        this.nudMaxSaniMuralAdjoiningDistance.Value = (decimal)PritezaSettings.CurrentUserSettings.MaxSaniMuralAdjoiningDistance;
#endif
        this.nudWashbasinMountingHeightCorrection.Value = new decimal(PritezaSettings.WashbasinMountingHeightCorrectionValue);
        this.cbMirrorSanitaryGeometryWhileRoomFlip.Checked = PritezaSettings.CurrentUserSettings.MirrorSanitaryGeometryWhileRoomFlip;

        InitSideBrowser();

        this.Navigation_trackBar.Value = PritezaSettings.CurrentUserSettings.AnimationSpeed;
        // Called directly, as for a move of the track bar, for the value just loaded.
        OnNavigationTrackBarValueChanged(null, null);

#if OTHER_VERSION
        UpdateEnvironmentShadowControls();
        UpdatePanoramaViewShadowControls();
#endif

#if OTHER_VERSION
        this.userClusteringMatrixControl1.Init();
        this.infoRegisterSettingsControl1.InitPage();
#endif

#if OTHER_VERSION
        this.analyticsControl1.AddGaebToProjectArchive = PritezaSettings.CurrentUserSettings.AddGaebToProjectArchive;
        this.analyticsControl1.AllowCollectStatistics = PritezaSettings.AnalysisEnabled == Analyser.CollectStatisticsFlags.AllowCollectStatistics;
        this.analyticsControl1.EnabledPriteZaLite = PritezaSettings.LiteMode;
#endif

        // The statistics and lite-mode checkboxes are shown only in developers mode.
#if OTHER_VERSION
        this.analyticsControl1.VisibleCollectStatisticsCheckBox = PritezaSettings.CurrentUserSettings.DevelopersMode;
        this.analyticsControl1.VisibleEnabledPriteZaLiteCheckBox = PritezaSettings.CurrentUserSettings.DevelopersMode;
#endif

#if OTHER_VERSION
        this.sideBrowserILSControl.InitControl();
#endif

        // Move panelSideBrowserProfilesSettings
        var pageTabRect = this.m_tabPages.GetTabRect(0);
        // The profile panel is docked along the bottom of the client area, starting 4 pixels right
        // of the first tab header. Its height is 76 pixels scaled for DPI; for example, at 150
        // percent scaling it would be 114 pixels.
        var deltaX = pageTabRect.Width + 4;
        this.panelSideBrowserProfilesSettings.Location = new System.Drawing.Point(deltaX, this.ClientRectangle.Height - DpiCompensateHelper.CompensateDpi(76));
        this.panelSideBrowserProfilesSettings.Size = new System.Drawing.Size(this.ClientRectangle.Width - deltaX, DpiCompensateHelper.CompensateDpi(76));

        // Select Default Viewtype
        foreach (var item in this.cbDefaultViewType.Items)
        {
            // The default view type is matched by the full type name of each item against the
            // stored class name; if none matches, the selection is left as it was.
            if (item.GetType().ToString() == PritezaSettings.DefaultViewpointClassName)
            {
                this.cbDefaultViewType.SelectedItem = item;
                break;
            }
        }

#if OTHER_VERSION
        UpdateTreePositioningMode();
#endif
        UpdateUserSettingsControlValues();
        m_tilingControl.LoadUserSavedPreferences();
        m_phototuningControl.InitControl();

        if (updateFormPropertiesDialog)
        {
            UpdateInitialData();
        }
    }

    /// <summary>
    /// On OK, stores what the boxes that UpdateFormProperties fills from a setting show, each to that setting. Left
    /// out: the boxes whose handlers store them as they change, the customer ID (activation sets it) and a box
    /// left without a selection.
    /// </summary>
    private void StoreFormProperties()
    {
        var user = PritezaSettings.CurrentUserSettings;
        if (this.currencyBox.SelectedItem != null)
        {
            user.CurrentCurrency = (Priteza.Datamodel.Details.Currency)this.currencyBox.SelectedItem;
        }
        user.RecoverInfo = this.checkboxRecoverInfo.Checked;
        user.SaveTilePicturesWithProject = this.checkboxSaveTilePictures.Checked;
        user.SaveGeometryWithProject = this.checkboxSaveObjectGeometry.Checked;
        user.RecoverTime = (int)this.recoverTimeMinutesBox.Value;
        user.CountLastRecoverProjects = (int)this.proportionsBox.Value;
        user.UseTimePeriodForAutoRecovery = this.recoveryPeriodRadioButton.Checked;
        user.CountDaysRecoverProjects = (this.periodBox.SelectedIndex + 1) * 7;
        user.ShowTooltips = this.cbShowTooltips.Checked;
        user.DoorOpeningDirection = this.doorOpeningDirectionList.SelectedIndex == 1;
        user.DoorTopWindow = this.cbDoorTop.Checked;
        user.DoorSill = this.cbDoorSill.Checked;
        user.CurrentName = this.nameBox.Text;
        user.CurrentAddress = this.adressBox.Text;
        user.CurrentCompany = this.companyBox.Text;
        user.CurrentUserEmail = this.emailAdressBox.Text;
        user.WallTileViewProjectionLineHeight = this.nudWallTileViewProjectionLineHeight.GetValue();
        user.DefaultCenterViewpointHeight = (int)nudDefaultCenterViewpointHeight.GetValue();
        user.DefaultCameraViewAngle = (int)nudDefaultCameraViewAngle.GetValue();
        user.RoofBevelDepth2MProjectionLineEnabled = this.RoofBevelDepth2MProjectionLineEnabledCheckBox.Checked;
        user.WallTileViewProjectionLineEnable = this.WallTileViewProjectionLineEnabledCheckBox.Checked;
        user.HideWallsDuringAnimation = this.cbHideWallsDuringAnimation.Checked;
        user.ShowView3DLandGrid = this.cbShowBasePlane.Checked;
        user.OpenVRRoomRotationAngle = (int)m_numericOpenVRInitialRotation.GetValue();
        user.UseRandomViewpointOrder = this.cbUseRandomViewpointOrder.Checked;
        user.AnimateCameraDuringViewpointsChange = this.cbAnimateCameraDuringViewpointsChange.Checked;
        ModuleProperties.Instance.EnableSplineAnimation = this.cbEnableSplineAnimation.Checked;
        ModuleProperties.Instance.DownloadTileMapsOnDemand = this.downloadTileMapsOnDemandCheckBox.Checked;
        PritezaSettings.NetworkSynchronizationTilePrices = this.cb3DCatalogSynchronizationTilePrices.Checked;
        PritezaSettings.NetworkSynchronizationSaniPrices = this.cb3DCatalogSynchronizationSaniPrices.Checked;
        if (this.cbNetworkServerProtocol.SelectedItem != null)
        {
            PritezaSettings.NetworkServerProtocol = this.cbNetworkServerProtocol.SelectedItem.ToString();
        }
        PritezaSettings.NetworkCheckUpdates = this.cbNetworkCheckUpdates.Checked;
        PritezaSettings.NetworkServerEnableSSPI = this.cbNetworkServerEnableSSPI.Checked;
        PritezaSettings.NetworkServerSSPIWindowsUserLogin = this.txtNetworkServerSSPIWindowsUserLogin.Text;
        PritezaSettings.NetworkServerSSPIWindowsUserPassword = this.txtNetworkServerSSPIWindowsUserPassword.Text;
        PritezaSettings.NotifyAboutIncomingPritezaMessages = this.cbMailNotification.Checked;
        PritezaSettings.ProjectsPath = this.textBoxProjectsPath.Text;
        PritezaSettings.UseCustomOutputPictureFolder = this.checkBoxCustomOutputPictureFolder.Checked;
        PritezaSettings.CustomOutputPictureFolder = this.textBoxCustomOutputPictureFolder.Text;
        user.ImageQuality = this.cbImageQuality.SelectedIndex;
        PritezaSettings.ImmureBathtubs = this.checkBoxBathIsImmured.Checked;
        PritezaSettings.ImmureBathtubsAngularShape = this.radioButtonShapeTypeAngular.Checked;
        PritezaSettings.ImmureBathtubsEnlargeSize = (double)this.numericBathtubImmureEnlargeSize.Value;
        PritezaSettings.ImmureBathtubsSegmentLength = (double)this.numericBathtubImmureSegmentLength.Value;
        user.BathtubFootSpaceHeight = (double)this.nudBathtubFootSpaceHeight.Value;
        user.BathtubFootSpaceDepth = (double)this.nudBathtubFootSpaceDepth.Value;
        user.CreateFootSpaceForBath = this.CreateFootSpaceForBathCheckBox.Checked;
        user.CreateLedLightForBath = this.CreateLedLightForBathCheckBox.Checked;
        PritezaSettings.WashbasinMountingHeightCorrectionValue = (double)this.nudWashbasinMountingHeightCorrection.Value;
        user.MirrorSanitaryGeometryWhileRoomFlip = this.cbMirrorSanitaryGeometryWhileRoomFlip.Checked;
        ModuleProperties.Instance.CountObjectToShowPerPageInSideBrowser = (int)this.numericCountObjectToShowPerPage.Value;
        if (this.visualizationModeBox.SelectedIndex >= 0)
        {
            user.VisualizationQuality = (GraphicQuality)this.visualizationModeBox.SelectedIndex;
        }
        if (this.comboBoxSkies.SelectedIndex >= 0)
        {
            PritezaSettings.DefaultSkyName = skyKeys[this.comboBoxSkies.SelectedIndex];
        }
        if (this.cbDefaultViewType.SelectedItem != null)
        {
            PritezaSettings.DefaultViewpointClassName = this.cbDefaultViewType.SelectedItem.GetType().ToString();
        }
    }

    /// <summary>
    /// Snapshot taken after the controls are filled, so it reflects the settings as they were when
    /// the dialog opened.
    /// </summary>
    private void UpdateInitialData()
    {
        this.initialUseCustomProxy = PritezaSettings.UseCustomProxy;
        this.initialProxyHost = PritezaSettings.ProxyHost;
        this.initialProxyPort = PritezaSettings.ProxyPort;
        this.initialProxyUserName = PritezaSettings.ProxyUserName;
        this.initialProxyPassword = PritezaSettings.ProxyPassword;

        this.initialUseNetworkUpdateServer = PritezaSettings.EnableUseNetworkUpdateServer;
        this.initialNetworkServerAddress = PritezaSettings.NetworkServerAddress;
        this.initialNetworkServerPort = PritezaSettings.NetworkServerPort;
    }

    /// <summary>
    /// Only the proxy values are compared; the update-server values stored in UpdateInitialData are
    /// not checked here. Returns true on the first difference.
    /// </summary>
    private bool IsChangedNetworkSettings()
    {
        if (this.initialUseCustomProxy != PritezaSettings.UseCustomProxy)
        {
            return true;
        }

        if (this.initialProxyHost != PritezaSettings.ProxyHost)
        {
            return true;
        }

        if (this.initialProxyPort != PritezaSettings.ProxyPort)
        {
            return true;
        }

        if (this.initialProxyUserName != PritezaSettings.ProxyUserName)
        {
            return true;
        }

        if (this.initialProxyPassword != PritezaSettings.ProxyPassword)
        {
            return true;
        }

        return false;
    }

    private void InitSideBrowser()
    {
        this.numericCountObjectToShowPerPage.Value = ModuleProperties.Instance.CountObjectToShowPerPageInSideBrowser;

        // The flag is false while the profile list is refilled, so the selection-changed handler
        // returns early and does not refill the grid for each intermediate selection; it is set
        // back to true once the list and selection are in place.
        isSideBrowserSettingsProfileInitializing = false;
        this.cbSideBrowserProfiles.Items.Clear();

        // Profile resolution falls through three lookups: the stored profile ID, then a profile
        // whose item settings match the current side-browser settings, then the custom profile
        // made from those settings.
        var currentSideBrowserSettingsProfile = SideBrowserSettingsManager.Instance.GetProfileInfo(ModuleProperties.Instance.SelectedSideBrowserSettingsID);
        var sideBrowserItemsSettings = SideBrowserSettings.Instance.GetItemsSettings();
        if (currentSideBrowserSettingsProfile == null)
        {
            currentSideBrowserSettingsProfile = SideBrowserSettingsManager.Instance.GetAvailableProfileSettings(sideBrowserItemsSettings);
        }
        if (currentSideBrowserSettingsProfile == null)
        {
            currentSideBrowserSettingsProfile = SideBrowserSettingsManager.Instance.CreateNewProfileWithCurrentSetings(sideBrowserItemsSettings);
        }
        foreach (var sideBrowserProfileItem in SideBrowserSettingsManager.Instance.SideBrowserSettingsItems)
        {
            this.cbSideBrowserProfiles.Items.Add(sideBrowserProfileItem);
        }
        // The resolved profile must already be among the added items for the combo box to show it
        // as selected; otherwise SelectedItem stays unset and GetUserSideBrowserItemsSettings
        // falls back to the live settings.
        this.cbSideBrowserProfiles.SelectedItem = currentSideBrowserSettingsProfile;

        isSideBrowserSettingsProfileInitializing = true;

        var color = this.m_databaseList.Parent.BackColor;

        this.m_databaseList.BackgroundColor = color;
        this.m_databaseList.RowHeadersDefaultCellStyle.BackColor = color;
        this.m_databaseList.RowHeadersDefaultCellStyle.SelectionBackColor = color;
        this.m_databaseList.ColumnHeadersDefaultCellStyle.SelectionBackColor = color;
        this.m_databaseList.RowsDefaultCellStyle.BackColor = color;

        this.columnName.HeaderText = FrameworkStrings.NAME;
        this.columnShortcut.HeaderText = FrameworkStrings.SHORTCUT;
        this.columnVisibleInPriteza.HeaderText = ControlsStrings.VISIBLE_IN_SIDE_BROWSER;
        // The header names Ctrl+F11 as the key combination for consultation mode.
        this.columnVisibleInConsultationMode.HeaderText = ControlsStrings.VISIBLE_IN_CONSULTATION_MODE + " (Ctrl+F11)";

        FillSideBrowserGrid(GetUserSideBrowserItemsSettings());
    }

    /// <summary>
    /// Rebuilds the shortcut grid from scratch, one row per item, in list order. Columns are by
    /// position: 0 name, 1 shortcut combo box, 2 visible in the side browser, 3 visible in
    /// consultation mode.
    /// </summary>
    private void FillSideBrowserGrid(System.Collections.Generic.List<Priteza.MiroTo.BasketBrowser.SideBrowserItemSettings> userSideBrowserProfileItem)
    {
        this.m_databaseList.Rows.Clear();

        // Shortcut choices are an empty entry (no shortcut) followed by A to Z and 0 to 9, 37
        // entries in all.
        var shortNameCollection = new List<string>();
        shortNameCollection.Add(string.Empty);

        for (var asciiCode = 'A'; asciiCode <= 'Z'; asciiCode++)
        {
            shortNameCollection.Add(asciiCode.ToString());
        }

        for (var asciiCode = '0'; asciiCode <= '9'; asciiCode++)
        {
            shortNameCollection.Add(asciiCode.ToString());
        }

        // Adds all rows in one call so the loop below can address them by index.
        this.m_databaseList.Rows.Add(userSideBrowserProfileItem.Count);


        // userSideBrowserShortcuts maps each database type to its shortcut text; it is cleared
        // first so a profile switch does not leave entries from the previous profile. Adding a
        // database type twice would throw, so each type may occur once per list.
        this.userSideBrowserShortcuts.Clear();
        for (var index = 0; index < userSideBrowserProfileItem.Count; index++)
        {
            // The row keeps its database type in Tag so edits can be mapped back to the item.
            this.m_databaseList.Rows[index].Tag = userSideBrowserProfileItem[index].DatabaseType;

            // The basket is not looked up in the database managers; it gets a fixed label instead.
            if (userSideBrowserProfileItem[index].DatabaseType == DatabaseTypes.QRBasket)
            {
                this.m_databaseList.Rows[index].Cells[0].Value = "QR " + FrameworkStrings.BASKET;
            }
            else
            {
                // A catalogue with no database manager here (the object library, the roofs and
                // dormers) gets the side browser's own name for it.
                Priteza.Framework.DB.Managers.BaseDBManager manager;
                this.m_databaseList.Rows[index].Cells[0].Value =
                    CommonDatabaseManager.Instance.DBManagers.TryGetValue(userSideBrowserProfileItem[index].DatabaseType, out manager)
                        ? manager.DatabaseInfo.Name : SideBrowserSettings.Instance.GetItemName(userSideBrowserProfileItem[index].DatabaseType);
            }

            var dataGridViewComboBoxCell = (DataGridViewComboBoxCell)this.m_databaseList.Rows[index].Cells[1];
            // Each cell gets its own copy of the choice list rather than sharing one instance
            // across rows.
            var datasource = new List<string>();
            datasource.AddRange(shortNameCollection);
            dataGridViewComboBoxCell.DataSource = datasource;

            // The value type is set before the value so the stored shortcut text matches the
            // string entries of the data source.
            dataGridViewComboBoxCell.ValueType = typeof(string);
            // The shortcut is known before its cell is set: setting the cell raises OnCellValueChanged,
            // which compares it with the known one.
            this.userSideBrowserShortcuts.Add(userSideBrowserProfileItem[index].DatabaseType, userSideBrowserProfileItem[index].ShortCutText);
            dataGridViewComboBoxCell.Value = userSideBrowserProfileItem[index].ShortCutText;
            this.m_databaseList.Rows[index].Cells[2].Value = userSideBrowserProfileItem[index].VisibleInPriteza;
            this.m_databaseList.Rows[index].Cells[3].Value = userSideBrowserProfileItem[index].VisibleInConsultationMode;
        }
    }

    /// <summary>
    /// Uses the items of the profile selected in the combo box; when nothing or an item of another
    /// type is selected, the current side-browser settings are used instead.
    /// </summary>
    private List<SideBrowserItemSettings> GetUserSideBrowserItemsSettings()
    {
        if (cbSideBrowserProfiles.SelectedItem is SideBrowserProfileItem userSideBrowserProfileItem)
        {
            return userSideBrowserProfileItem.ItemSettings;
        }
        else
        {
            return SideBrowserSettings.Instance.GetItemsSettings();
        }
    }

    #region Private event handlers
    /// <summary>
    /// Ignores selection changes while InitSideBrowser is repopulating the profile combo box (flag
    /// false); afterwards each new selection rebuilds the grid from that profile's item settings.
    /// </summary>
    private void OnCbSideBrowserProfilesSelectedChanged(object sender, EventArgs e)
    {
        if (!isSideBrowserSettingsProfileInitializing)
        {
            return;
        }

        FillSideBrowserGrid(GetUserSideBrowserItemsSettings());
    }
    #endregion
}
