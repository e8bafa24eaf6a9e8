/*
 * Holds one sanitary item for display: its object, name, description, image path and a loaded
 * image. The constructor loads the image immediately. It first opens the path directly as a URI.
 * If WPF cannot decode that format, it decodes the file with ImageUtil.DecodeVsJpeg and re-encodes
 * it to PNG in memory.
 */
using System;
using System.Drawing;
using System.Windows.Media.Imaging;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Util;
using NineRays.Obfuscator;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Sanitary type object
    /// </summary>
    [NotObfuscate]
    public sealed class TypeObject
    {
        public TypeObject(ISanitary sanitary, string name, string description, string imageFilename)
        {
            Sanitary = sanitary;
            NameText = name;
            Description = description;
            ImageSource = imageFilename;
            try
            {
                // RelativeOrAbsolute accepts both plain paths and full URIs. Only
                // NotSupportedException is caught, so any other exception leaves the constructor.
                Image = BitmapFrame.Create(new Uri(ImageSource, UriKind.RelativeOrAbsolute));
            }
            catch (NotSupportedException e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                // The file format is not supported                
                var bitmap = new Bitmap(ImageUtil.DecodeVsJpeg(imageFilename, true));
                var memoryStream = new System.IO.MemoryStream();
                bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                // The stream must be rewound after Save, because BitmapFrame.Create reads from the
                // current position and would otherwise find no data.
                memoryStream.Position = 0;
                Image = BitmapFrame.Create(memoryStream);
            }

        }


        public ISanitary Sanitary { get; private set; }
        public string NameText { get; private set; }
        public string Description { get; private set; }
        /// <summary>
        /// Setting this later does not reload Image.
        /// </summary>
        public string ImageSource { get; set; }
        public object Tag { get; set; }

        public BitmapFrame Image { get; private set; }
    }
}
