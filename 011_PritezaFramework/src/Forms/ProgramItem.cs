/*
 * Represents one activatable product, either the main application or an add-on, with its stored
 * activation and license codes. The ID decides each check: the main-application ID is validated
 * through LicenseCore.Coder, and any other ID is looked up in AddOnsManager.AddOns and checked
 * there.
 */
using Priteza.Framework.AddOn;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Framework.Forms
{
    public class ProgramItem
    {
        /// <summary>
        /// This ID switches IsActivated, IsTrial and GetIconFileName to the main-application
        /// branch.
        /// </summary>
        public const uint m_mainAppID = 200604u;


        public ProgramItem(uint id, string productName, string activationCode, string name, string company, string customerID)
        {
            ID = id;
            ProductName = productName;
            ActivationCode = activationCode;
            Name = name;
            Company = company;
            CustomerID = customerID;
        }

        public uint ID { get; private set; }


        public string ProductName { get; private set; }

        public string ActivationCode { get; set; }

        public string Name { get; private set; }

        public string Company { get; private set; }

        public string CustomerID { get; private set; }
        
        public string LicenseCode { get; private set; }


        /// <summary>
        /// Stores the code in LicenseCode, which is kept separate from ActivationCode.
        /// </summary>
        public void SetServerActivationCode(string code)
        {
            LicenseCode = code;
        }


        public void SetActivationCode(string code)
        {
            ActivationCode = code;
        }


        public bool IsActivated()
        {
            if (ID == m_mainAppID)
            {
                return LicenseCore.Coder.CheckActivationCode(ActivationCode, false);
            }
            else
            {
                AddOnInfo addOn = AddOnsManager.AddOns[ID];

                // An ID with no add-on entry counts as not activated. Otherwise the add-on's own
                // ID is checked against ActivationCode.
                return ((addOn == null)) ? false : AddOnsManager.IsCorrectCode(addOn.ID, ActivationCode);
            }

        }


        public bool IsTrial()
        {
            if (ID == m_mainAppID)
            {
                return LicenseCore.Coder.IsCodeTrial(ActivationCode);
            }
            else
            {
                AddOnInfo addOn = AddOnsManager.AddOns[ID];

                if (addOn == null) return false;

                // The add-on trial check uses only the add-on ID, not ActivationCode.
                return AddOnsManager.IsTrial(addOn.ID);
            }

        }

        public string GetIconFileName(bool allowed, bool isTrial)
        {
            // A disallowed item gets an underscore suffix. For example, add-on 5 when not allowed
            // gives \Activation\5_.ico, and the main app when allowed gives
            // \Activation\MainApp.ico.
            var iconAllowed = (allowed) ? string.Empty : "_";

            var name = (ID != m_mainAppID) ? @"\Activation\" + ID + iconAllowed + ".ico" :
                                            @"\Activation\" + "MainApp" + iconAllowed + ".ico";

            return name;
        }
    }
}
