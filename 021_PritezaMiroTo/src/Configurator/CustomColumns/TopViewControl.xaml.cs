/*
 * A WPF user control that offers a sanitary or a tile column choice, marks the chosen one by
 * swapping cached styles, and raises plain events so a host can react to close, show-more, play,
 * apply and mode changes. The current choice lives in SelectedMode; both the click handler and
 * SetSelectedWorckMode write it and then restyle. Skin images and label text are filled in only
 * when the host calls InitSkinResources and InitStringResources. The apply label can also show two
 * elapsed-second readings passed in by the host.
 */
using System;
using System.Windows;
using System.Windows.Controls; 
using static Priteza.MiroTo.Configurator.ConfiguratorForm;
using Priteza.Framework;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
    public partial class TopViewControl : UserControl
    {   
        /// <summary>
        /// The constructor does not restyle, so this default is not shown highlighted until a click
        /// or SetSelectedWorckMode.
        /// </summary>
        public WorckModes SelectedMode = WorckModes.AllInOneSanitary;
        public TopViewControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because FindResource looks up keys declared in the
            // loaded XAML and throws if one is missing.
            InitStyles();
        }

        public event EventHandler CloseButtonClick;
        public event EventHandler ShowMoreButtonClick;
        public event EventHandler ApplyButtonClick;
        public event EventHandler SelectedModeChanged; 
      
        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CloseButtonClick?.Invoke(this, new EventArgs());
        }

        private void ShowMorebutton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ShowMoreButtonClick?.Invoke(this, new EventArgs());
        }
           
        public event EventHandler PlayButtonClick;
        private void PlayButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PlayButtonClick?.Invoke(this, new EventArgs());
        }

        private void ApplyButtonBorder_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ApplyButtonClick?.Invoke(this, new EventArgs());
        }
              
        public void InitSkinResources()
        {
            Close_ButtonImgControl.Source = Get.SkinManager.GetImageById("WellcomeScreen\\Close_Button.png").ToImageSource();
            _3dots_VerticalImageControl.Source = Get.SkinManager.GetImageById("UpdatesManager\\3dots_vertical.png").ToImageSource();
            PlayImage.Source = Get.SkinManager.GetIconById("Main\\AnimationPlay.ico", 16).ToImageSource();
        }
               
        public void InitStringResources()
        {
            ApplyLabel.Content = FrameworkStrings.APPLY;
            SanitaryTextBlock.Text = FrameworkStrings.SANITARY;
            TileTextBlock.Text = FrameworkStrings.TILE;
        }

        Style _borderRegularStyle;
        Style _textBlockRegularStyle;
        Style _borderSelectedStyle;
        Style _textBlockSelectedStyle;
        Style _applyActiveStyle;
        Style _applyRegularStyle;

        void InitStyles()
        {
            _borderRegularStyle = this.FindResource("TextBorderStyle") as Style;
            _textBlockRegularStyle = this.FindResource("TextBlockStyle") as Style;
            _borderSelectedStyle = this.FindResource("TextBorderSelectedStyle") as Style;
            _textBlockSelectedStyle = this.FindResource("SelectedTextBlockStyle") as Style;
            _applyActiveStyle = this.FindResource("ApplyButtonActiveStyle") as Style;
            _applyRegularStyle = this.FindResource("ApplyButtonStyle") as Style;
        }

        private void TextBorder_MouseDown(object sender,System.Windows.Input.MouseButtonEventArgs e)
        {  
            // The cast throws if this handler is attached to a non-Border; any border other than
            // SanitaryColumnBorder selects tile.
            Border sender2 = (Border)sender;
            if (sender2 == SanitaryColumnBorder)
            {
                SelectedMode = WorckModes.AllInOneSanitary;
            }
            else
            {
                SelectedMode = WorckModes.AllInOneTile;
            }

            CheckSelectedBorder();
            // Raised after restyling, so handlers see the new mode and visuals;
            // SetSelectedWorckMode does not raise this event.
            SelectedModeChanged?.Invoke(this, new EventArgs());
        }
               
        public void SetSelectedWorckMode(WorckModes mode)
        {
            SelectedMode = mode;
            CheckSelectedBorder();

            // For example, AllPlans collapses the apply area, while both column modes show it.
            ApplyButtonBorder.Visibility = (mode != WorckModes.AllPlans) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
        public void SetApplyButtonActive(bool active)
        {
            // true gives Collapsed plus the regular style; false gives Visible plus the active
            // style.
            ApplyButton.Visibility = active ?
                System.Windows.Visibility.Collapsed :
                System.Windows.Visibility.Visible;

            ApplyButton.Style = active ? _applyRegularStyle : _applyActiveStyle;
        }

        /// <summary>
        /// Resets both columns to regular first, so at most one ends up highlighted; any other
        /// mode, such as AllPlans, leaves both regular.
        /// </summary>
        void CheckSelectedBorder()
        {
            SanitaryColumnBorder.Style = _borderRegularStyle;
            TileColumnBorder.Style = _borderRegularStyle;

            SanitaryTextBlock.Style = _textBlockRegularStyle;
            TileTextBlock.Style = _textBlockRegularStyle;

            if (SelectedMode == WorckModes.AllInOneSanitary)
            {
                SanitaryColumnBorder.Style = _borderSelectedStyle;
                SanitaryTextBlock.Style = _textBlockSelectedStyle;
            }

            if (SelectedMode == WorckModes.AllInOneTile)
            {
                TileColumnBorder.Style = _borderSelectedStyle;
                TileTextBlock.Style = _textBlockSelectedStyle;
            }
        }

        /// <summary>
        /// Both start empty, so the first enter with 0.5 s elapsed shows the apply text followed by
        /// "(0.5) ()".
        /// </summary>
        string mouse_over_time = "";
        string mouse_left_time = "";
        internal void Apply_MouseLeave(TimeSpan elapsed) {
            ApplyButton.Width = 137;
            ApplyButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
            // Rounds to two decimals, for example 1.2345 s becomes "1.23"; ToString uses the
            // current culture, so the decimal separator can vary.
            mouse_left_time = Math.Round(elapsed.TotalSeconds, 2).ToString();
            ApplyLabel.Content = FrameworkStrings.APPLY + " (" + mouse_over_time + ") (" + mouse_left_time + ")";
        }
        internal void Apply_MouseEnter(TimeSpan elapsed) {
            ApplyButton.Width = 137;
            ApplyButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
            // Keeps the last leave reading, so the label always shows the latest enter and leave
            // values side by side.
            mouse_over_time = Math.Round(elapsed.TotalSeconds, 2).ToString();
            ApplyLabel.Content = FrameworkStrings.APPLY + " (" + mouse_over_time + ") (" + mouse_left_time + ")";
        }
    }
}
