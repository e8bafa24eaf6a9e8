// Stand-in for SlimDX (SlimDX.Windows.RenderForm): the plain window VeltaZa (017) creates a
// device against. It is an ordinary WinForms form.
using System.Windows.Forms;

namespace SlimDX.Windows
{
    public class RenderForm : Form
    {
        public RenderForm()
            : this("SlimDX")
        {
        }

        public RenderForm(string text)
        {
            this.Text = text;
        }
    }
}
