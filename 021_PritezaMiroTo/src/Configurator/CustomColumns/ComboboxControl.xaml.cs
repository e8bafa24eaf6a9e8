/*
 * Wraps a combo box of four work modes plus an image, translating between list positions and
 * ConfiguratorForm.WorckModes values. InitControl must run first to fill the list in the fixed
 * order that SetSelectedMode and SelectedWorckMode both depend on. User selection changes are
 * forwarded as SelectionChanged, while SetSelectedMode suppresses that event through a shared flag
 * unless forced.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
    /// <summary>
    /// Interaction logic for ComboboxControl.xaml
    /// </summary>
    public partial class ComboboxControl : UserControl
    {
        public ComboboxControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True only while SetSelectedMode writes SelectedIndex, so ModeSelector_SelectionChanged
        /// can tell code-driven changes from user ones.
        /// </summary>
        private bool is_program_control = false;

        /// <summary>
        /// Устанавливает картинку
        /// </summary>
        public void SetImage(ImageSource image)
        {
            ControlImage.Source = image;
        }

        /// <summary>
        /// Инициализация контрола
        /// </summary>
        public void InitControl()
        {
            ModeSelector.Items.Clear();
            ModeSelector.Items.Add("All in one");
            ModeSelector.Items.Add("All in one (Tile)");
            ModeSelector.Items.Add("All in one (Sanitary)");
            ModeSelector.Items.Add("Step by step");
        }

        /// <summary>
        /// Устанавливает режим
        /// </summary>
        public void SetSelectedMode(ConfiguratorForm.WorckModes mode, bool force = false)
        {
            // With force set the flag stays false, so any selection change made below raises
            // SelectionChanged just as a user choice would.
            if(!force)
            is_program_control = true;

            // Each index must match the Items order added in InitControl; a mode outside these
            // four leaves the selection as it was.
            switch(mode)
            {
                case ConfiguratorForm.WorckModes.AllInOne:
                    ModeSelector.SelectedIndex = 0;
                    break;

                case ConfiguratorForm.WorckModes.AllInOneTile:
                    ModeSelector.SelectedIndex = 1;
                    break;
                case ConfiguratorForm.WorckModes.AllInOneSanitary:
                    ModeSelector.SelectedIndex = 2;
                    break;

                case ConfiguratorForm.WorckModes.StepByStep:
                    ModeSelector.SelectedIndex = 3;
                    break;
            }

            // Reset after the switch so that later user selections are forwarded again.
            is_program_control = false;
        }

        #region ** ComboBox events **

        private void ModeSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (is_program_control)
                return;

            if (SelectionChanged != null)
                SelectionChanged(this, new EventArgs());
        }

        #endregion

        #region ** Public Events **

        public event EventHandler SelectionChanged;
        #endregion

        #region ** Public Properties **

        public ConfiguratorForm.WorckModes SelectedWorckMode
        {
            get
            {
                // Inverse of the mapping in SetSelectedMode; an index of -1 (nothing selected,
                // e.g. before InitControl) falls to default and reads as AllInOne.
                switch (ModeSelector.SelectedIndex)
                {
                    case 0:
                        return ConfiguratorForm.WorckModes.AllInOne;
                    case 1:
                        return ConfiguratorForm.WorckModes.AllInOneTile;
                    case 2:
                        return ConfiguratorForm.WorckModes.AllInOneSanitary;
                    case 3:
                        return ConfiguratorForm.WorckModes.StepByStep;
                    default:
                        return ConfiguratorForm.WorckModes.AllInOne;
                }
            }
        }
        #endregion
    }
}
