/*
 * Holds a static default font that starts as an embedded Roboto family when one is found and then
 * follows font changes announced by the UI manager.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Priteza.Framework;

namespace WPFControls.Utils
{
    /// <summary>
    ///     Provides the default font family for WPF controls and notifies about its changes.
    /// </summary>
    public class WpfFontManager
    {
        private static FontFamily m_defaultFont;

        public static event PropertyChangedEventHandler StaticPropertyChanged;

        static WpfFontManager()
        {
            // A fallback by name in case no embedded family in the CommonClasses Resources folder
            // lists Roboto among its names.
            m_defaultFont = new FontFamily("Roboto");

            foreach (FontFamily family in Fonts.GetFontFamilies(new Uri("pack://application:,,,/CommonClasses;component/"), "./Resources/"))
            {
                if (family.FamilyNames?.Values != null && family.FamilyNames.Values.Contains("Roboto"))
                {
                    m_defaultFont = family;
                    break;
                }
            }

            // The empty handler keeps StaticPropertyChanged non-null.
            StaticPropertyChanged += (sender, e) => { };
            Get.UIManager.WpfFontFamilyChangedEvent += UIManager_WpfFontFamilyChangedEvent;
        }

        public static FontFamily DefaultFont
        {
            get { return m_defaultFont; }
            set
            {
                m_defaultFont = value;
                // Raised with a null sender and the property name, the pattern WPF uses to refresh
                // bindings to static properties; it fires on every set, even for the same font.
                StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs("DefaultFont"));
            }
        }

        private static void UIManager_WpfFontFamilyChangedEvent(string font)
        {
            DefaultFont = new FontFamily(font);
        }
    }
}
