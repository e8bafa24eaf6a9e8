/*
 * Presents a shower group template's properties as an entry of the shower drain groups database.
 * The properties object is required and is the single source for the name. Name, OrderNumber,
 * Description and ThumbnailFileName all read Properties.Name on each access, so a later change to
 * that name shows up in every one of them.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class ShowerDrainGroupDatabaseObject : IDatabaseObject
    {
        public ShowerDrainGroupDatabaseObject(
            string id,
            ShowerGroupTemplateProperties properties)
        {
            // Rejecting null here lets Name and the members built on it read Properties without a
            // null check.
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            ID = id;
            Properties = properties;
        }

        public string ID { get; }

        public string OrderNumber => Name;

        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name => Properties.Name;

        public string Description => Name;

        public string ThumbnailFileName => Name;

        public Image Preview { get { return Properties?.Preview; } }

        public ShowerGroupTemplateProperties Properties { get; private set; }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.ShowerDrainGroups; } }

        public IDatabaseSeries Series { get { return null; } }

        public string GetToolTipText()
        {
            return string.Empty;
        }

        public void SetName(string name)
        {
            throw new NotImplementedException();
        }
    }
}
