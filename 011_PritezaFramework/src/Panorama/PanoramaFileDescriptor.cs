using System;
using System.Collections.Generic;
using System.Globalization;

using Priteza.Datamodel.Architect;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// This class is a descriptor of a Panorama File object.
    /// </summary>
    public sealed class PanoramaFileDescriptor : IXmlSerializable
    {
        #region Private Constants

        /// <summary>
        /// XML Element string of the Panorama GUID.
        /// </summary>
        private const string PanoramaGuidElement = "PanoramaGuid";

        /// <summary>
        /// XML Element string of the Priteza version.
        /// </summary>
        private const string PritezaVersionElement = "PritezaVersion";

        /// <summary>
        /// XML Element string of the Panorama version.
        /// </summary>
        private const string PanoramaVersionElement = "PanoramaVersion";

        /// <summary>
        /// XML Element string of the Panorama render engine.
        /// </summary>
        private const String RenderEngineElement = "RenderEngine";

        /// <summary>
        /// XML Element string of the Panorama quality.
        /// </summary>
        private const string PanoramaQualityElement = "PanoramaQuality";

        /// <summary>
        /// XML Element string of the show info flag.
        /// </summary>
        private const string ShowInfoElement = "ShowInfo";

        /// <summary>
        /// XML Element string of the Panorama name.
        /// </summary>
        private const string NameElement = "Name";

        /// <summary>
        /// XML Element string of the Room type.
        /// </summary>
        private const string RoomTypeElement = "RoomType";

        /// <summary>
        /// XML Element string of the Company name.
        /// </summary>
        private const string CompanyElement = "Company";

        /// <summary>
        /// XML Element string of the Collection name.
        /// </summary>
        private const string CollectionElement = "Collection";

        /// <summary>
        /// XML Element string of the Keywords.
        /// </summary>
        private const string KeywordsElement = "Keywords";

        /// <summary>
        /// XML Element string of the Panorama description.
        /// </summary>
        private const string DescriptionElement = "Description";

        /// <summary>
        /// XML element string of Panorama Variations count.
        /// </summary>
        private const string VariationsCountElement = "VariationsCount";

        /// <summary>
        /// XML element string of Main Preview length.
        /// </summary>
        private const string MainPreviewLengthElement = "MainPreviewLength";

        /// <summary>
        /// XML element string of Company Logo length.
        /// </summary>
        private const string CompanyLogoLengthElement = "CompanyLogoLength";

        /// <summary>
        /// XML Element string of the Panorama author.
        /// </summary>
        private const string PanoramaAuthorElement = "PanoramaAuthor";

        /// <summary>
        /// XML Element string of the the Panorama Created date.
        /// </summary>
        private const string DateCreatedElement = "DateCreated";

        /// <summary>
        /// XML Element string of the the Panorama Published date.
        /// </summary>
        private const string DatePublishedElement = "DatePublished";

        /// <summary>
        /// XML Element string of the Panorama Variation.
        /// </summary>
        private const string VariationElement = "Variation";

        /// <summary>
        /// XML Element string of the tiles info.
        /// </summary>
        private const string TileInfoElement = "TileInfo";

        /// <summary>
        /// XML Element string of the Panorama sanitare info list.
        /// </summary>
        private const string SaniInfoElement = "SaniInfo";

        /// <summary>
        /// XML Element string of the Panorama VR Ready flag.
        /// </summary>
        private const string VrReadyElement = "VrReady";
        /// <summary>
        /// This is the format used for the GUID in both directions: hyphenated, with 32 hex digits
        /// and no braces.
        /// </summary>
        private const string GuidFormat = "D";

        /// <summary>
        /// The format of both dates in both directions: the round-trip format, for example
        /// "2024-05-01T10:20:30.1234567Z".
        /// </summary>
        private const string DateFormat = "o";

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Panorama Additional Information object.
        /// </summary>
        public AdditionalInfo AdditionalInformation { get; private set; }

        /// <summary>
        /// Gets or sets a GUID of the Panorama.
        /// </summary>
        public Guid PanoramaGuid { get; set; }

        /// <summary>
        /// Gets or sets the Panorama name.
        /// </summary>
        public string PanoramaName { get; set; }

        /// <summary>
        /// Gets or sets the Panorama version.
        /// </summary>
        public Int32 PanoramaVersion { get; set; }

        /// <summary>
        /// Gets or sets the Priteza version.
        /// </summary>
        public String PritezaVersion { get; set; }

        /// <summary>
        /// Gets or sets the Panorama text description.
        /// </summary>
        public string PanoramaDescription { get; set; }

        /// <summary>
        /// Gets or sets the company name info.
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the collection name.
        /// </summary>
        public string Collection { get; set; }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        public string Keywords { get; set; }

        /// <summary>
        /// Gets the list of panorama variations.
        /// </summary>
        public List<PanoramaVariationDescriptor> PanoramaVariationsList { get; private set; }

        /// <summary>
        /// Gets the list of tiles.
        /// </summary>
        public List<TileInfoDescriptor> TileInfoList { get; private set; }

        /// <summary>
        /// Gets or sets the list of sanitare objects.
        /// </summary>
        public List<SaniInfoDescriptor> SaniInfoList { get; private set; }

        /// <summary>
        /// Gets or sets the main preview picture byte length.
        /// </summary>
        public Int32 MainPreviewLength { get; set; }

        /// <summary>
        /// Gets or sets the company logo byte length.
        /// </summary>
        public Int32 CompanyLogoLength { get; set; }

        /// <summary>
        /// Gets or sets the Render Engine type.
        /// </summary>
        public RenderEngineTypes EngineType { get; set; }

        /// <summary>
        /// Gets or sets wether the information should be shown or not.
        /// </summary>
        public Boolean AllowShowProjectItemsInfo { get; set; }

        /// <summary>
        /// Gets or sets wether VR Output is available.
        /// </summary>
        public Boolean VrReady { get; set; }

        /// <summary>
        /// Gets or sets the Render Quality.
        /// </summary>
        public RenderQuality Quality { get; set; }

        /// <summary>
        /// Gets or sets the Room Type.
        /// </summary>
        public RoomTypes RoomType { get; set; }

        /// <summary>
        /// Gets the Panorama Author.
        /// </summary>
        public String PanoramaAuthor { get; set; }

        /// <summary>
        /// Gets the time and date the panorama was created.
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// Gets the time and date the panorama was published.
        /// </summary>
        public DateTime PublishedTime { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Intializes a new instance of the <see cref="PanoramaFileDescriptor"/> object.
        /// </summary>
        /// <param name="giud">Guid object.</param>
        public PanoramaFileDescriptor(Guid giud)
            : this(2, string.Empty, string.Empty, giud, 0, 0, string.Empty,
                   DateTime.MinValue, DateTime.MinValue, RenderEngineTypes.Unknown,
                   RenderQuality.Medium, default(RoomTypes), string.Empty, string.Empty, string.Empty,
                   string.Empty, false, false)
        {
        }

        /// <summary>
        /// Intializes a new instance of the <see cref="PanoramaFileDescriptor"/> object.
        /// </summary>
        public PanoramaFileDescriptor()
            : this(2, string.Empty, string.Empty, Guid.NewGuid(), 0, 0, string.Empty,
                   DateTime.MinValue, DateTime.MinValue, RenderEngineTypes.Unknown,
                   RenderQuality.Medium, default(RoomTypes), string.Empty, string.Empty, string.Empty,
                   string.Empty, false, false)
        {
        }

        /// <summary>
        /// Intializes a new instance of the <see cref="PanoramaFileDescriptor"/> object.
        /// </summary>
        /// <param name="panoramaVersion">Panorama version number.</param>
        /// <param name="panoramaName">Panorama name.</param>
        /// <param name="panoramaDescription">Panorama description.</param>
        /// <param name="guid">Panorama GUID.</param>
        /// <param name="previewLength">Main preview picture byte length.</param>
        /// <param name="logoLength">Company logo picture byte length.</param>
        /// <param name="author">Author of the panorama.</param>
        /// <param name="created">Time the panorama has been created.</param>
        /// <param name="published">Time the panorama has been published.</param>
        /// <param name="engineType">Render engine type.</param>
        /// <param name="quality">Render quality.</param>
        /// <param name="roomType">Room type.</param>
        /// <param name="company">Company name.</param>
        /// <param name="collection">Collection name.</param>
        /// <param name="keywords">Keywords.</param>
        /// <param name="pritezaVersion">Priteza version.</param>
        /// <param name="showInfo">Wether the information should be shown or not.</param>
        /// <param name="vrReady">Wether VR Output is available.</param>
        public PanoramaFileDescriptor(int panoramaVersion, string panoramaName, string panoramaDescription,
                                      Guid guid, int previewLength, int logoLength, string author,
                                      DateTime created, DateTime published, RenderEngineTypes engineType,
                                      RenderQuality quality, RoomTypes roomType, string company,
                                      String collection, String keywords, String pritezaVersion, Boolean showInfo, bool vrReady)
        {
            // The lists are created before anything else, so an instance never exposes a null
            // list, even when built through either parameterless path.
            this.PanoramaVariationsList = new List<PanoramaVariationDescriptor>();
            this.TileInfoList = new List<TileInfoDescriptor>();
            this.SaniInfoList = new List<SaniInfoDescriptor>();

            // Properties are copied one to one with no validation. Null strings are kept as null
            // and passed on to ToXml unchanged.
            this.PanoramaVersion = panoramaVersion;
            PritezaVersion = pritezaVersion;
            this.PanoramaDescription = panoramaDescription;
            this.PanoramaName = panoramaName;
            this.PanoramaGuid = guid;
            this.MainPreviewLength = previewLength;
            this.CompanyLogoLength = logoLength;
            this.PanoramaAuthor = author;
            this.CreatedTime = created;
            this.PublishedTime = published;
            this.EngineType = engineType;
            this.Quality = quality;
            this.RoomType = roomType;
            this.Company = company;
            this.Collection = collection;
            this.Keywords = keywords;
            this.AllowShowProjectItemsInfo = showInfo;
            this.VrReady = vrReady;
        }
        #endregion

        #region IXmlSerializable Members
        /// <summary>
        /// Writes the Xml content for the object contents.
        /// </summary>
        /// <param name="info">Xml serialization object info.</param>
        public void ToXml(XmlSerializationInfo info)
        {
            // The GUID is written with the "D" format, which FromXml parses back with Guid.Parse.
            // Keeping GuidFormat shared keeps both sides in step.
            info.AddStringElement(PanoramaGuidElement, PanoramaGuid.ToString(GuidFormat));
            info.AddStringElement(NameElement, PanoramaName);
            info.AddIntegerElement(PanoramaVersionElement, PanoramaVersion);
            info.AddStringElement(PritezaVersionElement, PritezaVersion);
            info.AddEnumerationElement(RenderEngineElement, EngineType);
            info.AddEnumerationElement(PanoramaQualityElement, Quality);
            info.AddEnumerationElement(RoomTypeElement, RoomType);
            info.AddStringElement(CompanyElement, Company);
            info.AddStringElement(CollectionElement, Collection);
            info.AddStringElement(KeywordsElement, Keywords);
            info.AddStringElement(DescriptionElement, PanoramaDescription);
            info.AddStringElement(PanoramaAuthorElement, PanoramaAuthor);
            // The round-trip format with the invariant culture keeps the full time and its
            // DateTimeKind, and reads back the same under any culture.
            info.AddStringElement(DateCreatedElement, CreatedTime.ToString(DateFormat, CultureInfo.InvariantCulture));
            info.AddStringElement(DatePublishedElement, PublishedTime.ToString(DateFormat, CultureInfo.InvariantCulture));
            // VariationsCount is written from the list itself, so it always matches the number of
            // Variation elements written below. FromXml does not read it back and rebuilds the
            // list from the elements instead.
            info.AddIntegerElement(VariationsCountElement, PanoramaVariationsList.Count);
            info.AddIntegerElement(MainPreviewLengthElement, MainPreviewLength);
            info.AddIntegerElement(CompanyLogoLengthElement, CompanyLogoLength);
            // The collections are written as repeated elements after the scalar fields. The two
            // flags come last, and because FromXml reads by element name, that order is not needed
            // for reading.
            info.AddCustomElements(VariationElement, PanoramaVariationsList);
            info.AddCustomElements(TileInfoElement, TileInfoList);
            info.AddCustomElements(SaniInfoElement, SaniInfoList);
            info.AddBooleanElement(ShowInfoElement, AllowShowProjectItemsInfo);
            info.AddBooleanElement(VrReadyElement, VrReady);
            return;
        }

        /// <summary>
        /// Reads the Xml content for the object contents from serialized info.
        /// </summary>
        /// <param name="info">XML Deserialization object info.</param>
        /// <returns>Panorama file descriptor object that was constructed from the Xml file contents.</returns>
        public static PanoramaFileDescriptor FromXml(XmlDeserializationInfo info)
        {
            // Every element is read with a default, so a description missing any of these fields
            // still loads. Numbers become 0, strings become empty, flags become false and the room
            // type becomes default(RoomTypes).
            Int32 panoramaVersion = info.GetIntegerElement(PanoramaVersionElement, 0);

            String pritezaVersion = info.GetStringElement(PritezaVersionElement, String.Empty);
            String panoramaName = info.GetStringElement(NameElement, String.Empty);

            String panoramaDescription = info.GetStringElement(DescriptionElement, String.Empty);
            // MainPreviewLength and CompanyLogoLength are byte counts stored as they stand.
            // Nothing here checks them against any actual picture data.
            Int32 length = info.GetIntegerElement(MainPreviewLengthElement, 0);
            Int32 logoLength = info.GetIntegerElement(CompanyLogoLengthElement, 0);
            RoomTypes roomType = info.GetEnumerationElement<RoomTypes>(RoomTypeElement, default(RoomTypes));
            String company = info.GetStringElement(CompanyElement, String.Empty);
            String collection = info.GetStringElement(CollectionElement, String.Empty);
            String keywords = info.GetStringElement(KeywordsElement, String.Empty);
            String panoramaAuthor = info.GetStringElement(PanoramaAuthorElement, String.Empty);
            DateTime createdTime = new DateTime();
            // TryParse leaves DateTime.MinValue when the element is missing or unreadable, so a
            // bad date never fails the read. The round-trip format ToXml writes is read first; a
            // date that is not in it, as older files hold, is parsed with the current culture.
            if (!DateTime.TryParseExact(info.GetStringElement(DateCreatedElement, String.Empty), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out createdTime))
                DateTime.TryParse(info.GetStringElement(DateCreatedElement, String.Empty), out createdTime);
            DateTime publishTime = new DateTime();
            if (!DateTime.TryParseExact(info.GetStringElement(DatePublishedElement, String.Empty), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out publishTime))
                DateTime.TryParse(info.GetStringElement(DatePublishedElement, String.Empty), out publishTime);
            // The fallback here is PhotoTuning, while the constructors default to Unknown. A
            // description without a RenderEngine element therefore reads back as PhotoTuning, not
            // as the value a new instance starts with.
            RenderEngineTypes engineType = info.GetEnumerationElement<RenderEngineTypes>(RenderEngineElement, RenderEngineTypes.PhotoTuning);
            RenderQuality quality = info.GetEnumerationElement<RenderQuality>(PanoramaQualityElement, RenderQuality.Medium);
            // Each sequence is copied into a new List so the descriptor owns lists that callers
            // can add to. An absent element is assumed to give an empty sequence, never a count
            // mismatch.
            List<PanoramaVariationDescriptor> panoramaVariationsList = new List<PanoramaVariationDescriptor>(info.GetCustomElements<PanoramaVariationDescriptor>(VariationElement));
            List<TileInfoDescriptor> tileInfoList = new List<TileInfoDescriptor>(info.GetCustomElements<TileInfoDescriptor>(TileInfoElement));
            List<SaniInfoDescriptor> saniInfoList = new List<SaniInfoDescriptor>(info.GetCustomElements<SaniInfoDescriptor>(SaniInfoElement));
            // Both flags default to false when absent, which matches what the constructors give.
            Boolean showInfo = info.GetBooleanElement(ShowInfoElement, false);
            Boolean vrReady = info.GetBooleanElement(VrReadyElement, false);
            // A missing GUID element gets a fresh GUID, so a descriptor read without one has a
            // different identity on each read. A present but malformed value makes Guid.Parse
            // throw, and that aborts the whole read.
            Guid panoramaGuid = Guid.Parse(info.GetStringElement(PanoramaGuidElement, Guid.NewGuid().ToString(GuidFormat)));

            // The read values go through the full constructor so the property assignment order
            // stays in one place. The argument order must match the constructor's parameter list,
            // since several neighbouring parameters share a type and a swap would still compile.
            PanoramaFileDescriptor descriptor = new PanoramaFileDescriptor(panoramaVersion, panoramaName, panoramaDescription, panoramaGuid, length, logoLength,
                                                                           panoramaAuthor, createdTime, publishTime, engineType, quality, roomType,
                                                                           company, collection, keywords, pritezaVersion, showInfo, vrReady);
            // The constructor always creates empty lists, so the lists read from XML replace them
            // afterwards. The property setters are private, so this works only inside the class.
            descriptor.PanoramaVariationsList = panoramaVariationsList;
            descriptor.TileInfoList = tileInfoList;
            descriptor.SaniInfoList = saniInfoList;
            return descriptor;
        }
        #endregion
    }
}
