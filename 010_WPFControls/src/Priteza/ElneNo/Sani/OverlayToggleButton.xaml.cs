/*
 * Toggle button that shows a caption and an icon taken from the skin manager. The constructor sets
 * the caption, loads the XAML and loads the icon, in that order. It then subscribes to the
 * edition-loaded and skin-theme-changed events, so the caption is reapplied when an edition loads
 * and the icon is reloaded when the theme changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Priteza.Framework;
using Priteza.Utils.WPF;

namespace Priteza.ElneNo.Sani
{
    public partial class OverlayToggleButton : ToggleButton
    {
        public bool IsButtonChecked
        {
            get
            {
                // IsChecked is a nullable bool; the indeterminate state (null) reads as false
                // here.
                return this.IsChecked.HasValue ? this.IsChecked.Value : false;
            }
            set
            {
                this.IsChecked = value;
            }

        }

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(OverlayToggleButton), new PropertyMetadata());

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public OverlayToggleButton() : base()
        {
            Caption = FrameworkStrings.OBJECT_PARTS_BROWSER;
            InitializeComponent();
            // Must come after InitializeComponent, because m_objectsPartsImage is created by the
            // XAML load.
            this.InitSkinResources();
            Get.EditionManager.EditionLoadedEvent += EditionManagerOnEditionLoadedEvent;
            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
        }

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResources();
        }

        private void InitSkinResources()
        {
            this.m_objectsPartsImage.Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Get.SkinManager.GetIconById(@"Sanitary\ObjectsPartsBrowser_32.ico", 32));
        }

        private void EditionManagerOnEditionLoadedEvent()
        {
            Caption = FrameworkStrings.OBJECT_PARTS_BROWSER;
        }
    }
}
