/*
 * Checks the image helpers. SaveEncodedVsPng writes an encoded form that DecodeVsJpeg reads back,
 * and DecodeStream handles a legacy scrambled stream that the test builds itself. Missing and
 * garbage files take their own error paths, and FitImageToScale letterboxes an image.
 * TwoColourImage gives an 8x4 image, red on the left and blue on the right, so single pixel reads
 * show where each half landed after scaling.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Framework.Util;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// Reading and writing the program's encoded images, and fitting images into boxes.
	/// </summary>
	public class ImageUtilTests
	{
		private static Bitmap TwoColourImage()
		{
			// 32bpp ARGB with the left 4 columns red and the right 4 blue.
			Bitmap bitmap = new Bitmap(8, 4, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Red);
				g.FillRectangle(Brushes.Blue, 4, 0, 4, 4);
			}
			return bitmap;
		}

		[Fact]
		public void EncodedPngIsStoredUnreadableAndDecodesToTheSamePixels()
		{
			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			try
			{
				using (Bitmap source = TwoColourImage())
					ImageUtil.SaveEncodedVsPng(source, fileName);

				byte[] stored = File.ReadAllBytes(fileName);
				Assert.True(ImageUtil.IsArrayEncoded(stored));
				// GDI+ cannot open the stored bytes directly and reports this with
				// ArgumentException.
				Assert.Throws<ArgumentException>(() => Image.FromStream(new MemoryStream(stored)));

				// PNG is lossless and the pixels read sit well inside each half, so exact ARGB
				// equality holds.
				using (Bitmap decoded = (Bitmap)ImageUtil.DecodeVsJpeg(fileName, false))
				{
					Assert.Equal(new Size(8, 4), decoded.Size);
					Assert.Equal(Color.Red.ToArgb(), decoded.GetPixel(1, 1).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), decoded.GetPixel(6, 2).ToArgb());
				}
			}
			finally
			{
				File.Delete(fileName);
			}
		}

		[Fact]
		public void LegacyScrambledJpegIsDecoded()
		{
			byte[] jpeg;
			using (Bitmap source = TwoColourImage())
			using (MemoryStream ms = new MemoryStream())
			{
				source.Save(ms, ImageFormat.Jpeg);
				jpeg = ms.ToArray();
			}
			// The legacy form: a fixed four-byte header, then every byte mixed with a running
			// counter (1..53) and a key that depends on the counter's range.
			byte[] scrambled = (byte[])jpeg.Clone();
			// The expected output is the very JPEG the test scrambled, so the decoded stream must
			// match it byte for byte.
			scrambled[0] = 24; scrambled[1] = 242; scrambled[2] = 240; scrambled[3] = 16;
			int counter = 0;
			for (int i = 4; i < scrambled.Length; i++)
			{
				counter++;
				byte key = counter <= 7 ? (byte)0x11 : counter <= 23 ? (byte)0xAA : counter <= 27 ? (byte)0x32 : counter <= 49 ? (byte)0xBC : counter <= 52 ? (byte)0x45 : (byte)0x55;
				// The counter is reset after the key is picked but before the byte is mixed. So
				// the 53rd byte of each run is mixed with counter 0 and gets no added offset, and
				// the next byte starts again at 1.
				if (counter > 52)
					counter = 0;
				// The XOR result and counter*2 are each cut to a byte, and their sum is cut again,
				// so the addition wraps modulo 256. For example, counter 1 adds 2.
				scrambled[i] = (byte)((byte)(jpeg[i] ^ key ^ counter) + (byte)(counter * 2));
			}

			using (Stream decoded = ImageUtil.DecodeStream(new MemoryStream(scrambled)))
				Assert.Equal(jpeg, ((MemoryStream)decoded).ToArray());

			using (MemoryStream plain = new MemoryStream(jpeg))
			{
				// The stream does not start with the encoded header, so DecodeStream gives null
				// and sets Position back to 0, where a caller can read it as a plain image.
				plain.Position = 10;
				Assert.Null(ImageUtil.DecodeStream(plain));
				Assert.Equal(0, plain.Position);
			}
		}

		[Fact]
		public void MissingFileIsReportedAndUnreadableDataGivesNull()
		{
			string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
			// With true, DecodeVsJpeg throws for a missing file. TryReadImageFromFile reports the
			// same case as false with a null image.
			Assert.Throws<FileNotFoundException>(() => ImageUtil.DecodeVsJpeg(missing, true));
			Assert.False(ImageUtil.TryReadImageFromFile(missing, out Image none, true));
			Assert.Null(none);

			string garbage = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
			try
			{
				File.WriteAllBytes(garbage, new byte[] { 1, 2, 3, 4, 5, 6 });
				// Six bytes that form no image give null rather than an exception.
				Assert.Null(ImageUtil.DecodeVsJpeg(garbage, true));
			}
			finally
			{
				File.Delete(garbage);
			}
		}

		[Fact]
		public void FittingKeepsTheAspectRatioAndCentresOnTheBackColour()
		{
			using (Bitmap source = TwoColourImage())
			{
				using (Bitmap fitted = (Bitmap)ImageUtil.FitImageToScale(source, new Size(40, 40), Color.White))
				{
					// 8x4 scaled up into 40x40 becomes 40x20, drawn from y = 10 to 30.
					Assert.Equal(new Size(40, 40), fitted.Size);
					// Pixel (20,4) lies above the drawn band from y 10 to 30, so it shows the back
					// colour.
					Assert.Equal(Color.White.ToArgb(), fitted.GetPixel(20, 4).ToArgb());
					// x = 5 lies in the left half of the 40 wide band, and x = 35 in the right
					// half.
					Assert.Equal(Color.Red.ToArgb(), fitted.GetPixel(5, 20).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), fitted.GetPixel(35, 20).ToArgb());
				}
				using (Bitmap centred = (Bitmap)ImageUtil.FitImageToScale(source, new Size(40, 40), Color.White, false))
				{
					// Without enlarging the small image stays 8x4 in the middle.
					Assert.Equal(Color.White.ToArgb(), centred.GetPixel(5, 20).ToArgb());
					// Centred 8x4 in 40x40 spans x 16..24 and y 18..22. So (17,19) falls in its
					// red half, while (5,20) above lies outside it.
					Assert.Equal(Color.Red.ToArgb(), centred.GetPixel(17, 19).ToArgb());
				}
				// Without enlarging, an image that already fits comes back as the same instance.
				Assert.Same(source, ImageUtil.ScaleImage(source, new Size(40, 40), false));
				Assert.Null(ImageUtil.FitImageToScale(null, new Size(40, 40)));
			}
		}
	}
}
