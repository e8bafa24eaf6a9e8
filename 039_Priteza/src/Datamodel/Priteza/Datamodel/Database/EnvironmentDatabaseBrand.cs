/*
 * A fixed ID and name pair presented as a brand in the Environment category; both values are set
 * once in the constructor.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class EnvironmentDatabaseBrand : IDatabaseBrand
    {
        public EnvironmentDatabaseBrand(string id, string name)
        {
            Name = name;
            ID = id;
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Environment;
            }
        }

        public string Name { get; }
        public string ID { get; }
    }
}
