using System;

namespace Priteza.Framework.Archive
{
	/// <summary>
	///	Can be thrown when reading an archive from stream or file
	/// </summary>
	public class ArchiveFormatException : Exception
	{
		/// <summary>
		/// Used for missing nodes or attributes and for values that cannot be parsed.
		/// </summary>
		public ArchiveFormatException(string str):base(str) {}

		/// <summary>
		/// The inner exception's type name and source are added to the message, so exc must not be
		/// null.
		/// </summary>
		public ArchiveFormatException(string message, Exception exc):base(message+"\n"+"because of "+exc.GetType().Name+" "+exc.Source, exc) {}
    }
}
