/*
 * A dialog that pastes one copied set of front divisions onto many objects. LoadPasteSource
 * supplies the database, the divisions and a preview image. Each edit of the order-number text
 * splits it into numbers, looks the matching objects up in that database and lists them with
 * thumbnails. Apply, or OK when Apply has not run since the last load, gives every listed object
 * its own copy of the divisions, rescaled to its width, and saves it. LoadPasteSource must come
 * before any typing or applying, because the lookup and the writes both read Database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace SanitaryBrowser;

public class ApplyFrontDivisionsForm : Form
{
    /// <summary>
    /// Makes InitializeView a one-time setup, so a second call cannot rebuild the image lists.
    /// </summary>
    private bool m_initialized;

    /// <summary>
    /// Set as soon as ApplyFrontDivisions starts, even if it then returns early, and cleared by
    /// LoadPasteSource; OK reads it so divisions already applied are not written a second time.
    /// </summary>
    private bool m_applied;

    private IContainer components;

    private ImageListView m_listViewObjects;

    private Panel m_panelTopLeft;

    private OrderNumbersTextBox m_richTextBoxOrderNumbers;

    private Label m_labelFeaturesCount;

    private Panel m_panelBottom;

    private AdvancedButton m_buttonCancel;

    private AdvancedButton m_buttonOk;

    private Splitter m_splitterTop;

    private AdvancedButton m_buttonApply;

    private AdvancedLabel m_LabelDivisionInfo;

    private PictureBox m_pictureBoxDivisionsPreview;

    /// <summary>
    /// Set only by LoadPasteSource; used for the order-number lookup, the writes and the properties
    /// dialog.
    /// </summary>
    private IDMDatabaseInfo Database { get; set; }
    /// <summary>
    /// The source divisions; they are cloned for each object, so they are never attached to an
    /// object themselves.
    /// </summary>
    private IDMFrontDivisions FrontDivisionsToPaste { get; set; }

    public ApplyFrontDivisionsForm()
    {
        InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        InitializeView();

        UpdateButtonIcons();
    }

    private void OnSkinChanged(object sender, EventArgs e)
    {
        UpdateButtonIcons();
    }

    private void UpdateButtonIcons()
    {
        m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
        m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        m_buttonApply.Icon = Get.SkinManager.GetIconById("Main\\Apply_to_all_48.ico", 32);
    }

    /// <summary>
    /// An icon that fails to load is ignored so the rest of the setup still runs.
    /// SetThumbnailMode(false) then starts the list empty in large-icon mode.
    /// </summary>
    protected virtual void InitializeView()
    {
        // guard - form was already initialized
        if (m_initialized)
        {
            return;
        }

        // set icon
        try
        {
            base.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
        }
        catch (Exception)
        {
            
        }
        
        InitializeList();

        SetThumbnailMode(false);
        
        m_initialized = true;
    }

    // List
    private void InitializeList()
    {
        m_listViewObjects.ViewMode = ImageListViewMode.LargeIcon;
        m_listViewObjects.LargeImgList = new ImageList();
        // Image sizes are scaled by DPI, so a 180 by 180 thumbnail grows on high-DPI screens.
        m_listViewObjects.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(180, 180)));
        m_listViewObjects.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

        m_listViewObjects.SmallImgList = new ImageList()
        {
            ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100))
        };

        m_listViewObjects.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(40, 40));

        m_listViewObjects.InitStandardImages();

        m_listViewObjects.SetRowHeadersVisibility(false);
    }


    /// <summary>
    /// A null divisions object disables Apply. The label shows the cell count of the first division
    /// in the first group; if any link in that chain is missing, the count is null and the label
    /// ends after the dash.
    /// </summary>
    public void LoadPasteSource(IDMDatabaseInfo idmDatabaseInfo, IDMFrontDivisions frontDivisions, Image fdImage)
    {
        Database = idmDatabaseInfo;
        FrontDivisionsToPaste = frontDivisions;

        m_pictureBoxDivisionsPreview.Image = fdImage;
        m_pictureBoxDivisionsPreview.BackColor = ColorSchema.ObjectsPreviewBackColor;

        m_buttonApply.Enabled = (frontDivisions != null);

        m_LabelDivisionInfo.Text = "Copy Divisions: Front items - " + frontDivisions?.FRONT_GROUP?.FirstOrDefault()?.FRONT_DIVISION?.FirstOrDefault()?.FRONT_CELL?.Count;

        // reset by method call
        m_applied = false;
    }

    /// <summary>
    /// Clears and rebuilds the whole list, with updates suspended while items are added. Each
    /// item's Tag ends up as the IDMObject itself, which ApplyFrontDivisions and the double-click
    /// handler read back.
    /// </summary>
    private void FillObjectsList(List<IDMObject> objects)
    {
        // populate list
        m_listViewObjects.Clear();
        m_listViewObjects.BeginUpdate();

        try
        {
            foreach (IDMObject idmObject in objects)
            {
                var sanitary = new IDMObjectData(idmObject);

                // create sanitary description
                string sanDescription = SanitaryDescriptionHelper.CreateDescription(sanitary);

                // create item
                SanitaryListViewItem idmImageListViewItem = new SanitaryListViewItem(sanDescription, sanitary.ThumbnailFileName, m_listViewObjects.LargeImgList.ImageSize)
                {
                    Tag = sanitary,
                };

                idmImageListViewItem.Tag = idmObject;

                m_listViewObjects.Items.Add(idmImageListViewItem);
            }
        }
        finally
        {
            m_listViewObjects.EndUpdate();
        }

        m_listViewObjects.Refresh();
        m_listViewObjects.ScrollToTop();
    }

    /// <summary>
    /// Uses the feature's own name only when no database info is given, or when the catalog
    /// language matches the user's current language; if the catalog is missing or its language
    /// differs, the variation type name for the feature ID is used instead.
    /// </summary>
    private void FillFeatureItem(ImageListViewItem cameraItem, IDMFeature feature, IDMDatabaseInfo databaseInfo)
    {
        // clear
        cameraItem.SubItems.Clear();

        string featureName = feature.Name;

        if (databaseInfo != null)
        {
            if (databaseInfo.Catalog == null || databaseInfo.Catalog.ISO_Language_ID.ToLower() != IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage))
            {
                featureName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
            }
        }

        cameraItem.Text = feature.FeatureID.ToString();
        cameraItem.Tag = feature;

        cameraItem.SubItems.Add(featureName);
    }

    /// <summary>
    /// In thumbnail mode the small image list is replaced by the large one, so both modes share one
    /// ImageList and grid columns are set up. The other mode empties both image lists and all
    /// items.
    /// </summary>
    public void SetThumbnailMode(bool isLargeIcons)
    {
        if (isLargeIcons)
        {
            // set view mode
            m_listViewObjects.ViewMode = ImageListViewMode.ThumbView;

            // set images
            m_listViewObjects.SmallImgList.Images.Clear();
            m_listViewObjects.SmallImgList = m_listViewObjects.LargeImgList;
            m_listViewObjects.LargeImgList.Images.Clear();

            // configure data grid view columns
            ConfigureColumns();
        }
        else
        {
            // clear images
            m_listViewObjects.LargeImgList.Images.Clear();
            m_listViewObjects.SmallImgList.Images.Clear();

            // clear items
            m_listViewObjects.Items.Clear();

            // set view mode
            m_listViewObjects.ViewMode = ImageListViewMode.LargeIcon;
        }
    }

    /// <summary>
    /// Builds two read-only, auto-sorting columns, with ID placed before Name.
    /// </summary>
    private void ConfigureColumns()
    {
        var nameColumn = new DataGridViewColumn();
        nameColumn.HeaderText = FrameworkStrings.NAME;
        nameColumn.Name = "Name";
        nameColumn.Tag = "Name";

        var idColumn = new DataGridViewColumn();
        idColumn.HeaderText = "ID";
        idColumn.Name = "id";
        idColumn.Tag = "id";

        List<DataGridViewColumn> list = [idColumn, nameColumn];

        foreach (DataGridViewColumn item in list)
        {
            item.ReadOnly = true;
            item.SortMode = DataGridViewColumnSortMode.Automatic;
        }

        m_listViewObjects.SetDataGridViewColumns(list, false);
    }

    /// <summary>
    /// Tries the separators in a fixed order: newline, space, semicolon, then tab. The first that
    /// gives more than one piece wins, and carriage return is tried only if none did. For example,
    /// "A B;C" splits on the space into "A" and "B;C", while "A;B" falls through to the semicolon
    /// and gives "A" and "B".
    /// </summary>
    private string[] SplitText(string text)
    {
        string[] action = text.Split(new char[1]
        {
            '\n'
        });
        if (action.Length <= 1)
        {
            string[] action2 = text.Split(new char[1]
            {
                ' '
            });
            if (action2.Length > action.Length)
            {
                action = action2;
            }
        }

        if (action.Length <= 1)
        {
            string[] action3 = text.Split(new char[1]
            {
                ';'
            });
            if (action3.Length > action.Length)
            {
                action = action3;
            }
        }

        if (action.Length <= 1)
        {
            string[] action4 = text.Split(new char[1]
            {
                '\t'
            });
            if (action4.Length > action.Length)
            {
                action = action4;
            }
        }

        if (action.Length > 1)
        {
            return action;
        }

        string[] action5 = text.Split(new char[1]
        {
            '\r'
        });
        if (action5.Length > action.Length)
        {
            action = action5;
        }

        return action;
    }

    private void OrderNumbersTextChanged(object sender, EventArgs args)
    {
        var orderNumbers = new List<string>();

        var text = m_richTextBoxOrderNumbers.Text;

        // Up to two trailing newlines are removed so a final line break does not add an empty
        // order number.
        if (text.EndsWith("\n")) text = text.Substring(0, text.Length - 1);
        if (text.EndsWith("\n")) text = text.Substring(0, text.Length - 1);
        
        // Each piece is split again, so "A\nB C" first gives "A" and "B C", and the second pass
        // turns "B C" into "B" and "C". Trim also removes any leftover carriage returns.
        foreach (var item in SplitText(text))
        {
            var rows = SplitText(item);

            if (rows.Length != 0)
            {
                foreach (var column in rows)
                {
                    orderNumbers.Add(column.Trim());
                }
            }
            else
            {
                orderNumbers.Add(item.Trim());
            }
        }
        
        // The lookup runs again on every text change, and the list is rebuilt from its result.
        var idmObjects = IdmObjectsEditor.Instance.GetIDMObjectsByOrderNumbers(orderNumbers, Database);

        FillObjectsList(idmObjects);
    }

    private void ApplyButtonClick(object sender, EventArgs e)
    {
        using (new WaitCursor())
        {
            this.ApplyFrontDivisions();
        }
    }

    /// <summary>
    /// Objects are gathered from the list before any are changed, and the list is refilled with the
    /// same objects at the end so their updated thumbnails load.
    /// </summary>
    private void ApplyFrontDivisions()
    {
        m_applied = true; // mark on first click of apply

        if (SanitaryHelpers2.CheckDatabaseWritable(Database))
        {
            return;
        }
        
        // date to apply
        if (FrontDivisionsToPaste == null)
        {
            return;
        }

        List<IDMObject> objects = new();
        foreach (ImageListViewItem item in this.m_listViewObjects.Items)
        {
            objects.Add(item.Tag as IDMObject);
        }

        foreach (IDMObject idmObject in objects)
        {
            // Each object gets its own clone, because the sub-division widths are recalculated for
            // that object's width; the cast to int drops any fraction of the width.
            var frontDivisions = FrontDivisionsToPaste.Clone();
            frontDivisions = IDMFrontDivisionParser.RecalculateSubDivisionWidth(frontDivisions, (int)idmObject.Width);

            idmObject.FrontDivisions = frontDivisions;
            
            // The divisions are saved through the editor and the object control is then told about
            // the change.
            IdmObjectsEditor.Instance.UpdateObjectFrontDivision2(idmObject, Database);
            
            IdmObjectsControl.UpdateObject(idmObject);
        }

        m_listViewObjects.RefreshLoadingImage();

        FillObjectsList(objects);
    }

    /// <summary>
    /// Opens properties for the first selected item only, and does nothing when its Tag is not an
    /// IDMObject.
    /// </summary>
    private void ListViewObjectsDoubleClick(object sender, EventArgs e)
    {
        if (m_listViewObjects.SelectedItems.FirstOrDefault()?.Tag is not IDMObject idmObject)
        {
            return;
        }

        SanitarySelectionHandler.ShowSanitaryProperties(FindForm(), new IDMObjectData(idmObject), new IDMSanitaryDatabase(Database), out var _, false);
    }

    /// <summary>
    /// The OK button's DialogResult closes the dialog after this handler, so changes are applied
    /// only when Apply has not already run since the last load.
    /// </summary>
    private void OkButtonClick(object sender, EventArgs e)
    {
        if (!m_applied) // apply was not clicked yet
        {
            using (new WaitCursor())
            {
                this.ApplyFrontDivisions();
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Controls docked later claim their edges first, so the bottom panel and the top panel take
    /// their space and the object list fills whatever is left.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.m_listViewObjects = new ImageListView();
        this.m_panelTopLeft = new Panel();
        this.m_LabelDivisionInfo = new AdvancedLabel();
        this.m_pictureBoxDivisionsPreview = new PictureBox();
        this.m_richTextBoxOrderNumbers = new OrderNumbersTextBox();
        this.m_labelFeaturesCount = new Label();
        this.m_panelBottom = new Panel();
        this.m_buttonApply = new AdvancedButton();
        this.m_buttonCancel = new AdvancedButton();
        this.m_buttonOk = new AdvancedButton();
        this.m_splitterTop = new Splitter();
        this.m_panelTopLeft.SuspendLayout();
        ((ISupportInitialize)(this.m_pictureBoxDivisionsPreview)).BeginInit();
        this.m_panelBottom.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_listViewObjects
        // 
        this.m_listViewObjects.Alignment = ListViewAlignment.Top;
        this.m_listViewObjects.AllowColumnReorder = false;
        this.m_listViewObjects.AscendingSortedImg = null;
        this.m_listViewObjects.AutoFocusWhileDragItem = false;
        this.m_listViewObjects.BorderStyle = BorderStyle.Fixed3D;
        this.m_listViewObjects.CellSelectionColor = Color.FromArgb(235, 93, 11);
        this.m_listViewObjects.CorruptImg = null;
        this.m_listViewObjects.DescendingSortedImg = null;
        this.m_listViewObjects.Dock = DockStyle.Fill;
        this.m_listViewObjects.EditMode = true;
        this.m_listViewObjects.FullRowSelect = true;
        this.m_listViewObjects.HideSelectionAdvanced = true;
        this.m_listViewObjects.IsLastColumnFill = true;
        this.m_listViewObjects.LabelEdit = false;
        this.m_listViewObjects.LoadingImg = null;
        this.m_listViewObjects.Location = new Point(0, 435);
        this.m_listViewObjects.Margin = new Padding(6);
        this.m_listViewObjects.MultiSelect = true;
        this.m_listViewObjects.NAImg = null;
        this.m_listViewObjects.Name = "m_listViewObjects";
        this.m_listViewObjects.OverrideZoomingOnMouseWheel = false;
        this.m_listViewObjects.RowSelectionColor = Color.FromArgb(235, 235, 235);
        this.m_listViewObjects.ShowItemText = true;
        this.m_listViewObjects.ShowProgressBar = true;
        this.m_listViewObjects.Size = new Size(1761, 754);
        this.m_listViewObjects.SizeImageOfBothMode = new Size(60, 60);
        this.m_listViewObjects.Sorted = SortOrder.Ascending;
        this.m_listViewObjects.SortedColumn = -1;
        this.m_listViewObjects.Sorting = SortOrder.Ascending;
        this.m_listViewObjects.TabIndex = 25;
        this.m_listViewObjects.ViewMode = ImageListViewMode.LargeIcon;
        this.m_listViewObjects.DoubleClick += new EventHandler(this.ListViewObjectsDoubleClick);
        // 
        // m_panelTopLeft
        // 
        this.m_panelTopLeft.Controls.Add(this.m_LabelDivisionInfo);
        this.m_panelTopLeft.Controls.Add(this.m_pictureBoxDivisionsPreview);
        this.m_panelTopLeft.Controls.Add(this.m_richTextBoxOrderNumbers);
        this.m_panelTopLeft.Controls.Add(this.m_labelFeaturesCount);
        this.m_panelTopLeft.Dock = DockStyle.Top;
        this.m_panelTopLeft.Location = new Point(0, 0);
        this.m_panelTopLeft.Name = "m_panelTopLeft";
        this.m_panelTopLeft.Size = new Size(1761, 430);
        this.m_panelTopLeft.TabIndex = 24;
        // 
        // m_LabelDivisionInfo
        // 
        this.m_LabelDivisionInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.m_LabelDivisionInfo.BackColor = Color.Transparent;
        this.m_LabelDivisionInfo.Location = new Point(1307, 10);
        this.m_LabelDivisionInfo.Margin = new Padding(6, 0, 6, 0);
        this.m_LabelDivisionInfo.Name = "m_LabelDivisionInfo";
        this.m_LabelDivisionInfo.Size = new Size(441, 40);
        this.m_LabelDivisionInfo.TabIndex = 130;
        this.m_LabelDivisionInfo.Text = "Divisions Info";
        this.m_LabelDivisionInfo.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // m_pictureBoxDivisionsPreview
        // 
        this.m_pictureBoxDivisionsPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        this.m_pictureBoxDivisionsPreview.BorderStyle = BorderStyle.FixedSingle;
        this.m_pictureBoxDivisionsPreview.Cursor = Cursors.Hand;
        this.m_pictureBoxDivisionsPreview.Location = new Point(1312, 60);
        this.m_pictureBoxDivisionsPreview.Margin = new Padding(4);
        this.m_pictureBoxDivisionsPreview.Name = "m_pictureBoxDivisionsPreview";
        this.m_pictureBoxDivisionsPreview.Size = new Size(436, 360);
        this.m_pictureBoxDivisionsPreview.SizeMode = PictureBoxSizeMode.Zoom;
        this.m_pictureBoxDivisionsPreview.TabIndex = 129;
        this.m_pictureBoxDivisionsPreview.TabStop = false;
        // 
        // m_richTextBoxOrderNumbers
        // 
        this.m_richTextBoxOrderNumbers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.m_richTextBoxOrderNumbers.Font = new Font("Microsoft Sans Serif", 10.125F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.m_richTextBoxOrderNumbers.Location = new Point(12, 60);
        this.m_richTextBoxOrderNumbers.Name = "m_richTextBoxOrderNumbers";
        this.m_richTextBoxOrderNumbers.Size = new Size(1278, 360);
        this.m_richTextBoxOrderNumbers.TabIndex = 1;
        this.m_richTextBoxOrderNumbers.Text = "";
        this.m_richTextBoxOrderNumbers.TextChanged += new EventHandler(this.OrderNumbersTextChanged);
        // 
        // m_labelFeaturesCount
        // 
        this.m_labelFeaturesCount.AutoSize = true;
        this.m_labelFeaturesCount.Location = new Point(27, 18);
        this.m_labelFeaturesCount.Name = "m_labelFeaturesCount";
        this.m_labelFeaturesCount.Size = new Size(226, 25);
        this.m_labelFeaturesCount.TabIndex = 0;
        this.m_labelFeaturesCount.Text = "Object Order Numbers";
        // 
        // m_panelBottom
        // 
        this.m_panelBottom.Controls.Add(this.m_buttonApply);
        this.m_panelBottom.Controls.Add(this.m_buttonCancel);
        this.m_panelBottom.Controls.Add(this.m_buttonOk);
        this.m_panelBottom.Dock = DockStyle.Bottom;
        this.m_panelBottom.Location = new Point(0, 1189);
        this.m_panelBottom.Margin = new Padding(6);
        this.m_panelBottom.Name = "m_panelBottom";
        this.m_panelBottom.Size = new Size(1761, 138);
        this.m_panelBottom.TabIndex = 23;
        // 
        // m_buttonApply
        // 
        this.m_buttonApply.ActiveTextColor = false;
        this.m_buttonApply.AdvancedMode = false;
        this.m_buttonApply.AutoCheck = false;
        this.m_buttonApply.AutoScaleIcon = false;
        this.m_buttonApply.BackColor = Color.Transparent;
        this.m_buttonApply.BackColorGradient = Color.White;
        this.m_buttonApply.BackgroundImageLayout = ImageLayout.Stretch;
        this.m_buttonApply.BorderStyleLeft = BorderStyles.None;
        this.m_buttonApply.BorderStyleRight = BorderStyles.None;
        this.m_buttonApply.BottomColorGradient = Color.Empty;
        this.m_buttonApply.Checked = false;
        this.m_buttonApply.DarkShadeColor = Color.FromArgb(168, 155, 140);
        this.m_buttonApply.Description = "";
        this.m_buttonApply.DisabledIcon = null;
        this.m_buttonApply.Dock = DockStyle.Right;
        this.m_buttonApply.ForeColorGradient = Color.FromArgb(168, 155, 140);
        this.m_buttonApply.Icon = null;
        this.m_buttonApply.IconMouseDown = null;
        this.m_buttonApply.IconMouseOver = null;
        this.m_buttonApply.Id = null;
        this.m_buttonApply.IgnoreSkin = false;
        this.m_buttonApply.ImageAlign = ContentAlignment.MiddleLeft;
        this.m_buttonApply.Location = new Point(1277, 0);
        this.m_buttonApply.Margin = new Padding(6);
        this.m_buttonApply.Name = "m_buttonApply";
        this.m_buttonApply.OneLine = false;
        this.m_buttonApply.Orientation = Orientation.Horizontal;
        this.m_buttonApply.ShowDialogIndicator = false;
        this.m_buttonApply.ShowMenuIndicator = false;
        this.m_buttonApply.ShowSettingsIndicator = false;
        this.m_buttonApply.Size = new Size(196, 138);
        this.m_buttonApply.Style = ButtonStyles.Normal;
        this.m_buttonApply.TabIndex = 7;
        this.m_buttonApply.Text = "Apply";
        this.m_buttonApply.TextAlign = ContentAlignment.BottomCenter;
        this.m_buttonApply.TextAntiAlias = false;
        this.m_buttonApply.TextOffset = 0;
        this.m_buttonApply.UseOverline = false;
        this.m_buttonApply.UseRightLine = false;
        this.m_buttonApply.UseVisualStyleBackColor = false;
        this.m_buttonApply.Click += new EventHandler(this.ApplyButtonClick);
        // 
        // m_buttonCancel
        // 
        this.m_buttonCancel.ActiveTextColor = false;
        this.m_buttonCancel.AdvancedMode = false;
        this.m_buttonCancel.AutoCheck = false;
        this.m_buttonCancel.AutoScaleIcon = false;
        this.m_buttonCancel.BackColor = Color.Transparent;
        this.m_buttonCancel.BackColorGradient = Color.White;
        this.m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
        this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
        this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
        this.m_buttonCancel.BottomColorGradient = Color.Empty;
        this.m_buttonCancel.Checked = false;
        this.m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
        this.m_buttonCancel.Description = "";
        this.m_buttonCancel.DialogResult = DialogResult.Cancel;
        this.m_buttonCancel.DisabledIcon = null;
        this.m_buttonCancel.Dock = DockStyle.Right;
        this.m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
        this.m_buttonCancel.Icon = null;
        this.m_buttonCancel.IconMouseDown = null;
        this.m_buttonCancel.IconMouseOver = null;
        this.m_buttonCancel.Id = null;
        this.m_buttonCancel.IgnoreSkin = false;
        this.m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
        this.m_buttonCancel.Location = new Point(1473, 0);
        this.m_buttonCancel.Margin = new Padding(6);
        this.m_buttonCancel.Name = "m_buttonCancel";
        this.m_buttonCancel.OneLine = false;
        this.m_buttonCancel.Orientation = Orientation.Horizontal;
        this.m_buttonCancel.ShowDialogIndicator = false;
        this.m_buttonCancel.ShowMenuIndicator = false;
        this.m_buttonCancel.ShowSettingsIndicator = false;
        this.m_buttonCancel.Size = new Size(144, 138);
        this.m_buttonCancel.Style = ButtonStyles.Normal;
        this.m_buttonCancel.TabIndex = 6;
        this.m_buttonCancel.Text = "Cancel";
        this.m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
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
        this.m_buttonOk.BackColor = Color.Transparent;
        this.m_buttonOk.BackColorGradient = Color.White;
        this.m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
        this.m_buttonOk.BorderStyleLeft = BorderStyles.None;
        this.m_buttonOk.BorderStyleRight = BorderStyles.None;
        this.m_buttonOk.BottomColorGradient = Color.Empty;
        this.m_buttonOk.Checked = false;
        this.m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
        this.m_buttonOk.Description = "";
        this.m_buttonOk.DialogResult = DialogResult.OK;
        this.m_buttonOk.DisabledIcon = null;
        this.m_buttonOk.Dock = DockStyle.Right;
        this.m_buttonOk.ForeColorGradient = Color.FromArgb(168, 155, 140);
        this.m_buttonOk.Icon = null;
        this.m_buttonOk.IconMouseDown = null;
        this.m_buttonOk.IconMouseOver = null;
        this.m_buttonOk.Id = null;
        this.m_buttonOk.IgnoreSkin = false;
        this.m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
        this.m_buttonOk.Location = new Point(1617, 0);
        this.m_buttonOk.Margin = new Padding(6);
        this.m_buttonOk.Name = "m_buttonOk";
        this.m_buttonOk.OneLine = false;
        this.m_buttonOk.Orientation = Orientation.Horizontal;
        this.m_buttonOk.ShowDialogIndicator = false;
        this.m_buttonOk.ShowMenuIndicator = false;
        this.m_buttonOk.ShowSettingsIndicator = false;
        this.m_buttonOk.Size = new Size(144, 138);
        this.m_buttonOk.Style = ButtonStyles.Normal;
        this.m_buttonOk.TabIndex = 5;
        this.m_buttonOk.Text = "OK";
        this.m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
        this.m_buttonOk.TextAntiAlias = false;
        this.m_buttonOk.TextOffset = 0;
        this.m_buttonOk.UseOverline = false;
        this.m_buttonOk.UseRightLine = false;
        this.m_buttonOk.UseVisualStyleBackColor = false;
        this.m_buttonOk.Click += new EventHandler(this.OkButtonClick);
        // 
        // m_splitterTop
        // 
        this.m_splitterTop.BackColor = SystemColors.ControlDark;
        this.m_splitterTop.Dock = DockStyle.Top;
        this.m_splitterTop.Location = new Point(0, 430);
        this.m_splitterTop.Name = "m_splitterTop";
        this.m_splitterTop.Size = new Size(1761, 5);
        this.m_splitterTop.TabIndex = 26;
        this.m_splitterTop.TabStop = false;
        // 
        // ApplyFrontDivisionsForm
        // 
        this.AutoScaleDimensions = new SizeF(12F, 25F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(1761, 1327);
        this.Controls.Add(this.m_listViewObjects);
        this.Controls.Add(this.m_splitterTop);
        this.Controls.Add(this.m_panelTopLeft);
        this.Controls.Add(this.m_panelBottom);
        this.Name = "IDMApplyFrontDivisionsToObjectsForm";
        this.Text = "Apply FrontDivisions To Objects";
        this.m_panelTopLeft.ResumeLayout(false);
        this.m_panelTopLeft.PerformLayout();
        ((ISupportInitialize)(this.m_pictureBoxDivisionsPreview)).EndInit();
        this.m_panelBottom.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
