using Priteza.Datamodel.Drametro.Geo;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// Ermöglicht die Übergabewert von allen nötigen Daten an den Baum
    /// </summary>
    public class BuildData
    {
        private IDrametroDB m_db;
        private GeoObject m_geoObject;
        private DrametroObject m_drametroObject; // DrametroObject that is contianing the GeoObject related to the BuildData


        public BuildData(DrametroObject drametroObject)
        {
            this.DrametroObject = drametroObject;
            // The database is taken from the scene object of the given DrametroObject, so that chain
            // must be set before construction.
            this.DB = this.DrametroObject.SceneObject.DB;
        }
        public IDrametroDB DB
        {
            get { return m_db; }
            set { m_db = value; }
        }

        public GeoObject GeoObject
        {
            get { return m_geoObject; }
            set { m_geoObject = value; }
        }

        public DrametroObject DrametroObject
        {
            get { return m_drametroObject; }
            set { m_drametroObject = value; }
        }
    }
}
