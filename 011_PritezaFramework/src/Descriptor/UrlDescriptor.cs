using System;

namespace Priteza.Framework.Descriptor
{
	/// <summary>
	/// Names a loadable part (module, skin, edition) by its file, version and guid. The text form
	/// is "[url][version][guid]", for example "[ViewerEdition.xml][0.0][00000000-0000-0000-0000-000000000000]";
	/// it is what settings and edition files store, and two descriptors with the same text are
	/// equal.
	/// </summary>
	public abstract class UrlDescriptor
	{
		private readonly Guid guid;
		private readonly Version version;
		private readonly string url;

		protected UrlDescriptor(Guid guid, Version version, string url)
		{
			if (version == null)
				throw new ArgumentNullException("version");
			if (url == null)
				throw new ArgumentNullException("url");
			this.guid = guid;
			this.version = version;
			this.url = url;
		}

		/// <summary>
		/// Reads the text form. The guid part may be left out; text without brackets is taken as
		/// the url alone, with version 0.0.
		/// </summary>
		protected UrlDescriptor(string descriptor)
		{
			if (descriptor == null)
				throw new ArgumentNullException("descriptor");
			version = new Version(0, 0);
			guid = Guid.Empty;
			string text = descriptor.Trim();
			if (!text.StartsWith("[") || !text.EndsWith("]"))
			{
				url = text;
				return;
			}
			string[] parts = text.Substring(1, text.Length - 2).Split(new string[] { "][" }, StringSplitOptions.None);
			url = parts[0];
			if (parts.Length > 1 && parts[1].Length > 0)
				version = new Version(parts[1]);
			if (parts.Length > 2 && parts[2].Length > 0)
				guid = new Guid(parts[2]);
		}

		public Guid Guid
		{
			get { return guid; }
		}

		public Version Version
		{
			get { return version; }
		}

		public string URL
		{
			get { return url; }
		}

		public bool IsInternetURL
		{
			get
			{
				return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
					|| url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
					|| url.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase);
			}
		}

		public override string ToString()
		{
			return "[" + url + "][" + version + "][" + guid + "]";
		}

		public override bool Equals(object obj)
		{
			UrlDescriptor other = obj as UrlDescriptor;
			return other != null && other.GetType() == GetType()
				&& string.Equals(other.ToString(), ToString(), StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(ToString());
		}
	}
}
