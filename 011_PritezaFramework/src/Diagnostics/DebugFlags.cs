using System;

namespace Priteza.Framework.Diagnostics
{
	/// <summary>
	/// Flags of debugging.
	/// </summary>
	[Flags]
	public enum DebugFlags
	{
		/// <summary>
		/// No debuginng.
		/// </summary>
		None = 0,

		/// <summary>
		/// Trace materials.
		/// </summary>
		TraceMaterials = 0x01,

		/// <summary>
		/// Log texture load failures.
		/// </summary>
		LogTextureLoadFailures = 0x02,
	}
}
