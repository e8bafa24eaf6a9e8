/*
 * Checks a loaded Drametro database's VAR and GEO XML files against their XSD templates, and can
 * rewrite both files in place to follow schema element order or to drop unknown content.
 * LoadBrandErrors has to run first: it stores the database whose ShortName builds every file path,
 * and it fills the Errors tab. Both validation buttons go through ValidateXml. It resets the
 * shared errorCount, streams the file through a validating XmlReader whose events
 * OnValidationEvent logs and counts, then reports the total. The reorder and cleaner handlers
 * write a temporary output file, swap it over the source, reload the database and set
 * FixXMLElementOrdering. All output is appended to rich text boxes by helpers that colour only the
 * newly added text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml;
using System.Linq;

using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Drametro;


namespace SanitaryBrowser
{
	/// <summary>
	/// Drametro Xml Validator form.
	/// </summary>
	public class DrametroXmlValidatorForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel m_panelBottom;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
		/// <summary>
		/// Its designer ItemSize of 160x36 is replaced in the constructor by a DPI-compensated
		/// 160x24.
		/// </summary>
		private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlXMLValidator;
		private System.Windows.Forms.TabPage m_tabPageReportValidation;
		/// <summary>
		/// Hosts the brand error list; LoadBrandErrors overwrites the designer caption with a
		/// count.
		/// </summary>
		private System.Windows.Forms.TabPage m_tabPageErorrs;
		private System.Windows.Forms.Panel m_panel;
		private System.Windows.Forms.Button m_buttonRunValidator;
		private System.Windows.Forms.RichTextBox m_richTextBoxValidation;
		private System.Windows.Forms.Button m_buttonGeoValidation;
		private System.Windows.Forms.Button m_buttonFixOrdering;
		/// <summary>
		/// Runs OnSchemaCleanerClick; the designer creates it with Enabled set to false.
		/// </summary>
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.RichTextBox m_richTextBoxBrandErrors;

		public DrametroXmlValidatorForm()
		{
			this.InitializeComponent();
			// Runs after InitializeComponent so it overrides the designer value instead of being
			// overwritten by it.
			m_tabControlXMLValidator.ItemSize = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(160, 24));
		}

		/// <summary>
		/// Matches the EventHandler signature so the refresh can be attached to an event.
		/// </summary>
		private void OnRefreshUserInterface(object sender, EventArgs e)
		{
			this.RefreshUserInterface();
		}
		/// <summary>
		/// Method that refreshes the user interface.
		/// </summary>
		private void RefreshUserInterface()
		{
			// Icons come from the skin manager at refresh time rather than from the designer,
			// which leaves them null.
			m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
			this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
		}
		protected override void OnLoad(EventArgs e)
		{
            
			base.OnLoad(e);
			// Called after base.OnLoad, so the form's Load subscribers run before the skin icons
			// are applied.
			this.EnsureLoaded();
		}
		private bool DissableQuickSearchField;
		public bool DissableQuickSearch
		{
			get
			{
				return this.DissableQuickSearchField;
			}
			private set
			{
				this.DissableQuickSearchField = value;
			}
		}

		/// <summary>
		/// Set to true only when a reorder or clean pass reaches the end of its try block, after
		/// the database reload; an exception anywhere leaves it unchanged.
		/// </summary>
		public bool FixXMLElementOrdering { get; set; }

		/// <summary>
		/// True means the first refresh has already happened; EnsureLoaded uses it to run
		/// RefreshUserInterface at most once per form instance.
		/// </summary>
		private bool dirty;
        protected void EnsureLoaded()
		{

			if (!dirty)
			{
				this.RefreshUserInterface();
				dirty = true;
			}
		}


		/// <summary>
		/// Property that keeps the current drametro database.
		/// </summary>
		IDrametroDB DrametroDB { get; set; }
		/// <summary>
		/// Method that sets the current drametro db for an Drametro Xml Validator form.
		/// </summary>
		/// <param name="database">current Drametro db instance.</param>
		public void LoadBrandErrors(Priteza.Datamodel.Drametro.IDrametroDB database)
		{
			// Stored before anything else because every button handler reads DrametroDB.ShortName
			// to build its paths.
			DrametroDB = database;
            m_richTextBoxBrandErrors.Clear();
            List<string> errors = DrametroCommon.GetBrandErrors(database.ShortName);
            // The caption reflects the list size, e.g. three errors give "DB Errors (3)".
            m_tabPageErorrs.Text = string.Format("DB Errors ({0})", errors.Count);
            foreach (var error in errors)
            {
                // AppendBrandError adds no line break of its own, so separation between entries
                // depends on the error strings themselves.
                this.AppendBrandError(error, Color.Red);
            }
            // An empty list produces only the green banner; otherwise a blue rule and a red
            // summary follow the entries.
            if (errors.Count == 0)
            {
                this.AppendBrandError(" ==================", Color.Green);
                this.AppendBrandError(" No errors found.", Color.Green);
                this.AppendBrandError(" ==================", Color.Green);
            }
            else
            {
                this.AppendBrandError("=======================================================\n", Color.Blue);
                this.AppendBrandError(String.Format("XML validation failed: Occur erros {0}", errors.Count), Color.Red);
            }
		}
        private void AppendBrandError(string message, Color color)
        {
            // Moving the caret to the end with an empty selection makes SelectionColor apply to
            // the text appended next, not to existing text.
            m_richTextBoxBrandErrors.SelectionStart = m_richTextBoxBrandErrors.TextLength;
            m_richTextBoxBrandErrors.SelectionLength = 0;
            m_richTextBoxBrandErrors.SelectionColor = color;
            m_richTextBoxBrandErrors.AppendText(message);
            // Restoring the default colour keeps later appends or typing from inheriting the
            // message colour.
            m_richTextBoxBrandErrors.SelectionColor = m_richTextBoxBrandErrors.ForeColor;
        }
        /// <summary>
        /// Method which is calling when VAR Validation button is clicked.
        /// </summary>
        /// <param name="sender">Object who triggers the event</param>
        /// <param name="e">Event arguments</param>
        private void OnVarValidationClick(object sender, EventArgs e)
		{
			// Disposing the WaitCursor at the end of the using block restores the cursor even if
			// validation throws.
			using (new WaitCursor())
			{
				// The path is database folder, then ShortName folder, then ShortName plus suffix,
				// e.g. ShortName "ABC" gives <DrametroDatabasePath>\ABC\ABC_VAR.xml; a null
				// DrametroDB throws here, outside any catch.
				string sourceXmlFile = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath + "\\" + DrametroDB.ShortName + "\\" + DrametroDB.ShortName + "_VAR.xml";
				// The schema is a fixed template under the data path, independent of the database.
				string schemaFile = Priteza.Framework.Get.PritezaSettings.PritezaDataPath + "\\Drametro\\Templates\\DRAMETRO-CBP-v302_VAR.xsd";

				ValidateXml(sourceXmlFile, schemaFile);

			}
		}
        /// <summary>
        /// Method which is calling when GEO Validation button is clicked.
        /// </summary>
        /// <param name="sender">Object who triggers the event</param>
        /// <param name="e">Event arguments</param>
        private void OnGeoValidationClick(object sender, EventArgs e)
        {
			using (new WaitCursor())
			{
				// Same layout as the VAR path, with the _GEO.xml suffix and the GEO schema.
				string sourceXmlFile = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath + "\\" + DrametroDB.ShortName + "\\" + DrametroDB.ShortName + "_GEO.xml";

                string schemaFile = Priteza.Framework.Get.PritezaSettings.PritezaDataPath + "\\Drametro\\Templates\\DRAMETRO-CBP-v302_GEO.xsd";

				ValidateXml(sourceXmlFile, schemaFile);
			}
        }

        /// <summary>
        /// Rewrites both brand files in place: VAR is reordered and swapped in first, then GEO. If
        /// GEO fails, VAR stays rewritten and the database is not reloaded. DrametroDB must have been
        /// set by LoadBrandErrors before any button is used.
        /// </summary>
        private void OnFixOrderingClick(object sender, EventArgs e)
        {
            (m_tabControlXMLValidator).SelectedTab = m_tabPageReportValidation;
            // Each run starts with an empty log, so only this pass's messages are shown.
            m_richTextBoxValidation.Clear();
            using (new WaitCursor())
            {
                try
                {
                    // Read inside the try, so a missing database surfaces as a logged error
                    // instead of an unhandled exception.
                    string dbShortName = DrametroDB.ShortName;
                    string drametroDbPath = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath;
                    string pritezaDataPath = Priteza.Framework.Get.PritezaSettings.PritezaDataPath;
                    // VAR dosyası
                    string sourceXmlFile = Path.Combine(drametroDbPath, dbShortName, dbShortName + "_VAR.xml");
                    string schemaFile = Path.Combine(pritezaDataPath, "Drametro", "Templates", "DRAMETRO-CBP-v302_VAR.xsd");
                    // ChangeExtension prepends a dot to an extension without one, so ABC_VAR.xml
                    // becomes ABC_VAR._VAR_OUT.xml in the same folder.
                    string outputFile = Path.ChangeExtension(sourceXmlFile, "_VAR_OUT.xml");
                    // GEO dosyası
                    string sourceXmlFile2 = Path.Combine(drametroDbPath, dbShortName, dbShortName + "_GEO.xml");
                    string schemaFile2 = Path.Combine(pritezaDataPath, "Drametro", "Templates", "DRAMETRO-CBP-v302_GEO.xsd");
                    string outputFile2 = Path.ChangeExtension(sourceXmlFile2, "_GEO_OUT.xml");
                    // --------------------------------------------------
                    LogMessage("\n");
                    LogMessage("VAR =============================\n");
                    // A new orderer is built per schema, so VAR and GEO are each sorted against
                    // their own XSD.
                    XmlChildOrderer drametroXmlOrdering = new XmlChildOrderer(schemaFile);
                    drametroXmlOrdering.SortFile(sourceXmlFile, outputFile);
                    LogMessage("Successfully reordered " + sourceXmlFile + " to " + outputFile + " according to schema " + schemaFile, System.Drawing.Color.Green);
                    // File.Replace moves the output file over the source; with a null backup name
                    // no copy of the previous contents is kept.
                    File.Replace(outputFile, sourceXmlFile, null);
                    LogMessage("\n");
                    LogMessage("GEO =============================\n");
                    XmlChildOrderer drametroXmlOrdering2 = new XmlChildOrderer(schemaFile2);
                    drametroXmlOrdering2.SortFile(sourceXmlFile2, outputFile2);
                    LogMessage("Successfully reordered " + sourceXmlFile2 + " to " + outputFile2 + " according to schema " + schemaFile2, System.Drawing.Color.Green);
                    File.Replace(outputFile2, sourceXmlFile2, null);
                    // Unloading then loading the database makes the in-memory model pick up the
                    // rewritten files.
                    DrametroDBManager.Instance.UnloadDatabase(DrametroDB.ShortName);
                    Priteza.Datamodel.Drametro.DrametroDBManager.Instance.LoadDatabase(DrametroDB.ShortName);
                    FixXMLElementOrdering = true;
                }
                catch (Exception ex)
                {
                    // The catch only logs the message, the inner message and the stack trace;
                    // files already replaced stay replaced.
                    LogMessage("Error: " + ex.Message, Color.Red);
                    if (ex.InnerException != null)
                    {
                        LogMessage("Inner exception: " + ex.InnerException.Message, Color.Red);
                    }
                    LogMessage(ex.StackTrace, Color.Red);
                }
            }
        }

        /// <summary>
        /// Follows the same VAR-then-GEO sequence as OnFixOrderingClick, but uses SchemaXmlCleaner,
        /// asks for confirmation first, and leaves the selected tab unchanged.
        /// </summary>
        private void OnSchemaCleanerClick(object sender, EventArgs e)
        {
            // Any answer other than Yes returns before the log is cleared or a file is touched.
            if (PritezaMessageBox.Show("Are you sure that you want to clear unknown elements and attributes?\nClear unknown elements and attributes", PritezaMessageBoxTypes.YesNo) != DialogResult.Yes) return;
            m_richTextBoxValidation.Clear();
            using (new WaitCursor())
            {
                try
                {
                    string dbShortName = DrametroDB.ShortName;
                    string drametroDbPath = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath;
                    string pritezaDataPath = Priteza.Framework.Get.PritezaSettings.PritezaDataPath;

                    // VAR dosyası
                    string sourceXmlFile = Path.Combine(drametroDbPath, dbShortName, dbShortName + "_VAR.xml");
                    string schemaFile = Path.Combine(pritezaDataPath, "Drametro", "Templates", "DRAMETRO-CBP-v302_VAR.xsd");
                    string outputFile = Path.ChangeExtension(sourceXmlFile, "_VAR_OUT.xml");

                    // GEO dosyası
                    string sourceXmlFile2 = Path.Combine(drametroDbPath, dbShortName, dbShortName + "_GEO.xml");
                    string schemaFile2 = Path.Combine(pritezaDataPath, "Drametro", "Templates", "DRAMETRO-CBP-v302_GEO.xsd");
                    string outputFile2 = Path.ChangeExtension(sourceXmlFile2, "_GEO_OUT.xml");

                    // --------------------------------------------------

                    LogMessage("\n");
                    LogMessage("VAR =============================\n");
                    // validateFirst is false, so cleaning proceeds on files that do not yet
                    // conform; unknown elements, unknown attributes and empty elements are all
                    // removed.
                    var varCleaner = new SchemaXmlCleaner(schemaFile, validateFirst: false, removeUnknownElements: true, removeUnknownAttributes: true, removeEmptyElements: true);
                    bool result = varCleaner.CleanFile(sourceXmlFile, outputFile);

                    // A false result is logged in red, but execution continues to the replace
                    // below.
                    if (result)
                    {
                        LogMessage("Successfully cleaned " + sourceXmlFile + " to " + outputFile + " according to schema " + schemaFile + "\n", System.Drawing.Color.Green);
                    }
                    else
                    {
                        LogMessage("Cleaning completed with warnings. Check console output for details.\n", System.Drawing.Color.Red);
                    }

                    // The source is replaced whether CleanFile returned true or false.
                    File.Replace(outputFile, sourceXmlFile, null);
                    LogMessage("\n");
                    LogMessage("GEO =============================\n");
                    var geoCleaner = new SchemaXmlCleaner(schemaFile2, validateFirst: false, removeUnknownElements: true, removeUnknownAttributes: true, removeEmptyElements: true);
                    bool result2 = geoCleaner.CleanFile(sourceXmlFile2, outputFile2);

                    if (result2)
                    {
                        LogMessage("Successfully cleaned " + sourceXmlFile2 + " to " + outputFile2 + " according to schema " + schemaFile2 + "\n", System.Drawing.Color.Green);
                    }
                    else
                    {
                        LogMessage("Cleaning completed with warnings. Check console output for details.\n", System.Drawing.Color.Red);
                    }

                    File.Replace(outputFile2, sourceXmlFile2, null);

                    DrametroDBManager.Instance.UnloadDatabase(DrametroDB.ShortName);
                    Priteza.Datamodel.Drametro.DrametroDBManager.Instance.LoadDatabase(DrametroDB.ShortName);
                    // Sets the same flag as the reorder pass, so a caller cannot tell which
                    // rewrite ran.
                    FixXMLElementOrdering = true;
                }
                catch (Exception ex)
                {
                    LogMessage("Error: " + ex.Message, Color.Red);
                    if (ex.InnerException != null)
                    {
                        LogMessage("Inner exception: " + ex.InnerException.Message, Color.Red);
                    }
                    LogMessage(ex.StackTrace, Color.Red);
                }
            }
        }

        /// <summary>
        /// Method which validates an xml file against an xsd schema and reports the result.
        /// </summary>
        /// <param name="xmlSource">Path of the xml file</param>
        /// <param name="xmlSchema">Path of the xsd schema file</param>
        private void ValidateXml(string xmlSource, string xmlSchema)
		{
            (m_tabControlXMLValidator).SelectedTab = m_tabPageReportValidation;
            m_richTextBoxValidation.Clear();
            {
				// errorCount is shared with OnValidationEvent, so it must be zeroed before the
				// reader starts or earlier runs' counts would carry over.
				this.errorCount = 0;
                this.LogMessage("=======================\n");
                this.LogMessage("XML Validator using XSD\n");
                this.LogMessage("=======================\n");
                this.LogMessage("\n");
                this.LogMessage(xmlSource+"\n");
                this.LogMessage("\n");
               
                // A missing XML or schema file logs one red line and returns before any result
                // summary is written.
                if (!System.IO.File.Exists(xmlSource))
                {
                    this.LogMessage($"Error: XML file '{xmlSource}' not found.\n", Color.Red);
                    return;
                }

                if (!System.IO.File.Exists(xmlSchema))
                {
                    this.LogMessage($"Error: XSD schema file '{xmlSchema}' not found.\n", Color.Red);
                    return;
                }

                try
                {
                    // Schema violations arrive through OnValidationEvent, while a malformed
                    // document makes the reader throw; the catch below then reports that message,
                    // and errors counted before it get no summary.
                    ValidateXmlWithXsd(xmlSource, xmlSchema);

                    if (this.errorCount > 0)
					{
                        this.LogMessage("=======================================================\n");
                        LogMessage(String.Format("XML validation failed: Occur erros {0}", this.errorCount), Color.Red);
                    }
					else
					{
                        LogMessage("XML validation successful! The XML file conforms to the XSD schema.", Color.Green);

                    }
                }
                catch (Exception exception)
                {
                    LogMessage("XML validation failed: " + exception.Message, Color.Red);
                }
			}
		}
        private void ValidateXmlWithXsd(string xmlFile, string xsdFile)
        {
            // 1) XmlSchemaSet oluştur
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add("", xsdFile);

            // 2) Ayarları ayarla
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = schemaSet;
            // Without this flag the reader does not raise warning events, so only errors would be
            // logged.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            // Registering a handler makes schema errors arrive as events instead of exceptions, so
            // reading continues and every error is counted.
            settings.ValidationEventHandler += new ValidationEventHandler(OnValidationEvent);

            // 3) XML’i oku
            using (XmlReader reader = XmlReader.Create(xmlFile, settings))
            {
                // The empty loop reads the whole document; validation happens as a side effect of
                // each Read.
                while (reader.Read())
                {
                }
            }
        }

        /// <summary>
        /// Warnings are logged in yellow-green and not counted; only errors increment errorCount
        /// and decide the final result.
        /// </summary>
        private void OnValidationEvent(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Warning)
            {
                // The text takes the form "Warning: <message>;  Line: 12; Position: 5;   <inner
                // message>", with the tail left empty when there is no inner exception.
                string message = $"Warning: {e.Message};  Line: {e.Exception.LineNumber}; Position: {e.Exception.LinePosition};   {e.Exception.InnerException?.Message}";
				message += "\n";
                LogMessage(message, Color.YellowGreen);
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                string message = $"Error: {e.Message};  Line: {e.Exception.LineNumber}; Position: {e.Exception.LinePosition};   {e.Exception.InnerException?.Message}";
				message += "\n";
                LogMessage(message, Color.Red);
				errorCount++;
            }
        }
        private void LogMessage(string  str)
        {
            // Plain log lines use black; coloured lines go through the overload below.
            LogMessage(str, Color.Black);
        }
        private void LogMessage(string message, Color color)
        {
            // Uses the same caret-and-colour sequence as AppendBrandError, but writes to the
            // validation report box.
            m_richTextBoxValidation.SelectionStart = m_richTextBoxValidation.TextLength;
            m_richTextBoxValidation.SelectionLength = 0;
            m_richTextBoxValidation.SelectionColor = color;
            m_richTextBoxValidation.AppendText(message);
            m_richTextBoxValidation.SelectionColor = m_richTextBoxValidation.ForeColor;
        }
        /// <summary>
        /// Holds the error count for the current ValidateXml run only; nothing else reads it.
        /// </summary>
        int errorCount = 0;
        #region Designer

        protected override void Dispose(bool disposing)
		{
			// Only designer-created components are disposed here; the base call handles the child
			// controls.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Creates controls for User Interface for Drametro Xml Validator form
		/// </summary>
		private void InitializeComponent()
		{
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panel = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.m_buttonFixOrdering = new System.Windows.Forms.Button();
            this.m_buttonGeoValidation = new System.Windows.Forms.Button();
            this.m_buttonRunValidator = new System.Windows.Forms.Button();
            this.m_tabControlXMLValidator = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_tabPageReportValidation = new System.Windows.Forms.TabPage();
            this.m_richTextBoxValidation = new System.Windows.Forms.RichTextBox();
            this.m_tabPageErorrs = new System.Windows.Forms.TabPage();
            this.m_richTextBoxBrandErrors = new System.Windows.Forms.RichTextBox();
            this.m_panelBottom.SuspendLayout();
            this.m_panel.SuspendLayout();
            this.m_tabControlXMLValidator.SuspendLayout();
            this.m_tabPageReportValidation.SuspendLayout();
            this.m_tabPageErorrs.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1399);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(2998, 138);
            this.m_panelBottom.TabIndex = 12;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(2710, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonOk.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(2854, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_panel
            // 
            this.m_panel.Controls.Add(this.button1);
            this.m_panel.Controls.Add(this.m_buttonFixOrdering);
            this.m_panel.Controls.Add(this.m_buttonGeoValidation);
            this.m_panel.Controls.Add(this.m_buttonRunValidator);
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(2998, 99);
            this.m_panel.TabIndex = 151;
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(1446, 18);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(560, 61);
            this.button1.TabIndex = 3;
            this.button1.Text = "XML Schema Cleaner";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnSchemaCleanerClick);
            // 
            // m_buttonFixOrdering
            // 
            this.m_buttonFixOrdering.Location = new System.Drawing.Point(826, 18);
            this.m_buttonFixOrdering.Name = "m_buttonFixOrdering";
            this.m_buttonFixOrdering.Size = new System.Drawing.Size(560, 61);
            this.m_buttonFixOrdering.TabIndex = 2;
            this.m_buttonFixOrdering.Text = "Reorders the XML document according to the schema";
            this.m_buttonFixOrdering.UseVisualStyleBackColor = true;
            this.m_buttonFixOrdering.Click += new System.EventHandler(this.OnFixOrderingClick);
            // 
            // m_buttonGeoValidation
            // 
            this.m_buttonGeoValidation.Location = new System.Drawing.Point(397, 18);
            this.m_buttonGeoValidation.Name = "m_buttonGeoValidation";
            this.m_buttonGeoValidation.Size = new System.Drawing.Size(303, 61);
            this.m_buttonGeoValidation.TabIndex = 1;
            this.m_buttonGeoValidation.Text = "GEO Validation";
            this.m_buttonGeoValidation.UseVisualStyleBackColor = true;
            this.m_buttonGeoValidation.Click += new System.EventHandler(this.OnGeoValidationClick);
            // 
            // m_buttonRunValidator
            // 
            this.m_buttonRunValidator.Location = new System.Drawing.Point(47, 18);
            this.m_buttonRunValidator.Name = "m_buttonRunValidator";
            this.m_buttonRunValidator.Size = new System.Drawing.Size(303, 61);
            this.m_buttonRunValidator.TabIndex = 0;
            this.m_buttonRunValidator.Text = "VAR Validation";
            this.m_buttonRunValidator.UseVisualStyleBackColor = true;
            this.m_buttonRunValidator.Click += new System.EventHandler(this.OnVarValidationClick);
            // 
            // m_tabControlXMLValidator
            // 
            this.m_tabControlXMLValidator.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
            this.m_tabControlXMLValidator.BackColorGradient = System.Drawing.Color.Silver;
            this.m_tabControlXMLValidator.BackColorGradientSelected = System.Drawing.Color.LightGray;
            this.m_tabControlXMLValidator.BoldFont = true;
            this.m_tabControlXMLValidator.ControlColor = System.Drawing.SystemColors.Control;
            this.m_tabControlXMLValidator.Controls.Add(this.m_tabPageReportValidation);
            this.m_tabControlXMLValidator.Controls.Add(this.m_tabPageErorrs);
            this.m_tabControlXMLValidator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControlXMLValidator.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlXMLValidator.DrawTabItemButton = true;
            this.m_tabControlXMLValidator.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControlXMLValidator.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControlXMLValidator.HotTrack = true;
            this.m_tabControlXMLValidator.ItemSize = new System.Drawing.Size(160, 36);
            this.m_tabControlXMLValidator.LeftActiveLine = false;
            this.m_tabControlXMLValidator.LeftBorder = false;
            this.m_tabControlXMLValidator.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_tabControlXMLValidator.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.m_tabControlXMLValidator.Location = new System.Drawing.Point(0, 99);
            this.m_tabControlXMLValidator.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControlXMLValidator.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_tabControlXMLValidator.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.m_tabControlXMLValidator.Multiline = true;
            this.m_tabControlXMLValidator.Name = "m_tabControlXMLValidator";
            this.m_tabControlXMLValidator.Padding = new System.Drawing.Point(6, 8);
            this.m_tabControlXMLValidator.SelectedIndex = 0;
            this.m_tabControlXMLValidator.Size = new System.Drawing.Size(2998, 1300);
            this.m_tabControlXMLValidator.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControlXMLValidator.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Normal;
            this.m_tabControlXMLValidator.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tabControlXMLValidator.TabIndex = 150;
            this.m_tabControlXMLValidator.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // 
            // m_tabPageReportValidation
            // 
            this.m_tabPageReportValidation.Controls.Add(this.m_richTextBoxValidation);
            this.m_tabPageReportValidation.Location = new System.Drawing.Point(4, 40);
            this.m_tabPageReportValidation.Margin = new System.Windows.Forms.Padding(4);
            this.m_tabPageReportValidation.Name = "m_tabPageReportValidation";
            this.m_tabPageReportValidation.Size = new System.Drawing.Size(2990, 1256);
            this.m_tabPageReportValidation.TabIndex = 1;
            this.m_tabPageReportValidation.Text = "Validation Report";
            this.m_tabPageReportValidation.UseVisualStyleBackColor = true;
            // 
            // m_richTextBoxValidation
            // 
            this.m_richTextBoxValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_richTextBoxValidation.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_richTextBoxValidation.Location = new System.Drawing.Point(0, 0);
            this.m_richTextBoxValidation.Name = "m_richTextBoxValidation";
            this.m_richTextBoxValidation.Size = new System.Drawing.Size(2990, 1256);
            this.m_richTextBoxValidation.TabIndex = 1;
            this.m_richTextBoxValidation.Text = "";
            // 
            // m_tabPageErorrs
            // 
            this.m_tabPageErorrs.Controls.Add(this.m_richTextBoxBrandErrors);
            this.m_tabPageErorrs.Location = new System.Drawing.Point(4, 40);
            this.m_tabPageErorrs.Name = "m_tabPageErorrs";
            this.m_tabPageErorrs.Size = new System.Drawing.Size(2990, 1256);
            this.m_tabPageErorrs.TabIndex = 2;
            this.m_tabPageErorrs.Text = "Errors";
            this.m_tabPageErorrs.UseVisualStyleBackColor = true;
            // 
            // m_richTextBoxBrandErrors
            // 
            this.m_richTextBoxBrandErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_richTextBoxBrandErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_richTextBoxBrandErrors.Location = new System.Drawing.Point(0, 0);
            this.m_richTextBoxBrandErrors.Name = "m_richTextBoxBrandErrors";
            this.m_richTextBoxBrandErrors.Size = new System.Drawing.Size(2990, 1256);
            this.m_richTextBoxBrandErrors.TabIndex = 2;
            this.m_richTextBoxBrandErrors.Text = "";
            // 
            // DrametroXmlValidatorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2998, 1537);
            this.Controls.Add(this.m_tabControlXMLValidator);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_panel);
            this.Name = "DrametroXmlValidatorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drametro Xml Schema Validator";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panel.ResumeLayout(false);
            this.m_tabControlXMLValidator.ResumeLayout(false);
            this.m_tabPageReportValidation.ResumeLayout(false);
            this.m_tabPageErorrs.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
