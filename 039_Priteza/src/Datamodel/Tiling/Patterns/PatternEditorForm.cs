/*
 * Runs a Windows Forms editor in which the user places rectangular pattern elements built from
 * size templates, groups them into one main group, makes two offset copies of it and then fills
 * the drawing area with shapes. The form owns a TemplateManager that feeds the template list box,
 * and a PatternManager whose Shapes list is drawn, hit-tested, dragged and band-selected by the
 * mouse handlers. Work runs in two stages kept in m_programState. In stage 0 shapes are added,
 * moved, rotated and grouped. Step 1 groups everything into Shapes[0], appends two copies and
 * switches to stage 1, where snap tables, fill, save and group properties apply. Many handlers
 * rely on positions in Shapes: 0 is the main group, 1 and 2 are its copies, and 3 onward is the
 * fill made by step 2.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.ComponentModel;
using Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Tiling.Patterns
{

	public class PatternEditorForm : Form
	{
		#region Properties
		/// <summary>
		/// Top-left corner of the frame kept in bRect; MainForm_Resize and OnMainForm_Activated
		/// rebuild the frame from it and bRectOffset.
		/// </summary>
		private Point bRectPos = new Point(100, 100);
		/// <summary>
		/// Static, so every instance of the form shares one frame, and other classes can read it
		/// through the public bRect property without holding a form.
		/// </summary>
		private static Rectangle s_bRect;
		/// <summary>
		/// Holds 0 or 1. Only the ProgramState setter writes it, and the context menu reads it to
		/// hide editing commands in stage 1.
		/// </summary>
		private int m_programState;
		TemplateManager m_templateManager = new TemplateManager();
		/// <summary>
		/// Subtracted from the form's outer size to get the frame size, with a further 170 taken
		/// from the width. For example, a form 900 wide and 600 high gives a frame at (100,100)
		/// sized 530 by 400.
		/// </summary>
		Size bRectOffset = new Size(200, 200);

		/// <summary>
		/// Write-only setter that switches the stage together with the enabled state of the
		/// controls tied to it; any value other than 1 means stage 0. Stage 1 locks the add-shape
		/// button and the template list and unlocks Save, GenerateSnapTable and Step2. Clear Fill
		/// is disabled in both branches because only OnLabelStep2_Click turns it on.
		/// </summary>
		private int ProgramState
		{
			set
			{
				if (value == 1) // generate GST stage
				{
					m_programState = 1;
					m_labelStep2.Enabled = true;
					m_labelClearFill.Enabled = false;
					m_menuItemSave.Enabled = true;
					m_menuItemGenerateSnapTable.Enabled = true;
					m_buttonAddShape.Enabled = false;
					m_listBoxTemplates.Enabled = false;
				}
				else
				{
					m_programState = 0;
					m_labelStep2.Enabled = false;
					m_labelClearFill.Enabled = false;
					m_menuItemSave.Enabled = false;
					m_menuItemGenerateSnapTable.Enabled = false;
					m_buttonAddShape.Enabled = true;
					m_listBoxTemplates.Enabled = true;
				}
			}
		}
		public static Rectangle bRect
		{
			set { s_bRect = value; }
			get { return s_bRect; }
		}
		/// <summary>
		/// Returns whatever the field holds at the time of the call. New and the group property
		/// dialog assign a fresh manager, so a reference taken earlier goes on pointing at the old
		/// one.
		/// </summary>
		public TemplateManager TemplateManager { get { return m_templateManager; } }
		#endregion
		#region Controls
		private System.Windows.Forms.MainMenu m_mainMenu;
		private System.Windows.Forms.Panel m_panelFunctional;
		private System.Windows.Forms.GroupBox m_groupBoxShapeOp;
		private System.Windows.Forms.GroupBox m_groupBoxCreateTemplate;
		private System.Windows.Forms.GroupBox m_groupBoxSteps;
		private System.Windows.Forms.Button m_buttonAddShape;
		private System.Windows.Forms.ListBox m_listBoxTemplates;
		private System.Windows.Forms.Button m_buttonAddTemplate;
		private System.Windows.Forms.TextBox m_textBoxHeight;
		private System.Windows.Forms.TextBox m_textBoxWidth;
		private System.Windows.Forms.Label m_labelNewFigure;
		private System.Windows.Forms.Label m_labelStep1;
		private System.Windows.Forms.Label m_labelStep2;
		private System.Windows.Forms.Label m_labelClearFill;
		private System.Windows.Forms.Label shapeCount;
		private System.Windows.Forms.ContextMenu m_contextMenu;
		private System.Windows.Forms.MenuItem m_menuMain;
		private System.Windows.Forms.MenuItem m_menuItemGenerateSnapTable;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem m_menuItemSave;
		private System.Windows.Forms.MenuItem m_menuItemLoad;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem m_menuItemQuit;
		private System.Windows.Forms.MenuItem m_menuOptions;
		private System.Windows.Forms.MenuItem m_menuItemShowMagnets;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem m_menuItemViewShapeST;
		private System.Windows.Forms.MenuItem m_menuItemViewGroupST;
		private System.Windows.Forms.MenuItem menuItem12;
		private MenuItem m_meniItemDelete;
		private MenuItem m_meniItemGrouping;
		private MenuItem m_meniItemGroupPattern;
		private MenuItem m_meniItemUngroupPattern;
		private MenuItem popUpCopy;
		private MenuItem m_meniItemChangeAngle;
		private MenuItem m_meniItemAngle0;
		private MenuItem m_meniItemAngle90;
		private MenuItem m_meniItemAngle180;
		private MenuItem m_meniItemAngle270;
		private MenuItem m_meniItemProperties;
		private System.Windows.Forms.OpenFileDialog m_openFileDialog;
		private System.Windows.Forms.SaveFileDialog m_saveFileDialog;
		private GroupBox groupBox2;
		private System.ComponentModel.IContainer components;
		#endregion

		/// <summary>
		/// Created in the constructor and replaced by a fresh instance when a file is loaded.
		/// </summary>
		private PatternManager m_manager;
		/// <summary>
		/// Point of the last mouse press, for any button. MainForm_MouseUp uses it as the start
		/// corner of band selection.
		/// </summary>
		private Point m_mouseDwnCoordinate;

		public PatternEditorForm()
		{
			InitializeComponent();
			// Controls are built first, then the manager is given this form.
			m_manager = new PatternManager(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer
		/// <summary>
		/// Builds the layout. A 176-pixel panel anchored to the right holds the template list, the
		/// add buttons and the step labels, and the form surface to its left is the drawing area.
		/// Save and GenerateSnapTable start disabled until stage 1, the list box double click
		/// reuses the add-shape handler, both snap-table view items share one click handler, and
		/// context menu items start hidden until OnContextMenu_Popup shows them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.m_menuMain = new System.Windows.Forms.MenuItem();
			this.m_menuItemGenerateSnapTable = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.m_menuItemSave = new System.Windows.Forms.MenuItem();
			this.m_menuItemLoad = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.m_menuItemQuit = new System.Windows.Forms.MenuItem();
			this.m_menuOptions = new System.Windows.Forms.MenuItem();
			this.m_menuItemShowMagnets = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.m_menuItemViewShapeST = new System.Windows.Forms.MenuItem();
			this.m_menuItemViewGroupST = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.m_panelFunctional = new System.Windows.Forms.Panel();
			this.m_groupBoxShapeOp = new System.Windows.Forms.GroupBox();
			this.m_buttonAddShape = new System.Windows.Forms.Button();
			this.m_listBoxTemplates = new System.Windows.Forms.ListBox();
			this.m_groupBoxCreateTemplate = new System.Windows.Forms.GroupBox();
			this.m_buttonAddTemplate = new System.Windows.Forms.Button();
			this.m_textBoxHeight = new System.Windows.Forms.TextBox();
			this.m_textBoxWidth = new System.Windows.Forms.TextBox();
			this.m_groupBoxSteps = new System.Windows.Forms.GroupBox();
			this.m_labelNewFigure = new System.Windows.Forms.Label();
			this.m_labelStep1 = new System.Windows.Forms.Label();
			this.m_labelStep2 = new System.Windows.Forms.Label();
			this.m_labelClearFill = new System.Windows.Forms.Label();
			this.shapeCount = new System.Windows.Forms.Label();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_meniItemDelete = new System.Windows.Forms.MenuItem();
			this.m_meniItemGrouping = new System.Windows.Forms.MenuItem();
			this.m_meniItemGroupPattern = new System.Windows.Forms.MenuItem();
			this.m_meniItemUngroupPattern = new System.Windows.Forms.MenuItem();
			this.popUpCopy = new System.Windows.Forms.MenuItem();
			this.m_meniItemChangeAngle = new System.Windows.Forms.MenuItem();
			this.m_meniItemAngle0 = new System.Windows.Forms.MenuItem();
			this.m_meniItemAngle90 = new System.Windows.Forms.MenuItem();
			this.m_meniItemAngle180 = new System.Windows.Forms.MenuItem();
			this.m_meniItemAngle270 = new System.Windows.Forms.MenuItem();
			this.m_meniItemProperties = new System.Windows.Forms.MenuItem();
			this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_panelFunctional.SuspendLayout();
			this.m_groupBoxShapeOp.SuspendLayout();
			this.m_groupBoxCreateTemplate.SuspendLayout();
			this.m_groupBoxSteps.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_mainMenu
			// 
			this.m_mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuMain,
            this.m_menuOptions});
			// 
			// m_menuMain
			// 
			this.m_menuMain.Index = 0;
			this.m_menuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuItemGenerateSnapTable,
            this.menuItem6,
            this.m_menuItemSave,
            this.m_menuItemLoad,
            this.menuItem1,
            this.m_menuItemQuit});
			this.m_menuMain.Text = "Menu";
			// 
			// m_menuItemGenerateSnapTable
			// 
			this.m_menuItemGenerateSnapTable.Enabled = false;
			this.m_menuItemGenerateSnapTable.Index = 0;
			this.m_menuItemGenerateSnapTable.Text = "GenerateSnapTable";
			this.m_menuItemGenerateSnapTable.Click += new System.EventHandler(this.OnMenuItemGenerateSnapTable_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "-";
			// 
			// m_menuItemSave
			// 
			this.m_menuItemSave.Enabled = false;
			this.m_menuItemSave.Index = 2;
			this.m_menuItemSave.Text = "Save";
			this.m_menuItemSave.Click += new System.EventHandler(this.OnMenuItemSave_Click);
			// 
			// m_menuItemLoad
			// 
			this.m_menuItemLoad.Index = 3;
			this.m_menuItemLoad.Text = "Load";
			this.m_menuItemLoad.Click += new System.EventHandler(this.OnMenuItemLoad_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Text = "-";
			// 
			// m_menuItemQuit
			// 
			this.m_menuItemQuit.Index = 5;
			this.m_menuItemQuit.Text = "Quit";
			this.m_menuItemQuit.Click += new System.EventHandler(this.OnMenuItemQuit_Click);
			// 
			// m_menuOptions
			// 
			this.m_menuOptions.Index = 1;
			this.m_menuOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuItemShowMagnets,
            this.menuItem9,
            this.m_menuItemViewShapeST,
            this.m_menuItemViewGroupST,
            this.menuItem12});
			this.m_menuOptions.Text = "Options";
			// 
			// m_menuItemShowMagnets
			// 
			this.m_menuItemShowMagnets.Checked = true;
			this.m_menuItemShowMagnets.Index = 0;
			this.m_menuItemShowMagnets.Text = "Show Magnets";
			this.m_menuItemShowMagnets.Click += new System.EventHandler(this.OnMenuItemShowMagnets_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "-";
			// 
			// m_menuItemViewShapeST
			// 
			this.m_menuItemViewShapeST.Checked = true;
			this.m_menuItemViewShapeST.Index = 2;
			this.m_menuItemViewShapeST.Text = "View ShapeST";
			this.m_menuItemViewShapeST.Click += new System.EventHandler(this.SnapTableMenuItem_Click_1);
			// 
			// m_menuItemViewGroupST
			// 
			this.m_menuItemViewGroupST.Index = 3;
			this.m_menuItemViewGroupST.Text = "View GroupsST";
			this.m_menuItemViewGroupST.Click += new System.EventHandler(this.SnapTableMenuItem_Click_1);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 4;
			this.menuItem12.Text = "-";
			// 
			// m_panelFunctional
			// 
			this.m_panelFunctional.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_panelFunctional.Controls.Add(this.m_groupBoxShapeOp);
			this.m_panelFunctional.Controls.Add(this.m_listBoxTemplates);
			this.m_panelFunctional.Controls.Add(this.m_groupBoxCreateTemplate);
			this.m_panelFunctional.Controls.Add(this.m_groupBoxSteps);
			this.m_panelFunctional.Location = new System.Drawing.Point(536, 0);
			this.m_panelFunctional.Name = "m_panelFunctional";
			this.m_panelFunctional.Size = new System.Drawing.Size(176, 513);
			this.m_panelFunctional.TabIndex = 0;
			// 
			// m_groupBoxShapeOp
			// 
			this.m_groupBoxShapeOp.Controls.Add(this.m_buttonAddShape);
			this.m_groupBoxShapeOp.Location = new System.Drawing.Point(0, 160);
			this.m_groupBoxShapeOp.Name = "m_groupBoxShapeOp";
			this.m_groupBoxShapeOp.Size = new System.Drawing.Size(176, 48);
			this.m_groupBoxShapeOp.TabIndex = 1;
			this.m_groupBoxShapeOp.TabStop = false;
			// 
			// m_buttonAddShape
			// 
			this.m_buttonAddShape.Location = new System.Drawing.Point(40, 16);
			this.m_buttonAddShape.Name = "m_buttonAddShape";
			this.m_buttonAddShape.Size = new System.Drawing.Size(88, 24);
			this.m_buttonAddShape.TabIndex = 0;
			this.m_buttonAddShape.Text = "Add shape";
			this.m_buttonAddShape.Click += new System.EventHandler(this.OnButtonAddShape_Click);
			// 
			// m_listBoxTemplates
			// 
			this.m_listBoxTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_listBoxTemplates.Location = new System.Drawing.Point(0, 8);
			this.m_listBoxTemplates.Name = "m_listBoxTemplates";
			this.m_listBoxTemplates.Size = new System.Drawing.Size(176, 160);
			this.m_listBoxTemplates.TabIndex = 0;
			this.m_listBoxTemplates.DoubleClick += new System.EventHandler(this.OnButtonAddShape_Click);
			// 
			// m_groupBoxCreateTemplate
			// 
			this.m_groupBoxCreateTemplate.Controls.Add(this.m_buttonAddTemplate);
			this.m_groupBoxCreateTemplate.Controls.Add(this.m_textBoxHeight);
			this.m_groupBoxCreateTemplate.Controls.Add(this.m_textBoxWidth);
			this.m_groupBoxCreateTemplate.Location = new System.Drawing.Point(0, 216);
			this.m_groupBoxCreateTemplate.Name = "m_groupBoxCreateTemplate";
			this.m_groupBoxCreateTemplate.Size = new System.Drawing.Size(176, 64);
			this.m_groupBoxCreateTemplate.TabIndex = 2;
			this.m_groupBoxCreateTemplate.TabStop = false;
			this.m_groupBoxCreateTemplate.Text = "Create Template";
			// 
			// m_buttonAddTemplate
			// 
			this.m_buttonAddTemplate.Location = new System.Drawing.Point(120, 32);
			this.m_buttonAddTemplate.Name = "m_buttonAddTemplate";
			this.m_buttonAddTemplate.Size = new System.Drawing.Size(48, 24);
			this.m_buttonAddTemplate.TabIndex = 2;
			this.m_buttonAddTemplate.Text = "Add";
			this.m_buttonAddTemplate.Click += new System.EventHandler(this.OnButtonAddTemplate_Click);
			// 
			// m_textBoxHeight
			// 
			this.m_textBoxHeight.Location = new System.Drawing.Point(8, 40);
			this.m_textBoxHeight.Name = "m_textBoxHeight";
			this.m_textBoxHeight.Size = new System.Drawing.Size(64, 20);
			this.m_textBoxHeight.TabIndex = 1;
			this.m_textBoxHeight.Text = "20";
			this.m_textBoxHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// m_textBoxWidth
			// 
			this.m_textBoxWidth.Location = new System.Drawing.Point(8, 16);
			this.m_textBoxWidth.Name = "m_textBoxWidth";
			this.m_textBoxWidth.Size = new System.Drawing.Size(64, 20);
			this.m_textBoxWidth.TabIndex = 0;
			this.m_textBoxWidth.Text = "20";
			this.m_textBoxWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// m_groupBoxSteps
			// 
			this.m_groupBoxSteps.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
			this.m_groupBoxSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_groupBoxSteps.Controls.Add(this.m_labelNewFigure);
			this.m_groupBoxSteps.Controls.Add(this.m_labelStep1);
			this.m_groupBoxSteps.Controls.Add(this.m_labelStep2);
			this.m_groupBoxSteps.Controls.Add(this.m_labelClearFill);
			this.m_groupBoxSteps.Controls.Add(this.shapeCount);
			this.m_groupBoxSteps.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_groupBoxSteps.Location = new System.Drawing.Point(0, 288);
			this.m_groupBoxSteps.Name = "m_groupBoxSteps";
			this.m_groupBoxSteps.Size = new System.Drawing.Size(176, 152);
			this.m_groupBoxSteps.TabIndex = 3;
			this.m_groupBoxSteps.TabStop = false;
			this.m_groupBoxSteps.Text = "Steps";
			// 
			// m_labelNewFigure
			// 
			this.m_labelNewFigure.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_labelNewFigure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_labelNewFigure.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelNewFigure.Location = new System.Drawing.Point(8, 16);
			this.m_labelNewFigure.Name = "m_labelNewFigure";
			this.m_labelNewFigure.Size = new System.Drawing.Size(144, 16);
			this.m_labelNewFigure.TabIndex = 0;
			this.m_labelNewFigure.Text = "New";
			this.m_labelNewFigure.Click += new System.EventHandler(this.OnLabelNewFigure_Click);
			this.m_labelNewFigure.MouseEnter += new System.EventHandler(this.OnLabelStep_MouseEnter);
			this.m_labelNewFigure.MouseLeave += new System.EventHandler(this.OnLabelStep_MouseLeave);
			// 
			// m_labelStep1
			// 
			this.m_labelStep1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_labelStep1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_labelStep1.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelStep1.Location = new System.Drawing.Point(8, 40);
			this.m_labelStep1.Name = "m_labelStep1";
			this.m_labelStep1.Size = new System.Drawing.Size(152, 16);
			this.m_labelStep1.TabIndex = 1;
			this.m_labelStep1.Text = "Step1 - Draw PatternElement ";
            this.m_labelStep1.Click += new System.EventHandler(this.OnLabelStep1_Click);
			this.m_labelStep1.MouseEnter += new System.EventHandler(this.OnLabelStep_MouseEnter);
			this.m_labelStep1.MouseLeave += new System.EventHandler(this.OnLabelStep_MouseLeave);
			// 
			// m_labelStep2
			// 
			this.m_labelStep2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_labelStep2.Enabled = false;
			this.m_labelStep2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_labelStep2.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelStep2.Location = new System.Drawing.Point(8, 64);
			this.m_labelStep2.Name = "m_labelStep2";
			this.m_labelStep2.Size = new System.Drawing.Size(144, 16);
			this.m_labelStep2.TabIndex = 2;
			this.m_labelStep2.Text = "Step2 - Fill";
			this.m_labelStep2.Click += new System.EventHandler(this.OnLabelStep2_Click);
			this.m_labelStep2.MouseEnter += new System.EventHandler(this.OnLabelStep_MouseEnter);
			this.m_labelStep2.MouseLeave += new System.EventHandler(this.OnLabelStep_MouseLeave);
			// 
			// m_labelClearFill
			// 
			this.m_labelClearFill.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_labelClearFill.Enabled = false;
			this.m_labelClearFill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_labelClearFill.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelClearFill.Location = new System.Drawing.Point(8, 96);
			this.m_labelClearFill.Name = "m_labelClearFill";
			this.m_labelClearFill.Size = new System.Drawing.Size(120, 16);
			this.m_labelClearFill.TabIndex = 3;
			this.m_labelClearFill.Text = "Clear Fill";
			this.m_labelClearFill.Click += new System.EventHandler(this.OnClearFill_Click);
			this.m_labelClearFill.MouseEnter += new System.EventHandler(this.OnLabelStep_MouseEnter);
			this.m_labelClearFill.MouseLeave += new System.EventHandler(this.OnLabelStep_MouseLeave);
			// 
			// shapeCount
			// 
			this.shapeCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.shapeCount.Cursor = System.Windows.Forms.Cursors.Hand;
			this.shapeCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.shapeCount.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.shapeCount.Location = new System.Drawing.Point(8, 128);
			this.shapeCount.Name = "shapeCount";
			this.shapeCount.Size = new System.Drawing.Size(160, 16);
			this.shapeCount.TabIndex = 4;
			this.shapeCount.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_meniItemDelete,
            this.m_meniItemGrouping,
            this.popUpCopy,
            this.m_meniItemChangeAngle,
            this.m_meniItemProperties});
			this.m_contextMenu.Popup += new System.EventHandler(this.OnContextMenu_Popup);
			// 
			// m_meniItemDelete
			// 
			this.m_meniItemDelete.Index = 0;
			this.m_meniItemDelete.Text = "Delete";
			this.m_meniItemDelete.Visible = false;
			this.m_meniItemDelete.Click += new System.EventHandler(this.popUpDelete_Click);
			// 
			// m_meniItemGrouping
			// 
			this.m_meniItemGrouping.Index = 1;
			this.m_meniItemGrouping.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_meniItemGroupPattern,
            this.m_meniItemUngroupPattern});
			this.m_meniItemGrouping.Text = "Grouping";
			this.m_meniItemGrouping.Visible = false;
			// 
			// m_meniItemGroupPattern
			// 
			this.m_meniItemGroupPattern.Index = 0;
			this.m_meniItemGroupPattern.Text = "PatternGroup";
			this.m_meniItemGroupPattern.Click += new System.EventHandler(this.popUpGroup_Click);
			// 
			// m_meniItemUngroupPattern
			// 
			this.m_meniItemUngroupPattern.Index = 1;
			this.m_meniItemUngroupPattern.Text = "Ungroup";
			this.m_meniItemUngroupPattern.Click += new System.EventHandler(this.OnMenuItemUngroupPattern_Click);
			// 
			// popUpCopy
			// 
			this.popUpCopy.Index = 2;
			this.popUpCopy.Text = "Copy";
			this.popUpCopy.Visible = false;
			this.popUpCopy.Click += new System.EventHandler(this.popUpCopy_Click);
			// 
			// m_meniItemChangeAngle
			// 
			this.m_meniItemChangeAngle.Index = 3;
			this.m_meniItemChangeAngle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_meniItemAngle0,
            this.m_meniItemAngle90,
            this.m_meniItemAngle180,
            this.m_meniItemAngle270});
			this.m_meniItemChangeAngle.Text = "Angle";
			this.m_meniItemChangeAngle.Popup += new System.EventHandler(this.ChangeAngle_Popup);
			// 
			// m_meniItemAngle0
			// 
			this.m_meniItemAngle0.Checked = true;
			this.m_meniItemAngle0.Index = 0;
			this.m_meniItemAngle0.RadioCheck = true;
			this.m_meniItemAngle0.Text = "0";
			this.m_meniItemAngle0.Click += new System.EventHandler(this.OnMenuItemAngle_A0_Click);
			// 
			// m_meniItemAngle90
			// 
			this.m_meniItemAngle90.Index = 1;
			this.m_meniItemAngle90.RadioCheck = true;
			this.m_meniItemAngle90.Text = "90";
			this.m_meniItemAngle90.Click += new System.EventHandler(this.OnMenuItemAngle_A90_Click);
			// 
			// m_meniItemAngle180
			// 
			this.m_meniItemAngle180.Index = 2;
			this.m_meniItemAngle180.RadioCheck = true;
			this.m_meniItemAngle180.Text = "180";
			this.m_meniItemAngle180.Click += new System.EventHandler(this.OnMenuItemAngle_A180_Click);
			// 
			// m_meniItemAngle270
			// 
			this.m_meniItemAngle270.Index = 3;
			this.m_meniItemAngle270.RadioCheck = true;
			this.m_meniItemAngle270.Text = "270";
			this.m_meniItemAngle270.Click += new System.EventHandler(this.OnMenuItemAngle_A270_Click);
			// 
			// m_meniItemProperties
			// 
			this.m_meniItemProperties.Index = 4;
			this.m_meniItemProperties.Text = "Properties";
			this.m_meniItemProperties.Click += new System.EventHandler(this.OnMenuItemProperties_Click);
			// 
			// m_openFileDialog
			// 
			this.m_openFileDialog.Filter = "Figure file|*.fgr";
			// 
			// m_saveFileDialog
			// 
			this.m_saveFileDialog.Filter = "Figure file|*.fgr";
			// 
			// groupBox2
			// 
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(712, 2);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// PatternEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(712, 513);
			this.ContextMenu = this.m_contextMenu;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.m_panelFunctional);
			this.Menu = this.m_mainMenu;
			this.Name = "PatternEditorForm";
			this.Text = "Move PatternElement";
			this.Activated += new System.EventHandler(this.OnMainForm_Activated);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.m_panelFunctional.ResumeLayout(false);
			this.m_groupBoxShapeOp.ResumeLayout(false);
			this.m_groupBoxCreateTemplate.ResumeLayout(false);
			this.m_groupBoxCreateTemplate.PerformLayout();
			this.m_groupBoxSteps.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Main handlers

		/// <summary>
		/// Windows Forms and its file dialogs need a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new PatternEditorForm());
		}


		/// <summary>
		/// Shared by the Add shape button and a double click on the list box. With no template
		/// selected it does nothing; otherwise the selected template's Width, Height and Number go
		/// to the pattern manager.
		/// </summary>
		private void OnButtonAddShape_Click(object sender, EventArgs e)
		{
			if (m_listBoxTemplates.SelectedItem == null)
				return;
			ElementTemplate elementTemplate = (ElementTemplate)m_listBoxTemplates.SelectedItem;
			m_manager.Add(elementTemplate.Width, elementTemplate.Height, elementTemplate.Number);
		}

		/// <summary>
		/// Both boxes must parse as double under the current culture or nothing is added. Any
		/// parsed value, including zero or negative, is narrowed to float and passed on as is, and
		/// the list is then rebuilt from the manager.
		/// </summary>
		private void OnButtonAddTemplate_Click(object sender, System.EventArgs e)
		{
			double w, h;
			if (!double.TryParse(m_textBoxWidth.Text, out w) || !double.TryParse(m_textBoxHeight.Text, out h))
				return;
			float width = (float)w;
			float height = (float)h;
			m_templateManager.Add(width, height);
			OnListBoxTemplates_Refresh();
		}

		/// <summary>
		/// Turns two drag corners into a rectangle with a top-left location and a positive size,
		/// whichever way the drag went. For example, point1 (50,80) and point2 (20,30) give size 30
		/// by 50 and take the third branch, placing it at (20,30). A leftward drag with no vertical
		/// change matches no branch and returns the empty rectangle at the origin.
		/// </summary>
		private static Rectangle GetSelectionArea(Point point1, Point point2)
		{
			Rectangle selectionArea = new Rectangle(0, 0, 0, 0);
			Size size = new Size(Math.Abs(point1.X - point2.X), Math.Abs(point1.Y - point2.Y));
			if ((point1.X <= point2.X) && (point1.Y <= point2.Y))
			{
				selectionArea = new Rectangle(point1, size);
			}
			else if ((point1.X < point2.X) && (point1.Y >= point2.Y))
			{
				selectionArea = new Rectangle(new Point(point1.X, (point1.Y - size.Height)), size);
			}
			else if ((point1.X >= point2.X) && (point1.Y > point2.Y))
			{
				selectionArea = new Rectangle(point2, size);
			}
			else if ((point1.X > point2.X) && (point1.Y < point2.Y))
			{
				selectionArea = new Rectangle(new Point((point1.X - size.Width), point1.Y), size);
			}
			return selectionArea;
		}

		/// <summary>
		/// Draws every shape, then a small cross and the black frame. When the group snap table
		/// exists, it also marks the pair of magnets that joins the main group to each copy.
		/// </summary>
		private void MainForm_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			foreach (IPattern shape in m_manager.Shapes)
			{
				// The Load item's checked state and the Show Magnets state are passed as the two
				// drawing flags.
				shape.ShapeDraw(e.Graphics, m_menuItemLoad.Checked, m_menuItemShowMagnets.Checked);
			}

			// The cross is 6 pixels wide and sits at the centre of the form's outer size, shifted
			// left by half the list box width (88 pixels for a 176-wide list).
			e.Graphics.DrawLine(new Pen(Color.BlueViolet), this.Width / 2 - 3 - m_listBoxTemplates.Width / 2, this.Height / 2, this.Width / 2 + 3 - m_listBoxTemplates.Width / 2, this.Height / 2);
			e.Graphics.DrawLine(new Pen(Color.BlueViolet), this.Width / 2 - m_listBoxTemplates.Width / 2, this.Height / 2 - 3, this.Width / 2 - m_listBoxTemplates.Width / 2, this.Height / 2 + 3);
			e.Graphics.DrawRectangle(new Pen(Color.Black), bRect);
			// Highlighting needs at least three shapes, Shapes[0] being a group with its group
			// snap table generated, and both View GroupsST and Show Magnets checked.
			if (m_manager.Shapes.Count < 3)
				return;
			if (!((IPattern)m_manager.Shapes[0]).IsGroup)
				return;
			PatternGroup main = (PatternGroup)m_manager.Shapes[0];
			if (!(main.SnapTableOfGroupsGenerated && m_menuItemViewGroupST.Checked && m_menuItemShowMagnets.Checked))
				return;
			// The two snap pairs are stored as combined indices, element index times MagnetsCount
			// plus magnet index. Division recovers the element and modulo recovers the magnet;
			// with a MagnetsCount of 4, index 9 means element 2, magnet 1. The With index points
			// into the copy and the To index points into the main group, and -1 means that copy is
			// not snapped.
			for (int i = 1; i < 3; i++)
			{
				PatternGroup adding = (PatternGroup)m_manager.Shapes[i];
				int sE1 = -1;
				int v1 = -1;
				int v2 = -1;
				int sE2 = -1;
				if ((i == 1) && main.SnapedToMagnet1 != -1)
				{
					sE1 = main.SnapedWithMagnet1 / PatternElement.MagnetsCount;
					v1 = main.SnapedWithMagnet1 % PatternElement.MagnetsCount;
					v2 = main.SnapedToMagnet1 % PatternElement.MagnetsCount;
					sE2 = main.SnapedToMagnet1 / PatternElement.MagnetsCount;
				}
				if ((i == 2) && main.SnapedToMagnet2 != -1)
				{
					sE1 = main.SnapedWithMagnet2 / PatternElement.MagnetsCount;
					v1 = main.SnapedWithMagnet2 % PatternElement.MagnetsCount;
					v2 = main.SnapedToMagnet2 % PatternElement.MagnetsCount;
					sE2 = main.SnapedToMagnet2 / PatternElement.MagnetsCount;
				}
				if ((sE1 != -1) && (v1 != -1) && (v2 != -1) && (sE2 != -1))
				{
					PatternElement pe1, pe2;
					pe1 = adding[sE1];
					pe2 = main[sE2];
					// Each dot is a filled circle of radius Magnet.RADIUS centred on the magnet
					// location; these two pens are disposed once the pair is drawn.
					Pen pen1 = new Pen(Color.Gold);
					Pen pen2 = new Pen(Color.Gold);
					e.Graphics.FillEllipse(pen1.Brush, pe2.PEMagnets[v2].Location.X - Magnet.RADIUS, pe2.PEMagnets[v2].Location.Y - Magnet.RADIUS, Magnet.RADIUS * 2, Magnet.RADIUS * 2);
					e.Graphics.FillEllipse(pen2.Brush, pe1.PEMagnets[v1].Location.X - Magnet.RADIUS, pe1.PEMagnets[v1].Location.Y - Magnet.RADIUS, Magnet.RADIUS * 2, Magnet.RADIUS * 2);
					pen1.Dispose();
					pen2.Dispose();
				}
			}
		}

		/// <summary>
		/// Double buffering together with all painting in WM_PAINT and user painting keeps the
		/// frequent invalidations during a drag from flickering. The same three default templates
		/// are seeded here and by New.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			m_templateManager.Add(20, 80);
			m_templateManager.Add(40, 40);
			m_templateManager.Add(60, 20);
			OnListBoxTemplates_Refresh();
		}

		private void OnListBoxTemplates_Refresh()
		{
			m_listBoxTemplates.Items.Clear();
			foreach (ElementTemplate template in m_templateManager.Templates)
			{
				m_listBoxTemplates.Items.Add(template);
			}
		}

		/// <summary>
		/// A right press only records the point, so a right click never changes selection.
		/// Otherwise each shape under the cursor starts dragging and its root becomes selected, and
		/// the selection is cleared first unless Control alone is held. Without Control, shapes
		/// that were not hit are deselected.
		/// </summary>
		private void MainForm_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				m_mouseDwnCoordinate = new Point(e.X, e.Y);
				return;
			}
			m_mouseDwnCoordinate = new Point(e.X, e.Y);
			foreach (IPattern shape in m_manager.Shapes)
			{
				float x = e.X - shape.BoundingBoxLocation.X;
				float y = e.Y - shape.BoundingBoxLocation.Y;
				if (shape.Contain(new PointF(e.X, e.Y)))
				{
					shape.IsDragged = true;
					if ((ModifierKeys != Keys.Control) && (e.Button != MouseButtons.Right))
					{
						m_manager.ClearSelection();
					}
					shape.Root.Selected = true;
					// Offset of the cursor from the shape's bounding box at the press;
					// MainForm_MouseMove subtracts it to get the move step.
					shape.MouseDwn = new PointF(x, y);

				}
				else if (ModifierKeys != Keys.Control)
				{
					shape.Selected = false;
				}
			}
			this.Invalidate();
		}

		/// <summary>
		/// Ending a drag consumes the release: the first dragged shape is released and pulled, and
		/// the method returns before any band selection or repaint.
		/// </summary>
		private void MainForm_MouseUp(object sender, MouseEventArgs e)
		{
			foreach (IPattern shape in m_manager.Shapes)
			{
				if (shape.IsDragged)
				{
					shape.IsDragged = false;
					shape.Pull();
					return;
				}
			}
			Point end = new Point(e.X, e.Y);
			// Equal points mean a plain click, which must not start a band selection.
			if (m_mouseDwnCoordinate != end)
			{
				Rectangle selectionArea = PatternEditorForm.GetSelectionArea(m_mouseDwnCoordinate, end);
				m_manager.Select(selectionArea);
			}
			this.Invalidate();
		}

		/// <summary>
		/// Does nothing while no shape is selected. For a dragged shape, say at (100,100) pressed
		/// at (110,105), MouseDwn is (10,5); the cursor at (130,125) gives an offset of (30,25) and
		/// a move vector of (20,20) applied to the root.
		/// </summary>
		private void MainForm_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_manager.SelectedCount <= 0)
				return;

			foreach (IPattern shape in m_manager.Shapes)
			{
				if (!shape.Selected)
					continue;

				float x = e.X - shape.BoundingBoxLocation.X;
				float y = e.Y - shape.BoundingBoxLocation.Y;
				// Taken before the move, so it covers the old position padded by four magnet radii
				// on every side, which lets magnets drawn past the edges be erased.
				Rectangle repaintRect = new Rectangle(
					Convert.ToInt32(shape.BoundingBoxLocation.X - 4 * Magnet.RADIUS),
					Convert.ToInt32(shape.BoundingBoxLocation.Y - 4 * Magnet.RADIUS),
					Convert.ToInt32(shape.ShapeSize().Width + 8 * Magnet.RADIUS),
					Convert.ToInt32(shape.ShapeSize().Height + 8 * Magnet.RADIUS));
				if (shape.IsDragged)
				{
					PointF vector = new PointF(x - shape.MouseDwn.X, y - shape.MouseDwn.Y);
					shape.Root.TryToMove(vector, false);

				}
				// The union with the bounds after the move repaints both where the shape was and
				// where it is now.
				this.Invalidate(Rectangle.Union(repaintRect,
					new Rectangle(new Point(Convert.ToInt32(shape.BoundingBoxLocation.X), Convert.ToInt32(shape.BoundingBoxLocation.Y)),
					new Size(Convert.ToInt32(shape.ShapeSize().Width), Convert.ToInt32(shape.ShapeSize().Height)))));
			}
		}

		/// <summary>
		/// With a selection, Properties is always shown, while Copy, Delete and Grouping appear
		/// only in stage 0. Group needs two or more selected shapes, and Copy and Angle need
		/// exactly one. Ungroup is enabled when exactly one shape is selected and any shape in the
		/// list is a group, not necessarily the selected one. With no selection, only Properties
		/// can appear, and only in stage 1.
		/// </summary>
		private void OnContextMenu_Popup(object sender, EventArgs e)
		{
			if (m_manager.SelectedCount > 0)
			{
				m_meniItemProperties.Visible = true;
				popUpCopy.Visible = m_programState == 0;
				m_meniItemDelete.Visible = m_programState == 0;
				m_meniItemGrouping.Visible = m_programState == 0;
				m_meniItemGroupPattern.Enabled = m_manager.SelectedCount > 1;
				popUpCopy.Enabled = m_manager.SelectedCount == 1;
				m_meniItemChangeAngle.Visible = m_manager.SelectedCount == 1 && m_programState == 0;
				foreach (IPattern item in m_manager.Shapes)
				{
					m_meniItemUngroupPattern.Enabled = item.IsGroup && m_manager.SelectedCount == 1;
					if (m_meniItemUngroupPattern.Enabled)
						break;
				}
			}
			else
			{
				m_meniItemProperties.Visible = m_programState != 0;
				popUpCopy.Visible = false;
				m_meniItemDelete.Visible = false;
				m_meniItemGrouping.Visible = false;
				m_meniItemChangeAngle.Visible = false;
			}
			this.Invalidate();
		}


		/// <summary>
		/// Deletes the first selected shape, then calls itself again, so it removes one shape per
		/// call. The recursion ends only when SelectedCount reaches zero.
		/// </summary>
		private void popUpDelete_Click(object sender, EventArgs e)
		{
			if (m_manager.SelectedCount > 0)
			{
				foreach (IPattern item in m_manager.Shapes)
				{
					if (!item.Selected)
						continue;
					item.DeleteShape();
					break;
				}
				popUpDelete_Click(null, null);
			}
		}

		/// <summary>
		/// Copies only a selected single PatternElement; groups are skipped. The clone is moved by
		/// the negative of its location, toward the origin. If it still sits at the original's
		/// location afterwards, a message is shown and the clone is not added.
		/// </summary>
		private void popUpCopy_Click(object sender, EventArgs e)
		{
			foreach (IPattern shape in m_manager.Shapes)
			{
				PatternElement item = shape as PatternElement;
				if (item == null || !item.Selected)
					continue;
				IPattern pe = item.Clone();
				pe.MoveShape(new PointF(-pe.BoundingBoxLocation.X, -pe.BoundingBoxLocation.Y));
				if (pe.BoundingBoxLocation == item.BoundingBoxLocation)
				{
					System.Windows.Forms.MessageBox.Show("Copy area is Full!");
					return;
				}
				m_manager.Add(pe);
				return;
			}
		}

		private void popUpGroup_Click(object sender, EventArgs e)
		{
			m_manager.PatternGroup();
		}

		/// <summary>
		/// Ungroups only the first selected shape in list order.
		/// </summary>
		private void OnMenuItemUngroupPattern_Click(object sender, EventArgs e)
		{
			foreach (IPattern item in m_manager.Shapes)
			{
				if (!item.Selected)
					continue;
				item.Ungroup();
				return;
			}
		}
		#endregion

		#region Buttons Handlers
		/// <summary>
		/// Hover highlight shared by all step labels; MouseLeave restores black.
		/// </summary>
		private void OnLabelStep_MouseEnter(object sender, EventArgs e)
		{
			((Label)sender).ForeColor = Color.Red;
		}

		private void OnLabelStep_MouseLeave(object sender, EventArgs e)
		{
			((Label)sender).ForeColor = Color.Black;
		}

		/// <summary>
		/// Marks Shapes[0] as the main group. It then clones it to the top-left by the negative of
		/// its location, and clones that copy again one group height further down. For example, a
		/// main group at (150,120) with height 60 gives copies at (0,0) and (0,60), as long as
		/// CanMove leaves the vectors unchanged. If either CanMove fails, nothing is added, and
		/// Shapes keeps only the main group.
		/// </summary>
		private void GenerateCopiesOfMain()
		{
			PatternGroup g = (PatternGroup)m_manager.Shapes[0];
			g.TypeOfGroup = GroupType.main;
			PointF dispLeftCorner = new PointF(-g.BoundingBoxLocation.X, -g.BoundingBoxLocation.Y);
			PointF dispBottomCorner = new PointF(0, g.ShapeSize().Height);
			IPattern leftCopy = g.Clone();
			if (!leftCopy.CanMove(ref dispLeftCorner))
				return;
			leftCopy.TryToMove(dispLeftCorner, false);
			IPattern downCopy = leftCopy.Clone();
			if (!downCopy.CanMove(ref dispBottomCorner))
				return;
			downCopy.TryToMove(dispBottomCorner, false);
			m_manager.Add(leftCopy);
			m_manager.Add(downCopy);
		}

		/// <summary>
		/// In stage 0, a click on the label itself clears the selection and groups every shape, and
		/// this needs at least two shapes or nothing happens. Any other sender skips grouping, so
		/// Shapes[0] must already be a group. In stage 1 the same label undoes step 1: it clones
		/// the main group, empties the list and ungroups the clone.
		/// </summary>
		private void OnLabelStep1_Click(object sender, EventArgs e)
		{
			if (m_programState == 0)
			{
				if (sender == m_labelStep1)
				{
					m_manager.ClearSelection();
					if (m_manager.Shapes.Count < 2)
						return;

					m_manager.GroupAll();
				}
				GenerateCopiesOfMain();
				this.ProgramState = 1;
			}
			else
			{
				PatternGroup g = (PatternGroup)((PatternGroup)m_manager.Shapes[0]).Clone();
				m_manager.Shapes.Clear();
				g.Ungroup();
				this.ProgramState = 0;
			}
		}

		/// <summary>
		/// Requires stage 1 with groups at indices 0 to 2, and after MoveToCenter it expects groups
		/// at indices 3 to 5 as well. The group snap table is generated first if missing. Paint,
		/// mouse, resize and load handlers are detached and the context menu removed while the fill
		/// runs, then all are attached again.
		/// </summary>
		private void OnLabelStep2_Click(object sender, EventArgs e)
		{
			PatternGroup main = (PatternGroup)m_manager.Shapes[0];
			if (!main.SnapTableOfGroupsGenerated)
				m_manager.GenerateGroupSnapTable();

			m_labelStep2.Enabled = false;
			m_labelNewFigure.Enabled = false;


			// ------------------------Locking events
			this.Resize -= new System.EventHandler(this.MainForm_Resize);
			// Removal matches by target and method, so a newly built delegate detaches the one
			// added in InitializeComponent.
			this.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
			this.Load -= new EventHandler(this.MainForm_Load);
			this.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
			this.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
			this.Paint -= new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.ContextMenu = null;

			PatternGroup main1 = (PatternGroup)m_manager.Shapes[1];
			PatternGroup main2 = (PatternGroup)m_manager.Shapes[2];
			m_manager.MoveToCenter(main, main1, main2);

			PatternGroup main3 = (PatternGroup)m_manager.Shapes[3];
			PatternGroup main4 = (PatternGroup)m_manager.Shapes[4];
			PatternGroup main5 = (PatternGroup)m_manager.Shapes[5];

			m_manager.FillWithShapes(main3, main4, main5);
			// -------------

			// ------------------Unlocking events
			this.ContextMenu = m_contextMenu;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
			this.Load += new EventHandler(this.MainForm_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
			m_labelNewFigure.Enabled = true;
			m_labelClearFill.Enabled = true;
			// ------------------
			shapeCount.Text = "Element Count : " + m_manager.Shapes.Count;
			this.Invalidate();
		}

		/// <summary>
		/// Starts over: a fresh template manager with the three default sizes, stage 0, the element
		/// index reset and every shape removed.
		/// </summary>
		private void OnLabelNewFigure_Click(object sender, EventArgs e)
		{
			m_templateManager = new TemplateManager();
			m_templateManager.Add(20, 80);
			m_templateManager.Add(40, 40);
			m_templateManager.Add(60, 20);
			OnListBoxTemplates_Refresh();
			this.ProgramState = 0;
			m_manager.ResetLastElementIndex();
			shapeCount.Text = "";
			m_manager.Shapes.Clear();
			Invalidate();
		}

		/// <summary>
		/// Keeps the main group and its two copies and drops the fill; the label is enabled only
		/// after step 2 has run, when those three exist. Step2 is made available again.
		/// </summary>
		private void OnClearFill_Click(object sender, EventArgs e)
		{
			shapeCount.Text = "";
			m_manager.Shapes.RemoveRange(3, m_manager.Shapes.Count - 3);
			this.Invalidate();
			m_labelStep2.Enabled = true;
			m_labelClearFill.Enabled = false;
		}

		private void OnMenuItemQuit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Rebuilds the frame from the new outer size, as in the bRectOffset example, and repaints.
		/// </summary>
		private void MainForm_Resize(object sender, EventArgs e)
		{
			bRect = new Rectangle(bRectPos, new Size(this.Width - bRectOffset.Width - 170, this.Height - bRectOffset.Height));
			this.Invalidate();
		}

		private void OnMenuItemGenerateSnapTable_Click(object sender, EventArgs e)
		{
			m_manager.GenerateGroupSnapTable();
		}

		/// <summary>
		/// Writes only the main group and the template manager, binary-serialized in a SavedItem;
		/// the copies and the fill are rebuilt on load.
		/// </summary>
		private void OnMenuItemSave_Click(object sender, EventArgs e)
		{
			if (m_saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				SavedItem item = new SavedItem((PatternGroup)m_manager.Shapes[0], m_templateManager);
				System.IO.FileStream fs = System.IO.File.Create(m_saveFileDialog.FileName);
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(fs, item);
				fs.Close();
			}
		}

		/// <summary>
		/// Any exception while opening, deserializing or rebuilding is reported as a wrong file
		/// type; a cancelled dialog does nothing. The binder is set before deserializing so type
		/// lookup goes through DocumentSerializationBinder.
		/// </summary>
		private void OnMenuItemLoad_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_openFileDialog.ShowDialog() == DialogResult.OK)
				{
					System.IO.FileStream fs = System.IO.File.OpenRead(m_openFileDialog.FileName);

					BinaryFormatter bf = new BinaryFormatter();
					bf.Binder = new DocumentSerializationBinder();
					SavedItem item = (SavedItem)bf.Deserialize(fs);
					fs.Close();

					m_listBoxTemplates.Items.Clear();
					m_templateManager.Templates = item.TemplateList;
					OnListBoxTemplates_Refresh();

					// Deserialized elements and their group are pointed at a new manager before
					// being added, and then the copies are regenerated.
					m_manager = new PatternManager(this);
					foreach (PatternElement pe in item.MainGroup)
					{
						pe.Manager = m_manager;
					}
					item.MainGroup.Manager = m_manager;
					m_manager.Add(item.MainGroup);
					this.ProgramState = 1;
					GenerateCopiesOfMain();

					PatternGroup main = (PatternGroup)m_manager.Shapes[0];
					// Moves each copy without a check so that its stored magnet lands on the main
					// group's magnet. For example, a main magnet at (120,80) and a copy magnet at
					// (30,140) give a shift of (90,-60). The same index decoding as MainForm_Paint
					// applies.
					for (int i = 1; i < 3; i++)
					{
						PatternGroup adding = (PatternGroup)m_manager.Shapes[i];
						int sE1 = -1;
						int v1 = -1;
						int v2 = -1;
						int sE2 = -1;
						if ((i == 1) && main.SnapedToMagnet1 != -1)
						{
							sE1 = main.SnapedWithMagnet1 / PatternElement.MagnetsCount;
							v1 = main.SnapedWithMagnet1 % PatternElement.MagnetsCount;
							v2 = main.SnapedToMagnet1 % PatternElement.MagnetsCount;
							sE2 = main.SnapedToMagnet1 / PatternElement.MagnetsCount;
						}
						if ((i == 2) && main.SnapedToMagnet2 != -1)
						{
							sE1 = main.SnapedWithMagnet2 / PatternElement.MagnetsCount;
							v1 = main.SnapedWithMagnet2 % PatternElement.MagnetsCount;
							v2 = main.SnapedToMagnet2 % PatternElement.MagnetsCount;
							sE2 = main.SnapedToMagnet2 / PatternElement.MagnetsCount;
						}
						if ((sE1 != -1) && (v1 != -1) && (v2 != -1) && (sE2 != -1))
						{
							PatternElement pe1 = adding[sE1];
							PatternElement pe2 = main[sE2];
							float x = pe2.PEMagnets[v2].Location.X - pe1.PEMagnets[v1].Location.X;
							float y = pe2.PEMagnets[v2].Location.Y - pe1.PEMagnets[v1].Location.Y;
							PointF sdvig = new PointF(x, y);
							adding.MoveShapeNoCheck(sdvig);
						}
					}
					this.Invalidate();
				}
			}
			catch
			{
				MessageBox.Show("Wrong file type", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Load and View GroupsST stay enabled only while magnets are shown.
		/// </summary>
		private void OnMenuItemShowMagnets_Click(object sender, EventArgs e)
		{
			m_menuItemShowMagnets.Checked = !m_menuItemShowMagnets.Checked;
			m_menuItemLoad.Enabled = (m_menuItemShowMagnets.Checked);
			m_menuItemViewGroupST.Enabled = (m_menuItemShowMagnets.Checked);
			this.Invalidate();
		}

		/// <summary>
		/// Serves both snap-table view items; the sender tells which one to toggle.
		/// </summary>
		private void SnapTableMenuItem_Click_1(object sender, EventArgs e)
		{
			MenuItem snapTableMenuItem = (MenuItem)sender;
			snapTableMenuItem.Checked = !snapTableMenuItem.Checked;
			this.Invalidate();
		}
		#endregion

		/// <summary>
		/// Recomputes the frame without repainting, so bRect is valid before the first resize.
		/// </summary>
		private void OnMainForm_Activated(object sender, EventArgs e)
		{
			bRect = new Rectangle(bRectPos, new Size(this.Width - bRectOffset.Width - 170, this.Height - bRectOffset.Height));
		}

		#region Sizes and angles

		/// <summary>
		/// The four angle handlers act only on a single selected PatternElement. Moving between the
		/// 0/180 family and the 90/270 family swaps width and height and rebuilds the magnets; for
		/// example, 20 by 80 at 0 becomes 80 by 20 at 90, while 0 to 180 keeps the size. The radio
		/// checks are then reset to the new angle.
		/// </summary>
		private void OnMenuItemAngle_A0_Click(object sender, EventArgs e)
		{
			PatternElement shape = m_manager.GetSelected() as PatternElement;
			if (shape == null)
				return;
			if (shape.Angle == Angles.a90 || (shape.Angle == Angles.a270))
			{
				shape.Size = new SizeF(shape.Size.Height, shape.Size.Width);
				shape.CreateMagnets();
			}
			shape.Angle = Angles.a0;
			ClearAngleRadioButtons();
			m_meniItemAngle0.Checked = true;
		}

		private void OnMenuItemAngle_A90_Click(object sender, EventArgs e)
		{
			PatternElement shape = m_manager.GetSelected() as PatternElement;
			if (shape == null)
				return;
			if ((shape.Angle == Angles.a0) || (shape.Angle == Angles.a180))
			{
				shape.Size = new SizeF(shape.Size.Height, shape.Size.Width);
				shape.CreateMagnets();
			}
			shape.Angle = Angles.a90;
			ClearAngleRadioButtons();
			m_meniItemAngle90.Checked = true;
		}

		private void OnMenuItemAngle_A180_Click(object sender, EventArgs e)
		{
			PatternElement shape = m_manager.GetSelected() as PatternElement;
			if (shape == null)
				return;
			if ((shape.Angle == Angles.a90)||(shape.Angle == Angles.a270))
			{
				shape.Size = new SizeF(shape.Size.Height, shape.Size.Width);
				shape.CreateMagnets();
			}
			shape.Angle = Angles.a180;
			ClearAngleRadioButtons();
			m_meniItemAngle180.Checked = true;
		}

		private void OnMenuItemAngle_A270_Click(object sender, EventArgs e)
		{
			PatternElement shape = m_manager.GetSelected() as PatternElement;
			if (shape == null)
				return;
			if ((shape.Angle == Angles.a0)||(shape.Angle == Angles.a180))
			{
				shape.Size = new SizeF(shape.Size.Height, shape.Size.Width);
				shape.CreateMagnets();
			}
			shape.Angle = Angles.a270;
			ClearAngleRadioButtons();
			m_meniItemAngle270.Checked = true;
		}

		/// <summary>
		/// Unchecks all four before one is set, which makes the radio items behave as a single
		/// group.
		/// </summary>
		private void ClearAngleRadioButtons()
		{
			m_meniItemAngle0.Checked = false;
			m_meniItemAngle90.Checked = false;
			m_meniItemAngle180.Checked = false;
			m_meniItemAngle270.Checked = false;
		}

		/// <summary>
		/// Syncs the checks with the selected element each time the submenu opens; with no element
		/// selected, all four stay unchecked.
		/// </summary>
		private void ChangeAngle_Popup(object sender, EventArgs e)
		{
			PatternElement selectedElement = m_manager.GetSelected() as PatternElement;
			ClearAngleRadioButtons();
			if (selectedElement == null)
				return;
			if (selectedElement.Angle == Angles.a0)
				m_meniItemAngle0.Checked = true;
			if (selectedElement.Angle == Angles.a90)
				m_meniItemAngle90.Checked = true;
			if (selectedElement.Angle == Angles.a180)
				m_meniItemAngle180.Checked = true;
			if (selectedElement.Angle == Angles.a270)
				m_meniItemAngle270.Checked = true;
		}

		/// <summary>
		/// With nothing selected or a group selected, this needs the main group and both copies.
		/// The dialog edits clones of the templates and main group, so Cancel leaves both
		/// untouched. OK replaces all shapes with the edited group, regenerates the copies and
		/// re-snaps them as load does.
		/// </summary>
		private void OnMenuItemProperties_Click(object sender, EventArgs e)
		{
			IPattern selectedElementPattrn = m_manager.GetSelected();
			if ((selectedElementPattrn == null) || (selectedElementPattrn.IsGroup))
			{
				if (m_manager.Shapes.Count < 3)
					return;

				GroupPropertyEditor propertyEditor = new GroupPropertyEditor(m_templateManager.Clone());
				PatternGroup mainGroup = (PatternGroup)m_manager.Shapes[0];
				propertyEditor.MainGroup = (PatternGroup)mainGroup.Clone();
				if (propertyEditor.ShowDialog() == DialogResult.OK)
				{
					this.ProgramState = 1;
					m_templateManager = propertyEditor.TemplateManager;
					OnListBoxTemplates_Refresh();
					m_manager.Shapes.Clear();
					m_manager.Shapes.Add(propertyEditor.MainGroup);
					GenerateCopiesOfMain();
					PatternGroup main = (PatternGroup)m_manager.Shapes[0];
					for (int i = 1; i < 3; i++)
					{
						PatternGroup adding = (PatternGroup)m_manager.Shapes[i];
						int sE1 = -1;
						int v1 = -1;
						int v2 = -1;
						int sE2 = -1;
						if ((i == 1) && main.SnapedToMagnet1 != -1)
						{
							sE1 = main.SnapedWithMagnet1 / PatternElement.MagnetsCount;
							v1 = main.SnapedWithMagnet1 % PatternElement.MagnetsCount;
							v2 = main.SnapedToMagnet1 % PatternElement.MagnetsCount;
							sE2 = main.SnapedToMagnet1 / PatternElement.MagnetsCount;
						}
						if ((i == 2) && main.SnapedToMagnet2 != -1)
						{
							sE1 = main.SnapedWithMagnet2 / PatternElement.MagnetsCount;
							v1 = main.SnapedWithMagnet2 % PatternElement.MagnetsCount;
							v2 = main.SnapedToMagnet2 % PatternElement.MagnetsCount;
							sE2 = main.SnapedToMagnet2 / PatternElement.MagnetsCount;
						}
						if ((sE1 != -1) && (v1 != -1) && (v2 != -1) && (sE2 != -1))
						{
							PatternElement pe1 = adding[sE1];
							PatternElement pe2 = main[sE2];
							float x = pe2.PEMagnets[v2].Location.X - pe1.PEMagnets[v1].Location.X;
							float y = pe2.PEMagnets[v2].Location.Y - pe1.PEMagnets[v1].Location.Y;
							PointF sdvig = new PointF(x, y);
							adding.MoveShapeNoCheck(sdvig);
						}
					}
					this.Invalidate();
				}
			}
			else
			{
				// Single element: an odd difference between the numeric values of the old and new
				// Angles swaps width and height before the angle is stored, and the magnets are
				// then rebuilt for the new size.
				PatternElement selectedElement = (PatternElement)selectedElementPattrn;
				ShapePropertyEditor propertyEditor = new ShapePropertyEditor();
				propertyEditor.RectSize = selectedElement.UserSize;
				propertyEditor.RectAngle = selectedElement.Angle;
				propertyEditor.FromTemplate = selectedElement.Template;
				propertyEditor.ElementIndex = selectedElement.ElementIndex;
				if (propertyEditor.ShowDialog() == DialogResult.OK)
				{
					selectedElement.UserSize = propertyEditor.RectSize;
					if ((Math.Abs((int)propertyEditor.RectAngle - (int)selectedElement.Angle) % 2) == 1)
					{
						selectedElement.Size = new SizeF(selectedElement.Size.Height, selectedElement.Size.Width);
					}
					selectedElement.Angle = propertyEditor.RectAngle;
					selectedElement.ElementIndex = propertyEditor.ElementIndex;
					selectedElement.CreateMagnets();
					this.Invalidate();
				}
			}
		}

		#endregion
	}
}
