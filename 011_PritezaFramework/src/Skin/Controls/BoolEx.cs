/*
 * Value type pairing a bool with a read-only flag and a NaN marker. NaN and Empty both hold false
 * with the marker set and differ only in ReadOnly; only those two properties set the marker.
 */
namespace Priteza.Framework.Skin.Controls
{
	public struct BoolEx
	{
		private bool m_value;
		private bool m_readOnly;
		private bool m_isNaN;

		public BoolEx(bool value, bool readOnly)
		{
			m_value = value;
			m_readOnly = readOnly;
			m_isNaN = false;
		}

		public BoolEx(bool value) : this(value, false)
		{
		}


		public bool Value
		{
			get
			{
				return this.m_value;
			}
		}
		public bool ReadOnly
		{
			get
			{
				return this.m_readOnly;
			}
			set
			{
				this.m_readOnly = value;
			}
		}
		public bool IsNaN()
		{
			return this.m_isNaN;
		}

		public static BoolEx NaN	
		{
			get
			{
				BoolEx result = new BoolEx(false, true);
				result.m_isNaN = true;
				return result;
			}
		}
		public static BoolEx Empty	
		{
			get
			{
				BoolEx result = new BoolEx(false, false);
				result.m_isNaN = true;
				return result;
			}
		}
	}
}
