/*
 * Exposes one user's settings as typed properties over an archive node tree. InitUserSettings has
 * to run first: it binds userConfigurationRootNode, the node every property reads and writes, and
 * keeps the activation codes that the name, company, email and customer id setters copy into. Each
 * property reads a named sub-node. When the indexer throws ArchiveFormatException for a missing
 * entry, CreateDefaultNode seeds a default, and a setter then writes its value over that seed.
 * Substring checks on CurrentCustomerID decide brand filtering and a fixed active colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;
using Priteza.Framework.Exceptions;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Util = Priteza.Framework.Util.Util;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace Priteza.Framework.Settings
{
    public partial class UserSettings
    {
        /// <summary>
        /// Returns the bound user node itself, or null until InitUserSettings finds a match, so
        /// callers can reach entries that have no typed property here.
        /// </summary>
        public ArchiveNode CurrentUserNode
        {
            get { return this.userConfigurationRootNode; }
        }

        /// <summary>
        /// Only a successful InitUserSettings sets this, and nothing here resets it. The private
        /// setter keeps outside code from marking settings as bound.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool IsUserSettingsInit { get; private set; }

        /// <summary>
        /// Binds this object to the user node whose id attribute matches userId, and keeps the
        /// activation codes that the profile setters mirror into. The first matching node wins.
        /// </summary>
        internal void InitUserSettings(string userId, ArchiveNode userSettingsRootNode,
            ActivationCodes activationCodes)
        {
            // The activation codes are stored before the search, so they are kept even when no
            // node matches and the method throws.
            this.activationCodes = activationCodes;
            // Only direct children of the root are searched, in order, so a matching user node
            // nested deeper is never found.
            foreach (ArchiveNode n in userSettingsRootNode.SubNodes)
            {
                if (n.Name == USER_NODE_NAME)
                {
                    // This is plain string equality, so ids that differ only in case do not match.
                    if (n.Attributes[KEY_USER_ID] == userId)
                    {
                        this.userConfigurationRootNode = n;
                        IsUserSettingsInit = true;
                        return;
                    }
                }
            }

            // When no user node matches, nothing is bound and IsUserSettingsInit stays false.
            throw new SettingsFormatError("Cannot get current user settings by user-id.");
        }

        /// <summary>
        /// Writes a raw entry under the current user node. When the entry is missing, the indexer
        /// throws ArchiveFormatException and the entry is added instead.
        /// </summary>
        public void SetValue(string keyNode, string keyValue)
        {
            // A bound user node is required. With none, the access throws a null reference error,
            // which the ArchiveFormatException handler does not catch.
            try
            {
                userConfigurationRootNode.SubNodes[keyNode].Value = keyValue;
            }
            catch (ArchiveFormatException)
            {
                // Add takes both the key and the value, so a created entry holds keyValue at once,
                // with no separate default step.
                userConfigurationRootNode.SubNodes.Add(keyNode, keyValue);
            }
        }

        public string UserID
        {
            // This reads the same attribute InitUserSettings matched on, so after binding it
            // equals the userId passed there.
            get { return userConfigurationRootNode.Attributes[KEY_USER_ID]; }
        }


        [SettingsType(PriteZaSettingsType.Pathes)]
        public string CurrentFolderPath
        {
            // A missing entry is created with the projects path and that same path is returned, so
            // the first read and later reads agree.
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes[PROPERTY_CFG_CURRENT_FOLDER_PATH].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(PROPERTY_CFG_CURRENT_FOLDER_PATH, Get.PritezaSettings.ProjectsPath);
                    return Get.PritezaSettings.ProjectsPath;
                }
            }
            set
            {
                try
                {
                    // Like most getters here, this setter has no null check, so it needs a bound
                    // user node.
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_CURRENT_FOLDER_PATH].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    // The indexer can only assign to an entry that exists, so a missing entry is
                    // seeded with the projects path first and then overwritten. Every setter in
                    // this file keeps this seed-then-write order.
                    CreateDefaultNode(PROPERTY_CFG_CURRENT_FOLDER_PATH, Get.PritezaSettings.ProjectsPath);
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_CURRENT_FOLDER_PATH].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public string CurrentLanguage
        {
            get
            {
                try
                {
                    if (userConfigurationRootNode == null)
                    {
                        return null;
                    }

                    // A null user node yields null rather than a default, so callers can tell that
                    // settings are not bound yet.
                    return userConfigurationRootNode.SubNodes[PROPERTY_CFG_LANGUAGE].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The missing entry is seeded from the Windows language, or English when that
                    // is empty. The first read still returns English whatever was stored.
                    string language = Get.PritezaSettings.GetCurrentWindowsLanguage();
                    // The seed falls back to English for both a null and an empty Windows
                    // language.
                    if (string.IsNullOrEmpty(language))
                    {
                        language = "English";
                    }

                    CreateDefaultNode(PROPERTY_CFG_LANGUAGE, language);
                    return "English";
                }
            }
            set
            {
                try
                {
                    // The node is written first, so the registry write only happens once the node
                    // update has succeeded.
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_LANGUAGE].Value = value;
                    // The language is also written to the registry. If access is denied, the node
                    // keeps the new value and the registry write is skipped.
                    try
                    {
                        // A null key means nothing is written to the registry and no error is
                        // raised.
                        var writeKey = PritezaSettings.GetPritezaRegistryKey(true, true);
                        var key = writeKey;
                        if (key != null)
                        {
                            // The value name is written exactly as spelled here, so anything
                            // reading it back must use the same text.
                            key.SetValue("UILnguage", value);
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
                catch (ArchiveFormatException)
                {
                    // The registry write sits inside the first try block, so when the entry is
                    // missing it is skipped entirely and only the node is seeded and updated.
                    CreateDefaultNode(PROPERTY_CFG_LANGUAGE, "English");
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_LANGUAGE].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Pathes)]
        public string UserDataPath
        {
            get
            {
                try
                {
                    // Before the user node is bound, the path comes straight from Windows without
                    // being stored.
                    if (userConfigurationRootNode != null)
                    {
                        // The entry key is a literal repeated in getter and setter, so both must
                        // change together.
                        return userConfigurationRootNode.SubNodes["userdata-folder"].Value;
                    }
                    else
                    {
                        return GetWindowsUserDataPath();
                    }
                }
                catch (ArchiveFormatException)
                {
                    // The Windows path is stored as well as returned, so later reads give this
                    // same value even if the Windows path changes afterwards.
                    string userDataPath = GetWindowsUserDataPath();
                    CreateDefaultNode("userdata-folder", userDataPath);
                    return userDataPath;
                }
            }
            set
            {
                try
                {
                    // Unlike the getter, the setter has no null check, so it needs a bound user
                    // node.
                    userConfigurationRootNode.SubNodes["userdata-folder"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    // The seed is the current Windows path, and the new value is written over it
                    // straight away.
                    string userDataPath = GetWindowsUserDataPath();
                    CreateDefaultNode("userdata-folder", userDataPath);
                    userConfigurationRootNode.SubNodes["userdata-folder"].Value = value;
                }
            }
        }

        /// <summary>
        /// The custom-data flag takes precedence. Otherwise the program's own user path is tried,
        /// and the default user data path is used when that is empty.
        /// </summary>
        private string GetWindowsUserDataPath()
        {
            if (AllUsersDataPaths.UseWindowsUserFolderForCustomData)
            {
                return AllUsersDataPaths.GetDefaultUserDataPath(false);
            }

            // The program's own user path is asked for only when the custom-data flag is off.
            var userDataPath = Get.Framework.PritezaSettings.GetElectronSafePritezaUserPath();
            if (string.IsNullOrEmpty(userDataPath))
            {
                // Both fallbacks pass false, so they return the same kind of path whichever route
                // was taken.
                userDataPath = AllUsersDataPaths.GetDefaultUserDataPath(false);
            }

            return userDataPath;
        }

        /// <summary>
        /// True when lengths are entered and stored in the imperial system, so the "_I" entries
        /// are used.
        /// </summary>
        public bool IsImperialMeasurementSystem()
        {
            // This goes through CurrentMeasurementSystem, so it is false before any user node is
            // bound, because that property then reports Metric.
            return CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial;
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public Unit.MeasurementSystem CurrentMeasurementSystem
        {

            get
            {
                try
                {
                    // Metric is returned when no user node is bound and whenever the stored text
                    // is neither Metric nor Imperial.
                    if (userConfigurationRootNode == null)
                    {
                        return Unit.MeasurementSystem.Metric;
                    }

                    // The stored text is compared with the enum names, so it must be exactly
                    // "Metric" or "Imperial". For example, "imperial" in lower case falls through
                    // to the Metric default.
                    if (userConfigurationRootNode.SubNodes["current-measurement-system"].Value ==
                        Unit.MeasurementSystem.Metric.ToString())
                    {
                        return Unit.MeasurementSystem.Metric;
                    }

                    if (userConfigurationRootNode.SubNodes["current-measurement-system"].Value ==
                        Unit.MeasurementSystem.Imperial.ToString())
                    {
                        return Unit.MeasurementSystem.Imperial;
                    }

                    return Unit.MeasurementSystem.Metric;
                }
                catch (ArchiveFormatException)
                {
                    // The entry is seeded from defaultMeasurementSystem, but this first read
                    // returns Metric whatever that default holds.
                    CreateDefaultNode("current-measurement-system", defaultMeasurementSystem);
                    return Unit.MeasurementSystem.Metric;
                }
            }

            set 
            {
                try
                {
                    // The enum name is written, which is the exact text the getter compares
                    // against.
                    userConfigurationRootNode.SubNodes["current-measurement-system"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-measurement-system", defaultMeasurementSystem);
                    userConfigurationRootNode.SubNodes["current-measurement-system"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Unit CurrentUnit
        {
            get
            {
                try
                {
                    // cm is the result when the node is null or the stored text matches none of
                    // the unit IDs.
                    Unit result = Unit.cm;

                    if (userConfigurationRootNode != null)
                    {
                        // Each test reads the entry again. The unit IDs have distinct names, so at
                        // most one test matches and sets result.
                        if (userConfigurationRootNode.SubNodes["current-Unit"].Value ==
                            Unit.UnitID.mm.ToString())
                        {
                            result = Unit.mm;
                        }
                        if (userConfigurationRootNode.SubNodes["current-Unit"].Value ==
                            Unit.UnitID.cm.ToString())
                        {
                            result = Unit.cm;
                        }
                        if (userConfigurationRootNode.SubNodes["current-Unit"].Value ==
                            Unit.UnitID.inch.ToString())
                        {
                            result = Unit.inch;
                        }
                        if (userConfigurationRootNode.SubNodes["current-Unit"].Value == Unit.UnitID.m.ToString())
                        {
                            result = Unit.m;
                        }
                        if (userConfigurationRootNode.SubNodes["current-Unit"].Value == Unit.UnitID.foot.ToString())
                        {
                            result = Unit.foot;
                        }
                        if (userConfigurationRootNode.SubNodes["current-Unit"].Value == Unit.UnitID.yard.ToString())
                        {
                            result = Unit.yard;
                        }
                    }

                    // The stored unit is forced to match the measurement system. A metric unit
                    // under Imperial is rewritten to inch, and an imperial unit under Metric to
                    // cm, so the node is changed as a side effect of reading.
                    if (CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                    {
                        // mm, cm and m count as metric here. A unit not listed in either branch is
                        // returned as read.
                        if (result == Unit.mm ||
                             result == Unit.cm ||
                             result == Unit.m)
                        {
                            // Assigning through the setter persists the correction, so the next
                            // read finds a consistent value.
                            CurrentUnit = Unit.inch;
                            // The setter only writes the entry and never reads CurrentUnit back,
                            // so the correction does not recurse.
                            return Unit.inch;
                        }
                    }


                    // As an example, "inch" stored under Metric sets result to Unit.inch. This
                    // branch then rewrites the entry to cm and returns Unit.cm.
                    if (CurrentMeasurementSystem == Unit.MeasurementSystem.Metric)
                    {
                        if (result == Unit.inch ||
                             result == Unit.foot ||
                             result == Unit.yard)
                        {
                            // Reading CurrentMeasurementSystem above may itself seed that entry,
                            // and the setter call here writes the corrected unit before returning.
                            CurrentUnit = Unit.cm;
                            return Unit.cm;
                        }
                    }

                    return result;
                }
                catch (ArchiveFormatException)
                {
                    // A missing unit entry returns cm without the measurement-system correction,
                    // so the first read under Imperial gives cm. The next read finds the seeded
                    // default and corrects it if it is metric.
                    CreateDefaultNode("current-Unit", defaultLengthUnit);
                    return Unit.cm;
                }
            }
            set 
            {
                try
                {
                    // The setter stores the unit ID's text, which is what the getter compares
                    // against.
                    userConfigurationRootNode.SubNodes["current-Unit"].Value = value.ID.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // The entry is seeded from defaultLengthUnit before the new unit is written
                    // over it.
                    CreateDefaultNode("current-Unit", defaultLengthUnit);
                    userConfigurationRootNode.SubNodes["current-Unit"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool DisplayImperialFootZeros
        {
            get 
            {
                try
                {
                    // Boolean.Parse accepts "True" and "False" in any case, and value.ToString()
                    // writes "True" or "False". Only a missing entry is caught here, so unparsable
                    // text still throws.
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["key-display-imperial-foot-zeroes"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The seed is lowercase "false" while the setter writes "True" or "False", and
                    // Boolean.Parse reads both forms.
                    CreateDefaultNode("key-display-imperial-foot-zeroes", "false");
                    return false;
                }
            }

            set 
            {
                try
                {
                    // value.ToString() writes "True" or "False", which the getter parses back.
                    userConfigurationRootNode.SubNodes["key-display-imperial-foot-zeroes"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("key-display-imperial-foot-zeroes", "false");
                    userConfigurationRootNode.SubNodes["key-display-imperial-foot-zeroes"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public bool DisplayImperialInchZeros
        {
            get
            {
                try
                {
                    // Same rules as the foot flag. A missing entry reads as false, and any other
                    // unparsable text throws from Boolean.Parse.
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["key-display-imperial-inch-zeroes"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("key-display-imperial-inch-zeroes", "false");
                    return false;
                }
            }

            set 
            {
                try
                {
                    // The entry key differs from the property name, and both accessors use the
                    // same literal.
                    userConfigurationRootNode.SubNodes["key-display-imperial-inch-zeroes"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("key-display-imperial-inch-zeroes", "false");
                    userConfigurationRootNode.SubNodes["key-display-imperial-inch-zeroes"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Internal)]
        public Currency CurrentCurrency
        {
            get 
            {
                try
                {
                    // Only a missing entry falls back to Currency.Default; an unknown code goes to
                    // Currency.FromCode unchecked.
                    return Currency.FromCode(userConfigurationRootNode.SubNodes["current-currency"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The first read returns Currency.Default instead of parsing the code just
                    // seeded. Later reads go through Currency.FromCode with that seeded code.
                    CreateDefaultNode("current-currency", defaultCurrencyCode);
                    return Currency.Default;
                }
            }

            set 
            {
                try
                {
                    // The currency is stored by its Code, which is the text Currency.FromCode
                    // receives on the next read.
                    userConfigurationRootNode.SubNodes["current-currency"].Value = value.Code;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-currency", defaultCurrencyCode);
                    userConfigurationRootNode.SubNodes["current-currency"].Value = value.Code;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public string CurrentLogo
        {
            get 
            {
                try
                {
                    return userConfigurationRootNode.SubNodes[PROPERTY_CFG_CURRENT_USER_LOGO].Value;
                }
                catch (ArchiveFormatException)
                {
                    // "NoLogo" is both the seed and the first result. The getter gives it no
                    // special meaning, so callers have to compare against that text themselves.
                    CreateDefaultNode(PROPERTY_CFG_CURRENT_USER_LOGO, "NoLogo");
                    return "NoLogo";
                }
            }

            set 
            {
                try
                {
                    // The logo text is stored exactly as given, with no check.
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_CURRENT_USER_LOGO].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(PROPERTY_CFG_CURRENT_USER_LOGO, "NoLogo");
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_CURRENT_USER_LOGO].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public string PictureOnLivingWallFromTileBrowser
        {
            get 
            {
                try
                {
                    return userConfigurationRootNode.SubNodes["picture-on-livingwall-from-tilebrowser"].Value;
                }
                catch (ArchiveFormatException)
                {
                    // The same default constant is used for the seed and the return, so the first
                    // read and later reads agree.
                    CreateDefaultNode("picture-on-livingwall-from-tilebrowser", PROPERTY_CFG_LIVINGWALL_PICTURE_DEFAULT_VALUE);
                    return PROPERTY_CFG_LIVINGWALL_PICTURE_DEFAULT_VALUE;
                }
            }

            set 
            {
                try
                {
                    userConfigurationRootNode.SubNodes["picture-on-livingwall-from-tilebrowser"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("picture-on-livingwall-from-tilebrowser", PROPERTY_CFG_LIVINGWALL_PICTURE_DEFAULT_VALUE);
                    userConfigurationRootNode.SubNodes["picture-on-livingwall-from-tilebrowser"].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public string CurrentAddress
        {
            get 
            {
                try
                {
                    return userConfigurationRootNode.SubNodes["current-address"].Value;
                }
                catch (ArchiveFormatException)
                {
                    // An empty string is both the seed and the first result, so a missing address
                    // and an empty one read the same.
                    CreateDefaultNode("current-address", "");
                    return "";
                }
            }

            set 
            {
                try
                {
                    userConfigurationRootNode.SubNodes["current-address"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-address", "");
                    userConfigurationRootNode.SubNodes["current-address"].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.UserSensitiveInfo)]
        public string CurrentName
        {
            get 
            {
                try
                {
                    // The key comes from a constant, unlike the literal keys used for company and
                    // email.
                    return userConfigurationRootNode.SubNodes[CURRENT_USER_NAME_CFG_KEY].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(CURRENT_USER_NAME_CFG_KEY, "");
                    return "";
                }
            }

            set 
            {
                try
                {
                    userConfigurationRootNode.SubNodes[CURRENT_USER_NAME_CFG_KEY].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(CURRENT_USER_NAME_CFG_KEY, "");
                    userConfigurationRootNode.SubNodes[CURRENT_USER_NAME_CFG_KEY].Value = value;
                }

                // sync with metadata
                if (activationCodes != null)
                {
                    // The activation codes are updated after the node write, even when that write
                    // had to create the entry. When InitUserSettings was given null, only the node
                    // changes.
                    activationCodes.CurrentUserName = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.UserSensitiveInfo)]
        public string CurrentCompany
        {
            get 
            {
                try
                {
                    return userConfigurationRootNode.SubNodes["current-company"].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-company", "");
                    return "";
                }
            }

            set 
            {
                try
                {
                    userConfigurationRootNode.SubNodes["current-company"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-company", "");
                    userConfigurationRootNode.SubNodes["current-company"].Value = value;
                }

                // sync with metadata
                if (activationCodes != null)
                {
                    // Same order as for the name: the node is written first, then the activation
                    // codes when they were supplied.
                    activationCodes.CurrentCompany = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.UserSensitiveInfo)]
        public string UserAvatarUrl
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes["user-avatar-url"].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("user-avatar-url", "");
                    return "";
                }
            }

            set
            {
                try
                {
                    // Avatar and profile URLs live only in the user node. Unlike name, company,
                    // email and customer id, their setters never touch the activation codes.
                    userConfigurationRootNode.SubNodes["user-avatar-url"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("user-avatar-url", "");
                    userConfigurationRootNode.SubNodes["user-avatar-url"].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.UserSensitiveInfo)]
        public string UserProfileUrl
        {
            get
            {
                try
                {
                    return userConfigurationRootNode.SubNodes["user-profile-url"].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("user-profile-url", "");
                    return "";
                }
            }

            set
            {
                try
                {
                    // The profile URL is stored as given, with the same empty-string seed as the
                    // avatar URL.
                    userConfigurationRootNode.SubNodes["user-profile-url"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("user-profile-url", "");
                    userConfigurationRootNode.SubNodes["user-profile-url"].Value = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.UserSensitiveInfo)]
        public string CurrentUserEmail
        {
            get 
            {
                try
                {
                    return userConfigurationRootNode.SubNodes["current-user-email"].Value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-user-email", "");
                    return "";
                }
            }

            set 
            {
                try
                {
                    userConfigurationRootNode.SubNodes["current-user-email"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-user-email", "");
                    userConfigurationRootNode.SubNodes["current-user-email"].Value = value;
                }

                // sync with metadata
                if (activationCodes != null)
                {
                    // The email reaches the activation codes only through this setter. Writing the
                    // entry through SetValue leaves them unchanged.
                    activationCodes.CurrentUserEmail = value;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.UserSensitiveInfo)]
        public string CurrentCustomerID
        {
            get 
            {
                // A null user node returns null, which the customer checks below treat as no
                // match.
                if (userConfigurationRootNode == null)
                {
                    return null;
                }

                try
                {
                    // An empty stored id reads back as empty, and every customer check below
                    // treats that as no match.
                    return userConfigurationRootNode.SubNodes[KEY_CURRENT_CUSTOMER_ID].Value;
                }
                catch (ArchiveFormatException)
                {
                    // A missing id is seeded from defaultEmptyText, the default company set through
                    // SetDefaultCompany, so SetDefaultCompany has to run before the first read to
                    // take effect.
                    CreateDefaultNode(KEY_CURRENT_CUSTOMER_ID, defaultEmptyText);
                    return defaultEmptyText;
                }
            }

            set 
            {
                try
                {
                    // The setter has no null check, unlike the getter, so it needs a bound user
                    // node.
                    userConfigurationRootNode.SubNodes[KEY_CURRENT_CUSTOMER_ID].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CURRENT_CUSTOMER_ID, defaultEmptyText);
                    userConfigurationRootNode.SubNodes[KEY_CURRENT_CUSTOMER_ID].Value = value;
                }

                // sync with metadata
                if (activationCodes != null)
                {
                    // The customer id is copied to the activation codes on every assignment,
                    // including one that had to create the entry first.
                    activationCodes.CurrentCustomerID = value;
                }
            }
        }

        /// <summary>
        /// Stores the fallback customer id used when the node has no customer id entry. An entry
        /// already stored is left unchanged.
        /// </summary>
        internal void SetDefaultCompany(string v)
        {
            // Only the field changes, and nothing is written to the node here.
            defaultEmptyText = v;
        }


        public bool CurrentCustomerIdIsBraverexOrWelrirel()
        {
            // Each check reads CurrentCustomerID on its own, and any of those reads may seed a
            // missing entry from defaultEmptyText.
            return (CurrentCustomerIdIsBraverex() || CurrentCustomerIdIsWelrirel());
        }

        /// <summary>
        /// The check is a substring test, so any id that contains one of these digit runs matches;
        /// for example "146000" matches "46000".
        /// </summary>
        public bool CurrentCustomerIdIsBraverex()
        {
            // CurrentCustomerID is read up to three times in this method, and the first read can
            // create the entry. A null from an unbound node returns false.
            if(string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // Either digit run matches anywhere in the id, so one containing the second run
            // matches even without the first.
            return (CurrentCustomerID.Contains("46000") || CurrentCustomerID.Contains("47000"));
        }

        public bool CurrentCustomerIdIsWelrirel()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // A single substring test, so an id with extra characters around these digits still
            // matches.
            return CurrentCustomerID.Contains("42353");
        }

        public bool CurrentCustomerIdIsDalvaza()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // Same substring rule as the other checks, with the same false result for a null or
            // empty id.
            return CurrentCustomerID.Contains("39934");
        }

        public bool CurrentCustomerIdIsBrivalia()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // The id to match comes from a field declared elsewhere in the class, and the same
            // substring rule applies.
            return CurrentCustomerID.Contains(BrivaliaCustomerID);
        }

        public bool CurrentCustomerIdIsPelvabex()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // Same pattern, with the id to match held in a field rather than a literal.
            return CurrentCustomerID.Contains(PelvabexCustomerID);
        }

        public bool CurrentCustomerIdIsNORRINO()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // Same pattern again, matching the id held in a field by substring.
            return CurrentCustomerID.Contains(NORRINOCustomerID);
        }

        public bool CurrentCustomerIdIsBrivaliaOrPelvabex()
        {
            // True when either check matches. Each check reads the customer id on its own.
            return (CurrentCustomerIdIsBrivalia() || CurrentCustomerIdIsPelvabex());
        }

        public bool CurrentCustomerIdIsSolvenix()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // Substring test like the others, so any id containing these digits is treated as this
            // customer.
            return CurrentCustomerID.Contains("46946");
        }

        /// <summary>
        /// This always returns false, so the Solvenix franchising brand filter below never applies.
        /// </summary>
        public bool CurrentCustomerIdIsSolvenixFranchising()
        {
            return false;
        }

        /// <summary>
        /// Like the Solvenix franchise check, no customer id is known for it here, so no customer
        /// is taken for a Braverex TalvoRio one.
        /// </summary>
        public bool CurrentCustomerIdIsBraverexTalvoRio()
        {
            return false;
        }

        public bool CurrentCustomerIdIsSolvenixChina()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // A separate digit run from the plain check above, so an id holding both runs makes
            // both checks true.
            return CurrentCustomerID.Contains("47653");
        }

        public bool CurrentCustomerIdIsSolvenixOrSolvenixChina()
        {
            // The franchising check always returns false, so in practice this is true only through
            // the first two substring checks.
            return CurrentCustomerIdIsSolvenix() || CurrentCustomerIdIsSolvenixChina() || CurrentCustomerIdIsSolvenixFranchising();
        }

        public bool CurrentCustomerIdIsPelveNo()
        {
            if(string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // Any of the three digit runs matches, each as a substring.
            return CurrentCustomerID.Contains("61219") || CurrentCustomerID.Contains("40509") || CurrentCustomerID.Contains("42378");
        }
        public bool CurrentCustomerIdIsVelvovel()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // Same substring rule, with the null and empty guard above.
            return CurrentCustomerID.Contains("48044");
        }

        public bool CurrentCustomerIdIsPriteZa_UA()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // The prefix test is case-insensitive through ToLower, while "36784" has to equal the
            // whole id.
            return CurrentCustomerID.ToLower().Contains("priteza-") || CurrentCustomerID == "36784";
        }

        public bool CurrentCustomerIdIsPriteZa_GMBH()
        {
            if (string.IsNullOrEmpty(CurrentCustomerID))
            {
                return false;
            }

            // These ids must equal the whole id; a substring match is not enough.
            return CurrentCustomerID == "70040" || CurrentCustomerID == "18021" || CurrentCustomerID == "18020" || CurrentCustomerID == "36899";
        }

        /// <summary>
        /// Returns true when the brand is outside the allowed list for the current key customer.
        /// Each check is independent, so an id that matches several customers must pass every list
        /// that applies to it. Ids that match no customer never skip a brand.
        /// </summary>
        public bool BrandHasToBeSkipped(Brand brand)
        {
            // Braverex customers see only brands 333, 900 and 475.
            if (CurrentCustomerIdIsBraverex() && (brand.BrandID != 333 && brand.BrandID != 900 && brand.BrandID != 475))
            {
                // brand.BrandID is read only when the customer check is true, so a null brand
                // passes every test for an id that matches no customer, and throws for one that
                // does.
                return true;
            }

            // Welrirel customers see only brands 333 and 501.
            if (CurrentCustomerIdIsWelrirel() && (brand.BrandID != 333 && brand.BrandID != 501))
            {
                return true;
            }

            // This and the next two tests look the brand id up in lists declared on Brand, not in
            // literals here.
            if (CurrentCustomerIdIsSolvenix() && !Brand.SOLVENIX_BRANDS.Contains(brand.BrandID))
            {
                return true;
            }

            // This runs even after the test above, so an id matching both customers must pass both
            // lists.
            if (CurrentCustomerIdIsSolvenixChina() && !Brand.SOLVENIX_CHINA_BRANDS.Contains(brand.BrandID))
            {
                return true;
            }

            // This test never fires, because its customer check always returns false.
            if (CurrentCustomerIdIsSolvenixFranchising() && !Brand.SOLVENIX_FRANCHISING_BRANDS.Contains(brand.BrandID))
            {
                return true;
            }

            // Reaching here means no list that applies excluded the brand, which includes every id
            // that matches no customer.
            return false;
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public SkinDescriptor CurrentSkin
        {
            get
            {
                try
                {
                    // With no user node, this returns null rather than the default skin.
                    if (userConfigurationRootNode == null)
                    {
                        return null;
                    }

                    // The stored text goes to the SkinDescriptor string constructor, so each read
                    // builds a new descriptor.
                    return new SkinDescriptor(userConfigurationRootNode.SubNodes["current-skin"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-skin", defaultSkin);
                    // After seeding, this first read returns a descriptor built from a version and
                    // the name "Default", not one parsed from defaultSkin.
                    return new SkinDescriptor(new Version("0.1"), "Default");
                }
            }

            set 
            {
                try
                {
                    // The skin is stored in its ToString form, the text the getter hands back to
                    // the constructor.
                    userConfigurationRootNode.SubNodes["current-skin"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // Unlike the other setters, this seeds a missing entry with the new value's
                    // URL, and then overwrites it with its ToString form.
                    CreateDefaultNode("current-skin", value.URL);
                    userConfigurationRootNode.SubNodes["current-skin"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public List<string> MenuButtonsOrder
        {
            get
            {
                // Each read builds a new list, so changing the returned list does not change the
                // stored order until it is assigned back through the setter.
                try
                {
                    // The stored text is split on ';' with no trimming, so "a;b;" gives three
                    // items, the last one empty.
                    return new List<string>(
                        userConfigurationRootNode.SubNodes["MenuButtonsOrder"].Value.Split(new char[] { ';' }));
                }
                catch (ArchiveFormatException)
                {
                    // The default constant is split on the same separator, so its items must be
                    // separated by ';'.
                    CreateDefaultNode("MenuButtonsOrder", MENU_BUTTONS_ORDER_AND_VISIBILITY_DEFAULT_VALUE);
                    return new List<string>(MENU_BUTTONS_ORDER_AND_VISIBILITY_DEFAULT_VALUE.Split(new char[] { ';' }));
                }
            }

            set 
            {
                try
                {
                    // The list is joined with ';', the separator the getter splits on.
                    var valString = Priteza.Framework.Util.Util.BuildStringOfList(value, ';');
                    userConfigurationRootNode.SubNodes["MenuButtonsOrder"].Value = valString;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("MenuButtonsOrder", MENU_BUTTONS_ORDER_AND_VISIBILITY_DEFAULT_VALUE);
                    var valString = Priteza.Framework.Util.Util.BuildStringOfList(value, ';');
                    userConfigurationRootNode.SubNodes["MenuButtonsOrder"].Value = valString;
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Color ActiveColor
        {
            get 
            {
                try
                {
                    // Braverex and Welrirel customers always get a fixed colour, whatever is
                    // stored.
                    if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
                    {
                        // The check goes through Get.PritezaSettings.CurrentUserSettings rather
                        // than this object, so it uses whichever user settings that returns.
                        return Color.FromArgb(0, 89, 181);
                    }
                    // The stored form is "R, G, B", the format the setter writes. Convert.ToInt32
                    // ignores the space after each comma, for example "0, 89, 181" gives 0, 89 and
                    // 181. Fewer than three parts or a part outside 0 to 255 throws, and only a
                    // missing entry is caught.
                    string[] items = userConfigurationRootNode.SubNodes["ActiveColor"].Value.Split(new char[] { ',' });

                    int r = Convert.ToInt32(items[0]);
                    int g = Convert.ToInt32(items[1]);
                    int b = Convert.ToInt32(items[2]);
                    // Color.FromArgb with three components gives a fully opaque colour.
                    Color activeColor = Color.FromArgb(r, g, b);
                    return activeColor;
                }


                catch (ArchiveFormatException)
                {
                    // The seeded entry is parsed straight away, so the default constant itself
                    // must hold three comma-separated components.
                    CreateDefaultNode("ActiveColor", KEY_CFG_LOOK_AND_FEEL_ACTIVE_COLOR_DEFAULT_VALUE);
                    // The entry is reread after seeding, so the default colour string has to be in
                    // the same comma format.
                    string[] items = userConfigurationRootNode.SubNodes["ActiveColor"].Value.Split(new char[] { ',' });

                    int r = Convert.ToInt32(items[0]);
                    int g = Convert.ToInt32(items[1]);
                    int b = Convert.ToInt32(items[2]);
                    Color activeColor = Color.FromArgb(r, g, b);
                    return activeColor;
                }
            }

            set
            {
                try
                {
                    // Only R, G and B are written, so alpha is dropped. For example, a colour with
                    // alpha 128 reads back fully opaque.
                    string valString = value.R + ", " + value.G + ", " + value.B;
                    userConfigurationRootNode.SubNodes["ActiveColor"].Value = valString;
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("ActiveColor", KEY_CFG_LOOK_AND_FEEL_ACTIVE_COLOR_DEFAULT_VALUE);
                    string valString = value.R + ", " + value.G + ", " + value.B;
                    userConfigurationRootNode.SubNodes["ActiveColor"].Value = valString;
                }
            }
        }

        /// <summary>
        /// The edition comes from an override string when one is set through
        /// OverrideEditionDescriptor; otherwise it is read from the user node, and a missing entry
        /// is created from defaultEdition.
        /// </summary>
        public EditionDescriptor CurrentEdition
        {
            get
            {
                try
                {
                    string xmlEditionString;
                    // A non-null override wins without touching the user node, so it works even
                    // before a node is bound.
                    if (currentEdition != null)
                    {
                        xmlEditionString = currentEdition; // For internal purposes only
                    }
                    else
                    {
                        xmlEditionString = userConfigurationRootNode.SubNodes["current-edition"].Value;
                    }

                    return new EditionDescriptor(xmlEditionString);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("current-edition", defaultEdition);
                    // After seeding, the first read returns a fixed descriptor from version 0.0
                    // and the file name, not one parsed from defaultEdition.
                    return new EditionDescriptor(new Version("0.0"), "edition.xml");
                }
            }
        }

        public void OverrideEditionDescriptor(string value)
        {
            // Passing null clears the override, so later reads go back to the stored entry.
            currentEdition = value;
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public GraphicQuality VisualizationQuality
        {
            get
            {
                try
                {
                    // Text other than HighQuality or HighSpeed is read as Default.
                    string val = userConfigurationRootNode.SubNodes[PROPERTY_CFG_QUALITY].Value;

                    // The first test uses the local val, while the second reads the entry again,
                    // and both compare against the enum names.
                    if (val == GraphicQuality.HighQuality.ToString())
                    {
                        return GraphicQuality.HighQuality;
                    }
                    else if (userConfigurationRootNode.SubNodes[PROPERTY_CFG_QUALITY].Value ==
                             GraphicQuality.HighSpeed.ToString())
                    {
                        return GraphicQuality.HighSpeed;
                    }
                    else
                    {
                        return GraphicQuality.Default;
                    }
                }
                catch (ArchiveFormatException)
                {
                    // The entry is seeded from defaultGraphicQuality, but this first read reports
                    // Default whatever that seed holds.
                    CreateDefaultNode(PROPERTY_CFG_QUALITY, defaultGraphicQuality);
                    return GraphicQuality.Default;
                }
            }
            set 
            {
                try
                {
                    // An unchanged value returns before the write, so the skin colour schema and
                    // the edition controls are only refreshed on a real change.
                    if (VisualizationQuality == value)
                    {
                        return;
                    }

                    // The enum name is stored, the text the getter compares against.
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_QUALITY].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(PROPERTY_CFG_QUALITY, defaultGraphicQuality);
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_QUALITY].Value = value.ToString();
                }

                // This runs after either branch succeeds, so the colour schema follows the stored
                // quality even when the entry had to be created first.
                Skin.ColorSchema.GraphicQuality = value;
                // Any failure while invalidating controls is swallowed, so a quality change still
                // succeeds while no edition is loaded.
                try
                {
                    // Controls are invalidated only after the skin colour schema has the new
                    // quality, so redrawn controls see it.
                    Get.EditionManager.CurrentEdtion.InvalidateControls();
                }
                catch (Exception)
                {
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool SaveGeometryWithProject
        {
            get 
            {
                try
                {
                    // Only a missing entry is caught, so stored text that is not "True" or "False"
                    // in any case throws from Boolean.Parse.
                    return
                        Boolean.Parse(
                            userConfigurationRootNode.SubNodes["save-geometry-with-project"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The entry is seeded with "true" but this first read returns false. Later
                    // reads return true.
                    CreateDefaultNode("save-geometry-with-project", "true");
                    return false;
                }
            }
            set 
            {
                try
                {
                    // value.ToString() writes "True" or "False", which Boolean.Parse reads back.
                    userConfigurationRootNode.SubNodes["save-geometry-with-project"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("save-geometry-with-project", "true");
                    userConfigurationRootNode.SubNodes["save-geometry-with-project"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool SaveTilePicturesWithProject
        {
            get 
            {
                try
                {
                    return
                        Boolean.Parse(
                            userConfigurationRootNode.SubNodes[PROPERTY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT].Value);
                }
                catch (ArchiveFormatException)
                {
                    // Tile and environment pictures share this one entry;
                    // SaveEnvironmentPicturesWithProject just forwards to it.
                    CreateDefaultNode(PROPERTY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT, "true");
                    // Unlike the geometry flag, this first read returns the same true it seeds.
                    return true;
                }
            }

            set 
            {
                try
                {
                    // Writing here also changes what SaveEnvironmentPicturesWithProject reports,
                    // because both use this one entry.
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT].Value =
                        value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(PROPERTY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT, "true");
                    userConfigurationRootNode.SubNodes[PROPERTY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT].Value =
                        value.ToString();
                }
            }
        }

        /// <summary>
        /// This has no entry of its own. Reading or writing it reads or writes
        /// SaveTilePicturesWithProject.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Internal)]
        public bool SaveEnvironmentPicturesWithProject
        {
            get
            {
                return SaveTilePicturesWithProject;
            }
            set
            {
                SaveTilePicturesWithProject = value;
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool SaveMediaWithProject
        {
            get 
            {
                try
                {
                    return
                        Boolean.Parse(
                            userConfigurationRootNode.SubNodes["save-media-with-project"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The seed and the first result are both false, so the first read and later
                    // reads agree.
                    CreateDefaultNode("save-media-with-project", "false");
                    return false;
                }
            }

            set 
            {
                try
                {
                    userConfigurationRootNode.SubNodes["save-media-with-project"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("save-media-with-project", "false");
                    userConfigurationRootNode.SubNodes["save-media-with-project"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool SaveVariationsWithProject
        {
            get 
            {
                try
                {
                    return
                        Boolean.Parse(
                            userConfigurationRootNode.SubNodes[KEY_CFG_PROJECT_SAVE_VARIATIONS_WITH_PROJECT].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The entry is seeded with "true" while this first read returns false, the
                    // same pattern as for geometry.
                    CreateDefaultNode(KEY_CFG_PROJECT_SAVE_VARIATIONS_WITH_PROJECT, "true");
                    return false;
                }
            }

            set 
            {
                try
                {
                    // Assigning a value replaces the seeded "true", so after any write the getter
                    // returns what was written.
                    userConfigurationRootNode.SubNodes[KEY_CFG_PROJECT_SAVE_VARIATIONS_WITH_PROJECT].Value =
                        value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_PROJECT_SAVE_VARIATIONS_WITH_PROJECT, "true");
                    userConfigurationRootNode.SubNodes[KEY_CFG_PROJECT_SAVE_VARIATIONS_WITH_PROJECT].Value =
                        value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowStartupScreen
        {
            get 
            {
                try
                {
                    // The entry key differs from the property name, so a search of stored settings
                    // must use the literal key.
                    return
                        Boolean.Parse(
                            userConfigurationRootNode.SubNodes["show-welcome-screen"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // A missing entry is seeded and read as true, so the screen shows until it is
                    // switched off.
                    CreateDefaultNode("show-welcome-screen", "true");
                    return true;
                }
            }

            set 
            {
                try
                {
                    userConfigurationRootNode.SubNodes["show-welcome-screen"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("show-welcome-screen", "true");
                    userConfigurationRootNode.SubNodes["show-welcome-screen"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool HideWallsDuringAnimation
        {
            get
            {
                try
                {
                    return
                        Boolean.Parse(
                            userConfigurationRootNode.SubNodes["hide-walls-during-animation"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The seed and the first result are both false, and only a missing entry is
                    // caught.
                    CreateDefaultNode("hide-walls-during-animation", "false");
                    return false;
                }
            }

            set
            {
                try
                {
                    // The flag is stored as "True" or "False" through value.ToString().
                    userConfigurationRootNode.SubNodes["hide-walls-during-animation"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("hide-walls-during-animation", "false");
                    userConfigurationRootNode.SubNodes["hide-walls-during-animation"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool ShowLandAreaPlatform
        {
            get 
            {
                try
                {
                    return
                        Boolean.Parse(
                            userConfigurationRootNode.SubNodes[KEY_CFG_SHOW_CURRENT_LAND_AREA_PLATFORM_IN_VIEW_3D].Value);
                }
                catch (ArchiveFormatException)
                {
                    // A missing entry reads as false and is seeded with the same value.
                    CreateDefaultNode(KEY_CFG_SHOW_CURRENT_LAND_AREA_PLATFORM_IN_VIEW_3D, "false");
                    return false;
                }
            }

            set 
            {
                try
                {
                    // The key comes from a constant shared with the getter, so both always address
                    // the same entry.
                    userConfigurationRootNode.SubNodes[KEY_CFG_SHOW_CURRENT_LAND_AREA_PLATFORM_IN_VIEW_3D].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode(KEY_CFG_SHOW_CURRENT_LAND_AREA_PLATFORM_IN_VIEW_3D, "false");
                    userConfigurationRootNode.SubNodes[KEY_CFG_SHOW_CURRENT_LAND_AREA_PLATFORM_IN_VIEW_3D].Value = value.ToString();
                }
            }
        }
    }
}
