using System;

namespace Priteza.Framework.Descriptor
{
	/// <summary>
	/// Names an edition: its url is the edition XML file.
	/// </summary>
	public class EditionDescriptor : UrlDescriptor
	{
		public EditionDescriptor(Version version, string url)
			: base(Guid.Empty, version, url)
		{
		}

		public EditionDescriptor(string descriptor)
			: base(descriptor)
		{
		}
	}
}
