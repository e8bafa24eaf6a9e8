/*
 * A base class for bindable items: derived setters call SetValue, which stores the new value and
 * raises PropertyChanged with the calling property's name only when the value actually differs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace WPFControls.Utils
{
    public class INPCItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetValue<T>(ref T property, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            bool bChanged = false;
            // The comparison uses object.Equals, so setting an equal value, including null over
            // null, returns false and raises nothing.
            if (!object.Equals(property, value))
            {
                property = value;
                OnPropertyChanged(propertyName);
                bChanged = true;
            }

            return bChanged;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Names that are null or whitespace raise nothing.
            var ph = PropertyChanged;
            if (ph != null && !String.IsNullOrWhiteSpace(propertyName))
            {
                ph(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Conditional("DEBUG")]
        private void VerifyProperty(string propertyName)
        {
            Type type = this.GetType();
            var prop = type.GetProperty(propertyName);
        }
    }
}
