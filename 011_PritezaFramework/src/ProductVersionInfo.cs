/*
 * Derives the product, document and build identifiers from assembly metadata and from fixed
 * product-name strings. GetProductVersion computes a version once and caches it: major and minor
 * come from the executing assembly, the build is the assembly build minus a day count fixed by the
 * major number, and the revision is the assembly revision divided by 60. ProductVersion,
 * ProductVersionShort and GetDocumentVersion all read that cache. The product-type checks test
 * either ProductName, which depends only on the platform, or the WinForms application name.
 * GetBuildTime reads the link timestamp straight from the PE file header of the framework
 * assembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace Priteza.Framework
{
	public class ProductVersionInfo
	{
		/// <summary>
		/// Cache for GetProductVersion; filled on the first call and then returned unchanged.
		/// </summary>
		private static Version _productVersion = null;

        /// <summary>
        /// Mirrors the 20-byte COFF file header field by field in its on-disk order, so
        /// Marshal.PtrToStructure can map the bytes read by GetBuildTime directly onto it; only
        /// TimeDateStamp is used.
        /// </summary>
        private struct IMAGE_FILE_HEADER
        {
            public ushort Machine;
            public ushort NumberOfSections;
            public uint TimeDateStamp;
            public uint PointerToSymbolTable;
            public uint NumberOfSymbols;
            public ushort SizeOfOptionalHeader;
            public ushort Characteristics;
        };

        public const string PRITEZA_SERVER_NAME = "PriteZa Server";



        public static string RegistryProductKey
        {
            get
            {
                return "Viewer";
            }
        }

        /// <summary>
        /// e.g. for registry entries
        /// </summary>
        public static string ProductName
        {
            // Depends only on the platform, so it yields one of two fixed names that differ only
            // by the x64 suffix.
            get
            {
                if (Priteza.Datamodel.ApplicationPlatform.GetPlatform() == Datamodel.Platform.X64)
                    return "PriteZa Premium Viewer (x64)";

                return "PriteZa Premium Viewer";
            }
        }

        public static bool IsPriteZaProduct()
        {
            // Uses exact equality, so each x64 variant is listed separately, while the checks
            // below use Contains.
            return ProductName.Equals("PriteZa Premium") || ProductName.Equals("PriteZa Premium (x64)")
                || ProductName.Equals("PriteZa Premium Online") || ProductName.Equals("PriteZa Premium Online (x64)");
        }

        public static bool IsBetaProduct()
        {
            return ProductName.Contains("Beta");
        }

        public static bool IsLorleRelProduct()
        {
            // Contains matches both the plain and the x64 names returned by ProductName.
            return ProductName.Contains("PriteZa Premium Viewer");
        }

        public static bool IsPriteZaServerProduct()
        {
            return IsPriteZaServerProduct(ProductName);
        }

        public static bool IsPriteZaServerProduct(string productName)
        {
            return productName.Contains("PriteZa Premium Server")
                || productName.Contains("PriteZa Premium Server Online");
        }

        public static bool IsPriteZaServerApplication()
        {
            // Application.ProductName is the WinForms host application's product name, so this
            // checks the running executable rather than ProductName above.
            return Application.ProductName == PRITEZA_SERVER_NAME;
        }

        public static bool IsKitchenIntegrationTool()
        {
            // Lower-casing makes the match case-insensitive, so "Kitchen" and "KITCHEN" both
            // count.
            return Application.ProductName.ToLower().Contains("kitchen");
        }

		/// <summary>
		/// Creates the productVersion string; format like "2006.8.6668.20200" (year.month.day.secondsPerDay/60)
		/// </summary>
		public static string ProductVersion
		{
			get
			{
				return GetProductVersion().ToString();
			}
		}

		public static string ProductVersionShort
		{
			get
			{
				Version productVersion = GetProductVersion();
				// Drops the revision, e.g. 2006.8.373.20 becomes "2006.8.373".
				return productVersion.Major + "." + productVersion.Minor + "." + productVersion.Build;
			}
		}

		public static string DocumentVersion
		{
			get
			{
				return GetDocumentVersion().ToString();
			}
		}

		/// <summary>
		/// Returns the document version: the product's major version with minor version 1
		/// </summary>
		public static Version GetDocumentVersion ()
		{
			// Only the major number carries over, so product 2006.8.373.20 yields 2006.1.0.0.
			int major = Math.Max(0, GetProductVersion().Major);
		    int minor = 1;
		    return new Version(major, minor, 0, 0);
		}

		public static Version GetProductVersion()
		{
			if(_productVersion == null)
			{
				// Major and minor are taken as they are; build and revision are recomputed below.
				Version projectVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
				int buildNumber = CalcProductBuildVersion(projectVersion, projectVersion.Major);
				int revision = CalcProductRevisionVersion(projectVersion);

				_productVersion = new Version(projectVersion.Major, projectVersion.Minor, buildNumber, revision);
			}
			return _productVersion;
		}

		static private int CalcProductBuildVersion(Version assemblyVersion, int productYear)
		{
			// Major is treated as a year: the span runs from the fixed base in the code to the
			// start of year Major-1, e.g. 1827 days for major 2006, so an assembly build of 2200
			// becomes 373. Major must be at least 2, or the DateTime constructor throws.
			int daysBetweenProductAndVersion = (int)(new DateTime(productYear-1,1,1) - new DateTime(2000,1,1)).TotalDays;

			int productBuildVersion = assemblyVersion.Build - daysBetweenProductAndVersion;

			// Clamping keeps the build in 0..999: a build number below the span gives 0, and one
			// more than 999 past it gives 999.
			if(productBuildVersion < 0)
			{
				productBuildVersion = 0;
			}

			if(productBuildVersion > 999)
			{
				productBuildVersion = 999;
			}

			return productBuildVersion;
		}

		static private int CalcProductRevisionVersion(Version assemblyVersion)
		{
			// Integer part of the revision over 60, e.g. 1250 gives 20.
			return (int)Math.Floor(assemblyVersion.Revision/60.0f);
		}

		public static string EditionVersion
		{
			get
			{
                // Shows "---" while no edition is loaded.
                if (Get.EditionManager.CurrentEdtion != null)
                    return Get.EditionManager.CurrentEdtion.Version;
                else
                    return "---";
                
            }
		}
        /// <summary>
        /// The current load DLLs' build key
        /// </summary>
        public static string GetBuildName()
        {
            string fullname = System.Reflection.Assembly.GetAssembly(typeof(Priteza.Framework.Framework)).FullName;
            int beginVersionIndex = fullname.IndexOf("Version=") + "Version=".Length;
            int endVersionIndex = fullname.IndexOf("Culture") - 2;
            return fullname.Substring(beginVersionIndex, endVersionIndex - beginVersionIndex);
        }

        /// <summary>
        /// Get the current PriteZa Engine version
        /// </summary>
        public static Version GetCommonClassesVersion()
        {
            // The framework assembly's own version, not the recalculated product version.
            return System.Reflection.Assembly.GetAssembly(typeof(Priteza.Framework.Framework)).GetName().Version;
        }

        /// <summary>
        /// Get the build time of the application
        /// </summary>
        public static DateTime GetBuildTime()
        {
            return GetBuildTime(System.Reflection.Assembly.GetAssembly(typeof(Priteza.Framework.Framework)));
        }

        private static DateTime GetBuildTime(System.Reflection.Assembly assembly)
        {
            // If Location does not name an existing file, the default DateTime is returned instead
            // of reading any header.
            if (File.Exists(assembly.Location))
            {
                // At least 4 bytes so the offset read fits, and as large as the header so the
                // whole header lands in it.
                var buffer = new byte[Math.Max(Marshal.SizeOf(typeof(IMAGE_FILE_HEADER)), 4)];
                using (var fileStream = new FileStream(assembly.Location, FileMode.Open, FileAccess.Read))
                {
                    // Offset 0x3C of a PE file holds the 4-byte file position of the PE signature.
                    fileStream.Position = 0x3C;
                    fileStream.Read(buffer, 0, 4);
                    fileStream.Position = BitConverter.ToUInt32(buffer, 0); // COFF header offset 
                    fileStream.Read(buffer, 0, 4); // "PE/0/0" 
                    // After the 4-byte signature, the next bytes are the COFF file header.
                    fileStream.Read(buffer, 0, buffer.Length);
                }
                // Pinning keeps the buffer's address fixed while PtrToStructure copies from it;
                // the finally block frees the handle even if marshalling throws.
                var pinnedBuffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    var coffHeader = (IMAGE_FILE_HEADER)Marshal.PtrToStructure(pinnedBuffer.AddrOfPinnedObject(),
                        typeof(IMAGE_FILE_HEADER));
                    // TimeDateStamp counts seconds since the Unix epoch; it is scaled to ticks,
                    // added to that epoch and converted to local time.
                    return TimeZone.CurrentTimeZone.ToLocalTime(
                        new DateTime(1970, 1, 1) + new TimeSpan(coffHeader.TimeDateStamp * TimeSpan.TicksPerSecond));
                }
                finally
                {
                    pinnedBuffer.Free();
                }
            }
            else return default(DateTime);
        }
	}
}
