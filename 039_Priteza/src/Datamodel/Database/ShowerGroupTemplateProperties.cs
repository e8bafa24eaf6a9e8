using System.Drawing;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Datamodel.Database
{
    /// <summary>
    /// Das ist der Inhalt der Vorlagen die im Soketten katalog drinliegen
    /// </summary>
    public class ShowerGroupTemplateProperties
    {

        public ShowerGroupTemplateProperties(string filePath, string name, ShowerDrainGroupProperties p)
        {
            this.Properties = p;
            this.Filepath = filePath;
            this.Name = name;
        }


        /// <summary>
        /// Der Pfad wo die Vorlage gespeichert ist
        /// </summary>
        public string Filepath { get; }


        /// <summary>
        /// Das hat als Name die Datei wo alles drin gespeichert ist.
        /// </summary>
        public string Name { get; private set; }



        /// <summary>
        /// Der Rest der Vorlage
        /// </summary>
        public ShowerDrainGroupProperties Properties { get; private set; } = null;


        /// <summary>
        /// Alle eigeschaften auf einmal setzen, kann auch null gesetzt werden
        /// </summary>
        /// <param name="name"></param>
        /// <param name="p"></param>
        public void SetProperties(string name, ShowerDrainGroupProperties p)
        {
            this.Properties = p;
            this.Name = name;
            // Dropping the cached group forces a rebuild; Properties may be null here, and the
            // getter passes it on unchanged.
            m_group = null;

        }

        ShowerDrainGroup m_group = null;

        /// <summary>
        /// The group is built once from Properties and cached; SetProperties clears the cache so
        /// the next read rebuilds it from the new properties.
        /// </summary>
        public ShowerDrainGroup Group
        {
            get
            {
                if (m_group == null)
                {
                    m_group = new ShowerDrainGroup(Properties, true);
                } return m_group;
            }
        }


        /// <summary>
        /// Umbenennen
        /// </summary>
        /// <param name="name"></param>
        public void Rename(string name)
        {
            // Only the name changes; the cached group and preview stay as they are.
            Name = name;
        }


        private System.Drawing.Image m_preview = null;
        /// <summary>
        /// Das Vorschaubild wird einmal erzeugt und dann im Speicher behalten.
        /// Kann auf null gesetzt werden um es wieder zu entfernen.
        /// </summary>
        public Image Preview
        {
            get
            {
                return m_preview;
            }
            set
            {
                // The old image is disposed before the new one is stored, so the setter takes
                // ownership and callers must not keep using an image they replaced.
                DisposePreview();
                m_preview = value;
            }

        }


        /// <summary>
        /// Ressource freigeben
        /// </summary>
        void DisposePreview()
        {
            if (m_preview != null)
            {
                m_preview.Dispose();
                m_preview = null;
            }

        }


    }
}
