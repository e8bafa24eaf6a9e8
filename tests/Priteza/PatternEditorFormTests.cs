using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Tiling.Patterns;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// The tile pattern editor as a user drives it: a template made, two shapes added from it, the
    /// main group built (step 1) and filled (step 2), the pattern saved through the file dialog and
    /// loaded back.
    /// </summary>
    public class PatternEditorFormTests
    {
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        private static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>Clicks the menu item while a timer types the file name into the dialog that it opens.</summary>
        private static void ClickThroughFileDialog(MenuItem item, string file)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !(f is PatternEditorForm));
                if (dialog == null)
                    return;
                timer.Stop();
                Control[] all = Descendants(dialog).ToArray();
                all.OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                all.OfType<Button>().First(b => b.Visible && (b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open")).PerformClick();
            };
            timer.Start();
            item.PerformClick();
            timer.Dispose();
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        [Fact]
        public void TemplateShapeAndFileActions()
        {
            string file = Path.Combine(Path.GetTempPath(), "pattern-" + Guid.NewGuid().ToString("N") + ".fgr");
            using (PatternEditorForm form = new PatternEditorForm())
            {
                form.Show();
                Application.DoEvents();
                ListBox templates = Field<ListBox>(form, "m_listBoxTemplates");
                Assert.Equal(3, templates.Items.Count);

                Field<TextBox>(form, "m_textBoxWidth").Text = "30";
                Field<TextBox>(form, "m_textBoxHeight").Text = "30";
                Field<Button>(form, "m_buttonAddTemplate").PerformClick();
                Assert.Equal(4, templates.Items.Count);

                templates.SelectedItem = templates.Items.Cast<ElementTemplate>().Single(t => t.Width == 30 && t.Height == 30);
                Field<Button>(form, "m_buttonAddShape").PerformClick();
                Field<Button>(form, "m_buttonAddShape").PerformClick();
                PatternManager manager = Field<PatternManager>(form, "m_manager");
                Assert.Equal(2, manager.Shapes.Count);
                // The user drags both tiles from the corner into the work area, side by side.
                ((PatternElement)manager.Shapes[0]).MoveShapeNoCheck(new System.Drawing.PointF(200, 200));
                ((PatternElement)manager.Shapes[1]).MoveShapeNoCheck(new System.Drawing.PointF(230, 200));

                Click(Field<Label>(form, "m_labelStep1"));
                Assert.Equal(3, manager.Shapes.Count);
                Assert.True(manager.Shapes.All(s => s.IsGroup));

                Click(Field<Label>(form, "m_labelStep2"));
                Assert.True(manager.Shapes.Count > 3);

                try
                {
                    ClickThroughFileDialog(Field<MenuItem>(form, "m_menuItemSave"), file);
                    Assert.True(File.Exists(file));

                    Click(Field<Label>(form, "m_labelNewFigure"));
                    Assert.Empty(Field<PatternManager>(form, "m_manager").Shapes);
                    Assert.Equal(3, templates.Items.Count);

                    ClickThroughFileDialog(Field<MenuItem>(form, "m_menuItemLoad"), file);
                    // The file keeps only the template that the pattern uses.
                    Assert.Equal(30f, Assert.Single(templates.Items.Cast<ElementTemplate>()).Width);
                    PatternManager loaded = Field<PatternManager>(form, "m_manager");
                    Assert.Equal(3, loaded.Shapes.Count);
                    Assert.Equal(2, ((PatternGroup)loaded.Shapes[0]).Count);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
