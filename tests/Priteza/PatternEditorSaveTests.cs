/*
 * Checks that saving a pattern leaves the editor's template list untouched. It records the
 * templates' text, builds one group from two 40 x 40 tiles, saves through the file dialog into a
 * temp file, and compares the list afterwards. It then returns to step 1 and adds a tile of the
 * same template. Finally it checks that the tile's template index resolves to that same template
 * object in the editor's template manager.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Tiling.Patterns;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Saving a pattern in the tile pattern editor writes its templates numbered from 0 without renumbering the
    /// editor's own list: a tile added after the save still takes the template the user picks.
    /// </summary>
    public class PatternEditorSaveTests
    {
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        [Fact]
        public void SavingAPatternLeavesTheEditorsTemplatesAsTheyAre()
        {
            string file = Path.Combine(Path.GetTempPath(), "pattern-" + Guid.NewGuid().ToString("N") + ".fgr");
            using (PatternEditorForm form = new PatternEditorForm())
            {
                form.Show();
                Application.DoEvents();
                ListBox templates = Field<ListBox>(form, "m_listBoxTemplates");
                // The list's text is captured before anything is added or saved.
                string[] before = templates.Items.Cast<ElementTemplate>().Select(t => t.ToString()).ToArray();
                // Single fails unless the form starts with exactly one 40 x 40 template.
                ElementTemplate square = templates.Items.Cast<ElementTemplate>().Single(t => t.Width == 40 && t.Height == 40);
                templates.SelectedItem = square;
                Field<Button>(form, "m_buttonAddShape").PerformClick();
                Field<Button>(form, "m_buttonAddShape").PerformClick();
                PatternManager manager = Field<PatternManager>(form, "m_manager");
                ((PatternElement)manager.Shapes[0]).MoveShapeNoCheck(new PointF(200, 200));
                ((PatternElement)manager.Shapes[1]).MoveShapeNoCheck(new PointF(240, 200));
                // Step 1 is kept as a delegate because the test clicks it twice: first to build
                // the group, later to return to the tiles.
                Action step1 = () => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Label>(form, "m_labelStep1"), new object[] { EventArgs.Empty });
                step1();

                try
                {
                    SanitaryBrowser.ElneNoPricesAndPicturesTests.ThroughFileDialog(file, () => Field<MenuItem>(form, "m_menuItemSave").PerformClick());
                    Assert.True(File.Exists(file));
                }
                finally
                {
                    File.Delete(file);
                }

                // This runs after the file is deleted, so only the editor's state in memory is
                // compared.
                Assert.Equal(before, templates.Items.Cast<ElementTemplate>().Select(t => t.ToString()));
                // Step 1 again takes the user back to the tiles; the next one is of the same template.
                step1();
                templates.SelectedItem = square;
                Field<Button>(form, "m_buttonAddShape").PerformClick();
                PatternElement added = (PatternElement)manager.Shapes.Last();
                // added.Template is an index into the template manager's list. Same fails if the
                // save renumbered or replaced the editor's templates.
                Assert.Same(square, Field<TemplateManager>(form, "m_templateManager").Templates[added.Template]);
            }
        }
    }
}
