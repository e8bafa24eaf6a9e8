/*
 * Extends Tile with per-report data: a choice number, a quantity and several text fields. Both
 * ordinary constructors set the same defaults, ReportID "0" and empty strings. Serialization
 * writes these fields before handing on to Tile, while deserialization lets Tile read first.
 * TileCollectionEx compares entries by TileID together with Choice.
 */
namespace Priteza.Datamodel.Tiles
{
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;

	/// <summary>
	/// Summary description for TileEx.
	/// </summary>
	[Serializable]
	public class TileEx : Tile
	{
		/// <summary>
		/// TileCollectionEx.Contains combines this with TileID to tell entries apart.
		/// </summary>
		private int m_Choice;
		private double m_Quantity;
		private string m_ReportID;
		private string m_TileSize;
		private string m_TileCode;
		private string m_TileDescription;
		private string m_TileShade;

		public TileEx()
		{
			m_Choice = 0;
			m_Quantity = 0;
			m_ReportID = "0";
			m_TileSize = "";
			m_TileCode = "";
			m_TileDescription = "";
			m_TileShade = "";
		}
		/// <summary>
		/// The base constructor reads Tile's own data first. Every key below must then be present,
		/// since the typed Get calls throw on a missing entry.
		/// </summary>
		public TileEx(SerializationInfo info, StreamingContext context) : base(info,context) 
		{
			m_Choice = info.GetInt32("m_Choice");
			m_Quantity = info.GetDouble("m_Quantity");
			m_ReportID = info.GetString("m_ReportID");
			m_TileSize = info.GetString("m_TileSize");
			m_TileCode = info.GetString("m_TileCode");
			m_TileDescription = info.GetString("m_TileDescription");
			m_TileShade = info.GetString("m_TileShade");
		}
		/// <summary>
		/// Overrides Tile's writer so that a TileEx keeps its extra fields; the base call adds
		/// Tile's own entries to the same info.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("m_Choice",m_Choice);
			info.AddValue("m_Quantity",m_Quantity);
			info.AddValue("m_ReportID",m_ReportID);
			info.AddValue("m_TileSize",m_TileSize);
			info.AddValue("m_TileCode",m_TileCode);
			info.AddValue("m_TileDescription",m_TileDescription);
			info.AddValue("m_TileShade",m_TileShade);
			base.GetObjectData(info,context);
		}
		public TileEx(uint tileID) : base(tileID)
		{
			m_Choice = 0;
			m_Quantity = 0;
			m_ReportID = "0";
			m_TileSize = "";
			m_TileCode = "";
			m_TileDescription = "";
			m_TileShade = "";
		}

		/// <summary>
		/// ToString
		/// </summary>
		/// <returns>ToString</returns>
		public override string ToString()
		{
			// Builds a multi-line block framed by dashed lines, with one field per line.
			string text = "";
			text += "---------------------------------------------\n";
			text += "TileID:" + TileID + "\n";
			text += "Choice:" + m_Choice.ToString() + "\n";
			text += "Quantity:" + m_Quantity.ToString() + "\n";
			text += "ReportID:" + m_ReportID + "\n";
			text += "Description:" + m_TileDescription + "\n";
			text += "ReportID:" +      m_ReportID + "\n";
			text += "---------------------------------------------\n";
			return text;
		}

		#region properties
		/// <summary>
		/// Choice
		/// </summary>
		public int Choice
		{
			get { return m_Choice; }
			set { m_Choice = value; }
		}
		/// <summary>
		/// Quantity
		/// </summary>
		public double Quantity
		{
			get { return m_Quantity; }
			set { m_Quantity = value; }
		}
		/// <summary>
		/// ReportID
		/// </summary>
		public string ReportID
		{
			get { return m_ReportID; }
			set { m_ReportID = value; }
		}
		/// <summary>
		/// TileSize
		/// </summary>
		public string TileSize
		{
			get { return m_TileSize; }
			set { m_TileSize = value; }
		}
		/// <summary>
		/// TileCode
		/// </summary>
		public string TileCode
		{
			get { return m_TileCode; }
			set { m_TileCode = value; }
		}
		/// <summary>
		/// TileDescription
		/// </summary>
		public string TileDescription
		{
			get { return m_TileDescription; }
			set { m_TileDescription = value; }
		}
		/// <summary>
		/// TileShade
		/// </summary>
		public string TileShade
		{
			get { return m_TileShade; }
			set { m_TileShade = value; }
		}
		#endregion

	}
}
