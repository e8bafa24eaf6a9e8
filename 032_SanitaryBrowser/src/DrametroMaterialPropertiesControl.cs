/*
 * Loads a Material and its Definition into the text boxes, check boxes, type combo and three color
 * swatches, and writes edits back into that same Material. While the code fills the controls,
 * FillingControlsData is true so the shared TextChanged handler ignores those writes. Once loaded,
 * user edits take three paths: text edits write every control back through WriteControlsToMaterial
 * (only when AutoUpdatedMaterialProperties is set), swatch clicks write one color straight into
 * Material.Definition, and a texture click copies a file into the database folder. Each path marks
 * the material in the optional change tracker and raises MaterialChanged. Material and m_database
 * must be loaded before any handler runs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework.Sanitary.DRAMETRO;
using Priteza.Datamodel;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;


namespace SanitaryBrowser
{
    public partial class DrametroMaterialPropertiesControl : UserControl
    {
        // Fields
        private DrametroDatabase m_database;

        /// <summary>
        /// The combo is filled once here from the catalog, and SelectMaterialType later matches
        /// against these same item objects.
        /// </summary>
        public DrametroMaterialPropertiesControl()
        {
            InitializeComponent();

            // fill material types
            FillMaterialTypes();
        }

        // Properties
        private Material Material { get; set; }

        /// <summary>
        /// True while code writes to the controls, so the shared TextChanged handler does not treat
        /// those writes as user edits.
        /// </summary>
        private bool FillingControlsData
        {
            get;
            set;
        }

        /// <summary>
        /// Öffentliche Eigenschaft, um zu steuern, ob die Materialeigenschaften automatisch
        /// beim Schreiben in die Controls ausgerufen werden soll!
        /// </summary>
        public bool AutoUpdatedMaterialProperties { get; set; }

        /// <summary>
        /// Raised with the edited Material after a text edit (when auto-update is on), a color pick
        /// or a texture pick.
        /// </summary>
        public event EventHandler<Material> MaterialChanged;

        /// <summary>
        /// Stays null unless LoadMaterialWithTracker sets it, so marking modifications is optional
        /// everywhere below.
        /// </summary>
        private DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; set; }

        /// <summary>
        /// BeginUpdate/EndUpdate suppress redrawing while the items are replaced.
        /// </summary>
        private void FillMaterialTypes()
        {
            // block
            m_comboBoxMaterialTypes.BeginUpdate();
            // Clearing first means a repeated call does not duplicate the catalog entries.
            m_comboBoxMaterialTypes.Items.Clear();

            // loop
            foreach (MaterialTypeItem materialTypProperty in SanitaryHelpers.GetMaterialCatalog())
            {
                m_comboBoxMaterialTypes.Items.Add(materialTypProperty);
            }

            // unblock
            m_comboBoxMaterialTypes.EndUpdate();
        }

        /// <summary>
        /// Selects the first item whose MaterialTypeID matches. If no item matches, the earlier
        /// selection stays, and ClearControls does not reset the combo, so the previous material's
        /// type can remain shown.
        /// </summary>
        private void SelectMaterialType(uint materialTypesID)
        {
            // loop
            foreach (MaterialTypeItem item in m_comboBoxMaterialTypes.Items)
            {
                // comp
                if (item.MaterialTypeID == materialTypesID)
                {
                    // sel
                    m_comboBoxMaterialTypes.SelectedItem = item;
                    // break
                    break;
                }
            }
        }

        
        /// <summary>
        /// Ruft die Controls auf mit Bezug zum Material
        /// </summary>
        internal void LoadMaterialWithTracker(Material material, DrametroDatabase datenbank, DrametroObjectChangeTracker drametroModifiedProperty)
        {
            // The tracker has to be set before LoadMaterial runs. A later direct LoadMaterial call
            // keeps whatever tracker was set last.
            DrametroObjectModifiedProperties = drametroModifiedProperty;
            LoadMaterial(material, datenbank);
        }
        public void LoadMaterial(Material material, DrametroDatabase datenbank)
        {
            // prepare
            FillingControlsData = true;

            try
            {
                // reset
                ClearControls();

                // These must come after ClearControls, because ClearControls sets both fields to
                // null.
                Material = material;
                m_database = datenbank;

                m_textBox_Info_ID.Text = material.MaterialID.ToString();
                SelectMaterialType(material.MaterialTyp_ID);
                m_textBox_Bezeichnung.Text = material.Bezeichnung;
                // Only the file name is shown. WriteControlsToMaterial rebuilds the stored path as
                // m_database.BrandID + "\MAT\" + name, so "oak.jpg" goes back as
                // "<BrandID>\MAT\oak.jpg".
                m_textBox_TexturDatei.Text = Path.GetFileName(material.Texture);
                m_checkBox_RepeatS.Checked = material.RepeatS;
                m_checkBox_RepeatT.Checked = material.RepeatT;
                // With no Definition, the ?. chain yields null, which leaves these boxes empty.
                m_textBox_MaterialDef_ID.Text = material.Definition?.MaterialDefID.ToString();
                m_textBox_Deff_INFOTEXT.Text = material.Definition?.Name;
                m_textBox_Transparency.Text = material.Definition?.Transparency.ToString();
                m_TextBox_IdealeReflexion.Text = material.Definition?.IdealeReflexion.ToString();
                m_textBox_AmbientIntensity.Text = material.Definition?.AmbientIntensity.ToString();
                m_textBox_Shininess.Text = material.Definition?.Shininess.ToString();

                // Show Colors
                m_pictureBoxDiffuse.BackColor = material.Definition.Diffuse;
                m_pictureBoxSpecular.BackColor = material.Definition.Specular;
                m_pictureBoxEmissive.BackColor = material.Definition.Emissive;

                // The text mirrors the swatch color, for example Color(255,128,0) gives "R:255;
                // G:128; B:0". The click handlers below build the same format.
                m_textBoxDiffuseColor.Text = "R:" + material.Definition.Diffuse.R + "; G:" + material.Definition.Diffuse.G + "; B:" + material.Definition.Diffuse.B;
                m_TextBox_Specular.Text = "R:" + material.Definition.Specular.R + "; G:" + material.Definition.Specular.G + "; B:" + material.Definition.Specular.B;
                m_TextBox_Emissive.Text = "R:" + material.Definition.Emissive.R + "; G:" + material.Definition.Emissive.G + "; B:" + material.Definition.Emissive.B;

                // Show Texture
                try
                {
                    // Material.Texture is stored relative to the database folder. Any failure to
                    // build the path or decode the image leaves the preview empty instead of
                    // aborting the load.
                    string fullFilePath = PritezaSettings.DrametroDatabasePath + @"\" + material.Texture;
                    m_pictureBoxTexture.Image = ImageUtil.DecodeVsJpeg(fullFilePath, true);
                }
                catch { m_pictureBoxTexture.Image = null; }
            }
            finally
            {
                // The reset happens in finally so that user edits reach the handler again even if
                // loading throws.
                FillingControlsData = false;
            }
        }


        /// <summary>
        /// Resetiert alle Werte.
        /// </summary>
        public void ClearControls()
        {
            // clear
            Material = null;
            // With m_database null, WriteControlsToMaterial cannot build a texture path until
            // LoadMaterial runs again.
            m_database = null;

            // block
            FillingControlsData = true;

            // reset
            m_pictureBoxTexture.Image = null;
            // FillingControlsData stays true after ClearControls returns, and only LoadMaterial's
            // finally resets it. After a standalone clear, text edits therefore do not write back.
            m_textBox_Info_ID.Text = string.Empty;
            m_textBox_Bezeichnung.Text = string.Empty;
            m_textBox_TexturDatei.Text = string.Empty;
            m_checkBox_RepeatS.Checked = false;
            m_checkBox_RepeatT.Checked = false;
            m_textBox_MaterialDef_ID.Text = string.Empty;
            m_textBox_Deff_INFOTEXT.Text = string.Empty;
            m_textBox_Transparency.Text = string.Empty;
            m_TextBox_IdealeReflexion.Text = string.Empty;
            m_textBox_AmbientIntensity.Text = string.Empty;
            m_textBox_Shininess.Text = string.Empty;
            m_pictureBoxDiffuse.BackColor = Color.Transparent;
            m_pictureBoxSpecular.BackColor = Color.Transparent;
            m_pictureBoxEmissive.BackColor = Color.Transparent;
        }


        /// <summary>
        /// Schreibt alle Werte in das Material zurück.
        /// </summary>
        public void WriteControlsToMaterial(Material material)
        {
            // save material
            material.Bezeichnung = m_textBox_Bezeichnung.Text;

            // An empty name clears the texture; otherwise the path is rebuilt under the brand's
            // MAT folder.
            if (!string.IsNullOrEmpty(m_textBox_TexturDatei.Text))
                material.Texture = m_database.BrandID + @"\MAT\" + m_textBox_TexturDatei.Text;
            else
                material.Texture = string.Empty;
            material.RepeatS = m_checkBox_RepeatS.Checked;
            material.RepeatT = m_checkBox_RepeatT.Checked;

            // The as-cast yields null when nothing is selected, and in that case the existing
            // MaterialTyp_ID is kept.
            var materiaTypProperties = m_comboBoxMaterialTypes.SelectedItem as MaterialTypeItem;
            if (materiaTypProperties != null)
                material.MaterialTyp_ID = materiaTypProperties.MaterialTypeID;

            material.Definition.Name = m_textBox_Deff_INFOTEXT.Text;
            material.Definition.Transparency = IDMManufacturerDBManager.ParseDouble(m_textBox_Transparency.Text);
            material.Definition.IdealeReflexion = IDMManufacturerDBManager.ParseDouble(m_TextBox_IdealeReflexion.Text);
            material.Definition.AmbientIntensity = IDMManufacturerDBManager.ParseDouble(m_textBox_AmbientIntensity.Text);
            material.Definition.Shininess = IDMManufacturerDBManager.ParseDouble(m_textBox_Shininess.Text);
            material.Definition.Diffuse = m_pictureBoxDiffuse.BackColor;
            material.Definition.Specular = m_pictureBoxSpecular.BackColor;
            material.Definition.Emissive = m_pictureBoxEmissive.BackColor;

            // The whole control state is written first, then the material is marked once.
            if (this.DrametroObjectModifiedProperties != null)
            {
                this.DrametroObjectModifiedProperties.MarkMaterialModified(material);
            }
        }


        /// <summary>
        /// Eight text boxes share this handler (description, texture name, definition ID, INFOTEXT,
        /// transparency, reflection, ambient intensity, shininess). The check boxes and the combo
        /// are not wired to it, so their changes are only written when one of these boxes changes.
        /// </summary>
        private void m_textBox_Bezeichnung_TextChanged(object sender, EventArgs e)
        {
            if (!AutoUpdatedMaterialProperties)
                return;

            if (FillingControlsData)
                return;

            // Writes every control, not just the one that changed, into the stored Material.
            WriteControlsToMaterial(this.Material);

            MaterialChanged?.Invoke(this, Material);
        }


        /// <summary>
        /// Returns the picked color on OK, otherwise startColor unchanged, so callers always get a
        /// usable color.
        /// </summary>
        private Color TestColor(Color startColor)
        {
            Color color = startColor;

            // define dialog
            using (Priteza.Framework.Skin.Controls.ColorPickerDialog.ColorPickerDlg dialog = new Priteza.Framework.Skin.Controls.ColorPickerDialog.ColorPickerDlg())
            {
                dialog.SelectedColor = startColor;

                // check result
                if (dialog.ShowDialog() == DialogResult.OK)
                    color = dialog.SelectedColor;
                else color = startColor;

            }

            return color;
        }

        private void m_pictureBoxDiffuse_Click(object sender, EventArgs e)
        {
            // Writes immediately, regardless of AutoUpdatedMaterialProperties. On cancel the same
            // color is written back, and the material is still marked and the event still raised.
            Color color = TestColor(Material.Definition.Diffuse);

            Material.Definition.Diffuse = color;

            // update
            m_pictureBoxDiffuse.BackColor = color;

            m_textBoxDiffuseColor.Text = "R:" + color.R + "; G:" + color.G + "; B:" + color.B;
            if (this.DrametroObjectModifiedProperties != null)
            {
                this.DrametroObjectModifiedProperties.MarkMaterialModified(Material);
            }
            MaterialChanged?.Invoke(this, Material);
        }

        /// <summary>
        /// Same flow as the diffuse swatch, but for the emissive color and its text box.
        /// </summary>
        private void m_pictureBoxEmissive_Click(object sender, EventArgs e)
        {
            Color color = TestColor(Material.Definition.Emissive);

            Material.Definition.Emissive = color;

            // update
            m_pictureBoxEmissive.BackColor = color;

            m_TextBox_Emissive.Text = "R:" + color.R + "; G:" + color.G + "; B:" + color.B;
            if (this.DrametroObjectModifiedProperties != null)
            {
                this.DrametroObjectModifiedProperties.MarkMaterialModified(Material);
            }
            MaterialChanged?.Invoke(this, Material);
        }

        /// <summary>
        /// Same flow as the diffuse swatch, but for the specular color and its text box.
        /// </summary>
        private void m_pictureBoxSpecular_Click(object sender, EventArgs e)
        {
            Color color = TestColor(Material.Definition.Specular);

            Material.Definition.Specular = color;

            // update
            m_pictureBoxSpecular.BackColor = color;

            m_TextBox_Specular.Text = "R:" + color.R + "; G:" + color.G + "; B:" + color.B;
            if (this.DrametroObjectModifiedProperties != null)
            {
                this.DrametroObjectModifiedProperties.MarkMaterialModified(Material);
            }
            MaterialChanged?.Invoke(this, Material);

        }

        private void m_pictureBoxTexture_Click(object sender, EventArgs e)
        {
            OpenTextureFromFile();
        }

        /// <summary>
        /// Zeigt einen Dialog zum Öffnen
        /// </summary>
        private void OpenTextureFromFile()
        {
            // show
            if (m_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // first
                string first = m_openFileDialog.FileNames.FirstOrDefault();

                // pr. open
                OpenTextureFromFile(first);

                // Marking and the event also happen when the file-opening overload caught an
                // error, because that overload does not report failure.
                if (this.DrametroObjectModifiedProperties != null)
                {
                    this.DrametroObjectModifiedProperties.MarkMaterialModified(Material);
                }
                MaterialChanged?.Invoke(this, Material);
            }
        }

        /// <summary>
        /// Öffnet die Textur aus einer Datei
        /// </summary>
        private void OpenTextureFromFile(string filename)
        {
            // The name, definition name and bare file name are set on Material first. If the size
            // read or the copy throws, the catch shows the message but these fields keep their new
            // values. Setting the texture-name box then fires the shared handler when the text
            // changes. With auto-update on, that handler rewrites Texture as BrandID\MAT\name and
            // copies the description box back over Bezeichnung.
            try
            {
                // set name
                Material.Bezeichnung = Path.GetFileNameWithoutExtension(filename);
                Material.Definition.Name = Path.GetFileNameWithoutExtension(filename);
                Material.Texture = Path.GetFileName(filename);

                // some checks
                int bitCount, bytesPerRow;
                float dpiX, dpix;
                MaterialsListViewControl.ReadImageSize(filename, out bitCount, out bytesPerRow, out dpiX, out dpix);

                // copy to database path
                DrametroMaterialHelper.CopyTexturesToDatabaseFolder(filename, Material, m_database, true);

                // update
                m_textBox_TexturDatei.Text = Path.GetFileName(filename);

                // set texture image
                m_pictureBoxTexture.Image = ImageUtil.DecodeVsJpeg(filename, true);
            }
            catch (Exception ex)
            {
                // error
                PritezaMessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Disposes the designer's component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
