using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Common
{
	/// <summary>
	/// Holds the texture.
	/// </summary>
	[Serializable]
	public class Texture:ISerializable
	{
		private String	m_fileName;
		private Color	m_color;

		// Constructors
		public Texture():this(Color.White)
		{
		}

		public Texture(String fileName)
		{
			m_fileName = fileName;
			m_color = Color.White;
		}

		public Texture(String fileName,Color color)
		{
			m_fileName = fileName;
			m_color = color;
		}

		public Texture(Color color)
		{
			m_color = color;
		}

		/// <summary>
		/// Grey shaded texture.
		/// </summary>
		/// <param name="level">The grey level must be between 0 and 1.</param>
		public Texture(double level)
		{
			m_color = Color.FromArgb((int)(level * 255.0),(int)(level * 255.0),(int)(level * 255.0));
		}

		/// <summary>
		/// Grey shaded texture.
		/// </summary>
		/// <param name="level">The grey level must be between 0 and 255.</param>
		public Texture(int level)
		{
			m_color = Color.FromArgb(level,level,level);
		}

		/// <summary>
		/// Grey shaded texture.
		/// </summary>
		/// <param name="level">The grey level must be between 0 and 1.</param>
		public Texture(float level)
		{
			m_color = Color.FromArgb((int)(level * 255f),(int)(level * 255f),(int)(level * 255f));
		}

		/// <summary>
		/// Gets/sets the filename of the image to load.
		/// </summary>
		public String FileName
		{
			get
			{
				return m_fileName;
			}
			set
			{
				m_fileName = value;
			}
		}

		/// <summary>
		/// Gets/sets the color of the texture.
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

	    public override bool Equals(object obj)
	    {
            var other = obj as Texture;
	        if (other == null)
	            return false;
	        // Two textures are equal when both the color and the file name match, and a null name
	        // equals only a null name.
	        return this.Color == other.Color && FileName == other.FileName;
	    }

	    public override int GetHashCode()
	    {
	        // Example: a null file name adds 0, so the hash is the color hash alone.
	        return this.Color.GetHashCode() + 101*(this.FileName?.GetHashCode() ?? 0);
	    }



        // deserialization
        protected Texture(SerializationInfo info,StreamingContext context)
		{
			// Color is stored as a packed ARGB integer; the named-color identity is lost, which
			// affects Color equality after loading.
			m_color = Color.FromArgb(info.GetInt32("m_color"));
			m_fileName = info.GetString("m_fileName");
		}

		// serialization
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("m_color",m_color.ToArgb());
			info.AddValue("m_fileName",m_fileName);
		}
	}
}
