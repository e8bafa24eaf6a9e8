/*
 * A modal dialog where the user chooses who can see an item from four fixed choices, with a
 * password box shown only for the password choice. On load, it fills the drop-down once, then
 * looks up the user's albums and the stored privacy index to preselect an entry. Changing the
 * selection toggles the password controls, and it can warn when the "< AR Output >" album is
 * public. Callers read GetPrivacyType and GetPassword after the dialog closes.
 */
using System;
using System.Drawing;

using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.OnlineServices
{
  public partial class Priteza360PrivacySelectionForm : Form
  {
    /// <summary>
    /// Once true, later calls to InitializeInternal return before clearing the items, so the
    /// current selection is kept.
    /// </summary>
    bool m_isInitialized;
    /// <summary>
    /// The album named "&lt; AR Output &gt;" from the user's albums. It is null when there is no
    /// such album or when the lookup threw.
    /// </summary>
    private Priteza.Web.Services.Model.AlbumInfo AR_Album { get; set; }
    #region Constructors

    public Priteza360PrivacySelectionForm()
    {
      InitializeComponent();
    }

    #endregion

    #region Method
    protected void InitializeInternal()
    {
      if (m_isInitialized)
        return;
      // The stored privacy type is used directly as an item index, so this item order must stay in
      // step with it.
      m_comboBoxWhoCanWatchComboBox.Items.Clear();
      m_comboBoxWhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => ControlsStrings.EVERYONE));
      m_comboBoxWhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => ControlsStrings.PEOPLE_WITH_AVAILABLE_LINK));
      m_comboBoxWhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => ControlsStrings.PEOPLE_WITH_PASSWORD));
      m_comboBoxWhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => ControlsStrings.ONLY_ME));

      // This is set before the try block, so a failed album lookup is not retried on a later call.
      m_isInitialized = true;
      // Any exception from the album lookup or the selection is swallowed. The combo may then have
      // no selection, which GetPrivacyType reports as OnlyMe.
      try
      {
        Priteza.Web.Services.Model.AlbumInfo[] albums = Priteza360Helper.GetUserAlbums();
        AR_Album = albums.FirstOrDefault(c => c.Name == "< AR Output >");
        // For example, a stored value of 2 with 4 items selects index 2, or index 1 if the album
        // is public. A value of -1 or 4 and above falls to the else branch.
        if (ModuleProperties.Instance.Priteza360CurrentPrivacyType != -1 && ModuleProperties.Instance.Priteza360CurrentPrivacyType < m_comboBoxWhoCanWatchComboBox.Items.Count)
        {
          if (AR_Album != null && AR_Album.IsPublic)
            m_comboBoxWhoCanWatchComboBox.SelectedIndex = 1; // People with Available Link
          else
          m_comboBoxWhoCanWatchComboBox.SelectedIndex = ModuleProperties.Instance.Priteza360CurrentPrivacyType;
        }
      else
        m_comboBoxWhoCanWatchComboBox.SelectedIndex = m_comboBoxWhoCanWatchComboBox.Items.IndexOf(ControlsStrings.ONLY_ME);
      }
      catch (Exception)
      {
    }
    }

    private void Priteza360PrivacySelectionForm_Load(object sender, EventArgs e)
    {
      OnSkinChanged();
    }

    private void OnSkinChanged()
    {
      m_buttonOK.Icon = SkinManager.GetOkIcon();
      m_buttonCancel.Icon = SkinManager.GetCancelIcon();
      Icon = SkinManager.GetIconById("MainApp.ico", 32);
    }
    #endregion

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // base.OnLoad raises Load first; the items are then filled and the icons applied.
      InitializeInternal();
      OnSkinChanged();
    }

    public string GetPassword()
    {
      // This returns empty while the box is hidden, so text typed before switching away from the
      // password choice is ignored.
      if (m_textBoxPassword.Visible && !string.IsNullOrEmpty(m_textBoxPassword.Text))
        return m_textBoxPassword.Text;
      return string.Empty;
    }

    public Priteza.Web.Services.Model.SharedElementPrivacyTypes GetPrivacyType()
    {
      if (m_comboBoxWhoCanWatchComboBox.SelectedIndex == -1)
        return Web.Services.Model.SharedElementPrivacyTypes.OnlyMe;

      // The choice is matched by comparing the item's ToString() text with the translated strings;
      // anything unmatched maps to OnlyMe.
      string value = m_comboBoxWhoCanWatchComboBox.Items[m_comboBoxWhoCanWatchComboBox.SelectedIndex]?.ToString();
      if (value == ControlsStrings.EVERYONE)
        return Web.Services.Model.SharedElementPrivacyTypes.PublicToEveryone;
      if (value == ControlsStrings.PEOPLE_WITH_AVAILABLE_LINK)
        return Web.Services.Model.SharedElementPrivacyTypes.PublicWithLink;
      if (value == ControlsStrings.PEOPLE_WITH_PASSWORD)
        return Web.Services.Model.SharedElementPrivacyTypes.ProtectedWithPassword;

      return Web.Services.Model.SharedElementPrivacyTypes.OnlyMe;
    }

    private void m_comboBoxWhoCanWatchComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      Web.Services.Model.SharedElementPrivacyTypes privacyType = GetPrivacyType();
      if (Visible)
      {
        Priteza.Web.Services.Model.AlbumInfo albumInfo = AR_Album;
        // These are the two choices that a public album makes ineffective, which the warning below
        // reports.
        bool isSelectedPrivacyTypeEnabled = privacyType == Web.Services.Model.SharedElementPrivacyTypes.ProtectedWithPassword || privacyType == Web.Services.Model.SharedElementPrivacyTypes.OnlyMe;
        if (albumInfo != null && albumInfo.IsPublic && isSelectedPrivacyTypeEnabled)
        Priteza.Framework.UI.PritezaMessageBox.Show(ControlsStrings.THE_SELECTED_ALBUM_IS_SET_TO_PUBLIC_AND_ALL_ITEMS_WILL_BE_VISIBLE + "\n" + ControlsStrings.THE_PRIVACY_SETTING_YOU_SELECTED_WILL_HAVE_NO_EFFECT, PritezaMessageBoxTypes.Warning);
      }

      // The password controls follow the choice on every change, including the selection made
      // during initialization.
      if (privacyType == Web.Services.Model.SharedElementPrivacyTypes.ProtectedWithPassword)
      {
        m_passwordLabel.Visible = true;
        m_textBoxPassword.Visible = true;
      }
      else
      {
        m_passwordLabel.Visible = false;
        m_textBoxPassword.Visible = false;
      }
    }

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
