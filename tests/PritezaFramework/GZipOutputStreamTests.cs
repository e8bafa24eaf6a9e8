/*
 * Checks that the framework's GZip writer produces data a standard GZipStream reads back, that it
 * writes a complete stream even with no data, and that it refuses writes after Finish.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;
using PritezaGZipOutputStream = Priteza.Framework.Util.ZipCompression.GZip.GZipOutputStream;

namespace Program.Tests.PritezaFramework
{
	public class GZipOutputStreamTests
	{
		private static byte[] Unzip(byte[] packed)
		{
			using (var input = new GZipStream(new MemoryStream(packed), CompressionMode.Decompress))
			using (var output = new MemoryStream())
			{
				input.CopyTo(output);
				return output.ToArray();
			}
		}

		[Fact]
		public void WrittenDataReadsBackThroughAStandardGZipReader()
		{
			// 500 copies of a 16-byte string give 8000 bytes, written as 100 then 7900 so the
			// writer has to join chunks.
			byte[] data = Encoding.UTF8.GetBytes(string.Concat(System.Linq.Enumerable.Repeat("{\"room\":[1,2,3]}", 500)));
			var packed = new MemoryStream();
			using (var zip = new PritezaGZipOutputStream(packed))
			{
				zip.Write(data, 0, 100);
				zip.Write(data, 100, data.Length - 100);
			}

			Assert.Equal(data, Unzip(packed.ToArray()));
		}

		[Fact]
		public void EmptyStreamStillGetsHeaderAndFooterAndRefusesWritesAfterFinish()
		{
			var packed = new MemoryStream();
			var zip = new PritezaGZipOutputStream(packed);
			zip.Finish();

			Assert.Throws<InvalidOperationException>(() => zip.Write(new byte[1], 0, 1));
			// With nothing written, Finish still leaves a valid header and footer, so the reader
			// returns zero bytes.
			Assert.Empty(Unzip(packed.ToArray()));
		}
	}
}
