using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.IO;
using System.Drawing.Imaging;
using System.Reflection;
using Priteza.Framework.Panorama.Rendering;


namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Writes product lists, render type, program version and a guid into GDI+ image property
    /// items, and reads them back. Tags 271-276 reuse numbers of standard TIFF/EXIF ASCII tags.
    /// </summary>
    public class ProjectInfoManager
    {
        private const int m_iRenderTypeTag = 271;
        private const int m_iTileTag = 272;
        private const int m_iSanitaryTag = 273;
        private const int m_iPritezaVersionTag = 275;
        private const int m_iGuidTag = 276;

        #region Properties

        /// <summary>
        /// Singleton za klasu ProjectInfoManager.
        /// </summary>
        private static ProjectInfoManager m_pInstance;


        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Defaultni konstruktor.
        /// </summary>
        private ProjectInfoManager()
        {

        }

        #endregion

        #region Interface methods

        /// <summary>
        /// Singleton za klasu ProjectInfoManager.
        /// </summary>
        public static ProjectInfoManager Instance
        {
            // Lazy creation without locking; two threads entering at once can each build an
            // instance.
            get
            {
                if (m_pInstance == null)
                {
                    m_pInstance = new ProjectInfoManager();
                }

                return m_pInstance;
            }
        }

        /// <summary>
        /// Vraca informacije o snimcima za tile i fill
        /// </summary>
        /// <returns>lista TileInfo</returns>
        public List<TileInfo> GetAllTileInfos()
        {
            // Keeps one entry per Brand, the first one returned by the operation; later entries
            // with the same brand are dropped.
            return ((List<TileInfo>)Priteza.Framework.Get.OperationManager.Execute("List<TileInfo> Output::GetProjectTileInfos()"))
                .GroupBy(x => x.Brand)
                .Select(x => x.First()).ToList();
        }

        /// <summary>
        /// Vraca informacije o snimcima za sanitary
        /// </summary>
        /// <returns>lista SaniInfo</returns>
        public List<SaniInfo> GetAllSaniInfos()
        {
            return ((List<SaniInfo>)Priteza.Framework.Get.OperationManager.Execute("List<SaniInfo> Output::GetProjectSaniInfos()"))
                .GroupBy(x => x.Brand)
                .Select(x => x.First()).ToList();
        }

        /// <summary>
        /// Dodaje liste informacija o proizvodima u jpegodredjenog tipa, kao multipurpose internet mail extension (MIME) property u jpeg image src.
        /// </summary>
        /// <param name="infos">Lista sa informacijama o proizvodima.</param>
        /// <param name="type">Tip proizvoda.</param>
        /// <param name="imageToSave">Image u koji ce biti dodat MIME propetry.</param>
        public void SaveProjectInfoToImage(ProjectItemInfo[] infos, ItemType type, Image imageToSave)
        {
            // The XML is written in UTF-16 and then Base64-encoded before storage, so the tag
            // holds only ASCII.
            String MIMEAsString = String.Empty;

            //pretvaranje informacija u string AsXML
            //u odnosu na tip projekta dodaje se informacije o proizvodu za crepove ili sanitariju u property tag za ske sliku

            XmlSerializer Serializer =
                type == ItemType.Tile
                    ? new XmlSerializer(typeof(TileInfo[]))
                    : new XmlSerializer(typeof(SaniInfo[]));

            StringWriter sw = new StringWriter();
            Serializer.Serialize(sw, infos);

            MIMEAsString += sw.ToString();

            if (type == ItemType.Tile)
                this.SaveTileInfoOnImage(imageToSave, MIMEAsString);
            else
                this.SaveSaniInfoOnImage(imageToSave, MIMEAsString);
        }

        /// <summary>
        /// Set render type that created an image.
        /// </summary>
        /// <param name="value">String representation of rendering engine.</param>
        /// <param name="imageToSave">Source image.</param>
        public void SetRenderType(string value, Image imageToSave)
        {
            // Samo tom na jednom mestu da se piše konverzija.
            var valueInBytes = System.Text.Encoding.ASCII.GetBytes(value);

            if (System.Text.Encoding.ASCII.GetString(valueInBytes) != value)
                throw new ArgumentException("Only ASCII strings are supported.", "value");

            List<byte> valueInBytesZT = new List<byte>(valueInBytes);

            // Last byte must be 0x00.
            valueInBytesZT.Add(0x00);

            // Kreiranje property-a, dodeljivanje vrednosti i setovanje.
            PropertyItem propItem =
                CreatePropertyItem(m_iRenderTypeTag, valueInBytesZT.Count, 2, valueInBytesZT.ToArray());

            imageToSave.SetPropertyItem(propItem);
        }

        /// <summary>
        /// Register program version as part of image exif data.
        /// </summary>
        public void SetPritezaVersion(Image imageToSave)
        {
            // Stored under its own tag; the same value also goes into the PNG XML block.
            string version = ProductVersionInfo.ProductVersion;

            // Samo tom na jednom mestu da se piše konverzija.
            var valueInBytes = System.Text.Encoding.ASCII.GetBytes(version);

            if (System.Text.Encoding.ASCII.GetString(valueInBytes) != version)
                throw new ArgumentException("Only ASCII strings are supported.", "value");

            List<byte> valueInBytesZT = new List<byte>(valueInBytes);

            // Last byte must be 0x00.
            valueInBytesZT.Add(0x00);

            // Kreiranje property-a, dodeljivanje vrednosti i setovanje.
            PropertyItem propItem =
                CreatePropertyItem(m_iPritezaVersionTag, valueInBytesZT.Count, 2, valueInBytesZT.ToArray());

            imageToSave.SetPropertyItem(propItem);
        }

        public void SetGuid(Image imageToSave)
        {
            // A new guid on every call, so each saved image gets a distinct id.
            Guid guid = Guid.NewGuid();

            string version = guid.ToString();

            // Samo tom na jednom mestu da se piše konverzija.
            var valueInBytes = System.Text.Encoding.ASCII.GetBytes(version);

            if (System.Text.Encoding.ASCII.GetString(valueInBytes) != version)
                throw new ArgumentException("Only ASCII strings are supported.", "value");

            List<byte> valueInBytesZT = new List<byte>(valueInBytes);

            // Last byte must be 0x00.
            valueInBytesZT.Add(0x00);

            // Kreiranje property-a, dodeljivanje vrednosti i setovanje.
            PropertyItem propItem =
                CreatePropertyItem(m_iGuidTag, valueInBytesZT.Count, 2, valueInBytesZT.ToArray());

            imageToSave.SetPropertyItem(propItem);
        }

        /// <summary>
        /// Iz jpeg image ekstraktuje informacije o proizvodima za tile i fill.
        /// </summary>
        /// <param name="imageToExtract">Jpeg image iz koga se vadi informacije o proizvodima.</param>
        /// <returns>Lista sa informacijama o proizvodima.</returns>
        public List<TileInfo> GetTileInfoFromImage(Image imageToExtract)
        {
            String MIMEAsString = String.Empty;

            List<TileInfo> vTileInfos;
            // Missing tag gives an empty list rather than null.
            if (this.TryGetProjectItemInfos(imageToExtract, ItemType.Tile, out MIMEAsString))
            {

                using (TextReader tr = new StringReader(MIMEAsString))
                {
                    // Prosledjuje se stream u metodu Deserialize za odredjen tip klase.
                    XmlSerializer deSerializer = new XmlSerializer(typeof(List<TileInfo>));
                    vTileInfos = (List<TileInfo>)deSerializer.Deserialize(tr);
                }
            }
            else
                return new List<TileInfo>();

            return vTileInfos;
        }

        /// <summary>
        /// Iz jpeg image ekstraktuje informacije o proizvodima za sanitary.
        /// </summary>
        /// <param name="imageToExtract">Jpeg image iz koga se vadi informacije o proizvodima.</param>
        /// <returns>Lista sa informacijama o proizvodima.</returns>
        public List<SaniInfo> GetSaniInfoFromImage(Image imageToExtract)
        {
            String MIMEAsString = String.Empty;

            List<SaniInfo> vSaniInfos;
            if (this.TryGetProjectItemInfos(imageToExtract, ItemType.Sanitary, out MIMEAsString))
            {

                using (TextReader tr = new StringReader(MIMEAsString))
                {
                    // Prosledjuje se stream u metodu Deserialize za odredjen tip klase.
                    XmlSerializer deSerializer = new XmlSerializer(typeof(List<SaniInfo>));
                    vSaniInfos = (List<SaniInfo>)deSerializer.Deserialize(tr);
                }
            }
            else
                return new List<SaniInfo>();


            return vSaniInfos;
        }

        /// <summary>
        /// Saves info to image in XML format.
        /// </summary>
        /// <param name="imageToSave">Image to save to.</param>
        public void SaveInfoToImagePNG(List<TileInfo> tileInfos, List<SaniInfo> saniInfos, RenderEngineTypes engineTypes, bool showing, Image imageToSave)
        {
            // Each child holds UTF-16 serialized XML as Base64, so the inner XML declarations and
            // markup do not collide with the outer document.
            String MIMEAsString = "<?xml version=\"1.0\"?>";

            MIMEAsString += "<root>";

            XmlSerializer serTile = new XmlSerializer(typeof(List<TileInfo>));
            StringWriter sw = new StringWriter();
            serTile.Serialize(sw, tileInfos);
            MIMEAsString += "<tile>";
            byte[] bytesForSave = Encoding.Unicode.GetBytes(sw.ToString());
            MIMEAsString += Convert.ToBase64String(bytesForSave);
            MIMEAsString += "</tile>";

            XmlSerializer serSani = new XmlSerializer(typeof(List<SaniInfo>));
            sw = new StringWriter();
            serSani.Serialize(sw, saniInfos);
            MIMEAsString += "<sani>";
            bytesForSave = Encoding.Unicode.GetBytes(sw.ToString());
            MIMEAsString += Convert.ToBase64String(bytesForSave);
            MIMEAsString += "</sani>";

            XmlSerializer serEngine = new XmlSerializer(typeof(int));
            sw = new StringWriter();
            // Stored as int so readers do not depend on enum names.
            serEngine.Serialize(sw, (int)engineTypes);
            MIMEAsString += "<engine>";
            bytesForSave = Encoding.Unicode.GetBytes(sw.ToString());
            MIMEAsString += Convert.ToBase64String(bytesForSave);
            MIMEAsString += "</engine>";

            XmlSerializer serShow = new XmlSerializer(typeof(bool));
            sw = new StringWriter();
            serShow.Serialize(sw, showing);
            MIMEAsString += "<allowshow>";
            bytesForSave = Encoding.Unicode.GetBytes(sw.ToString());
            MIMEAsString += Convert.ToBase64String(bytesForSave);
            MIMEAsString += "</allowshow>";

            XmlSerializer serVersion = new XmlSerializer(typeof(string));
            sw = new StringWriter();
            serVersion.Serialize(sw, ProductVersionInfo.ProductVersion);
            MIMEAsString += "<version>";
            bytesForSave = Encoding.Unicode.GetBytes(sw.ToString());
            MIMEAsString += Convert.ToBase64String(bytesForSave);
            MIMEAsString += "</version>";

            XmlSerializer serGuid = new XmlSerializer(typeof(string));
            sw = new StringWriter();
            // A fresh guid per save, independent of SetGuid.
            serGuid.Serialize(sw, Guid.NewGuid().ToString());
            MIMEAsString += "<guid>";
            bytesForSave = Encoding.Unicode.GetBytes(sw.ToString());
            MIMEAsString += Convert.ToBase64String(bytesForSave);
            MIMEAsString += "</guid>";

            MIMEAsString += "</root>";
            this.SaveTileInfoOnImage(imageToSave, MIMEAsString);
        }

        /// <summary>
        /// Returns an empty string when the tag or the requested element is absent; the callers
        /// then return a default value.
        /// </summary>
        private string ExtractPropertyFromPNG(Image image, string element)
        {
            String MIMEAsString = String.Empty;
            if (this.TryGetProjectItemInfos(image, ItemType.Tile, out MIMEAsString))
            {
                var doc = XDocument.Parse(MIMEAsString);

                XElement node = doc.Root.Element(element);
                if (node == null)
                    return String.Empty;

                byte[] bytes = Convert.FromBase64String(node.Value);
                return Encoding.Unicode.GetString(bytes.ToArray());
            }

            return MIMEAsString;
        }

        public List<TileInfo> TryGetTileInfosFromPNG(Image image)
        {
            String MIMEAsString = ExtractPropertyFromPNG(image, "tile");
            if (String.IsNullOrEmpty(MIMEAsString))
                return new List<TileInfo>();

            using (TextReader tr = new StringReader(MIMEAsString))
            {
                // Prosledjuje se stream u metodu Deserialize za odredjen tip klase.
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<TileInfo>));
                return (List<TileInfo>)deSerializer.Deserialize(tr);
            }
        }

        public List<SaniInfo> TryGetSaniInfosFromPNG(Image image)
        {
            String MIMEAsString = ExtractPropertyFromPNG(image, "sani");
            if (String.IsNullOrEmpty(MIMEAsString))
                return new List<SaniInfo>();

            using (TextReader tr = new StringReader(MIMEAsString))
            {
                // Prosledjuje se stream u metodu Deserialize za odredjen tip klase.
                XmlSerializer deSerializer = new XmlSerializer(typeof(List<SaniInfo>));
                return (List<SaniInfo>)deSerializer.Deserialize(tr);
            }
        }

        public RenderEngineTypes TryGetRenderTypeFromPNG(Image image)
        {
            String MIMEAsString = ExtractPropertyFromPNG(image, "engine");
            if (String.IsNullOrEmpty(MIMEAsString))
                return default(RenderEngineTypes);

            using (TextReader tr = new StringReader(MIMEAsString))
            {
                // Prosledjuje se stream u metodu Deserialize za odredjen tip klase.
                XmlSerializer deSerializer = new XmlSerializer(typeof(int));
                return (RenderEngineTypes)deSerializer.Deserialize(tr);
            }
        }

        public string TryGetPritezaVersionFromPNG(Image image)
        {
            String MIMEAsString = ExtractPropertyFromPNG(image, "version");
            if (String.IsNullOrEmpty(MIMEAsString))
                return null;

            using (TextReader tr = new StringReader(MIMEAsString))
            {
                // Prosledjuje se stream u metodu Deserialize za odredjen tip klase.
                XmlSerializer deSerializer = new XmlSerializer(typeof(string));
                return (string)deSerializer.Deserialize(tr);
            }
        }

        public Guid TryGetGuidFromPNG(Image image)
        {
            String MIMEAsString = ExtractPropertyFromPNG(image, "guid");
            if (String.IsNullOrEmpty(MIMEAsString))
                return Guid.Empty;

            using (TextReader tr = new StringReader(MIMEAsString))
            {
                // Prosledjuje se stream u metodu Deserialize za odredjen tip klase.
                XmlSerializer deSerializer = new XmlSerializer(typeof(string));
                return new Guid((string)deSerializer.Deserialize(tr));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Metoda cuva informacije o proizvodima za tile. XML string se kodira u base64 i smesta u property imageToSave-a.
        /// </summary>
        /// <param name="imageToSave">Image za koji se cuvaju informacije o proizvodima.</param>
        /// <param name="infosAsXML">Informacije o proizvodima u XML obliku.</param>
        private void SaveTileInfoOnImage(Image imageToSave, String infosAsXML)
        {
            // Registracija informacija o "mime"-u (metapodacima)
            String MIMEAsString = Convert.ToBase64String(Encoding.Unicode.GetBytes(infosAsXML));

            // Samo tom na jednom mestu da se piše konverzija.
            var valueInBytes = System.Text.Encoding.ASCII.GetBytes(MIMEAsString);
            List<byte> valueInBytesZT = new List<byte>(valueInBytes);

            // Last byte must be 0x00.
            valueInBytesZT.Add(0x00);

            // Kreiranje property-a, dodeljivanje vrednosti i setovanje.
            PropertyItem propItem =
                CreatePropertyItem(m_iTileTag, valueInBytesZT.Count, 2, valueInBytesZT.ToArray());

            imageToSave.SetPropertyItem(propItem);
        }

        /// <summary>
        /// Metoda cuva informacije o proizvodima za sanitary. XML string se kodira u base64 i smesta u property imageToSave-a.
        /// </summary>
        /// <param name="imageToSave">Image za koji se cuvaju informacije o proizvodima.</param>
        /// <param name="infosAsXML">Informacije o proizvodima u XML obliku.</param>
        private void SaveSaniInfoOnImage(Image imageToSave, String infosAsXML)
        {
            // Registracija informacija o "mime"-u (metapodacima)
            String MIMEAsString = Convert.ToBase64String(Encoding.Unicode.GetBytes(infosAsXML));

            // Samo tom na jednom mestu da se piše konverzija.
            var valueInBytes = System.Text.Encoding.ASCII.GetBytes(MIMEAsString);
            List<byte> valueInBytesZT = new List<byte>(valueInBytes);

            // Last byte must be 0x00.
            valueInBytesZT.Add(0x00);

            // Kreiranje property-a, dodeljivanje vrednosti i setovanje.
            PropertyItem propItem =
                CreatePropertyItem(m_iSanitaryTag, valueInBytesZT.Count, 2, valueInBytesZT.ToArray());

            imageToSave.SetPropertyItem(propItem);
        }

        /// <summary>
        /// Metoda koja iz podataka sa jpeg image-a izvlaci string koji predstavlja sadrzaj MIMEProperty.
        /// </summary>
        /// <param name="image">Jpeg image iz koga se izvlace informacije o proizvodima.</param>
        /// <param name="type">Tip proizvoda.</param>
        /// <param name="value">String u koji se smestaju informacije o proizvodima.</param>
        /// <returns>Ako su informacije pronadjjene vraca true, u suprotnom false.</returns>
        public bool TryGetProjectItemInfos(Image image, ItemType type, out string value)
        {
            value = String.Empty;

            // Any type other than Tile reads the sanitary tag.
            int tagNumber = type == ItemType.Tile ? m_iTileTag : m_iSanitaryTag;

            if (image.PropertyIdList.Any(a => a == tagNumber))
            {
                List<byte> mimeAsByte = new List<byte>(image.GetPropertyItem(tagNumber).Value);

                // Uklanja se zavrsni 0x00 byte.
                if (mimeAsByte[mimeAsByte.Count - 1] == 0)
                    mimeAsByte.RemoveAt(mimeAsByte.Count - 1);

                // Iz base64 stringa u BLOB pa u Unicode string.
                byte[] blobProperty = Convert.FromBase64String(Encoding.ASCII.GetString(mimeAsByte.ToArray()));
                value = Encoding.Unicode.GetString(blobProperty.ToArray());

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Method extracts render engine used for the image.
        /// </summary>
        /// <param name="image">Image to get render engine for.</param>
        /// <param name="value">Out parameter for render engine value.</param>
        /// <returns>True if image contains information on render engine used, false otherwise.</returns>
        public bool TryGetRenderType(Image image, out string value)
        {
            value = null;

            if (image.PropertyIdList.Any(a => a == m_iRenderTypeTag))
            {
                List<byte> mimeAsByte = new List<byte>(image.GetPropertyItem(m_iRenderTypeTag).Value);

                // Uklanja se zavrsni 0x00 byte.
                if (mimeAsByte[mimeAsByte.Count - 1] == 0)
                    mimeAsByte.RemoveAt(mimeAsByte.Count - 1);

                value = Encoding.ASCII.GetString(mimeAsByte.ToArray());

                return true;
            }

            return false;
        }

        /// <summary>
        /// Method tries to get version of the program that created the image.
        /// </summary>
        public bool TryGetPritezaVersion(Image image, out string value)
        {
            value = null;

            if (image.PropertyIdList.Any(a => a == m_iPritezaVersionTag))
            {
                List<byte> mimeAsByte = new List<byte>(image.GetPropertyItem(m_iPritezaVersionTag).Value);

                // Uklanja se zavrsni 0x00 byte.
                if (mimeAsByte[mimeAsByte.Count - 1] == 0)
                    mimeAsByte.RemoveAt(mimeAsByte.Count - 1);

                value = Encoding.ASCII.GetString(mimeAsByte.ToArray());

                return true;
            }

            return false;
        }

        /// <summary>
        /// Method tries to get global unique ID stored in the image.
        /// </summary>
        public bool TryGetGuid(Image image, out string value)
        {
            value = null;

            if (image.PropertyIdList.Any(a => a == m_iGuidTag))
            {
                List<byte> mimeAsByte = new List<byte>(image.GetPropertyItem(m_iGuidTag).Value);

                // Uklanja se zavrsni 0x00 byte.
                if (mimeAsByte[mimeAsByte.Count - 1] == 0)
                    mimeAsByte.RemoveAt(mimeAsByte.Count - 1);

                value = Encoding.ASCII.GetString(mimeAsByte.ToArray());

                return true;
            }

            return false;
        }

        /// <summary>
        /// Method (reflection) to create PropertyItem for image.
        /// </summary>
        /// <param name="id">ID of the tag.</param>
        /// <param name="len">Length of the value in bytes.</param>
        /// <param name="type">Type of the value.</param>
        /// <param name="value">Value.</param>
        /// <returns>PropertyItem at target tag ready to set to image.</returns>
        PropertyItem CreatePropertyItem(int id, int len, short type, byte[] value)
        {
            // PropertyItem has no public constructor, so the parameterless one is invoked by
            // reflection to get an instance to fill in.
            PropertyItem result = (PropertyItem)typeof(PropertyItem).GetConstructor(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new Type[0], null)
                .Invoke(null);

            result.Id = id;
            // Len must equal value.Length including the NUL; callers pass the list count for this.
            result.Len = len;
            result.Type = type;
            result.Value = value;

            return result;
        }

        #endregion
    }
}
