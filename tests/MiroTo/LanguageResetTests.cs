using System;
using System.IO;
using System.Reflection;
using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.Edition;
using Priteza.Framework.Module;
using Priteza.Framework.Settings;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// A language reset as the preferences' OK runs it (ShowPreferences with DoReset), after the designer's edition is
    /// loaded as the program loads it.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class LanguageResetTests
    {
        /// <summary>
        /// At the first edition load the modules get their stored properties (the designer module then registers its
        /// add-ons); the language reset reports the edition loaded again, hands them nothing and raises the change-language event.
        /// </summary>
        [Fact]
        public void LanguageReset_RaisesTheChangeLanguageEvent_TheModulePropertiesHandedOnlyAtTheFirstEditionLoad()
        {
            string folder = Path.Combine(Path.GetTempPath(), "language-reset-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo[] fields = { typeof(EditionManager).GetField("EditionLoadedEvent", flags), typeof(EditionManager).GetField("currentEdtion", flags), typeof(EditionManager).GetField("archive", flags) };
            FieldInfo propertiesLoaded = typeof(UserSettings).GetField("OnModulePropertiesLoaded", flags);
            UserSettings user = Get.PritezaSettings.CurrentUserSettings;
            object[] saved = { fields[0].GetValue(Get.EditionManager), fields[1].GetValue(Get.EditionManager), fields[2].GetValue(Get.EditionManager), propertiesLoaded.GetValue(user), EditionManager.LanguagesNode };
            string language = user.CurrentLanguage;
            bool tiles = Framework.Instance.InitConfiguration.DB_TilesAdapter_Init;
            int changed = 0;
            Action counter = () => changed++;
            // As at a start, only the settings read and the designer module listen (earlier tests of the process left
            // listeners of settings read again and of modules made again); the module, made by an earlier test, listens as
            // its constructor has it listen.
            fields[0].SetValue(Get.EditionManager, null);
            SmallLevel.Start(folder);
            string descriptor = "[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]";
            IModule module = Get.ModuleManager.GetModule(descriptor, false);
            propertiesLoaded.SetValue(user, Delegate.CreateDelegate(typeof(UserSettings.ModulePropertiesLoadedHandler), module, "LoadAddOnsInformation"));
            // The viewer's edition with the designer module in place of its modules, without the main form (it holds WPF).
            string edition = Path.Combine(folder, "DesignerEdition.xml");
            File.WriteAllText(edition, File.ReadAllText(Path.Combine(Get.PritezaSettings.PritezaPath, "ViewerEdition.xml"))
                .Replace("[melnenix.dll][1.0][f578f6d5-2f64-4982-b6d7-a4ac00569ee7]", descriptor)
                .Replace("<module id=\"[leveleditor.dll][1.0][3e34acdd-56ed-455e-81c7-0012e58a18ac]\" />", "")
                .Replace("<form no=\"0\" module=\"" + descriptor + "\" id=\"form_1\" />", ""));
            Get.UIManager.ChangeLanguageEvent += counter;
            // The tile database, which is not on this machine, is left out.
            Framework.Instance.InitConfiguration.DB_TilesAdapter_Init = false;
            try
            {
                Framework.Instance.LoadEdition(edition, false);
                Get.EditionManager.FireEditionLoadedEvent();
                Assert.True(AddOnsManager.AddOns.ContainsKey(AddOnsManager.ModuleBathroomConfiguratorID));

                // The language the preferences' OK stores, then reset as ShowPreferences resets it.
                user.CurrentLanguage = "German";
                Framework.Instance.ResetLanguage();

                Assert.Equal(1, changed);
            }
            finally
            {
                Get.UIManager.ChangeLanguageEvent -= counter;
                fields[0].SetValue(Get.EditionManager, null);
                propertiesLoaded.SetValue(user, null);
                user.CurrentLanguage = language;
                Framework.Instance.ResetLanguage();
                AddOnsManager.AddOns.Remove(AddOnsManager.ModuleBathroomConfiguratorID);
                AddOnsManager.AddOns.Remove(AddOnsManager.ModuleViMotionID);
                SmallLevel.Stop();
                for (int i = 0; i < fields.Length; i++)
                    fields[i].SetValue(Get.EditionManager, saved[i]);
                propertiesLoaded.SetValue(user, saved[3]);
                EditionManager.LanguagesNode = (global::Priteza.Framework.Archive.ArchiveNode)saved[4];
                Framework.Instance.InitConfiguration.DB_TilesAdapter_Init = tiles;
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }
    }
}
