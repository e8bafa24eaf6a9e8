using System;

namespace Priteza.Framework.Module
{
	/// <summary>
	/// Marks a class whose display should compensate for Windows DPI settings.
	/// Attribute holds no data.
	/// </summary>
	public class CompensateDPIAttribute : Attribute
	{
		/// <summary>
		/// The attribute holds no data; only its presence is checked.
		/// </summary>
		public CompensateDPIAttribute()
		{
		}
	}
}
