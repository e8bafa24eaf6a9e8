using System;
using System.Drawing;
using System.Runtime.Serialization;

using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Common
{
	/// <summary>
	/// FontData.
	/// </summary>
	[Serializable]
    public class FontData : ISerializable
	{
        public const string DEFAULT_FONT_NAME = "Arial";

        /// <summary>
		/// Style
		/// </summary>
		private FontStyle m_style;

        /// <summary>
        /// Font Name
        /// </summary>
        private string m_name = DEFAULT_FONT_NAME;

        /// <summary>
        /// Font size
        /// </summary>
        private double m_size = 8.0;

        /// <summary>
        /// Character color
        /// </summary>
        private Color m_color = Color.Black;

        /// <summary>
        /// Background color
        /// </summary>
        private Color m_backgroundColor = Color.Transparent;

        #region Constructors
		/// <summary>
		/// Constructs the font with the default name and size
		/// </summary>
		public FontData()
		{
		}
		#endregion

		#region Accessors
		/// <summary>
		/// Gets or sets the name of the font.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the font.
		/// </summary>
		public double Size
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}

		/// <summary>
		/// Gets or sets the style of the font.
		/// </summary>
		public FontStyle Style
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}

        /// <summary>
		/// Gets the text color information.
		/// </summary>
		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

        /// <summary>
		/// Gets the background color information.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				return m_backgroundColor;
			}
			set
			{
				m_backgroundColor = value;
			}
		}
		#endregion

		#region !! CreateFont() !!
		/// <summary>
		/// Return a valid WinGDI font
		/// </summary>
		/// <returns></returns>
		public Font CreateFont(double scale)
		{
            // Size is scaled into pixels; for example size 8 at scale 1.5 gives a 12 pixel font.
            float fontSize = (float)(scale*Size);
            try
            {
                return new Font(Name, fontSize, Style, GraphicsUnit.Pixel);
            }
            catch (ArgumentException)
            {
                // An unknown font name makes the Font constructor throw, and Arial is used in its
                // place.
                return new Font(FontData.DEFAULT_FONT_NAME, fontSize, Style, GraphicsUnit.Pixel);
            }
		}
        #endregion !! CreateFont() !!

        #region !! Clone !!
        public FontData Clone()
        {
            // A shallow copy is enough because every field is a value type or an immutable string.
            return (FontData)MemberwiseClone();
        }
        #endregion !! Clone !!


		#region !! Deserialization Ctor !!
		/// <exclude />
		protected FontData(SerializationInfo info, StreamingContext context)
		{
			m_name = info.GetString("m_name");
			m_size = info.GetDouble("m_size");
			m_style = (FontStyle)(info.GetValue("m_style", typeof(FontStyle)));

            // Older data lacks the colors; then both fall back to black and transparent, and a
            // first color read without a second keeps the second at its default.
            try
            {
                m_color = (System.Drawing.Color)(info.GetValue("m_color", typeof(System.Drawing.Color)));
                m_backgroundColor = (System.Drawing.Color)(info.GetValue("m_backgroundColor", typeof(System.Drawing.Color)));
            }
            catch(SerializationException) { }
		}
		#endregion

		#region !! GetObjectData !!
		/// <exclude />
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
    		info.AddValue("m_name", m_name);
			info.AddValue("m_size", m_size);
			info.AddValue("m_style", m_style);
			info.AddValue("m_color", m_color);
			info.AddValue("m_backgroundColor", m_backgroundColor);
		}
		#endregion
	}
}
