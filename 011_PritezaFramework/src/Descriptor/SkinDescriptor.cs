using System;

namespace Priteza.Framework.Descriptor
{
	/// <summary>
	/// Names a skin: its url is a skin assembly or theme name, "Default" for the built-in skin.
	/// </summary>
	public class SkinDescriptor : UrlDescriptor
	{
		public SkinDescriptor(Version version, string url)
			: base(Guid.Empty, version, url)
		{
		}

		public SkinDescriptor(string descriptor)
			: base(descriptor)
		{
		}
	}
}
