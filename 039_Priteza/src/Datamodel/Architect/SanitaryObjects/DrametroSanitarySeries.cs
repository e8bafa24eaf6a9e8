/*
 * Presents a VarObject as an ISanitarySeries, wrapping its database in a new DrametroDatabase and
 * reading names and IDs straight from the VarObject. Product groups are gathered by
 * DrametroDatabase.FillProductGroups and each is wrapped as a DrametroProductType. Two series are
 * equal when their VarObject IDs match.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public class DrametroSanitarySeries : ISanitarySeries
    {
        /// <summary>
        /// Created in each constructor, so two series over the same VarObject each hold their own
        /// DrametroDatabase wrapper.
        /// </summary>
        private ISanitaryDatabase m_database;

        public DrametroSanitarySeries(VarObject varObject)
        {
            if (varObject == null)
            {
                throw new System.ArgumentNullException("varObject");
            }

            VarObject = varObject;

            m_database = new DrametroDatabase(varObject.Database);
        }

        /// <summary>
        /// Same as the one-argument constructor but also records the owning product line. The other
        /// constructor leaves ParentProductLine null.
        /// </summary>
        public DrametroSanitarySeries(ISanitaryProductLine parentProductLine, VarObject varObject)
        {
            if (varObject == null)
            {
                throw new System.ArgumentNullException("varObject");
            }

            VarObject = varObject;

            m_database = new DrametroDatabase(varObject.Database);

            ParentProductLine = parentProductLine;
        }

        public ISanitaryDatabase Database
        {
            get { return m_database; }
        }

        public ISanitarySeriesGroup SeriesGroup
        {
            // Series here have no group level, so this is always null.
            get { return null; }
        }

        public ISanitaryProductLine ParentProductLine { get; private set; }

        public VarObject VarObject { get; private set; }

        
        public string Name
        {
            get { return VarObject.ObjektID; }
        }


        public string Description
        {
            get { return VarObject.Description; }
        }


        public string DescriptionExtended
        {
            get 
            {
                var description = VarObject.Description;
                // Uses Description when it is non-empty, otherwise the original object ID. An
                // empty description therefore shows the ID.
                if (string.IsNullOrEmpty(VarObject.Description))
                {
                    description = VarObject.GetOriginalObjectID();
                }

                return description;
            }
        }

        public bool IsEqualTo(ISanitarySeries series)
        {
            var drametroSeries = series as DrametroSanitarySeries;

            if (drametroSeries == null)
            {
                return false;
            }

            // Only another DrametroSanitarySeries can match. The check compares VarObject.ID
            // strings, so distinct VarObject instances with the same ID count as equal.
            return drametroSeries.VarObject.ID == VarObject.ID;
        }

        /// <summary>
        /// SeriesID and FolderName both return VarObject.ID.
        /// </summary>
        public string SeriesID { get { return VarObject.ID; } }
        public string FolderName { get { return VarObject.ID; } }


        public List<ISanitaryProductType> GetProductGroups()
        {
            List<VarObject> productGroups = new List<VarObject>();

            // Each call builds a new list of wrappers, which is empty when FillProductGroups adds
            // nothing.
            DrametroDatabase.FillProductGroups(VarObject, productGroups);

            List<ISanitaryProductType> sanitaryProductGroups = new List<ISanitaryProductType>();
            foreach (VarObject productGroup in productGroups)
            {
                ISanitaryProductType sanitaryProductGroup = new DrametroProductType(productGroup);
                sanitaryProductGroups.Add(sanitaryProductGroup);
            }

            return sanitaryProductGroups;
        }

        public override string ToString()
        {
            return DescriptionExtended;
        }
    }
}
