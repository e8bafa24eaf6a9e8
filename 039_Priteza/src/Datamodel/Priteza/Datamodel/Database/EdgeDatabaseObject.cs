/*
 * Represents one edge shape of an ESeries in a given EdgeConfiguration, with a separately supplied
 * name and preview image path. The ID comes from the configuration's ShapeID, and the brand and
 * series names are read through the ESeries.
 */
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class EdgeDatabaseObject : IDatabaseObject
    {
        private string m_name;
        private string m_previewPath;

        public EdgeDatabaseObject(ESeries series, EdgeConfiguration configuration, string name, string previewPath)
        {
            ESeries = series;
            Configuration = configuration;
            m_name = name;
            m_previewPath = previewPath;
        }

        public ESeries ESeries { get; private set; }

        public EdgeConfiguration Configuration { get; private set; }

        /// <summary>
        /// The constructor does not set EdgeObject; it stays null until a caller assigns it.
        /// </summary>
        public EdgeObject EdgeObject { get; set; }

        public string ID { get { return Configuration.ShapeID.ToString(); } }
        public string OrderNumber { get { return "OrderNumber"; } }
        public string BrandName { get { return ESeries.Brand.Name; } }
        public string SeriesName { get { return ESeries.Name; } }
        public string Name { get { return m_name; } }
        public void SetName(string name)
        {
        }
        /// <summary>
        /// Reads the series name through Series, which builds a new EdgeDatabaseSeries on each
        /// call. With name "N" and series name "S" the result is "N - S".
        /// </summary>
        public string Description { get { return m_name + " - " + Series.Name; } }
        public string ThumbnailFileName { get { return m_previewPath; } }

        public DatabaseTypes DatabaseType
        {
            get { return DatabaseTypes.Edges; }
        }

        public IDatabaseSeries Series
        {
            get { return new EdgeDatabaseSeries(ESeries); }
        }
        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
