/*
 * Lists the PriteZaSettingsType values a setting applies to. Both constructors fill the read-only
 * SettingsTypes list; the params overload copies the array, so calling it with no arguments gives
 * an empty list.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Framework.Settings
{
    /// <summary>
    /// Allows to use settings only for specific settingsTypes
    /// </summary>
    public class SettingsTypeAttribute : Attribute
    {
        public SettingsTypeAttribute(PriteZaSettingsType settingsType)
        {
            SettingsTypes = new List<PriteZaSettingsType> { settingsType };
        }

        public SettingsTypeAttribute(params PriteZaSettingsType[] types)
        {
            SettingsTypes = new List<PriteZaSettingsType>(types);
        }
       
        public List<PriteZaSettingsType> SettingsTypes { get; }

    }
}
