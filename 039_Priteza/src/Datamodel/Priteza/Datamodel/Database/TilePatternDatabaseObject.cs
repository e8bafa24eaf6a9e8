/*
 * Presents one tiling schema configuration as a tile-pattern database object. The configuration
 * name fills ID, name, description and order number, and its image file name is the thumbnail.
 * Brand and series names start null and are the only values callers can change. Series is never
 * assigned, and the tooltip is always empty.
 */
using System;
using Priteza.Datamodel.Tiling;
using static Priteza.Datamodel.Tiling.TilingSchemaConfiguration;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TilePatternDatabaseObject : IDatabaseObject
	{
		public TilePatternDatabaseObject(TilingSchemaConfiguration configuration)
		{
			this.TilingSchemaConfiguration = configuration;
			this.ID = configuration.Name;
			this.Name = configuration.Name;
			this.Description = configuration.Name;
			this.OrderNumber = configuration.Name;
			this.ThumbnailFileName = configuration.ImageFileName;
		}

		public TilingSchemaConfiguration TilingSchemaConfiguration { get; }

		public DatabaseTypes DatabaseType  { get { return DatabaseTypes.TilePattern; } }

		public IDatabaseSeries Series { get; private set; }
		public string ID { get; }
		public string OrderNumber { get; }
		public string BrandName { get; set; }
		public string SeriesName { get; set; }
		public string Name { get; }
		public void SetName(string name)
		{
			return;
		}

		public string Description { get; }
		public string ThumbnailFileName { get; }

		public string GetToolTipText()
		{
			return String.Empty;
		}
	}
}
