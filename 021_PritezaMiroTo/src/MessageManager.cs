// Shows a short note in a small window over the screen while a slow step runs (the view mode
// buttons show "Initializing" while the 3D view starts) and takes it away afterwards. The first
// commit lacks it.
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.MiroTo
{
    internal sealed class MessageManager
    {
        private static readonly MessageManager m_instance = new MessageManager();
        private Form m_form;
        private Label m_label;

        public static MessageManager GetInstance()
        {
            return m_instance;
        }

        public void ShowMessage(string text)
        {
            if (m_form == null)
            {
                m_label = new Label { AutoSize = true, Padding = new Padding(12), Text = text };
                m_form = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.CenterScreen,
                    ShowInTaskbar = false,
                    TopMost = true,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    BackColor = SystemColors.Info,
                };
                m_form.Controls.Add(m_label);
            }
            m_label.Text = text;
            m_form.Show();
            m_form.Refresh();
        }

        public void ClearMessages()
        {
            m_form?.Hide();
        }
    }
}
