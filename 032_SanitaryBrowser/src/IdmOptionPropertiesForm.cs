/*
 * Shows one IDM option in a dialog, lets the user edit its key, name, numeric fields, material and
 * style, and writes the changes back to that option object. LoadOption must be called first,
 * because it stores the option and database that every handler and ApplyEditsToOption rely on.
 * Material and style picks are written to the option as soon as their selection dialogs return OK,
 * and the Delete buttons clear them at once. The text fields only reach the option when
 * ApplyEditsToOption is called. Previews come from ImageListViewItemIDMVariation, and handle
 * geometry is read from a PNG file on disk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
  public partial class IdmOptionPropertiesForm : Form
  {
    public IdmOptionPropertiesForm()
    {
      InitializeComponent();
    }

    private IDMSanitaryDatabase Database { get; set; }

    private IDMOption Option { get; set; }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      InitializeWindowIcon();
      UpdateButtonIcons();
    }

    /// <summary>
    /// Fetches the OK and Cancel icons again so they match the newly set theme.
    /// </summary>
    private void m_localizationForm_ThemeSet(object sender, EventArgs e)
    {
      UpdateButtonIcons();
    }

    private void UpdateButtonIcons()
    {
      m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
      m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
    }

    /// <summary>
    /// Any exception from the skin lookup is ignored, and the form then keeps its default icon.
    /// </summary>
    protected virtual void InitializeWindowIcon()
    {
      try
      {
        this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Populates every control from the option and keeps the database for later image lookups and
    /// selection dialogs. Null references such as Style or Material leave their text box empty. The
    /// numeric fields are nullable, so a missing value also shows as an empty box.
    /// </summary>
    public void LoadOption(IDMOption option, IDMSanitaryDatabase database)
    {
      this.Database = database;
      this.Option = option;
      // Shows the raw FeatureID first, then replaces it with the readable type name when the ID is
      // non-empty.
      this.m_labelOptionType.Text = option.FeatureID;
      if (!string.IsNullOrEmpty(option.FeatureID))
      {
        this.m_pictureBoxOptionType.Image = ImageListViewItemIDMVariation.GetFeaturePreviewImage(option, database.Database);
        this.m_labelOptionType.Text = IDMStringHelper.GetVariationTypeName(option.FeatureID);
      }
      this.m_textBoxOptionKey.Text = option.OptionKey;
      this.m_textBoxName.Text = option.Name;
      this.m_textBoxStyle.Text = option.Style?.ToString();
      this.m_textBoxForm.Text = option.Form?.ToString();
      this.m_textBoxMaterial.Text = option.Material?.ToString();
      this.m_textBoxHANDLE_ORIENTATION_NO.Text = option.HANDLE_ORIENTATION_NO.ToString();
      this.m_textBoxHANDLE_POSITION_NO.Text = option.HANDLE_POSITION_NO.ToString();
      this.m_textBoxFRONT_APPEARANCE_NO.Text = option.FRONT_APPEARANCE_NO.ToString();
      this.m_textBoxGlobalDetailInfo.Text = option.GlobalDetailInfo?.ToString();
      if (option.Material != null)
        this.m_pictureBoxMaterial.Image = ImageListViewItemIDMVariation.GetMaterialImage(option.Material, 1, new Size(255, 255), database.Database.ID);
      if (option.Style != null)
        this.m_pictureBoxStyle.Image = ImageListViewItemIDMVariation.CreateThumbnail(option, 1, new Size(255, 255), database.Database);
      // Only these two feature IDs get a geometry preview, loaded from
      // SaniDatabasePath/BrandID/Objects/Handles/OptionKey.png. If the file is missing, the
      // preview stays blank.
      if (option.FeatureID == "300" || option.FeatureID == "303")
      {
        string path2 = option.OptionKey + ".png";
        if (option != null)
          path2 = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, option.BrandID, "Objects", "Handles", path2);
        if (System.IO.File.Exists(path2))
          this.m_pictureBoxGeometryPreview.Image = ImageUtil.ReadImageFromFile(path2, true);
      }
    }

    /// <summary>
    /// Copies the text fields onto the option. A numeric field whose text fails uint.TryParse keeps
    /// its previous value: "12" becomes 12, while "", "-1" or "abc" change nothing. The early
    /// return is safe only because FRONT_APPEARANCE_NO is the last field handled.
    /// </summary>
    internal void ApplyEditsToOption()
    {
      this.Option.OptionKey = this.m_textBoxOptionKey.Text;
      this.Option.Name = this.m_textBoxName.Text;
      uint result1;
      if (uint.TryParse(this.m_textBoxHANDLE_ORIENTATION_NO.Text, out result1))
        this.Option.HANDLE_ORIENTATION_NO = new uint?(result1);
      uint result2;
      if (uint.TryParse(this.m_textBoxHANDLE_POSITION_NO.Text, out result2))
        this.Option.HANDLE_POSITION_NO = new uint?(result2);
      uint result3;
      if (!uint.TryParse(this.m_textBoxFRONT_APPEARANCE_NO.Text, out result3))
        return;
      this.Option.FRONT_APPEARANCE_NO = new uint?(result3);
    }

    /// <summary>
    /// WaitCursor shows a busy cursor while the material browser loads and is open, and restores
    /// the cursor when it is disposed.
    /// </summary>
    private void m_buttonSelectMaterial_Click(object sender, EventArgs e)
    {
      using (new WaitCursor())
        this.SelectMaterial();
    }

    private void m_pictureBoxMaterial_Click(object sender, EventArgs e)
    {
      using (new WaitCursor())
        this.SelectMaterial();
    }

    /// <summary>
    /// Opens the browser with the current material preselected. After OK, the returned material is
    /// assigned even if it is null, but the preview and text are refreshed only when a material was
    /// returned.
    /// </summary>
    private void SelectMaterial()
    {
      MaterialBrowserForm materialSelectForm = new MaterialBrowserForm();
      materialSelectForm.LoadMaterials(this.Database, this.Option.Material);
      if (materialSelectForm.ShowDialog() != DialogResult.OK)
        return;
      IDMMaterial selectedMaterial = materialSelectForm.GetSelectedMaterial();
      this.Option.Material = selectedMaterial;
      if (selectedMaterial != null)
      {
        this.m_pictureBoxMaterial.Image = ImageListViewItemIDMVariation.GetMaterialImage(selectedMaterial, 1, new Size(255, 255), this.Database.Database.ID);
        this.m_textBoxMaterial.Text = selectedMaterial != null ? selectedMaterial.ToString() : (string) null;
      }
    }

    private void m_buttonDelete_Click(object sender, EventArgs e)
    {
      this.Option.Material = (IDMMaterial) null;
      this.m_textBoxMaterial.Text = (string) null;
      this.m_pictureBoxMaterial.Image = (Image) null;
    }

    private void m_pictureBoxStyle_Click(object sender, EventArgs e)
    {
      this.m_buttonSelectStyle_Click(sender, e);
    }

    /// <summary>
    /// Passes a null material to LoadStyles, so the style list is loaded without a material
    /// argument. The thumbnail is built from the whole option after its Style has been replaced.
    /// </summary>
    private void m_buttonSelectStyle_Click(object sender, EventArgs e)
    {
      IdmSelectionStylesForm styleSelectForm = new IdmSelectionStylesForm();
      styleSelectForm.LoadStyles(this.Database, (IDMMaterial) null);
      if (styleSelectForm.ShowDialog() != DialogResult.OK)
        return;
      this.Option.Style = styleSelectForm.GetSelectedStyle();
      if (this.Option.Style == null)
        return;
      this.m_pictureBoxStyle.Image = ImageListViewItemIDMVariation.CreateThumbnail(this.Option, 1, new Size(255, 255), this.Database.Database);
      this.m_textBoxStyle.Text = this.Option.Style.STYLE_NO.ToString();
    }

    private void m_buttonDeleteStyle_Click(object sender, EventArgs e)
    {
      this.Option.Style = (IDMStyle) null;
      this.m_pictureBoxStyle.Image = (Image) null;
      this.m_textBoxStyle.Text = (string) null;
    }
  }
}
