using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Datamodel;

namespace Priteza.Framework.XmlSerializers
{
	/// <summary>
	/// Plain holder for kitchen layout data; nothing here validates or fills the collections, so
	/// every list and the dictionary stay null until a caller assigns them.
	/// </summary>
	public class KitchenTemplateXMLData
	{
		/// <summary>
		///     Initializes a new instance of the KitchenTemplateXMLData class
		/// </summary>
		/// <param name="brandID">Brand Id</param>
		public KitchenTemplateXMLData(string brandID)
		{
			BrandID = brandID;
		}

		/// <summary> gets the brand ID </summary>
		public string BrandID
		{
			get;
			// Private setter: the brand is fixed at construction and cannot be changed afterwards.
			private set;
		}

		/// <summary> Gets or sets a list of base cabinets </summary>
		public List<List<KitchenTemplateObjectProperties>> BaseCabinets
		{
			// Outer list groups cabinets, inner list holds the properties of each cabinet in that
			// group.
			get;
			set;
		}

		/// <summary> Gets or sets a list of wall cabinets </summary>
		public List<List<KitchenTemplateObjectProperties>> WallCabinets
		{
			get;
			set;
		}

		/// <summary> Gets or sets a list of panels </summary>
		public List<KitchenTemplateObjectProperties> Panels
		{
			get;
			set;
		}
		
		/// <summary> Gets or sets a list of equipments </summary>
		public List<(IDMObject, string)> EquipmentIDM
		{
			get;
			set;
		}

		/// <summary> Gets or sets a list of equipments </summary>
		public List<(RoomObject, RoomObject)> Equipment
		{
			get;
			set;
		}

		/// <summary> Gets or sets a dictionary for worktops </summary>
		public Dictionary<int, (Point2D, double, double)> WorktopData
		{
			get;
			set;
		}
	}
}
