/*
 * Returns the outcome of a login to the client: a token, activation codes for the base product and
 * each add-on, the user's identity and portal links, and license data. Failures and server
 * notifications travel as integer codes in ErrorCode. Only the constructors of this class assign
 * that code, and the constants below name its values.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Framework.Aspects;

namespace Priteza.Web.Services.Model
{
    [DataContract]
    [Serializable]
    public class LoginInfo
    {
        /// <summary>
        /// Error codes step by ten from 10 to 140, and notification codes run from 200 to 240, so
        /// the two ranges do not overlap.
        /// </summary>
        public const int ERROR_UnexpectedServerError = 10;
        public const int ERROR_InvalidLoginOrPassword = 20;
        public const int ERROR_PortalUserHasNotEnoughInfo = 30;
        public const int ERROR_PortalUserIsNotConfirmed = 40;
        public const int ERROR_CustomerDoesNotExistInDatabase = 50;
        public const int ERROR_NotAvailableDemoContracts = 60;
        public const int ERROR_TrialPeriodExpired = 70;
        public const int ERROR_LimitMaxUseForInstallations = 80;
        public const int ERROR_LimitMaxInstallationForContract = 90;
        public const int ERROR_PortalUserWasLoggedFromAnotherInstallation = 100;
        public const int ERROR_NoSupportedVersion = 110;
        public const int ERROR_LimitMaxOnlineInstallationForCustomer = 120;
        public const int ERROR_SUPPORT_EXPAIRED = 130;
        public const int ERROR_INSTALLATION_WAS_BLOKED = 140;

        public const int NOTIFY_DISCONNECT_CURRENT_LOGIN_SESSION = 200;
        public const int NOTIFY_BLOCK_CONCURRENT_SESSION = 210;
        public const int NOTIFY_BLOCK_CONCURRENT_SESSION_WHEN_OFFLINE = 220;
        public const int NOTIFY_BLOCK_DONGLE = 230;
        public const int NOTIFY_DEACTIVATE_DONGLE_VERSION = 240;

        /// <summary>
        /// These values belong to LicenseType, not ErrorCode, so 10 and 20 here do not clash with
        /// the error codes of the same value.
        /// </summary>
        public const int LICENSE_TYPE_DEMO_VERSION = 10;
        public const int LICENSE_TYPE_ONLINE_VERSION = 20;

        /// <summary>
        /// Leaves ErrorCode at 0, which matches none of the ERROR or NOTIFY constants.
        /// </summary>
        public LoginInfo(string token)
        {
            Token = token;
        }

        public LoginInfo(string token, int errorCode)
        {
            Token = token;
            ErrorCode = errorCode;
        }

        public LoginInfo(string token, int error, string description)
        {
            Token = token;
            ErrorCode = error;
            Description = description;
        }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string ActivationCode { get; set; }

        [DataMember]
        public string ActivationCodePhotoTuning { get; set; }

        [DataMember]
        public string ActivationCodeBathRoomConfigurator { get; set; }

        [DataMember]
        public string ActivationCodePritezaLive { get; set; }
        [DataMember]
        [IgnoreAspect]
        public string ActivationCodePriteZaServer { get; set; }
        [DataMember]
        public string ActivationCodeKitchen { get; set; }

        [DataMember]
        public string ActivationCodeViMotion { get; set; }

        [DataMember]
        public string CustomerID { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// The setter is private, so only members of this class can assign it through the property,
        /// and here only the constructors do so.
        /// </summary>
        [DataMember]
        public int ErrorCode { get; private set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int LicenseType { get; set; }

        /// <summary>
        /// A System.Drawing.Size, that is, a width and height pair.
        /// </summary>
        [DataMember]
        public Size MaxPhotoTuningRenderSize { get; set; }

        [DataMember]
        public int PortalUserID { get; set; }

        [DataMember]
        public string AvatarUrl { get; set; }

        [DataMember]
        public string UserProfileUrl { get; set; }

        /// <summary>
        /// Non-nullable, so an unset end of support is DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime EndSupportDate { get; set; }

        [DataMember]
        [IgnoreAspect(IgnoreReasonType.NotImplemented)]
        public bool CollectUserInteractionAnalyticsEnabled { get; set; }
    }
}
