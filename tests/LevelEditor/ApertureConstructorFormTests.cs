/*
 * Checks ApertureConstructorForm opened on a small level's door or on a window type from the
 * database: its result aperture, its mode, its tab pages, its preview and the door leaf page. The
 * constructor starts the level in its own temporary folder, builds it to get its door and creates
 * the form without showing it. Tests that inspect controls show the form and call
 * Application.DoEvents so pages and preview load before they are read. Private controls are read
 * through reflection by field name, so renaming those fields breaks these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ApertureDialogs;
using Priteza.Datamodel.Architect.Apertures;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The door and window assistant (the aperture constructor form) opened on the door of a small level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ApertureConstructorFormTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ApertureConstructorFormTests-" + Guid.NewGuid().ToString("N"));
        private readonly ApertureConstructorForm form;
        /// <summary>
        /// The door comes from the built level, as the second out value of SmallLevel.Build.
        /// </summary>
        private readonly DoorAperture door;

        public ApertureConstructorFormTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            SmallLevel.Build(out _, out door);
            form = new ApertureConstructorForm();
        }

        public void Dispose()
        {
            form.Hide();
            form.Dispose();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private T Field<T>(string name) => (T)typeof(ApertureConstructorForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void TheFormOpensOnTheDoorWithItsPagesAndPreview()
        {
            ((Form)form).Show();
            form.SetAperture(door, Orientation2.Door, door.Type, false);
            Application.DoEvents();

            // The form edits the given door itself: the result is that same instance, not a copy.
            Assert.Same(door, form.GetResultAperture());
            var pages = Field<TabControl>("m_tabControl").TabPages.Cast<TabPage>().ToList();
            Assert.NotEmpty(pages);
            // Every tab page must hold at least one control.
            Assert.All(pages, page => Assert.NotEmpty(page.Controls.Cast<Control>()));
            var preview = Field<_3DObjectViewer.Preview3DControl>("m_aperturePreview");
            Assert.NotNull(preview.DisplayObject);
        }

        [Fact]
        public void AnApertureTypeFromTheDatabaseBecomesAWindowToEdit()
        {
            ((Form)form).Show();
            // A database object for the StandardWindow type; loading it makes the result a window
            // and puts the form in Window mode.
            form.LoadFromDatabase(new global::Priteza.Datamodel.Priteza.Datamodel.Database.ApertureDatabaseObject("window", "Window", null, ApertureTypes.StandardWindow));
            Application.DoEvents();

            Aperture window = form.GetResultAperture();
            Assert.Equal(ApertureTypes.StandardWindow, window.Type);
            Assert.Equal(Orientation2.Window, form.Mode);
            Assert.NotEmpty(Field<TabControl>("m_tabControl").TabPages);
            // CheckAperture gives false when passed null.
            Assert.False(form.CheckAperture(null));
        }

        [Fact]
        public void TheDoorModeIsTakenAfterTheFormWasSetToNone()
        {
            // The form is set to None first; the SetAperture call with Door mode must then switch
            // it to Door.
            form.SetMode(Orientation2.None);
            form.SetAperture(door, Orientation2.Door, door.Type, true);

            Assert.Equal(Orientation2.Door, form.Mode);
        }

        [Fact]
        public void TheLeafPageLoadsALeafWithoutMaterial()
        {
            ((Form)form).Show();
            form.SetAperture(door, Orientation2.Door, door.Type, false);
            Application.DoEvents();
            // Material is removed from every door leaf after the form has loaded, so the leaf page
            // must cope with a leaf that has none.
            foreach (var leaf in door.GetElementsOfType<global::Priteza.Datamodel.Architect.Apertures.Elements.Doorleaf>())
                leaf.Material = null;

            var tabs = Field<TabControl>("m_tabControl");
            // Single requires exactly one tab whose first control is a DoorLeafEditor and throws
            // otherwise.
            TabPage leafPage = tabs.TabPages.Cast<TabPage>().Single(page => page.Controls[0] is global::ApertureEditor.DoorLeafEditor);
            // Selecting that tab and then pumping messages lets the leaf editor show the current
            // door.
            tabs.SelectedTab = leafPage;
            Application.DoEvents();

            var hinges = door.GetElementsOfType<global::Priteza.Datamodel.Architect.Apertures.Elements.Hinges>()[0];
            var height = (global::Priteza.Framework.Skin.Controls.NumericUpDownEx)typeof(global::ApertureEditor.DoorLeafEditor).GetField("m_numericHingesHeight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(leafPage.Controls[0]);
            // The editor's hinge height control must show the height of the first Hinges element,
            // as a decimal.
            Assert.Equal((decimal)hinges.Height, height.Value);
        }
    }
}
