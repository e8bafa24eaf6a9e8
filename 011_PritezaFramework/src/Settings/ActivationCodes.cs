/*
 * Keeps per-product activation codes and the current user's name, company, email and customer ID
 * as child nodes of an "activation-settings" archive root held by the SettingsManager base.
 * Initialize must run first: it loads the settings file, or builds and saves a default tree when
 * the file is missing or zero-length. Each property reads or writes one child node by name. When
 * that access raises ArchiveFormatException, the property adds the node through SetNode and
 * retries, so absent nodes appear on first use. Changes stay in memory until SaveSettings writes
 * the file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework.Exceptions;
using Priteza.Framework.Archive;

namespace Priteza.Framework.Settings
{
    /// <summary>
    /// The class stores activation codes and current user data.
    /// </summary>
    public class ActivationCodes : SettingsManager
    {
        /// <summary>
        /// Reads and writes the "activation-code" node. On ArchiveFormatException the catch adds
        /// the node with an empty value and repeats the same access, so a getter returns "" and a
        /// setter stores into the new node. An exception from the retry is not caught.
        /// </summary>
        public string ActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("activation-code", "");
                    return this.RootNode.SubNodes["activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("activation-code", "");
                    this.RootNode.SubNodes["activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// Same read-or-create pattern for "living-wall-activation-code", which CreateDefaultFile
        /// also writes into a new file.
        /// </summary>
        public string LivingWallActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["living-wall-activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("living-wall-activation-code", "");
                    return this.RootNode.SubNodes["living-wall-activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["living-wall-activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("living-wall-activation-code", "");
                    this.RootNode.SubNodes["living-wall-activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// Same pattern for "photo-tuning-activation-code", also present in a default file.
        /// </summary>
        public string PhotoTuningActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["photo-tuning-activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("photo-tuning-activation-code", "");
                    return this.RootNode.SubNodes["photo-tuning-activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["photo-tuning-activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("photo-tuning-activation-code", "");
                    this.RootNode.SubNodes["photo-tuning-activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// Same pattern for "room-configurator-activation-code", also present in a default file.
        /// </summary>
        public string RoomConfiguratorActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["room-configurator-activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("room-configurator-activation-code", "");
                    return this.RootNode.SubNodes["room-configurator-activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["room-configurator-activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("room-configurator-activation-code", "");
                    this.RootNode.SubNodes["room-configurator-activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// "kitchen-activation-code" is not in a default file, so on a freshly created file the
        /// first get goes through the catch: SetNode adds the node with "" and the getter returns
        /// "".
        /// </summary>
        public string KitchenActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["kitchen-activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("kitchen-activation-code", "");
                    return this.RootNode.SubNodes["kitchen-activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["kitchen-activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("kitchen-activation-code", "");
                    this.RootNode.SubNodes["kitchen-activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// Same as the kitchen code: "vimotion-activation-code" is absent from a default file and
        /// is created on first access.
        /// </summary>
        public string ViMotionActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["vimotion-activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("vimotion-activation-code", "");
                    return this.RootNode.SubNodes["vimotion-activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["vimotion-activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("vimotion-activation-code", "");
                    this.RootNode.SubNodes["vimotion-activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// Same pattern for "spectrum-activation-code", present in a default file.
        /// </summary>
        public string SpectrumActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["spectrum-activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("spectrum-activation-code", "");
                    return this.RootNode.SubNodes["spectrum-activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["spectrum-activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("spectrum-activation-code", "");
                    this.RootNode.SubNodes["spectrum-activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// "server-activation-code" is absent from a default file and is created on first access.
        /// </summary>
        public string ServerActivationCode
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["server-activation-code"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("server-activation-code", "");
                    return this.RootNode.SubNodes["server-activation-code"].Value;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["server-activation-code"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("server-activation-code", "");
                    this.RootNode.SubNodes["server-activation-code"].Value = value;
                }
            }
        }

        /// <summary>
        /// Unlike the code properties, this getter returns a literal "" after creating the missing
        /// node instead of reading it back. The setter still creates the node first and then writes
        /// the value.
        /// </summary>
        public string CurrentUserName
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["current-user-name"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-user-name", "");
                    return "";
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["current-user-name"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-user-name", "");
                    this.RootNode.SubNodes["current-user-name"].Value = value;
                }
            }
        }

        /// <summary>
        /// Same handling as CurrentUserName for the "current-company" node.
        /// </summary>
        public string CurrentCompany
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["current-company"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-company", "");
                    return "";
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["current-company"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-company", "");
                    this.RootNode.SubNodes["current-company"].Value = value;
                }
            }
        }

        /// <summary>
        /// Same handling as CurrentUserName for the "current-user-email" node.
        /// </summary>
        public string CurrentUserEmail
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["current-user-email"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-user-email", "");
                    return "";
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["current-user-email"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-user-email", "");
                    this.RootNode.SubNodes["current-user-email"].Value = value;
                }
            }
        }

        /// <summary>
        /// A missing node is created with the customerID field's value rather than a literal, and
        /// the getter returns that field. Only the field's initializer assigns it in this class, so
        /// a missing node reads as "".
        /// </summary>
        public string CurrentCustomerID
        {
            get
            {
                try
                {
                    return this.RootNode.SubNodes["current-customerID"].Value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-customerID", this.customerID);
                    return this.customerID;
                }
            }
            set
            {
                try
                {
                    this.RootNode.SubNodes["current-customerID"].Value = value;
                }
                catch (ArchiveFormatException)
                {
                    this.SetNode("current-customerID", this.customerID);
                    this.RootNode.SubNodes["current-customerID"].Value = value;
                }
            }
        }

        /// <summary>
        /// Root name that Initialize and CreateDefaultFile force onto the tree, whatever name a
        /// loaded file carried.
        /// </summary>
        private const string rootNodeName = "activation-settings";

        /// <summary>
        /// Node names used by CreateDefaultFile. The accessors spell the same names as string
        /// literals, so renaming one here without changing the matching accessor would split reads
        /// and the default file across two different nodes.
        /// </summary>
        private const string codeNodeName = "activation-code";
        
        private const string livingWallCodeNodeName = "living-wall-activation-code";
        private const string photoTuningCodeNodeName = "photo-tuning-activation-code";
        private const string roomconfiguratorCodeNodeName = "room-configurator-activation-code";
        private const string kitchenCodeNodeName = "kitchen-activation-code";
        private const string vimotionCodeNodeName = "vimotion-activation-code";
        private const string spectrumCodeNodeName = "spectrum-activation-code";
        private const string serverCodeNodeName = "server-activation-code";

        private const string defaultUserName = "";
        private const string userNameNodeName = "current-user-name";
        private const string defaultCompany = "";
        private const string companyNodeName = "current-company";
        private const string defaultUserEmail = "";
        private const string userEmailNodeName = "current-user-email";
        private const string customerIdNodeName = "current-customerID";
        
        /// <summary>
        /// Ensures a child named node exists holding defaultValue: it adds one when GetNodes finds
        /// none and otherwise overwrites the existing node's value, discarding what was stored
        /// there. The accessors call it only from their catch branches.
        /// </summary>
        private void SetNode(string node, string defaultValue)
        {
            if (this.RootNode.SubNodes.GetNodes(node).Count == 0)
            {
                this.RootNode.SubNodes.Add(node, defaultValue);
            }
            else
            {
                this.RootNode.SubNodes[node].Value = defaultValue;
            }
        }

        /// <summary>
        /// Value given to a newly created "current-customerID" node; starts empty.
        /// </summary>
        private string customerID = "";

        /// <summary>
        /// Initialize a new instace of the ActivationCodes.
        /// </summary>
        public ActivationCodes()
        {
        }

        /// <summary>
        /// Initialize the instance from the settings file, creating a default one if needed.
        /// </summary>
        /// <param name="filePath">The path of the settings file.</param>
        /// <exception cref="Priteza.Framework.Archive.ArchiveFormatException">If the archive format is wrong.</exception>
        public void Initialize(string filePath)
        {
            // A zero-length settings file is deleted first so the existence check below treats it
            // as missing and rebuilds it instead of handing an empty file to LoadFile. Errors
            // while checking or deleting are ignored, which leaves the file for LoadFile.
            if (File.Exists(filePath))
            {
                try
                {
                    FileInfo fi = new FileInfo(filePath);
                    if (fi.Length == 0)
                    {
                        File.Delete(filePath);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Example: a missing path, or one that held 0 bytes before the step above, reaches
            // CreateDefaultFile, which writes five empty code nodes and saves. Any other file is
            // read by LoadFile, whose exceptions are not caught here.
            if (!File.Exists(filePath))
            {
				CreateDefaultFile(filePath);

                // The name is set after both branches; for a loaded file this renames the root in
                // memory only, since nothing is saved here.
                this.RootNode.Name = rootNodeName;
            }
            else
            {
                this.LoadFile(filePath);

                this.RootNode.Name = rootNodeName;
            }
        }

        /// <summary>
        /// Save changed activation settings.
        /// </summary>
        public void SaveSettings()
        {
            // Save errors are reported through ErrorManager and swallowed, so callers, including
            // CreateDefaultFile, get no signal that the file was not written.
            try
            {
                this.SaveFile();
            }
            catch (Exception ex)
            {
                Diagnostics.ErrorManager.Report("ServerSetting::SaveSettings()", ex);
            }
        }

        private void CreateDefaultFile(string filePath)
        {
            // The path is set before saving so SaveSettings writes the new tree to filePath.
            this.Archive.FilePath = filePath;

            if (this.Archive == null)
            {
                throw new NullReferenceException("Cannot generate default settings file.");
            }

            // Existing children are removed so the default tree holds only the nodes added below.
            this.RootNode.SubNodes.Clear();

            this.RootNode.Name = rootNodeName;
            // Only the general code and the living-wall, photo-tuning, spectrum and
            // room-configurator codes are written. The kitchen, ViMotion and server codes and the
            // user fields are added by their accessors when first read or written.
            this.RootNode.SubNodes.Add(codeNodeName, "");

            this.RootNode.SubNodes.Add(livingWallCodeNodeName, "");
            this.RootNode.SubNodes.Add(photoTuningCodeNodeName, "");
            this.RootNode.SubNodes.Add(spectrumCodeNodeName, "");
            this.RootNode.SubNodes.Add(roomconfiguratorCodeNodeName, "");

            // Saving at once puts the file on disk, so the next Initialize takes the LoadFile
            // branch. If saving fails, the defaults exist only in memory.
            this.SaveSettings();
        }
    }
}
