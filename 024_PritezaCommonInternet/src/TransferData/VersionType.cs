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
		Kitchen=0x0040,

		// The names the update manager (MiroTo) uses for the same components.
		PritezaApp=Application,
		Program=Application,
		TileDB=Tile,
		Tiles=Tile,
		TileDatabase=Tile,
		DT_TileBrand=Tile,
		SaniDB=Sani,
		Sanitary=Sani,
		SanitaryDatabase=Sani,
		DT_Sanitary=Sani,
		SanitaryAdditionalInfo=SaniAdditionalInfo,
		Help=PritezaHelp,
		DT_Help=PritezaHelp,
		MaterialDB=Material,
		Materials=Material,
		DT_Material=Material,
		DT_Software=Application,
		ProgramVersions=Application,
		ProgramFile=Application,
		MaterialLibraryDatabase=Material,
		MapTiles=Tile,
		// The setup of a sanitary database that SanitarySetupBuilder uploads (brand ID, version of its update).
		SanitaryObjectSetup=Sani,

		// Components the update manager names that have no value above.
		AddonDB=100,
		AlgorhithmSettingOptions=101,
		Ceramics=102,
		Databases=104,
		DomSku=105,
		Drametro=106,
		DrametroDB=107,
		LanguagePacks=108,
		MetalFittings=111,
		Others=112,
		PritezaModules=113,
		PritezaSchema=114,
		ProgramDemoVersion=115,
		SanSku=118,
		UConfig=120,
		VeryfiAlgoDll=121,
		vndb=122,
		vvi=123

		

	}
}
