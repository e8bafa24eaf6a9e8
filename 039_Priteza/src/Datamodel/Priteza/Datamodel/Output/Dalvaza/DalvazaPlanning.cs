/*
 * Holds a planning record: project identifiers, a thumbnail string, a creation time kept as text,
 * a Links object and the list of DalvazaArticle entries. Both constructors create the list and the
 * Links object, so neither starts out null.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Output.Dalvaza
{
    using System.Collections.Generic;

    public class DalvazaPlanning
    {
        public DalvazaPlanning()
        {
            this.materialList = new List<DalvazaArticle>();
            this.links = new Links();
        }

        public DalvazaPlanning(string id) : this()
        {
            this.id = id;
        }

        /// <summary>
        /// Get-only, so it can be set only through the string constructor. The parameterless
        /// constructor leaves it null.
        /// </summary>
        public string id { get; }
        public string sharedProcessId { get; set; }
        public string projectId { get; set; }
        public string projectType { get; set; }
        public string projectName { get; set; }
        public string thumbnail { get; set; }
        public string createdAt { get; set; }
        public Links links { get; set; }
        public List<DalvazaArticle> materialList { get; set; }
    }
}
