/*
 * Describes one database category by type and display name, and records whether the category is
 * organised into brands and series.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class DatabaseInfo : IDBCommonProperties
    {
        public DatabaseInfo(DatabaseTypes type, string name)
        {
            // The ID is the enum's numeric value as text, so a type whose value is 3 gets ID "3".
            ID = ((int)type).ToString();
            DatabaseType = type;
            Name = name;
            HasSeries = true;
            HasBrands = true;
        }

        public DatabaseInfo(DatabaseTypes type, string name, bool hasSeries, bool hasBrands = true)
            : this(type, name)
        {
            HasSeries = hasSeries;
            // A category with series always counts as having brands: hasSeries true with hasBrands
            // false still gives HasBrands true.
            HasBrands = hasSeries || hasBrands;
        }

        #region IDBCommonProperties

        public DatabaseTypes DatabaseType { get; private set; }
        public string ID { get; private set; }
        public string Name { get; private set; }
        public bool HasBrands { get; private set; }
        public bool HasSeries { get; private set; }

        #endregion IDBCommonProperties

        public void SetName(string newName)
        {
            Name = newName;
        }
    }
}
