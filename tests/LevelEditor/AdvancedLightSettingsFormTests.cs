/*
 * Opens AdvancedLightSettingsForm on the lights of a small built level and checks that its GI
 * source check box reflects all the lights, changes them all, and can be undone. The constructor
 * starts and builds the level in its own temporary folder, collects every light except portal and
 * sun lights, hands them to the form, shows it and pumps messages once so its controls load.
 * Dispose hides and disposes the form before stopping the level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The light properties form as the "ShowAdvancedLightPropertiesFormWithParam" signature opens it:
    /// with the lights to edit handed in.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class AdvancedLightSettingsFormTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AdvancedLightSettingsFormTests-" + Guid.NewGuid().ToString("N"));
        private readonly AdvancedLightSettingsForm form;
        private readonly List<ICommonLightPropertiesProvider> lights;

        public AdvancedLightSettingsFormTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            SmallLevel.Build(out _, out _);
            // Portal and sun lights are left out of the edited set.
            lights = Get.Document.Lights.Cast<Light>().Where(l => !(l is PortalLight || l is SunLight)).Cast<ICommonLightPropertiesProvider>().ToList();
            form = new AdvancedLightSettingsForm();
            form.SetLightsToEdit(lights);
            ((Form)form).Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Hide();
            form.Dispose();
            SmallLevel.Stop();
            // Removing the folder is best effort: an IOException is ignored.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Reads a private instance field by name through reflection; a renamed field makes
        /// GetField return null and the call fail.
        /// </summary>
        private T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void TheFormShowsTheLightsAndATickedBoxChangesThemWithUndo()
        {
            Assert.NotEmpty(lights);
            var control = Field<AdvancedLightSettingsControl>(form, "m_advancedLightSettingsControl");
            var giSource = Field<CheckBox>(control, "m_checkBoxGiSource");
            bool before = lights[0].IsGiSource;
            // The box is ticked only when every edited light is a GI source.
            Assert.Equal(lights.All(l => l.IsGiSource), giSource.Checked);

            // Setting Checked in code, as a user tick would, applies the new value to every edited
            // light.
            giSource.Checked = !before;

            Assert.All(lights, l => Assert.Equal(!before, l.IsGiSource));
            // A single undo step restores every light to its earlier value.
            global::Priteza.Framework.Command.Command.Processor.Undo(false);
            Assert.All(lights, l => Assert.Equal(before, l.IsGiSource));
        }
    }
}
