using System;
using System.IO;

namespace Priteza.Framework.Descriptor
{
	/// <summary>
	/// Names a module assembly. Only the file name of the url is kept: the module manager loads
	/// it from the modules folder, and a module that passes its own full location describes
	/// itself the way edition files name it.
	/// </summary>
	public class ModuleDescriptor : UrlDescriptor
	{
		public ModuleDescriptor(Guid guid, Version version, string url)
			: base(guid, version, FileNameOf(url))
		{
		}

		public ModuleDescriptor(string descriptor)
			: base(descriptor)
		{
		}

		private static string FileNameOf(string url)
		{
			if (url == null || url.Contains("://"))
				return url;
			return Path.GetFileName(url);
		}
	}
}
