/*
 * Wraps a tiling optimization choice as a database object, holding a name, a preview image and a
 * Tag value the caller reads back. The name serves as ID, order number and description. Brand
 * name, series name, thumbnail file name and series are get-only and never assigned, so they are
 * null.
 */
using System.Drawing;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TileOptimizationDatabaseObject : IDatabaseObject
	{
		public TileOptimizationDatabaseObject(string name, Image preview, object value)
		{
			Name = name;
			Description = name;
			ID = name;
			OrderNumber = name;
			Preview = preview;
			Tag = value;
		}

		public object Tag { get; }

        public string ID { get; }

        public string OrderNumber { get; }

        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name { get; }

        public string Description { get; }

        public string ThumbnailFileName { get; }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.TilingOptimization; } }

        public IDatabaseSeries Series { get;  }

        public void SetName(string name)
        {
            return;
        }

        public Image Preview { get; private set; }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
