/*
 * Wraps a set of light template properties as an entry of the light templates database. The given
 * name also fills Description, OrderNumber and ThumbnailFileName, and SetName rewrites all four
 * together so they stay equal. The preview image is not stored; it is read from the properties on
 * each access.
 */
using System.Drawing;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class LightTemplateDatabaseObject : IDatabaseObject
    {
        public LightTemplateDatabaseObject(
            string id,
            string name,
            LightTemplateProperties properties)
        {
            ID = id;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = name;
            Properties = properties;
        }

        public string ID { get; }
        public string OrderNumber { get; private set; }
        public string BrandName { get; }
        public string SeriesName { get; }
        public string Name { get; private set; }
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = name;
        }
        public string Description { get; private set; }
        public string ThumbnailFileName { get; private set; }
        /// <summary>
        /// Null when no properties were passed to the constructor.
        /// </summary>
        public Image Preview { get { return Properties?.Preview; } }
        public LightTemplateProperties Properties { get; private set; }
        public DatabaseTypes DatabaseType { get { return DatabaseTypes.LightTemplates; } }

        public IDatabaseSeries Series { get { return null; } }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
