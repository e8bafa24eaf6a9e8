namespace Priteza.Web.Services.Model.Phototuning 
{
    /// <summary>
    /// NO_ERROR is 0, and the errors from 10 to 150 are mostly spaced by ten.
    /// </summary>
    public static class PhototuningLicenseServiceErrors
    {

        /// <summary>
        /// There is not errors
        /// </summary>
        public const int NO_ERROR = 0;


        /// <summary>
        /// Dongle with this serial number doesn't exist in our database.
        /// </summary>
        public const int ERROR_DONGLE_DOESNT_EXIST_IN_DATABASE = 10;



        /// <summary>
        /// Dongle is not valid. For new hardware keys: The security dongle is either broken or lost.\n" +
        ///    For registered: Your security dongle has been registered\n"
        /// </summary>
        public const int ERROR_DONGLE_IS_NOT_VALID = 20;



        /// <summary>
        /// There is not vray license on a dongle.
        /// </summary>
        public const int ERROR_DONGLE_WITHOUT_VRAY_LICENSE = 21;



        /// <summary>
        /// There is algorithm error. No contracts in database
        /// </summary>
        public const int ERROR_NO_CONTRACT_IN_DATABASE = 40;



        /// <summary>
        /// Manufacturer's support has expired.
        /// </summary>
        public const int ERROR_CONTRACT_EXPIRED = 50;



        /// <summary>
        /// The error comes from saving the user to the Priteza database.
        /// </summary>
        public const int ERROR_EXCEPTION_WHILE_SAVING_USER_TO_PRITEZA_DATABASE = 60;



        /// <summary>
        /// VRay subaccount was not created
        ///<see cref="StatusType.REGISTER_NEW_VRAY_SUB_ACCOUNT"/>
        /// </summary>
        public const int ERROR_VRAY_SUBACCOUNT_WAS_NOT_CREATED = 70;



        /// <summary>
        /// Exceptions while trying save in Priteza database. Also might not be registered new vray sub account, or in the server happened unusual exception
        /// </summary>
        public const int ERROR_EXCEPTION_WHILE_REGISTER_VRAY_SUB_ACCOUNT_OR_UPDATE_USER_IN_OUR_DATABASE = 80;



        /// <summary>
        /// Account for that email already exists, but we couldn't update her account (usually it might happen when shared one account among few users and on the new computer able to generate only new password for that
        ///    The old password has become incorrect )
        /// <see cref="StatusType.EXISTED_ACCOUNT_UPDATE_PASSWORD"/>
        /// </summary>
        public const int ERROR_WASNT_ABLE_UPDATE_PASSWORD_OF_ALREADY_EXISTING_ACCOUNT = 90;



        /// <summary>
        /// Couldn't create a new VRay subaccount
        /// </summary>
        public const int ERROR_WASNT_ABLE_CREATE_A_NEW_VRAY_SUB_ACCOUNT = 100;



        /// <summary>
        /// VRay sub account was not validated after successful creation
        /// </summary>
        public const int ERROR_VRAY_SUB_ACCOUNT_WAS_NOT_VALIDATED_AFTER_SUCCESSFULL_CREATION = 110;



        /// <summary>
        /// VRay sub account exists, but was not enabled. :probably exists but was not enabled in MyCJ installed product <productName>,  it might be the other: Permission denied (login failure). Customer account does not exist? (0xc000006e)
        /// </summary>
        public const int ERROR_VRAY_SUBACCOUNT_EXISTS_BUT_WAS_NOT_ENABLED = 120;



        /// <summary>
        /// No customer {0} in database
        /// </summary>
        public const int ERROR_NO_CUSTOMER_IN_DATABASE = 130;



        /// <summary>
        /// Unknown license type
        /// </summary>
        public const int ERROR_UNKNOWN_LICENSE_TYPE = 140;



        /// <summary>
        /// The error comes from saving dongle data to the Priteza database.
        /// </summary>
        public const int ERROR_EXCEPTION_WHILE_SAVING_DONGLE_DATA_TO_PRITEZA_DATABASE = 150;
    }
}
