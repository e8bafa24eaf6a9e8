/*
 * Describes one materials texture found at a path, with a separate thumbnail file name. The name
 * serves as ID, name, description and order number. Brand name, series name and series are never
 * assigned, so they stay null, and the tooltip is always empty.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TextureDatabaseObject : IDatabaseObject
	{
		public TextureDatabaseObject(string path, string name, string thumbnailFileName)
		{
            ID = name;
			Path = path;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = thumbnailFileName;
        }

        public string Path { get; private set; }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.Materials; } }

        public IDatabaseSeries Series { get; private set; }

        public string ID { get; private set; }

        public string OrderNumber { get; private set; }

        public string BrandName { get; private set; }

        public string SeriesName { get; private set; }

        public string Name { get; private set; }

		public void SetName(string name)
		{
			return;
		}
		
		public string Description { get; private set; }

        public string ThumbnailFileName { get; private set; }

		public string GetToolTipText()
		{
			return string.Empty;
		}
    }
}
