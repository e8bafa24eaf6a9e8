using Priteza.Datamodel.Common;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// The customer fields of the dialog: Initialize shows the customer it is given, and OK stores
    /// the edited fields back through CheckAndStoreChanges, which keeps the dialog open when it
    /// refuses them.
    /// </summary>
    public partial class CustomerInfoDialog
    {
        /// <summary>
        /// Fills the customer tab from m_customerInfo; the gender follows the order of the combo
        /// box (Male, Female, Unspecified) that CheckAndStoreChanges reads back.
        /// </summary>
        private void ShowCustomerInfo()
        {
            m_textBoxFirstName.Text = m_customerInfo.FirstName;
            m_textBoxLastName.Text = m_customerInfo.LastName;
            m_textBoxStreet.Text = m_customerInfo.PostalAddress.StreetAddress;
            m_textBoxZipCode.Text = m_customerInfo.PostalAddress.ZipPostalCode;
            m_textBoxCity.Text = m_customerInfo.PostalAddress.City;
            m_textBoxCountry.Text = m_customerInfo.PostalAddress.Country;
            m_textBoxState.Text = m_customerInfo.PostalAddress.State;
            m_textBoxEmail.Text = m_customerInfo.EMail;
            m_textBoxWebPage.Text = m_customerInfo.WebPage;
            m_textBoxPhone1.Text = m_customerInfo.PhoneNumber;
            m_textBoxPhone2.Text = m_customerInfo.PhoneNumber2;
            m_textBoxFax.Text = m_customerInfo.FaxNumber;
            m_textBoxCompany.Text = m_customerInfo.Company;
            m_textBoxComment.Text = m_customerInfo.Comment;
            if (m_customerInfo.Gender == PersonalInfo.GenderType.femail)
            {
                m_comboBoxGender.SelectedIndex = 1;
            }
            else if (m_customerInfo.Gender == PersonalInfo.GenderType.unspecified)
            {
                m_comboBoxGender.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Runs when OK is pressed, before the dialog closes with OK.
        /// </summary>
        protected override bool CheckValidInputDataEx()
        {
            return CheckAndStoreChanges();
        }
    }
}
