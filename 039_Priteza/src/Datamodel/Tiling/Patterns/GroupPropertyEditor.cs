/*
 * A dialog for resizing every figure in a pattern group that shares one element template. Each
 * time the form is activated, it rebuilds the magnets and a tree whose root nodes are templates
 * and whose children are the group's figures. Choosing a root node loads that template's size into
 * the width and height boxes and highlights its figures. Ok writes the new size to the template,
 * rescales those figures and recomputes the group's layout. The picture box draws the group
 * shifted so that its bounding-box origin sits at the top-left corner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Datamodel.Tiling.Patterns
{
	public class GroupPropertyEditor : System.Windows.Forms.Form
	{
		private TemplateManager m_templateManager;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Button m_buttonOk;
		private System.Windows.Forms.TextBox m_textBoxHeight;
		private System.Windows.Forms.TextBox m_textBoxWidth;
		private System.Windows.Forms.Label m_labelHeight;
		private System.Windows.Forms.Label m_labelWidth;
		private PatternGroup m_mainGroup;
		private System.Windows.Forms.PictureBox pictureBoxMainGroup;
		private System.Windows.Forms.Panel panel1;
		public TemplateManager TemplateManager
		{
			set{m_templateManager = value;}
			get{return m_templateManager;}
		}
		public PatternGroup MainGroup
		{
			set{m_mainGroup = value;}
			get{return m_mainGroup;}
		}
		private System.Windows.Forms.TreeView m_treeViewGroupProperty;
		private System.Windows.Forms.Button m_buttonApply;
		private System.Windows.Forms.Button m_buttonUndo;
		/// <summary>
		/// Index in TemplateManager.Templates of the template chosen in the tree; -1 means none is
		/// chosen, and the Ok handler then does nothing.
		/// </summary>
		private int m_currTemplate = -1;
		private System.Windows.Forms.Label m_label1;

		/// <summary>
		/// MainGroup must also be assigned before the form is activated, because the Activated
		/// handler enumerates it before any null check.
		/// </summary>
		public GroupPropertyEditor(TemplateManager templateManager)
		{
			InitializeComponent();
			TemplateManager = templateManager;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOk = new System.Windows.Forms.Button();
            this.m_textBoxHeight = new System.Windows.Forms.TextBox();
            this.m_textBoxWidth = new System.Windows.Forms.TextBox();
            this.m_labelHeight = new System.Windows.Forms.Label();
            this.m_labelWidth = new System.Windows.Forms.Label();
            this.pictureBoxMainGroup = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_treeViewGroupProperty = new System.Windows.Forms.TreeView();
            this.m_buttonApply = new System.Windows.Forms.Button();
            this.m_buttonUndo = new System.Windows.Forms.Button();
            this.m_label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainGroup)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Enabled = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(200, 256);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 5;
            this.m_buttonCancel.Text = "&Cancel";
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(200, 224);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOk.TabIndex = 4;
            this.m_buttonOk.Text = "&Ok";
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOk_Click);
            // 
            // m_textBoxHeight
            // 
            this.m_textBoxHeight.Location = new System.Drawing.Point(80, 256);
            this.m_textBoxHeight.Name = "m_textBoxHeight";
            this.m_textBoxHeight.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_textBoxHeight.Size = new System.Drawing.Size(96, 20);
            this.m_textBoxHeight.TabIndex = 3;
            // 
            // m_textBoxWidth
            // 
            this.m_textBoxWidth.Location = new System.Drawing.Point(80, 224);
            this.m_textBoxWidth.Name = "m_textBoxWidth";
            this.m_textBoxWidth.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_textBoxWidth.Size = new System.Drawing.Size(96, 20);
            this.m_textBoxWidth.TabIndex = 1;
            // 
            // m_labelHeight
            // 
            this.m_labelHeight.Location = new System.Drawing.Point(16, 256);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new System.Drawing.Size(56, 23);
            this.m_labelHeight.TabIndex = 2;
            this.m_labelHeight.Text = "Height";
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.Location = new System.Drawing.Point(16, 224);
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(56, 23);
            this.m_labelWidth.TabIndex = 0;
            this.m_labelWidth.Text = "Width";
            // 
            // pictureBoxMainGroup
            // 
            this.pictureBoxMainGroup.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxMainGroup.Location = new System.Drawing.Point(6, 4);
            this.pictureBoxMainGroup.Name = "pictureBoxMainGroup";
            this.pictureBoxMainGroup.Size = new System.Drawing.Size(216, 196);
            this.pictureBoxMainGroup.TabIndex = 19;
            this.pictureBoxMainGroup.TabStop = false;
            this.pictureBoxMainGroup.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.pictureBoxMainGroup);
            this.panel1.Location = new System.Drawing.Point(304, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 208);
            this.panel1.TabIndex = 10;
            // 
            // m_treeViewGroupProperty
            // 
            this.m_treeViewGroupProperty.HideSelection = false;
            this.m_treeViewGroupProperty.Location = new System.Drawing.Point(0, 0);
            this.m_treeViewGroupProperty.Name = "m_treeViewGroupProperty";
            this.m_treeViewGroupProperty.Size = new System.Drawing.Size(296, 208);
            this.m_treeViewGroupProperty.Sorted = true;
            this.m_treeViewGroupProperty.TabIndex = 9;
            this.m_treeViewGroupProperty.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewGroupProperty_AfterSelect);
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonApply.Location = new System.Drawing.Point(320, 240);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.Size = new System.Drawing.Size(96, 23);
            this.m_buttonApply.TabIndex = 6;
            this.m_buttonApply.Text = "Apply Changes";
            // 
            // m_buttonUndo
            // 
            this.m_buttonUndo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonUndo.Location = new System.Drawing.Point(432, 240);
            this.m_buttonUndo.Name = "m_buttonUndo";
            this.m_buttonUndo.Size = new System.Drawing.Size(96, 23);
            this.m_buttonUndo.TabIndex = 7;
            this.m_buttonUndo.Text = "Undo Changes";
            // 
            // m_label1
            // 
            this.m_label1.Location = new System.Drawing.Point(8, 296);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(536, 112);
            this.m_label1.TabIndex = 8;
            this.m_label1.Text = "label1";
            this.m_label1.Visible = false;
            // 
            // GroupPropertyEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 319);
            this.Controls.Add(this.m_label1);
            this.Controls.Add(this.m_buttonApply);
            this.Controls.Add(this.m_treeViewGroupProperty);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonOk);
            this.Controls.Add(this.m_textBoxHeight);
            this.Controls.Add(this.m_textBoxWidth);
            this.Controls.Add(this.m_labelHeight);
            this.Controls.Add(this.m_labelWidth);
            this.Controls.Add(this.m_buttonUndo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupPropertyEditor";
            this.ShowInTaskbar = false;
            this.Text = "GroupPropertyEditor";
            this.Activated += new System.EventHandler(this.GroupPropertyEditor_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainGroup)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
		#region Event handlers
		/// <summary>
		/// This runs on every activation, so magnets and the tree are rebuilt whenever the dialog
		/// regains focus, not only when it first opens.
		/// </summary>
		private void GroupPropertyEditor_Activated(object sender, System.EventArgs e)
		{
			foreach(PatternElement patternElement in MainGroup)
			{
				patternElement.CreateMagnets();
			}
			pictureBoxMainGroup.Invalidate();
			m_mainGroup.ShapeColor = Color.Red;
			FillMainFigureParams2();
		}
		
		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The picture box grows to the group's size plus one magnet radius so that magnet
			// circles near the far edge stay inside it; the panel around it scrolls once it is
			// larger than the panel.
			pictureBoxMainGroup.Width = Convert.ToInt32(m_mainGroup.ShapeSize().Width + Magnet.RADIUS);
			pictureBoxMainGroup.Height = Convert.ToInt32(m_mainGroup.ShapeSize().Height + Magnet.RADIUS);
			foreach(PatternElement patternElement in m_mainGroup)
			{
				Pen pen = new Pen(patternElement.ShapeColor);
				// Rectangles are shifted by the group's origin. An element at 50,30 in a group at
				// 40,20 is drawn at 10,11, because Y gets an extra 1.
				e.Graphics.FillRectangle(pen.Brush, patternElement.BoundingBoxLocation.X-m_mainGroup.BoundingBoxLocation.X, patternElement.BoundingBoxLocation.Y-m_mainGroup.BoundingBoxLocation.Y+1, patternElement.Size.Width-1, patternElement.Size.Height-1);
				pen.Dispose();
			}

			//Magnets of pulled elements
			foreach(PatternElement patternElement in m_mainGroup)
			{
				if(patternElement.Pulled == true)
				{
					Pen pen = new Pen(Color.Black);
					// Only the magnet the element snapped with is drawn, as a filled circle of
					// diameter 2*RADIUS centred on its location. Unlike the rectangles, that
					// location is not shifted by the group origin.
					e.Graphics.FillEllipse(pen.Brush, patternElement.PEMagnets[patternElement.SnapedWithMagnet].Location.X-Magnet.RADIUS, patternElement.PEMagnets[patternElement.SnapedWithMagnet].Location.Y-Magnet.RADIUS, Magnet.RADIUS*2, Magnet.RADIUS*2);
					pen.Dispose();
				}
			}
		}
		private void FillMainFigureParams2()
		{
			if(m_mainGroup == null)
				return;
			m_treeViewGroupProperty.Nodes.Clear();
			int i = 0;
			foreach(PatternElement patternElement in m_mainGroup)
			{
				// Root nodes are keyed by the template's text. The inner loop looks for a root
				// already made for the same template, so figures that share a template gather
				// under one node.
				System.Windows.Forms.TreeNode treeNode = new TreeNode(((ElementTemplate)m_templateManager.Templates[patternElement.Template]).ToString());
				for(int j=0; j < m_treeViewGroupProperty.Nodes.Count; j++)
				{
					if(m_treeViewGroupProperty.Nodes[j].ToString() == treeNode.ToString())
					{
						// The counter i numbers figures in enumeration order across all templates.
						// The angle is cast to int and then multiplied by 90, so a value of 2
						// shows as 180.
						m_treeViewGroupProperty.Nodes[j].Nodes.Add("Figure " + (++i) + ": " + patternElement.UserSize.ToString() + " (Angle = " + ((int)patternElement.Angle*90) + ")");
						treeNode = null;
						break;
					}
				}
				if(treeNode != null)
				{
					treeNode.Nodes.Add("Figure " + (++i) + ": " + patternElement.UserSize.ToString() + " (Angle = " + ((int)patternElement.Angle*90) + ")");
					m_treeViewGroupProperty.Nodes.Add(treeNode);
				}
			}
		}
		private void OnTreeViewGroupProperty_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// A selected node with no children is a figure leaf, so only template roots go on to
			// load sizes and highlight figures.
			if(m_treeViewGroupProperty.SelectedNode.FirstNode == null)
				return;
			m_currTemplate = m_templateManager.FindTemplateByString(m_treeViewGroupProperty.SelectedNode.Text);
			m_mainGroup.ShapeColor = Color.Red;
			if(m_currTemplate == -1)
				return;
			ElementTemplate elementTemplate = (ElementTemplate)m_templateManager.Templates[m_currTemplate];
			m_textBoxWidth.Text = elementTemplate.Width.ToString();
			m_textBoxHeight.Text = elementTemplate.Height.ToString();
			// Figures of the chosen template are painted purple so they stand out in the preview.
			foreach(PatternElement patternElement in m_mainGroup)
			{
				if(patternElement.Template == m_currTemplate)
					patternElement.ShapeColor = Color.Purple;
			}
			pictureBoxMainGroup.Invalidate();
		}	
		private void OnButtonOk_Click(object sender, System.EventArgs e)
		{
			if(m_currTemplate == -1)
				return;
			double width, height;
			if(!double.TryParse(m_textBoxWidth.Text, out width) || !double.TryParse(m_textBoxHeight.Text, out height))
				return;
			float currWidth = (float)width;
			float currHeight = (float)height;

			// The old template size is kept before it is overwritten, because it is the base for
			// rescaling each figure.
			SizeF oldSize = ((ElementTemplate)m_templateManager.Templates[m_currTemplate]).TemplateSize;
			((ElementTemplate)m_templateManager.Templates[m_currTemplate]).TemplateSize = new SizeF(currWidth, currHeight);
			m_buttonCancel.Enabled = true;
			foreach(PatternElement patternElement in m_mainGroup)
			{
				if(patternElement.Template == m_currTemplate)
				{
					// A figure whose size differs from the old template size keeps its ratio to
					// it. With an old size of 10x10, a figure of 20x5 and a new size of 30x30, the
					// figure becomes 60x15; a figure equal to the old size simply takes the new
					// size.
					if(oldSize != patternElement.UserSize)
					{
						patternElement.UserSize = new SizeF(currWidth  * patternElement.UserSize.Width / oldSize.Width, currHeight * patternElement.UserSize.Height / oldSize.Height);
						patternElement.CreateMagnets();
					}
					else
					{
						patternElement.UserSize = new SizeF(currWidth , currHeight);
						patternElement.CreateMagnets();
					}
				}
			}
			// After the sizes change, the group's size, its magnet array and the element positions
			// are recomputed in this order, and only then are the tree and preview refreshed.
			m_mainGroup.CountShapeSize();
			m_mainGroup.GenerateMagnetArray();
			m_mainGroup.PullElemnts(false);
			FillMainFigureParams2();
			pictureBoxMainGroup.Invalidate();
		}
		#endregion
	}

}
