/*
 * Loads and saves images by file extension: .exr and .hdr go through an ExrReader or RgbeReader,
 * while .jpg, .png, .bmp and .tiff go through System.Drawing bitmaps. HDR reads work on a
 * temporary copy in PritezaSettings.TempPath. An unrecognized extension makes FromFile return null
 * and Save do nothing.
 */
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using HDFormatReading;
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;



namespace HDImage {
    public class HDImage
    {
        #region Open/Save into different image hd formats
        public static HdrImage FromFile(string fileName) {
            HdrImage readImage=null;
 

            // Lowercasing makes the extension match case-insensitive, so photo.EXR reads as .exr.
            string ext = Path.GetExtension(fileName).ToLower();

            if (ext == ".exr" || ext == ".hdr") {
                
                BaseReader reader = null;
                string tmpFile;
                if (ext == ".exr") {
                    reader = new ExrReader();

                } else if (ext == ".hdr") {
                    reader = new RgbeReader();
                }

                // The reader only ever sees the copy, whose name keeps the source extension.
                tmpFile = copyToTmp(fileName);
                reader.FromFile(tmpFile);

                readImage = new HdrImage(new Size(reader.Width, reader.Height));
                // Width and height come from the reader after parsing, and its pixel array is
                // reused without copying.
                readImage.Data = reader.Data;
                File.Delete(tmpFile);
            } else if (ext == ".jpg" || ext == ".png" || ext == ".bmp" || ext == ".tiff") {
                // Disposing the Bitmap after conversion releases the file handle GDI+ holds.
                using (Bitmap bitmap = new Bitmap(fileName)) {
                    readImage = HdrImage.FromBitmap(bitmap);
                }
            }

            return readImage;
 
        }

        private static string copyToTmp(string path) {
            // Only the random base name from GetTempFileName is reused. That call also creates an
            // empty file in the system temp folder, which is removed right away.
            string sysTmpFile = Path.GetTempFileName();
            File.Delete(sysTmpFile);
            // Example: a temp name tmpA1B2.tmp and the source scene.exr give TempPath\tmpA1B2.exr.
            string tmpFile = Path.ChangeExtension(Path.Combine(PritezaSettings.TempPath, Path.GetFileNameWithoutExtension(sysTmpFile)), Path.GetExtension(path));

            File.Copy(path, tmpFile, true);

            return tmpFile;
        }

        public static void Save(HdrImage hdrImage, string fileName) {
           

            string ext = Path.GetExtension(fileName).ToLower();

            if (ext == ".exr" || ext==".hdr") {
                BaseReader writer = null;
                if (ext == ".exr") {
                    writer = new ExrReader();
                }else if (ext == ".hdr") {
                    writer = new RgbeReader();
                }
                writer.Width = hdrImage.Size.Width;
                writer.Height = hdrImage.Size.Height;
                // Size is the pixel count, e.g. 1920×1080 gives 2073600.
                writer.Size = writer.Width * writer.Height;
                writer.Data = hdrImage.Data;
             
              
                writer.Save(fileName);


            }
            else if (ext == ".jpg"||ext==".png"||ext==".bmp"||ext==".tiff" )  {
                hdrImage.SaveBitmap(fileName);
            }
        }
        #endregion


    }
}
