/*
 * Shows the QR basket image and a cancel image from the current skin, and reloads both when the
 * skin theme changes. A click, or losing activation, brings the main Windows Forms window forward
 * and hides this window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using static Priteza.Framework.Get;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.QrBasket
{
    ///<summary>
    /// Interaction logic for QrImageContainerControl.xaml
    ///</summary>
    public partial class QrImageContainerControl 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QrImageContainerControl"/> class.
        /// </summary>
        public QrImageContainerControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates qrImage and image1.
            SetSkin();
            SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            SetSkin();
        }

        private void SetSkin()
        {
            qrImage.Source = SkinManager.GetImageById("Main\\QR_Basket.png").ToImageSource();
            image1.Source = SkinManager.GetImageById("WPFControls\\Cancel.png").ToImageSource();
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            // Hides only when the window is no longer active.
            if (IsActive) return;
            CloseMainWindow();
        }

        private void CloseMainWindow()
        {
            // Returns null when no form with this name is open, so Activate is skipped.
            var mainForm = System.Windows.Forms.Application.OpenForms["MainPritezaForm"];
            mainForm?.Activate();                                                      
            // Hide keeps the window alive, so it can be shown again later.
            Hide();
        }

        private void OnClick(object sender, MouseButtonEventArgs e)
        {
            CloseMainWindow();
        }
    }
}
