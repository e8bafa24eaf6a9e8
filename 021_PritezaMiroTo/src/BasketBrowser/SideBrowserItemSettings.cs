/*
 * Holds one side browser entry's database type, two visibility flags and shortcut text, which
 * XmlSerializer reads and writes under the element names below. Instances compare by value across
 * all four properties, so equal settings match in lists or as dictionary keys. ToString gives a
 * compact one-line form.
 */
using System;
using System.Xml.Serialization;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.MiroTo.BasketBrowser
{
    [XmlRoot("SideBrowserItemSettings")]
    public class SideBrowserItemSettings
    {
        [XmlElement("DatabaseType")]
        public DatabaseTypes DatabaseType { get; set; }

        [XmlElement("VisibleInPriteza")]
        public bool VisibleInPriteza { get; set; } = true;

        [XmlElement("VisibleInConsultationMode")]
        public bool VisibleInConsultationMode { get; set; } = true;

        [XmlElement("ShortCutText")]
        public string ShortCutText { get; set; } = string.Empty;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, and any element missing from the XML
        /// keeps its default of true, true or empty text.
        /// </summary>
        public SideBrowserItemSettings() { }
        /// <summary>
        /// The shorter overloads chain to the full constructor, passing true for each visibility
        /// flag they omit and empty text for a missing shortcut.
        /// </summary>
        public SideBrowserItemSettings(DatabaseTypes databaseType) : this(databaseType, true, true, string.Empty) { }
        public SideBrowserItemSettings(DatabaseTypes databaseType, string shortCutText) : this(databaseType, true, true, shortCutText) { }
        /// <summary>
        /// This overload always sets VisibleInPriteza to true.
        /// </summary>
        public SideBrowserItemSettings(DatabaseTypes databaseType, bool visibleInConsultationMode, string shortCutText) : this(databaseType, true, visibleInConsultationMode, shortCutText) { }
        public SideBrowserItemSettings(DatabaseTypes databaseType, bool visibleInPriteza, bool visibleInConsultationMode, string shortCutText)
        {
            DatabaseType = databaseType;
            VisibleInPriteza = visibleInPriteza;
            VisibleInConsultationMode = visibleInConsultationMode;
            ShortCutText = shortCutText;
        }

        public override string ToString()
        {
            // The enum is written as its number and the booleans as True or False, so value 3 with
            // both flags set and text F gives "3 True True F;".
            return ((int)DatabaseType).ToString() + " " +
                VisibleInPriteza + " " +
                VisibleInConsultationMode + " " +
                ShortCutText + ";";
        }

        public override bool Equals(object obj)
        {
            SideBrowserItemSettings other = obj as SideBrowserItemSettings;
            return other != null && Equals(other);
        }

        /// <summary>
        /// string.Equals compares the shortcut text ordinally and case-sensitively.
        /// </summary>
        protected bool Equals(SideBrowserItemSettings other)
        {
            return string.Equals(ShortCutText, other.ShortCutText) && DatabaseType.Equals(other.DatabaseType) && VisibleInPriteza.Equals(other.VisibleInPriteza) && VisibleInConsultationMode.Equals(other.VisibleInConsultationMode);
        }

        public override int GetHashCode()
        {
            // Each flag gets its own weight before summing, so swapped values give different
            // totals: true with false adds 100, while false with true adds 1000.
            return DatabaseType.GetHashCode() + VisibleInPriteza.GetHashCode() * 100 + VisibleInConsultationMode.GetHashCode() * 1000 + ShortCutText.GetHashCode() * 10;
        }
    }
}
