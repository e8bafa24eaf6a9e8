/*
 * Shows and edits the handle elements of a constructive aperture: an enable checkbox, a thumbnail
 * of the handle type and a preview of the handle material. Reset pulls state from the aperture's
 * HandleElement items into the controls. Clicks push changes back to every handle and then call
 * NotifyPropertiesChanged. The type and material dialogs are modeless: ShowDialog only takes a
 * callback, and the callback reads the chosen value and applies it. The thumbnails always reflect
 * the first suitable handle, so the editor assumes all handles share one type and material.
 */
namespace ApertureEditor;

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ApertureMaterialTools;
using HandleSelection;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Materials;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.LevelEditor;

// ReSharper disable once MemberCanBeInternal
public class ConstructiveHandleControl : ApertureControlBase<ConstructiveAperture>
{
    /// <summary>
    /// Static, so one dialog instance is shared by every ConstructiveHandleControl; its selected ID
    /// is overwritten before each show.
    /// </summary>
    private static readonly HandleSelectionDialog s_handleID = new HandleSelectionDialog();

    private IContainer components;
    private CheckBox m_checkBoxEnabled;
    private AdvancedLabel m_labelMaterial;
    private AdvancedLabel m_labelType;
    private AdvancedPictureBox m_pictureBoxMaterial;
    private AdvancedPictureBox m_pictureBoxType;

    #region Construction and Destruction

    public ConstructiveHandleControl(ConstructiveAperture aperture) : base(aperture)
    {
        InitializeComponent();

        // Listens to Click rather than CheckedChanged, so setting Checked from Reset does not
        // write back to the handles.
        m_checkBoxEnabled.Click += EnabledCheckBoxClicked;

        m_pictureBoxType.ShowDialogIndicator = false;
        m_pictureBoxType.ShowSettingsIndicator = false;
        m_pictureBoxType.Click += TypePictureBox_Click;

        m_pictureBoxMaterial.ShowDialogIndicator = false;
        m_pictureBoxMaterial.ShowSettingsIndicator = false;
        // Runs after InitializeComponent, so this skin cursor replaces the Hand cursor set there.
        m_pictureBoxMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
        m_pictureBoxMaterial.Click += PictureBoxMaterial_Click;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion
    
    #region Overridables

    protected override void ApplyTranslations()
    {
        m_checkBoxEnabled.Text = LevelStrings.ENABLE;
        m_labelType.Text = LevelStrings.HANDLE_CONTROL_TYPE_OF_THE_HANDLE;
        m_labelMaterial.Text = LevelStrings.MATERIAL;
    }
    
    public override void Reset()
    {
        try
        {
            // The flag is raised while the controls are refilled from the model and is cleared in
            // finally even if a refresh throws.
            UpdatingControls = true;

            m_checkBoxEnabled.Checked = GetEnabled();
            OnEnable();

            UpdateThumbnailType();
            UpdateThumbnailMaterial();
        }
        finally
        {
            UpdatingControls = false;
        }
    }

    /// <summary>
    /// Checked has already been toggled when Click fires, so the new state is copied to every
    /// handle, and dependent controls are re-enabled or disabled.
    /// </summary>
    private void EnabledCheckBoxClicked(object sender, EventArgs e)
    {
        using (new WaitCursor())
        {
            foreach (var handle in Aperture.GetElementsOfType<HandleElement>())
            {
                handle.Enabled = m_checkBoxEnabled.Checked;
            }

            OnEnable();
            NotifyPropertiesChanged();
        }
    }

    /// <summary>
    /// The type and material labels and pictures follow the checkbox, so they cannot be used while
    /// handles are off.
    /// </summary>
    private void OnEnable()
    {
        m_labelMaterial.Enabled = m_checkBoxEnabled.Checked;
        m_labelType.Enabled = m_checkBoxEnabled.Checked;
        m_pictureBoxMaterial.Enabled = m_checkBoxEnabled.Checked;
        m_pictureBoxType.Enabled = m_checkBoxEnabled.Checked;
    }

    /// <summary>
    /// Takes the first material found on the first handle that has a SaniObject. For example, if
    /// handle A has no SaniObject and handle B's first material object carries material M, the
    /// preview shows M and Tag holds M. If a first material object's Material is null, the search
    /// moves on to the next handle.
    /// </summary>
    private void UpdateThumbnailMaterial()
    {
        Material material = null;
        foreach (var handle in Aperture.GetElementsOfType<HandleElement>())
        {
            if (handle.SaniObject != null)
            {
                var materialObjects = Util.GetMaterialObjects(handle.ConstructGeometry());
                foreach (var materialObject in materialObjects)
                {
                    material = materialObject.Material;
                    break;
                }

                if (material != null) break;
            }
        }

        m_pictureBoxMaterial.Image = null;
        if (material != null)
        {
            m_pictureBoxMaterial.Image = ApertureMaterialHelper.GetMaterialPreviewImage(material, m_pictureBoxMaterial.Size);
            m_pictureBoxMaterial.Tag = material;
        }
    }

    private void PictureBoxMaterial_Click(object sender, EventArgs e)
    {
        // Tag holds the last material shown, so the browser opens with it preselected.
        OpenMaterialLibraryDialog(OnMaterialSelected, (Material)m_pictureBoxMaterial.Tag);
    }

    private void OnMaterialSelected(object sender, EventArgs e)
    {
        using (new WaitCursor())
        {
            // The dialog result is read from the browser itself, not from the event arguments.
            var handleMaterial = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();

            // Uses the same SaniObject filter as UpdateThumbnailMaterial, so the preview reads
            // from handles that were actually changed.
            foreach (var handle in Aperture.GetElementsOfType<HandleElement>())
            {
                if (handle.SaniObject != null)
                {
                    handle.CustomMaterial = handleMaterial;
                }
            }

            UpdateThumbnailMaterial();
            NotifyPropertiesChanged();
        }
    }

    private void OpenMaterialLibraryDialog(EventHandler eventHandler, Material material)
    {
        // The browser is limited to the plastic material category.
        Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(eventHandler, material, MaterialTypeManager.Instance.GetPlasticCategory());
    }

    #endregion
    
    #region TypePicture


    private void UpdateThumbnailType()
    {
        m_pictureBoxType.Image = null;
        foreach (var handle in Aperture.GetElementsOfType<HandleElement>())
        {
            // Only the first handle's thumbnail is shown, scaled to the box; with no handles the
            // box stays empty.
            m_pictureBoxType.Image = ImageUtil.FitImageToScale(handle.Thumbnail, m_pictureBoxType.Size);
            break;
        }
    }

    private bool GetEnabled()
    {
        // True if at least one handle is enabled; an aperture with no handles yields false.
        return Aperture.GetElementsOfType<HandleElement>().Any(x => x.Enabled);
    }

    private void TypePictureBox_Click(object sender, EventArgs e)
    {
        uint? id = null;
        foreach (var handle in Aperture.GetElementsOfType<HandleElement>())
        {
            id = handle.HandleID;
            break;
        }

        // With no handles there is nothing to preselect or change, so no dialog opens.
        if (!id.HasValue) return;

        s_handleID.SetSelectedId(id.Value);
        s_handleID.ShowDialog(OnSelectHandleType);
    }

    private void OnSelectHandleType(object sender, EventArgs e)
    {
        var newHandleID = s_handleID.GetSelectedId();
        // An ID of 0 is treated as no selection, and the handles are left unchanged.
        if (newHandleID == 0) return;

        using (new WaitCursor())
        {
            SetHandleType(newHandleID);
            UpdateThumbnailType();
            // The material preview is also rebuilt, because it is read from the geometry of the
            // newly typed handle.
            UpdateThumbnailMaterial();
        }
    }

    private void SetHandleType(uint newId)
    {
        foreach (var handle in Aperture.GetElementsOfType<HandleElement>())
        {
            handle.SetHandleID(newId);
        }

        // Notifies once after all handles have the new ID rather than once per handle.
        NotifyPropertiesChanged();
    }
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// The Text values set here are overwritten by ApplyTranslations.
    /// </summary>
    private void InitializeComponent()
    {
        m_checkBoxEnabled = new AdvancedCheckBox();
        m_labelMaterial = new AdvancedLabel();
        m_labelType = new AdvancedLabel();
        m_pictureBoxMaterial = new AdvancedPictureBox();
        m_pictureBoxType = new AdvancedPictureBox();
        ((ISupportInitialize)m_pictureBoxMaterial).BeginInit();
        ((ISupportInitialize)m_pictureBoxType).BeginInit();
        SuspendLayout();
        // 
        // m_checkBoxEnabled
        // 
        m_checkBoxEnabled.Location = new System.Drawing.Point(15, 16);
        m_checkBoxEnabled.Name = "m_checkBoxEnabled";
        m_checkBoxEnabled.Size = new System.Drawing.Size(165, 42);
        m_checkBoxEnabled.TabIndex = 1;
        m_checkBoxEnabled.Text = "Enable";
        m_checkBoxEnabled.UseVisualStyleBackColor = true;
        // 
        // m_labelMaterial
        // 
        m_labelMaterial.Location = new System.Drawing.Point(18, 196);
        m_labelMaterial.Margin = new Padding(3, 5, 3, 0);
        m_labelMaterial.Name = "m_labelMaterial";
        m_labelMaterial.Size = new System.Drawing.Size(142, 100);
        m_labelMaterial.TabIndex = 32;
        m_labelMaterial.Text = "Material";
        m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // m_labelType
        // 
        m_labelType.Location = new System.Drawing.Point(15, 64);
        m_labelType.Margin = new Padding(3, 5, 3, 0);
        m_labelType.Name = "m_labelType";
        m_labelType.Size = new System.Drawing.Size(145, 100);
        m_labelType.TabIndex = 33;
        m_labelType.Text = "Type";
        m_labelType.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // m_pictureBoxMaterial
        // 
        m_pictureBoxMaterial.Cursor = Cursors.Hand;
        m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
        m_pictureBoxMaterial.Location = new System.Drawing.Point(166, 196);
        m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
        m_pictureBoxMaterial.ShowDialogIndicator = false;
        m_pictureBoxMaterial.ShowSettingsIndicator = false;
        m_pictureBoxMaterial.Size = new System.Drawing.Size(100, 100);
        m_pictureBoxMaterial.SizeMode = PictureBoxSizeMode.CenterImage;
        m_pictureBoxMaterial.Style = AdvancedPictureBoxStyle.Material;
        m_pictureBoxMaterial.TabIndex = 34;
        m_pictureBoxMaterial.TabStop = false;
        // 
        // m_pictureBoxType
        // 
        m_pictureBoxType.Cursor = Cursors.Hand;
        m_pictureBoxType.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
        m_pictureBoxType.Location = new System.Drawing.Point(166, 64);
        m_pictureBoxType.Name = "m_pictureBoxType";
        m_pictureBoxType.ShowDialogIndicator = false;
        m_pictureBoxType.ShowSettingsIndicator = false;
        m_pictureBoxType.Size = new System.Drawing.Size(100, 100);
        m_pictureBoxType.SizeMode = PictureBoxSizeMode.CenterImage;
        m_pictureBoxType.Style = AdvancedPictureBoxStyle.Thumbnail;
        m_pictureBoxType.TabIndex = 35;
        m_pictureBoxType.TabStop = false;
        // 
        // ConstructiveHandleControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(m_labelMaterial);
        Controls.Add(m_labelType);
        Controls.Add(m_pictureBoxMaterial);
        Controls.Add(m_pictureBoxType);
        Controls.Add(m_checkBoxEnabled);
        Name = "ConstructiveHandleControl";
        Size = new System.Drawing.Size(400, 619);
        ((ISupportInitialize)m_pictureBoxMaterial).EndInit();
        ((ISupportInitialize)m_pictureBoxType).EndInit();
        ResumeLayout(false);
    }

    #endregion
}
