using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Web.Services.Model;

using WPFControls.UpdatesManager;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    /// <summary>
    /// UpdateTaskItem
    /// </summary>
    public class UpdateTaskItem : IXmlSerializable
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTaskItem" /> class.
        /// </summary>
        public UpdateTaskItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTaskItem" /> class.
        /// </summary>
        /// <param name="updateItem">The update item.</param>
        public UpdateTaskItem(UpdateItemInfo updateItem)
        {
            UpdateItemInfo = updateItem;
            UpdateStatusType = UpdateInfoListItem.UpdateStatusTypes.WaitingUpdate;
            // New tasks start waiting and stamped with local time.
            TimeStamp = DateTime.Now;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the update status type.
        /// </summary>
        /// <value>
        /// The update status.
        /// </value>
        public UpdateInfoListItem.UpdateStatusTypes UpdateStatusType { get; set; }

        /// <summary>
        /// Determines whether [has download failed status].
        /// </summary>
        /// <returns></returns>
        public bool HasDownloadFailedStatus()
        {
            return UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.DownloadFailed;
        }

        /// <summary>
        /// Determines whether [has installation folded status].
        /// </summary>
        /// <returns></returns>
        public bool HasInstallationFaldedStatus()
        {
            return UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.UninstallingFailed || UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.InstallationFailed || UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.InstallingPartialUpdateFailed;
        }

        /// <summary>
        /// Gets or sets the downloaded file path.
        /// </summary>
        /// <value>
        /// The downloaded file path.
        /// </value>
        public string DownloadedFilePath { get; set; }

        /// <summary>
        /// Gets or sets the downloaded additional file path.
        /// </summary>
        /// <value>
        /// The additional downloaded file path.
        /// </value>
        public string DownloadedAdditionalFilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is downloaded partial update.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is downloaded partial update; otherwise, <c>false</c>.
        /// </value>
        public bool IsDownloadedPartialUpdate { get; set; }

        /// <summary>
        /// Gets or sets if the differential update is ignored and the full update must be used.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance must use full update; otherwise, <c>false</c>.
        /// </value>
        public bool ForceDownloadFullUpdate { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets the update item information.
        /// </summary>
        /// <value>
        /// The update item information.
        /// </value>
        public UpdateItemInfo UpdateItemInfo { get; private set; }

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>
        /// The time stamp.
        /// </value>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [history].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [history]; otherwise, <c>false</c>.
        /// </value>
        public bool History { get; set; }

        /// <summary>
        /// Gets or sets the latest downloaded MAPS tile ID.
        /// </summary>
        /// <value>
        /// The latest downloaded MAPS tile ID.
        /// </value>
        public uint LatestDownloadedMapsTileID { get; set; }
        #endregion

        #region Overrided methods

        /// <summary>
        /// GetSchema
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// ReadXml
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            bool isEmptyElement = reader.IsEmptyElement;
            // An empty element holds no fields, so all properties keep their defaults.
            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                // The update item is stored as an escaped DataContract XML string inside its own
                // element and parsed separately.
                string serlizedUpdItem = reader.ReadElementString("UpdateItemInfo");
                using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(serlizedUpdItem)))
                {
                    XmlDictionaryReader dictionaryReader = XmlDictionaryReader.CreateTextReader(ms, System.Text.Encoding.UTF8, new XmlDictionaryReaderQuotas(), null);
                    DataContractSerializer ser = new DataContractSerializer(typeof(UpdateItemInfo));
                    UpdateItemInfo = (UpdateItemInfo)ser.ReadObject(dictionaryReader);
                }

                string updStatusType = reader.ReadElementString("UpdateStatusType");

                int val;
                // An unparsable status becomes 0, the enum's first value, instead of throwing.
                int.TryParse(updStatusType, out val);
                UpdateStatusType = (UpdateInfoListItem.UpdateStatusTypes)val;

                DownloadedFilePath = reader.ReadElementString("DownloadedFilePath");
                ErrorMessage = reader.ReadElementString("ErrorMessage");
                // The timestamp round-trips through ToBinary, which keeps the DateTimeKind.
                TimeStamp = DateTime.FromBinary(long.Parse(reader.ReadElementString("TimeStamp")));
                History = bool.Parse(reader.ReadElementString("History"));
                LatestDownloadedMapsTileID = uint.Parse(reader.ReadElementString("LatestDownloadedMapsTileID"));

                // These three fields were added later; files lacking them throw here and the
                // fields keep defaults. Element order must match WriteXml.
                try
                {
                    DownloadedAdditionalFilePath = reader.ReadElementString("DownloadedAdditionalFilePath");
                    IsDownloadedPartialUpdate = ConvertStrToBool(reader.ReadElementString("IsDownloadedPartialUpdate"));
                    ForceDownloadFullUpdate = ConvertStrToBool(reader.ReadElementString("ForceDownloadFullUpdate"));
                }
                catch
                {
                    // to work when it is updated from another version (without this condition parameters)
                }

                // If the try block failed part way, the reader may not be positioned on the end
                // element.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// ConvertStrToBool
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool ConvertStrToBool(string str)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(str))
            {
                bool.TryParse(str, out result);
            }
            return result;
        }

        /// <summary>
        /// WriteXml
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // The runtime type is used, so derived UpdateItemInfo types serialise with their own
            // contract.
            DataContractSerializer ser = new DataContractSerializer(UpdateItemInfo.GetType());
            MemoryStream ms = new MemoryStream();
            ser.WriteObject(ms, UpdateItemInfo);
            // GetBuffer returns the whole buffer, which can include trailing zero bytes past the
            // written length; the filter below strips them.
            string serlizedUpdItem = Encoding.UTF8.GetString(ms.GetBuffer());
            serlizedUpdItem = RemoveInvalidChars(serlizedUpdItem);
            writer.WriteElementString("UpdateItemInfo", serlizedUpdItem);
            writer.WriteElementString("UpdateStatusType", ((int)UpdateStatusType).ToString());
            writer.WriteElementString("DownloadedFilePath", DownloadedFilePath);
            writer.WriteElementString("ErrorMessage", ErrorMessage);
            writer.WriteElementString("TimeStamp", TimeStamp.ToBinary().ToString());
            writer.WriteElementString("History", History.ToString());
            writer.WriteElementString("LatestDownloadedMapsTileID", LatestDownloadedMapsTileID.ToString());
            writer.WriteElementString("DownloadedAdditionalFilePath", DownloadedAdditionalFilePath);
            writer.WriteElementString("IsDownloadedPartialUpdate", IsDownloadedPartialUpdate.ToString());
            writer.WriteElementString("ForceDownloadFullUpdate", ForceDownloadFullUpdate.ToString());
        }

        /// <summary>
        /// To prevent duplicate upload due to error.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string RemoveInvalidChars(string text)
        {
            // Keeps only characters allowed in XML 1.0, so WriteElementString does not fail on
            // control characters or zero bytes.
            string pattern = @"[^\u0009\u000A\u000D\u0020-\uD7FF\uE000-\uFFFD]";
            return System.Text.RegularExpressions.Regex.Replace(text, pattern, "");
        }
        #endregion
    }

    /// <summary>
    /// UpdateTaskItemXmlWriter
    /// </summary>
    internal class UpdateTaskItemXmlWriter
    {
        /// <summary>
        /// is saving
        /// </summary>
        private static bool m_IsSaving;

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns></returns>
        public static UpdateTaskItem[] Load()
        {
            string configFile = GetLocalFilePath();
            //There is no file
            if (!File.Exists(configFile))
            {
                // A missing file and a failed read both return null, not an empty array.
                return null;
            }

            try
            {
                // Deserialize the array from the file.
                XmlSerializer serializer = new XmlSerializer(typeof(UpdateTaskItem[]));
                // If the oject that is being deserialized doesn't correspond exactly to the serialized object then
                // all elements for which the XML does not match the members of the serialized object go into UnknownElement event.
                // You can use this event to handle the serialization when the xml file changes and the deserialized object
                // changes from some reason. For example the 2 Classes Foo and Boo. In previous version you serialize the
                // object of type Foo and in the new version you serializes the object of type Boo but the xml file contains
                // serialization for the type Foo which leads to exception. 
                // The resulting array is the deserialized array but null for the unknown member.
                serializer.UnknownNode += (OnUnknownNode);
                serializer.UnknownAttribute += (OnUnknownNode);
                // DTDs and external resolution are off, so the file cannot pull in external
                // content.
                XmlReaderSettings readerSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null,
                    IgnoreWhitespace = true
                };
                using (FileStream fs = new FileStream(configFile, FileMode.Open))
                using (XmlReader xmlReader = XmlReader.Create(fs, readerSettings))
                {
                    UpdateTaskItem[] statuses = (UpdateTaskItem[])serializer.Deserialize(xmlReader);
                    return statuses;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("UpdateTaskItemXmlWriter()", ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the local file path.
        /// </summary>
        /// <returns></returns>
        private static string GetLocalFilePath()
        {
            return Path.Combine(Priteza.Framework.Get.PritezaSettings.InternetUpdatesPath, "UpdateTasks.xml");
        }

        /// <summary>
        /// OnUnknownNode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnUnknownNode(object sender, XmlNodeEventArgs e)
        {
            Console.WriteLine("Unknown Node:" + e.Name + "\t" + e.Text);
        }

        /// <summary>
        /// OnUnknownNode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="attr"></param>
        private static void OnUnknownNode(object sender, XmlAttributeEventArgs attr)
        {
            XmlAttribute a = attr.Attr;
            Console.WriteLine("Unknown attribute " + a.Name + "='" + a.Value + "'");
        }

        /// <summary>
        /// Saves the statuses to the file.
        /// </summary>
        /// <param name="statuses"></param>
        public static void Save(UpdateTaskItem[] statuses)
        {
            // The flag stops a nested save on the same thread; it is not a lock across threads.
            if (m_IsSaving == true)
            {
                return;
            }

            string configFile = GetLocalFilePath();
            try
            {
                m_IsSaving = true;
                if (File.Exists(configFile))
                {
                    // The read-only flag is cleared first, since File.Delete throws on read-only
                    // files.
                    File.SetAttributes(configFile, File.GetAttributes(configFile) & ~FileAttributes.ReadOnly);
                    File.Delete(configFile);
                }
                string path = Path.GetDirectoryName(configFile);
                if (!Directory.Exists(path))
                {
                    // The updates folder may not exist on first save.
                    Directory.CreateDirectory(path);
                }

                // Serialize the array to the file.
                XmlSerializer serializer = new XmlSerializer(typeof(UpdateTaskItem[]));
                using (TextWriter textWriter = new StreamWriter(configFile))
                {
                    serializer.Serialize(textWriter, statuses);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("UpdateTaskItemXmlWriter::Save()", "", ex);
            }
            finally
            {
                m_IsSaving = false;
            }
        }
    }
}
