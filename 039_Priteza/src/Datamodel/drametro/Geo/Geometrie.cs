using System;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Class for a single geometry of a <see cref="Baugruppe"/>
	/// </summary>
	[Serializable]
	public class Geometrie
	{
		#region Enum

		public enum GeometrieTypes
		{
			/// <summary>
			/// Values start at 1 and are stored in GeometryType as uint, so a 0 matches no member.
			/// </summary>
			Model3D			= 1,
			LightSource		= 2,
			ClearanceSpace	= 3,
			InteractionSpace = 4,
			AssemblyRoom = 5
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// The ID is not serialized, so after deserialization GeometryID reads 0.
		/// </summary>
		[NonSerialized]
		uint m_id;

		#endregion

		/// <summary>
		/// constructor for this class
		/// </summary>
		/// <param name="id">id of Geometry</param>
		/// <param name="wrmFileName">name of the wrm File</param>
		/// <param name="geometryType">type of the object of this geometry</param>
		public Geometrie(uint id, string wrmFileName, uint geometryType = (uint)GeometrieTypes.Model3D, string description = "")
		{
			m_id = id;
			this.WrmFileName = wrmFileName;
			GeometryType = geometryType;
			this.Description = description;
		}

		#region Properties

		/// <summary>
		/// Returns the geometry ID of this geometry.
		/// </summary>
		public uint GeometryID
		{
			get { return m_id; }
		}

		/// <summary>
		/// The file name of this geometry.
		/// </summary>
		public string WrmFileName { get; set; }

		/// <summary>
		/// The geometry type id of this geometry.
		/// </summary>
        public uint GeometryType { get; set; }

		/// <summary>
		/// Description of this geometry. Optional
		/// used for the geometry builder
		/// </summary>
		public string Description { get; set; }
		
		/// <summary>
		/// the variation id associated with this geometry
		/// </summary>
		public uint Variation_ID { get; set; }
		
		/// <summary>
		/// get geo variation associated with this geometry
		/// </summary>
		public GeoVariation GeoVariation { get; set; }

		#endregion
	}
}
