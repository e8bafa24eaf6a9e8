namespace Priteza.Web.Services.Helper
{
    /// <summary>
    /// The codes are spaced in steps of ten, so new codes can go in the gaps without renumbering.
    /// </summary>
    public static class ErrorCodes
    {
        public const int PRITEZA_INSTALLATION_DOESNT_EXIST_ON_SERVER_DATABASE = 10;

        /// <summary>
        /// We have not customer's information about our customer with some identifier in our database
        /// </summary>
        public const int CUSTOMER_DOESNT_EXIST_IN_DATABASE = 20;

        public const int END_SUPPORT_DATE = 30;

        /// <summary>
        /// The codes from 100 up concern tile brands and portal users.
        /// </summary>
        public const int CUSTOMER_HAS_REGISTERED_TILE_BRAND = 100;

        public const int PORTAL_USER_DOESNT_EXIST = 120;

        public const int PORTAL_USER_DOESNT_HAVE_PERMISSION = 130;

        public const int EXCEEDED_LIMITS_OF_CREATED_OWN_DATABASES = 140;

        public const int TILE_BRAND_WITH_THE_SAME_FOLDER_NAME_EXISTS= 150;
    
        public const int TILE_BRAND_WITH_THE_SAME_NAME_EXISTS= 160;
    }
}
