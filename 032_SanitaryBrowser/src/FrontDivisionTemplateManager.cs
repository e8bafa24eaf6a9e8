/*
 * Stores front division templates as files. SaveTemplate writes an IDMFrontDivisions object with
 * BinaryFormatter and puts a PNG preview with the same base name beside it. LoadTemplate reads a
 * file back through DocumentSerializationBinder. One lazily created instance is shared through
 * Instance, and TemplateDirectory gives the folder under the user data path where the templates
 * are listed.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Document;
using System.Drawing.Imaging;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;
using System.Drawing;

namespace SanitaryBrowser
{
    internal class FrontDivisionTemplateManager
    {
        #region Constructor
        private FrontDivisionTemplateManager()
        {
        }
        #endregion

        #region Properties
        private static FrontDivisionTemplateManager m_frontDivisionTemplatesManager;
        public static FrontDivisionTemplateManager Instance
        {
            get
            {
                if (m_frontDivisionTemplatesManager == null)
                    m_frontDivisionTemplatesManager = new FrontDivisionTemplateManager();
                return m_frontDivisionTemplatesManager;
            }
        }

        public string TemplateDirectory
        {
            get
            {
                return Path.Combine(PritezaSettings.UserDataPath, @"Kitchen", "FrontDivisionTemplates");
            }
        }
        #endregion

        #region Public Methods
        public static readonly string TemplateExtension = ".fdtmp";

        public void SaveTemplate(IDMFrontDivisions template, string filePath, Image previewImage)
        {
            // A null template writes nothing, not even the preview.
            if (template == null)
                return;

            var filePathOnly = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(filePathOnly))
                Directory.CreateDirectory(filePathOnly);

            // For "C:\T\Sink.fdtmp" the preview becomes "C:\T\Sink.png", which is the name the
            // template list looks for.
            string previewFile = filePathOnly + @"\" + Path.GetFileNameWithoutExtension(filePath) + ".png";

            try
            {
                // FileMode.Create overwrites an existing template of the same name.
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, template);
                }
                // The preview is written only after the template has serialized; a failure in
                // either step is shown in a message box and not rethrown.
                previewImage.Save(previewFile, ImageFormat.Png);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
            }
        }

        public IDMFrontDivisions LoadTemplate(string filePath)
        {
            IDMFrontDivisions template = null;

            // The stream is opened outside the try, so a missing or locked file throws to the
            // caller instead of giving null.
            FileStream fs = new FileStream(filePath, FileMode.Open);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new DocumentSerializationBinder();
                template = (IDMFrontDivisions)bf.Deserialize(fs);
            }
            catch (SerializationException ex)
            {
                // Only serialization errors are caught; they are reported and the method returns
                // null, so callers must handle a null template.
                ErrorManager.Report("IDMFrontDivisionTemplatesManager::LoadFile", ex);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return template;
        }
        #endregion 
    }
}
