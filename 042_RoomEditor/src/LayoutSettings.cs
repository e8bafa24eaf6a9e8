/*
 * Keeps the layout manager's placement and mounting options as attributes of one XML element in a
 * file under the user data folder. Save writes every option from the live layout manager. Load
 * reads them back into that same manager, keeping each current value whenever its attribute is
 * missing or does not parse. Both do nothing when no user data folder is set.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Document;

namespace RoomEditor
{
    /// <summary>
    /// The layout options (which sanitary ware the layouts place, and how it is mounted) kept in the user's data
    /// folder: saved when the layout options change, given back to the layout manager when the module starts.
    /// </summary>
    internal static class LayoutSettings
    {
        private const string FileName = "LayoutSettings.xml";

        /// <summary>
        /// Null when the settings give no user data folder. Save and Load both treat null as
        /// "nothing to do".
        /// </summary>
        private static string FilePath
        {
            get
            {
                string folder = Get.PritezaSettings.UserDataPath;
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, FileName);
            }
        }

        public static void Save()
        {
            string file = FilePath;
            if (file == null)
                return;
            LayoutManager m = Get.SaniSelector.LayoutManager;
            // Creates the folder if it does not exist yet. Save then rewrites the whole file, so
            // the file always holds all thirteen options.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // XAttribute writes bools as "true"/"false" and enums by their names, forms that
            // bool.TryParse and Enum.TryParse accept when Load reads them back.
            new XElement("layout-settings",
                new XAttribute("wc", m.PlaceWC), new XAttribute("bidet", m.PlaceBidet), new XAttribute("shower", m.PlaceShower),
                new XAttribute("bathtub", m.PlaceBathTub), new XAttribute("washbasin", m.PlaceWashBasin),
                new XAttribute("second-washbasin", m.PlaceSecondWashBasin), new XAttribute("radiator", m.PlaceRadiator),
                new XAttribute("mural-wc", m.MuralTypeWC), new XAttribute("mural-bidet", m.MuralTypeBidet),
                new XAttribute("mural-washbasin", m.MuralTypeWashBasin), new XAttribute("mural-washbasin2", m.MuralTypeWashBasin2),
                new XAttribute("mural-shower", m.MuralTypeShower), new XAttribute("shower-type", m.ShowerType)).Save(file);
        }

        /// <summary>Options missing from the file keep the layout manager's defaults; an unreadable file changes nothing.</summary>
        public static void Load()
        {
            string file = FilePath;
            if (file == null || !File.Exists(file))
                return;
            XElement root;
            try
            {
                // A malformed or unreadable file is skipped as a whole: no option changes, and no
                // exception from the file reaches the caller.
                root = XElement.Load(file);
            }
            catch (Exception)
            {
                return;
            }
            LayoutManager m = Get.SaniSelector.LayoutManager;
            // Each option falls back to its own current value, so a file that lacks some
            // attributes still loads the ones it has.
            m.PlaceWC = Bool(root, "wc", m.PlaceWC);
            m.PlaceBidet = Bool(root, "bidet", m.PlaceBidet);
            m.PlaceShower = Bool(root, "shower", m.PlaceShower);
            m.PlaceBathTub = Bool(root, "bathtub", m.PlaceBathTub);
            m.PlaceWashBasin = Bool(root, "washbasin", m.PlaceWashBasin);
            m.PlaceSecondWashBasin = Bool(root, "second-washbasin", m.PlaceSecondWashBasin);
            m.PlaceRadiator = Bool(root, "radiator", m.PlaceRadiator);
            m.MuralTypeWC = Enum(root, "mural-wc", m.MuralTypeWC);
            m.MuralTypeBidet = Enum(root, "mural-bidet", m.MuralTypeBidet);
            m.MuralTypeWashBasin = Enum(root, "mural-washbasin", m.MuralTypeWashBasin);
            m.MuralTypeWashBasin2 = Enum(root, "mural-washbasin2", m.MuralTypeWashBasin2);
            m.MuralTypeShower = Enum(root, "mural-shower", m.MuralTypeShower);
            m.ShowerType = Enum(root, "shower-type", m.ShowerType);
        }

        private static bool Bool(XElement root, string name, bool value)
        {
            bool result;
            // A missing attribute casts to a null string, which TryParse rejects, so the given
            // value is returned. wc="yes" also keeps the given value, while "True" or "false"
            // parse in any case.
            return bool.TryParse((string)root.Attribute(name), out result) ? result : value;
        }

        private static T Enum<T>(XElement root, string name, T value) where T : struct
        {
            T result;
            // T must be an enum, or TryParse throws. Names are matched case-sensitively, and
            // numeric text is also accepted: mural-wc="2" sets the value 2 even if no named member
            // has that value.
            return System.Enum.TryParse((string)root.Attribute(name), out result) ? result : value;
        }
    }
}
