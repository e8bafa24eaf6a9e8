/*
 * Records user and application events as single text lines in a rolling log file under the
 * application's data path. One shared instance holds a FileStream and StreamWriter.
 * StartApplicationSession opens them, first rotating an oversized file into a zip, and
 * CloseApplicationSession writes a closing record and closes them. Other logging calls only reach
 * the file between those two calls. Each public method builds a line of the form
 * timestamp|code|details from a LogConstants code and hands it to WriteToStream, which drops it
 * when no stream is open or no application session has started. Enable gates most calls and the
 * opening of the file.
 */
using System;
using System.Text;
using System.IO;


using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;



namespace Priteza.Framework.Diagnostics.Analyser
{
    public class MessageAnalyser
    {

        /// <summary>
        /// Hold the IDs generated at session start; the matching close record writes the same ID
        /// again.
        /// </summary>
        private string m_applicationSessionInfo;
        private string m_documentSessionInfo;

        /// <summary>
        /// Cached full path of the current log file, filled on the first read of MESSAGE_FILE.
        /// </summary>
        private string m_archive;
        /// <summary>
        /// Set only at the end of CreateStreamWriter and cleared by DestroyStreamWriter;
        /// WriteToStream and DestroyStreamWriter check it before touching the writer.
        /// </summary>
        private bool m_streamOpen = false;

        /// <summary>
        /// When false, most public methods return before building a line, and CreateStreamWriter
        /// opens no file.
        /// </summary>
        bool m_enable = true;
        /// <summary>
        /// True means writes are dropped: it starts true, StartApplicationSession clears it and
        /// CloseApplicationSession sets it again, so only lines logged inside an application
        /// session are written.
        /// </summary>
        bool m_applicationActive = true;
        bool m_documentActive = true;

        /// <summary>
        /// Field separator of every line; ErrorMessage replaces it inside message text so a message
        /// cannot add fields.
        /// </summary>
        private const string DELIMITOR = "|";
        /// <summary>
        /// Size in bytes at which CreateStreamWriter archives and restarts the log; it is checked
        /// only when a session opens, so the file can grow past it during a session.
        /// </summary>
        private const int MAXIMUM_FILESIZE = 5242380;

        

        #region Singelton pattern

        private static MessageAnalyser m_instance;

        private MessageAnalyser() { }
        	
        /// <summary>
        /// access the singelton object
        /// </summary>
        public static MessageAnalyser Instance
        {
            get
            {
                // Created on the first read of Instance; all callers then share one stream and one
                // set of session state.
                if (m_instance == null)
                {
                    m_instance = new MessageAnalyser();
                }
                return m_instance;
            }
        }
        #endregion

		
        #region Minutor

        public bool Enable
        {
            get { return m_enable; }
            set { m_enable = value; }
        }




        /// <summary>
        /// Starts a new session for the application
        /// </summary>
        public void StartApplicationSession()
        {
            // The file is opened first; if Enable is false no stream is opened, and every write in
            // this session is dropped. An exception while opening propagates to the caller.
            CreateStreamWriter();
            ApplicationSessionID = "A" + TimeStampController.GetTicks();

            // Must be cleared before the write below, otherwise WriteToStream would drop the
            // opening record, e.g. <timestamp>|APP_SO|A<ticks>.
            m_applicationActive = false;

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                       LogConstants.SYS_APPLICATION_SESSION_OPEN + DELIMITOR +
                                       ApplicationSessionID);
        }

        /// <summary>
        /// closes a session for the application
        /// </summary>
        public void CloseApplicationSession()
        {
            // Any exception while building or writing the record, including from the activity
            // timers, is swallowed so that the writer is still closed below.
            try
            {
                this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                   LogConstants.SYS_APPLICATION_SESSION_CLOSE + DELIMITOR +
                                   ApplicationSessionID + DELIMITOR +
                                   UserActivity.Instance.ActiityTime.ToString() + DELIMITOR +
                                   UserActivity.Instance.TotalTime.ToString());
            }
            catch{}


            // The writer is not set to AutoFlush, so lines written during the session may only
            // reach the file when it is closed here.
            DestroyStreamWriter();

            // From here on WriteToStream drops everything until the next StartApplicationSession.
            m_applicationActive = true;
        }

        /// <summary>
        /// identifier of the current application session
        /// </summary>
        private string ApplicationSessionID
        {
            get { return m_applicationSessionInfo; }
            set { m_applicationSessionInfo = value; }
        }


        public void StartDocumentSession()
        {
            if (!Enable)
                return;

            // The ID is D plus a tick count. A close without a prior start writes a null ID, which
            // concatenates as an empty field.
            DocumentSessionID = "D" + TimeStampController.GetTicks();
            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                       LogConstants.SYS_DOCUMENT_SESSION_OPEN + DELIMITOR +
                                       DocumentSessionID);
            m_documentActive = false;
        }

        /// <summary>
        /// closes a session for the document
        /// </summary>
        public void CloseDocumentSession(string description)
        {
            if (!Enable)
                return;

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                               LogConstants.SYS_DOCUMENT_SESSION_CLOSE + DELIMITOR +
                               DocumentSessionID + DELIMITOR +
                               description);
            m_documentActive = true;
        }

        /// <summary>
        /// identifier of the current document session
        /// </summary>
        private string DocumentSessionID
        {
            get { return m_documentSessionInfo; }
            set { m_documentSessionInfo = value; }
        }



        public void InactiveTimePeriodStart()
        {
            if (!Enable)
                return;

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                               LogConstants.SYS_INACTIVE_TIME_START);

        }

        public void InactiveTimePeriodFinished()
        {
            if (!Enable)
                return;

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                               LogConstants.SYS_INACTIVE_TIME_FINISHED);
        }

        public void ErrorMessage(string message)
        {
            if (!Enable)
                return;

            // Pipes become * and line feeds become spaces, so the message stays on one line with a
            // fixed number of fields; a null message throws here.
            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.SYS_ERROR_MESSAGE + DELIMITOR +
                                message.Replace(DELIMITOR, "*").Replace("\n", " "));
        }

        #region UserInterface mathods

        public void ButtonPressed(System.Windows.Forms.Control button)
        {
            if (!Enable)
                return;

            // Example: a control btnOk inside pnlMain on form MainForm gives
            // MainForm/pnlMain/btnOk.
            string info = this.GetFullControlName(button);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_BUTTON_PRESSED + DELIMITOR + info);
        }

        public void ButtonRightClick(System.Windows.Forms.Control button)
        {
            if (!Enable)
                return;

            string info = this.GetFullControlName(button);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_BUTTON_RIGHT_CLICK + DELIMITOR + info);
        }

        public void MenuItemClick(System.Windows.Forms.MenuItem menuItem)
        {
            if (!Enable)
                return;

            StringBuilder parentText = new StringBuilder();

            // menu ends as the first ancestor that is not a MenuItem, or null if there is none.
            var menuItemParent = menuItem.Parent as System.Windows.Forms.MenuItem;
            var menu = menuItem.Parent;
            // Each step prepends the parent's text and then a slash before it, so the texts end up
            // ordered from the root down.
            while(menuItemParent != null)
            {
                parentText.Insert(0, "/");
                parentText.Insert(0, menuItemParent.Text);

                menu = menuItemParent.Parent;
                menuItemParent = menuItemParent.Parent as System.Windows.Forms.MenuItem;
            }
            // Example: Open under File on a main menu gives <menu.ToString()>/File/Open.
            if (menu != null)
            {
                parentText.Insert(0, "/");
                parentText.Insert(0, menu.ToString());
            }

            string info = parentText.ToString() + menuItem.Text;

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_MENUITEM_CLICK + DELIMITOR + info);
        }

        public void NumericValueChanged(System.Windows.Forms.Control control)
        {
            if (!Enable)
                return;

            string info = this.GetFullControlName(control);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_NUMERIC_VALUE_CHANGED + DELIMITOR + info);
        }

        public void KeyboardPressed(System.Windows.Forms.Keys keyPress)
        {
            if (!Enable)
                return;

            // The key is written by its enum name.
            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_KEYBOARD_PRESSED + DELIMITOR + keyPress.ToString());
        }

        public void RadioButtonSelected(System.Windows.Forms.Control control)
        {
            if (!Enable)
                return;

            string info = this.GetFullControlName(control);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_RADIOBUTTON_SELECTED + DELIMITOR + info);
        }

        public void CheckboxSelected(System.Windows.Forms.Control control)
        {
            if (!Enable)
                return;

            string info = this.GetFullControlName(control);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_CHECKBOX_SELECTED + DELIMITOR + info);
        }

        public void PictureboxClick(System.Windows.Forms.Control control)
        {
            if (!Enable)
                return;

            string info = this.GetFullControlName(control);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_PICTUREBOX_CLICK + DELIMITOR + info);
        }

        public void TabButtonPressed(System.Windows.Forms.Control control)
        {
            if (!Enable)
                return;

            string info = this.GetFullControlName(control);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_TAB_BUTTON_PRESSED + DELIMITOR + info);
        }

        public void TextboxValueChanged(System.Windows.Forms.Control control)
        {
            if (!Enable)
                return;

            string info = this.GetFullControlName(control);

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                                LogConstants.CTR_TEXTBOX_VALUE_CHANGED + DELIMITOR + info);
        }

        #endregion

        #region Data
        public void TileSelected(Tile tile)
        {
            if (!Enable)
                return;

            // Null tiles are skipped, which also lets the TileSet overload pass over null entries.
            if (tile == null)
                return;

            // The fields are TileID, Brand, Series and OrderNumber, so a tile line has six
            // pipe-separated fields.
            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                               LogConstants.DATA_TILE_SELECTED + DELIMITOR +
                               tile.TileID + DELIMITOR + 
                               tile.Brand + DELIMITOR + 
                               tile.Series + DELIMITOR + 
                               tile.OrderNumber);
        }
        public void TileSelected(TileSet tileSet)
        {
            if (!Enable)
                return;

            // Each tile becomes its own line through the single-tile overload, which checks Enable
            // again.
            foreach (Tile tile in tileSet.Tiles.Tiles)
            {
                TileSelected(tile);
            }
        }

        public void SaniSelected(RoomObject roomObject)
        {
            if (!Enable)
                return;

            // A line for a sanitary object has the same layout as a tile line, minus the TileID
            // field.
            string info = roomObject.Brand + DELIMITOR + 
                          roomObject.Series + DELIMITOR + 
                          roomObject.OrderNumber;

            this.WriteToStream(TimeStampController.GetTimeStamp() + DELIMITOR +
                               LogConstants.DATA_SANI_SELECTED + DELIMITOR + info);
        }

        #endregion


        /// <summary>
        /// returns the full name of a control including its parent name
        /// </summary>
        /// <param name="control">control and parent where the names should be make</param>
        /// <returns></returns>
        private string GetFullControlName(System.Windows.Forms.Control control)
        {
            // Walks up Parent until it reaches null, prepending each name and a slash. A control
            // with no parent yields only its own Name, and unnamed ancestors give empty segments.
            StringBuilder info = new StringBuilder();

            System.Windows.Forms.Control parent = control.Parent;
            while(parent != null)
            {
                info.Insert(0, "/");
                info.Insert(0, parent.Name);
                parent = parent.Parent;
            }

            return info.ToString() + control.Name;
        }

       
        #endregion




        #region Stream Handeling
        private string ZIP_FILE_DIR
        {
            // Rebuilt from the settings path on every read; the trailing backslash lets callers
            // append file names by plain concatenation.
            get { return Get.PritezaSettings.PritezaPath + "\\LogAnalyser\\"; }
        }

        //message file - has to be added to analyser
        private string MESSAGE_FILE
        {
            get
            {
                // Computed once, so later changes to the settings path do not move the current log
                // file, although ZIP_FILE_DIR follows them.
                if (m_archive == null)
                {
                    m_archive = Path.Combine(ZIP_FILE_DIR, "CurrentAnalyser.log");
                }

                return m_archive;
            }
        }



        private void CreateStreamWriter()
        {
            if (!Enable)
                return;

            // fileNew marks that the header line must be written, either because the file did not
            // exist or because it was just rotated.
            bool fileNew = false;
            if (!Directory.Exists(ZIP_FILE_DIR))
            {
                Directory.CreateDirectory(ZIP_FILE_DIR);
            }
            if (!File.Exists(MESSAGE_FILE))
            {
                fileNew = true;
            }
            // Append creates the file if it is missing and positions at its end, so Length is the
            // existing size.
            m_stream = new FileStream(MESSAGE_FILE, FileMode.Append);
            // Example: an existing file of 5242380 bytes or more is archived and replaced with a
            // fresh one, while one of 5242379 bytes keeps growing.
            if (m_stream.Length >= MAXIMUM_FILESIZE)
            {
                m_stream.Close();

                DateTime time = DateTime.Now;

                // Month and day are not zero-padded and there is no time part, so two rotations on
                // the same day use the same zip name.
                string res = ZIP_FILE_DIR + "Analyser" + time.Year + "_" + time.Month + "_" + time.Day + ".zip";

                //archive
                CompressToZipFile(res, MESSAGE_FILE);

                // If CompressToZipFile has already moved the log, this finds nothing to delete;
                // otherwise it removes the old file, and either way a new empty file is opened
                // next.
                File.Delete(MESSAGE_FILE);
                m_stream = new FileStream(MESSAGE_FILE, FileMode.Append);
                fileNew = true;
            }
            m_writer = new StreamWriter(m_stream);
            if (fileNew)
            {
                
                // The first line of each new file is a comma-separated header of the current user
                // details from settings.
                string login = Get.PritezaSettings.CurrentUserSettings.CurrentAddress + ", " +
                             Get.PritezaSettings.CurrentUserSettings.CurrentCompany + ", " +
                             Get.PritezaSettings.CurrentUserSettings.CurrentName + ", " +
                             Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail + ", " +
                             Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
                
                m_writer.WriteLine(login);
            }

            m_streamOpen = true;
        }

        private void DestroyStreamWriter()
        {
            // Guarded, so a second close, or a close when Enable kept the file from opening, does
            // nothing.
            if (this.m_streamOpen)
            {
                // The writer is closed first so that its buffered lines are flushed into the
                // stream before the stream closes.
                m_writer.Close();
                m_stream.Close();

                m_streamOpen = false;
            }
        }

        private FileStream m_stream1;
        private FileStream m_stream
        {
            get { return m_stream1; }
            set { m_stream1 = value; }

        }

        private StreamWriter m_writer1;

        private StreamWriter m_writer
        {
            get { return m_writer1; }
            set { m_writer1 = value; }
        }


        private void WriteToStream(string text)
        {
            if (!m_streamOpen)
                return;
            // Lines outside an application session are dropped silently, even when Enable is true.
            if (m_applicationActive)
                return;

            try
            {
                m_writer.WriteLine(text);
            }
            catch (Exception ex)
            {
                // Write failures go to ErrorManager.Report instead of propagating to the caller.
                ErrorManager.Report("MessageAnalyser::WriteToStream", ex.Message, true, true);
            }
        }

        private void CompressToZipFile(string zipFileName, string fileToZip)
        {
            try
            {
                // A temporary folder named after the log file without its extension, e.g.
                // CurrentAnalyser, is created beside the log.
                string newFolder = ZIP_FILE_DIR + Path.GetFileNameWithoutExtension(fileToZip);
                Directory.CreateDirectory(newFolder);

                // The log is moved into that folder as Analyser.log, so the zip contains that file
                // name.
                File.Move(fileToZip, newFolder + "\\" + "Analyser.log");

                ICSharpCode.SharpZipLib.Zip.FastZip fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
                fz.CreateZip(zipFileName, newFolder, true, "", null);

                // The temporary folder is removed after zipping; if any step throws, the error is
                // reported and the remaining steps are skipped.
                Directory.Delete(newFolder, true);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MessageAnalyser::CompressToZipFile", ex.Message, true, true);
                return;
            }
        }

        #endregion
    }
}
