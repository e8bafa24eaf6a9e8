/*
 * File storage that holds nothing. Its name is empty, it reports zero files and read-only, and it
 * ignores every add. Every Contains returns false and it enumerates no names. Reading a file by
 * name or by info throws ArgumentException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Priteza.Framework.Util.FilesStorage
{
	/// <summary>
	/// Used just in case there are no files stored.
	/// </summary>
	public class NullFileStorage : IFilesStorage
	{
        /// <summary>
        /// Shared instance.
        /// </summary>
        public static NullFileStorage Instance = new NullFileStorage();

		#region - IFilesStorage -
		
		public void Dispose()
		{
		}

		public string Filename
		{
			get { return string.Empty; }
		}

		public int FilesCount
		{
			get { return 0; }
		}

		public bool ReadOnly
		{
			get { return true; }
		}

		public void AddFile( string filename )
		{
		}

		public void AddFile( Stream stream, StorageFileInfo fileInfo )
		{
		}

		public Stream GetFile( string filename )
		{
			throw new ArgumentException( "Cannot get file from null storage." );
		}

		public Stream GetFile( StorageFileInfo fileInfo )
		{
			throw new ArgumentException( "Cannot get file from null storage." );
		}

		public bool Contains( string filename )
		{
			return false;
		}

		public bool Contains( StorageFileInfo fileInfo )
		{
			return false;
		}
		#endregion

		#region - IEnumerable<string> -
		public IEnumerator<string> GetEnumerator()
		{
			// yield break produces an enumerator that ends at once.
			yield break;
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		#endregion

	}
}
