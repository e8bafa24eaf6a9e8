namespace Priteza.Framework.Settings
{
    /// <summary>
    /// The order gives the values, so insert new members only at the end.
    /// </summary>
    public enum PriteZaSettingsType
    {
        Settings,
        UI,
        CurrentSelection,
        Internal,
        Pathes,
        UserSensitiveInfo,
        /// <summary>
        /// The kinds below hold user-specific information.
        /// </summary>
        NotUsed,
       // User sensitive info:
        OverridedPathes, // user specific pathes not stored via Settings.Pathes; don't backup

        // User sensitive info:
        UserDataPathes,

        // Scopes named by the module settings (032 ModuleProperties) and the settings comparison (021):
        User,
        Application,
        Machine,
        Default,
        Global,
        Module,
        UserProfile
    }
}
