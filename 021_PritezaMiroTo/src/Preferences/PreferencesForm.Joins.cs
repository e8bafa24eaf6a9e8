using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.MiroTo.Preferences
{
    /// <summary>
    /// The fields and the two methods that the pieces of the form use and none of them declares.
    /// </summary>
    partial class PreferencesForm
    {
        /// <summary>The keys of the skies listed in the sky box, in the same order.</summary>
        private readonly List<string> diy = new List<string>();
        /// <summary>Set when closing must warn that the required databases are not installed.</summary>
        private bool dkv;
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
    }
}
