/*
 * Shows one sanitary object's details in a borderless, topmost form: preview image, brand, series,
 * order number, type, size in the current unit, and price. ShowSanitary fills the fields, and
 * ShowAt places the form above and to the left of a point inside a parent control, showing it only
 * when it fits there. The form hides as soon as the mouse moves over it. Its panel colour follows
 * the skin: it is set on load and again on every theme change, through the event subscribed in the
 * constructor.
 */
namespace SanitaryBrowser
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using global::Priteza.ElneNo;
    using global::Priteza.Datamodel.Architect.SanitaryObjects;
    using global::Priteza.Framework;
    using global::Priteza.Framework.Skin;

    public partial class SanitaryObjectToolTip : Form
    {
        private IContainer components;

        private PictureBox m_pictureBoxPreview;

        private Label m_labelBrand;

        private Label m_labelSeries;

        private Label m_labelOrderNumber;

        private Label m_labelType;

        private Label m_labelSize;

        private Label m_labelPrice;

        private Label m_labelBrandNameValue;

        private Label m_labelSeriesNameValue;

        private Label m_labelOrderNumberValue;

        private Label m_labelTypeValue;

        private Label m_labelSizeValue;

        private Label m_labelPriceValue;

        private Panel m_panelMain;

        private Label m_labelDescription;

        public SanitaryObjectToolTip()
        {
            this.InitializeComponent();
            Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinThemeChanged);
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            this.ApplySkin();
        }

        private void ApplySkin()
        {
            this.m_panelMain.BackColor = ColorSchema.PanelBackgroundColor;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.LocalizeTexts();
            this.ApplySkin();
        }

        private void LocalizeTexts()
        {
            this.m_labelBrand.Text = DrametroResourceStrings.BRAND;
            this.m_labelSeries.Text = DrametroResourceStrings.SERIES;
            this.m_labelOrderNumber.Text = FrameworkStrings.ORDER_NUMBER;
            this.m_labelType.Text = FrameworkStrings.TYPE;
            this.m_labelSize.Text = FrameworkStrings.SIZE;
            this.m_labelPrice.Text = FrameworkStrings.PRICE;
        }

        /// <summary>
        /// location is in screen coordinates. The form's bottom-right corner is placed there, then
        /// converted to the parent's client coordinates. With a null parent, or when the form
        /// cannot fit inside the parent, it returns without showing the form.
        /// </summary>
        public void ShowAt(System.Drawing.Point location, Control parent)
        {
            this.Parent = parent;
            if (this.Parent == null)
            {
                return;
            }

            this.SendToBack();
            this.Location = this.Parent.PointToClient(new System.Drawing.Point(location.X - this.Width, location.Y - this.Height));
            if (!this.FitIntoParent())
            {
                return;
            }

            this.Visible = true;
            this.BringToFront();
            this.Show();
        }

        public void ShowSanitary(ISanitary sanitary, bool showDescription)
        {
            this.FillValues(sanitary, showDescription);
        }

        /// <summary>
        /// Converts the screen mouse position to client coordinates before testing it against the
        /// client area.
        /// </summary>
        public bool IsCursorOver()
        {
            return this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition));
        }

        /// <summary>
        /// Refills every field for one product. Description is shown only when the second argument
        /// is true; otherwise it is empty.
        /// </summary>
        /// <summary>
        /// The object's thumbnail fitted into the preview box, or the skin's "not available" image
        /// when the thumbnail cannot be read.
        /// </summary>
        private System.Drawing.Image GetPreviewImage(ISanitary sanitaryObject)
        {
            System.Drawing.Image image = global::Priteza.Framework.Util.ImageUtil.DecodeVsJpeg(sanitaryObject.ThumbnailFileName, true);
            // When decoding yields null, the skin's NA_big image is used; either way the image is
            // scaled to the picture box size on a transparent background.
            if (image == null)
            {
                image = Priteza.Framework.Get.SkinManager.GetImageById("\\ImageListView\\NA_big.jpg");
            }
            return global::Priteza.Framework.Util.ImageUtil.FitImageToScale(image, this.m_pictureBoxPreview.Size, System.Drawing.Color.Transparent, true);
        }

        private void FillValues(ISanitary sanitaryObject, bool showDescription)
        {
            this.m_pictureBoxPreview.Image = this.GetPreviewImage(sanitaryObject);
            this.m_labelDescription.Text = showDescription ? sanitaryObject.Description : string.Empty;
            this.m_labelBrandNameValue.Text = sanitaryObject.BrandName;
            this.m_labelSeriesNameValue.Text = sanitaryObject.Series?.DescriptionExtended;
            // An empty or null order number shows the object ID instead.
            this.m_labelOrderNumberValue.Text = string.IsNullOrEmpty(sanitaryObject.OrderNumber) ? sanitaryObject.ObjectID : sanitaryObject.OrderNumber;
            this.m_labelTypeValue.Text = sanitaryObject.GetObjectType().Description;
            string sizeText;
            // Both branches rewrite the size caption with the unit, replacing the plain caption
            // set by LocalizeTexts; values are width, thickness, height.
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.INCH)
            {
                this.m_labelSize.Text = string.Format("{0} ({1})", FrameworkStrings.SIZE, FrameworkStrings.UNIT_NAME_INCH);
                sizeText = string.Concat(new object[]
                {
                    Unit.ConvertMillimetersToFeet(sanitaryObject.Width),
                    "; ",
                    Unit.ConvertMillimetersToFeet(sanitaryObject.Thickness),
                    "; ",
                    Unit.ConvertMillimetersToFeet(sanitaryObject.Height)
                });
            }
            else
            {
                this.m_labelSize.Text = string.Format("{0} ({1})", FrameworkStrings.SIZE, Get.CurrentUnit == Unit.cm ? FrameworkStrings.UNIT_CM : FrameworkStrings.UNIT_MM);
                // Sizes are held in millimetres: in cm they are divided by 10 and rounded to one
                // decimal, so a width of 600 shows as 60; in mm they are rounded to whole numbers.
                int divisor = (Get.CurrentUnit == Unit.cm) ? 10 : 1;
                int decimals = (Get.CurrentUnit == Unit.cm) ? 1 : 0;
                sizeText = string.Concat(new object[]
                {
                    Math.Round(sanitaryObject.Width / divisor, decimals),
                    " ; ",
                    Math.Round(sanitaryObject.Thickness / divisor, decimals),
                    " ; ",
                    Math.Round(sanitaryObject.Height / divisor, decimals)
                });
            }
            this.m_labelSizeValue.Text = sizeText;
            // A zero price hides both caption and value. Any other price shows them again, since
            // an earlier object may have hidden them.
            if (sanitaryObject.Price == decimal.Zero)
            {
                this.m_labelPrice.Visible = false;
                this.m_labelPriceValue.Visible = false;
                return;
            }
            this.m_labelPrice.Visible = true;
            this.m_labelPriceValue.Visible = true;
            this.m_labelPriceValue.Text = sanitaryObject.Price.ToString();
        }

        /// <summary>
        /// Moves the form off the parent's left or top edge, then reports whether its bounds lie
        /// wholly inside the client area. Example: a form 525 wide anchored at X 500 starts at -25
        /// and moves to 501, one pixel right of the point. A form that is too high moves down by
        /// its height, so its top lands on the point.
        /// </summary>
        private bool FitIntoParent()
        {
            var c = this.Parent.ClientRectangle;
            if (this.Location.X < c.X)
            {
                this.Location = new System.Drawing.Point(this.Location.X + this.Width + 1, this.Location.Y);
            }

            if (this.Location.Y < c.Y)
            {
                this.Location = new System.Drawing.Point(this.Location.X, this.Location.Y + this.Height);
            }

            return c.Contains(this.Bounds);
        }

        /// <summary>
        /// Hides the form on any mouse movement over it, so it leaves once the cursor reaches it.
        /// </summary>
        private void OnMouseMoveHide(object sender, MouseEventArgs e)
        {
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// A 250 by 250 preview sits at the left, with captions at x 256 and a bold value under
        /// each. The description runs across the top. The panel is docked inside 1 pixel of
        /// padding, so the darker form background shows as a border.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pictureBoxPreview = new PictureBox();
            this.m_labelBrand = new Label();
            this.m_labelSeries = new Label();
            this.m_labelOrderNumber = new Label();
            this.m_labelType = new Label();
            this.m_labelSize = new Label();
            this.m_labelPrice = new Label();
            this.m_labelBrandNameValue = new Label();
            this.m_labelSeriesNameValue = new Label();
            this.m_labelOrderNumberValue = new Label();
            this.m_labelTypeValue = new Label();
            this.m_labelSizeValue = new Label();
            this.m_labelPriceValue = new Label();
            this.m_panelMain = new Panel();
            this.m_labelDescription = new Label();
            ((ISupportInitialize)this.m_pictureBoxPreview).BeginInit();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            this.m_pictureBoxPreview.Location = new System.Drawing.Point(2, 38);
            this.m_pictureBoxPreview.Name = "m_pictureBoxPreview";
            this.m_pictureBoxPreview.Size = new System.Drawing.Size(250, 250);
            this.m_pictureBoxPreview.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pictureBoxPreview.TabIndex = 0;
            this.m_pictureBoxPreview.TabStop = false;
            this.m_labelBrand.AutoSize = true;
            this.m_labelBrand.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.m_labelBrand.Location = new System.Drawing.Point(256, 37);
            this.m_labelBrand.Name = "m_labelBrand";
            this.m_labelBrand.Size = new Size(70, 13);
            this.m_labelBrand.TabIndex = 1;
            this.m_labelBrand.Text = "Manufacturer";
            this.m_labelBrand.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelSeries.AutoSize = true;
            this.m_labelSeries.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.m_labelSeries.Location = new System.Drawing.Point(256, 80);
            this.m_labelSeries.Name = "m_labelSeries";
            this.m_labelSeries.Size = new Size(36, 13);
            this.m_labelSeries.TabIndex = 2;
            this.m_labelSeries.Text = "Series";
            this.m_labelSeries.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelOrderNumber.AutoSize = true;
            this.m_labelOrderNumber.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.m_labelOrderNumber.Location = new System.Drawing.Point(256, 122);
            this.m_labelOrderNumber.Name = "m_labelOrderNumber";
            this.m_labelOrderNumber.Size = new Size(71, 13);
            this.m_labelOrderNumber.TabIndex = 3;
            this.m_labelOrderNumber.Text = "Order number";
            this.m_labelOrderNumber.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelType.AutoSize = true;
            this.m_labelType.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.m_labelType.Location = new System.Drawing.Point(256, 164);
            this.m_labelType.Name = "m_labelType";
            this.m_labelType.Size = new Size(31, 13);
            this.m_labelType.TabIndex = 4;
            this.m_labelType.Text = "Type";
            this.m_labelType.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelSize.AutoSize = true;
            this.m_labelSize.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.m_labelSize.Location = new System.Drawing.Point(256, 206);
            this.m_labelSize.Name = "m_labelSize";
            this.m_labelSize.Size = new Size(27, 13);
            this.m_labelSize.TabIndex = 5;
            this.m_labelSize.Text = "Size";
            this.m_labelSize.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelPrice.AutoSize = true;
            this.m_labelPrice.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.m_labelPrice.Location = new System.Drawing.Point(256, 248);
            this.m_labelPrice.Name = "m_labelPrice";
            this.m_labelPrice.Size = new Size(31, 13);
            this.m_labelPrice.TabIndex = 6;
            this.m_labelPrice.Text = "Price";
            this.m_labelPrice.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelBrandNameValue.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.m_labelBrandNameValue.Location = new System.Drawing.Point(256, 56);
            this.m_labelBrandNameValue.Name = "m_labelBrandNameValue";
            this.m_labelBrandNameValue.Size = new Size(263, 20);
            this.m_labelBrandNameValue.TabIndex = 7;
            this.m_labelBrandNameValue.Text = "brandName";
            this.m_labelSeriesNameValue.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.m_labelSeriesNameValue.Location = new System.Drawing.Point(256, 98);
            this.m_labelSeriesNameValue.Name = "m_labelSeriesNameValue";
            this.m_labelSeriesNameValue.Size = new Size(263, 20);
            this.m_labelSeriesNameValue.TabIndex = 8;
            this.m_labelSeriesNameValue.Text = "seriesName";
            this.m_labelOrderNumberValue.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.m_labelOrderNumberValue.Location = new System.Drawing.Point(256, 141);
            this.m_labelOrderNumberValue.Name = "m_labelOrderNumberValue";
            this.m_labelOrderNumberValue.Size = new Size(263, 20);
            this.m_labelOrderNumberValue.TabIndex = 9;
            this.m_labelOrderNumberValue.Text = "order number";
            this.m_labelTypeValue.AutoEllipsis = true;
            this.m_labelTypeValue.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.m_labelTypeValue.Location = new System.Drawing.Point(256, 182);
            this.m_labelTypeValue.Name = "m_labelTypeValue";
            this.m_labelTypeValue.Size = new Size(263, 20);
            this.m_labelTypeValue.TabIndex = 10;
            this.m_labelTypeValue.Text = "type";
            this.m_labelSizeValue.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.m_labelSizeValue.Location = new System.Drawing.Point(256, 224);
            this.m_labelSizeValue.Name = "m_labelSizeValue";
            this.m_labelSizeValue.Size = new Size(263, 20);
            this.m_labelSizeValue.TabIndex = 11;
            this.m_labelSizeValue.Text = "size";
            this.m_labelPriceValue.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.m_labelPriceValue.Location = new System.Drawing.Point(256, 266);
            this.m_labelPriceValue.Name = "m_labelPriceValue";
            this.m_labelPriceValue.Size = new Size(263, 20);
            this.m_labelPriceValue.TabIndex = 12;
            this.m_labelPriceValue.Text = "price";
            this.m_panelMain.BackColor = SystemColors.Control;
            this.m_panelMain.Controls.Add(this.m_labelDescription);
            this.m_panelMain.Controls.Add(this.m_pictureBoxPreview);
            this.m_panelMain.Controls.Add(this.m_labelPriceValue);
            this.m_panelMain.Controls.Add(this.m_labelBrand);
            this.m_panelMain.Controls.Add(this.m_labelSizeValue);
            this.m_panelMain.Controls.Add(this.m_labelSeries);
            this.m_panelMain.Controls.Add(this.m_labelTypeValue);
            this.m_panelMain.Controls.Add(this.m_labelOrderNumber);
            this.m_panelMain.Controls.Add(this.m_labelOrderNumberValue);
            this.m_panelMain.Controls.Add(this.m_labelType);
            this.m_panelMain.Controls.Add(this.m_labelSeriesNameValue);
            this.m_panelMain.Controls.Add(this.m_labelSize);
            this.m_panelMain.Controls.Add(this.m_labelBrandNameValue);
            this.m_panelMain.Controls.Add(this.m_labelPrice);
            this.m_panelMain.Dock = DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(1, 1);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Padding = new Padding(1);
            this.m_panelMain.Size = new Size(523, 290);
            this.m_panelMain.TabIndex = 13;
            this.m_labelDescription.AutoEllipsis = true;
            this.m_labelDescription.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.m_labelDescription.Location = new System.Drawing.Point(9, 7);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new Size(510, 24);
            this.m_labelDescription.TabIndex = 13;
            this.m_labelDescription.Text = "Description";
            this.m_labelDescription.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlDark;
            this.ClientSize = new Size(525, 292);
            this.ControlBox = false;
            this.Controls.Add(this.m_panelMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SanitaryObjectToolTip";
            this.Padding = new Padding(1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SanitaryObjectToolTip";
            this.TopMost = true;
            this.MouseMove += new MouseEventHandler(this.OnMouseMoveHide);
            ((ISupportInitialize)this.m_pictureBoxPreview).EndInit();
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
