/*
 * Describes one aperture entry backed by a file path, with its aperture type and thumbnail. The
 * name given at construction also becomes the ID, the description and the order number.
 */
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ApertureDatabaseObject : IDatabaseObject
    {
        public ApertureDatabaseObject(string path, string name, string thumbnailFileName, ApertureTypes apertureType)
        {
            // The ID is the name, so two entries with the same name in different folders share an
            // ID, and only Path tells them apart.
            ID = name;
            Path = path;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = thumbnailFileName;
            ApertureType = apertureType;
        }

        public ApertureTypes ApertureType { get; private set; }
        public string Path { get; private set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Aperture;
            }
        }

        public IDatabaseSeries Series { get; private set; }

        #region IDatabaseObject - IDBCommonProperties

        public string ID { get; private set; }

        #endregion IDBCommonProperties

        #region IDatabaseObject - Methods

        public string OrderNumber { get; private set; }
        public string BrandName { get; private set; }
        public string SeriesName { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Renaming keeps name, description and order number in step, but ID stays at the
        /// construction-time name. An entry renamed from "A" to "B" still has ID "A".
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }
        public string Description { get; private set; }
        public string ThumbnailFileName { get; private set; }

        #endregion IDatabaseObject
        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
