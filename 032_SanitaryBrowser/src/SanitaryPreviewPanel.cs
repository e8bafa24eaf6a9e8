/*
 * A user control that places an object icon beside three caption and value label pairs for brand,
 * series and code, and renders itself into a bitmap. The constructor fills the captions from
 * resource strings; RenderPreview fills the values and returns the image.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
	internal class SanitaryPreviewPanel : UserControl
	{
		private IContainer components;

		private PictureBox m_pictureBoxObject;

		private Label m_labelBrand;

		private Label m_labelSeries;

		private Label m_labelCode;

		private Label m_labelBrandText;

		private Label m_labelSeriesText;

		private Label m_labelCodeText;

		public SanitaryPreviewPanel()
		{
			InitializeComponent();
			// Replaces the designer's fixed English captions with resource strings and appends a
			// colon to each one.
			m_labelBrand.Text = string.Format("{0}:", DrametroResourceStrings.BRAND);
			m_labelSeries.Text = string.Format("{0}:", DrametroResourceStrings.SERIES);
			m_labelCode.Text = string.Format("{0}:", DrametroResourceStrings.CODE);
		}

		/// <summary>
		/// Fills the value labels and the icon and applies the current skin colors, so each render
		/// uses the active color scheme. It then draws the control into a new bitmap sized 256 by
		/// 50 after DPI compensation, which the caller owns.
		/// </summary>
		public Image RenderPreview(Image objectIcon, string brandName, string seriesName, string objectCode)
		{
			m_labelBrandText.Text = brandName;
			m_labelSeriesText.Text = seriesName;
			m_labelCodeText.Text = objectCode;
			m_pictureBoxObject.Image = objectIcon;
			BackColor = ColorSchema.PanelBackgroundColor;
			ForeColor = ColorSchema.FontColor;
			Bitmap bitmap = new Bitmap(DpiCompensateHelper.CompensateDpi(256), DpiCompensateHelper.CompensateDpi(50));
			DrawToBitmap(bitmap, new Rectangle(0, 0, DpiCompensateHelper.CompensateDpi(256), DpiCompensateHelper.CompensateDpi(256)));
			return bitmap;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			m_pictureBoxObject = new System.Windows.Forms.PictureBox();
			m_labelBrand = new System.Windows.Forms.Label();
			m_labelSeries = new System.Windows.Forms.Label();
			m_labelCode = new System.Windows.Forms.Label();
			m_labelBrandText = new System.Windows.Forms.Label();
			m_labelSeriesText = new System.Windows.Forms.Label();
			m_labelCodeText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)m_pictureBoxObject).BeginInit();
			SuspendLayout();
			m_pictureBoxObject.Location = new System.Drawing.Point(13, 0);
			m_pictureBoxObject.Name = "m_pictureBoxObject";
			m_pictureBoxObject.Size = new System.Drawing.Size(50, 50);
			m_pictureBoxObject.TabIndex = 0;
			m_pictureBoxObject.TabStop = false;
			m_labelBrand.Anchor = System.Windows.Forms.AnchorStyles.Right;
			m_labelBrand.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_labelBrand.Location = new System.Drawing.Point(68, 3);
			m_labelBrand.Name = "m_labelBrand";
			m_labelBrand.Size = new System.Drawing.Size(55, 13);
			m_labelBrand.TabIndex = 1;
			m_labelBrand.Text = "Brand:";
			m_labelBrand.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_labelSeries.Anchor = System.Windows.Forms.AnchorStyles.Right;
			m_labelSeries.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_labelSeries.Location = new System.Drawing.Point(68, 18);
			m_labelSeries.Name = "m_labelSeries";
			m_labelSeries.Size = new System.Drawing.Size(55, 13);
			m_labelSeries.TabIndex = 2;
			m_labelSeries.Text = "Series:";
			m_labelSeries.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_labelCode.Anchor = System.Windows.Forms.AnchorStyles.Right;
			m_labelCode.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_labelCode.Location = new System.Drawing.Point(68, 34);
			m_labelCode.Name = "m_labelCode";
			m_labelCode.Size = new System.Drawing.Size(55, 13);
			m_labelCode.TabIndex = 3;
			m_labelCode.Text = "Code:";
			m_labelCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_labelBrandText.Location = new System.Drawing.Point(122, 3);
			m_labelBrandText.Name = "m_labelBrandText";
			m_labelBrandText.Size = new System.Drawing.Size(123, 13);
			m_labelBrandText.TabIndex = 4;
			m_labelBrandText.Text = "Brand text";
			m_labelSeriesText.Location = new System.Drawing.Point(122, 18);
			m_labelSeriesText.Name = "m_labelSeriesText";
			m_labelSeriesText.Size = new System.Drawing.Size(123, 13);
			m_labelSeriesText.TabIndex = 5;
			m_labelSeriesText.Text = "Series text";
			m_labelCodeText.Location = new System.Drawing.Point(123, 34);
			m_labelCodeText.Name = "m_labelCodeText";
			m_labelCodeText.Size = new System.Drawing.Size(123, 13);
			m_labelCodeText.TabIndex = 6;
			m_labelCodeText.Text = "Code text";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			base.Controls.Add(m_labelCodeText);
			base.Controls.Add(m_labelSeriesText);
			base.Controls.Add(m_labelBrandText);
			base.Controls.Add(m_labelCode);
			base.Controls.Add(m_labelSeries);
			base.Controls.Add(m_labelBrand);
			base.Controls.Add(m_pictureBoxObject);
			base.Name = "SanitaryStackPreviewGenerator";
			base.Size = new System.Drawing.Size(256, 50);
			((System.ComponentModel.ISupportInitialize)m_pictureBoxObject).EndInit();
			ResumeLayout(false);
		}
	}
}
