using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Priteza.Framework.Diagnostics
{
    /// <summary>
    /// Helper class to determine if current user has administrator role and if the process is running with elevated privileges.
    /// </summary>
    public static class WindowsUserRoleDetector
    {
        /// <summary>
        /// Cached answer for RunAsAdministrator. It stays null until Detect gets past the group
        /// check.
        /// </summary>
        private static bool? _hasElevatedPrivileges;


        /// <summary>
        /// Cached answer for HasAdminRole. Detect sets it together with the elevation flag, so one
        /// run serves both queries.
        /// </summary>
        private static bool? _hasAdministrativeRight;

        /// <summary>
        /// Never reset. After the first failure both queries return "cannot detect" for the rest of
        /// the process, even if a later Detect run succeeds.
        /// </summary>
        private static bool _cannotdetect = false;

        /// <summary>  
        /// Checks whether the user account of the current process belongs to  
        /// the local Administrators group.  
        /// </summary>  
        /// <returns>  
        /// "Yes" or "No", or "cannot detect" if the check failed.  
        /// </returns>  
        public static string HasAdminRole()
        {
            // Detect runs on the first query. If the group check threw, the value stays null and
            // Detect runs again on every call.
            if (!_hasAdministrativeRight.HasValue)
            {
                Detect();

            }

            // The failure flag wins over a cached value, because a failed token query leaves both
            // values set to false.
            return _cannotdetect || !_hasAdministrativeRight.HasValue ? "cannot detect" : (_hasAdministrativeRight.Value ? "Yes" : "No");
        }

        /// <summary>
        /// Reports whether the process runs elevated: "Yes", "No" or "cannot detect". A member
        /// found by the group check counts as elevated.
        /// </summary>
        public static string RunAsAdministrator()
        {

            if (!_hasElevatedPrivileges.HasValue)
            {
                Detect();

            }


            return _cannotdetect || !_hasElevatedPrivileges.HasValue ? "cannot detect" : (_hasElevatedPrivileges.Value ? "Yes" : "No");
        }

        /// <summary>
        /// Fills both cached values in one pass: first the group check, then, on Windows NT 6 and
        /// later, the token elevation type. The token steps only run when the group check came back
        /// false.
        /// </summary>
        private static void Detect()
        {
            WindowsIdentity identity = default;
            WindowsPrincipal principal = default;
            try
            {



                // The identity is declared outside the try because its token handle is queried
                // again below.
                identity = WindowsIdentity.GetCurrent();
                principal = new WindowsPrincipal(identity);
                bool groupCheck = principal.IsInRole(WindowsBuiltInRole.Administrator);

                // A positive group check settles both answers, and the token is not inspected.
                if (groupCheck)
                {
                    _hasElevatedPrivileges = true;
                    _hasAdministrativeRight = true;
                    return;
                }



            }
            catch (Exception)
            {
                _cannotdetect = true;
                return;
            }

            // Defaults for a non-member. They are set before the OS check, so older systems end
            // with "No" for both.
            _hasElevatedPrivileges = false;

            _hasAdministrativeRight = false;


            // The elevation type can only be queried on NT 6.0 and later. On older systems the
            // defaults above stand.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
            {
                /* operating system does not support the ability to determine the  
                 * process token's elevation type; process is either elevated or not;  
                 * token's group membership has been determined in the prior step  
                 */

                return;
            }




            // The elevation type is a single 32-bit value, so a 4-byte buffer is enough. The call
            // overwrites tokenInfLength with the size it needed.
            int tokenInfLength = Marshal.SizeOf(typeof(int));
            IntPtr tokenInformation = Marshal.AllocHGlobal(tokenInfLength);

            try
            {
                // On failure the false defaults stay in place but are reported as "cannot detect".
                if (!GetTokenInformation(identity.Token, TokenInformationClass.TokenElevationType, tokenInformation,
                                         tokenInfLength, out tokenInfLength))
                {
                    _cannotdetect = true;
                    return;
                }

                // A value outside the enum matches no case and keeps the false defaults.
                var elevationType = (ElevationType)Marshal.ReadInt32(tokenInformation);
                switch (elevationType)
                {

                    // No linked token: the role flag is false and the elevation flag keeps its
                    // false default.
                    case ElevationType.Default:
                        _hasAdministrativeRight = false;
                        /* TokenElevationTypeDefault - User account type is standard, hence this  
                         * user cannot be elevated to be an administrator. Since token  
                         * is not elevated, considered not running as elevated administrator */
                        break;

                    // Full marks the administrator role, while the elevation flag keeps the false
                    // value set above.
                    case ElevationType.Full:
                        /* TokenElevationTypeFull - User has a split token, and the process is  
                         * running elevated. Since user is a member of administrators  
                         * group and process is elevated, considered running as administrator */
                        _hasAdministrativeRight = true;
                        break;

                    // Limited is an administrator account running without elevation, so only the
                    // role flag becomes true.
                    case ElevationType.Limited:
                        /* TokenElevationTypeLimited - User has a split token, but the process is  
                         * not running elevated. Since the user is a member of the  
                         * administrators group, but is not running elevated,  
                         * considered not running as administrator. */
                        _hasAdministrativeRight = true;
                        break;
                }
            }
            finally
            {
                // Freeing in finally keeps the early return after a failed query from leaking the
                // buffer.
                if (tokenInformation != IntPtr.Zero) Marshal.FreeHGlobal(tokenInformation);
            }
        }

        #region Windows API  
        /// <summary>  
        /// The GetTokenInformation function retrieves a specified type of information about an   
        /// access token. The calling process must have appropriate access rights to obtain the   
        /// information.  
        /// </summary>  
        /// <param name="hToken">  
        /// Handle to an access token from which information is retrieved. If TokenInformationClass   
        /// specifies TokenSource, the handle must have TOKEN_QUERY_SOURCE access. For all other   
        /// TokenInformationClass values, the handle must have TOKEN_QUERY access.  
        /// </param>  
        /// <param name="tokenInfoClass">  
        /// Specifies a value from the TokenInformationClass enumerated type to identify   
        /// the type of information the function retrieves.  
        /// </param>  
        /// <param name="pTokenInformation">  
        /// A pointer to a buffer the function fills with the requested information. The structure   
        /// put into this buffer depends upon the type of information specified by the   
        /// TokenInformationClass parameter.  
        /// </param>  
        /// <param name="tokenInformationLength">  
        /// Specifies the size, in bytes, of the buffer pointed to by the TokenInformation parameter.  
        /// If TokenInformation is NULL, this parameter must be zero.  
        /// </param>  
        /// <param name="returnLength">  
        /// A pointer to a variable that receives the number of bytes needed for the buffer pointed   
        /// to by the TokenInformation parameter. If this value is larger than the value specified   
        /// in the TokenInformationLength parameter, the function fails and stores no data in the   
        /// buffer.   
        /// </param>  
        /// <returns>  
        /// If the function succeeds, the return value is nonzero.  
        /// If the function fails, the return value is zero. To get extended error information, call   
        /// GetLastError.  
        /// </returns>  
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(
            IntPtr hToken,
            TokenInformationClass tokenInfoClass,
            IntPtr pTokenInformation,
            Int32 tokenInformationLength,
            out Int32 returnLength);


        /// <summary>  
        /// Contains values that specify the type of protection that applies to a   
        /// user's token. The GetTokenInformation function uses this enumerated   
        /// type with the TokenElevationType value to indicate the type of protection   
        /// that applies to a token.  
        /// </summary>  
        private enum ElevationType
        {
            /// <summary>  
            /// Indicates that the token does not have a linked token.  
            /// </summary>  
            Default = 1,

            /// <summary>  
            ///  Indicates that the token is an elevated token that has a linked token.  
            /// </summary>  
            Full,

            /// <summary>  
            ///  Indicates that the token is a limited token that has a linked token.  
            /// </summary>  
            Limited
        }


        /// <summary>     
        /// The TokenInformationClass enumeration type contains values that   
        /// specify the type of information being assigned to or retrieved from   
        /// an access token.  
        /// </summary>     
        private enum TokenInformationClass
        {
            /// <summary>  
            /// Contains the user account of the token. The buffer receives a   
            /// TOKEN_USER structure that contains the user account's SID and attributes.  
            /// </summary>  
            TokenUser = 1,

            /// <summary>  
            /// Contains the group accounts associated with the token. The buffer   
            /// receives a TOKEN_GROUPS structure.  
            /// </summary>  
            TokenGroups,

            /// <summary>  
            /// Contains the privileges of the token. The buffer receives   
            /// a TOKEN_PRIVILEGES structure that contains the privileges of the token.   
            /// </summary>  
            TokenPrivileges,

            /// <summary>  
            /// Contains the default owner SID for newly created objects. The buffer   
            /// receives a TOKEN_OWNER structure.  
            /// </summary>  
            TokenOwner,

            /// <summary>  
            /// Contains the default primary group SID for newly created objects. The   
            /// buffer receives a TOKEN_PRIMARY_GROUP structure.  
            /// </summary>  
            TokenPrimaryGroup,

            /// <summary>  
            /// Contains the default DACL to be assigned to objects created by the  
            /// user. The buffer receives a TOKEN_DEFAULT_DACL structure   
            /// that contains the token's default DACL.  
            /// </summary>  
            TokenDefaultDacl,

            /// <summary>  
            /// Contains the source of the token. The buffer receives a   
            /// TOKEN_SOURCE structure that contains the token's source.  
            /// </summary>  
            TokenSource,

            /// <summary>  
            /// Indicates whether the token is a primary or impersonation token. The   
            /// buffer receives a TOKEN_TYPE value.   
            /// </summary>  
            TokenType,

            /// <summary>  
            /// Contains the impersonation level of the token. The buffer receives a   
            /// SECURITY_IMPERSONATION_LEVEL value. If the access token is not an   
            /// impersonation token, the function fails.  
            /// </summary>  
            TokenImpersonationLevel,

            /// <summary>  
            /// Contains statistics about the token. The buffer receives a   
            /// TOKEN_STATISTICS structure.  
            /// </summary>  
            TokenStatistics,

            /// <summary>  
            /// Contains the list of restricting SIDs in a restricted token. The   
            /// buffer receives a TOKEN_GROUPS structure.  
            /// </summary>  
            TokenRestrictedSids,

            /// <summary>  
            /// Contains the session identifier of the token. The buffer receives   
            /// a DWORD value that indicates the token's session identifier.  
            /// </summary>  
            TokenSessionId,

            /// <summary>  
            /// Contains the user SID, group accounts, restricted SIDs and   
            /// authentication ID of the token. The buffer receives a   
            /// TOKEN_GROUPS_AND_PRIVILEGES structure.  
            /// </summary>  
            TokenGroupsAndPrivileges,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenSessionReference,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenSandBoxInert,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenAuditPolicy,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenOrigin,

            /// <summary>  
            /// Windows Vista and higher. Indicates the Token elevation level.  
            /// The buffer receives an ElevationType value specifying  
            /// the elevation level of the token   
            /// </summary>  
            TokenElevationType,

            /// <summary>  
            /// Windows Vista and higher. Contains a linked token. The buffer   
            /// receives a TOKEN_LINKED_TOKEN structure that contains the handle   
            /// that is associated with the token.  
            /// </summary>  
            TokenLinkedToken,

            /// <summary>  
            /// Windows Vista and higher. Indicates whether the token is elevated.  
            /// The buffer receives a TOKEN_ELEVATION structure.  
            /// </summary>  
            TokenElevation,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenHasRestrictions,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenAccessInformation,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenVirtualizationAllowed,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenVirtualizationEnabled,

            /// <summary>  
            /// Windows Vista and higher. Contains the mandatory integrity  
            /// level of the token. The buffer receives   
            /// a TOKEN_MANDATORY_LABEL structure that contains the   
            /// integrity level of the token.  
            /// </summary>  
            TokenIntegrityLevel,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenUIAccess,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenMandatoryPolicy,

            /// <summary>  
            /// Reserved.  
            /// </summary>  
            TokenLogonSid,

            /// <summary>  
            /// MaxTokenInfoClass should always be the last enum  
            /// </summary>  
            MaxTokenInfoClass
        }
        #endregion Windows API  
    }
}
