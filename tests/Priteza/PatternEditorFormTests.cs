/*
 * Drives the pattern editor form through its private controls, which it reaches by reflection, so
 * that each step runs the same handler a user's click runs. The first test creates a 30 x 30
 * template and adds two shapes from it. It then runs steps 1 and 2, saves the pattern to a temp
 * file, clears the editor and loads the file back. The second test checks three things: an empty
 * width is refused, two selected shapes group through the context menu, and copying a lone shape
 * adds one shape. Both tests rely on the form starting with three templates.
 */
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
        /// <summary>
        /// Reads a private instance field by its exact name. A misspelt name makes GetField return
        /// null, and the call then throws.
        /// </summary>
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>
        /// Labels have no PerformClick, so the protected OnClick is invoked directly. It raises
        /// Click as a real click would.
        /// </summary>
        private static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });

        [Fact]
        public void TemplateShapeAndFileActions()
        {
            // A unique temp path for each run keeps runs from sharing a pattern file. The finally
            // block below removes the file.
            string file = Path.Combine(Path.GetTempPath(), "pattern-" + Guid.NewGuid().ToString("N") + ".fgr");
            using (PatternEditorForm form = new PatternEditorForm())
            {
                // Show and DoEvents let the form process its pending messages before the first
                // assertion reads its controls.
                form.Show();
                Application.DoEvents();
                ListBox templates = Field<ListBox>(form, "m_listBoxTemplates");
                Assert.Equal(3, templates.Items.Count);

                Field<TextBox>(form, "m_textBoxWidth").Text = "30";
                Field<TextBox>(form, "m_textBoxHeight").Text = "30";
                // With both sizes set, the button adds a fourth template.
                Field<Button>(form, "m_buttonAddTemplate").PerformClick();
                Assert.Equal(4, templates.Items.Count);

                // Selecting by size instead of by index finds the new template wherever the list
                // places it.
                templates.SelectedItem = templates.Items.Cast<ElementTemplate>().Single(t => t.Width == 30 && t.Height == 30);
                Field<Button>(form, "m_buttonAddShape").PerformClick();
                Field<Button>(form, "m_buttonAddShape").PerformClick();
                PatternManager manager = Field<PatternManager>(form, "m_manager");
                Assert.Equal(2, manager.Shapes.Count);
                // The user drags both tiles from the corner into the work area, side by side.
                ((PatternElement)manager.Shapes[0]).MoveShapeNoCheck(new System.Drawing.PointF(200, 200));
                ((PatternElement)manager.Shapes[1]).MoveShapeNoCheck(new System.Drawing.PointF(230, 200));

                // Step 1 leaves three shapes, and all of them are groups: the two loose tiles end
                // up inside groups.
                Click(Field<Label>(form, "m_labelStep1"));
                Assert.Equal(3, manager.Shapes.Count);
                Assert.True(manager.Shapes.All(s => s.IsGroup));

                Click(Field<Label>(form, "m_labelStep2"));
                // Step 2 adds further shapes. The test only requires more than the three that step
                // 1 left.
                Assert.True(manager.Shapes.Count > 3);

                try
                {
                    // Saving goes through the file dialog. The helper is handed the temp path and
                    // the click that opens the dialog.
                    SanitaryBrowser.ElneNoPricesAndPicturesTests.ThroughFileDialog(file, () => Field<MenuItem>(form, "m_menuItemSave").PerformClick());
                    Assert.True(File.Exists(file));

                    // New figure empties the manager and drops the user's template, which leaves
                    // the three templates the form starts with.
                    Click(Field<Label>(form, "m_labelNewFigure"));
                    Assert.Empty(Field<PatternManager>(form, "m_manager").Shapes);
                    Assert.Equal(3, templates.Items.Count);

                    SanitaryBrowser.ElneNoPricesAndPicturesTests.ThroughFileDialog(file, () => Field<MenuItem>(form, "m_menuItemLoad").PerformClick());
                    // The file keeps only the template that the pattern uses.
                    Assert.Equal(30f, Assert.Single(templates.Items.Cast<ElementTemplate>()).Width);
                    PatternManager loaded = Field<PatternManager>(form, "m_manager");
                    // The loaded pattern has three shapes, although more than three existed when
                    // it was saved after step 2.
                    Assert.Equal(3, loaded.Shapes.Count);
                    // The first shape is the group that holds the two tiles.
                    Assert.Equal(2, ((PatternGroup)loaded.Shapes[0]).Count);
                }
                finally
                {
                    // The file is deleted even when an assertion above fails.
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void EmptySizeIsRefused_SelectedShapesGroup_AndAShapeBesideAGroupIsCopied()
        {
            using (PatternEditorForm form = new PatternEditorForm())
            {
                form.Show();
                Application.DoEvents();
                ListBox templates = Field<ListBox>(form, "m_listBoxTemplates");
                // An empty width must leave the list at its three templates.
                Field<TextBox>(form, "m_textBoxWidth").Text = "";
                Field<Button>(form, "m_buttonAddTemplate").PerformClick();
                Assert.Equal(3, templates.Items.Count);

                templates.SelectedIndex = 0;
                PatternManager manager = Field<PatternManager>(form, "m_manager");
                // Adds a shape of the selected template, which the manager appends last, and moves
                // it to x on the line y = 200.
                PatternElement AddShapeAt(float x)
                {
                    Field<Button>(form, "m_buttonAddShape").PerformClick();
                    PatternElement shape = (PatternElement)manager.Shapes[manager.Shapes.Count - 1];
                    shape.MoveShapeNoCheck(new System.Drawing.PointF(x, 200));
                    return shape;
                }
                // Selects both new shapes, placed 100 apart.
                AddShapeAt(200).Selected = AddShapeAt(300).Selected = true;
                // The popup handler is invoked by reflection, so the menu sets which items are
                // visible for the current selection just as it does before opening.
                typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Field<ContextMenu>(form, "m_contextMenu"), new object[] { EventArgs.Empty });
                // With two shapes selected, the grouping item is shown.
                Assert.True(Field<MenuItem>(form, "m_meniItemGrouping").Visible);
                Field<MenuItem>(form, "m_meniItemGroupPattern").PerformClick();
                // Grouping the selection leaves a single shape, and that shape is a group.
                Assert.True(Assert.Single(manager.Shapes).IsGroup);

                // Clearing the selection leaves the group out of the copy, so the copy acts on the
                // new shape alone.
                manager.ClearSelection();
                AddShapeAt(400).Selected = true;
                Field<MenuItem>(form, "popUpCopy").PerformClick();
                // The group, the shape at 400 and its copy make three shapes.
                Assert.Equal(3, manager.Shapes.Count);
            }
        }
    }
}
