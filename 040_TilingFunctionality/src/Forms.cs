using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TilingFunctionality
{
    /// <summary>
    /// The plain forms of the module's browsers and dialogs, which are not in the commit: a list to choose
    /// from, a property page. Each closes with OK or Cancel.
    /// </summary>
    public class PlainForm : Form
    {
        public readonly Button OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 80 };
        public readonly Button CancelButtonControl = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 80 };

        public PlainForm(string title)
        {
            Text = title;
            Size = new Size(480, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(OkButton);
            buttons.Controls.Add(CancelButtonControl);
            Controls.Add(buttons);
            AcceptButton = OkButton;
            CancelButton = CancelButtonControl;
        }

        /// <summary>The form's owner: the given control's form, else the program's main form.</summary>
        public static IWin32Window OwnerOf(Control control)
        {
            Form form = control?.FindForm();
            if (form != null)
                return form;
            try
            {
                return Priteza.Framework.Get.EditionManager?.CurrentEdtion?.MainForm;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>An entry of a list: the object and the text shown for it.</summary>
    public sealed class ListEntry
    {
        public ListEntry(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; }

        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>A list of entries; the entry selected when OK is pressed is the choice.</summary>
    public class ChoiceForm : PlainForm
    {
        public readonly ListBox List = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public ChoiceForm(string title, IEnumerable<ListEntry> entries, Func<object, bool> isSelected)
            : base(title)
        {
            Controls.Add(List);
            List.BringToFront();
            foreach (ListEntry entry in entries)
            {
                List.Items.Add(entry);
                if (isSelected != null && isSelected(entry.Value))
                    List.SelectedItem = entry;
            }
            List.DoubleClick += (s, e) => { if (List.SelectedItem != null) OkButton.PerformClick(); };
        }

        public object Choice => (List.SelectedItem as ListEntry)?.Value;

        /// <summary>Shows the list modally and gives the chosen object, null when cancelled or nothing is chosen.</summary>
        public static object Choose(string title, IEnumerable<ListEntry> entries, Func<object, bool> isSelected, Control owner = null)
        {
            using (var form = new ChoiceForm(title, entries, isSelected))
            {
                return form.ShowDialog(OwnerOf(owner)) == DialogResult.OK ? form.Choice : null;
            }
        }
    }

    /// <summary>The properties of an object, edited in place.</summary>
    public class PropertiesForm : PlainForm
    {
        public readonly PropertyGrid Grid = new PropertyGrid { Dock = DockStyle.Fill };

        public PropertiesForm(string title, object subject)
            : base(title)
        {
            Controls.Add(Grid);
            Grid.BringToFront();
            Grid.SelectedObject = subject;
        }

        public static DialogResult Edit(string title, object subject, Control owner = null)
        {
            using (var form = new PropertiesForm(title, subject))
            {
                return form.ShowDialog(OwnerOf(owner));
            }
        }
    }
}
