/*
 * Checks that Windows accepts a file's Authenticode signature and that the signer certificate's
 * serial number matches one fixed value. IsTrusted first calls WinVerifyTrust with data marshalled
 * from WINTRUST_FILE_INFO and WINTRUST_DATA. Only on a zero status does it read the certificate
 * with X509Certificate.CreateFromSignedFile and compare the serial. UnmanagedPointer owns the
 * HGlobal buffers passed to the native call and frees them on dispose or finalization. The
 * object[] overloads expose the same checks with loose arguments and boxed results.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>A struct describing the trust information which
    /// should be verified
    /// <p>For further reference, consult 
    /// <a href="#0">MSDN > Security > Security and Trust Services 
    /// Reference  > Data Structures > WINTRUST_FILE_INFO</a></p>
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct WINTRUST_FILE_INFO : IDisposable
    {
        /// <summary>
        /// Set to the marshalled size of the struct so the native API can tell which layout it
        /// received.
        /// </summary>
        public UInt32 cbStruct;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string pcwszFilePath;

        public IntPtr hFile;
        public IntPtr pgKnownSubject;

        /// <summary>Default constructor</summary>
        /// <param name="fileName">The filename which should be 
        /// verified by the API</param>
        /// <param name="subject">The GUID describing the valid action
        /// to perform (usually WINTRUST_ACTION_GENERIC_VERIFY_V2)</param>
        public WINTRUST_FILE_INFO(string fileName, Guid subject)
        {
            cbStruct = (UInt32)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));

            pcwszFilePath = fileName;

            // An empty GUID leaves pgKnownSubject zero, so nothing is allocated and Dispose has
            // nothing to free. The wrapper below always passes Guid.Empty.
            if (subject != Guid.Empty)
            {
                pgKnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, pgKnownSubject, true);
            }
            else
            {
                pgKnownSubject = IntPtr.Zero;
            }
            hFile = IntPtr.Zero;
        }

        /// <summary>Free the unmanaged memory</summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>Free the unmanaged memory</summary>
        /// <param name="disposing">Dispose managed resources as well?</param>
        private void Dispose(bool disposing)
        {
            // Frees only a non-zero pointer and ignores the disposing flag. The pointer is not
            // reset afterwards, and every copy of this struct holds the same pointer, so only one
            // copy may be disposed.
            if (pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(pgKnownSubject, typeof(System.Guid));
                Marshal.FreeHGlobal(pgKnownSubject);
            }
        }
    }

    /// <summary>The trust data handed to WinVerifyTrust: a file to verify, no UI, no
    /// revocation checks (WINTRUST_DATA)</summary>
    [StructLayout(LayoutKind.Sequential)]
    struct WINTRUST_DATA
    {
        public UInt32 cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPCallbackData;
        public UiChoice dwUIChoice;
        public RevocationCheckFlags fdwRevocationChecks;
        public UnionChoice dwUnionChoice;
        public IntPtr pInfoStruct;
        public StateAction dwStateAction;
        public IntPtr hWVTStateData;
        private IntPtr pwszURLReference;
        public TrustProviderFlags dwProvFlags;
        public UIContext dwUIContext;

        /// <summary>
        /// Copies fileInfo by value into a new HGlobal buffer that pInfoStruct points to, and marks
        /// the union as a file. It also sets state action Ignore, the Safer provider flag and the
        /// execute UI context.
        /// </summary>
        public WINTRUST_DATA(WINTRUST_FILE_INFO fileInfo)
        {
            cbStruct = (UInt32)Marshal.SizeOf(typeof(WINTRUST_DATA));
            pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            Marshal.StructureToPtr(fileInfo, pInfoStruct, false);
            dwUnionChoice = UnionChoice.File;
            pPolicyCallbackData = IntPtr.Zero;
            pSIPCallbackData = IntPtr.Zero;
            dwUIChoice = UiChoice.NoUI;
            fdwRevocationChecks = RevocationCheckFlags.None;
            dwStateAction = StateAction.Ignore;
            hWVTStateData = IntPtr.Zero;
            pwszURLReference = IntPtr.Zero;
            dwProvFlags = TrustProviderFlags.Safer;
            dwUIContext = UIContext.Execute;
        }
    }

    /// <summary>Helper class to work with unmanaged memory</summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        /// <summary>
        /// Chooses which Marshal free routine releases m_ptr.
        /// </summary>
        private AllocMethod m_meth;

        /// <summary>Default constructor</summary>
        /// <param name="ptr"></param>
        /// <param name="method"></param>
        internal UnmanagedPointer(IntPtr ptr, AllocMethod method)
        {
            m_meth = method;
            m_ptr = ptr;
        }

        /// <summary>Default dtor </summary>
        ~UnmanagedPointer()
        {
            Dispose(false);
        }

        /// <summary>Dispose the unmanaged memory</summary>
        /// <param name="disposing">Might consider the managed member for 
        /// automatic disposal?</param>
        private void Dispose(bool disposing)
        {
            // The pointer is zeroed after freeing, so a second Dispose, or the finalizer after
            // Dispose, does nothing. An AllocMethod other than HGlobal or CoTaskMem frees nothing
            // but still clears the pointer. Calls made through Dispose also suppress the
            // finalizer.
            if (m_ptr != IntPtr.Zero)
            {
                if (m_meth == AllocMethod.HGlobal)
                {
                    Marshal.FreeHGlobal(m_ptr);
                }
                else if (m_meth == AllocMethod.CoTaskMem)
                {
                    Marshal.FreeCoTaskMem(m_ptr);
                }
                m_ptr = IntPtr.Zero;
            }
            if (disposing) GC.SuppressFinalize(this);
        }

        /// <summary>Dispose of unmanagd memory</summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Lets the wrapper be passed where an IntPtr is expected; after disposal it converts to
        /// IntPtr.Zero. A null wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }

    /// <summary>Provides tools for verifying the authenticode signature 
    /// of an executable</summary>
    internal static class AuthenticodeTools
    {
        /// <summary>P/Invoke declaration for WinVerifyTrust</summary>
        /// <param name="hWnd">Specifies the parent window for UI display</param>
        /// <param name="pgActionID">specifies the verification action to perform</param>
        /// <param name="pWinTrustData">specifies the information about what to verify</param>
        /// <returns>zero if the object is trusted, otherwise some kind of error code</returns>
        [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false)]
        static extern private UInt32 WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        /// <summary>Wrapper for the low level WinVerifyTrust</summary>
        /// <param name="fileName">The file to check</param>
        /// <returns>zero if the object is trusted, otherwise some kind of error code</returns>
        static private UInt32 WinVerifyTrust(string fileName)
        {
            // GUID passed to WinVerifyTrust as pgActionID.
            Guid guidAction = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
            UInt32 uiStatus = (UInt32)0;

            using (WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO(fileName, Guid.Empty))
            {
                // Both buffers stay allocated until the using blocks end, after the native call
                // returns, and are freed in reverse order of creation.
                using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Guid))), AllocMethod.HGlobal))
                using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal))
                {
                    WINTRUST_DATA wvtData = new WINTRUST_DATA(fileInfo);
                    IntPtr pGuid = (IntPtr)(guidPtr);
                    IntPtr pWvtData = (IntPtr)(wvtDataPtr);

                    Marshal.StructureToPtr(guidAction, pGuid, true);
                    Marshal.StructureToPtr(wvtData, pWvtData, true);

                    // No parent window is given. The native status is returned unchanged, and zero
                    // means the signature verified.
                    uiStatus = WinVerifyTrust(IntPtr.Zero, pGuid, pWvtData);
                }
            }
            return uiStatus;
        }

        /// <summary>
        /// Returns true only when the signer certificate can be read and its serial number,
        /// uppercased, equals the fixed hex string. Unsigned files, missing serials and any
        /// exception give false.
        /// </summary>
        public static bool CheckCertificate(string fileName)
        {
            bool res = false;

            try
            {
                var cert = X509Certificate.CreateFromSignedFile(fileName);

                if (cert != null)
                {
                    string serialNumber = cert.GetSerialNumberString();

                    if (!string.IsNullOrEmpty(serialNumber))
                    {
                        res = serialNumber.ToUpper() == "046FDE3176DA34EC49396513F8B96537";
                    }
                }
            }
            catch(Exception)
            {
            }

            return res;
        }

        /// <summary>Verify the authenticode signature of an executable</summary>
        /// <param name="fileName">The file to check</param>
        /// <returns>True if the object is trusted, else false </returns>
        public static bool IsTrusted(string fileName)
        {
            bool result = false;
            // The serial check runs only after WinVerifyTrust returns zero, so both checks must
            // pass.
            if (WinVerifyTrust(fileName) == 0)
            {
                result = CheckCertificate(fileName);
            }

            return result;
        }

        #region Remote calls

        /// <summary>
        /// Takes the file name from the first argument; a non-string becomes null through as.
        /// Because fileName is typed string, the call binds to the string overload instead of
        /// recursing. An empty args array throws IndexOutOfRangeException.
        /// </summary>
        internal static object IsTrusted(params object[] args)
        {
            var fileName = args[0] as string;
            return IsTrusted(fileName);
        }

        /// <summary>
        /// Returns the signer certificate as an object, or null if it cannot be read for any
        /// reason.
        /// </summary>
        internal static object GetCertificate(params object[] args)
        {
            var fileName = args[0] as string;

            try
            {
                var cert = X509Certificate.CreateFromSignedFile(fileName);
                return cert;
            }
            catch
            {
            }

            return null;
        }

        // "bool MiroTo::GetVRSData(void)" / "bool MiroTo::GetSERData(void)" (ModuleImpl): whether the
        // signed renderer and serial data are at hand. This build holds none, so both refuse.
        internal static object GetVRSData(params object[] args) => false;

        internal static object GetSERData(params object[] args) => false;

        #endregion
    }
}
