using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;

namespace Priteza.Framework.Diagnostics.Analyser
{
    /// <summary>
    /// Class is hooked to static events to capture user interaction with the software.
    /// The class writes the interaction to a file.
    /// 
    /// The UserInteractionAnalyzer (UIA) hooks in to the applications normal UI events and keystokes and logs them to a file.
    /// </summary>
    public class UserInteractionAnalyzer
    {
        /// <summary>
        /// Is set to true if the user interactions should be logged / analyized
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Starts true, meaning no document session is open; BeginDocumentSession sets it false and
        /// EndDocumentSession sets it true again.
        /// </summary>
        private bool sessionClosed = true;
        /// <summary>
        /// Every event model built by the add helpers lands here, whether or not it was later
        /// queued for the file, and nothing in this class removes items;
        /// GetCompressedStatisticModels groups this bag.
        /// </summary>
        private ConcurrentBag<PritezaUserInteractionModel> tmpModelBag = new ConcurrentBag<PritezaUserInteractionModel>();
        /// <summary>
        /// One shared PritezaFunctionalityInfo per key from BuildControlIDKey(eventType, path); the
        /// same object is attached to every event with that key, and its CountUsege counts them.
        /// </summary>
        private ConcurrentDictionary<string, PritezaFunctionalityInfo> logFuncStats = new ConcurrentDictionary<string, PritezaFunctionalityInfo>();
        /// <summary>
        /// One shared UserInteractionDatabaseObject per BuildGlobalIDKey of a tile, edge, parquet,
        /// material or sanitary object; its CountUsege counts placements of that object.
        /// </summary>
        private ConcurrentDictionary<string, UserInteractionDatabaseObject> logDatabaseStats = new ConcurrentDictionary<string, UserInteractionDatabaseObject>();
        /// <summary>
        /// Filled only by the Exception overload of InternalAddLogEvent, keyed by BuildIDKey(ex,
        /// message); errors logged from a StackTrace never enter it.
        /// </summary>
        private ConcurrentDictionary<string, UserInteractionErrorItem> errorStats = new ConcurrentDictionary<string, UserInteractionErrorItem>();

        /// <summary>
        /// Joins the parts of a logged value, such as a document id and its description, and is
        /// replaced by "*" inside error messages so the message text carries no separator of its
        /// own.
        /// </summary>
        private const string seperatorSign = "|";

        /// <summary>
        /// Created on first use of Instance and kept for the rest of the process.
        /// </summary>
        private static UserInteractionAnalyzer instance;

        /// <summary>
        /// Cancelled by InternalWaitForAsyncThread to end the writer loop, then disposed and set to
        /// null, so a second wait skips cancellation.
        /// </summary>
        private CancellationTokenSource _CancellationTokenSource;
        private Task _AsyncThreadTask;

        /// <summary>
        /// Hand-off queue between the threads that log events and the single writer task:
        /// WriteToStreamInternal adds and the writer takes. CompleteAdding at shutdown closes it to
        /// further adds.
        /// </summary>
        private BlockingCollection<PritezaUserInteractionModel> _UserInteractionMessages = new BlockingCollection<PritezaUserInteractionModel>();

        /// <summary>
        /// The writer task starts as soon as the singleton is built, before any session begins; it
        /// just polls the empty queue until events arrive.
        /// </summary>
        private UserInteractionAnalyzer()
        {
            InternalCreateWritingThread();
        }

        /// <summary>
        /// Singleton acccess to the UserInteractionAnalyzer
        /// 
        /// </summary>
        public static UserInteractionAnalyzer Instance
        {
            get
            {
                // Created on first access, and the constructor starts the writer task at the same
                // moment.
                if (instance == null)
                {
                    instance = new UserInteractionAnalyzer();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the session ID used by the Logger.
        /// </summary>
        public string CurrentApplicationSessionId { get; private set; }

        /// <summary>
        /// Holds "D_" followed by a 32-digit hex Guid with no hyphens, set by BeginDocumentSession.
        /// It stays null until the first document session, so closing a session before that logs
        /// only the separator and the description.
        /// </summary>
        public string CurrentDocumentSessionId { get; private set; }
        /// <summary>
        /// Read by WriteToStreamInternal to drop events outside a session, and passed to the file
        /// writer with each message it writes.
        /// </summary>
        public bool IsApplicationSessionActive { get; private set; }

        /// <summary>
        /// Starts the application session log.
        /// </summary>
        public void BeginApplicationSession()
        {
            // The id is taken even when logging is disabled, so the begin event below still
            // carries it.
            CurrentApplicationSessionId = ApplicationSession.SessionID;

            // When logging is disabled, no file is opened and old files are not removed here.
            if (IsEnabled == true)
            {
                UserInteractionFileWriter.OpenFileForWrite();
                UserInteractionFileWriter.RemoveOldFiles();
            }

            // Set before the begin event is added, because WriteToStreamInternal drops every event
            // while this flag is false; with the order reversed, SYS_APPLICATION_SESSION_BEGIN
            // would never be queued. The begin event is added whether or not IsEnabled is set.
            IsApplicationSessionActive = true;
            // Write Application start in the user interactions log
            InternalAddLogEvent(ViSofInteractionEventTypes.SYS_APPLICATION_SESSION_BEGIN, CurrentApplicationSessionId);
        }

        public void EndApplicationSession()
        {
            // A second call, or a call without a matching BeginApplicationSession, does nothing.
            if (IsApplicationSessionActive == false)
            {
                return;
            }

            // The flag is cleared only after the writer has drained, as WriteToStreamInternal and
            // the writer drop every event while it is false; a later call then returns at once.
            try
            {
                // Queues SYS_APPLICATION_SESSION_END with the user activity time model while the
                // session flag is still true, so the event is not dropped; a failure is reported
                // and shutdown continues.
                InternalAddUserAcitivyLogForApplicationEnd();
            }
            catch
            {
                ErrorManager.Report("UserInteractionAnalyzer::CloseApplicationSession", "Error writing application session close data.", true, true, "");
            }

            try
            {
                // In developers mode, also writes the activity summary text to UserActivityLog.txt
                // in the analyser directory, overwriting any earlier file; any failure in this
                // block is ignored.
                if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode == true)
                {
                    if (Directory.Exists(UserInteractionFileWriter.LogAnalyserDirectory) == false)
                    {
                        Directory.CreateDirectory(UserInteractionFileWriter.LogAnalyserDirectory);
                    }

                    File.WriteAllText(Path.Combine(UserInteractionFileWriter.LogAnalyserDirectory, "UserActivityLog.txt"), UserActivity.Instance.GetUserInteractionActivityCustomString());
                }
            }
            catch
            {
                
            }

            // Cancels the writer task and waits up to five seconds for it to drain the queue into
            // the still-open file.
            InternalWaitForAsyncThread();
            IsApplicationSessionActive = false;
            // Closed last, after the drain, so events taken in the writer's cleanup loop can still
            // be written.
            UserInteractionFileWriter.CloseLogFile();
        }

        /// <summary>Compresses the input stream into the output stream using GZip.</summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void CompressStream(Stream input, Stream output)
        {
            // Both streams are required; a null argument throws before anything is read or
            // written.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }
            // Rewinding makes the whole input get compressed, whatever its current position; a
            // non-seekable input is compressed from where it stands.
            if (input.CanSeek)
            {
                input.Position = 0L;
            }
            // leaveOpen is true so output survives disposal of the GZip stream; that disposal
            // flushes the GZip footer, which must happen before output is rewound or read.
            using (var gzipStream = new GZipStream(output, CompressionMode.Compress, true))
            {
                input.CopyTo(gzipStream);

            }
            // Rewound so the caller can read the compressed bytes straight away;
            // GetCompressedStatisticModels calls ToArray, which does not depend on the position.
            if (output.CanSeek)
            {
                output.Position = 0L;
            }

        }

        public void BeginDocumentSession()
        {
            // When disabled, no id is made, so CurrentDocumentSessionId keeps its previous value.
            if(IsEnabled == false)
            {
                return;
            }

            // Each call replaces the previous id, even if the earlier document session was never
            // closed.
            CurrentDocumentSessionId = "D_" + Guid.NewGuid().ToString("N");
            // Uses the two-argument overload, so session events get no functionality counter.
            InternalAddLogEvent(ViSofInteractionEventTypes.SYS_DOCUMENT_SESSION_OPEN, CurrentDocumentSessionId);
            sessionClosed = false;
        }

        public void EndDocumentSession(string description)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // The logged value is the id followed by "|" and the description; for a description of
            // "Saved" it ends in "|Saved".
            InternalAddLogEvent(ViSofInteractionEventTypes.SYS_DOCUMENT_SESSION_CLOSE, CurrentDocumentSessionId + seperatorSign + description);
            sessionClosed = true;
        }

        public void RecordWelcomeScreanTabChanged(string tabID)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // The tab id becomes the path key, so each distinct tab gets its own usage counter.
            InternalAddLogEvent(ViSofInteractionEventTypes.WELCOME_SCREEN_TAB_CHANGED, tabID, "");
        }

        public void RecordInstallDatabase(string dbID)
        {
            if (IsEnabled == false)
            {
                return;
            }
        }

        public void RecordInactivityPeriodStart()
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Paired with RecordInactivityPeriodEnd; both carry an empty value and differ only by
            // event type.
            InternalAddLogEvent(ViSofInteractionEventTypes.SYS_INACTIVE_TIME_START, "");
        }

        public void RecordInactivityPeriodEnd()
        {
            if (IsEnabled == false)
            {
                return;
            }

            InternalAddLogEvent(ViSofInteractionEventTypes.SYS_INACTIVE_TIME_FINISHED, "");
        }

        public void RecordError(ErrorMessageItem item, string message)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // A captured StackTrace takes priority. The StackTrace overload builds a fresh error
            // item on every call, while the inner-exception path reuses one item per exception and
            // message key and stores it in errorStats.
            if (item.StackTrace != null)
            {
                InternalAddLogEvent(ViSofInteractionEventTypes.SYS_ERROR_MESSAGE, item.StackTrace, message);
            }
            else
            {
                InternalAddLogEvent(ViSofInteractionEventTypes.SYS_ERROR_MESSAGE, item.GetInnerException(), message);
            }
        }

        public void RecordButtonPress(Control button)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // The id is the control's Name prefixed by the names of all parent controls, outermost
            // first; a button "btnSave" in panel "pnlTools" on form "MainForm" gives
            // "MainForm/pnlTools/btnSave".
            var id = this.GenerateGUIElementID(button);

            var description = button.Text;
            if (button is AdvancedButton tmpButton)
            {
                // Use the description instead of Text to find the button.
                // This will help us find the correct button when the description is changed.
                description = tmpButton.Description;
            }

            // Falls back to Text when an AdvancedButton has no Description.
            if (string.IsNullOrEmpty(description))
                description = button.Text;

            // This is null for controls that do not implement IPriteZaControlUniqueID.
            var vsUniqueID = (button as IPriteZaControlUniqueID)?.PriteZaControlUniqueID;

            // The description and vsUniqueID are stored only when this id is logged for the first
            // time; later presses of the same control only raise its count.
            this.InternalAddLogEvent(ViSofInteractionEventTypes.CTR_BUTTON_PRESSED, id, description, vsUniqueID);
        }

        public void RecordComboBoxItemChanged(Control combobox, string description)
        {
            if (IsEnabled == false)
            {
                return;
            }
            
            // Identified by its control path only; the description is kept only with the first
            // change logged for this combo box, as the key ignores it.
            var id = GenerateGUIElementID(combobox);

            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_COMBOBOX_VALUE_CHANGED, id, description);
        }

        public void RecordCheckBoxCheckedChanged(CheckBox checkBox)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = GenerateGUIElementID(checkBox);

            // The checked state, "True" or "False", is kept only with the first event for this
            // path, because the stats key is the event type and path; later toggles only raise the
            // count.
            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_CHECKBOX_CHECKED_CHANGED, id, checkBox.Checked.ToString());
        }

        internal void RecordAdvancedMenuItemClick(AdvancedMenuItem menuItem)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Path of the form "AccessibleDescription/parent menu name/item name", built by
            // GeneratePathFromAdvancedMenuItem.
            var GUIElementPath = GeneratePathFromAdvancedMenuItem(menuItem);
            var text = menuItem.Text;
            
            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_MENUITEM_CLICK, GUIElementPath, text);
        }

        internal void RecordAdvancedUserInteraction(string interactionName, string value)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // The interaction name serves as both the path key and the functionality text, and the
            // value travels in PlaceObjectName, so each distinct value does not get its own
            // counter.
            InternalAddLogEvent(ViSofInteractionEventTypes.Advanced_User_Interaction, interactionName, interactionName, null, value);
        }

        /// <summary>
        /// tmpMenu starts empty, so the first segment always comes from the item's
        /// AccessibleDescription. With no AccessibleDescription, a parent menu named "mainMenu" and
        /// an item with no Name whose Text is "Open", the result is "/mainMenu/Open".
        /// </summary>
        private string GeneratePathFromAdvancedMenuItem(AdvancedMenuItem menuItem)
        {
            Menu m = menuItem.Parent;
            string tmpMenu = "";
            string topName = "";
            if (m != null)
            {
                topName = m.Name;
            }

            if (string.IsNullOrEmpty(tmpMenu))
            {
                tmpMenu = menuItem.AccessibleDescription;
            }

            var name = menuItem.Name;
            if (string.IsNullOrEmpty(name))
            {
                name = menuItem.Text;
            }

            return tmpMenu + "/" + topName + "/" + name;
        }

        internal void RecordAdvancedToolStripMenuItemClicked(AdvancedToolStripMenuItem menuItem)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Path of the form "source control, tool strip or item description/top tool strip
            // name/item name", built by GeneratePathFromAdvancedToolStripMenuItem.
            var GUIElementPath = GeneratePathFromAdvancedToolStripMenuItem(menuItem);
            var text = menuItem.Text;

            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_MENUITEM_CLICK, GUIElementPath, text);
        }

        private string GeneratePathFromAdvancedToolStripMenuItem(AdvancedToolStripMenuItem menuItem)
        {
            // The top-level strip that holds this item, even when the item sits in a nested
            // drop-down.
            var parentToolStrip = GetToolStrip(menuItem);

            string tmpMenu = "";
            string topName = "";
            if (parentToolStrip != null)
            {
                topName = parentToolStrip.Name;
            }

            // For a context menu, the first segment is preferably the control that opened it;
            // failing that, the strip's AccessibleDescription, and then the item's own.
            if(parentToolStrip is ContextMenuStrip context)
            {
                if(context.SourceControl != null)
                {
                    tmpMenu = context.SourceControl.Name;
                }
            }

            if (string.IsNullOrEmpty(tmpMenu))
            {
                if (parentToolStrip != null)
                {
                    tmpMenu = parentToolStrip.AccessibleDescription;
                }
            }


            if (string.IsNullOrEmpty(tmpMenu))
            {
                tmpMenu = menuItem.AccessibleDescription;
            }

            var name = menuItem.Name;
            if (string.IsNullOrEmpty(name))
            {
                name = menuItem.Text;
            }

            // For a context menu "cmsGrid" opened from "dgvItems" and an item named "mnuDelete",
            // this gives "dgvItems/cmsGrid/mnuDelete".
            return tmpMenu + "/" + topName + "/" + name;
        }

        /// <summary>
        /// Walks OwnerItem links up to the topmost item, the one with no owner, and returns that
        /// item's current parent strip, or null if it has none.
        /// </summary>
        private ToolStrip GetToolStrip(ToolStripItem item)
        {
            ToolStrip toolstrip = null;
            ToolStripItem tmpItem = item;
            while (tmpItem != null)
            {
                if (tmpItem.OwnerItem == null)
                {
                    toolstrip = tmpItem.GetCurrentParent();
                }
                tmpItem = tmpItem.OwnerItem;
            }

            return toolstrip;
        }

        public void RecordButtonRightClick(Control button)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = this.GenerateGUIElementID(button);

            var description = button.Text;
            if (button is AdvancedButton tmpButton)
            {
                description = tmpButton.Description;
            }

            if (string.IsNullOrEmpty(description))
                description = button.Text;

            var vsUniqueID = (button as IPriteZaControlUniqueID)?.PriteZaControlUniqueID;

            // Same identification as RecordButtonPress, but the event type is part of the stats
            // key, so right clicks and presses of one button are counted separately.
            this.InternalAddLogEvent(ViSofInteractionEventTypes.CTR_BUTTON_RIGHT_CLICK, id, description, vsUniqueID);
        }

        public void RecordMenuItemClick(MenuItem menuItem)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Builds the path from parent MenuItem texts. For PDF under Export under File on a
            // main menu, the loop yields "File/Export/" and tmpMenu ends at the main menu, whose
            // ToString() becomes the first segment. The id ends in "File/Export/PDF".
            var sb = new StringBuilder();

            // For a top-level item, its parent is not a MenuItem, so the loop is skipped and
            // tmpMenu stays on the item's direct Menu.
            var currentParent = menuItem.Parent as MenuItem;
            Menu tmpMenu = menuItem.Parent;

            while (currentParent != null)
            {
                sb.Insert(0, "/");
                sb.Insert(0, currentParent.Text);
                
                tmpMenu = currentParent.Parent;
                currentParent = currentParent.Parent as MenuItem;
            }

            if(tmpMenu != null)
            {
                sb.Insert(0, "/");
                sb.Insert(0, tmpMenu.ToString());
            }

            // This path is built from Text throughout, unlike the Advanced menu paths, which
            // prefer Name.
            var id = sb.ToString() + menuItem.Text;

            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_MENUITEM_CLICK, id, "");
        }

        public void RecordNumericValueChanged(Control control)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = GenerateGUIElementID(control);

            // Only the fact of a change is logged; the new value is not recorded.
            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_NUMERIC_VALUE_CHANGED, id, "");
        }

        public void RecordKeyPress(Keys keyPress)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // The Keys name becomes the path key, so each distinct key or key combination gets its
            // own counter.
            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_KEYBOARD_PRESSED, keyPress.ToString(), "");
        }

        public void RecordRadioButtonSelection(Control control)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = GenerateGUIElementID(control);
            var text = control.Text;

            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_RADIOBUTTON_SELECTED, id, text);
        }

        public void RecordCheckboxSelection(Control control)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = GenerateGUIElementID(control);
            var text = control.Text;

            // The control text is kept only with the first event for this path, as the stats key
            // is the event type and the control path.
            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_CHECKBOX_SELECTED, id, text);
        }

        public void RecordPictureBoxClick(Control control)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = GenerateGUIElementID(control);

            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_PICTUREBOX_CLICK, id, "");
        }


        public void RecordTabButtonPress(Control control)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = GenerateGUIElementID(control);
            var description = control.Text;
            // AdvancedButton is tested first, then AdvancedTabButton; any other control keeps its
            // Text.
            if (control is AdvancedButton button)
            {
                description = button.Description;
            }
            else if (control is AdvancedTabButton tabButton)
            {
                description = tabButton.Description;
            }
            if (string.IsNullOrEmpty(description))
                description = control.Text;

            var vsUniqueID = (control as IPriteZaControlUniqueID)?.PriteZaControlUniqueID;

            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_TAB_BUTTON_PRESSED, id, description, vsUniqueID);
        }

        public void RecordTextBoxValueChange(Control control)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var id = GenerateGUIElementID(control);

            // Like numeric changes, only the fact of a change is logged, never the typed text.
            InternalAddLogEvent(ViSofInteractionEventTypes.CTR_TEXTBOX_VALUE_CHANGED, id, "");
        }

        public void RecordTool3DAccept(ITool tool, string description)
        {
            if (IsEnabled == false)
            {
                return;
            }
            // Without an InternalDescription, the id is a fixed marker plus the tool's type name.
            // With one, its spaces become hyphens, so "Wall tool" gives "Wall-tool".
            var idName = "#######_3D_  " + tool.GetType().ToString();
            if(string.IsNullOrEmpty(tool.InternalDescription) == false)
            {
                idName = tool.InternalDescription.Replace(" ", "-");
            }

            var type = ViSofInteractionEventTypes.TOOL_3D_ACCEPT;
            // In 3D, a tool also counts as a selection when its description is exactly
            // "Select3DTool", not only when it is a SelectTool.
            if(tool is SelectTool || tool.InternalDescription == "Select3DTool")
            {
                type = ViSofInteractionEventTypes.TOOL_3D_SELECT_ACCEPT;
            }

            if (string.IsNullOrEmpty(description))
                description = tool.InternalDescription;

            InternalAddLogEvent(type, idName, description);
        }

        public void RecordToolAccept(ITool tool, string description)
        {
            if (IsEnabled == false)
            {
                return;
            }
            var idName = "####### " + tool.GetType().ToString();
            if (string.IsNullOrEmpty(tool.InternalDescription) == false)
            {
                idName = tool.InternalDescription.Replace(" ", "-");
            }

            // Unlike the 3D variant, only the SelectTool type marks a selection here.
            var type = ViSofInteractionEventTypes.TOOL_ACCEPT;
            if (tool is SelectTool)
            {
                type = ViSofInteractionEventTypes.TOOL_SELECT_ACCEPT;
            }

            // An empty description falls back to the tool's InternalDescription, which may itself
            // be empty.
            if (string.IsNullOrEmpty(description))
                description = tool.InternalDescription;

            InternalAddLogEvent(type, idName, description);
        }

        public void RecordDialogVisibilityChanged(Form dialog, bool visible)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Only showing a dialog is logged; hiding one produces no event.
            if (visible == true)
            {
                InternalAddLogEvent(ViSofInteractionEventTypes.DLG_SHOW_DIALOG, dialog.Name, "");
            }
        }

        public void RecordSideBrowserDatabaseTypeChanged(DatabaseTypes databaseType)
        {
            if (IsEnabled == false)
            {
                return;
            }

            this.InternalAddLogEvent(ViSofInteractionEventTypes.SB_SIDE_BROWSER_TYPE_CHANGED, databaseType.ToString(), "");
        }

        public void RecordSideBrowserDoubleClick(DatabaseTypes databaseType)
        {
            if (IsEnabled == false)
            {
                return;
            }

            this.InternalAddLogEvent(ViSofInteractionEventTypes.SB_SIDE_BROWSER_ITEM_DOUBLE_CLICK, databaseType.ToString(), "");
        }

        public void RecordSideBrowserExplorerTypeChanged(string explorer)
        {
            if (IsEnabled == false)
            {
                return;
            }

            this.InternalAddLogEvent(ViSofInteractionEventTypes.SB_EXPLORER_TYPE_CHANGED, explorer, "");
        }

        /// <summary>
        /// Records an object placed by drag and drop: its kind, such as "PlaceQuickRoom", and the
        /// name of what was placed.
        /// </summary>
        public void StorePlaceObjectStatistics(string objectType, string placeObjectName)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // The object kind is the path key and the placed name goes to PlaceObjectName, so the
            // counter is per kind, not per placed name.
            this.InternalAddLogEvent(ViSofInteractionEventTypes.DRAG_DROP_OBJECT, objectType, "", null, placeObjectName);
        }

        public void RecordPlaceTile(Tile tile)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // A null tile is ignored silently.
            if (tile == null)
            {
                return;
            }
            RecordTileStat(ViSofInteractionEventTypes.DATA_TILE_PLACED, tile);
        }

        public void RecordPlaceTiles(List<Tile> tiles)
        {
            if (IsEnabled == false)
            {
                return;
            }

            if (tiles == null)
            {
                return;
            }
            // Each tile in the list is logged as a separate placement event.
            foreach (var tile in tiles)
            {
                RecordTileStat(ViSofInteractionEventTypes.DATA_TILE_PLACED, tile);
            }
        }

        public void RecordPlaceParquet(Parquet parquet)
        {
            if (IsEnabled == false)
            {
                return;
            }

            if (parquet == null)
            {
                return;
            }
            RecordParquetStat(ViSofInteractionEventTypes.DATA_PARQUET_PLACED, parquet);
        }

        public void RecordPlaceMaterial(MaterialDetails material)
        {
            if (IsEnabled == false)
            {
                return;
            }

            if (material == null)
            {
                return;
            }
            RecordMaterialDetailsStat(ViSofInteractionEventTypes.DATA_MATERIAL_PLACED, material);
        }

        public void RecordPlaceEdge(Priteza.Datamodel.Architect.Edges.EdgeObject edge)
        {
            if (IsEnabled == false)
            {
                return;
            }

            if (edge == null)
            {
                return;
            }
            RecordEdgeStat(ViSofInteractionEventTypes.DATA_EDGE_PLACED, edge);
        }

        public void RecordApplyTileComposition(string compositionID)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Every composition is logged under the same fixed key "TILE_COMPOSITION", so they
            // share one usage counter.
            this.InternalAddLogEvent(ViSofInteractionEventTypes.APPLY_TILE_COMPOSITION, "TILE_COMPOSITION", "");
        }

        public void RecordTileSetSelection(TileSet tileSet)
        {
            if (IsEnabled == false)
            {
                return;
            }

            // Each tile in the set is recorded as a placed tile, through RecordPlaceTile and its
            // null check.
            foreach (var tile in tileSet.Tiles.Tiles)
            {
                this.RecordPlaceTile(tile);
            }
        }

        public void RecordPlaceRoomObject(RoomObject roomObject)
        {
            if (IsEnabled == false)
            {
                return;
            }

            var key = roomObject.Brand + seperatorSign + roomObject.Series + seperatorSign + roomObject.OrderNumber;
            // Room objects without a sanitary object are not logged.
            if(roomObject.SanitaryObject == null)
            {
                return;
            }

            RecordSanitaryObject(ViSofInteractionEventTypes.DATA_SANI_PLACED, roomObject.SanitaryObject);
        }

        /// <summary>
        /// The result is the parent names joined with "/" and then the control's own Name; an
        /// unnamed parent leaves an empty segment, so an unnamed form holding "btnOk" gives
        /// "/btnOk".
        /// </summary>
        private string GenerateGUIElementID(Control currentControl)
        {
            var parent = currentControl.Parent;
            var sb = new StringBuilder();

            while (parent != null)
            {
                sb.Insert(0, "/");
                sb.Insert(0, parent.Name);

                parent = parent.Parent;
            }

            return sb.ToString() + currentControl.Name;
        }

        /// <summary>
        /// The functionality info is keyed by event type and path. It is created with the given
        /// functionality and vsUniqueID only the first time; later calls reuse it and only raise
        /// CountUsege. Two presses of one button give two models that share one info with a count
        /// of 2.
        /// </summary>
        private void InternalAddLogEvent(ViSofInteractionEventTypes eventType, string GUIElementPath, string functionality = "", string vsUniqueID = null, string placeObjectName = "")
        {
            var timeStamp = DateTime.UtcNow;
            PritezaFunctionalityInfo functionalityInfo = null;
            // The key is built from the same two values for the check, the add and the lookup, so
            // all three refer to one dictionary entry.
            if (logFuncStats.ContainsKey(PritezaFunctionalityInfo.BuildControlIDKey(eventType, GUIElementPath)) == false)
            {
                functionalityInfo = new PritezaFunctionalityInfo(eventType, GUIElementPath, functionality, vsUniqueID);
                logFuncStats.TryAdd(PritezaFunctionalityInfo.BuildControlIDKey(eventType, GUIElementPath), functionalityInfo);
            }
            else
            {
                logFuncStats.TryGetValue(PritezaFunctionalityInfo.BuildControlIDKey(eventType, GUIElementPath), out functionalityInfo);
            }

            functionalityInfo.CountUsege++;

            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, GUIElementPath, functionalityInfo);

            tmpModelBag.Add(dataItem);
            // Set after construction; only the drag-and-drop and advanced interaction paths pass a
            // non-empty name.
            dataItem.PlaceObjectName = placeObjectName;

            // Write to file.
            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Used for session and inactivity events: the value is logged as the path with no
        /// functionality info, so these events group under the "NULL" functionality key.
        /// </summary>
        private void InternalAddLogEvent(ViSofInteractionEventTypes eventType, string appband)
        {
            var timeStamp = DateTime.UtcNow;
            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, appband, null);

            tmpModelBag.Add(dataItem);

            // Write to file.
            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Same pattern as the functionality counters, keyed by the tile's global id key. The
        /// model's path is that key, and it holds the shared database object whose CountUsege
        /// counts placements of this tile.
        /// </summary>
        private void RecordTileStat(ViSofInteractionEventTypes eventType, Tile tile)
        {
            var timeStamp = DateTime.UtcNow;
            UserInteractionDatabaseObject databaseObject = null;
            if (logDatabaseStats.ContainsKey(UserInteractionDatabaseObject.BuildGlobalIDKey(tile)) == false)
            {
                databaseObject = new UserInteractionDatabaseObject(tile);
                logDatabaseStats.TryAdd(UserInteractionDatabaseObject.BuildGlobalIDKey(tile), databaseObject);
            }
            else
            {
                logDatabaseStats.TryGetValue(UserInteractionDatabaseObject.BuildGlobalIDKey(tile), out databaseObject);
            }

            databaseObject.CountUsege++;

            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, databaseObject.GlobalIDKey, null);

            dataItem.DatabaseObject = databaseObject;

            tmpModelBag.Add(dataItem);

            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Same counting pattern as tiles, keyed by the edge's global id key.
        /// </summary>
        private void RecordEdgeStat(ViSofInteractionEventTypes eventType, Priteza.Datamodel.Architect.Edges.EdgeObject edge)
        {
            var timeStamp = DateTime.UtcNow;
            UserInteractionDatabaseObject databaseObject = null;
            if (logDatabaseStats.ContainsKey(UserInteractionDatabaseObject.BuildGlobalIDKey(edge)) == false)
            {
                databaseObject = new UserInteractionDatabaseObject(edge);
                logDatabaseStats.TryAdd(UserInteractionDatabaseObject.BuildGlobalIDKey(edge), databaseObject);
            }
            else
            {
                logDatabaseStats.TryGetValue(UserInteractionDatabaseObject.BuildGlobalIDKey(edge), out databaseObject);
            }

            databaseObject.CountUsege++;

            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, databaseObject.GlobalIDKey, null);

            dataItem.DatabaseObject = databaseObject;

            tmpModelBag.Add(dataItem);

            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Same counting pattern as tiles, keyed by the parquet's global id key.
        /// </summary>
        private void RecordParquetStat(ViSofInteractionEventTypes eventType, Parquet parquet)
        {
            var timeStamp = DateTime.UtcNow;
            UserInteractionDatabaseObject databaseObject = null;
            if (logDatabaseStats.ContainsKey(UserInteractionDatabaseObject.BuildGlobalIDKey(parquet)) == false)
            {
                databaseObject = new UserInteractionDatabaseObject(parquet);
                logDatabaseStats.TryAdd(UserInteractionDatabaseObject.BuildGlobalIDKey(parquet), databaseObject);
            }
            else
            {
                logDatabaseStats.TryGetValue(UserInteractionDatabaseObject.BuildGlobalIDKey(parquet), out databaseObject);
            }

            databaseObject.CountUsege++;

            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, databaseObject.GlobalIDKey, null);

            dataItem.DatabaseObject = databaseObject;

            tmpModelBag.Add(dataItem);

            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Same counting pattern as tiles, keyed by the material's global id key.
        /// </summary>
        private void RecordMaterialDetailsStat(ViSofInteractionEventTypes eventType, MaterialDetails detail)
        {
            var timeStamp = DateTime.UtcNow;
            UserInteractionDatabaseObject databaseObject = null;
            if (logDatabaseStats.ContainsKey(UserInteractionDatabaseObject.BuildGlobalIDKey(detail)) == false)
            {
                databaseObject = new UserInteractionDatabaseObject(detail);
                logDatabaseStats.TryAdd(UserInteractionDatabaseObject.BuildGlobalIDKey(detail), databaseObject);
            }
            else
            {
                logDatabaseStats.TryGetValue(UserInteractionDatabaseObject.BuildGlobalIDKey(detail), out databaseObject);
            }

            databaseObject.CountUsege++;

            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, databaseObject.GlobalIDKey, null);

            dataItem.DatabaseObject = databaseObject;

            tmpModelBag.Add(dataItem);

            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Same counting pattern as tiles, keyed by the sanitary object's global id key.
        /// </summary>
        private void RecordSanitaryObject(ViSofInteractionEventTypes eventType, ISanitary item)
        {
            var timeStamp = DateTime.UtcNow;
            UserInteractionDatabaseObject databaseObject = null;
            if (logDatabaseStats.ContainsKey(UserInteractionDatabaseObject.BuildGlobalIDKey(item)) == false)
            {
                databaseObject = new UserInteractionDatabaseObject(item);
                logDatabaseStats.TryAdd(UserInteractionDatabaseObject.BuildGlobalIDKey(item), databaseObject);
            }
            else
            {
                logDatabaseStats.TryGetValue(UserInteractionDatabaseObject.BuildGlobalIDKey(item), out databaseObject);
            }

            databaseObject.CountUsege++;

            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, databaseObject.GlobalIDKey, null);
            dataItem.DatabaseObject = databaseObject;

            tmpModelBag.Add(dataItem);

            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Reuses one error item per exception and message key; no count is raised. The stored
        /// message has "|" replaced by "*" and newlines by spaces, so "a|b\nc" becomes "a*b c".
        /// ExceptionType is null when ex is null.
        /// </summary>
        private void InternalAddLogEvent(ViSofInteractionEventTypes eventType, Exception ex, string message)
        {
            var timeStamp = DateTime.UtcNow;

            UserInteractionErrorItem errorItem = null;
            if (errorStats.ContainsKey(UserInteractionErrorItem.BuildIDKey(ex, message)) == false)
            {
                errorItem = new UserInteractionErrorItem()
                {
                    ExceptionType = ex?.GetType()?.ToString(),
                    Message = message.Replace(seperatorSign, "*").Replace("\n", " "),
                };
                errorStats.TryAdd(UserInteractionErrorItem.BuildIDKey(ex, message), errorItem);
            }
            else
            {
                errorStats.TryGetValue(UserInteractionErrorItem.BuildIDKey(ex, message), out errorItem);
            }

            // The event's path is the error item's Key, so grouping and the file entry refer to
            // the item rather than to the raw message.
            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, errorItem.Key, null);
            dataItem.ErrorItem = errorItem;

            tmpModelBag.Add(dataItem);

            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// The stack trace itself is not stored: ExceptionType is the fixed text "StackTrace" and
        /// only the cleaned message is kept. The item is new on every call and never added to
        /// errorStats.
        /// </summary>
        private void InternalAddLogEvent(ViSofInteractionEventTypes eventType, StackTrace ex, string message)
        {
            var timeStamp = DateTime.UtcNow;

            UserInteractionErrorItem errorItem = new UserInteractionErrorItem()
            {
                ExceptionType = "StackTrace",
                Message = message.Replace(seperatorSign, "*").Replace("\n", " "),
            };

            var dataItem = new PritezaUserInteractionModel(timeStamp, eventType, errorItem.Key, null);
            dataItem.ErrorItem = errorItem;

            tmpModelBag.Add(dataItem);

            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Builds the session end event. It carries the activity time model from UserActivity, and
        /// its path is the application session id.
        /// </summary>
        private void InternalAddUserAcitivyLogForApplicationEnd()
        {
            var timeStamp = DateTime.UtcNow;

            PritezaUserInteractionActivityTimeModel userAct = UserActivity.Instance.GetUserInteractionActivityTimeModel();

            var dataItem = new PritezaUserInteractionModel(timeStamp, ViSofInteractionEventTypes.SYS_APPLICATION_SESSION_END, CurrentApplicationSessionId, null);
            dataItem.UserActivityTimeModel = userAct;

            tmpModelBag.Add(dataItem);

            // Write to file.
            WriteToStreamInternal(dataItem);
        }

        /// <summary>
        /// Groups the bag by event type plus the functionality, database and error keys, with
        /// "NULL" for each one absent. Each group becomes one model with the earliest timestamp and
        /// no path, and it holds the references from the last item the bag enumerates. Three
        /// presses of one button collapse into one model, and all events of one session type
        /// collapse together, since their path is not part of the key.
        /// </summary>
        public byte[] GetCompressedStatisticModels()
        {
            // The grouped models are ordered by their earliest timestamp, and the container also
            // gets the three counter dictionaries.
            var container = new UserInteractionStatisticsContainer(this.tmpModelBag.GroupBy(x=> new { x.LogEventTypeId, fkid = x.PritezaFunctionality?.Key ?? "NULL" , dbgk = x.DatabaseObject?.GlobalIDKey ?? "NULL" , error = x.ErrorItem?.Key ?? "NULL" }).Select(a =>
                new PritezaUserInteractionModel(a.Min(b=> b.TimeStamp), a.Key.LogEventTypeId, null, a.LastOrDefault()?.PritezaFunctionality)
                {
                    DatabaseObject = a.LastOrDefault()?.DatabaseObject,
                    PritezaFunctionality = a.LastOrDefault()?.PritezaFunctionality,
                    UserActivityTimeModel = a.LastOrDefault()?.UserActivityTimeModel,
                    ErrorItem= a.LastOrDefault()?.ErrorItem,
                }).ToList().OrderBy(x=> x.TimeStamp).ToList(), this.logFuncStats, this.logDatabaseStats, this.errorStats);

            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The whole container is serialized into memory first, then compressed into a
                // second stream whose bytes are returned.
                bf.Serialize(ms, container);
                ms.Position = 0;

                using (var cs = new MemoryStream())
                {
                    CompressStream(ms, cs);
                    return cs.ToArray();
                }
            }
        }

        public UserInteractionStatisticsContainer UnCompressedStatisticModels(byte[] data)
        {
            // Null or empty input yields null instead of an exception.
            if (data == null || data.Length == 0)
            {
                return null;
            }

            using (var ms = new MemoryStream(data))
            {
                using (var ms2 = new MemoryStream())
                {
                    // The payload is decompressed fully into memory before deserializing. A stream
                    // that is not valid GZip, or cannot be deserialized, throws to the caller.
                    using (var zip = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        zip.CopyTo(ms2);
                    }
                    ms2.Position = 0;
                    var bp = new BinaryFormatter();
                    // Deserializes through DocumentSerializationBinder; the "as" cast returns null
                    // when the payload is some other type.
                    bp.Binder = new Priteza.Datamodel.Document.DocumentSerializationBinder();

                    return bp.Deserialize(ms2) as UserInteractionStatisticsContainer;
                }
            }
        }

        /// <summary>
        /// The loop waits up to 100 ms per take, so a cancel is noticed promptly, and a cancelled
        /// token makes TryTake throw OperationCanceledException, which ends the loop. Any other
        /// write error is reported and the loop goes on. After the loop, anything still queued is
        /// written with zero-wait takes. LongRunning asks the scheduler for a dedicated thread.
        /// </summary>
        private void InternalCreateWritingThread()
        {
            _CancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _CancellationTokenSource.Token;
            // Create a new Task to run our asynch operation.
            this._AsyncThreadTask = Task.Factory.StartNew(() =>
            {
                while (cancellationToken.IsCancellationRequested == false)
                {
                    // Use a try-catch to avoid exceptions when we cancel the token
                    try
                    {
                        PritezaUserInteractionModel model;
                        if (_UserInteractionMessages.TryTake(out model, 100, cancellationToken) == true)
                        {
                            UserInteractionFileWriter.WriteMessageToFile(model, this.IsApplicationSessionActive);
                        }
                    }
                    catch(OperationCanceledException)
                    {
                        // We have cancelled the task!
                        break;
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("UserInteractionAnalyzer::WritingThread", ex.Message, true, true, "");
                    }
                }
                

                PritezaUserInteractionModel model1;
                // Drain after cancellation: the remaining events are written one by one, and a
                // failing event is reported without stopping the rest.
                while (_UserInteractionMessages.TryTake(out model1, 0) == true)
                {
                    try
                    {
                        UserInteractionFileWriter.WriteMessageToFile(model1, this.IsApplicationSessionActive);
                    }
                    catch(Exception ex)
                    {
                        ErrorManager.Report("UserInteractionAnalyzer::WritingThread::Cleanup", ex.Message, true, true, "");
                    }
                }

            },
            TaskCreationOptions.LongRunning
            ); 
        }

        /// <summary>
        /// Runs cancellation only once, waits at most five seconds for the task, and ignores the
        /// AggregateException a faulted task raises from Wait. The queue is then closed, so
        /// WriteToStreamInternal refuses or reports any later add.
        /// </summary>
        private void InternalWaitForAsyncThread()
        {
            if(_CancellationTokenSource != null && _CancellationTokenSource.IsCancellationRequested == false)
            {
                _CancellationTokenSource.Cancel();

                try
                {
                    if(this._AsyncThreadTask != null)
                    {
                        // If the task has not finished within five seconds, shutdown continues
                        // regardless.
                        this._AsyncThreadTask.Wait(TimeSpan.FromSeconds(5));
                    }
                }
                catch(AggregateException)
                {
                    // Cancel exeption
                }

                _CancellationTokenSource.Dispose();
                _CancellationTokenSource = null;
            }

            // IsCompleted is true only once adding is closed and the queue is empty, so this marks
            // the queue as closed to further adds.
            if (this._UserInteractionMessages != null && !this._UserInteractionMessages.IsCompleted)
            {
                this._UserInteractionMessages.CompleteAdding();
            }
        }

        /// <summary>
        /// Events are queued only while the log file is open and the application session is active.
        /// Otherwise they are dropped silently, though they already sit in tmpModelBag and their
        /// counters are already raised.
        /// </summary>
        private void WriteToStreamInternal(PritezaUserInteractionModel e)
        {
            if (UserInteractionFileWriter.IsOpenedFile == false)
                return;

            if (IsApplicationSessionActive == false)
                return; // Do not log if application session has not officaly started.

            try
            {
                // Adding to an unbounded queue returns at once; an add after CompleteAdding throws
                // and is reported below.
                if (this._UserInteractionMessages.IsCompleted == false)
                {
                    _UserInteractionMessages.TryAdd(e);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("UserInteractionAnalyzer::WriteToStreamInternal", ex.Message, true, true, "");
            }
        }
    }
}
