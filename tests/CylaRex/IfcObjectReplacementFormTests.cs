using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.CylaRex;
using Priteza.CylaRex.Import;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.CylaRex
{
    /// <summary>
    /// The IFC import's object types dialog as the import fills it (IfcRoomImporter.ImportSanitaryObjects): the file's
    /// types with the catalogue types each may stand for, then the user's Save of the matches.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class IfcObjectReplacementFormTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylarex-ifctypes-" + Guid.NewGuid().ToString("N"));
        private readonly string m_ifcFolder = AllUsersDataPaths.IFCDirectoryPath;
        private readonly bool m_ifcFolderThere;

        public IfcObjectReplacementFormTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            m_ifcFolderThere = Directory.Exists(m_ifcFolder);
            // The matches files as the import finds them on a first import: none yet.
            if (m_ifcFolderThere)
                foreach (string name in new[] { "IfcTypesMatch.xml", "IfcUserTypesMatch.xml" })
                    if (File.Exists(Path.Combine(m_ifcFolder, name)))
                        File.Move(Path.Combine(m_ifcFolder, name), Path.Combine(m_folder, name));
        }

        public void Dispose()
        {
            foreach (string name in new[] { "IfcTypesMatch.xml", "IfcUserTypesMatch.xml" })
            {
                File.Delete(Path.Combine(m_ifcFolder, name));
                if (File.Exists(Path.Combine(m_folder, name)))
                    File.Move(Path.Combine(m_folder, name), Path.Combine(m_ifcFolder, name));
            }
            if (!m_ifcFolderThere && Directory.Exists(m_ifcFolder))
                Directory.Delete(m_ifcFolder, true);
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>Two types of the file, neither matched yet: the user picks a catalogue type for the first only and saves.</summary>
        [Fact]
        public void SaveWithATypeLeftUnmatched_StoresTheMatchPicked()
        {
            List<SanitaryObjectType> types = SanitaryObjectTypeManager.Instance.GetCategories().SelectMany(a => a.SubCategories.SelectMany(b => b.ObjectTypes)).ToList();
            // As the import makes them: the default file from the catalogue types, the user's file a copy of it.
            string userMatch = Path.Combine(m_ifcFolder, "IfcUserTypesMatch.xml");
            IfcTypeMatcher.CreateTypesMatchXml(Path.Combine(m_ifcFolder, "IfcTypesMatch.xml"), types);
            File.Copy(Path.Combine(m_ifcFolder, "IfcTypesMatch.xml"), userMatch);
            var matcher = new IfcTypeMatcher();
            matcher.Load(userMatch);
            IfcObjectReplacementForm form = DialogController.Instance.IfcObjectReplacementForm;
            form.AddCategories(types);
            form.AddObjectType(new List<Tuple<string, string>> { Tuple.Create("Bath 1", "IfcSanitaryTerminal"), Tuple.Create("Chair 1", "IfcFurniture") }, matcher);
            SanitaryObjectType picked = types.First();
            var grid = (DataGridView)typeof(IfcObjectReplacementForm).GetField("m_dataGridViewObjectReplacement", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            grid.Rows[0].Cells[3].Value = picked.SubCategory.Description + "  " + picked.Description;

            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(typeof(IfcObjectReplacementForm).GetField("m_buttonSave", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form), new object[] { EventArgs.Empty });

            var saved = new IfcTypeMatcher();
            saved.Load(userMatch);
            Assert.Equal(new[] { "IfcSanitaryTerminal" }, saved.ReadData()[picked.ObjectTypeID.ToString()]);
            Assert.DoesNotContain("IfcFurniture", saved.ReadData().SelectMany(m => m.Value));
        }
    }
}
