/*
 * Carries a changed setting's key with its old and new values as plain objects, so handlers must
 * cast them to the setting's type.
 */
using System;

namespace Priteza.Framework.Settings
{
    public class SettingChangedEventArgs : EventArgs
    {
        public string Key { get; set; }

        public object OldValue { get; set; }
        public object NewValue { get; set; }

        public SettingChangedEventArgs()
        {
        }

        public SettingChangedEventArgs(string key, object oldValue, object newValue)
        {
            Key = key;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
