/*
 * Shows a small borderless progress window and advances its bar from caller code. Callers set the
 * label with SetText and drive the bar either with SetProgressBarValue or with repeated
 * UpdateProgress calls, which also works from a worker thread. The first load hooks the
 * skin-change event so the close icon follows the theme. The close button asks for confirmation
 * and then raises CloseButtonClick, and subscribers decide whether to stop the work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo
{
    /// <summary>
    /// tato trida Form - vysune se okno s progressbarem
    /// </summary>
    public partial class ProressBarForm : Form
    {
        /// <summary>
        /// Makes the skin subscription and first icon load happen on the first OnLoad only.
        /// </summary>
        private bool m_initFrom = true;
        public ProressBarForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_initFrom)
            {
                SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
                UpdateSkin();
                m_initFrom = false;
            }
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs args)
        {
            UpdateSkin();
        }

        private void UpdateSkin()
        {
            m_buttonClose.Icon = SkinManager.GetIconById(@"Main\closeProgram.ico", 16);
        }

        /// <summary>
        /// nastavi mnou pozadovanou hodnotu progressBaru
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        public void SetProgressBarValue(int value, int maxValue)
        {
            // Maximum is set before Value because Value must lie within Minimum..Maximum. For
            // example, moving from (5 of 10) to (15 of 20) would fail if Value were set first.
            m_progressBar.Maximum = maxValue;
            m_progressBar.Value = value;

            // Pumps pending messages so the bar repaints while the caller keeps the UI thread
            // busy.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// nastavi text nad progressBarem
        /// </summary>
        /// <param name="text"></param>
        public void SetText(string text)
        {
            m_labelText.Text = text;
        }

        public void UpdateProgress()
        {
            // Invoke blocks the calling thread until the increment has run on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(UpdateProgress));
                return;
            }

            // Caps the count at Maximum. With Maximum 10 and Value 10, further calls leave it at
            // 10.
            if (m_progressBar.Value < m_progressBar.Maximum)
            {
                m_progressBar.Value += 1;
                Application.DoEvents();
            }
        }


        #region Public events

        /// <summary>
        /// Close button click event
        /// </summary>
        public event EventHandler CloseButtonClick;

        #endregion

        /// <summary>
        /// reseni eventu "Zavrit" client a klik na tlacitko
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_buttonClose_Click(object sender, EventArgs e)
        {
            // Only a Yes answer raises CloseButtonClick. The form does not close itself here.
            DialogResult result = PritezaMessageBox.Show(this, ControlsStrings.DO_YOU_WANT_CANCEL_OPERATION, PritezaMessageBoxTypes.YesNo);
            if (result == DialogResult.Yes)
            {
                this.CloseButtonClick(sender, e);
            }
        }
    }
}
