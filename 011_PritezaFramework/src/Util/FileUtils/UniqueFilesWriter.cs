/*
 * Writes streams into an output directory while avoiding duplicate content and name clashes, using
 * the MD5 of the content as identity. rState maps each hash to the paths known to hold that
 * content. uState records every path already hashed or written, so a file on disk is read at most
 * once per instance. AddFile returns an existing path with the same content, or it picks a free
 * name with #1, #2 … before the extension, writes the stream there and records it. SameFilesPolicy
 * decides whether duplicate content reuses the first path or must land on the requested name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Priteza.Framework.Util.FileUtils
{
	public class UniqueFilesWriter
	{
		public enum SameFilesPolicyType
		{
			UseFirstAdded,
			PreserveFilename
		}

		/// <summary>
		/// Base64 MD5 mapped to the paths holding that content in the order found; list[0] is what
		/// UseFirstAdded returns.
		/// </summary>
		private readonly Dictionary<string, List<string>> rState = new Dictionary<string, List<string>>();
		private readonly HashSet<string> uState = new HashSet<string>(IOUtils.PathsComparer);

		public string OutputDirectory { get; private set; }
		public SameFilesPolicyType SameFilesPolicy { get; private set; }
		public bool KeepFileNames { get; private set; }

		public UniqueFilesWriter(string outputDirectory, SameFilesPolicyType sameFilesPolicy = SameFilesPolicyType.UseFirstAdded)
		{
			if (String.IsNullOrEmpty(outputDirectory))
				throw new ArgumentException("outputDirectory");
			OutputDirectory = outputDirectory;
			SameFilesPolicy = sameFilesPolicy;
		}

		public string AddFile(string outputFilename, Stream inputStream)
		{
			if (String.IsNullOrEmpty(outputFilename))
				throw new ArgumentException("outputFilename");
			if (IOUtils.IsPathRooted(outputFilename))
				throw new ArgumentException("outputFilename must be relative", "outputFilename");

			outputFilename = IOUtils.FixPathSlashes(outputFilename);

			Stream basisStream = inputStream;
			// A non-seekable stream is buffered whole in memory because it is read twice, once to
			// hash and once to copy.
			if (!inputStream.CanSeek)
			{
				basisStream = new MemoryStream();
				inputStream.CopyTo(basisStream);
			}

			string md5 = ComputeHash(basisStream);
			string outputPath = Path.Combine(OutputDirectory, outputFilename);

			List<string> list;
			if (rState.TryGetValue(md5, out list))
			{
				if (list.Contains(outputPath, IOUtils.PathsComparer))
				{
					return outputPath; // already exist
				} 
				if (SameFilesPolicy == SameFilesPolicyType.UseFirstAdded)
				{
					// Returns the earliest path with this content even though the caller asked for
					// another name.
					return list[0]; // return pointer to another file
				}
			}

			string p = outputPath;
			while (true)
			{
				// PreserveFilename accepts only the requested name; needing a #n variant means
				// that name holds different content.
				if (SameFilesPolicy == SameFilesPolicyType.PreserveFilename && p != outputPath)
					throw new ArgumentException("File already exist and has another content than one being added.");
				
				// A path already in uState that reaches this point holds other content, so the
				// loop moves on to the next name.
				if (!uState.Contains(p))
				{
					if (!File.Exists(p))
						break;
					
					string md5_2;
					using (FileStream fs = File.OpenRead(p))
						md5_2 = ComputeHash(fs);
					
					// Records the file under its own hash so later calls match it without
					// rereading.
					if (!rState.ContainsKey(md5_2))
						rState.Add(md5_2, new List<string> {p});
					else
						rState[md5_2].Add(p);
					uState.Add(p);
					
					if (md5_2 == md5)
					{
						return p; // already exist as another filename
					}
				}
				// For example, report.pdf, then report#1.pdf, then report#2.pdf.
				p = GetNextFilename(p);
			} // choose new filename if there's already file

			// Rewinds because hashing left the stream at its end.
			basisStream.Seek(0, SeekOrigin.Begin);
			using (FileStream sourceStream = IOUtils.CreateFileAndPath(p))
			{
				basisStream.CopyTo(sourceStream);
			}

			if (!rState.ContainsKey(md5))
				rState.Add(md5, new List<string> { p });
			else
				rState[md5].Add(p);
			uState.Add(p);

			return p;
		}

		private static string GetNextFilename(string sourcePath)
		{
			string name = Path.GetFileNameWithoutExtension(sourcePath);
			int counter;
			int i = name.LastIndexOf("#");
			// Only an integer after the last # is incremented, so a#b.txt becomes a#b#1.txt.
			if (i != -1 && int.TryParse(name.Substring(i + 1), out counter))
			{
				// e.g. if file already exists when trying to save foo_t.jpg, try to save foo_t#1.jpg, if this file exists, try foo_t#2.jpg etc.
				counter += 1;
				name = name.Remove(i + 1);
				return Path.Combine(Path.GetDirectoryName(sourcePath), name + counter + Path.GetExtension(sourcePath));
			}
			return Path.Combine(Path.GetDirectoryName(sourcePath), name + "#1" + Path.GetExtension(sourcePath));
		}

		private string ComputeHash(Stream inputStream)
		{
			// Seeking first makes the hash cover the whole stream, so callers must pass a seekable
			// stream.
			inputStream.Seek(0, SeekOrigin.Begin);
			using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
			{
				byte[] md5Bytes = md5.ComputeHash(inputStream);
				return Convert.ToBase64String(md5Bytes);
			}
		}

		public string AddFile(string outputFilename, string inputFilename)
		{
			if (String.IsNullOrEmpty(outputFilename))
				throw new ArgumentException("outputFilename");
			if (String.IsNullOrEmpty(inputFilename))
				throw new ArgumentException("inputFilename");
			// The input path must be absolute while the output name must be relative; a file
			// stream is seekable, so it is not buffered.
			if (!IOUtils.IsPathRooted(inputFilename))
				throw new ArgumentException("inputFilename");
			
			using (FileStream fs = File.OpenRead(inputFilename))
				return AddFile(outputFilename, fs);
		}
	}
}
