using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Priteza.Designer
{
    /// <summary>
    /// The edition's view of a control: the module resource it is registered as, if any, and the
    /// properties an edition file stores for it. There is one per control, kept as long as the
    /// control lives.
    /// </summary>
    public class ControlDesigner
    {
        private static readonly ConditionalWeakTable<Control, ControlDesigner> designers = new ConditionalWeakTable<Control, ControlDesigner>();

        private readonly Control control;

        private ControlDesigner(Control control)
        {
            this.control = control;
        }

        public static ControlDesigner FromControl(Control control)
        {
            return designers.GetValue(control, c => new ControlDesigner(c));
        }

        /// <summary>
        /// The resource the control is registered as; null for a control that is only part of one.
        /// </summary>
        public Priteza.Framework.Module.Resource.Resource Resource { get; set; }

        /// <summary>
        /// The stored state of the control, read and written through its public properties.
        /// </summary>
        public object GetProperties()
        {
            return new ControlProperties(control);
        }

        /// <summary>
        /// The state of a control that an edition file holds: its text, per language.
        /// </summary>
        public class ControlProperties
        {
            private readonly Control control;

            internal ControlProperties(Control control)
            {
                this.control = control;
            }

            public string Text
            {
                get { return control.Text; }
                set { control.Text = value; }
            }
        }
    }
}
