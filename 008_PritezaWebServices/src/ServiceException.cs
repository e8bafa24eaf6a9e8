/*
 * Declares a serializable exception type with the standard constructors, plus a class of named
 * error constants.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Web.Services
{
    /// <summary>
    /// The protected serialization constructor lets the exception be rebuilt from serialized data.
    /// It adds no fields, so the base class handles all of it.
    /// </summary>
    [Serializable]
    public class ServiceException : Exception
    {
        public ServiceException()
        {
        }

        public ServiceException(string message)
            : base(message)
        {
        }

        public ServiceException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected ServiceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
    /// <summary>
    /// Holds one string constant and a set of integer codes spaced ten apart, starting at 10 for
    /// NO_ERROR.
    /// </summary>
    public class ServiceErrorCodes
    {
        public const string BAD_USER_NAME_OR_PASSWORD = "BadUserNameOrPassword";

        public const int NO_ERROR = 10;

        public const int END_SUPPORT = 20;

        public const int LIMIT_MAX_SHARED_ELEMENTS = 30;

        public const int DISK_SPACE_IS_FULL = 40;

        public const int CURRENT_VERSION_DOESNT_SUPPORT_UPLOADING_ITEMS_OF_THIS_TYPE = 50;

        public const int ACCESS_TO_PRITEZA_CLOUD_SERVICES_IS_RESTRICTED = 60;

        public const int ACCESS_TO_PRITEZA_CLOUD_SERVICES_IS_RESTRICTED_PLESE_UPDATE_TO_LATEST_VERSION = 70;

        public const int PRITEZA_CLOUD_SERVICES_ARE_CURRENTLY_BLOCKED = 80;
    }
}
