namespace Priteza.CommonInternet.TransferData
{
	/// <summary>
	/// Enumerator of component that use Priteza Update Service architecture.
	/// </summary>
	public enum VersionType
	{
        /// <summary>
		/// Unknown.
		/// </summary>
		Unknown=0,

		
		/// <summary>
		/// Priteza Photo Tunning.
		/// </summary>
		Application=2,

		/// <summary>
		/// XML file. Tile database.
		/// </summary>
		Tile=4,
		
		/// <summary>
		/// XML file. Sanitary database.
		/// </summary>
		Sani=8,

		/// <summary>
		/// XML file. Additional informations for sanitary.
		/// </summary>
		SaniAdditionalInfo=0x0010,

		/// <summary>
		/// The values up to here are single bits, so a set of types can be combined with bitwise
		/// OR.
		/// </summary>
		PritezaHelp=0x0020,

		/// <summary>
		/// XML file. Material database.
		/// </summary>
		Material=40,

		/// <summary>
		/// Priteza Kitchen.
		/// </summary>
		Kitchen=0x0040

		

	}
}
