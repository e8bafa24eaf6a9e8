using System;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// Who is asking: the customer, machine and session that the update and error-report services
	/// receive with each call.
	/// </summary>
	[Serializable()]
	public class CustomerInfo
	{
		public CustomerInfo()
		{
		}

		public CustomerInfo(string customerID, string hardwareID, string uniqueHardwareID, string name, string company,
			string email, string languageID, string countryID, string dongleSerialNumber, string osVersion,
			string sessionID, bool isVisSafeUsed, bool is3DFacadeUsed, bool isPicturesCreated)
		{
			CustomerID = customerID;
			HardwareID = hardwareID;
			UniqueHardwareID = uniqueHardwareID;
			Name = name;
			Company = company;
			Email = email;
			LanguageID = languageID;
			CountryID = countryID;
			DongleSerialNumber = dongleSerialNumber;
			OSVersion = osVersion;
			SessionID = sessionID;
			IsVisSafeUsed = isVisSafeUsed;
			Is3DFacadeUsed = is3DFacadeUsed;
			IsPicturesCreated = isPicturesCreated;
		}

		public string CustomerID { get; set; }

		public string HardwareID { get; set; }

		public string UniqueHardwareID { get; set; }

		public string Name { get; set; }

		public string Company { get; set; }

		public string Email { get; set; }

		public string LanguageID { get; set; }

		public string CountryID { get; set; }

		public string DongleSerialNumber { get; set; }

		public string OSVersion { get; set; }

		public string SessionID { get; set; }

		public bool IsVisSafeUsed { get; set; }

		public bool Is3DFacadeUsed { get; set; }

		public bool IsPicturesCreated { get; set; }

		/// <summary>
		/// Whether this info stands for a version file rather than for a customer: a version file
		/// carries neither a customer ID nor a hardware ID.
		/// </summary>
		public bool IsVersionFile()
		{
			return string.IsNullOrEmpty(CustomerID) && string.IsNullOrEmpty(HardwareID);
		}
	}
}
