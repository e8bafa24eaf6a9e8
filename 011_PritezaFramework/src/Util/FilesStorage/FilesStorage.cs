using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Priteza.Framework.Util.FilesStorage
{
	/// <summary>
	/// File storage kept in one zip archive on disk (a skin is such an archive, "Default.vskn").
	/// Entry names compare case-insensitively, like StorageFileInfo. A storage opened read only
	/// refuses to add files; a writable one creates the archive when the file does not exist.
	/// </summary>
	public class FilesStorage : IFilesStorage
	{
		private readonly string filename;
		private readonly bool readOnly;
		private ZipFile zipFile;

		/// <summary>
		/// Opens the archive. A missing file throws FileNotFoundException when readOnly is set.
		/// </summary>
		public FilesStorage(string filename, bool readOnly)
		{
			this.filename = filename;
			this.readOnly = readOnly;
			if (readOnly)
			{
				zipFile = new ZipFile(File.OpenRead(filename));
			}
			else
			{
				zipFile = File.Exists(filename) ? new ZipFile(filename) : ZipFile.Create(filename);
			}
		}

		#region - IFilesStorage -

		public string Filename
		{
			get { return filename; }
		}

		public int FilesCount
		{
			get
			{
				int count = 0;
				foreach (ZipEntry entry in zipFile)
				{
					if (entry.IsFile)
					{
						count++;
					}
				}
				return count;
			}
		}

		public bool ReadOnly
		{
			get { return readOnly; }
		}

		public void AddFile(string filename)
		{
			using (FileStream stream = File.OpenRead(filename))
			{
				AddFile(stream, new StorageFileInfo(Path.GetFileName(filename)));
			}
		}

		/// <summary>
		/// Stores the content of the stream under the file info's name, replacing an entry of
		/// that name. The stream stays open.
		/// </summary>
		public void AddFile(Stream stream, StorageFileInfo fileInfo)
		{
			if (readOnly)
			{
				throw new InvalidOperationException("The files storage " + filename + " is read only.");
			}
			MemoryStream content = new MemoryStream();
			stream.CopyTo(content);
			content.Position = 0;
			ZipEntry existing = FindEntry(fileInfo.Filename);
			zipFile.BeginUpdate();
			if (existing != null)
			{
				zipFile.Delete(existing);
			}
			zipFile.Add(new StreamDataSource(content), fileInfo.Filename);
			zipFile.CommitUpdate();
		}

		/// <summary>
		/// Returns a copy of the entry's content, positioned at its start. A missing entry throws
		/// ArgumentException, as in NullFileStorage.
		/// </summary>
		public Stream GetFile(string filename)
		{
			ZipEntry entry = FindEntry(filename);
			if (entry == null)
			{
				throw new ArgumentException("The file " + filename + " is not in the storage " + this.filename + ".");
			}
			MemoryStream result = new MemoryStream();
			using (Stream input = zipFile.GetInputStream(entry))
			{
				input.CopyTo(result);
			}
			result.Position = 0;
			return result;
		}

		public Stream GetFile(StorageFileInfo fileInfo)
		{
			return GetFile(fileInfo.Filename);
		}

		public bool Contains(string filename)
		{
			return FindEntry(filename) != null;
		}

		public bool Contains(StorageFileInfo fileInfo)
		{
			return Contains(fileInfo.Filename);
		}

		public void Dispose()
		{
			if (zipFile != null)
			{
				zipFile.Close();
				zipFile = null;
			}
		}

		#endregion

		#region - IEnumerable<string> -

		public IEnumerator<string> GetEnumerator()
		{
			foreach (ZipEntry entry in zipFile)
			{
				if (entry.IsFile)
				{
					yield return entry.Name;
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		private ZipEntry FindEntry(string name)
		{
			StorageFileInfo wanted = new StorageFileInfo(name.Replace('\\', '/'));
			foreach (ZipEntry entry in zipFile)
			{
				if (entry.IsFile && wanted.Equals(new StorageFileInfo(entry.Name)))
				{
					return entry;
				}
			}
			return null;
		}

		private sealed class StreamDataSource : IStaticDataSource
		{
			private readonly Stream stream;

			public StreamDataSource(Stream stream)
			{
				this.stream = stream;
			}

			public Stream GetSource()
			{
				return stream;
			}
		}
	}
}
