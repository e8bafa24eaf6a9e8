using System;

namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// Values step by 10, so a new kind can fit between existing ones without renumbering what is
	/// already stored.
	/// </summary>
	public enum RecipientTypes
	{
		/// <summary>
		/// Sedn Message to all users.
		/// </summary>
		AllUsers=10,

		/// <summary>
		/// Unregistered users.
		/// </summary>
		AllUnknownUsers=20,

		/// <summary>
		/// Registered users.
		/// </summary>
		AllKnownUsers=30,

		/// <summary>
		/// Message to concrete country.
		/// </summary>
		Country=40,

		/// <summary>
		/// Message to concrete group.
		/// </summary>
		Group=50,

		/// <summary>
		/// Message to concrete company.
		/// </summary>
		Company=60,

		/// <summary>
		/// Message to concrete user.
		/// </summary>
		User=70,

		/// <summary>
		/// Message for concrete UserID.
		/// </summary>
		UnknownHID=80,

		/// <summary>
		/// Unknown user.
		/// </summary>
		UnknownUser=90,

		/// <summary>
		/// Message to concrete lenguage identifer.
		/// </summary>
		ApplicationLanguage=100,

		/// <summary>
		/// Message to concrete subVersion.
		/// </summary>
		Version=110,

		/// <summary>
		/// Sits between Version (110) and Product (130); code that stores or sends the numbers
		/// depends on them staying fixed.
		/// </summary>
		ProductVersion=120,
		
		/// <summary>
		/// Message to concrete product( Photo Tuning,PritezaLive,PritezaKitchen...).
		/// </summary>
		Product=130,

		/// <summary>
		/// Message to concrete customer.
		/// </summary>
		Customer=140,

		/// <summary>
		/// Message to all users with same version ( may be mix).
		/// </summary>
		AllUsersWithVersion=150,

		/// <summary>
		/// The version is euqual or min.
		/// </summary>
		VersionIsEqualOrMin=160,

		/// <summary>
		/// The version is euqual or max.
		/// </summary>
		VersionIsEqualOrMaz=170,

		/// <summary>
		/// Message for dongle sn.
		/// </summary>
		DongleSerialNumbers=180
	}
}
