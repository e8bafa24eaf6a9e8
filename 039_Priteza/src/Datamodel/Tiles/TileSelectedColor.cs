/*
 * Pairs an RGB color with a palette ID, and writes both through GetObjectData under m_paletteID
 * and m_color.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;


namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Summary description for TileSelectedColor.
	/// </summary>
	[Serializable]
	public class TileSelectedColor : ISerializable
	{
		private Color m_color;
		private uint m_paletteID;

		/// <summary>
		/// Leaves the color at its default, Color.Empty, and the palette ID at 0.
		/// </summary>
		public TileSelectedColor()
		{
		}

		public TileSelectedColor(int r, int g, int b, uint id)
		{
			// FromArgb(r, g, b) sets alpha to 255 and throws ArgumentException for any component
			// outside 0 to 255.
			m_color = Color.FromArgb(r, g, b);
			m_paletteID = id;
		}
		
		public uint PaletteID
		{
			get { return m_paletteID; }
			set { m_paletteID = value; }
		}

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_paletteID",m_paletteID);
			info.AddValue("m_color",m_color);
		}

		#endregion


	} // TileSelectedColor
} // namespace
