/*
 * Shows the current project's customer id, document number, status and last-change date, and lets
 * the user create, edit or finalize that document through a remote service, or print the project
 * to a PDF file. SetState reads these fields from the project's CustomerAdditionalInfo each time
 * the dialog becomes visible. The finalize and send buttons choose a path by the stored status. An
 * empty status creates a new document, while a stored one sends the existing number again with
 * status A or F. Every path ends in SaveB3, which saves the project, sends the request, writes the
 * returned number, status and date back, and saves again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Web.Services.PriviVelServices;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
  /// <summary>
  /// Keeps no document data of its own. Each method reads the project fresh from Get.Document, so
  /// values changed elsewhere show up on the next call.
  /// </summary>
  public class CysaRoDocumentForm : PritezaDialog
  {
    #region Private Member
    
    private IContainer components;
    private AdvancedLabel advancedLabel2;
    private AdvancedLabel advancedLabel3;
    private AdvancedPanel advancedPanel1;
    private AdvancedButton m_finilizeButton;
    private AdvancedButton m_saveToPdfButton;
    private AdvancedTextBox m_orderStatusTextBox;
    private AdvancedTextBox m_documentIdTextBox;
    private AdvancedTextBox m_customerIdTextBox;
    private AdvancedLabel advancedLabel1;
    private AdvancedButton m_sendToServerButton;
    private AdvancedTextBox m_dateLastModificationTextBox1;
    private AdvancedLabel advancedLabel4;
    private AdvancedButton m_showLogDialogButton;

    #endregion

    #region Constructor

    public CysaRoDocumentForm() : base()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Icons come from the current skin, so they are set once here and set again whenever the theme
    /// changes.
    /// </summary>
    protected override void InitForm()
    {
      base.InitForm();
      RefreshSkin();
      Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
    }

    private void OnSkinThemeChanged(object sender, EventArgs e)
    {
      RefreshSkin();
    }

    private void RefreshSkin()
    {
      m_saveToPdfButton.Icon = Get.SkinManager.GetIconById("Main\\SavePDF.ico", 32);
      m_finilizeButton.Icon = Get.SkinManager.GetIconById("Main\\apply_all_32_b.ico", 32);
      m_sendToServerButton.Icon = Get.SkinManager.GetIconById("Main\\Send2Server.ico", 32);
    }

    #endregion

    #region Overrided Methods

    /// <summary>
    /// Refreshes the boxes on every show, so a reused instance displays values changed since it was
    /// last open.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (Visible)
      {
        SetState();
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Fills the read-only boxes. Any null link in the Get.Document chain leaves the matching box
    /// empty instead of throwing.
    /// </summary>
    private void SetState()
    {
      var customerId = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.CustumerId;
      // With no stored customer id, the box shows the document manager's CustomerId, but only when
      // the manager reports a new customer. Otherwise it stays empty.
      if (string.IsNullOrEmpty(customerId))
      {
        if (DalvazaB3DocumentManager.Instance.IsNewCustomer())
        {
          customerId = DalvazaB3DocumentManager.Instance.CustomerId.ToString();
        }
      }

      m_customerIdTextBox.Text = customerId;
      var documentId = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.DocumentId;
      m_documentIdTextBox.Text = documentId == null ? string.Empty : documentId.Value.ToString();
      var documentStatus = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.DocumentStatus;
      // Only the codes N, A and F get a label. A missing or other code leaves the status box
      // empty.
      var documentStatusText = string.Empty;
      if (documentStatus == "N")
      {
        documentStatusText = "Neu";
      }

      if (documentStatus == "A")
      {
        documentStatusText = "Angebot";
      }

      if (documentStatus == "F")
      {
        documentStatusText = "Auftrag";
      }

      m_orderStatusTextBox.Text = documentStatusText;
      var lastUpdate = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.DocumentLastUpdateDate;
      // The invariant culture keeps this short date-and-time format the same whatever the
      // machine's locale.
      m_dateLastModificationTextBox1.Text =
        lastUpdate == null ? string.Empty : lastUpdate.Value.ToString("g", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A document already at F is refused. With no status, a new document is created directly as F.
    /// Otherwise the stored document number is required and, after confirmation, sent again as F.
    /// </summary>
    private void m_finilizeButton_Click(object sender, EventArgs e)
    {
      var documentStatus = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.DocumentStatus;
      if (documentStatus == "F")
      {
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.DOCUMENT_IS_FINALIZED, PritezaMessageBoxTypes.MessageBoxWarning, true);
        return;
      }

      // Runs before both paths so the manager holds the stored customer before any request is
      // created.
      SetNewCustomerIdIfNeeded();
      if (string.IsNullOrEmpty(documentStatus))
      {
        // Passing true makes CreateAndSaveNewDocument ask the finalize question first. The dialog
        // closes whatever the answer.
        CreateAndSaveNewDocument("F", true);
        Close();
        return;
      }

      var docId = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.DocumentId;
      if (docId == null)
      {
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.CAN_NOT_FINALIZE_DOCUMENT, PritezaMessageBoxTypes.MessageBoxWarning, true);
        return;
      }

      var result =
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.DO_YOU_WANT_TO_FINALIZE_DOCUMENT, PritezaMessageBoxTypes.MessageBoxQuestion,
          true);
      if (result != DialogResult.Yes)
      {
        return;
      }

      // Must come before SaveB3, which creates its request through this same manager instance.
      DalvazaB3DocumentManager.Instance.AddDocumentToProcessUnit("F", new long?(docId.Value));

      if (!SaveB3("F"))
      {
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.CAN_NOT_FINALIZE_DOCUMENT, PritezaMessageBoxTypes.MessageBoxWarning, true);
      }

      Close();
    }

    /// <summary>
    /// Passes the stored customer id to the manager only for a customer the manager does not report
    /// as new, and only if the id parses as a long. For example, "1234" is set, while "12a" is
    /// skipped.
    /// </summary>
    private static void SetNewCustomerIdIfNeeded()
    {
      var customerId = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.CustumerId;
      if (!string.IsNullOrEmpty(customerId) && !DalvazaB3DocumentManager.Instance.IsNewCustomer() &&
          long.TryParse(customerId, out var value))
      {
        DalvazaB3DocumentManager.Instance.SetCurrentBusinessPartnerInfo(value);
      }
    }

    /// <summary>
    /// Only a new customer may get a new document. Otherwise a warning is shown and nothing is
    /// sent. The number passed is null, unlike the edit and finalize paths, which pass the stored
    /// number.
    /// </summary>
    private void CreateAndSaveNewDocument(string status, bool showMessageIfFail = false)
    {
      if (!DalvazaB3DocumentManager.Instance.IsNewCustomer())
      {
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.PLEASE_SELECT_A_NEW_CUSTOMER_FIRST, PritezaMessageBoxTypes.MessageBoxWarning,
          true);

        return;
      }

      if (showMessageIfFail)
      {
        var result = PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.DO_YOU_WANT_TO_FINALIZE_DOCUMENT,
          PritezaMessageBoxTypes.MessageBoxQuestion, true);
        if (result != DialogResult.Yes)
        {
          return;
        }
      }

      DalvazaB3DocumentManager.Instance.AddDocumentToProcessUnit(status, null);
      if (!SaveB3(status))
      {
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.CAN_NOT_CREATE_NEW_DOCUMENT, PritezaMessageBoxTypes.MessageBoxWarning, true);
      }
    }

    /// <summary>
    /// Same F gate as finalize. A document without status is created as N without any question, and
    /// one with a status goes through EditDocument as A. The dialog then closes.
    /// </summary>
    private void m_sendToServerButton_Click(object sender, EventArgs e)
    {
      var documentStatus = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.DocumentStatus;
      if (documentStatus == "F")
      {
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.DOCUMENT_IS_FINALIZED, PritezaMessageBoxTypes.MessageBoxWarning, true);
        return;
      }

      SetNewCustomerIdIfNeeded();
      if (string.IsNullOrEmpty(documentStatus))
      {
        CreateAndSaveNewDocument("N");
      }
      else
      {
        EditDocument();
      }

      Close();
    }

    /// <summary>
    /// Does nothing when the project has a status but no document number.
    /// </summary>
    private void EditDocument()
    {
      var docId = Get.Document?.ProjectInfo?.CustomerAdditionalInfo?.DocumentId;
      if (docId == null)
      {
        return;
      }

      DalvazaB3DocumentManager.Instance.AddDocumentToProcessUnit("A", docId);
      if (!SaveB3("A"))
      {
        PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.CAN_NOT_EDIT_DOCUMENT, PritezaMessageBoxTypes.MessageBoxWarning, true);
      }
    }

    /// <summary>
    /// Returns false only when an exception is thrown. A cancelled save dialog returns true, and so
    /// does an unsuccessful service reply, after the service's description has been shown.
    /// </summary>
    private bool SaveB3(string newDocumentStatus)
    {
      try
      {
        using (new WaitCursor())
        {
          // The project must exist as a file first, because its path and id are handed to the
          // manager just below.
          if (MainPritezaOperations.SaveProjectAs(this) == DialogResult.Cancel)
          {
            return true;
          }

          DalvazaB3DocumentManager.Instance.SetFullDocumentPath(Get.Document.FileName);
          DalvazaB3DocumentManager.Instance.SetCurrentProjectId(Get.Document?.ProjectInfo?.Id);
          var request =
            DalvazaB3DocumentManager.Instance.CreateAltDocumentRequest(Get.Document?.ProjectInfo.CustomerAdditionalInfo
              ?.PostenObjectsInfo);
          DalvazaLogManager.DoShowInput(request);
          // The request is logged before the call and the reply after it, so both show in the log
          // dialog.
          var result = DalvazaB3ServiceHalper.Instance.CreateOrEditDocument(request);
          if (result.successful)
          {
            var documentInfo = Get.Document?.ProjectInfo;
            if (documentInfo != null)
            {
              // Creates the info block when missing so the returned values have somewhere to be
              // stored.
              if (documentInfo.CustomerAdditionalInfo == null)
              {
                documentInfo.CustomerAdditionalInfo = new CustomerAdditionalProjectInfo();
              }

              var b3Info = documentInfo.CustomerAdditionalInfo;
              b3Info.DocumentId = result.belegnummer;
              b3Info.DocumentStatus = newDocumentStatus;
              b3Info.DocumentLastUpdateDate = DateTime.Now;
              // The customer id is copied only when the request carried one. For example, a
              // request with kundennummer 5001 stores the text "5001".
              if (request.kundennummerSpecified)
              {
                b3Info.CustumerId = request.kundennummer.ToString();
              }

              // Updates the boxes before the second save, which writes the new number, status and
              // rebuilt object info into the file.
              SetState();
              b3Info.PostenObjectsInfo = DalvazaB3DocumentManager.Instance.CreateObjectsInfo();
              MainPritezaOperations.SaveProjectAs(this);
            }

            // Finalizing adds the read-only attribute to the project file on disk, keeping its
            // other attributes, and flags the open document read-only.
            if (newDocumentStatus == "F")
            {
              // For example, FolderPath D:\Work and FileName Plan give D:\Work\Plan.vpr.
              var projectFile = $"{Get.Document.FolderPath}\\{Get.Document.FileName}.vpr";
              var attributes = File.GetAttributes(projectFile);
              if (!attributes.HasFlag(FileAttributes.ReadOnly))
              {
                File.SetAttributes(projectFile, attributes | FileAttributes.ReadOnly);
              }

              Get.Document.IsReadOnly = true;
            }
          }
          else
          {
            PritezaMessageBox.Show(result.operationOutcomeDescription, PritezaMessageBoxTypes.MessageBoxWarning, true);
          }

          DalvazaLogManager.DoShowOutput(result);
          return true;
        }
      }
      catch (Exception exception)
      {
        DalvazaLogManager.DoShowException(exception);
        DalvazaLogManager.SendError(exception);
        PritezaMessageBox.Show(exception.Message, PritezaMessageBoxTypes.MessageBoxError, true);
        return false;
      }
    }

    /// <summary>
    /// Shows the shared error log form on top unless it is already visible. The form comes from
    /// SystemDialogController and is not created by this dialog.
    /// </summary>
    private void m_showLogDialogButton_Click(object sender, EventArgs e)
    {
      if (SystemDialogController.Instance.ErrorLogForm.Visible)
      {
        return;
      }

      var dialog = SystemDialogController.Instance.ErrorLogForm;
      dialog.TopMost = true;
      dialog.Show();
    }

    /// <summary>
    /// Stops silently when no document is open or the project has no id. The base folder must
    /// already exist, but the project subfolder is created when missing.
    /// </summary>
    private void m_saveToPdfButton_Click(object sender, EventArgs e)
    {
      if (Get.Document == null)
      {
        return;
      }

      var outDir = @"X:\PriteZa\Basis3";
      try
      {
        if (!Directory.Exists(outDir))
        {
          PritezaMessageBox.Show(
            "Directory \"X:\\PriteZa\\Basis3\" not exists",
            PritezaMessageBoxTypes.MessageBoxError, true);
          return;
        }

        var projectId = Get.Document.ProjectInfo.Id;
        if (string.IsNullOrEmpty(projectId))
        {
          return;
        }

        // Each project gets its own folder, named by its id. For example, id "P1" gives
        // X:\PriteZa\Basis3\P1\P1.pdf.
        var projectDir = Path.Combine(outDir, projectId);
        if (!Directory.Exists(projectDir))
        {
          Directory.CreateDirectory(projectDir);
        }

        using (new WaitCursor())
        {
          SaveToPDF(Path.Combine(projectDir, projectId + ".pdf"));
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Prints the shared AppPrintDocument through a temporary preview control. IsForPrint is false
    /// only during this output, and finally restores it and the default printer settings even when
    /// printing fails.
    /// </summary>
    private void SaveToPDF(string fileName)
    {
      using (AppPrintPreviewControl printPreviewControl = new AppPrintPreviewControl())
      {
        // A clone is kept because the printer settings below are changed on the shared document
        // and must be put back afterwards.
        var printerSettings = (PrinterSettings) AppPrintDocument.Instance.GetCurrentDefaultPrinterSettings().Clone();
        printPreviewControl.Document = AppPrintDocument.Instance;
        printPreviewControl.Document.DefaultPageSettings.Landscape =
          AppPrintDocument.Instance.GetCurrentDefaultPrinterSettings().Landscape;
        try
        {
          var listOfOverlays = new PageOverlayPrepareDataList();
          // Building, wall, slope and ceiling overlays are always added, and the 3D thumbnail only
          // when GetThumbnailOverlay finds the view.
          listOfOverlays.AddRange(OverlayData.GetBuildingOverlays());
          listOfOverlays.AddRange(OverlayData.GetWallOverlays());
          listOfOverlays.AddRange(OverlayData.GetSlopeOverlays());
          listOfOverlays.AddRange(OverlayData.GetCeilingOverlays());
          PageOverlayPrepareData thumbnailOverlay = GetThumbnailOverlay();
          if (thumbnailOverlay != null)
          {
            listOfOverlays.Add(thumbnailOverlay);
          }

          AppPrintDocument.Instance.SetPageOverlayList(listOfOverlays);
          ApplicationSemanticsInfo.IsForPrint = false;
          var printerName = ApplicationSemanticsInfo.PrinterName;
          // Output is redirected to the file only when a printer name is configured. Without one,
          // Print uses the document's current printer settings.
          if (!string.IsNullOrEmpty(printerName))
          {
            printPreviewControl.Document.PrinterSettings.PrinterName = printerName;
            printPreviewControl.Document.PrinterSettings.PrintToFile = true;
            printPreviewControl.Document.PrinterSettings.PrintFileName = fileName;
            AppPrintDocument.Instance.SetDefaultPrinterIfNeeded(
              printPreviewControl.Document.PrinterSettings);
          }

          printPreviewControl.Document.Print();
        }
        catch (Exception ex)
        {
          ErrorManager.Report("CysaRoDocumentForm::SaveToPDF", "", ex, "", true);
          PritezaMessageBox.Show("Error in printing.",
            PritezaMessageBoxTypes.MessageBoxError, false);
        }
        finally
        {
          ApplicationSemanticsInfo.IsForPrint = true;
          AppPrintDocument.Instance.SetDefaultPrinterIfNeeded(printerSettings);
        }
      }
    }

    /// <summary>
    /// Returns null when no 3D view panel is found, which leaves the PDF without a thumbnail.
    /// Otherwise it renders a top-view thumbnail sized to that panel.
    /// </summary>
    private PageOverlayPrepareData GetThumbnailOverlay()
    {
      var window3DView = Get.ViewPanelManager.GetViewPanel("MAINVIEW/3DVIEW");
      if (window3DView == null)
      {
        return null;
      }

      var size = window3DView.Size;
      return new ThumbnailOverlayPrepareData(ProjectThumbnailMaker.GetThumbnail3DViewSize(
        new System.Drawing.Size(size.Width, size.Height),
        new TopViewpoint(), false));
    }

    #endregion

    #region InitializeComponent

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Layout: the log button is docked left and the other three buttons right in a bottom panel,
    /// above which sit four read-only boxes with labels. The click handlers are wired here.
    /// </summary>
    private void InitializeComponent()
    {
      this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.advancedPanel1 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
      this.m_showLogDialogButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_saveToPdfButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_sendToServerButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_finilizeButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_orderStatusTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_documentIdTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_customerIdTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_dateLastModificationTextBox1 = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.advancedPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // advancedLabel2
      // 
      this.advancedLabel2.Location = new System.Drawing.Point(2, 15);
      this.advancedLabel2.Name = "advancedLabel2";
      this.advancedLabel2.Size = new System.Drawing.Size(110, 13);
      this.advancedLabel2.TabIndex = 2;
      this.advancedLabel2.Text = "Bearbeitungsstatus";
      this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // advancedLabel3
      // 
      this.advancedLabel3.Location = new System.Drawing.Point(12, 41);
      this.advancedLabel3.Name = "advancedLabel3";
      this.advancedLabel3.Size = new System.Drawing.Size(100, 13);
      this.advancedLabel3.TabIndex = 4;
      this.advancedLabel3.Text = "Belegnummer";
      this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // advancedPanel1
      // 
      this.advancedPanel1.Advanced3DBorder = false;
      this.advancedPanel1.BackColorGradient = System.Drawing.Color.White;
      this.advancedPanel1.BottomBorder = false;
      this.advancedPanel1.Controls.Add(this.m_showLogDialogButton);
      this.advancedPanel1.Controls.Add(this.m_saveToPdfButton);
      this.advancedPanel1.Controls.Add(this.m_sendToServerButton);
      this.advancedPanel1.Controls.Add(this.m_finilizeButton);
      this.advancedPanel1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.advancedPanel1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.advancedPanel1.IgnoreSkin = false;
      this.advancedPanel1.IsCurrent = false;
      this.advancedPanel1.Location = new System.Drawing.Point(0, 140);
      this.advancedPanel1.Name = "advancedPanel1";
      this.advancedPanel1.NeedPaintDeepness = false;
      this.advancedPanel1.Size = new System.Drawing.Size(339, 84);
      this.advancedPanel1.TabIndex = 6;
      this.advancedPanel1.TopBorder = false;
      this.advancedPanel1.UseGradient = false;
      // 
      // m_showLogDialogButton
      // 
      this.m_showLogDialogButton.ActiveTextColor = false;
      this.m_showLogDialogButton.AdvancedMode = false;
      this.m_showLogDialogButton.AutoCheck = false;
      this.m_showLogDialogButton.AutoScaleIcon = false;
      this.m_showLogDialogButton.BackColor = System.Drawing.Color.Transparent;
      this.m_showLogDialogButton.BackColorGradient = System.Drawing.Color.White;
      this.m_showLogDialogButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_showLogDialogButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_showLogDialogButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_showLogDialogButton.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_showLogDialogButton.Checked = false;
      this.m_showLogDialogButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_showLogDialogButton.Description = "";
      this.m_showLogDialogButton.DisabledIcon = null;
      this.m_showLogDialogButton.Dock = System.Windows.Forms.DockStyle.Left;
      this.m_showLogDialogButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
      this.m_showLogDialogButton.Icon = null;
      this.m_showLogDialogButton.IconMouseDown = null;
      this.m_showLogDialogButton.IconMouseOver = null;
      this.m_showLogDialogButton.Id = null;
      this.m_showLogDialogButton.IgnoreSkin = false;
      this.m_showLogDialogButton.Location = new System.Drawing.Point(0, 0);
      this.m_showLogDialogButton.Name = "m_showLogDialogButton";
      this.m_showLogDialogButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_showLogDialogButton.ShowDialogIndicator = false;
      this.m_showLogDialogButton.ShowSettingsIndicator = false;
      this.m_showLogDialogButton.Size = new System.Drawing.Size(74, 84);
      this.m_showLogDialogButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_showLogDialogButton.TabIndex = 7;
      this.m_showLogDialogButton.Text = "Show log dialog";
      this.m_showLogDialogButton.TextAntiAlias = false;
      this.m_showLogDialogButton.TextOffset = 0;
      this.m_showLogDialogButton.UseOverline = false;
      this.m_showLogDialogButton.UseRightLine = false;
      this.m_showLogDialogButton.UseVisualStyleBackColor = true;
      this.m_showLogDialogButton.Click += new System.EventHandler(this.m_showLogDialogButton_Click);
      // 
      // m_saveToPdfButton
      // 
      this.m_saveToPdfButton.ActiveTextColor = false;
      this.m_saveToPdfButton.AdvancedMode = false;
      this.m_saveToPdfButton.AutoCheck = false;
      this.m_saveToPdfButton.AutoScaleIcon = false;
      this.m_saveToPdfButton.BackColor = System.Drawing.Color.Transparent;
      this.m_saveToPdfButton.BackColorGradient = System.Drawing.Color.White;
      this.m_saveToPdfButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_saveToPdfButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_saveToPdfButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_saveToPdfButton.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_saveToPdfButton.Checked = false;
      this.m_saveToPdfButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_saveToPdfButton.Description = "";
      this.m_saveToPdfButton.DisabledIcon = null;
      this.m_saveToPdfButton.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_saveToPdfButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
      this.m_saveToPdfButton.Icon = null;
      this.m_saveToPdfButton.IconMouseDown = null;
      this.m_saveToPdfButton.IconMouseOver = null;
      this.m_saveToPdfButton.Id = null;
      this.m_saveToPdfButton.IgnoreSkin = false;
      this.m_saveToPdfButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_saveToPdfButton.Location = new System.Drawing.Point(117, 0);
      this.m_saveToPdfButton.Name = "m_saveToPdfButton";
      this.m_saveToPdfButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_saveToPdfButton.ShowDialogIndicator = false;
      this.m_saveToPdfButton.ShowSettingsIndicator = false;
      this.m_saveToPdfButton.Size = new System.Drawing.Size(74, 84);
      this.m_saveToPdfButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_saveToPdfButton.TabIndex = 5;
      this.m_saveToPdfButton.Text = "Save to PDF";
      this.m_saveToPdfButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_saveToPdfButton.TextAntiAlias = false;
      this.m_saveToPdfButton.TextOffset = 0;
      this.m_saveToPdfButton.UseOverline = false;
      this.m_saveToPdfButton.UseRightLine = false;
      this.m_saveToPdfButton.UseVisualStyleBackColor = true;
      this.m_saveToPdfButton.Click += new System.EventHandler(this.m_saveToPdfButton_Click);
      // 
      // m_sendToServerButton
      // 
      this.m_sendToServerButton.ActiveTextColor = false;
      this.m_sendToServerButton.AdvancedMode = false;
      this.m_sendToServerButton.AutoCheck = false;
      this.m_sendToServerButton.AutoScaleIcon = false;
      this.m_sendToServerButton.BackColor = System.Drawing.Color.Transparent;
      this.m_sendToServerButton.BackColorGradient = System.Drawing.Color.White;
      this.m_sendToServerButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_sendToServerButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_sendToServerButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_sendToServerButton.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_sendToServerButton.Checked = false;
      this.m_sendToServerButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_sendToServerButton.Description = "";
      this.m_sendToServerButton.DisabledIcon = null;
      this.m_sendToServerButton.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_sendToServerButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
      this.m_sendToServerButton.Icon = null;
      this.m_sendToServerButton.IconMouseDown = null;
      this.m_sendToServerButton.IconMouseOver = null;
      this.m_sendToServerButton.Id = null;
      this.m_sendToServerButton.IgnoreSkin = false;
      this.m_sendToServerButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_sendToServerButton.Location = new System.Drawing.Point(191, 0);
      this.m_sendToServerButton.Name = "m_sendToServerButton";
      this.m_sendToServerButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_sendToServerButton.ShowDialogIndicator = false;
      this.m_sendToServerButton.ShowSettingsIndicator = false;
      this.m_sendToServerButton.Size = new System.Drawing.Size(74, 84);
      this.m_sendToServerButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_sendToServerButton.TabIndex = 6;
      this.m_sendToServerButton.Text = "An B3 senden";
      this.m_sendToServerButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_sendToServerButton.TextAntiAlias = false;
      this.m_sendToServerButton.TextOffset = 0;
      this.m_sendToServerButton.UseOverline = false;
      this.m_sendToServerButton.UseRightLine = false;
      this.m_sendToServerButton.UseVisualStyleBackColor = true;
      this.m_sendToServerButton.Click += new System.EventHandler(this.m_sendToServerButton_Click);
      // 
      // m_finilizeButton
      // 
      this.m_finilizeButton.ActiveTextColor = false;
      this.m_finilizeButton.AdvancedMode = false;
      this.m_finilizeButton.AutoCheck = false;
      this.m_finilizeButton.AutoScaleIcon = false;
      this.m_finilizeButton.BackColor = System.Drawing.Color.Transparent;
      this.m_finilizeButton.BackColorGradient = System.Drawing.Color.White;
      this.m_finilizeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_finilizeButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_finilizeButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_finilizeButton.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_finilizeButton.Checked = false;
      this.m_finilizeButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_finilizeButton.Description = "";
      this.m_finilizeButton.DisabledIcon = null;
      this.m_finilizeButton.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_finilizeButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
      this.m_finilizeButton.Icon = null;
      this.m_finilizeButton.IconMouseDown = null;
      this.m_finilizeButton.IconMouseOver = null;
      this.m_finilizeButton.Id = null;
      this.m_finilizeButton.IgnoreSkin = false;
      this.m_finilizeButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_finilizeButton.Location = new System.Drawing.Point(265, 0);
      this.m_finilizeButton.Name = "m_finilizeButton";
      this.m_finilizeButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_finilizeButton.ShowDialogIndicator = false;
      this.m_finilizeButton.ShowSettingsIndicator = false;
      this.m_finilizeButton.Size = new System.Drawing.Size(74, 84);
      this.m_finilizeButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_finilizeButton.TabIndex = 4;
      this.m_finilizeButton.Text = "Finalisieren";
      this.m_finilizeButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_finilizeButton.TextAntiAlias = false;
      this.m_finilizeButton.TextOffset = 0;
      this.m_finilizeButton.UseOverline = false;
      this.m_finilizeButton.UseRightLine = false;
      this.m_finilizeButton.UseVisualStyleBackColor = true;
      this.m_finilizeButton.Click += new System.EventHandler(this.m_finilizeButton_Click);
      // 
      // m_orderStatusTextBox
      // 
      this.m_orderStatusTextBox.DrawHover = true;
      this.m_orderStatusTextBox.Location = new System.Drawing.Point(118, 12);
      this.m_orderStatusTextBox.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_orderStatusTextBox.Name = "m_orderStatusTextBox";
      this.m_orderStatusTextBox.ReadOnly = true;
      this.m_orderStatusTextBox.Size = new System.Drawing.Size(209, 20);
      this.m_orderStatusTextBox.TabIndex = 7;
      // 
      // m_documentIdTextBox
      // 
      this.m_documentIdTextBox.DrawHover = true;
      this.m_documentIdTextBox.Location = new System.Drawing.Point(118, 38);
      this.m_documentIdTextBox.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_documentIdTextBox.Name = "m_documentIdTextBox";
      this.m_documentIdTextBox.ReadOnly = true;
      this.m_documentIdTextBox.Size = new System.Drawing.Size(209, 20);
      this.m_documentIdTextBox.TabIndex = 8;
      // 
      // m_customerIdTextBox
      // 
      this.m_customerIdTextBox.DrawHover = true;
      this.m_customerIdTextBox.Location = new System.Drawing.Point(118, 64);
      this.m_customerIdTextBox.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_customerIdTextBox.Name = "m_customerIdTextBox";
      this.m_customerIdTextBox.ReadOnly = true;
      this.m_customerIdTextBox.Size = new System.Drawing.Size(209, 20);
      this.m_customerIdTextBox.TabIndex = 10;
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.Location = new System.Drawing.Point(12, 67);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(100, 13);
      this.advancedLabel1.TabIndex = 9;
      this.advancedLabel1.Text = "Kundennummer";
      this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_dateLastModificationTextBox1
      // 
      this.m_dateLastModificationTextBox1.DrawHover = true;
      this.m_dateLastModificationTextBox1.Location = new System.Drawing.Point(118, 90);
      this.m_dateLastModificationTextBox1.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_dateLastModificationTextBox1.Name = "m_dateLastModificationTextBox1";
      this.m_dateLastModificationTextBox1.ReadOnly = true;
      this.m_dateLastModificationTextBox1.Size = new System.Drawing.Size(209, 20);
      this.m_dateLastModificationTextBox1.TabIndex = 12;
      // 
      // advancedLabel4
      // 
      this.advancedLabel4.Location = new System.Drawing.Point(12, 93);
      this.advancedLabel4.Name = "advancedLabel4";
      this.advancedLabel4.Size = new System.Drawing.Size(100, 13);
      this.advancedLabel4.TabIndex = 11;
      this.advancedLabel4.Text = "Datum";
      this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // CysaRoDocumentForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(339, 224);
      this.Controls.Add(this.m_dateLastModificationTextBox1);
      this.Controls.Add(this.advancedLabel4);
      this.Controls.Add(this.m_customerIdTextBox);
      this.Controls.Add(this.advancedLabel1);
      this.Controls.Add(this.m_documentIdTextBox);
      this.Controls.Add(this.m_orderStatusTextBox);
      this.Controls.Add(this.advancedPanel1);
      this.Controls.Add(this.advancedLabel3);
      this.Controls.Add(this.advancedLabel2);
      this.Name = "CysaRoDocumentForm";
      this.Text = "Angebotsanlage";
      this.advancedPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #endregion
  }
}
