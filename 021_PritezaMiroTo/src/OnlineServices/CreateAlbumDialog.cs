/*
 * Collects a name, a description and a public flag for a new album and creates it through a users
 * service client that the caller passes in. ShowDialog resets the form and holds the client only
 * while the modal loop runs. The Create handler checks the name, sends the album and, on success,
 * exposes it with its server-assigned id through NewAlbumInfo and closes with OK. A failed call
 * shows the error, leaves NewAlbumInfo null and closes with Abort.
 */
using System;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Web.Services;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.OnlineServices
{
    public partial class CreateAlbumDialog : PritezaDialog
    {
        #region Variables
        /// <summary>
        /// Client used by the Create handler; it is set only while ShowDialog runs and is cleared
        /// again in its finally block.
        /// </summary>
        DisposableUsersServiceClient m_usersService = null;
        #endregion

        #region Properties
        /// <summary>
        /// Null until a Create succeeds; ShowDialog resets it so that a cancelled or failed run
        /// never hands back an earlier album.
        /// </summary>
        public AlbumInfo NewAlbumInfo { get; set; }
        #endregion

        #region Constructor
        public CreateAlbumDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region ShowDialog
        public DialogResult ShowDialog(IWin32Window owner, Priteza.Web.Services.DisposableUsersServiceClient usersService)
        {
            this.m_usersService = usersService;
            NewAlbumInfo = null;
            // All fields are cleared on every call because the same instance can be shown more
            // than once.
            m_textBoxAlbumName.Text = "";
            m_textBoxDescription.Text = "";
            m_checkBoxIsPublic.Checked = false;
            try
            {
                return base.ShowDialog(owner);
            }
            finally
            {
                // Dropping the reference after the modal loop also drops any replacement
                // connection made in the Create handler, so a later call starts from the caller's
                // client.
                this.m_usersService = null;
            }
        }
        #endregion

        #region Hide window if open own controls
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible)
                this.BringToFront();
        }
        #endregion

        #region Event handlers
        private void CreateAlbumDialog_Load(object sender, EventArgs e)
        {
            m_buttonCreate.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();

            this.Icon = SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);
        }
        private void m_buttonCreate_Click(object sender, EventArgs e)
        {
            // FieldsIsNullOrEmpty returns true when the name is acceptable, so this branch runs
            // only for an empty name and leaves the dialog open.
            if (!FieldsIsNullOrEmpty())
            {
                PritezaMessageBox.Show(ControlsStrings.NAME_SHOULD_NOT_BE_EMPTY, PritezaMessageBoxTypes.Error);
                return;
            }

            try
            {
                AlbumInfo newAlbumInfo = new AlbumInfo();
                newAlbumInfo.Name = this.m_textBoxAlbumName.Text;
                newAlbumInfo.Description = this.m_textBoxDescription.Text;
                newAlbumInfo.IsPublic = this.m_checkBoxIsPublic.Checked;

                // A missing client, or one whose channel is Faulted, is replaced with a fresh
                // connection before the call, since a faulted WCF channel cannot be used again.
                if (m_usersService == null || m_usersService.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    this.m_usersService = ProxyServicesAccessHelper.ConnectToUsersService();
                }
                // The service returns the new album's id, which is written into the same object
                // that NewAlbumInfo then exposes.
                newAlbumInfo.AlbumId = m_usersService.CreateAlbum(PritezaSettings.GetPriteza360AccountName(), PritezaSettings.GetPriteza360AccountPassword(), newAlbumInfo);
                NewAlbumInfo = newAlbumInfo;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                string message = ControlsStrings.CANNOT_CREATE_USER_ALBUM + "\n\r";
                message += Priteza360Helper.GetErrorMessage(ex);

                PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Error);
                // After any failure the client is dropped, and the message joins the fixed prefix
                // with the text derived from the exception.
                m_usersService = null;
                this.DialogResult = DialogResult.Abort;
            }
            // Runs after both outcomes, so the dialog always closes here, with OK or Abort, and
            // never stays open for another try.
            this.Close();
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only null and "" are rejected, so a name made of spaces, such as "  ", counts as valid.
        /// </summary>
        private bool m_isNameValid(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;

            return true;
        }
        private bool FieldsIsNullOrEmpty()
        {
            string name = m_textBoxAlbumName.Text;
            if (!m_isNameValid(name))
                return false;

            return true;
        }
        #endregion
    }
}
