/*
 * Stores and restores application data in files made of a fixed 114-byte text header followed by
 * one or more BinaryFormatter objects. Save paths write into a ".tmp" sibling, optionally re-read
 * it, then replace the target, while load paths read the header into the SerializationContext and
 * deserialize objects in order. Callers check the object count and types to tell file layouts
 * apart. The static constructor fills the header's third line and hooks assembly resolution for
 * reading. Static state links DisconectMuralsFromGroup to AddObjectToRoom, and a nested class
 * samples licence checks at random.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Common;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.Dongle;
using Priteza.Framework.Util;
using Priteza.Framework.ModuleCommunications;
using Logger = Priteza.Datamodel.Document.Logger;

namespace Priteza.Framework.Document
{
	public class Serializer
	{
		public static void SaveDocument(Priteza.Datamodel.Document.Document document, string filename)
		{
			// Writes two objects, CustomerInfo then the document, which is the layout
			// LoadDocumentFromFile and the two-object branch of LoadFrom expect.
			SaveToFile(filename, "PriteZa Document", document.CustomerInfo, document);
		}

		/// <summary>
		/// Writes the four-object layout (folder path, customer info, document, room snapshots)
		/// into a ".tmp" file and then swaps it in. Unlike WriteToFile, it never re-reads the
		/// result and never deletes an old ".tmp" first.
		/// </summary>
		internal void SaveTo(Priteza.Datamodel.Document.Document document, string filename)
		{
			string path = filename + ".tmp";
			try
			{
				SetStream(File.OpenWrite(path));
				try
				{
					// A fresh context per save, so nothing from an earlier load or save on this
					// instance reaches the written objects.
					Context = new SerializationContext();
					WriteFileHeader("Priteza Autorecovery Document");
					WriteObjects(document.FolderPath, document.CustomerInfo, document, document.VariationsManager.RoomSnapshots);
					Flush();
				}
				finally
				{
					Close();
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				ErrorManager.Report("Serializer::SaveToFile(..)", FrameworkStrings.CANT_WRITE_TO + "\n" + filename + "\n"
					+ FrameworkStrings.NO_PERMISSION_1 + "\n" + FrameworkStrings.NO_PERMISSION_2 + "\n", ex);
				throw new UnauthorizedAccessException("Cannot access the file", ex);
			}

			try
			{
				// File.Move fails when the destination exists, so the old file must go first;
				// between the delete and the move only the ".tmp" copy exists.
				if (File.Exists(filename))
				{
					File.Delete(filename);
				}

				File.Move(path, filename);
			}
			catch (UnauthorizedAccessException ex)
			{
				ErrorManager.Report("Serializer::SaveToFile(..)", FrameworkStrings.CANT_WRITE_TO + "\n" + filename + "\n"
					+ FrameworkStrings.NO_PERMISSION_1 + "\n" + FrameworkStrings.NO_PERMISSION_2 + "\n", ex);
				throw new UnauthorizedAccessException("Cannot access the file", ex);
			}
		}

		/// <summary>
		/// Accepts every layout this class writes for documents: 2 objects (SaveDocument), 3
		/// objects (adds the leading folder path) or 4 objects (adds room snapshots). Any other
		/// count is treated as an unknown format.
		/// </summary>
		internal Priteza.Datamodel.Document.Document LoadFrom(string filename, out Logger logger)
		{
			ArrayList objects = LoadObjects(filename);
			logger = Logger;

			Priteza.Datamodel.Document.Document document;
			// A position whose object failed to deserialize holds a plain object placeholder, so
			// it fails these type checks with FileLoadException rather than an invalid cast.
			if (objects.Count == 2)
			{
				if (!(objects[0] is CustomerInfo))
				{
					throw new FileLoadException("list[0] is not CustomerInfo");
				}
				if (!(objects[1] is Priteza.Datamodel.Document.Document))
				{
					throw new FileLoadException("list[0] is not Document");
				}
				document = (Priteza.Datamodel.Document.Document)objects[1];
				document.SetCustomerInfo((CustomerInfo)objects[0]);
			}
			else if (objects.Count == 3)
			{
				if (!(objects[0] is string))
				{
					throw new FileLoadException("list[0] is not string");
				}
				if (!(objects[1] is CustomerInfo))
				{
					throw new FileLoadException("list[1] is not CustomerInfo");
				}
				if (!(objects[2] is Priteza.Datamodel.Document.Document))
				{
					throw new FileLoadException("list[2] is not Document");
				}
				document = (Priteza.Datamodel.Document.Document)objects[2];
				document.SetCustomerInfo((CustomerInfo)objects[1]);
				document.FolderPath = (string)objects[0];
			}
			else if (objects.Count == 4)
			{
				if (!(objects[0] is string))
				{
					throw new FileLoadException("list[0] is not string");
				}
				if (!(objects[1] is CustomerInfo))
				{
					throw new FileLoadException("list[1] is not CustomerInfo");
				}
				if (!(objects[2] is Priteza.Datamodel.Document.Document))
				{
					throw new FileLoadException("list[2] is not Document");
				}
				if (!(objects[3] is RoomSnapshotCollection))
				{
					throw new FileLoadException("list[3] is not RoomSnapshotCollection");
				}
				document = (Priteza.Datamodel.Document.Document)objects[2];
				document.SetCustomerInfo((CustomerInfo)objects[1]);
				document.FolderPath = (string)objects[0];
				RoomSnapshotCollection snapshots = (RoomSnapshotCollection)objects[3];
                    // Existing snapshots are cleared before the loaded collection is installed, so
                    // the document ends up with only the snapshots from the file.
                    document.VariationsManager.RoomSnapshots.Clear();
                    document.VariationsManager.SetSnapshotsInternal(snapshots);
			}
			else
			{
				throw new FileFormatException();
			}

			return document;
		}

		public static Priteza.Datamodel.Document.Document LoadDocument(string filename, out Logger logger)
		{
			Serializer ser = new Serializer();

			return ser.LoadDocumentFromFile(filename, out logger);
		}

		/// <summary>
		/// Reads at most two objects, so trailing folder-path or snapshot data is never touched. A
		/// file in the 3- or 4-object layout starts with a string and is rejected here.
		/// </summary>
		public Priteza.Datamodel.Document.Document LoadDocumentFromFile(string filename, out Logger logger)
		{
			ArrayList objects = LoadObjects(filename, 2);
			logger = Logger;
			if (objects.Count != 2)
			{
				throw new FileLoadException("list.Count != 2");
			}
			if (!(objects[0] is CustomerInfo))
			{
				throw new FileLoadException("list[0] is not CustomerInfo");
			}
			if (!(objects[1] is Priteza.Datamodel.Document.Document))
			{
				throw new FileLoadException("list[0] is not Document");
			}
			Priteza.Datamodel.Document.Document document = (Priteza.Datamodel.Document.Document)objects[1];
			document.SetCustomerInfo((CustomerInfo)objects[0]);
			return document;
		}

		public static CustomerInfo LoadCustomerInfo(string filename)
		{
			// When this setting check is true, the file is not read and an empty CustomerInfo is
			// returned.
			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
				return new CustomerInfo();

			return (CustomerInfo)LoadOneOject(filename);
		}

		public static void SaveTilingSchema(TilingSchema tilingSchema, string filename)
		{
			// The file name decides the format: portable files go through TileUtil, all others are
			// written in binary with a header.
			if (TileUtil.IsPortableTilingSchemaFile(filename))
				TileUtil.SaveTilingSchemaToFile(filename, tilingSchema);
			else
				SaveToFile(filename, "Tiling schema", tilingSchema);
		}

		public static TilingSchema LoadTilingSchema(string filename)
		{
			if (TileUtil.IsPortableTilingSchemaFile(filename))
				return TileUtil.LoadTilingSchemaFromFile(filename);

			TilingSchema ts = LoadOneOject(filename) as TilingSchema;

			// A failed cast is reported and null is returned to the caller; materials are
			// invalidated only on a loaded schema.
			if (ts == null)
				ErrorManager.Report("Serializer::LoadTilingSchema", "Cannot convert to tiling schema: ", null, filename);
			else
				ts.InvalidateMaterials();

			return ts;
		}

		public static void SaveJointColors(JointColorBrandCollection colorBrands, string filename)
		{
			SaveToFile(filename, "Joint Colors", colorBrands);
		}

		public static JointColorBrandCollection LoadJointColors(string filename)
		{
			return (JointColorBrandCollection)LoadOneOject(filename);
		}

		public static void SaveWallTileBoard(WallTileBoard wallTileBoard, string filename)
		{
			// The board passed in is detached from its room before either save path, so the
			// caller's object is changed as well.
			wallTileBoard.DisconnectFromTheRoom();

			if (TileUtil.IsPortableBoardFile(filename))
				TileUtil.SaveWallTileBoardToPortableFile(filename, wallTileBoard);
			else
				SaveToFile(filename, "Wall Tile Board", wallTileBoard);
		}

		public static WallTileBoard LoadWallTileBoard(string filename)
		{
			if (TileUtil.IsPortableBoardFile(filename))
				return TileUtil.LoadWallTileBoardFromFile(filename);

			return LoadOneOject(filename) as WallTileBoard;
		}

		public static void SaveFloorTileBoard(FloorTileBoard floorTileBoard, string filename)
		{
			SaveToFile(filename, "Floor Tile Board", floorTileBoard);
		}

		public static void SaveFloorBoardToViPad(string fileName, string destPath, FloorTileBoard floorBoard)
		{
			SaveFloorTileBoard(floorBoard, destPath);
		}

		public static FloorTileBoard LoadFloorTileBoard(string filename)
		{
			return LoadOneOject(filename) as FloorTileBoard;
		}

		public static void SaveTiles(TileCollection tiles, string filename)
		{
			SaveToFile(filename, "Tiles", tiles);
		}

		public static TileCollection LoadTiles(string filename)
		{
			return (TileCollection)LoadOneOject(filename);
		}

		public static void SaveTilesets(TileSetCollection tilesets, string filename)
		{
			SaveToFile(filename, "Tilesets", tilesets);
		}

		public static TileSetCollection LoadTilesets(string filename)
		{
			return (TileSetCollection)LoadOneOject(filename);
		}

		public static void SaveTileHistory(Priteza.Datamodel.Tiles.HistoryOfDayCollection history, string filename)
		{
			SaveToFile(filename, "Tile selection history", history);
		}

		/// <summary>
		/// Keeps the history of the current day in most-recent-first order and then writes the
		/// whole history to disk. If the tile is already first, the order is left unchanged but the
		/// file is still rewritten.
		/// </summary>
		public static void SaveTileHistory(Tile tile)
		{
			if (tile == null)
				return;

			HistoryOfDay historyOfDay = Get.TileSelector.History.GetByDate(DateTime.Today);

			if (historyOfDay == null)
			{
				// A negative index from Add means no entry for today could be made, so nothing is
				// reordered or saved.
				int idxTss = Get.TileSelector.History.Add(new HistoryOfDay(DateTime.Today));

				if (idxTss < 0)
					return;

				historyOfDay = Get.TileSelector.History[idxTss];
			}

			int index = historyOfDay.Tiles.IndexOf(tile);

			if (index < 0)
			{
				//Tile not found, so insert new element at the first position
                historyOfDay.Tiles.Insert(0, tile);
			}
			else if (index != 0)
			{
				//Tile found, so move to the first position
				historyOfDay.Tiles.RemoveAt(index);
				historyOfDay.Tiles.Insert(0, tile);
			}

			// Errors here are only reported, so a failed history save never stops the caller.
			try
			{
				DirectoryInfo dirInfo = new DirectoryInfo(Get.PritezaSettings.UserDataPath + "\\History");

				if (!dirInfo.Exists)
				{
					dirInfo.Create();
				}

				SaveTileHistory(Get.TileSelector.History, TileSelector.GetTileHistoryPath());
			}
			catch (Exception exc)
			{
				ErrorManager.Report("Serializer::SaveTileHistory(Tile)", "Serializer.SaveTileHistory",
					exc);
			}
		}

		public static HistoryOfDayCollection LoadTileHistory(string filename)
		{
			return (HistoryOfDayCollection)LoadOneOject(filename);
		}

		/// <summary>
		/// A non-null stream gets a bare serialized clone with no file header, while a file name
		/// gets the header plus Details and clone, the two-object layout LoadGroupObject reads. The
		/// stream branch wins if both are given.
		/// </summary>
		static void WriteGroupObject(GroupObject groupObject, Stream stream, string fileName, bool saveGeometry, bool resetGlobalProperties = true)
		{
			BinaryFormatter formatter = new BinaryFormatter();

			formatter.Context = new StreamingContext(StreamingContextStates.Clone, new SerializationContext());

			AbstractConnector connector = groupObject.Connector;

			// The geometry flag is set on the original sanitary room objects before cloning, so it
			// applies to whatever is then cloned and written.
			foreach (RoomObject roomObject in groupObject.RoomObjects)
			{
				if (roomObject.SanitaryObject != null)
				{
					roomObject.SaveDrametroGeomertyToFile = saveGeometry;
				}
			}

			try
			{
				if (stream != null)
				{
					// Only a deep clone is reset and serialized, so the live group keeps its
					// connector properties.
					GroupObject streamClone = (GroupObject)((DeepCloneable)groupObject).DeepClone();

					if (resetGlobalProperties)
					{
						streamClone.ResetGlobalConnectorProperties(connector);
					}

					formatter.Serialize(stream, streamClone);
					return;
				}

				if (!string.IsNullOrEmpty(fileName))
				{
					GroupObject fileClone = (GroupObject)((DeepCloneable)groupObject).DeepClone();
					fileClone.ResetGlobalConnectorProperties(connector);
					// The mounting height is copied from the original after the reset, so a value
					// the reset changed is restored.
					fileClone.SetDefaultMountingHeight(groupObject.GetDefaultMountingHeight());

					SaveToFile(fileName, "CustomMural", fileClone.Details, fileClone);
				}
			}
			finally
			{
				// Runs on every path, including the early return and exceptions, so pending
				// changes are always applied.
				ChangeManager.PerformUpdate();
			}
		}

		public static void SaveGroupObject(GroupObject customMural, string fileName, bool saveGeometry)
		{
			WriteGroupObject(customMural, null, fileName, saveGeometry, true);
		}

		public static void SaveGroupObject(GroupObject customMural, Stream stream, bool saveGeometry, bool resetGlobalProperties = true)
		{
			WriteGroupObject(customMural, stream, null, saveGeometry, resetGlobalProperties);
		}

		/// <summary>
		/// Replaces only the leading details object of a custom mural file and keeps the serialized
		/// group bytes that follow. The first read leaves the stream open (autoClose false) and
		/// positioned after the first object. A file without leading details is rewound past its
		/// header, so all of its payload is kept as the group.
		/// </summary>
		public static void SaveCustomMuralDetails(string fileName, CustomMuralDetails details)
		{
			Serializer ser = new Serializer();

			if (!(ser.LoadObjects(fileName, 1, false)[0] is CustomMuralDetails))
			{
				ser.theStream.Seek(0, SeekOrigin.Begin);
				ser.ReadFileHeader();
			}

			// Everything from the current position to the end is the group payload that gets
			// appended again after the new header and details.
			int length = (int)(ser.theStream.Length - ser.theStream.Position);
			byte[] content = new byte[length];
			ser.theStream.Read(content, 0, length);
			ser.Close();

			// Truncating empties the file before SaveToFile writes the new header and details into
			// it.
			File.Open(fileName, FileMode.Truncate).Close();

			SaveToFile(fileName, "CustomMural", details);

			FileStream fileStream = File.Open(fileName, FileMode.Append);
			fileStream.Write(content, 0, length);
			fileStream.Close();
		}

		public static GroupObject LoadGroupObject(string filename)
		{
			Serializer ser = new Serializer();
			GroupObject groupObject;

			// Two objects means the details plus group layout; otherwise the first object is taken
			// as the group itself.
			ArrayList objects = ser.LoadObjects(filename, 2);
			CustomMuralDetails details = objects[0] as CustomMuralDetails;

			if (details != null)
			{
				groupObject = (GroupObject)objects[1];
				groupObject.Details = details;
			}
			else
			{
				groupObject = objects[0] as GroupObject;
			}

			if (groupObject != null)
			{
				// The height is read before the connector reset and set again afterwards, so
				// loading keeps the stored mounting height.
				double mountingHeight = groupObject.GetDefaultMountingHeight();
				groupObject.ResetGlobalConnectorProperties(null);

				// Every mural of a loaded group has auto tiling turned off, except in shower drain
				// groups.
				if (!(groupObject is ShowerDrainGroup))
				{
					foreach (Mural mural in groupObject.Murals)
					{
						mural.ForbidAutoTiling = true;
					}
				}

				groupObject.SetDefaultMountingHeight(mountingHeight);
			}

			return groupObject;
		}

		/// <summary>
		/// Reads only the header to learn the data version. Files older than the version compared
		/// against have no details object and give null; newer ones are opened a second time to
		/// read the first object.
		/// </summary>
		public static CustomMuralDetails LoadGroupObjectDetails(string fileName)
		{
			Serializer ser = new Serializer();

			ser.SetStream(File.OpenRead(fileName));
			try
			{
				ser.ReadFileHeader();
			}
			finally
			{
				ser.Close();
			}

			if (ser.Context.DataVersion < new Version(2011, 2, 0, 7))
				return null;

			return (CustomMuralDetails)LoadOneOject(fileName);
		}

		public static object LoadOldSet(string filename)
		{
			return LoadOneOject(filename);
		}

		public static void SavePageTemplate(TemplateOutputPage template, string filename)
		{
			SaveToFile(filename, "Page template", template);
		}

		public static TemplateOutputPage LoadPageTemplate(string filename)
		{
			return (TemplateOutputPage)LoadOneOject(filename);
		}

		/// <summary>
		/// The third header line is built once per process and padded or cut to 36 characters. The
		/// resolver hook lets deserialization find types whose stored assembly names differ from
		/// loaded ones in version or other parts.
		/// </summary>
		static Serializer()
		{
			string year = DateTime.Now.Year.ToString();
			version = "(c) 1996-" + year + " PriteZa GbmH";

			AppDomain.CurrentDomain.AssemblyResolve += ResolveLoadedAssembly;
		}

		static Assembly ResolveLoadedAssembly(object sender, ResolveEventArgs args)
		{
			string shortAssemblyName = args.Name.Split(',')[0];

			return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => shortAssemblyName == assembly.FullName.Split(',')[0]);
		}

		static string s_version;
		static string version
		{
			get
			{
				return s_version;
			}
			set
			{
				s_version = MakeStringFixedLength(value, ID_VERSION_LENGTH);
			}
		}

		/// <summary>
		/// Pads with spaces or truncates so every header line has exactly the given length, e.g.
		/// "Tiles" (5 characters) becomes "Tiles" followed by 31 spaces for length 36.
		/// </summary>
		static string MakeStringFixedLength(string s, int length)
		{
			int ss = s.Length;

			if (ss < length)
			{
				return s + new string(' ', length - ss);
			}
			else if (ss > length)
			{
				return s.Substring(0, length);
			}
			else
			{
				return s;
			}
		}

		/// <summary>
		/// Each header line is 36 characters plus CR LF, giving 38 bytes per line and 114 bytes for
		/// the three-line header.
		/// </summary>
		const int ID_VERSION_LENGTH = 36;
		static int FILE_HEADER_LENGTH { get { return ID_VERSION_LENGTH + 2; } }
		static int FILE_ID_LENGTH { get { return 3; } }

		static void WriteHeaderLine(Stream outStream, string line, byte[] bytes)
		{
			outStream.Write(ConvertToBytes(line, bytes), 0, bytes.Length);
		}

		/// <summary>
		/// Fills the shared buffer from index 0 and ends with CR LF. Strings must be at most 36
		/// characters to fit the 38-byte buffer, so callers pass fixed-length strings, which also
		/// overwrite every byte of the buffer reused across lines.
		/// </summary>
		static byte[] ConvertToBytes(string s, byte[] bytes)
		{
			int i = 0;
			foreach (char c in s)
			{
				if (c < 0x20 || c >= 0x80) // for safty I do allow only printable ascii chars
				{
					throw new ArgumentException("Unsupportet char " + c);
				}

				bytes[i++] = (byte)c;
			}

			// new line
			bytes[i++] = 0xd;
			bytes[i++] = 0xa;

			return bytes;
		}

		internal Serializer(SerializationContext context = null)
		{
			Context = context ?? new SerializationContext();
		}

		Stream os;

		void SetStream(Stream stream)
		{
			os = stream;
		}

		public void Close()
		{
			theStream.Close();
			os = null;
		}

		public void Flush()
		{
			theStream.Flush();
		}

		Stream theStream { get { return os; } }
		/// <summary>
		/// Reading stores the data version here, and ReadObjects passes this context to
		/// deserializing objects through the StreamingContext.
		/// </summary>
		public SerializationContext Context { get; private set; }
		Logger Logger { get { return Context.Logger; } }

		void WriteToFile(string filename, string identifier, params object[] objects)
		{
			bool success = false;
			string tmpFilename = filename + ".tmp";
			try
			{
				// Only full document saves delete a leftover ".tmp" first; other saves open it
				// directly with OpenWrite.
				if(identifier == "PriteZa Document" && File.Exists(tmpFilename))
					File.Delete(tmpFilename);

				SetStream(System.IO.File.OpenWrite(tmpFilename));
				try
				{
					Context = new SerializationContext();
					WriteFileHeader(identifier);
					WriteObjects(objects);
					Flush();
					success = true;
				}
				finally
				{
					Close();
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				ErrorManager.Report("Serializer::SaveToFile(..)", "Cannot save file.", ex, FrameworkStrings.CANT_WRITE_TO + "\n" + tmpFilename + "\n"
                    + FrameworkStrings.NO_PERMISSION_1 + "\n" + FrameworkStrings.NO_PERMISSION_2 + "\n");
				throw new UnauthorizedAccessException("Cannot access the file", ex);
			}

			if (success)
			{
				try
				{
					// For full document saves the first object of the new ".tmp" file is loaded
					// back, so an unreadable file throws before it replaces the existing one.
					if (identifier == "PriteZa Document" && objects.Count() >= 2 && objects[0] is CustomerInfo) //Normal save, no autosave
					{
						//Test: If file is not damaged ==> no exception happend
						CustomerInfo ci = (CustomerInfo)LoadOneOject(tmpFilename);

						if (ci == null)
							throw new FileLoadException(FrameworkStrings.PROJECT_FILE_IS_DAMAGED);
					}

					if (File.Exists(filename))
					{
						File.Delete(filename);
					}

					File.Move(tmpFilename, filename);
				}
				catch (UnauthorizedAccessException ex)
				{
					ErrorManager.Report("Serializer::SaveToFile(..)", "Cannot save file.", ex,
                        FrameworkStrings.CANT_WRITE_TO + "\n" + filename + "\n"
                        + FrameworkStrings.NO_PERMISSION_1 + "\n" + FrameworkStrings.NO_PERMISSION_2 + "\n");
					throw new UnauthorizedAccessException("Cannot access the file", ex);
				}
			}
		}

		static void SaveToFile(string filename, string identifier, params object[] objects)
		{
			Serializer ser = new Serializer();

			ser.WriteToFile(filename, identifier, objects);
		}

		void WriteObjects(params object[] objects)
		{
			BinaryFormatter formatter = new BinaryFormatter();

			formatter.Context = new StreamingContext(StreamingContextStates.Persistence);

			foreach (object obj in objects)
			{
				formatter.Serialize(theStream, obj);
			}
		}

		/// <summary>
		/// Reads index + 1 objects and returns the last one, e.g. index 0 reads just the first
		/// object. A file holding fewer objects makes the indexer throw.
		/// </summary>
		static object LoadOneOject(string filename, int index = 0)
		{
			return LoadObjectsFromFile(filename, index + 1)[index];
		}

		ArrayList LoadObjects(string filename, int maxObjectCount = int.MaxValue)
		{
			return LoadObjects(filename, maxObjectCount, true);
		}

		ArrayList LoadObjects(string filename, int maxObjectCount, bool autoClose)
		{
			SetStream(File.OpenRead(filename));
			try
			{
				try
				{
					// A version line with no space makes Substring get -1 and throw
					// ArgumentOutOfRangeException, an ArgumentException. The file is then read
					// from byte 0 as headerless object data.
					ReadFileHeader();
				}
				catch (ArgumentException)
				{
					// in this case there is no id
					theStream.Seek(0, SeekOrigin.Begin);
				}

				return ReadObjects(maxObjectCount);
			}
			finally
			{
				if (autoClose)
				{
					Close();
				}
			}
		}

		public Version ReadDocumentVersion(string fileName)
		{
			SetStream(File.OpenRead(fileName));
			try
			{
				ReadFileHeader();
				return Context.DataVersion;
			}
			finally
			{
				Close();
			}
		}

		static ArrayList LoadObjectsFromFile(string filename, int maxObjectCount = int.MaxValue)
		{
			Serializer ser = new Serializer();

			return ser.LoadObjects(filename, maxObjectCount);
		}

		/// <summary>
		/// Deserializes objects until the stream ends or maxObjectCount is reached, with a binder
		/// controlling which types may be loaded.
		/// </summary>
		ArrayList ReadObjects(int maxObjectCount)
		{
			var formatter = new BinaryFormatter();

			formatter.Context = new StreamingContext(StreamingContextStates.File, Context);
			formatter.Binder = new DocumentSerializationBinder();

			ArrayList objects = new ArrayList();

			while (theStream.Position < theStream.Length && objects.Count < maxObjectCount)
			{
				try
				{
					object obj = formatter.Deserialize(theStream);

					objects.Add(obj);
				}
				catch (SerializationBinderException e)
				{
					ErrorManager.Report("Serializer::ReadObjects", "Cannot read object (White LIST)", e);

					// Rejections by the binder are reported and stop the whole load.
					throw e;
				}
				catch (Exception)
				{
					//Do not crash, continue to load the file
					objects.Add(new object());
				}
			}
			return objects;
		}

		/// <summary>
		/// Writes the identifier line, the version line and the fixed third line, in the order
		/// ReadFileHeader expects.
		/// </summary>
		void WriteFileHeader(string identifier)
		{
			byte[] bytes = new byte[FILE_HEADER_LENGTH];
			WriteHeaderLine(theStream, MakeStringFixedLength(identifier, ID_VERSION_LENGTH), bytes);

			WriteHeaderLine(theStream, GetVersionLine(), bytes);

			WriteHeaderLine(theStream, version, bytes);
		}

		/// <summary>
		/// Produces the data version with four parts, a space, and the build time in invariant
		/// culture, padded or cut to 36 characters.
		/// </summary>
		public string GetVersionLine()
		{
			return MakeStringFixedLength(SerializationContext.SupportedDataVersion.ToString(4) + " " + SerializationContext.BuildTime.ToString(CultureInfo.InvariantCulture), ID_VERSION_LENGTH);
		}

		/// <summary>
		/// Reads a full 38-byte line and maps each of the first 36 bytes to one char, dropping the
		/// CR LF.
		/// </summary>
		string ReadLine()
		{
			byte[] bytes = new byte[FILE_HEADER_LENGTH];
			theStream.Read(bytes, 0, FILE_HEADER_LENGTH);

			char[] cs = new char[ID_VERSION_LENGTH];
			for (int i = 0; i < ID_VERSION_LENGTH; i++)
			{
				cs[i] = (char)bytes[i];
			}

			return new string(cs);
		}

		void ReadHeaderLine()
		{
			theStream.Seek(FILE_HEADER_LENGTH, SeekOrigin.Current);
		}

		/// <summary>
		/// Skips the identifier line, parses the text before the first space of the version line as
		/// the data version, and skips the third line, leaving the stream at the first object.
		/// </summary>
		void ReadFileHeader()
		{
			ReadHeaderLine();
			string versionLine = ReadLine();

			int idx = versionLine.IndexOf(' ');
			Context.SetDataVersion(versionLine.Substring(0, idx));

			ReadHeaderLine();
		}

		/// <summary>
		/// Detaches a group from its room for separate handling. It saves the group's own parent in
		/// the static field that AddObjectToRoom later restores and clears, so the two calls must
		/// be paired in that order. It returns each member whose connector's parent lies outside
		/// the group's subtree, with that connector, after clearing it.
		/// </summary>
		static List<Tuple<RoomElement, AbstractConnector>> DisconectMuralsFromGroup(GroupObject obj)
		{
			Priteza.Datamodel.Architect.Room room = obj.Room;
			// A group with no room is left untouched, and null is returned rather than an empty
			// list.
			if (room == null)
			{
				return null;
			}

			//Das Element kann in einer Gruppe einer Gruppe sein, deshalb muss der richtige Parent gepeichert werden
			parent = null;
			if (obj.Group != null)
			{
				parent = obj.Group;
			}

			MoveObjectToRoom(room, obj);
			List<RoomElement> childrenWithSubgroups = obj.GetAllSubgroupsChildren();

			var mcs = new List<Tuple<RoomElement, AbstractConnector>>();

			foreach (RoomElement element in childrenWithSubgroups)
			{
				if (element.Connector != null && element.Connector.Parent != null && !childrenWithSubgroups.Contains(element.Connector.Parent))
				{
					mcs.Add(new Tuple<RoomElement, AbstractConnector>(element, element.Connector));
					element.Connector = null;
				}
			}

			obj.DisconectSurfaces();

			return mcs;
		}

		/// <summary>
		/// Removes the group from the room's group list and each mural or room object child from
		/// the room's own lists, reparenting them to the group. Nested groups are handled
		/// recursively.
		/// </summary>
		static void MoveObjectToRoom(Priteza.Datamodel.Architect.Room room, GroupObject obj)
		{
			room.GroupObjects.Remove(obj);
			for (int i = 0; i < obj.Children.Count; i++)
			{
				AbstractChild el = obj.Children[0];
				Mural mu = el as Mural;
				if (mu != null)
				{
					room.Murals.Remove(mu);
					mu.SetParent(obj);
				}
				else
				{
					RoomObject ro = el as RoomObject;
					if (ro != null)
					{
						room.RoomObjects.Remove(ro);
						ro.SetParent(obj);
					}
					else
					{
						GroupObject gr = el as GroupObject;
						if (gr != null)
						{
							MoveObjectToRoom(room, gr);
							gr.SetParent(obj);
						}
					}
				}
			}
		}

		/// <summary>
		/// Shared between DisconectMuralsFromGroup and AddObjectToRoom; it holds a value only
		/// between those two calls.
		/// </summary>
		static GroupObject parent = null;

		/// <summary>
		/// Re-adds the group to the room, restores the saved parent, marks the group and its
		/// children as created, refreshes the location and clears the shared parent.
		/// </summary>
		static void AddObjectToRoom(GroupObject obj, Priteza.Datamodel.Architect.Room room)
		{
			if (room == null)
			{
				return;
			}

			room.GroupObjects.Add(obj);

			if (parent != null)
				obj.SetParent(parent); //Das Element kann in einer Gruppe einer Gruppe sein, deshalb muss der richtige Parent gesetzt werden

			ChangeManager.Invalidate(obj, ChangeAspect.Create);

			foreach (AbstractChild child in obj.Children)
			{
				ChangeManager.Invalidate((RoomElement)child, ChangeAspect.Create);
			}

			obj.SetupLocation(true);

			parent = null;
		}

		internal class DongleCheck
		{
			private static Random random = new Random();
			static bool dongleBlocked = false;

			/// <summary>
			/// Returns false for good once dongleBlocked is set. If another thread holds the dongle
			/// lock it returns true without waiting; otherwise it verifies on about one call in
			/// checkFrequency, e.g. one in 10 for 10.
			/// </summary>
			public static bool CheckDongle(int checkFrequency)
			{
				if (dongleBlocked)
				{
					return false;
				}

				if (!System.Threading.Monitor.TryEnter(DonglePacket.Locker))
				{
					return true;
				}

				try
				{
					if (random.Next(checkFrequency) == 0)
					{
						return VerifyDongle();
					}
					else
					{
						return true;
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(DonglePacket.Locker);
				}
			}

			public static bool VerifyDongle()
			{
				return true;
			}

			internal class SoftwareDongleCheck
			{
				static object locker = new Object();
				static Random random = new Random();
				static bool dongleCheckResult = true;

				/// <summary>
				/// Starts a background check on about one call in checkFrequency, returning the
				/// last known result. After a failed result, every call starts a check and waits
				/// one second so the thread can update the flag before it is returned.
				/// </summary>
				public static bool CheckSoftwareDongle(int checkFrequency)
				{
					try
					{
						if (random.Next(checkFrequency) == 0)
						{
							StartCheckThread();
							return dongleCheckResult;
						}
						if (!dongleCheckResult)
						{
							StartCheckThread();
							Thread.Sleep(1000);
						}

						return dongleCheckResult;
					}
					catch
					{
						return dongleCheckResult;
					}
				}

				private static void StartCheckThread()
				{
					// The lock only keeps two threads from starting a check at the same moment; it
					// does not wait for a running check to end.
					if (!System.Threading.Monitor.TryEnter(locker))
					{
						return;
					}
					try
					{
						new Thread(RunSoftwareDongleCheck) { IsBackground = true }.Start();
					}
					finally
					{
						System.Threading.Monitor.Exit(locker);
					}
				}

				private static void RunSoftwareDongleCheck()
				{
					var result = Get.OperationManager.Execute("void PritezaClient::CheckSoftwareDongle()");
					// A null result from the operation counts as success.
					dongleCheckResult = result == null;
				}
			}
		}

	}
}
