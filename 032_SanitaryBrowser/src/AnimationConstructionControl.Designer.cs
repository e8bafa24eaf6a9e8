using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
	public partial class AnimationConstructionControl
	{
		#region Fields

		private IContainer m_components;
		private Splitter m_splitter1;
		private Panel m_panelMain;
		private ContextMenuStrip m_contextMenuStrip;
		private ToolStripMenuItem m_menuItemDelete;
		private Label m_labelBoundingBox;
		private Panel m_panelObjectViwer;
		private Panel m_panelBottom;
		private CheckBox m_checkBoxVector;
		private CheckBox m_checkBoxGrid;
		private Panel m_panelRight;
		private Splitter m_splitterRight;
		private RotationAnimationBuilder m_rotationAnimationBuilder;
		private Panel m_panelTop;
		private AdvancedComboBox m_comboBoxAnimatiomType;
		private Label m_labelType;
		private AdvancedComboBox m_comboBoxSide;
		private Label m_labelSide;
		private TranslationAnimationBuilder m_translationAnimationBuilder;
		private TrackBar m_trackBarScaleVector;
		private Label m_labelAnimationObjectPart;
		private Panel m_panelLeft;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (m_components != null))
			{
				m_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_components = new System.ComponentModel.Container();
			this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.m_components);
			this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_splitter1 = new System.Windows.Forms.Splitter();
			this.m_panelMain = new System.Windows.Forms.Panel();
			this.m_panelObjectViwer = new System.Windows.Forms.Panel();
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_trackBarScaleVector = new System.Windows.Forms.TrackBar();
			this.m_checkBoxVector = new System.Windows.Forms.CheckBox();
			this.m_checkBoxGrid = new System.Windows.Forms.CheckBox();
			this.m_labelBoundingBox = new System.Windows.Forms.Label();
			this.m_panelRight = new System.Windows.Forms.Panel();
			this.m_panelTop = new System.Windows.Forms.Panel();
			this.m_labelType = new System.Windows.Forms.Label();
			this.m_labelSide = new System.Windows.Forms.Label();
			this.m_splitterRight = new System.Windows.Forms.Splitter();
			this.m_labelAnimationObjectPart = new System.Windows.Forms.Label();
			this.m_panelLeft = new System.Windows.Forms.Panel();
			this.m_rotationAnimationBuilder = new RotationAnimationBuilder();
			this.m_comboBoxAnimatiomType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_comboBoxSide = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_translationAnimationBuilder = new TranslationAnimationBuilder();
			this.m_contextMenuStrip.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.m_panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarScaleVector)).BeginInit();
			this.m_panelRight.SuspendLayout();
			this.m_panelTop.SuspendLayout();
			this.m_panelLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_contextMenuStrip
			// 
			this.m_contextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemDelete});
			this.m_contextMenuStrip.Name = "m_contextMenuStrip";
			this.m_contextMenuStrip.Size = new System.Drawing.Size(159, 42);
			// 
			// m_menuItemDelete
			// 
			this.m_menuItemDelete.Name = "m_menuItemDelete";
			this.m_menuItemDelete.Size = new System.Drawing.Size(158, 38);
			this.m_menuItemDelete.Text = "Delete";
			this.m_menuItemDelete.Click += new System.EventHandler(this.m_menuItemDelete_Click);
			// 
			// m_splitter1
			// 
			this.m_splitter1.Location = new System.Drawing.Point(229, 0);
			this.m_splitter1.Margin = new System.Windows.Forms.Padding(6);
			this.m_splitter1.Name = "splitter1";
			this.m_splitter1.Size = new System.Drawing.Size(6, 811);
			this.m_splitter1.TabIndex = 1;
			this.m_splitter1.TabStop = false;
			// 
			// m_panelMain
			// 
			this.m_panelMain.Controls.Add(this.m_panelObjectViwer);
			this.m_panelMain.Controls.Add(this.m_panelBottom);
			this.m_panelMain.Controls.Add(this.m_labelBoundingBox);
			this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.Location = new System.Drawing.Point(235, 0);
			this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.Size = new System.Drawing.Size(943, 811);
			this.m_panelMain.TabIndex = 2;
			// 
			// m_panelObjectViwer
			// 
			this.m_panelObjectViwer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelObjectViwer.Location = new System.Drawing.Point(0, 38);
			this.m_panelObjectViwer.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelObjectViwer.Name = "m_panelObjectViwer";
			this.m_panelObjectViwer.Size = new System.Drawing.Size(943, 721);
			this.m_panelObjectViwer.TabIndex = 2;
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_trackBarScaleVector);
			this.m_panelBottom.Controls.Add(this.m_checkBoxVector);
			this.m_panelBottom.Controls.Add(this.m_checkBoxGrid);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 759);
			this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(943, 52);
			this.m_panelBottom.TabIndex = 1;
			// 
			// m_trackBarScaleVector
			// 
			this.m_trackBarScaleVector.Location = new System.Drawing.Point(244, 6);
			this.m_trackBarScaleVector.Margin = new System.Windows.Forms.Padding(6);
			this.m_trackBarScaleVector.Maximum = 1000;
			this.m_trackBarScaleVector.Minimum = 10;
			this.m_trackBarScaleVector.Name = "m_trackBarScaleVector";
			this.m_trackBarScaleVector.Size = new System.Drawing.Size(346, 90);
			this.m_trackBarScaleVector.TabIndex = 2;
			this.m_trackBarScaleVector.Value = 300;
			this.m_trackBarScaleVector.ValueChanged += new System.EventHandler(this.m_trackBarScaleVector_ValueChanged);
			// 
			// m_checkBoxVector
			// 
			this.m_checkBoxVector.AutoSize = true;
			this.m_checkBoxVector.Checked = true;
			this.m_checkBoxVector.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxVector.Location = new System.Drawing.Point(116, 8);
			this.m_checkBoxVector.Margin = new System.Windows.Forms.Padding(6);
			this.m_checkBoxVector.Name = "m_checkBoxVector";
			this.m_checkBoxVector.Size = new System.Drawing.Size(106, 29);
			this.m_checkBoxVector.TabIndex = 1;
			this.m_checkBoxVector.Text = "Vector";
			this.m_checkBoxVector.UseVisualStyleBackColor = true;
			this.m_checkBoxVector.CheckedChanged += new System.EventHandler(this.m_checkBoxVector_CheckedChanged);
			// 
			// m_checkBoxGrid
			// 
			this.m_checkBoxGrid.AutoSize = true;
			this.m_checkBoxGrid.Checked = true;
			this.m_checkBoxGrid.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxGrid.Location = new System.Drawing.Point(14, 8);
			this.m_checkBoxGrid.Margin = new System.Windows.Forms.Padding(6);
			this.m_checkBoxGrid.Name = "m_checkBoxGrid";
			this.m_checkBoxGrid.Size = new System.Drawing.Size(84, 29);
			this.m_checkBoxGrid.TabIndex = 0;
			this.m_checkBoxGrid.Text = "Grid";
			this.m_checkBoxGrid.UseVisualStyleBackColor = true;
			this.m_checkBoxGrid.CheckedChanged += new System.EventHandler(this.m_checkBoxVector_CheckedChanged);
			// 
			// m_labelBoundingBox
			// 
			this.m_labelBoundingBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_labelBoundingBox.Location = new System.Drawing.Point(0, 0);
			this.m_labelBoundingBox.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.m_labelBoundingBox.Name = "m_labelBoundingBox";
			this.m_labelBoundingBox.Size = new System.Drawing.Size(943, 38);
			this.m_labelBoundingBox.TabIndex = 0;
			this.m_labelBoundingBox.Text = "BB:";
            this.m_labelBoundingBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_panelRight
			// 
			this.m_panelRight.Controls.Add(this.m_rotationAnimationBuilder);
			this.m_panelRight.Controls.Add(this.m_panelTop);
			this.m_panelRight.Controls.Add(this.m_translationAnimationBuilder);
			this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelRight.Location = new System.Drawing.Point(1186, 0);
			this.m_panelRight.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelRight.Name = "m_panelRight";
			this.m_panelRight.Size = new System.Drawing.Size(702, 811);
			this.m_panelRight.TabIndex = 3;
			// 
			// m_panelTop
			// 
			this.m_panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_panelTop.Controls.Add(this.m_comboBoxAnimatiomType);
			this.m_panelTop.Controls.Add(this.m_labelType);
			this.m_panelTop.Controls.Add(this.m_comboBoxSide);
			this.m_panelTop.Controls.Add(this.m_labelSide);
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new System.Drawing.Size(702, 67);
			this.m_panelTop.TabIndex = 0;
			// 
			// m_labelType
			// 
			this.m_labelType.AutoSize = true;
			this.m_labelType.Location = new System.Drawing.Point(2, 19);
			this.m_labelType.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.m_labelType.Name = "m_labelType";
			this.m_labelType.Size = new System.Drawing.Size(66, 25);
			this.m_labelType.TabIndex = 9;
			this.m_labelType.Text = "Type:";
            this.m_labelType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelSide
			// 
			this.m_labelSide.AutoSize = true;
			this.m_labelSide.Location = new System.Drawing.Point(274, 19);
			this.m_labelSide.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.m_labelSide.Name = "m_labelSide";
			this.m_labelSide.Size = new System.Drawing.Size(61, 25);
			this.m_labelSide.TabIndex = 7;
			this.m_labelSide.Text = "Side:";
            this.m_labelSide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_splitterRight
			// 
			this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_splitterRight.Location = new System.Drawing.Point(1178, 0);
			this.m_splitterRight.Margin = new System.Windows.Forms.Padding(6);
			this.m_splitterRight.Name = "m_splitterRight";
			this.m_splitterRight.Size = new System.Drawing.Size(8, 811);
			this.m_splitterRight.TabIndex = 4;
			this.m_splitterRight.TabStop = false;
			// 
			// m_labelAnimationObjectPart
			// 
			this.m_labelAnimationObjectPart.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_labelAnimationObjectPart.Location = new System.Drawing.Point(0, 0);
			this.m_labelAnimationObjectPart.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.m_labelAnimationObjectPart.Name = "m_labelAnimationObjectPart";
			this.m_labelAnimationObjectPart.Size = new System.Drawing.Size(229, 38);
			this.m_labelAnimationObjectPart.TabIndex = 7;
			this.m_labelAnimationObjectPart.Text = "  Animation parts";
            this.m_labelAnimationObjectPart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.Controls.Add(this.m_labelAnimationObjectPart);
			this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
			this.m_panelLeft.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelLeft.Name = "m_panelLeft";
			this.m_panelLeft.Size = new System.Drawing.Size(229, 811);
			this.m_panelLeft.TabIndex = 0;
			this.m_panelLeft.Visible = false;
			// 
			// m_rotationAnimationBuilder
			// 
			this.m_rotationAnimationBuilder.BoundingBox = null;
			this.m_rotationAnimationBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_rotationAnimationBuilder.Location = new System.Drawing.Point(0, 67);
			this.m_rotationAnimationBuilder.Margin = new System.Windows.Forms.Padding(12);
			this.m_rotationAnimationBuilder.Name = "m_rotationAnimationBuilder";
			this.m_rotationAnimationBuilder.ObjectSide = null;
			this.m_rotationAnimationBuilder.Size = new System.Drawing.Size(702, 744);
			this.m_rotationAnimationBuilder.TabIndex = 1;
			this.m_rotationAnimationBuilder.AnimationPropertiesChanged += new RotationAnimationBuilder.AnimationChangedHandler(this.OnRotationAnimationChanged);
			// 
			// m_comboBoxAnimatiomType
			// 
			this.m_comboBoxAnimatiomType.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxAnimatiomType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxAnimatiomType.DrawText = true;
			this.m_comboBoxAnimatiomType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxAnimatiomType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxAnimatiomType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_comboBoxAnimatiomType.FormattingEnabled = true;
			this.m_comboBoxAnimatiomType.ItemImageShift = 0;
			this.m_comboBoxAnimatiomType.Items.AddRange(new object[] {
            "Rotation",
            "Translation"});
			this.m_comboBoxAnimatiomType.ItemTextShift = 0F;
			this.m_comboBoxAnimatiomType.Location = new System.Drawing.Point(72, 13);
			this.m_comboBoxAnimatiomType.Margin = new System.Windows.Forms.Padding(6);
			this.m_comboBoxAnimatiomType.Name = "m_comboBoxAnimatiomType";
			this.m_comboBoxAnimatiomType.Size = new System.Drawing.Size(192, 33);
			this.m_comboBoxAnimatiomType.TabIndex = 10;
			this.m_comboBoxAnimatiomType.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxAnimatiomType_SelectedIndexChanged);
			// 
			// m_comboBoxSide
			// 
			this.m_comboBoxSide.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxSide.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxSide.DrawText = true;
			this.m_comboBoxSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxSide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_comboBoxSide.FormattingEnabled = true;
			this.m_comboBoxSide.ItemImageShift = 0;
			this.m_comboBoxSide.Items.AddRange(new object[] {
            "Front",
            "Top"});
			this.m_comboBoxSide.ItemTextShift = 0F;
			this.m_comboBoxSide.Location = new System.Drawing.Point(340, 13);
			this.m_comboBoxSide.Margin = new System.Windows.Forms.Padding(6);
			this.m_comboBoxSide.Name = "m_comboBoxSide";
			this.m_comboBoxSide.Size = new System.Drawing.Size(168, 33);
			this.m_comboBoxSide.TabIndex = 8;
			this.m_comboBoxSide.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxSide_SelectedIndexChanged);
			// 
			// m_translationAnimationBuilder
			// 
			this.m_translationAnimationBuilder.BoundingBox = null;
			this.m_translationAnimationBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_translationAnimationBuilder.Location = new System.Drawing.Point(0, 0);
			this.m_translationAnimationBuilder.Margin = new System.Windows.Forms.Padding(12);
			this.m_translationAnimationBuilder.Name = "m_translationAnimationBuilder";
			this.m_translationAnimationBuilder.Size = new System.Drawing.Size(702, 811);
			this.m_translationAnimationBuilder.TabIndex = 2;
			this.m_translationAnimationBuilder.AnimationPropertiesChanged += new TranslationAnimationBuilder.AnimationPropertiesChangedHandler(this.OnTranslationAnimationChanged);
			// 
			// AnimationConstractionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_splitterRight);
			this.Controls.Add(this.m_panelRight);
			this.Controls.Add(this.m_splitter1);
			this.Controls.Add(this.m_panelLeft);
			this.Margin = new System.Windows.Forms.Padding(6);
			this.Name = "AnimationConstractionControl";
			this.Size = new System.Drawing.Size(1888, 811);
			this.m_contextMenuStrip.ResumeLayout(false);
			this.m_panelMain.ResumeLayout(false);
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelBottom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarScaleVector)).EndInit();
			this.m_panelRight.ResumeLayout(false);
			this.m_panelTop.ResumeLayout(false);
			this.m_panelTop.PerformLayout();
			this.m_panelLeft.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion Methods
	}
}
