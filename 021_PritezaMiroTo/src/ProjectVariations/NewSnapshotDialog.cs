/*
 * A dialog for naming a new room variation and picking a preview image for it from rendered
 * viewpoint thumbnails. ShowDialog suggests a free name and lets the user edit it.
 * ShowDialogInPreviewMode locks the current variation's name and only offers image selection. Both
 * modes rebuild the thumbnail list before showing. Afterwards the caller reads the name, image and
 * viewpoint through the GetResult methods.
 */
namespace Priteza.MiroTo.ProjectVariations
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    using Priteza.Datamodel.Document.Variations;
    using Priteza.Datamodel.Viewpoints;
    using Priteza.Framework;
    using Priteza.Framework.Document;
    using Priteza.Framework.Document.Thumbnails;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.UI;

    public class NewSnapshotDialog : StandardDialog
    {
        /// <summary>
        /// Set by the two Show methods; when true, both validation overrides skip the name checks.
        /// </summary>
        private bool m_isPreviewMode;
        private IContainer components;
        private Label m_labelName;
        private AdvancedTextBox m_textBoxName;
        private Label m_labelThumbnail;
        private ListViewEx m_listViewThumbnails;
        /// <summary>
        /// Shared by the ImageList and the thumbnail renderer, so each 200x200 render fills its
        /// list slot exactly.
        /// </summary>
        private static readonly Size thumbnailSize = new Size(200, 200);

        /// <summary>
        /// Индекс выбранного вида.
        /// </summary>
        private int selectedViewpointItemIndex = -1;

        public NewSnapshotDialog()
        {
            this.InitializeComponent();
            // Drops the thumbnails when the main document closes, so the list keeps no views from
            // a closed document.
            Get.DocumentManager.OnClosedMainDocument += this.Clear;
        }

        private void Clear()
        {
            this.m_listViewThumbnails.Items.Clear();
        }

        /// <summary>
        /// Hides the base method rather than overriding it, so save mode is set up only when the
        /// call goes through a NewSnapshotDialog reference.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // параметры для сохранения
            this.SetOptionsToSave();

            return base.ShowDialog();
        }

        public DialogResult ShowDialogInPreviewMode()
        {
            this.Text = ControlsStrings.SELECT_PREVIEW;

            this.m_textBoxName.Enabled = false;
            this.m_isPreviewMode = true;

            // The name is copied here before the thumbnails are rebuilt, because
            // SetOptionsToPreview does not touch the text box.
            this.m_textBoxName.Text = Get.Document.CurrentProjectVariationInfo.Name;

            this.SetOptionsToPreview();

            return base.ShowDialog();
        }

        /// <summary>
        /// Returns an empty string when the input is accepted; otherwise it returns the warning
        /// text. Here that means a snapshot already has the typed name.
        /// </summary>
        protected override string CheckValidInputData()
        {
            if (this.m_isPreviewMode)
            {
                return string.Empty;
            }

            string name = this.GetResultName();
            RoomSnapshot snapshot = Get.Document.VariationsManager.GetSnapshotByName(name);
            if (snapshot != null)
            {
                return ControlsStrings.VARIATION_WITH_THE_SAME_NAME_ALREADY_EXISTS_WARNING;
            }

            return string.Empty;
        }

        protected override bool CheckValidInputDataEx()
        {
            // Preview mode only picks an image, so the name is not checked.
            if (this.m_isPreviewMode)
            {
                return true;
            }

            // Rejects blank names and names containing characters that are invalid in file names,
            // and shows a message box when it does.
            return CheckName(this.m_textBoxName.Text);
        }

        /// <summary>
        /// Параметры для сохранения.
        /// </summary>
        private void SetOptionsToSave()
        {
            this.Text = ControlsStrings.NEW_VARIATION;

            // параметры для сохранения
            this.m_textBoxName.Enabled = true;
            this.m_isPreviewMode = false;

            this.m_textBoxName.Text = GetNextVariationName();

            this.SetOptionsToPreview();
        }

        /// <summary>
        /// Параметры просмотра.
        /// </summary>
        private void SetOptionsToPreview()
        {
            // Clearing first makes item indices start at 0 again, which keeps them equal to the
            // image indices assigned in FillThumbnails.
            this.m_listViewThumbnails.Items.Clear();

            this.FillThumbnails();

            if (this.m_listViewThumbnails.Items.Count > 0)
            {
                // выделить элемент по умолчанию
                this.m_listViewThumbnails.Items[0].Selected = true;
            }
        }

        private void FillThumbnails()
        {
            if (Get.CurLevel == null)
            {
                return;
            }

            // A new ImageList is built on every fill. Each item's image index is the same as its
            // position in Items, which GetResultThumbnail relies on.
            ImageList imageList = new ImageList { ImageSize = thumbnailSize, ColorDepth = ColorDepth.Depth32Bit };

            // порядковый номер добавляемого элемента списка
            int itemNumber = 0;

            // добавить "вид из камеры"
            if (Get.Camera.Initialized)
            {
                Viewpoint curViewpoint = new Viewpoint(string.Empty);
                // A snapshot of the live camera, including which objects on the current level are
                // hidden.
                curViewpoint.Assign(Get.Camera);
                curViewpoint.SaveInvisibleObjects(Get.CurLevel);
                TopViewpoint topViewpoint = new TopViewpoint();
                topViewpoint.Recreate(Get.CurRoom);
                // If the camera already sits at the room's top view, the top viewpoint stands in
                // for the current view. For example, with an initialized camera at the top view,
                // the list gets one current-view item backed by the top viewpoint, and the
                // top-view block below adds nothing.
                if (topViewpoint.IsCameraInViewpoint(Get.Camera))
                {
                    curViewpoint = topViewpoint;
                }

                Image thumbnail = GetThumbnail(curViewpoint);
                imageList.Images.Add(thumbnail);
                this.m_listViewThumbnails.Items.Add(new ListViewItem(ControlsStrings.CURRENTVIEW, itemNumber) { Tag = curViewpoint });
                itemNumber++;
            }

            // добавить "вид сверху"
            TopViewpoint topViewpoint2 = new TopViewpoint();
            topViewpoint2.Recreate(Get.CurRoom);
            if (!topViewpoint2.IsCameraInViewpoint(Get.Camera))
            {
                // Without an initialized camera, no current-view item was added above, so the top
                // view is labelled as the current view.
                string description = Get.Camera.Initialized ? ControlsStrings.TOPVIEW : ControlsStrings.CURRENTVIEW;
                Image thumbnail = GetThumbnail(topViewpoint2);
                imageList.Images.Add(thumbnail);
                this.m_listViewThumbnails.Items.Add(new ListViewItem(description, itemNumber) { Tag = topViewpoint2 });
                itemNumber++;
            }

            int count = 0;

            // добавить остальные виды
            foreach (Viewpoint vp in Priteza.Framework.Get.Document.Viewpoints)
            {
                // Exact EmptyViewpoint instances are skipped, since subclasses would not match
                // GetType, and so are views the camera is already in.
                if (vp.GetType() == typeof(EmptyViewpoint) || vp.IsCameraInViewpoint(Get.Camera))
                {
                    continue;
                }

                AutoViewpoint autoVp = vp as AutoViewpoint;
                if (autoVp != null)
                {
                    // автоматические виды в список не включаются
                    continue;
                }

                Image thumbnail = GetThumbnail(vp);
                imageList.Images.Add(thumbnail);
                this.m_listViewThumbnails.Items.Add(new ListViewItem(vp.Description, itemNumber) { Tag = vp });
                itemNumber++;
                count++;
                // The check runs after the increment, so at most four document viewpoints are
                // listed. For example, with six eligible views, the loop breaks after the fourth,
                // when count becomes 4.
                if (count > 3)
                {
                    break;
                }
            }

            this.m_listViewThumbnails.SmallImageList = imageList;
            this.m_listViewThumbnails.LargeImageList = imageList;

            if (this.m_listViewThumbnails.Items.Count > 0)
            {
                this.m_listViewThumbnails.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// A null viewpoint falls back to the document manager's default viewpoint, so a thumbnail
        /// is rendered in both cases.
        /// </summary>
        public static Image GetThumbnail(Priteza.Datamodel.Viewpoints.Viewpoint vp)
        {
            if (vp != null)
            {
                return ProjectThumbnailMaker.GetThumbnail(thumbnailSize, vp, false, true, false);
            }

            Viewpoint viewpoint = Get.DocumentManager.GetDefaultViewpoint();

            return ProjectThumbnailMaker.GetThumbnail(thumbnailSize, viewpoint, false, true, false);
        }

        /// <summary>
        /// Returns the current variation's name, or a newly generated free name when that name is
        /// null or empty.
        /// </summary>
        public static string GetVariationName()
        {
            if (string.IsNullOrEmpty(Get.Document.CurrentProjectVariationInfo.Name))
            {
                string name = GetNextVariationName();
                return name;
            }

            return Get.Document.CurrentProjectVariationInfo.Name;
        }

        /// <summary>
        /// Counting starts one past the number of snapshots and moves up until no snapshot has the
        /// name. For example, with snapshots numbered 1, 2 and 4, the count is 3: it tries 4, which
        /// is taken, then returns the VARIATION string, a space and 5.
        /// </summary>
        public static string GetNextVariationName()
        {
            int count = Get.Document.VariationsManager.RoomSnapshots.Count;
            int number = count;
            string name;
            do
            {
                number++;
                string numberOfVariation = number.ToString(CultureInfo.InvariantCulture);
                name = ControlsStrings.VARIATION + " " + numberOfVariation;
            }
            while (Get.Document.VariationsManager.RoomSnapshots.GetByName(name) != null);

            return name;
        }

        internal static bool CheckName(string name)
        {
            bool valid = !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
            if (!valid)
            {
                PritezaMessageBox.Show(FrameworkStrings.INCORRECT_NAME_OF_THE_SET, PritezaMessageBoxTypes.Information, false, null);
            }

            return valid;
        }

        /// <summary>
        /// Получить введенное имя.
        /// </summary>
        /// <returns>Введенное имя.</returns>
        public string GetResultName()
        {
            return this.m_textBoxName.Text;
        }

        /// <summary>
        /// Получить выбранное превью.
        /// </summary>
        public Image GetResultThumbnail()
        {
            // SelectedItems[0] is the only selection because MultiSelect is off. Its position in
            // Items is used directly as the image index.
            if (this.m_listViewThumbnails.SelectedItems.Count > 0)
            {
                int idx = this.m_listViewThumbnails.Items.IndexOf(this.m_listViewThumbnails.SelectedItems[0]);
                return this.m_listViewThumbnails.LargeImageList.Images[idx];
            }
            else if (this.m_listViewThumbnails.Items.Count > 0)
            {
                // With nothing selected, the first image is returned as the default, which is the
                // current or top view when one was listed.
                return this.m_listViewThumbnails.LargeImageList.Images[0];
            }

            return null;
        }

        /// <summary>
        /// Получить выбранный вид.
        /// </summary>
        public Viewpoint GetResultViewpoint()
        {
            if (this.m_listViewThumbnails.SelectedItems.Count > 0)
            {
                // Tag holds the Viewpoint that was stored when the item was created. The result is
                // null when nothing is selected.
                return this.m_listViewThumbnails.SelectedItems[0].Tag as Viewpoint;
            }

            return null;
        }

        /// <summary>
        /// Событие выбора вида.
        /// </summary>
        private void M_listViewThumbnails_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void M_listViewThumbnails_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Only selections are recorded, so deselecting an item leaves the last selected index
            // in place.
            if (e.IsSelected == true)
            {
                this.selectedViewpointItemIndex = e.ItemIndex;
            }
        }

        /// <summary>
        /// Действия при закрытии документов.
        /// </summary>
        protected void OnClosingDocument()
        {
            this.m_listViewThumbnails.Items.Clear();
        }

        /// <summary>
        /// Очистить используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Значение <c>true</c>, если управляемые ресурсы должны быть удалены; иначе <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, and only if it was
            // created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The thumbnail list is anchored on all sides so it grows with the
        /// resizable dialog, and single selection is enforced.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelName = new Label();
            this.m_textBoxName = new AdvancedTextBox();
            this.m_labelThumbnail = new Label();
            this.m_listViewThumbnails = new ListViewEx();
            this.SuspendLayout();

            // 
            // m_labelName
            // 
            this.m_labelName.Location = new Point(12, 9);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new Size(304, 37);
            this.m_labelName.TabIndex = 0;
            this.m_labelName.Text = "Name:";
            this.m_labelName.TextAlign = ContentAlignment.MiddleLeft;

            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxName.Location = new Point(15, 41);
            this.m_textBoxName.MaxLength = 100;
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new Size(379, 26);
            this.m_textBoxName.TabIndex = 1;

            // 
            // m_labelThumbnail
            // 
            this.m_labelThumbnail.Location = new Point(12, 70);
            this.m_labelThumbnail.Name = "m_labelThumbnail";
            this.m_labelThumbnail.Size = new Size(304, 37);
            this.m_labelThumbnail.TabIndex = 2;
            this.m_labelThumbnail.Text = "Thumbnail:";
            this.m_labelThumbnail.TextAlign = ContentAlignment.MiddleLeft;

            // 
            // m_listViewThumbnails
            // 
            this.m_listViewThumbnails.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_listViewThumbnails.BorderStyle = BorderStyle.None;
            this.m_listViewThumbnails.BottomTextMargin = 1;
            this.m_listViewThumbnails.GradientLightenPercentage = 50;
            this.m_listViewThumbnails.HideSelectionAdvanced = true;
            this.m_listViewThumbnails.Location = new Point(15, 101);
            this.m_listViewThumbnails.MultiSelect = false;
            this.m_listViewThumbnails.NAImg = null;
            this.m_listViewThumbnails.Name = "m_listViewThumbnails";
            this.m_listViewThumbnails.ShadowStartColor = Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.m_listViewThumbnails.Size = new Size(732, 254);
            this.m_listViewThumbnails.TabIndex = 3;
            this.m_listViewThumbnails.TopImageMargin = 1;
            this.m_listViewThumbnails.UseCompatibleStateImageBehavior = false;
            this.m_listViewThumbnails.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.M_listViewThumbnails_ItemSelectionChanged);
            this.m_listViewThumbnails.SelectedIndexChanged += new EventHandler(this.M_listViewThumbnails_SelectedIndexChanged);

            // 
            // NewSnapshotDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(761, 445);
            this.Controls.Add(this.m_listViewThumbnails);
            this.Controls.Add(this.m_textBoxName);
            this.Controls.Add(this.m_labelThumbnail);
            this.Controls.Add(this.m_labelName);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimumSize = new Size(289, 339);
            this.Name = "NewSnapshotDialog";
            this.ShowIcon = false;
            this.Text = "New Variation";
            this.Controls.SetChildIndex(this.m_labelName, 0);
            this.Controls.SetChildIndex(this.m_labelThumbnail, 0);
            this.Controls.SetChildIndex(this.m_textBoxName, 0);
            this.Controls.SetChildIndex(this.m_listViewThumbnails, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
