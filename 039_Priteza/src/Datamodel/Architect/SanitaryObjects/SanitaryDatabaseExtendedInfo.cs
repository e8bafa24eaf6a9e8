/*
 * Holds a brand's ID and name, together with a deep link and its login and password, as plain
 * settable text.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects {
    public class SanitaryDatabaseExtendedInfo {
        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public SanitaryDatabaseExtendedInfo() {

        }

        /// <summary>
        /// The brand ID and name are copied once from the database, so later changes to it are not
        /// picked up.
        /// </summary>
        public SanitaryDatabaseExtendedInfo(ISanitaryDatabase db, string deepLink, string login, string password) {
            this.BrandID = db.BrandID;
            this.BrandName = db.BrandName;
            this.DeepLink = deepLink;
            this.DeepLinkLogin = login;
            this.DeepLinkPassword = password;
        }

        public string BrandID {
            get;
            set;
        }
        public string BrandName {
            get;
            set;
        }
        public string DeepLink {
            get;
            set;
        }
        public string DeepLinkLogin {
            get;
            set;
        }
        public string DeepLinkPassword {
            get;
            set;
        }
    }
}
