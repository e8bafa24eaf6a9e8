/*
 * Update prompt whose layout comes from the designer part. SetVersionInfo shows the given text
 * after "Version: ", and OnLoadOverride applies the skin icon, ignoring any failure to load it.
 */
using System;
using System.Windows.Forms;
using Priteza.MiroTo.Properties;
using static Priteza.Framework.Get;
using Priteza.Datamodel;

namespace Priteza.MiroTo
{
    public partial class ViMotionUpdateForm : Form
    {
        public ViMotionUpdateForm()
        {
            InitializeComponent();
        }
        public void SetVersionInfo(string versionInfo)
        {
            m_labelVersion.Text = "Version: " + versionInfo;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.OnLoadOverride();
        }

        protected virtual void OnLoadOverride()
        {
            try { this.Icon = SkinManager.GetIconById("MainApp.ico", 32); } catch (Exception) { }
        }
    }
}
