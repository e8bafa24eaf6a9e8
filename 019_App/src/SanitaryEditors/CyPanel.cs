/*
 * Dialog that lets the user pick one variation of a sanitary object from thumbnails. It hosts a
 * WPF SanitaryMaterialSelectionControl inside a Windows Forms ElementHost. The constructor creates
 * the control, InitForm attaches it as the host's child, SetVariations stores the group and object
 * and asks the control to fill its list, and GetSelectedVariationItem reads the selection back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace SanitaryEditors
{
	public class CyPanel : Priteza.Framework.UI.StandardDialog
	{
		private ISanitaryVariationGroup _variationGroup = null;
		private ISanitary _sanitaryObject = null;

		#region Windows Form Designer generated code
		
		public CyPanel() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Created after InitializeComponent but not attached yet; the designer code leaves the
			// host's Child null and InitForm assigns it.
			this.SaniMaterialSelectionControl = new SanitaryMaterialSelectionControl();
		}

		private SanitaryMaterialSelectionControl SaniMaterialSelectionControl
		{ get; set; }

		protected override void	InitForm ()
		{
			base.InitForm();
			m_elementHost.Child = SaniMaterialSelectionControl;
		}

		/// <summary>
		/// Returns null when no thumbnail is selected.
		/// </summary>
		public ISanitaryVariationItem GetSelectedVariationItem ()
		{
			return this.SaniMaterialSelectionControl.GetSelectedVariationItem();
		}

		/// <summary>
		/// The control fills only an empty list, so a second call with other variations keeps the
		/// first set of thumbnails even though the stored fields change.
		/// </summary>
		public void SetVariations (ISanitaryVariationGroup variationGroup, ISanitary sanitaryObject)
		{
			_variationGroup = variationGroup;
			_sanitaryObject = sanitaryObject;
			FillInternal();
		}

		private void FillInternal ()
		{
			this.SaniMaterialSelectionControl.FillVariations(_variationGroup, _sanitaryObject);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Integration.ElementHost m_elementHost;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.m_elementHost = new System.Windows.Forms.Integration.ElementHost();
			this.SuspendLayout();
			// 
			// m_elementHost
			// 
			this.m_elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_elementHost.Location = new System.Drawing.Point(0, 0);
			this.m_elementHost.Name = "m_elementHost";
			this.m_elementHost.Size = new System.Drawing.Size(635, 408);
			this.m_elementHost.TabIndex = 0;
			this.m_elementHost.Text = "elementHost1";
			this.m_elementHost.Child = null;
			// 
			// SaniMaterialSelectionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(635, 408);
			this.Controls.Add(this.m_elementHost);
			this.Name = "SaniMaterialSelectionForm";
			this.Text = "SaniMaterialSelectionForm";
			this.Controls.SetChildIndex(this.m_elementHost, 0);
			this.ResumeLayout(false);

		}
		#endregion
		
		#endregion
	}
}
