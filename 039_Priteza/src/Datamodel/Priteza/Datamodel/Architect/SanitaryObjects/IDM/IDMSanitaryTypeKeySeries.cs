/*
 * Represents a sanitary series identified only by a numeric type key from the IDM database rather
 * than by a series record. Name and both descriptions look up the type key's name through
 * IDMDbBuilder on every access, so nothing is cached here. SeriesID is the key as a decimal
 * string, and equality is decided by that string.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    public class IDMSanitaryTypeKeySeries : ISanitarySeries
    {
        /// <param name="type_key">type_key from idm database</param>
        public IDMSanitaryTypeKeySeries(uint type_key, IDMDatabaseInfo database)
        {
            // The database info is checked before anything is stored, so an instance always has a
            // Database.
            if (database == null)
                throw new ArgumentNullException("IDMDatabaseInfo");

            this.TypeKey = type_key;
            // The database info is wrapped once and kept for the life of the object.
            Database = new IDMSanitaryDatabase(database);
        }

        public UInt32 TypeKey { get; private set; }

        public ISanitaryDatabase Database { get; private set; }

        public string Name
        {
            get { return IDMDbBuilder.GetTypeKeyName(TypeKey); }
        }

        public string Description
        {
            get { return IDMDbBuilder.GetTypeKeyName(TypeKey); }
        }

        public string DescriptionExtended
        {
            get { return IDMDbBuilder.GetTypeKeyName(TypeKey); }
        }

        public string SeriesID
        {
            get { return TypeKey.ToString(); }
        }

        public string FolderName { get; }
        public ISanitarySeriesGroup SeriesGroup { get; }

        public ISanitaryProductLine ParentProductLine
        {
            get { throw new NotImplementedException(); }
        }

        public List<ISanitaryProductType> GetProductGroups()
        {
            return null;
        }

        public bool IsEqualTo(ISanitarySeries series)
        {
            var tmp = series as IDMSanitaryTypeKeySeries;
            // Two type-key series with the same key are equal whatever their databases; other
            // series types never are.
            return (tmp != null && tmp.SeriesID == SeriesID);
        }
    }
}
