/*
 * Shows a material in an embedded properties control and lets the user close the dialog with OK or
 * Cancel. LoadMaterial hands the material and its database to the control, and SetMaterial later
 * copies the edited control values into a material, so LoadMaterial must be called first.
 * MaterialTypeItem is a small value holder whose ToString builds a one-line label for a material
 * type.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace SanitaryBrowser
{
  public partial class MaterialEditDialog : Form
  {
    #region Ctor
    /// <summary>
    /// Initializes a new instance of the <see cref="MaterialEditDialog"/> class.
    /// </summary>
    public MaterialEditDialog()
    {
      InitializeComponent();
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Raises the <see cref="System.Windows.Forms.Form.Load"/> event.
    /// </summary>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      // Icons are set after base.OnLoad, once the skinned buttons created in InitializeComponent
      // exist.
      base.OnLoad(e);

      LoadFormIcon();
      SetButtonIcons();
    }
    #endregion

    #region Event Handlers

    private void OnButtonIconsChanged(object a_sender, EventArgs a_args)
    {
      // Fetches the icons again from the skin manager so the buttons show the current ones.
      SetButtonIcons();
    }
    #endregion

    #region Methods

    private void SetButtonIcons()
    {
      m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
      m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
    }

    protected virtual void LoadFormIcon()
    {
      try
      {
      // Any failure while fetching the icon is swallowed, so the dialog still opens with its
      // default icon; subclasses may override this method.
      Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
      }
      catch (Exception)
      {
      }
    }
    public void LoadMaterial(DrametroDatabase a_database, Material a_material, bool a_bDisableMaterialType = false)
    {
      CurrDatabase = a_database;
      CurrMaterial = a_material;

      m_drametroMaterialPropertiesControl.LoadMaterial(a_material, a_database);
    }

    /// <summary>
    /// Writes the control's current values into the given material; nothing here checks the dialog
    /// result, so the caller decides whether to call this after OK.
    /// </summary>
    public void SetMaterial(Material a_material)
    {
      m_drametroMaterialPropertiesControl.WriteControlsToMaterial(a_material);
    }


  #endregion

  #region Properties
    private DrametroDatabase CurrDatabase
    { get; set; }
    private Material CurrMaterial
    { get; set; }
  #endregion
  }

  public class MaterialTypeItem
  {
    public MaterialTypeItem(uint a_materialType, string a_gruppe, string a_untergruppe, string a_eigenschaft, string a_finish)
    {
      MaterialTypeID = a_materialType;

      Gruppe = a_gruppe;
      Untergruppe = a_untergruppe;
      Eigenschaft = a_eigenschaft;
      Finish = a_finish;
    }

    public uint MaterialTypeID
    { get; set; }
    public string Gruppe
    { get; set; }
    public string Untergruppe
    { get; set; }
    public string Eigenschaft
    { get; set; }
    public string Finish
    { get; set; }

    public override string ToString()
    {
      string sRet = MaterialTypeID.ToString() + " - ";

      // Example: ID 12 with Metall, Stahl, matt, poliert gives "12 - Metall Stahl matt poliert"; a
      // null part joins as empty text, leaving two adjacent spaces.
      return (sRet + Gruppe + " " + Untergruppe + " " + (Eigenschaft) + " " + Finish);
    }
  }
}
