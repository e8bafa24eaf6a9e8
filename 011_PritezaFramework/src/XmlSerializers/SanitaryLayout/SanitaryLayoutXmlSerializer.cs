/*
 * Converts a room's sanitary layout template to and from XML, which is stored on disk as an
 * encoded .bin file. Saving builds template data from a room. It turns that data into an
 * XmlDocument of walls, per-face line data, sanitary objects, murals, shower groups, decorations
 * and tiles, writes it as a temporary .xml, encodes that into the .bin and deletes the .xml.
 * Reading decodes the .bin or loads a plain .xml, checks the SanitaryLayout root, and rebuilds
 * each list through paired FromNodeList/FromXmlElement readers, which resolve catalogue objects
 * through FindObject. Unresolved objects become placeholders that are reported together in one
 * message box, while Object entries that raise FormatException are skipped one at a time. Writers
 * and readers share the tag constants and the semicolon-separated number formats, so both sides
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Sanitary;
using Architect = Priteza.Datamodel.Architect;
using Drametro = Priteza.Datamodel.Drametro;
using Tiles = Priteza.Datamodel.Tiles;

namespace Priteza.Framework.XmlSerializers.SanitaryLayout
{
	/// <summary>
	/// Сериализатор для файлов раскладки санитарных объектов
	/// </summary>
	public sealed partial class SanitaryLayoutXmlSerializer : BaseXmlSerializer<SanitaryTemplateXMLData>, ILayoutXmlSerializer
	{
		#region Constants

		/// <summary>
		/// Public extension of encoded layout files. The save and read paths below compare against
		/// the literal ".bin" rather than this field, so the two must stay in agreement.
		/// </summary>
		public static readonly string FileExtension = ".bin";
		// Xml data tags
		private const string ParentTag = "SanitaryLayout";
		/// <summary>
		/// Used as an attribute on the root element, not as a child element. Its value holds four
		/// numbers, "x;y;w;h".
		/// </summary>
		private const string RoomBoundsTag = "RoomBounds";
		private const string WallTag = "Walls";
		/// <summary>
		/// Per-face container names inside each LineData ("Sanitary", "Murals", "Decorations",
		/// "ShowerDrainGroups") differ from the root-level names ("Sani", "Mural", "Deco",
		/// "ShowerGroup"). Because GetElementsByTagName matches exact names, a root-level search
		/// never picks up a per-face container.
		/// </summary>
		private const string SaniParentTag = "Sanitary";
		private const string DecorationTag = "Decorations";
		private const string MuralParentTag = "Murals";
		private const string SaniTag = "Sani";
		private const string DecoTag = "Deco";
		private const string MuralTag = "Mural";
		private const string ApertureParentTag = "Apertures";
		private const string FaceDataParentTag = "Lines";
		private const string RoomObjectTag = "Object";
		/// <summary>
		/// The same string serves two roles: an attribute on each sanitary Object, and the element
		/// name that holds the room object ID inside a SaniMural block.
		/// </summary>
		private const string RoomObjectIdAttribute = "ObjectID";
		private const string RoomObjectObjectTypeAttribute = "ObjectType";
		private const string RoomObjectDatabaseTypeAttribute = "DatabaseType";
		private const string RoomObjectPropertiesTag = "Properties";
		private const string RoomObjectLocationTag = "Location";
		private const string RoomObjectAngleTag = "Angle";
		private const string RoomObjectSegmentTag = "Segment";
		private const string RoomObjectLineTag = "Line";
		private const string LineDataTag = "LineData";
		private const string RoomObjectHeightTag = "Height";
		private const string RoomObjectDepthTag = "Depth";
		private const string RoomObjectBrandAttribute = "Brand";
		/// <summary>
		/// "MuralId" and "MuralFaceId" are attributes of LineData elements and also child elements
		/// of each object's Properties, so one change affects both places.
		/// </summary>
		private const string LineDataMBConstructionIDTag = "MuralId";
		private const string LineDataMBConstructionFaceIDTag = "MuralFaceId";
		// Поля мурала для санитарных и стеновых муралов
		private const string RoomObjectMHTag = "MH";
		private const string MuralFacesTag = "Faces";
		private const string MuralFaceTag = "Face";
		private const string MuralTypeTag = "MuralType";
		// Поля мурала для муралов отверстий
		private const string ApertureTypesTag = "ApertureTypes";
		private const string OpeningDirectionsTag = "OpeningDirections";
		private const string OpeningTypeTag = "OpeningType";
		private const string HingesDirectionsTag = "HingesDirections";
		private const string ApertureConstructisePathTag = "Path";
		// tags of mural parameters
		private const string SaniMuralTag = "SaniMural";
		private const string SaniMuralSizeTag = "SaniMuralSize";
		private const string SaniMuralHeightTag = "SaniMuralHeight";
		private const string SaniMuralSegmentLengthTag = "SaniMuralSegmentLength";
		private const string SaniMuralCutCornersTag = "SaniMuralCutCorners";
		private const string SaniMuralMaxAdjoiningDistanceTag = "SaniMuralMaxAdjoiningDistance";
		private const string SaniMuralCorrectMuralSizeTag = "SaniMuralCorrectSize";
		private const string SaniMuralEnabledFootSpaceTag = "SaniMuralEnabledFootSpace";
		private const string SaniMuralEnabledFootSpaceLightTag = "SaniMuralEnabledFootSpaceLight";
		private const string SaniMuralFootSpaceDepthTag = "SaniMuralFootSpaceDepth";
		private const string SaniMuralFootSpaceHeightTag = "SaniMuralFootSpaceHeight";
		// параметры душевых комбинаций
		private const string ShowerGroupsTag = "ShowerDrainGroups";
		private const string ShowerGroupTag = "ShowerDrainGroup";
		private const string ShowerTag = "ShowerGroup";
		/// <summary>
		/// The Tiles element carries three attributes with tile IDs; an empty value means no tile.
		/// </summary>
		private const string TilesTag = "Tiles";
		private const string FloorTileTag = "FloorTile";
		private const string MainTileTag = "MainTile";
		private const string AccentTileTag = "AccentTile";
		#endregion

		#region Instance

		/// <summary>
		/// Shared instance. It is created on the first read of Instance and reused after that.
		/// </summary>
		private static SanitaryLayoutXmlSerializer _instance = null;
		public static SanitaryLayoutXmlSerializer Instance
		{
			get
			{
				if ( _instance == null )
				{
					_instance = new SanitaryLayoutXmlSerializer();
				}
				return _instance;
			}
		}

		#endregion

		#region Public region

		/// <summary>
		/// Сохранение шаблона санитарных объектов
		/// </summary>
		/// <param name="filePath">Путь с именем файла для сохранения файла шаблона</param>
		/// <param name="room">Комната для создания шаблона</param>
		public void SaveLayout( string filePath, Architect.Room room )
		{
			// Template data comes from the room through SanitaryStateHelper. A null result saves
			// nothing, while data without a Sanitary list throws before any file is touched.
			SanitaryTemplateXMLData data = UI.Tools.Util.SanitaryStateHelper.CreateTemplateData( room );
			if ( data is null ) return;
			if ( data.Sanitary is null ) throw new ArgumentNullException();
			// Example: filePath "a.bin" gives xmlPath "a.xml" and binFile "a.bin". filePath
			// "a.xml" gives the same two paths, so either extension ends with the encoded file at
			// the .bin path.
			string xmlPath = filePath.Replace( ".bin", ".xml" );
			// SaveXml receives the .xml path, EncodeXmlToBin then reads that file into the .bin
			// path, and the .xml is deleted, so only the .bin remains. The delete must stay after
			// the encoding step.
			SaveXml( xmlPath, data );
			string binFile = filePath.Replace( ".xml", ".bin" );
			DB.IDM.IDMManufacturerDBManager.EncodeXmlToBin( xmlPath, binFile );
			File.Delete( xmlPath );
		}

		/// <summary>
		/// Passes a null room to the two-argument overload, which hands it on to
		/// CreateTemplateData.
		/// </summary>
		public void SaveLayout( string filePath ) { SaveLayout( filePath, null ); }

		public SanitaryTemplateXMLData ReadLayout( string fileName )
		{
			// A missing .xml falls back to the .bin of the same name. Example: if "t.xml" is
			// absent and "t.bin" exists, "t.bin" is loaded; if neither exists, ArgumentException
			// is thrown.
			if ( !File.Exists( fileName ) && fileName.EndsWith( ".xml" ) ) fileName = fileName.Replace( ".xml", ".bin" );
			if ( !File.Exists( fileName ) ) throw new ArgumentException( "File not exists!" );
			XmlDocument doc = new XmlDocument();
			// The extension check ignores case. A .bin file is decoded through a stream before
			// parsing; any other file is parsed as plain XML.
			if ( Path.GetExtension( fileName ).ToLower() == ".bin" )
			{
				using ( FileStream fs = File.OpenRead( fileName ) )
				using ( Stream stream = DB.IDM.IDMManufacturerDBManager.DecodeStreamFromFileFromBIN( fs ) )
				{
					doc.Load( stream );
				}
			}
			else doc.Load( fileName );
			// FormData checks the root and builds the result; it may show a message box listing
			// objects the catalogues could not resolve.
			return FormData( doc, fileName );
		}

		/// <summary>
		/// Читает Bounds из раскладки панели (только <see cref="RoomBoundsTag"/>)
		/// </summary>
		/// <param name="fileName"></param>
		public Geom2D.Shapes.Rectangle2D ReadBounds( string fileName )
		{
			// Loads the file exactly as ReadLayout does, but then parses only the bounds and
			// walls, with no catalogue lookups and no message box.
			if ( !File.Exists( fileName ) && fileName.EndsWith( ".xml" ) ) fileName = fileName.Replace( ".xml", ".bin" );
			if ( !File.Exists( fileName ) ) throw new ArgumentException( "File not exists!" );
			XmlDocument doc = new XmlDocument();
			if ( Path.GetExtension( fileName ).ToLower() == ".bin" )
			{
				using ( FileStream fs = File.OpenRead( fileName ) )
				using ( Stream stream = DB.IDM.IDMManufacturerDBManager.DecodeStreamFromFileFromBIN( fs ) )
				{
					doc.Load( stream );
				}
			}
			else doc.Load( fileName );

			if ( doc.DocumentElement is null || doc.DocumentElement.Name != ParentTag ) throw new FormatException( "Xml document doesn't represents idm sanitary layout" );
			XmlElement rootElement = doc.DocumentElement;
			Geom2D.Shapes.Rectangle2D bounds = RectangleFromString( rootElement.GetAttribute( RoomBoundsTag ) );
			// When the RoomBounds attribute is empty or does not have four parts, the bounds are
			// rebuilt from the wall lines. The first wall's two endpoints seed the rectangle, and
			// Add is then called with both endpoints of every other wall. With no Walls element,
			// Empty is returned.
			if ( bounds == Geom2D.Shapes.Rectangle2D.Empty )
			{
				List<WallObjectTemplateProperties> walls = ObjComWallsFromNodeList( rootElement.GetElementsByTagName( WallTag ) );
				if ( walls.Count > 0 )
				{
					bounds = new Geom2D.Shapes.Rectangle2D( walls[ 0 ].Line.P1, walls[ 0 ].Line.P2 );
					for ( int i = 1 ; i < walls.Count ; i++ )
					{
						bounds.Add( walls[ i ].Line.P1 );
						bounds.Add( walls[ i ].Line.P2 );
					}
				}
			}
			return bounds;
		}

		#endregion

		#region BaseXmlSerializer<SanitaryTemplateXMLData>

		protected override SanitaryTemplateXMLData FormData( XmlDocument document, string fileName )
		{
			if ( document.DocumentElement is null || document.DocumentElement.Name != ParentTag ) throw new FormatException( "Xml document doesn't represents idm sanitary layout" );
			// Collects one line for each unresolved object, across every reader below. It is shown
			// once, after all lists are read.
			StringBuilder sb = new StringBuilder();
			XmlElement rootElement = document.DocumentElement;
			Geom2D.Shapes.Rectangle2D rb = RectangleFromString( rootElement.GetAttribute( RoomBoundsTag ) );
			// Walls are read first because they provide the bounds fallback, which follows the
			// same rule as in ReadBounds.
			List<WallObjectTemplateProperties> walls = ObjComWallsFromNodeList( rootElement.GetElementsByTagName( WallTag ) );
			if ( rb == Geom2D.Shapes.Rectangle2D.Empty && walls.Count > 0 )
			{
				rb = new Geom2D.Shapes.Rectangle2D( walls[ 0 ].Line.P1, walls[ 0 ].Line.P2 );
				for ( int i = 1 ; i < walls.Count ; i++ )
				{
					rb.Add( walls[ i ].Line.P1 );
					rb.Add( walls[ i ].Line.P2 );
				}
			}
			// Only the first Lines element is used. Each LineData inside it carries its own nested
			// objects, murals, apertures, showers and decorations.
			List<SanitaryTemplateFaceData> fd = FaceInfoFromNodeList( rootElement.GetElementsByTagName( FaceDataParentTag ), sb );
			// Root-level lists. Each search matches elements by exact name anywhere under the
			// root, and decorations reuse the sanitary reader.
			List<SanitaryObjectTemplateProperties> san = SanitaryObjFromNodeList( rootElement.GetElementsByTagName( SaniTag ), sb );
			List<MuralObjectTemplateProperties> murls = MuralObjFromNodeList( rootElement.GetElementsByTagName( MuralTag ) );
			List<ShowerObjectTemplateProperties> shwrs = ShowerObjFromNodeList( rootElement.GetElementsByTagName( ShowerTag ), sb );
			List<SanitaryObjectTemplateProperties> decor = SanitaryObjFromNodeList( rootElement.GetElementsByTagName( DecoTag ), sb );
			SanitaryTemplateXMLData result = new SanitaryTemplateXMLData();
			result.RoomBounds = rb;
			result.Walls = walls;
			result.Sanitary = san;
			result.Murals = murls;
			result.ShowerGroups = shwrs;
			result.Decorations = decor;
			result.FaceData = fd;
			// Only the first Tiles element is read. Without one, the three tile properties keep
			// whatever SanitaryTemplateXMLData gives them by default.
			XmlNodeList tilesParams = rootElement.GetElementsByTagName( TilesTag );
			if ( tilesParams != null && tilesParams.Count > 0 )
			{
				(Tiles.Tile MainTile, Tiles.Tile AccentTile, Tiles.Tile FloorTile) tile = TilesFromXmlElement( tilesParams[ 0 ] as XmlElement );
				result.MainTile = tile.MainTile;
				result.AccentTile = tile.AccentTile;
				result.FloorTile = tile.FloorTile;
			}
			// Placeholders still appear in the result; the message only informs the user about
			// them.
			if ( sb.Length > 0 ) global::Priteza.Framework.UI.PritezaMessageBox.Show( FrameworkStrings.NOT_INSTALLED + ":\n" + sb.ToString() );
			return result;
		}

		protected override XmlDocument FormXmlDocument( SanitaryTemplateXMLData data, string filepath )
		{
			// Null data produces no document at all.
			if ( data is null ) return null;
			//===== create xml file
			XmlDocument doc = new XmlDocument();
			// Child order written: Walls, Lines, Sani, Mural, ShowerGroup, Deco, Tiles. The
			// readers look elements up by name, so reading does not depend on this order.
			XmlElement root = doc.CreateElement( ParentTag );
			doc.AppendChild( root );
			// rooms bounds
			root.SetAttribute( RoomBoundsTag, RectangleToString( data.RoomBounds ) );
			// walls
			if ( data.Walls != null )
			{
				// A null list writes no element at all, while an empty list writes an empty
				// container that reads back as an empty list.
				XmlElement wall = doc.CreateElement( WallTag );
				foreach ( WallObjectTemplateProperties item in data.Walls )
				{
					XmlElement it = WallToXmlElement( doc, item );
					wall.AppendChild( it );
				}
				root.AppendChild( wall );
			}
			// faceData
			if ( data.FaceData != null )
			{
				XmlElement lines = doc.CreateElement( FaceDataParentTag );
				foreach ( SanitaryTemplateFaceData fData in data.FaceData )
				{
					// Each face becomes a LineData element. It holds the segment and the two mural
					// IDs as attributes, plus up to five child containers, each left out when its
					// list is null.
					XmlElement fd = doc.CreateElement( LineDataTag );
					fd.SetAttribute( RoomObjectLineTag, Segment2DtoString( fData.Segment ) );
					fd.SetAttribute( LineDataMBConstructionIDTag, fData.ConstructionID.ToString() );
					fd.SetAttribute( LineDataMBConstructionFaceIDTag, fData.FaceId.ToString() );
					if ( fData.RoomObjects != null )
					{
						XmlElement objs = doc.CreateElement( SaniParentTag );
						foreach ( SanitaryObjectTemplateProperties item in fData.RoomObjects )
						{
							XmlElement it = RoomObjToXmlElement( doc, item );
							objs.AppendChild( it );
						}
						fd.AppendChild( objs );
					}
					if ( fData.Murals != null )
					{
						XmlElement murl = doc.CreateElement( MuralParentTag );
						foreach ( MuralObjectTemplateProperties item in fData.Murals )
						{
							XmlElement it = MuralObjToXmlElement( doc, item );
							murl.AppendChild( it );
						}
						fd.AppendChild( murl );
					}
					if ( fData.Apertures != null )
					{
						XmlElement aprtrs = doc.CreateElement( ApertureParentTag );
						foreach ( ApertureObjectTemplateProperties item in fData.Apertures )
						{
							XmlElement it = ApertObjToXmlElement( doc, item );
							aprtrs.AppendChild( it );
						}
						fd.AppendChild( aprtrs );
					}
					if ( fData.Showers != null )
					{
						XmlElement shwrs = doc.CreateElement( ShowerGroupsTag );
						foreach ( ShowerObjectTemplateProperties item in fData.Showers )
						{
							XmlElement it = ShowerObjToXmlElement( doc, item );
							shwrs.AppendChild( it );
						}
						fd.AppendChild( shwrs );
					}
					if ( fData.Decorations != null )
					{
						XmlElement decor = doc.CreateElement( DecorationTag );
						foreach ( SanitaryObjectTemplateProperties item in fData.Decorations )
						{
							// Face decorations are written with the sanitary object writer, which
							// is why the reader parses them with SanitaryObjFromNodeList.
							XmlElement it = RoomObjToXmlElement( doc, item );
							decor.AppendChild( it );
						}
						fd.AppendChild( decor );
					}
					lines.AppendChild( fd );
				}
				root.AppendChild( lines );
			}
			// sanitary
			if ( data.Sanitary != null )
			{
				// Root-level sanitary objects. On load, FormData reads them back from the "Sani"
				// element.
				XmlElement san = doc.CreateElement( SaniTag );
				foreach ( SanitaryObjectTemplateProperties item in data.Sanitary )
				{
					XmlElement it = RoomObjToXmlElement( doc, item );
					san.AppendChild( it );
				}
				root.AppendChild( san );
			}
			// murals
			if ( data.Murals != null )
			{
				XmlElement mrl = doc.CreateElement( MuralTag );
				foreach ( MuralObjectTemplateProperties item in data.Murals )
				{
					XmlElement it = MuralObjToXmlElement( doc, item );
					mrl.AppendChild( it );
				}
				root.AppendChild( mrl );
			}
			if ( data.ShowerGroups != null )
			{
				// Root-level shower groups go into a ShowerTag element, which FormData reads with
				// ShowerObjFromNodeList.
				XmlElement decor = doc.CreateElement( ShowerTag );
				foreach ( ShowerObjectTemplateProperties item in data.ShowerGroups )
				{
					XmlElement it = ShowerObjToXmlElement( doc, item );
					decor.AppendChild( it );
				}
				root.AppendChild( decor );
			}
			// decorations
			if ( data.Decorations != null )
			{
				XmlElement decor = doc.CreateElement( DecoTag );
				foreach ( SanitaryObjectTemplateProperties item in data.Decorations )
				{
					XmlElement it = RoomObjToXmlElement( doc, item );
					decor.AppendChild( it );
				}
				root.AppendChild( decor );
			}
			// устанавливаем тайлы
			root.AppendChild( TilesToXmlElement( doc, data.MainTile, data.AccentTile, data.FloorTile ) );
			// By this point the Tiles element has been appended unconditionally, with empty
			// attributes for any null tile.
			return doc;
		}

		#endregion

		#region Reading of xml data region

		#region Object common
		/// <summary>
		/// Uses only the first Walls element. A null or empty node list, or a first node that is
		/// not an element, gives an empty list.
		/// </summary>
		private static List<WallObjectTemplateProperties> ObjComWallsFromNodeList( XmlNodeList parentList )
		{
			List<WallObjectTemplateProperties> propList = new List<WallObjectTemplateProperties>();
			if ( parentList is null || parentList.Count == 0 ) return propList;
			if ( parentList[ 0 ] is not XmlElement parent ) return propList;
			propList = ObjComWallsFromXmlElement( parent );
			return propList;
		}

		/// <summary>
		/// Returns null, not an empty list, when the element has no Object descendants.
		/// </summary>
		private static List<WallObjectTemplateProperties> ObjComWallsFromXmlElement( XmlElement parentElement )
		{
			if ( parentElement is null ) return null;
			List<WallObjectTemplateProperties> result = new List<WallObjectTemplateProperties>();
			// objects
			XmlNodeList objs = parentElement.GetElementsByTagName( RoomObjectTag );
			if ( objs.Count == 0 ) return null;
			foreach ( object item in objs )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				try
				{
					// Id is required: a missing or non-numeric Id raises FormatException, and only
					// that wall is dropped. Depth is optional and defaults to 0.
					int id = int.Parse( el.GetAttribute( "Id" ), mem );
					string szDepth = el.GetAttribute( RoomObjectDepthTag );
					double depth = string.IsNullOrEmpty( szDepth ) ? 0 : double.Parse( szDepth, mem );
					// The line becomes null unless the attribute has exactly four
					// semicolon-separated numbers.
					Geom2D.Segment2D line = Segment2DfromString( el.GetAttribute( RoomObjectLineTag ) );
					WallObjectTemplateProperties wtp = new WallObjectTemplateProperties( id, line, depth );
					result.Add( wtp );
				}
				catch ( FormatException ) { }
			}
			return result;
		}

		/// <summary>
		/// Builds one SanitaryTemplateFaceData for each LineData element under the first Lines
		/// element. Each face gathers its nested lists through the same readers used for the
		/// root-level lists.
		/// </summary>
		private static List<SanitaryTemplateFaceData> FaceInfoFromNodeList( XmlNodeList parentList, StringBuilder pLoadErrObj )
		{
			List<SanitaryTemplateFaceData> propList = new List<SanitaryTemplateFaceData>();
			if ( parentList is null || parentList.Count == 0 ) return propList;
			if ( parentList[ 0 ] is not XmlElement parent ) return propList;
			// objects
			XmlNodeList objs = parent.GetElementsByTagName( LineDataTag );
			if ( objs.Count == 0 ) return propList;
			foreach ( object item in objs )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				// These parses sit outside any try block, so a LineData with a missing or
				// non-numeric MuralId or MuralFaceId lets FormatException escape this method and
				// FormData.
				Geom2D.Segment2D line = Segment2DfromString( el.GetAttribute( RoomObjectLineTag ) );
				int id = int.Parse( el.GetAttribute( LineDataMBConstructionIDTag ), mem );
				int faceId = int.Parse( el.GetAttribute( LineDataMBConstructionFaceIDTag ), mem );
				SanitaryTemplateFaceData fd = new SanitaryTemplateFaceData( line, id, faceId );
				// Each container search looks only inside this LineData. AddRange depends on the
				// SanitaryTemplateFaceData constructor having created its lists.
				List<SanitaryObjectTemplateProperties> san = SanitaryObjFromNodeList( el.GetElementsByTagName( SaniParentTag ), pLoadErrObj );
				fd.RoomObjects.AddRange( san );
				List<MuralObjectTemplateProperties> murls = MuralObjFromNodeList( el.GetElementsByTagName( MuralParentTag ) );
				fd.Murals.AddRange( murls );
				List<ApertureObjectTemplateProperties> apert = ApertureObjFromNodeList( el.GetElementsByTagName( ApertureParentTag ) );
				fd.Apertures.AddRange( apert );
				List<ShowerObjectTemplateProperties> shwr = ShowerObjFromNodeList( el.GetElementsByTagName( ShowerGroupsTag ), pLoadErrObj );
				fd.Showers.AddRange( shwr );
				List<SanitaryObjectTemplateProperties> decors = SanitaryObjFromNodeList( el.GetElementsByTagName( DecorationTag ), pLoadErrObj );
				fd.Decorations.AddRange( decors );
				propList.Add( fd );
			}
			return propList;
		}

		/// <summary>
		/// Reads the attributes and Properties child shared by every object kind. Id, Height, Depth
		/// and Width are required: GetAttribute returns an empty string for a missing attribute,
		/// parsing that throws FormatException, and (null, null) is returned, which callers treat
		/// as "skip this object". The Properties element is returned as well, so murals and
		/// apertures can read their own children from it.
		/// </summary>
		private static (BaseObjectTemplateProperties baseObjectParam, XmlElement objXmlElement) BaseObjPropertiesFromXmlElement( XmlElement parentElement )
		{
			if ( parentElement is null ) return (null, null);
			try
			{
				int id = int.Parse( parentElement.GetAttribute( "Id" ), mem );
				// Height and Width are looked up through nameof, and Depth through a constant. The
				// writer uses RoomObjectHeightTag and a literal "Width", so these strings must
				// stay identical.
				double height = double.Parse( parentElement.GetAttribute( nameof( BaseObjectTemplateProperties.Height ) ), mem );
				double depth = double.Parse( parentElement.GetAttribute( RoomObjectDepthTag ), mem );
				double width = double.Parse( parentElement.GetAttribute( nameof( BaseObjectTemplateProperties.Width ) ), mem );
				Geom3D.Point3D pos = Geom3D.Point3D.NaN;
				Geom2D.Segment2D seg = null;
				Geom2D.Segment2D line = null;
				double angle = 0;
				int munralId = -1;
				int munralFaceId = -1;
				// Properties is optional. Without it, the location stays NaN, the segment and line
				// stay null, the angle is 0 and both mural IDs are -1.
				XmlNodeList props = parentElement.GetElementsByTagName( RoomObjectPropertiesTag );
				XmlElement propEl = null;
				if ( props != null && props.Count > 0 )
				{
					propEl = props[ 0 ] as XmlElement;
					seg = Segment2DfromString( ReadString( propEl, RoomObjectSegmentTag ) );
					line = Segment2DfromString( ReadString( propEl, RoomObjectLineTag ) );
					pos = Point3DFromString( ReadString( propEl, RoomObjectLocationTag ) );
					// The last argument of each Read call matches the value the local was
					// initialised with above (0 for the angle, -1 for the mural IDs).
					angle = ReadDouble( propEl, RoomObjectAngleTag, 0 );
					munralId = ReadInt( propEl, LineDataMBConstructionIDTag, -1 );
					munralFaceId = ReadInt( propEl, LineDataMBConstructionFaceIDTag, -1 );
				}
				BaseObjectTemplateProperties baseParams = new BaseObjectTemplateProperties( id, pos, seg, line ) { Width = width, Height = height, Depth = depth, Angle = angle, MuralID = munralId, MuralFaceID = munralFaceId };
				return (baseParams, propEl);
			}
			catch ( FormatException ) { }
			return (null, null);
		}

		/// <summary>
		/// Flattens the objects from every matching container into one list. A container with no
		/// Object descendants contributes nothing.
		/// </summary>
		private static List<SanitaryObjectTemplateProperties> SanitaryObjFromNodeList( XmlNodeList parentList, StringBuilder pLoadErrObj )
		{
			List<SanitaryObjectTemplateProperties> propList = new List<SanitaryObjectTemplateProperties>();
			// objects
			foreach ( object item in parentList )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				List<SanitaryObjectTemplateProperties> san = SanitaryObjFromXmlElement( el, pLoadErrObj );
				if ( san != null ) propList.AddRange( san );
			}
			return propList;
		}

		/// <summary>
		/// Reads every Object descendant of one container into a sanitary template. It returns null
		/// when there are none, which SanitaryObjFromNodeList skips.
		/// </summary>
		private static List<SanitaryObjectTemplateProperties> SanitaryObjFromXmlElement( XmlElement parentElement, StringBuilder pLoadErrObj )
		{
			if ( parentElement is null ) return null;
			List<SanitaryObjectTemplateProperties> result = new List<SanitaryObjectTemplateProperties>();
			// objects
			XmlNodeList objs = parentElement.GetElementsByTagName( RoomObjectTag );
			if ( objs.Count == 0 ) return null;
			foreach ( object itm in objs )
			{
				XmlElement el = itm as XmlElement;
				if ( el is null ) continue;
				try
				{
					(BaseObjectTemplateProperties baseObjectParam, XmlElement objXmlElement) = BaseObjPropertiesFromXmlElement( el );
					if ( baseObjectParam is null ) continue;
					// DatabaseType is stored as an integer. An empty or non-numeric value leaves
					// the type at IDM, because every exception from that parse is swallowed.
					string sDbType = el.GetAttribute( RoomObjectDatabaseTypeAttribute );
					SanitaryDatabaseTypes dbtype = SanitaryDatabaseTypes.IDM;
					try { dbtype = ( SanitaryDatabaseTypes )int.Parse( sDbType ); }
					catch { }
					string brand = el.GetAttribute( RoomObjectBrandAttribute );
					string objID = el.GetAttribute( RoomObjectIdAttribute );
					// ObjectType is required; a missing or non-numeric value raises
					// FormatException, and the catch below drops the object.
					uint type = uint.Parse( el.GetAttribute( RoomObjectObjectTypeAttribute ), mem );
					SanitaryObjectTemplateProperties newObj = null;
					// For the IDM case, a non-numeric object ID makes uint.Parse in FindObject
					// throw FormatException before its inner try. The catch below then drops the
					// object without adding a report line.
					ISanitary sanitary = FindObject( dbtype, brand, objID, type );
					if ( sanitary != null )
					{
						// A resolved object gets the dimensions stored in the file, and the file's
						// Depth becomes the room object's Thickness.
						RoomObject ro = new RoomObject( sanitary, true );
						ro.Width = baseObjectParam.Width;
						ro.Thickness = baseObjectParam.Depth;
						ro.Height = baseObjectParam.Height;
						newObj = new SanitaryObjectTemplateProperties( ro, baseObjectParam );
					}
					else
					{
						// An unresolved object becomes a placeholder built from its type and base
						// parameters, and a report line is added. Example: brand "B", id "17" and
						// a type unknown to the manager give "B / id=17 / ".
						newObj = new SanitaryObjectTemplateProperties( type, baseObjectParam );
						SanitaryObjectType objType = SanitaryObjectTypeManager.Instance.GetObjectType( type );
						string obj = objType is null ? string.Empty : objType.Description;
						pLoadErrObj.AppendLine( brand + " / id=" + objID + " / " + obj );
					}
					result.Add( newObj );
				}
				catch ( FormatException ) { }
			}
			return result;
		}

		/// <summary>
		/// Uses only the first matching container. Each Object must contain a ShowerDrainGroup
		/// descendant, otherwise it is skipped. The report builder is passed on to
		/// ShowerGroupTemplateXmlSerializer.
		/// </summary>
		private static List<ShowerObjectTemplateProperties> ShowerObjFromNodeList( XmlNodeList parentList, StringBuilder pLoadErrObj )
		{
			List<ShowerObjectTemplateProperties> propList = new List<ShowerObjectTemplateProperties>();
			if ( parentList is null || parentList.Count == 0 ) return propList;
			if ( parentList[ 0 ] is not XmlElement parent ) return propList;
			// objects
			XmlNodeList objs = parent.GetElementsByTagName( RoomObjectTag );
			if ( objs.Count == 0 ) return propList;
			foreach ( object item in objs )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				try
				{
					(BaseObjectTemplateProperties baseObjectParam, XmlElement objXmlElement) = BaseObjPropertiesFromXmlElement( el );
					if ( baseObjectParam is null ) continue;
					XmlNodeList drainGr = el.GetElementsByTagName( ShowerGroupTag );
					if ( drainGr != null && drainGr.Count > 0 )
					{
						XmlElement show = drainGr[ 0 ] as XmlElement;
						string objID = string.Empty;
						Architect.GroupObjects.ShowerDrainGroupProperties sdgp = ShowerGroupTemplateXmlSerializer.ReadShowerGroupTemplateProperties( show, out objID, pLoadErrObj );
						// A null result from the group reader drops this shower silently at this
						// level.
						if ( sdgp != null )
						{
							ShowerObjectTemplateProperties shwp = new ShowerObjectTemplateProperties( sdgp, baseObjectParam );
							propList.Add( shwp );
						}
					}
				}
				catch ( FormatException ) { }
			}
			return propList;
		}

		/// <summary>
		/// Flattens the murals of every matching container; containers without Object descendants
		/// add nothing.
		/// </summary>
		private static List<MuralObjectTemplateProperties> MuralObjFromNodeList( XmlNodeList parentList )
		{
			List<MuralObjectTemplateProperties> propList = new List<MuralObjectTemplateProperties>();
			// objects
			foreach ( object item in parentList )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				List<MuralObjectTemplateProperties> munl = MuralObjFromXmlElement( el );
				if ( munl != null ) propList.AddRange( munl );
			}
			return propList;
		}

		/// <summary>
		/// Reads each Object as a mural. Its type comes from an attribute, while its faces and any
		/// SaniMural block come from the Properties element.
		/// </summary>
		private static List<MuralObjectTemplateProperties> MuralObjFromXmlElement( XmlElement parentElement )
		{
			if ( parentElement is null ) return null;
			List<MuralObjectTemplateProperties> result = new List<MuralObjectTemplateProperties>();
			// objects
			XmlNodeList objs = parentElement.GetElementsByTagName( RoomObjectTag );
			if ( objs.Count == 0 ) return null;
			foreach ( object item in objs )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				try
				{
					(BaseObjectTemplateProperties baseObjectParam, XmlElement objXmlElement) = BaseObjPropertiesFromXmlElement( el );
					if ( baseObjectParam is null ) continue;
					string sType = el.GetAttribute( MuralTypeTag );
					// MuralType holds the enum's integer value. An empty value makes int.Parse
					// throw FormatException, which skips the mural.
					MuralObjectTemplateProperties.MuralTypes mType = ( MuralObjectTemplateProperties.MuralTypes )int.Parse( sType );
					List<Geom2D.Shapes.ShapePart> faces = new List<Geom2D.Shapes.ShapePart>();
					if ( objXmlElement != null )
					{
						XmlNodeList facesParent = objXmlElement.GetElementsByTagName( MuralFacesTag );
						if ( facesParent != null && facesParent.Count > 0 )
						{
							// Faces live under Properties/Faces. The text of each Face is a
							// four-number segment, turned into a Line2D with the same endpoints.
							foreach ( object f in ( facesParent[ 0 ] as XmlElement ).GetElementsByTagName( MuralFaceTag ) )
							{
								Geom2D.Segment2D line = Segment2DfromString( ( f as XmlElement ).InnerText );
								faces.Add( new Geom2D.Shapes.Line2D( line.P1, line.P2 ) );
							}
						}
					}
					MuralObjectTemplateProperties obj = new MuralObjectTemplateProperties( mType, faces, baseObjectParam );
					if ( objXmlElement != null && mType == MuralObjectTemplateProperties.MuralTypes.SaniMural )
					{
						XmlNodeList saniMuralParent = objXmlElement.GetElementsByTagName( SaniMuralTag );
						// The SaniMural block is read only for SaniMural types, and only when
						// exactly one such element exists; otherwise these properties keep their
						// constructor values. The fallback passed for the height is the mural's
						// own base Height.
						if ( saniMuralParent != null && saniMuralParent.Count == 1 )
						{
							XmlElement saniEl = saniMuralParent[ 0 ] as XmlElement;
							obj.SaniMuralRoomObjId = ReadInt( saniEl, RoomObjectIdAttribute, 0 );

							obj.SaniMuralSize = ReadDouble( saniEl, SaniMuralSizeTag, 0 );
							obj.SaniMuralHeight = ReadDouble( saniEl, SaniMuralHeightTag, obj.Height );
							obj.SaniMuralSegmentLength = ReadDouble( saniEl, SaniMuralSegmentLengthTag, 40 );
							obj.SaniMuralCutCorners = ReadBool( saniEl, SaniMuralCutCornersTag, true );
							obj.SaniMuralMaxAdjoiningDistance = ReadDouble( saniEl, SaniMuralMaxAdjoiningDistanceTag, 300 );
							obj.SaniMuralCorrectMuralSize = ReadBool( saniEl, SaniMuralCorrectMuralSizeTag, false );
							obj.SaniMuralEnabledFootSpace = ReadBool( saniEl, SaniMuralEnabledFootSpaceTag, false );
							obj.SaniMuralEnabledFootSpaceLight = ReadBool( saniEl, SaniMuralEnabledFootSpaceLightTag, false );
							obj.SaniMuralFootSpaceDepth = ReadDouble( saniEl, SaniMuralFootSpaceDepthTag, 100 );
							obj.SaniMuralFootSpaceHeight = ReadDouble( saniEl, SaniMuralFootSpaceHeightTag, 100 );
						}
					}
					result.Add( obj );
				}
				catch ( FormatException ) { }
			}
			return result;
		}

		/// <summary>
		/// Flattens the apertures of every matching container into one list.
		/// </summary>
		private static List<ApertureObjectTemplateProperties> ApertureObjFromNodeList( XmlNodeList parentList )
		{
			List<ApertureObjectTemplateProperties> propList = new List<ApertureObjectTemplateProperties>();
			// objects
			foreach ( object item in parentList )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				List<ApertureObjectTemplateProperties> aperFromEl = ApertureObjFromXmlElement( el );
				if ( aperFromEl != null ) propList.AddRange( aperFromEl );
			}
			return propList;
		}

		/// <summary>
		/// Reads each Object as an aperture. Its opening type is an attribute, while the kind,
		/// direction, hinges, faces and path come from Properties.
		/// </summary>
		private static List<ApertureObjectTemplateProperties> ApertureObjFromXmlElement( XmlElement parentElement )
		{
			if ( parentElement is null ) return null;
			List<ApertureObjectTemplateProperties> result = new List<ApertureObjectTemplateProperties>();
			// objects
			XmlNodeList objs = parentElement.GetElementsByTagName( RoomObjectTag );
			if ( objs.Count == 0 ) return null;
			foreach ( object item in objs )
			{
				XmlElement el = item as XmlElement;
				if ( el is null ) continue;
				try
				{
					(BaseObjectTemplateProperties baseObjectParam, XmlElement objXmlElement) = BaseObjPropertiesFromXmlElement( el );
					if ( baseObjectParam is null ) continue;
					// OpeningType is stored by enum name; a missing or unknown name keeps Hole.
					string sType = el.GetAttribute( OpeningTypeTag );
					Architect.Apertures.OpeningType oType = Architect.Apertures.OpeningType.Hole;
					try { oType = ( Architect.Apertures.OpeningType )Enum.Parse( typeof( Architect.Apertures.OpeningType ), sType ); }
					catch { }

					Architect.Apertures.ApertureTypes apType = Architect.Apertures.ApertureTypes.none;
					Architect.Apertures.OpeningDirections od = Architect.Apertures.OpeningDirections.none;
					Architect.Apertures.HingesDirections hd = Architect.Apertures.HingesDirections.Left;
					List<Geom2D.Shapes.ShapePart> faces = new List<Geom2D.Shapes.ShapePart>();
					ApertureObjectTemplateProperties aoTempl;
					if ( objXmlElement != null )
					{
						XmlElement objEl = objXmlElement;
						string sApType = ReadString( objEl, ApertureTypesTag );
						string sOd = ReadString( objEl, OpeningDirectionsTag );
						string sHd = ReadString( objEl, HingesDirectionsTag );
						// The three names are parsed in one try, in order. Example: if
						// OpeningDirections fails, ApertureType is already set, the direction
						// stays none and the hinges stay Left.
						try
						{
							apType = ( Architect.Apertures.ApertureTypes )Enum.Parse( typeof( Architect.Apertures.ApertureTypes ), sApType );
							od = ( Architect.Apertures.OpeningDirections )Enum.Parse( typeof( Architect.Apertures.OpeningDirections ), sOd );
							hd = ( Architect.Apertures.HingesDirections )Enum.Parse( typeof( Architect.Apertures.HingesDirections ), sHd );
						}
						catch { }
						// An aperture whose type stays none is skipped, but only when a Properties
						// element exists. Without one, it is added with all defaults and no faces.
						if ( apType == Architect.Apertures.ApertureTypes.none ) continue;
						XmlNodeList facesParent = objEl.GetElementsByTagName( MuralFacesTag );
						if ( facesParent != null && facesParent.Count > 0 )
						{
							foreach ( object f in ( facesParent[ 0 ] as XmlElement ).GetElementsByTagName( MuralFaceTag ) )
							{
								Geom2D.Segment2D line = Segment2DfromString( ( f as XmlElement ).InnerText );
								faces.Add( new Geom2D.Shapes.Line2D( line.P1, line.P2 ) );
							}
						}
					}
					aoTempl = new ApertureObjectTemplateProperties( baseObjectParam, faces );
					aoTempl.ApertureType = apType;
					aoTempl.OpeningDirection = od;
					aoTempl.OpeningType = oType;
					aoTempl.Hinges = hd;
					// The path is read only from Properties; otherwise it is an empty string.
					aoTempl.ConstructivePath = objXmlElement != null ? ReadString( objXmlElement, ApertureConstructisePathTag ) : string.Empty;
					result.Add( aoTempl );
				}
				catch ( FormatException ) { }
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Resolves a stored catalogue reference to a live object. It returns null when the brand
		/// database is missing, the object is not found, or the database type is neither Drametro
		/// nor IDM.
		/// </summary>
		public static ISanitary FindObject( SanitaryDatabaseTypes databaseType, string brand, string objectID, uint objectType )
		{
			switch ( databaseType )
			{
				case SanitaryDatabaseTypes.Drametro:
					Drametro.IDrametroDB drametroDB = Drametro.DrametroDBManager.Instance[ brand ];
					if ( drametroDB is null )
					{
						return null;
					}
					// Drametro ids are looked up in ARMap first and then in ASMap. The first non-null
					// hit wins.
					Drametro.Var.SceneObject so = drametroDB.ARMap[ objectID ] ?? drametroDB.ASMap[ objectID ];
					if ( so is null )
					{
						return null;
					}
					// The found scene object is turned into a Drametro object and wrapped for use
					// as ISanitary.
					return new DrametroObjectData( so.CreateDrametroObject(), true );

				case SanitaryDatabaseTypes.IDM:
					Priteza.Framework.DB.Sani.SaniManufacturerDBManager sDB =
						SaniDBManager.Instance.GetManufacturerDBManager( brand );
					if ( sDB is null )
					{
						return null;
					}
					// uint.Parse sits outside the try, so a non-numeric ID throws FormatException
					// to the caller instead of returning null.
					uint soID = uint.Parse( objectID );
					Datamodel.Sani.SaniObject so3D = null;
					try
					{
						so3D = sDB.GetSaniObject( soID );
						// Если обнаружил объект, то делаем дополнительную проверку
						if ( so3D != null && objectType > 0 )
						{
							// Если категория объекта не совпадает, объект не используется
							SanitaryObjectType sot = SanitaryObjectTypeManager.Instance.GetObjectType( objectType );
							// The stored type and the found object's ObjectTypeID must share
							// SubCategory.Type. An objectType of 0 skips this check, and if the
							// manager does not know either type, the object is accepted.
							uint soGroup = so3D.ObjectTypeID;
							SanitaryObjectType dsot = SanitaryObjectTypeManager.Instance.GetObjectType( soGroup );
							if ( sot != null && dsot != null && sot.SubCategory.Type != dsot.SubCategory.Type )
							{
								so3D = null;
							}
						}
					}
					catch ( Exception ) { so3D = null; }
					if ( so3D is null )
					{
						return null;
					}
					return new SaniObjectData( so3D );
			}
			return null;
		}

		/// <summary>
		/// Each attribute is optional: an empty value gives a null tile, and a non-empty one is
		/// parsed as a uint and looked up by ID. The three tiles are read independently.
		/// </summary>
		private static (Tiles.Tile MainTile, Tiles.Tile AccentTile, Tiles.Tile FloorTile) TilesFromXmlElement( XmlElement parentElement )
		{
			if ( parentElement is null ) return (null, null, null);
			Tiles.Tile mainTile = null;
			string sTileId = parentElement.GetAttribute( MainTileTag );
			if ( !string.IsNullOrEmpty( sTileId ) )
			{
				uint tileId = uint.Parse( sTileId );
				mainTile = DB.Tile.TileDBManager.Instance.GetTileByID( tileId );
			}
			Tiles.Tile accentTile = null;
			sTileId = parentElement.GetAttribute( AccentTileTag );
			if ( !string.IsNullOrEmpty( sTileId ) )
			{
				uint tileId = uint.Parse( sTileId );
				accentTile = DB.Tile.TileDBManager.Instance.GetTileByID( tileId );
			}
			Tiles.Tile floorTile = null;
			sTileId = parentElement.GetAttribute( FloorTileTag );
			if ( !string.IsNullOrEmpty( sTileId ) )
			{
				uint tileId = uint.Parse( sTileId );
				floorTile = DB.Tile.TileDBManager.Instance.GetTileByID( tileId );
			}
			return (mainTile, accentTile, floorTile);
		}
		#endregion


		#region Writing the xml data region
		#region Object common
		/// <summary>
		/// The depth is rounded to one decimal, e.g. 12.34 is written as "12.3". The reader parses
		/// it back, so this precision is lost on a round trip.
		/// </summary>
		private static XmlElement WallToXmlElement( XmlDocument doc, WallObjectTemplateProperties prop )
		{
			XmlElement element = doc.CreateElement( RoomObjectTag );
			element.SetAttribute( "Id", prop.RoomID.ToString() );
			element.SetAttribute( RoomObjectDepthTag, Math.Round( prop.Depth, 1 ).ToString( mem ) );
			element.SetAttribute( RoomObjectLineTag, Segment2DtoString( prop.Line ) );
			return element;
		}

		/// <summary>
		/// Adds the catalogue identity that SanitaryObjFromXmlElement passes to FindObject.
		/// DatabaseType is written as an integer to match the int.Parse on load.
		/// </summary>
		private static XmlElement RoomObjToXmlElement( XmlDocument doc, SanitaryObjectTemplateProperties prop )
		{
			(XmlElement objrEl, XmlElement propsEl) = BaseObjPropertiesToXmlElement( doc, prop );
			objrEl.SetAttribute( RoomObjectObjectTypeAttribute, prop.ObjectType.ToString() );
			objrEl.SetAttribute( RoomObjectDatabaseTypeAttribute, (( int )prop.DatabaseType).ToString() );
			objrEl.SetAttribute( RoomObjectBrandAttribute, prop.Brand );
			objrEl.SetAttribute( RoomObjectIdAttribute, prop.ObjectID );
			return objrEl;
		}

		/// <summary>
		/// Writes the base object, its faces under Properties, and, for SaniMural types, a
		/// SaniMural block with one child element for each parameter.
		/// </summary>
		private static XmlElement MuralObjToXmlElement( XmlDocument doc, MuralObjectTemplateProperties prop )
		{
			(XmlElement muralEl, XmlElement muralPropEl) = BaseObjPropertiesToXmlElement( doc, prop );
			muralEl.SetAttribute( MuralTypeTag, (( int )prop.MuralType).ToString() );
			XmlElement fcsEl = doc.CreateElement( MuralFacesTag );
			foreach ( Geom2D.Shapes.ShapePart face in prop.Faces )
			{
				XmlElement el = doc.CreateElement( MuralFaceTag );
				el.InnerText = ShapePartToString( face );
				fcsEl.AppendChild( el );
			}
			muralPropEl.AppendChild( fcsEl );
			if ( prop.MuralType == MuralObjectTemplateProperties.MuralTypes.SaniMural )
			{
				// Whenever MuralType is SaniMural, prop.Mural must be a SanitaryMural, or this
				// cast throws InvalidCastException.
				SanitaryMural mural = ( SanitaryMural )prop.Mural;
				XmlElement sani = doc.CreateElement( SaniMuralTag );
				XmlElement par = doc.CreateElement( SaniMuralSizeTag );
				par.InnerText = mural.MuralSize.ToString( mem );
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralHeightTag );
				par.InnerText = mural.MuralHeight.ToString( mem );
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralSegmentLengthTag );
				par.InnerText = mural.SegmentLength.ToString( mem );
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralCutCornersTag );
				// Booleans are written with ToString, giving "True" or "False".
				par.InnerText = mural.CutCorners.ToString();
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralMaxAdjoiningDistanceTag );
				par.InnerText = mural.MaxAdjoiningDistance.ToString( mem );
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralCorrectMuralSizeTag );
				par.InnerText = mural.CorrectMuralSize.ToString();
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralEnabledFootSpaceTag );
				par.InnerText = mural.EnabledFootSpace.ToString();
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralEnabledFootSpaceLightTag );
				par.InnerText = mural.EnabledFootSpaceLight.ToString();
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralFootSpaceDepthTag );
				par.InnerText = mural.FootSpaceDepth.ToString( mem );
				sani.AppendChild( par );
				par = doc.CreateElement( SaniMuralFootSpaceHeightTag );
				par.InnerText = mural.FootSpaceHeight.ToString( mem );
				sani.AppendChild( par );
				// The room object ID is stored as an ObjectID element and read back with the same
				// tag name.
				par = doc.CreateElement( RoomObjectIdAttribute );
				par.InnerText = prop.SaniMuralRoomObjId.ToString( mem );
				sani.AppendChild( par );
				muralPropEl.AppendChild( sani );
			}
			return muralEl;
		}

		/// <summary>
		/// Enum values are written by name, to match Enum.Parse on load. OpeningType goes on the
		/// Object element, and the other three go under Properties.
		/// </summary>
		private static XmlElement ApertObjToXmlElement( XmlDocument doc, ApertureObjectTemplateProperties prop )
		{
			(XmlElement baseEl, XmlElement propEl) = BaseObjPropertiesToXmlElement( doc, prop );
			baseEl.SetAttribute( OpeningTypeTag, prop.OpeningType.ToString() );

			XmlElement baseTypeEl = doc.CreateElement( ApertureTypesTag );
			baseTypeEl.InnerText = prop.ApertureType.ToString();
			propEl.AppendChild( baseTypeEl );

			baseTypeEl = doc.CreateElement( OpeningDirectionsTag );
			baseTypeEl.InnerText = prop.OpeningDirection.ToString();
			propEl.AppendChild( baseTypeEl );

			baseTypeEl = doc.CreateElement( HingesDirectionsTag );
			baseTypeEl.InnerText = prop.Hinges.ToString();
			propEl.AppendChild( baseTypeEl );

			// Null Faces writes no Faces element, and the reader then yields an empty face list.
			if ( prop.Faces != null )
			{
				XmlElement fcsEl = doc.CreateElement( MuralFacesTag );
				foreach ( Geom2D.Shapes.ShapePart face in prop.Faces )
				{
					baseTypeEl = doc.CreateElement( MuralFaceTag );
					baseTypeEl.InnerText = ShapePartToString( face );
					fcsEl.AppendChild( baseTypeEl );
				}
				propEl.AppendChild( fcsEl );
			}
			// The Path element is always written; an empty ConstructivePath gives an empty
			// element.
			baseTypeEl = doc.CreateElement( ApertureConstructisePathTag );
			baseTypeEl.InnerText = prop.ConstructivePath;
			propEl.AppendChild( baseTypeEl );
			return baseEl;
		}

		/// <summary>
		/// The ShowerDrainGroup element is appended directly under Object, not under Properties.
		/// The reader searches all descendants of the Object, so it still finds the element.
		/// </summary>
		private static XmlElement ShowerObjToXmlElement( XmlDocument doc, ShowerObjectTemplateProperties prop )
		{
			XmlElement element = BaseObjPropertiesToXmlElement( doc, prop ).objrEl;
			XmlElement prm = doc.CreateElement( ShowerGroupTag );
			ShowerGroupTemplateXmlSerializer.FormXmlDocument( doc, prm, prop.Properties );
			element.AppendChild( prm );
			return element;
		}



		/// <summary>
		/// Writes the parts shared by every object kind and returns both the Object element and its
		/// Properties child, so that callers can add more children. Height, Depth, Width and Angle
		/// are rounded to one decimal, e.g. a width of 599.96 is written as "600".
		/// </summary>
		private static (XmlElement objrEl, XmlElement propEl) BaseObjPropertiesToXmlElement( XmlDocument doc, BaseObjectTemplateProperties prop )
		{
			XmlElement objrEl = doc.CreateElement( RoomObjectTag );
			objrEl.SetAttribute( "Id", prop.RoomID.ToString() );
			objrEl.SetAttribute( RoomObjectHeightTag, Math.Round( prop.Height, 1 ).ToString( mem ) );
			objrEl.SetAttribute( RoomObjectDepthTag, Math.Round( prop.Depth, 1 ).ToString( mem ) );
			objrEl.SetAttribute( "Width", Math.Round( prop.Width, 1 ).ToString( mem ) );
			XmlElement propEl = doc.CreateElement( RoomObjectPropertiesTag );
			XmlElement prm = doc.CreateElement( RoomObjectLocationTag );
			prm.InnerText = Point3DToString( prop.Location );
			propEl.AppendChild( prm );
			prm = doc.CreateElement( RoomObjectSegmentTag );
			prm.InnerText = Segment2DtoString( prop.Segment );
			propEl.AppendChild( prm );
			prm = doc.CreateElement( RoomObjectLineTag );
			prm.InnerText = Segment2DtoString( prop.Line );
			propEl.AppendChild( prm );
			prm = doc.CreateElement( LineDataMBConstructionIDTag );
			prm.InnerText = prop.MuralID.ToString();
			propEl.AppendChild( prm );
			prm = doc.CreateElement( LineDataMBConstructionFaceIDTag );
			prm.InnerText = prop.MuralFaceID.ToString();
			propEl.AppendChild( prm );
			prm = doc.CreateElement( RoomObjectAngleTag );
			prm.InnerText = Math.Round( prop.Angle, 1 ).ToString( mem );
			propEl.AppendChild( prm );
			objrEl.AppendChild( propEl );
			return (objrEl, propEl);
		}

		/// <summary>
		/// A null tile writes an empty attribute, which TilesFromXmlElement maps back to null.
		/// </summary>
		private static XmlElement TilesToXmlElement( XmlDocument doc, Tiles.Tile mainTile, Tiles.Tile accentTile, Tiles.Tile floorTile )
		{
			XmlElement element = doc.CreateElement( TilesTag );
			string attr = mainTile is null ? string.Empty : mainTile.TileID.ToString();
			element.SetAttribute( MainTileTag, attr );
			attr = accentTile is null ? string.Empty : accentTile.TileID.ToString();
			element.SetAttribute( AccentTileTag, attr );
			attr = floorTile is null ? string.Empty : floorTile.TileID.ToString();
			element.SetAttribute( FloorTileTag, attr );
			return element;
		}
		#endregion

		/// <summary>
		/// Example: "12.5;0;300;250" gives x 12.5, y 0, width 300 and height 250. An empty string,
		/// or a string like "1;2;3" without four parts, gives Empty, which callers treat as "derive
		/// from walls".
		/// </summary>
		private static Geom2D.Shapes.Rectangle2D RectangleFromString( string str )
		{
			if ( string.IsNullOrEmpty( str ) ) return Geom2D.Shapes.Rectangle2D.Empty;
			string[] parts = str.Split( new char[] { ';' } );
			if ( parts.Length != 4 ) return Geom2D.Shapes.Rectangle2D.Empty;
			double x = double.Parse( parts[ 0 ], mem );
			double y = double.Parse( parts[ 1 ], mem );
			double w = double.Parse( parts[ 2 ], mem );
			double h = double.Parse( parts[ 3 ], mem );
			return new Geom2D.Shapes.Rectangle2D( x, y, w, h );
		}

		/// <summary>
		/// Each value is rounded to two decimals, e.g. an X of 10.456 becomes "10.46". A null
		/// rectangle writes an empty string, which reads back as Empty.
		/// </summary>
		private static string RectangleToString( Geom2D.Shapes.Rectangle2D rect )
		{
			if ( rect == null ) return string.Empty;
			string szX = Math.Round( rect.X, 2 ).ToString( mem );
			string szY = Math.Round( rect.Y, 2 ).ToString( mem );
			string szW = Math.Round( rect.Width, 2 ).ToString( mem );
			string szL = Math.Round( rect.Height, 2 ).ToString( mem );
			return szX + ";" + szY + ";" + szW + ";" + szL;
		}

		/// <summary>
		/// Expects "x;y". An empty string or a different part count returns defVal, while a
		/// non-numeric part throws FormatException.
		/// </summary>
		private static Geom2D.Point2D Point2DFromString( string str, Geom2D.Point2D defVal )
		{
			if ( string.IsNullOrEmpty( str ) ) return defVal;
			string[] parts = str.Split( new char[] { ';' } );
			if ( parts.Length != 2 ) return defVal;
			double x = double.Parse( parts[ 0 ], mem );
			double y = double.Parse( parts[ 1 ], mem );
			return new Geom2D.Point2D( x, y );
		}

		/// <summary>
		/// A NaN point writes an empty string; otherwise both coordinates are rounded to two
		/// decimals.
		/// </summary>
		private static string Point2DToString( Geom2D.Point2D point )
		{
			if ( point.IsNaN() ) return string.Empty;
			string x = Math.Round( point.X, 2 ).ToString( mem );
			string y = Math.Round( point.Y, 2 ).ToString( mem );
			return x + ";" + y;
		}

		/// <summary>
		/// Expects "x;y;z". An empty string or a wrong part count gives Point3D.NaN, which matches
		/// how Point3DToString writes a NaN point.
		/// </summary>
		private static Geom3D.Point3D Point3DFromString( string str )
		{
			Geom3D.Point3D defVal = Geom3D.Point3D.NaN;
			if ( string.IsNullOrEmpty( str ) ) return defVal;
			string[] parts = str.Split( new char[] { ';' } );
			if ( parts.Length != 3 ) return defVal;
			double x = double.Parse( parts[ 0 ], mem );
			double y = double.Parse( parts[ 1 ], mem );
			double z = double.Parse( parts[ 2 ], mem );
			return new Geom3D.Point3D( x, y, z );
		}

		/// <summary>
		/// NaN becomes an empty string and reads back as NaN. Coordinates are rounded to two
		/// decimals.
		/// </summary>
		private static string Point3DToString( Geom3D.Point3D point )
		{
			if ( point.IsNaN() ) return string.Empty;
			string x = Math.Round( point.X, 2 ).ToString( mem );
			string y = Math.Round( point.Y, 2 ).ToString( mem );
			string z = Math.Round( point.Z, 2 ).ToString( mem );
			return x + ";" + y + ";" + z;
		}

		/// <summary>
		/// Expects "x1;y1;x2;y2". An empty string or a wrong part count returns null, and a
		/// non-numeric part throws FormatException.
		/// </summary>
		private static Geom2D.Segment2D Segment2DfromString( string str )
		{
			if ( string.IsNullOrEmpty( str ) ) return null;
			string[] parts = str.Split( new char[] { ';' } );
			if ( parts.Length != 4 ) return null;
			double x1 = double.Parse( parts[ 0 ], mem );
			double y1 = double.Parse( parts[ 1 ], mem );
			double x2 = double.Parse( parts[ 2 ], mem );
			double y2 = double.Parse( parts[ 3 ], mem );
			return new Geom2D.Segment2D( x1, y1, x2, y2 );
		}

		/// <summary>
		/// A null segment writes an empty string, which reads back as null. Coordinates are rounded
		/// to two decimals.
		/// </summary>
		private static string Segment2DtoString( Geom2D.Segment2D line )
		{
			if ( line is null ) return string.Empty;
			string x1 = Math.Round( line.P1.X, 2 ).ToString( mem );
			string y1 = Math.Round( line.P1.Y, 2 ).ToString( mem );
			string x2 = Math.Round( line.P2.X, 2 ).ToString( mem );
			string y2 = Math.Round( line.P2.Y, 2 ).ToString( mem );
			return x1 + ";" + y1 + ";" + x2 + ";" + y2;
		}

		/// <summary>
		/// Uses the same four-number format as Segment2DtoString, so Segment2DfromString reads it
		/// back. Only the endpoints from GetP1 and GetP2 are kept, and each face reloads as a
		/// Line2D between them.
		/// </summary>
		private static string ShapePartToString( Geom2D.Shapes.ShapePart shp )
		{
			if ( shp is null ) return string.Empty;
			Geom2D.Point2D p1 = shp.GetP1();
			Geom2D.Point2D p2 = shp.GetP2();
			string x1 = Math.Round( p1.X, 2 ).ToString( mem );
			string y1 = Math.Round( p1.Y, 2 ).ToString( mem );
			string x2 = Math.Round( p2.X, 2 ).ToString( mem );
			string y2 = Math.Round( p2.Y, 2 ).ToString( mem );
			return x1 + ";" + y1 + ";" + x2 + ";" + y2;
		}
		#endregion
	}
}
