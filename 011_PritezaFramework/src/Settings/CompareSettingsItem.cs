/*
 * Carries one setting's name, its current and default values as text, the typed default and the
 * settings types it belongs to, for comparing current settings with defaults.
 */
using System.Collections.Generic;
using Priteza.Framework.Module.Resource;
using System.Windows;

namespace Priteza.Framework.Settings
{
    public class CompareSettingsItem
    {
        public string PropertyName { get; }
        public string CurrentValue { get; set; }
        public string DefaultValue { get; }
        public List<PriteZaSettingsType> SettingsTypes { get; }

        public SettingsItemType SettingsItemType { get; }

        public object DefaultValueObject { get; }

        public PropertiesResource ModulePropertyInstance { get; }

        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public string SettingsValueToCompare { get; set; }

        /// <summary>
        /// Stores the list reference as given, so later changes to that list show through
        /// SettingsTypes.
        /// </summary>
        public CompareSettingsItem(List<PriteZaSettingsType> settingsTypes, SettingsItemType settingsitemType, string name, string currentValue, 
            string defaultValue, object defaultValueObject, PropertiesResource modulePropertyInstance = null)
        {
            this.SettingsTypes = settingsTypes;
            this.SettingsItemType = settingsitemType;
            this.PropertyName = name;
            this.CurrentValue = currentValue;
            this.DefaultValue = defaultValue;
            this.DefaultValueObject = defaultValueObject;
            this.ModulePropertyInstance = modulePropertyInstance;
        }
    }
}
