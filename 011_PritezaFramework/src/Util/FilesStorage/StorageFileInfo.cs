/*
 * Names one file in a storage and compares names without regard to case, lowercasing both with the
 * invariant culture, so "Data.XML" equals "data.xml". The hash code uses the same lowercased name,
 * so equal objects get equal hashes in dictionaries and sets.
 */
using System;
using System.Globalization;

namespace Priteza.Framework.Util.FilesStorage
{
	/// <summary>
	/// Represents a storage file info.
	/// </summary>
	public sealed class StorageFileInfo
	{
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="filename">The filename.</param>
        public StorageFileInfo(string filename)
		{
			// Rejects null and empty names, so filename is never null once an instance exists.
			if (string.IsNullOrEmpty(filename))
				throw new ArgumentException("filename");
			this.filename = filename;
		}
		public string Filename
		{
			get { return this.filename; }
		}

		#region - Object Overrides -

		public bool Equals( StorageFileInfo other )
		{
			if ( other == null )
				return false;
			// The class defines no == operator, so this compares references and short-cuts
			// comparing an object with itself.
			if ( this == other )
				return true;
			return this.filename.ToLower( CultureInfo.InvariantCulture).Equals(
				other.filename.ToLower(CultureInfo.InvariantCulture));
		}
		
        public override bool Equals(object obj)
		{
			if ( obj == null )
				return false;
			if ( this == obj )
				return true;
			// Exact type test: objects of any other type are never equal.
			if ( obj.GetType() != typeof( StorageFileInfo ) )
				return false;
			return this.Equals( ( StorageFileInfo ) obj );
		}

        public override int GetHashCode()
		{
			return this.filename == null ? 0 :
                this.filename.ToLower(CultureInfo.InvariantCulture).GetHashCode();
		}

        public override string ToString()
		{
			return this.Filename;
		}

		#endregion

		#region - Private Members -

		readonly string filename;

		#endregion
	}
}
