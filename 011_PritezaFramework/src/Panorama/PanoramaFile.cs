/*
 * Reads and writes a panorama container. The file holds a 16-byte format GUID, a 4-byte length, a
 * UTF-16 XML descriptor, then the image blobs of each variation and, from version 2, a main
 * preview and a company logo. Each variation, tile entry and SaniInfo entry lives as an object in
 * its own list. Its descriptor sits at the same index in a descriptor list inside the
 * PanoramaFileDescriptor, which is what gets serialized, and the Add and Remove methods update
 * both sides together. FromFile rebuilds the objects by walking each variation's ImagesLengths in
 * a fixed order. Save fills in missing panorama previews and then writes the blobs back in that
 * same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Panorama;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Framework.Util;

using Image = System.Drawing.Image;
using Graphics = System.Drawing.Graphics;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Dispose releases the main preview, the logo and every variation held in the list.
    /// </summary>
    public class PanoramaFile : IDisposable
    {
        /// <summary>
        /// These are the first 16 bytes of every saved file; FromFile throws FormatException when
        /// the bytes read there differ.
        /// </summary>
        public static readonly Guid PANORAMA_FORMAT_GUID = new Guid("{3E65A13F-353A-4648-AA88-B7337EA6F37E}");
        public static readonly string EXTENSION = ".vipr";

        /// <summary>
        /// Cached main preview, null until it is set, loaded, or filled from the first variation by
        /// the getter.
        /// </summary>
        private IClonableReadOnlyStream<Stream> mainPreview;

        public IClonableReadOnlyStream<Stream> MainPreview
        {
            get
            {
                // With no explicit preview, the first variation's preview is cloned and cached, so
                // later changes to the variation list do not replace it. With no variations, null
                // is returned and nothing is cached, so the next read tries again.
                if (mainPreview == null)
                {
                    if (variations.Count > 0)
                    {
                        mainPreview = variations[0].Preview.Clone();
                    }
                    else
                    {
                        return null;
                    }
                }
                return mainPreview;
            }

            // Setting null restores the fallback to the first variation's preview on the next
            // read.
            set { mainPreview = value; }
        }

        private IClonableReadOnlyStream<Stream> companyLogo;

        /// <summary>
        /// Unlike MainPreview, the getter hands out a new clone on every call, so the stored logo
        /// object itself is never returned to callers.
        /// </summary>
        public IClonableReadOnlyStream<Stream> CompanyLogo
        {
            get
            {
                if (companyLogo == null) return null;
                return companyLogo.Clone();
            }
            set
            {
                companyLogo = value;
            }
        }

        /// <summary>
        /// Holds all metadata and the descriptor lists that Save serializes; the public properties
        /// below read and write it directly.
        /// </summary>
        private readonly PanoramaFileDescriptor descriptor;

        /// <summary>
        /// variations[i] pairs with descriptor.PanoramaVariationsList[i], tileInfos with
        /// TileInfoList and saniInfos with SaniInfoList; every method here that adds or removes
        /// keeps these indexes aligned.
        /// </summary>
        private readonly List<PanoramaVariation> variations;
        private readonly List<TileInfo> tileInfos;
        private readonly List<SaniInfo> saniInfos;

        public PanoramaFile()
        {
            descriptor = new PanoramaFileDescriptor();
            variations = new List<PanoramaVariation>();
            tileInfos = new List<TileInfo>();
            saniInfos = new List<SaniInfo>();
        }
        /// <summary>
        /// Same as the default constructor except that the descriptor is created with the given
        /// GUID, which the Guid property then reports.
        /// </summary>
        public PanoramaFile(Guid giud)
        {
            descriptor = new PanoramaFileDescriptor(giud);
            variations = new List<PanoramaVariation>();
            tileInfos = new List<TileInfo>();
            saniInfos = new List<SaniInfo>();
        }

        #region Properties

        /// <summary>
        /// Each property forwards to the descriptor, so values set here are what Save writes and
        /// what FromFile restores.
        /// </summary>
        public string Name
        {
            get { return descriptor.PanoramaName; }
            set { descriptor.PanoramaName = value; }
        }
        public int Version
        {
            get { return descriptor.PanoramaVersion;}
            set {  descriptor.PanoramaVersion = value; }
        }
        public string PritezaVersion
        {
            get { return descriptor.PritezaVersion; }
            set { descriptor.PritezaVersion = value; }
        }
        public string Description
        {
            get { return descriptor.PanoramaDescription; }
            set { descriptor.PanoramaDescription = value; }
        }
        public RenderEngineTypes RenderType
        {
            get { return descriptor.EngineType; }
            set { descriptor.EngineType = value; }
        }
        public bool ShowInfo
        {
            get {return descriptor.AllowShowProjectItemsInfo; }
            set { descriptor.AllowShowProjectItemsInfo = value; }
        }
        public bool VrReady
        {
            get { return descriptor.VrReady; }
            set { descriptor.VrReady = value; }
        }
        public RenderQuality RenderQuality
        {
            get { return descriptor.Quality; }
            set { descriptor.Quality = value; }
        }
        public RoomTypes RoomType
        {
            get { return descriptor.RoomType; }
            set { descriptor.RoomType = value; }
        }
        public string Company
        {
            get { return descriptor.Company; }
            set { descriptor.Company = value; }
        }
        public string Collection
        {
            get { return descriptor.Collection; }
            set { descriptor.Collection = value; }
        }

        public string Keywords
        {
            get { return descriptor.Keywords; }
            set { descriptor.Keywords = value; }
        }
        public string Author
        {
            get { return descriptor.PanoramaAuthor; }
            set { descriptor.PanoramaAuthor = value; }
        }

        public DateTime CreatedTime
        {
            get {return descriptor.CreatedTime;}
            set { descriptor.CreatedTime = value;}
        }

        public DateTime PublishedTime
        {
            get { return descriptor.PublishedTime; }
            set { descriptor.PublishedTime = value; }
        }

        /// <summary>
        /// Formatted as "D": 32 hex digits in hyphenated groups without braces. There is no setter,
        /// so FromFile assigns the GUID on the descriptor field directly.
        /// </summary>
        public string Guid
        {
            get { return descriptor.PanoramaGuid.ToString("D"); }
        }
        /// <summary>
        /// These return the descriptor's live lists; anything added or removed through them must be
        /// mirrored in the object lists to keep the index pairing with Variations, TileInfos and
        /// SaniInfos.
        /// </summary>
        public List<PanoramaVariationDescriptor> FileDescriptorVariations
        {
            get { return descriptor.PanoramaVariationsList; }
        }
        public List<TileInfoDescriptor> FileDescriptorTileInfo
        {
            get { return descriptor.TileInfoList; }
        }
        public List<SaniInfoDescriptor> FileDescriptorSaniInfo
        {
            get { return descriptor.SaniInfoList; }
        }

        /// <summary>
        /// Live list whose index i matches FileDescriptorVariations[i].
        /// </summary>
        public List<PanoramaVariation> Variations
        {
            get { return variations; }
        }
        public List<TileInfo> TileInfos 
        {
            get { return tileInfos; }
        }
        public List<SaniInfo> SaniInfos
        {
            get { return saniInfos; }
        }
        #endregion

        #region Modifiers
        /// <summary>
        /// Adds cubic variation consisting of day and (if specified) night images. 
        /// </summary>
        /// <param name="variationName"></param>
        /// <param name="dayImages"></param>
        /// <param name="nightImages">null if there is no night images availible</param>
        public void AddCubicVariation(string variationName, IClonableReadOnlyStream<Stream> preview, 
            PanoramaImagesSet dayImages, PanoramaImagesSet nightImages = null)
        {
            PanoramaVariation variation = new PanoramaVariation
            {
                Name = variationName,
            };
            // The order here is the read order of FromFile: the preview, then back, bottom, front,
            // left, right, top, then the night faces in the same order. A day-only variation gets
            // 7 entries and one with night gets 13. Each length is cast to int, so a single image
            // must stay below int.MaxValue bytes.
            List<int> imagesLengths = new List<int>
            {
                (int) preview.AsIoStream.Length,
                (int)dayImages.Back.AsIoStream.Length,
                (int)dayImages.Bottom.AsIoStream.Length,
                (int)dayImages.Front.AsIoStream.Length,
                (int)dayImages.Left.AsIoStream.Length,
                (int)dayImages.Right.AsIoStream.Length,
                (int)dayImages.Top.AsIoStream.Length,
            };
            if (nightImages != null)
            {
                imagesLengths.Add((int)nightImages.Back.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.Bottom.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.Front.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.Left.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.Right.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.Top.AsIoStream.Length);
            }
            List<Hotspot> hotspots = new List<Hotspot>();

            // The hotspot list starts empty. The false final argument is what separates this call
            // from the stereo method, which passes true.
            variation.Descriptor = new PanoramaVariationDescriptor(PanoramaType.Cubic, variation.Name, nightImages != null, false, imagesLengths, hotspots, false);
            // The variation stores clones of the sets and preview, so the objects passed in stay
            // with the caller.
            variation.Images = dayImages.Clone();
            variation.NightImages = (nightImages!=null)? (nightImages.Clone()):(null);
            variation.Preview = preview.Clone();

            // Both lists grow together, so the new variation and its descriptor share an index.
            variations.Add(variation);
            descriptor.PanoramaVariationsList.Add(variation.Descriptor);
        }

        public void AddStereoCubicVariation(string variationName, IClonableReadOnlyStream<Stream> preview,
            StereoPanoramaImagesSet dayImages, StereoPanoramaImagesSet nightImages = null)
        {
            // VrStereo makes FromFile read twelve day faces for this variation instead of six.
            PanoramaVariation variation = new PanoramaVariation
            {
                Name = variationName,
                VrStereo = true
            };
            // Left-eye faces come first, then right-eye faces, each in back, bottom, front, left,
            // right, top order. FromFile reads the first six as the base cube and the next six as
            // the right-eye set. Day-only gives 1 + 12 = 13 entries, and with night 25.
            List<int> imagesLengths = new List<int>
            {
                (int) preview.AsIoStream.Length,
                
                (int)dayImages.LeftEyeBack.AsIoStream.Length,
                (int)dayImages.LeftEyeBottom.AsIoStream.Length,
                (int)dayImages.LeftEyeFront.AsIoStream.Length,
                (int)dayImages.LeftEyeLeft.AsIoStream.Length,
                (int)dayImages.LeftEyeRight.AsIoStream.Length,
                (int)dayImages.LeftEyeTop.AsIoStream.Length,

                (int)dayImages.RightEyeBack.AsIoStream.Length,
                (int)dayImages.RightEyeBottom.AsIoStream.Length,
                (int)dayImages.RightEyeFront.AsIoStream.Length,
                (int)dayImages.RightEyeLeft.AsIoStream.Length,
                (int)dayImages.RightEyeRight.AsIoStream.Length,
                (int)dayImages.RightEyeTop.AsIoStream.Length,
            };
            if (nightImages != null)
            {
                imagesLengths.Add((int)nightImages.LeftEyeBack.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.LeftEyeBottom.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.LeftEyeFront.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.LeftEyeLeft.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.LeftEyeRight.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.LeftEyeTop.AsIoStream.Length);
                
                imagesLengths.Add((int)nightImages.RightEyeBack.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.RightEyeBottom.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.RightEyeFront.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.RightEyeLeft.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.RightEyeRight.AsIoStream.Length);
                imagesLengths.Add((int)nightImages.RightEyeTop.AsIoStream.Length);
            }
            List<Hotspot> hotspots = new List<Hotspot>();

            // The type value is the same as in the mono method; only the final true differs.
            variation.Descriptor = new PanoramaVariationDescriptor(PanoramaType.Cubic, variation.Name, nightImages != null, false, imagesLengths, hotspots, true);
            variation.Images = dayImages.Clone();
            variation.NightImages = (nightImages != null) ? (nightImages.Clone()) : (null);
            variation.Preview = preview.Clone();

            variations.Add(variation);
            descriptor.PanoramaVariationsList.Add(variation.Descriptor);
        }

        public void AddTileInfo(
            uint id,
            string brand,
            string series,
            string orderNumber,
            string tileType,
            string size,
            float amount,
            float amountToOrder,
            string unit,
            float sinPrice,
            float price)
        {
            TileInfo info = new TileInfo(
                id,
                brand,
                series,
                orderNumber,
                tileType,
                size,
                amount,
                amountToOrder,
                unit,
                sinPrice,
                price);
            // The descriptor copies its fields from the new TileInfo rather than from the
            // parameters, so the serialized values are the ones the object holds.
            info.Descriptor = new TileInfoDescriptor(info.TileID, info.Brand, info.Series,
                info.OrderNumber, info.TileType, info.TileSize, info.Amount, info.AmountToOrder,
                info.Unit, info.SinglePrice, info.Price
                );
            tileInfos.Add(info);
            descriptor.TileInfoList.Add(info.Descriptor);
        }

        /// <summary>
        /// Any Descriptor the given object already had is replaced by a fresh one built from its
        /// current fields, then appended at the same index as the object.
        /// </summary>
        public void AddTileInfo(TileInfo tileInfo)
        {
            tileInfos.Add(tileInfo);
            tileInfo.Descriptor = new TileInfoDescriptor(tileInfo.TileID, tileInfo.Brand, tileInfo.Series,
                tileInfo.OrderNumber, tileInfo.TileType, tileInfo.TileSize, tileInfo.Amount, tileInfo.AmountToOrder,
                tileInfo.Unit, tileInfo.SinglePrice, tileInfo.Price
                );
            descriptor.TileInfoList.Add(tileInfo.Descriptor);
        }

        public void AddSaniInfo(
            string id,
            string brandId,
            string uniqueId,
            string brand, 
            string series, 
            string description, 
            string orderNumber,
            string size, 
            int quantity, 
            float sinPrice,
            float price)
        {
            SaniInfo info = new SaniInfo(
                id,
                brandId,
                uniqueId,
                brand, 
                series,
                description,
                orderNumber, 
                size,
                quantity, 
                sinPrice,
                price);
            // Same pattern as AddTileInfo: the object is built first, then its descriptor from the
            // object's own properties, then both are appended at matching indexes.
            info.Descriptor = new SaniInfoDescriptor(
                info.SaniID,
                info.BrandId,
                info.UniqueId,
                info.Brand, 
                info.Series, 
                info.Description,
                info.OrderNumber,
                info.SaniSize,
                info.Quantity, 
                info.SinglePrice,
                info.Price);
            saniInfos.Add(info);
            descriptor.SaniInfoList.Add(info.Descriptor);
        }

        public void AddSaniInfo(SaniInfo saniInfo)
        {
            saniInfos.Add(saniInfo);
            // Overwrites any existing Descriptor on the passed object with one built from its
            // current property values.
            saniInfo.Descriptor = new SaniInfoDescriptor(
                saniInfo.SaniID,
                saniInfo.BrandId,
                saniInfo.UniqueId,
                saniInfo.Brand,
                saniInfo.Series,
                saniInfo.Description,
                saniInfo.OrderNumber,
                saniInfo.SaniSize,
                saniInfo.Quantity,
                saniInfo.SinglePrice,
                saniInfo.Price);
            descriptor.SaniInfoList.Add(saniInfo.Descriptor);
        }

        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list indexer.
        /// The variation is taken out of the list before being disposed, and the descriptor at the
        /// same index is removed so the pairing stays aligned.
        /// </summary>
        public void RemoveCubicVariation(int variationIndex)
        {
            if (variations[variationIndex] != null)
            {
                PanoramaVariation currentVariation = variations[variationIndex];
                variations.RemoveAt(variationIndex);
                currentVariation.Dispose();
                descriptor.PanoramaVariationsList.RemoveAt(variationIndex);
            }
        }

        /// <summary>
        /// Clears variations and the three descriptor lists and blanks name and description.
        /// Removed variations are not disposed here, and the tileInfos and saniInfos object lists,
        /// the previews and the other metadata keep their values.
        /// </summary>
        public void ClearFile()
        {
            variations.Clear();

            descriptor.PanoramaName = "";
            descriptor.PanoramaDescription = "";
            descriptor.PanoramaVariationsList.Clear();
            descriptor.TileInfoList.Clear();
            descriptor.SaniInfoList.Clear();
        }
        #endregion

        /// <summary>
        /// Rejects negative lengths and, on seekable streams, lengths past the remaining bytes.
        /// With Length 100 and Position 90, a length of 20 exceeds the 10 bytes left and throws
        /// FormatException. Non-seekable streams are checked for sign only.
        /// </summary>
        private static void checkLength(Stream stream, int length)
        {
            if (length < 0 || (stream.CanSeek && length > stream.Length - stream.Position))
                throw new FormatException("Data length is not valid");
        }

        /// <summary>
        /// Consumes the next length bytes of baseStream as one image blob.
        /// </summary>
        private static IClonableReadOnlyStream<Stream> imageFromStream(
            Stream baseStream, int length, string fileName
            )
        {
            checkLength(baseStream, length);
            // With a file name, the segment is described by the file name, start offset and length
            // instead of being read. The base stream is then moved past it so the next blob starts
            // at the right place.
            if (fileName != null)
            {
                var fileSubStream = new ReadOnlyFileSubStream(fileName, baseStream.Position, length);
                baseStream.Seek(length, SeekOrigin.Current);
                return fileSubStream;
            }

            // Without a file name, the bytes are copied into a memory buffer, and the read itself
            // advances the stream.
            byte[] buffer = new byte[length];
            baseStream.Read(buffer, 0, length);
            return new ReadOnlyMemoryStream(buffer);
        }

        /// <summary>
        /// Gets Stream from image. Used for generating preview.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="quality">the JPEG quality</param>
        /// <returns></returns>
        public static IClonableReadOnlyStream<Stream> ClonableReadOnlyStreamFromImage(Image image, int quality)
        {
            // Encodes the image as JPEG at the given quality (GDI+ accepts 0 to 100) and returns
            // the bytes as an in-memory read-only stream. ToArray copies the buffer, so disposing
            // saveStream afterwards leaves the result intact.
            using (var saveStream = new MemoryStream())
            {
                var qualityParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);

                var jpegEncoder = GetEncoder("image/jpeg");

                var encoderParams = new System.Drawing.Imaging.EncoderParameters(1);
                encoderParams.Param[0] = qualityParam;

                image.Save(saveStream, jpegEncoder, encoderParams);

                return new ReadOnlyMemoryStream(saveStream.ToArray());
            }
        }

        /// <summary>
        /// Returns the first installed GDI+ encoder whose MIME type matches exactly, or null when
        /// none does.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetEncoder(string mimeType)
        {
            return System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().FirstOrDefault(t => t.MimeType == mimeType);
        }

        		/// <summary>
        		/// Returns one stream per variation, in list order, each taken from a new clone of
        		/// that variation's preview.
        		/// </summary>
        		public IList<Stream> GetVariationsPreviews()
		{
			return (from t in variations select t.Preview.Clone().AsIoStream).ToList();
		}

        /// <summary>
        /// Answers from the descriptor's HasNight flag rather than from the loaded images; the
        /// index must be valid for the descriptor list.
        /// </summary>
        public bool NightImagesAvailable(int variationIndex)
        {
            return descriptor.PanoramaVariationsList[variationIndex].HasNight;
        }

        /// <summary>
        /// Passing the file name down makes every image a file segment instead of a memory copy.
        /// The stream is closed once parsing returns or throws.
        /// </summary>
        public static PanoramaFile FromFile(string filename)
        {
            using (var fs = File.OpenRead(filename))
            {
                try
                {
                    return FromFile(fs, filename);
                }
                finally
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Same as the three-argument overload but discards the descriptor XML.
        /// </summary>
        public static PanoramaFile FromFile(Stream input, string filename = null)
        {
            string dummy;
            return FromFile(input, out dummy, filename);
        }

        /// <summary>
        /// The layout read here is a 16-byte GUID, a 4-byte descriptor length in BitConverter's
        /// byte order and the UTF-16 descriptor XML. After that come each variation's blobs in
        /// ImagesLengths order and, from version 2, the main preview and company logo. The raw XML
        /// is handed back through descriptorXml.
        /// </summary>
        public static PanoramaFile FromFile(Stream input, out string descriptorXml, string filename = null)
        {
            //reading guid
            byte[] guid = new byte[16];
            // A short read leaves trailing zero bytes in the array, which then fail the comparison
            // with the format GUID.
            input.Read(guid, 0, 16);
            if (new Guid(guid) != PANORAMA_FORMAT_GUID)
                throw new FormatException("GUID is not valid");

            //reading descriptor
            byte[] descriptorLengthBytes = new byte[4];
            input.Read(descriptorLengthBytes, 0, 4);
            // This uses the same byte order as BitConverter.GetBytes in Save. checkLength then
            // rejects negative values and, on seekable input, lengths beyond the rest of the
            // stream.
            int descriptorLength = BitConverter.ToInt32(descriptorLengthBytes, 0);
            checkLength(input, descriptorLength);
            byte[] descriptorBytes = new byte[descriptorLength];
            input.Read(descriptorBytes, 0, descriptorLength);

            // Encoding.Unicode is UTF-16 little-endian, matching GetBytes in Save; the root
            // element name must also match the one Save passes.
            string descriptorText = System.Text.Encoding.Unicode.GetString(descriptorBytes);
            descriptorXml = descriptorText;

            PanoramaFileDescriptor fileDescriptor = XmlSerializer.Deserialize<PanoramaFileDescriptor>(descriptorText, "PanoramaDescription");

            //creating panorama file
            PanoramaFile p = new PanoramaFile
            {
                Name = fileDescriptor.PanoramaName,
                Version = fileDescriptor.PanoramaVersion,
                Description = fileDescriptor.PanoramaDescription,
                Collection = fileDescriptor.Collection,
                Company = fileDescriptor.Company,
                RoomType = fileDescriptor.RoomType,
                Keywords = fileDescriptor.Keywords,
                RenderQuality = fileDescriptor.Quality,
                RenderType = fileDescriptor.EngineType,
                CreatedTime = fileDescriptor.CreatedTime,
                PublishedTime = fileDescriptor.PublishedTime,
                ShowInfo = fileDescriptor.AllowShowProjectItemsInfo,
                Author = fileDescriptor.PanoramaAuthor,
                VrReady = fileDescriptor.VrReady,
            };
            // Tile and SaniInfo objects are rebuilt from each descriptor and keep that same
            // descriptor instance. It is also appended to the new file's descriptor list, so
            // indexes line up.
            foreach (TileInfoDescriptor infoDescriptor in  fileDescriptor.TileInfoList)
            {
                TileInfo info = new TileInfo(
                    infoDescriptor.TileID,
                    infoDescriptor.Brand,
                    infoDescriptor.Series,
                    infoDescriptor.OrderNumber,
                    infoDescriptor.TileType,
                    infoDescriptor.TileSize,
                    infoDescriptor.Amount,
                    infoDescriptor.AmountToOrder,
                    infoDescriptor.Unit,
                    infoDescriptor.SinglePrice,
                    infoDescriptor.Price);
                info.Descriptor = infoDescriptor;
                p.tileInfos.Add(info);
                p.FileDescriptorTileInfo.Add(infoDescriptor);
            }

            foreach (SaniInfoDescriptor infoDescriptor in fileDescriptor.SaniInfoList)
            {
                SaniInfo info = new SaniInfo(
                    infoDescriptor.SaniID,
                    infoDescriptor.BrandId,
                    infoDescriptor.UniqueId,
                    infoDescriptor.Brand,
                    infoDescriptor.Series,
                    infoDescriptor.Description,
                    infoDescriptor.OrderNumber,
                    infoDescriptor.SaniSize,
                    infoDescriptor.Quantity,
                    infoDescriptor.SinglePrice,
                    infoDescriptor.Price);
                info.Descriptor = infoDescriptor;
                p.saniInfos.Add(info);
                p.FileDescriptorSaniInfo.Add(infoDescriptor);
            }

            // Assigned on the field because the Guid property has no setter.
            p.descriptor.PanoramaGuid = fileDescriptor.PanoramaGuid;

            //adding variations
            for (int i = 0; i < fileDescriptor.PanoramaVariationsList.Count; i++)
            {
                PanoramaVariation currentVariation = new PanoramaVariation()
                {
                    Name = fileDescriptor.PanoramaVariationsList[i].Name,
                    VrStereo = fileDescriptor.PanoramaVariationsList[i].VrStereo
                };
                // j is the cursor into this variation's ImagesLengths. Every read below advances
                // it, in the same order Save writes the blobs.
                int j = 0;
                // reading previews 

                IClonableReadOnlyStream<Stream> preview = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                                                                          
                currentVariation.Preview = preview;

                // reading images 
                IClonableReadOnlyStream<Stream> back = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);

                IClonableReadOnlyStream<Stream> bottom = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                IClonableReadOnlyStream<Stream> front = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                IClonableReadOnlyStream<Stream> left = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                IClonableReadOnlyStream<Stream> right = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                IClonableReadOnlyStream<Stream> top = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                // Stereo variations carry six more day faces for the right eye. The first six then
                // form the left-eye part of the StereoPanoramaImagesSet.
                if (fileDescriptor.PanoramaVariationsList[i].VrStereo)
                {
                   
                    //for stereo
                    IClonableReadOnlyStream<Stream> rightBack = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                    IClonableReadOnlyStream<Stream> rightBottom = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                    IClonableReadOnlyStream<Stream> rightFront = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                    IClonableReadOnlyStream<Stream> rightLeft = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                    IClonableReadOnlyStream<Stream> rightRight = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                    IClonableReadOnlyStream<Stream> rightTop = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);

                    StereoPanoramaImagesSet img = new StereoPanoramaImagesSet(back, bottom, front, left, right, top, 
                        rightBack, rightBottom, rightFront, rightLeft, rightRight, rightTop, true
                    );
                    currentVariation.Images = img;
                }
                else
                {
                    PanoramaImagesSet img = new PanoramaImagesSet(back, bottom, front, left, right, top, true);
                    currentVariation.Images = img;
                }
                 // From version 1, a panorama preview follows the day faces when the entry count
                 // fits a full layout. 8 = 1 preview + 6 faces + 1 panorama preview, and 14 = 1 +
                 // 12 + 1 for stereo. 15 = 1 + 6 + 1 + 6 + 1 with night, and 27 = 1 + 12 + 1 + 12
                 // + 1 for stereo with night. A 7-entry list, as AddCubicVariation builds, skips
                 // this read.
                 if(fileDescriptor.PanoramaVersion >= 1 )
                     if (fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 8 ||
                         fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 15||
                         fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 14||
                         fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 27 )
                     {
                         IClonableReadOnlyStream<Stream> previewindex = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                         currentVariation.PanoramaPreview = previewindex;
                     }

                // Night faces follow the day block and its panorama preview, in the same face
                // order, six or twelve of them.
                if (fileDescriptor.PanoramaVariationsList[i].HasNight)
                {
                    IClonableReadOnlyStream<Stream> back1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++],filename);
                    IClonableReadOnlyStream<Stream> bottom1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++],filename);
                    IClonableReadOnlyStream<Stream> front1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++],filename);
                    IClonableReadOnlyStream<Stream> left1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++],filename);
                    IClonableReadOnlyStream<Stream> right1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++],filename);
                    IClonableReadOnlyStream<Stream> top1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++],filename);
                    if (fileDescriptor.PanoramaVariationsList[i].VrStereo)
                    {
                        IClonableReadOnlyStream<Stream> rightBack1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                        IClonableReadOnlyStream<Stream> rightBottom1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                        IClonableReadOnlyStream<Stream> rightFront1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                        IClonableReadOnlyStream<Stream> rightLeft1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                        IClonableReadOnlyStream<Stream> rightRight1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                        IClonableReadOnlyStream<Stream> rightTop1 = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j++], filename);
                        
                        StereoPanoramaImagesSet nightImg = new StereoPanoramaImagesSet(back1, bottom1, front1, left1, right1, top1, 
                            rightBack1, rightBottom1, rightFront1, rightLeft1, rightRight1, rightTop1, true);
                        currentVariation.NightImages = nightImg;
                    }
                    else
                    {
                        PanoramaImagesSet nightImg = new PanoramaImagesSet(back1, bottom1, front1, left1, right1, top1, true);
                        currentVariation.NightImages = nightImg;
                    }
                       
                    if (fileDescriptor.PanoramaVersion >= 1)
                        if (
                            (fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 8 ||
                             fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 15 ||
                             fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 14 ||
                             fileDescriptor.PanoramaVariationsList[i].ImagesLengths.Count == 27) &&
                            fileDescriptor.PanoramaVariationsList[i].HasNight)
                        {
                            // The night panorama preview is the last blob of the variation and is
                            // read at j without advancing it; j is not used again before the next
                            // variation starts at 0.
                            IClonableReadOnlyStream<Stream> previewindexNight = imageFromStream(input, fileDescriptor.PanoramaVariationsList[i].ImagesLengths[j], filename);
                            currentVariation.PanoramaNightPreview = previewindexNight;
                        }
                }
                else
                {
                    currentVariation.NightImages = null;
                }

                // The descriptor is reused as-is and appended at the same index as the variation.
                currentVariation.Descriptor = fileDescriptor.PanoramaVariationsList[i];
                p.variations.Add(currentVariation);
                p.descriptor.PanoramaVariationsList.Add(fileDescriptor.PanoramaVariationsList[i]);
            }
            // Version 2 files end with the main preview and then the logo. Save writes length 0
            // for a missing one, which loads here as a zero-length image.
            if (fileDescriptor.PanoramaVersion >= 2)
            {
                var mainPreview = imageFromStream(input, fileDescriptor.MainPreviewLength, filename);
                p.MainPreview = mainPreview.Clone();
                var companyLogo = imageFromStream(input, fileDescriptor.CompanyLogoLength, filename);
                p.CompanyLogo = companyLogo.Clone();
            }
            return p;
        }

        /// <summary>
        /// Writes the same layout FromFile reads and always marks the file as version 2.
        /// </summary>
        public void Save(Stream output )
        {
            List<PanoramaVariation> variations = this.variations;

			Version = 2;
		    // Reading MainPreview here may clone and cache the first variation's preview, so a
		    // file with variations gets a main preview even if none was set. A missing preview or
		    // logo is recorded as length 0.
		    descriptor.MainPreviewLength = (MainPreview != null) ? (int)MainPreview.AsIoStream.Length : 0;
		    descriptor.CompanyLogoLength = (CompanyLogo != null) ? (int) CompanyLogo.AsIoStream.Length : 0;
            // Missing panorama previews are generated first. The blob loop below writes
            // PanoramaPreview for every variation, and the night preview whenever night images
            // exist, without null checks.
            foreach(PanoramaVariation variation in variations)
            {
                if (variation.PanoramaPreview == null)
                {
                    variation.GeneratePanoramaPreview(true);
                }
                if (variation.GetNightImages() != null && variation.PanoramaNightPreview == null)
                {
                    variation.GeneratePanoramaPreview(false);
                }
            }
            // Serialized after the two lengths are set and the previews generated, so their
            // results are part of the XML.
            string descriptorStr = XmlSerializer.SerializeToString("PanoramaDescription", descriptor);
            byte[] descriptorBytes = System.Text.Encoding.Unicode.GetBytes(descriptorStr);

            // The header is the format GUID, then the descriptor byte count, then the UTF-16
            // descriptor.
            output.Write(PANORAMA_FORMAT_GUID.ToByteArray(), 0, 16);
            output.Write(BitConverter.GetBytes(descriptorBytes.Length), 0, 4);
            output.Write(descriptorBytes, 0, descriptorBytes.Length);

            foreach(PanoramaVariation variation in variations)
            {
                // CopyTo starts at the current position, so each stream is rewound after copying;
                // a later Save or reader then sees the full content again.
                variation.Preview.AsIoStream.CopyTo(output);
                variation.Preview.AsIoStream.Position = 0;
                // The blobs go out as day faces, panorama preview, night faces and night preview,
                // which is the order FromFile reads with its j cursor.
                variation.GetImages().CopyContent(output);
                variation.GetImages().ResetPositions();
                variation.PanoramaPreview.AsIoStream.CopyTo(output);
                variation.PanoramaPreview.AsIoStream.Position = 0;
                if (variation.GetNightImages() != null)
                {
                    variation.GetNightImages().CopyContent(output);
                    variation.GetNightImages().ResetPositions();
                    variation.PanoramaNightPreview.AsIoStream.CopyTo(output);
                    variation.PanoramaNightPreview.AsIoStream.Position = 0;
                }
            }

            // Written last, to match the version-2 tail that FromFile reads after all variations.
            if (MainPreview != null) MainPreview.AsIoStream.CopyTo(output);
            if (MainPreview != null) MainPreview.AsIoStream.Position = 0;
            if (CompanyLogo != null) CompanyLogo.AsIoStream.CopyTo(output);
            if (CompanyLogo != null) CompanyLogo.AsIoStream.Position = 0;
        }

        public void Dispose()
        {
            // mainPreview is reset to null after disposing, so a later MainPreview read falls back
            // to the first variation again.
            if (mainPreview != null)
            {
                mainPreview.Dispose();
                mainPreview = null;
            }

            if (companyLogo != null) companyLogo.Dispose();
            foreach (PanoramaVariation variation in variations)
            {
                variation.Dispose();
            }
        }
    }
}
