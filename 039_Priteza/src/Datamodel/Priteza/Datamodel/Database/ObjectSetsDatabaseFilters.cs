/*
 * Shared base for object-set filters: it holds the selected sanitary database, series and object
 * set, and derives ID from the database type. Subclasses supply the database type and the
 * translation of brand, series and selected objects into IDatabaseObject wrappers.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public abstract class ObjectSetsDatabaseFilters : IDatabaseFilters
    {
        public abstract DatabaseTypes DatabaseType { get; }
        /// <summary>
        /// Uses the subclass's DatabaseType, giving the enum name followed by "_Filters".
        /// </summary>
        public string ID => DatabaseType + "_Filters";
        public string Name { get; set; }
        public ISanitaryDatabase Database { get; set; }
        public ISanitarySeries Series { get; set; }

        public ObjectSet SelectedObjectSet { get; set; }


        public abstract IDatabaseBrand DatabaseBrand
        {
            get;
            set;
        }

        public abstract IDatabaseSeries DatabaseSeries
        {
            get;
            set;
        }

        public abstract List<IDatabaseObject> SelectedObjects
        {
            get;
        }

    }
}
