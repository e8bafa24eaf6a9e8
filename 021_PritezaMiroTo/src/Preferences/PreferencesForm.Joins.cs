using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;

namespace Priteza.MiroTo.Preferences
{
    /// <summary>
    /// The fields, methods and handlers that the pieces of the form use and none of them declares.
    /// </summary>
    partial class PreferencesForm
    {
        /// <summary>The keys of the skies listed in the sky box, in the same order.</summary>
        private readonly List<string> skyKeys = new List<string>();
        /// <summary>Set when closing must warn that the required databases are not installed.</summary>
        private bool warnDatabasesNotInstalled;
        private bool isPreferencesFormLoading;
        private bool isSideBrowserSettingsProfileInitializing;
        private bool measurementUnitChanged;
        private bool settingsEventsEnabled = true;
        /// <summary>The shortcut of each catalogue as the grid showed it when it was filled.</summary>
        private readonly Dictionary<DatabaseTypes, string> userSideBrowserShortcuts = new Dictionary<DatabaseTypes, string>();

        /// <summary>The language changed: the texts the form builds itself follow it.</summary>
        private void UpdateLocalizedTexts()
        {
            RenameMenuToolstripButtonTexts();
        }

        /// <summary>The output page shows the stored output settings, or stores what it shows.</summary>
        private void UpdateOutputDevices(bool load)
        {
            if (load)
            {
                m_outputControl.LoadFromPreferences();
            }
            else
            {
                m_outputControl.SaveToPreferences();
            }
        }

        /// <summary>The proxy's address and port are edited only while the proxy is used.</summary>
        private void ProxySettingsEnableChanged(bool enabled)
        {
            txtProxyAddress.Enabled = nudProxyPort.Enabled = enabled;
        }

        /// <summary>The proxy's login (user name and password) follows the proxy check box.</summary>
        private void ChangeProfile()
        {
            txtProxyUserName.Enabled = txtProxyPassword.Enabled = cbUseCustomProxy.Checked;
        }

        /// <summary>
        /// The network server's fields are edited only while the server is used; the local source
        /// of the databases only while it is not.
        /// </summary>
        private void ChangeServerEnable(bool enabled)
        {
            txtNetworkServerAddress.Enabled = nudNetworkServerPort.Enabled = cbNetworkServerProtocol.Enabled = enabled;
            cbNetworkServerEnableSSPI.Enabled = txtNetworkServerSSPIWindowsUserLogin.Enabled = txtNetworkServerSSPIWindowsUserPassword.Enabled = enabled;
            cbNetworkCheckUpdates.Enabled = cb3DCatalogSynchronizationTilePrices.Enabled = cb3DCatalogSynchronizationSaniPrices.Enabled = enabled;
            gbLocalSourceDBPath.Enabled = !enabled;
        }

        /// <summary>
        /// The proxy and network-server values the dialog edits (those UpdateInitialData records) are
        /// stored as they change, each field its own value.
        /// </summary>
        private void OnNetworkSettingChanged(object sender, EventArgs e)
        {
            if (!settingsEventsEnabled)
            {
                return;
            }
            var settings = Get.PritezaSettings;
            if (sender == cbUseCustomProxy)
            {
                settings.UseCustomProxy = cbUseCustomProxy.Checked;
                ProxySettingsEnableChanged(cbUseCustomProxy.Checked);
                ChangeProfile();
            }
            else if (sender == txtProxyAddress) { settings.ProxyHost = txtProxyAddress.Text; }
            else if (sender == nudProxyPort) { settings.ProxyPort = (int)nudProxyPort.Value; }
            else if (sender == txtProxyUserName) { settings.ProxyUserName = txtProxyUserName.Text; }
            else if (sender == txtProxyPassword) { settings.ProxyPassword = txtProxyPassword.Text; }
            else if (sender == cbUseNetworkServer)
            {
                settings.EnableUseNetworkUpdateServer = cbUseNetworkServer.Checked;
                ChangeServerEnable(cbUseNetworkServer.Checked);
            }
            else if (sender == txtNetworkServerAddress) { settings.NetworkServerAddress = txtNetworkServerAddress.Text; }
            else if (sender == nudNetworkServerPort) { settings.NetworkServerPort = (int)nudNetworkServerPort.Value; }
        }

        /// <summary>
        /// The box's second entry stands for subsampling and FXAA alike: the stored type changes only
        /// when the box is switched between no antialiasing and antialiasing.
        /// </summary>
        private void OnAntialiazingChanged(object sender, EventArgs e)
        {
            bool antialiasing = comboBoxAntialiazing.SelectedIndex > 0;
            if (settingsEventsEnabled && antialiasing != (Get.PritezaSettings.PhotoTuningAntialiasing != FrameworkEnum.AntialiasingType.None))
            {
                Get.PritezaSettings.PhotoTuningAntialiasing = antialiasing ? FrameworkEnum.AntialiasingType.Subsampling : FrameworkEnum.AntialiasingType.None;
            }
        }

        /// <summary>The track bar's position is the animation speed, as in the viewer's viewpoint panel.</summary>
        private void OnNavigationTrackBarValueChanged(object sender, EventArgs e)
        {
            Get.PritezaSettings.CurrentUserSettings.AnimationSpeed = Navigation_trackBar.Value;
        }
    }
}
