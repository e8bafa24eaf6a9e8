/*
 * Keeps the user's selection baskets of sanitary objects, groups, tiles and textures, and stores
 * each basket on disk under its own folder. Each added item is written as a binary-serialized
 * object file next to a PNG thumbnail. The item's texture files are copied into a subfolder, and
 * the item's texture sources are repointed at those copies before it is serialized. Adding,
 * removing, renaming or clearing items saves the basket's item list and then raises
 * OnContentExternalyChanged. At startup LoadFromFile migrates older single-file formats into
 * per-folder files and then scans the basket folders. Document loading converts an old project
 * basket into the new format.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.Serialization;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Document;
using Priteza.Framework.Settings;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.UI;
using Priteza.Framework.Util.Countertop;
using Priteza.Datamodel.Tiles.Tiling.Materials;
using System.Security.Principal;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.Document
{
	/// <summary>
	/// Disk layout for a user basket is &lt;root&gt;\&lt;FolderName&gt;\ with Sanitary, Groups,
	/// Tiles and Textures subfolders, plus BasketItems.data for the item list. A project basket
	/// lives under the document's Data\Basket folder without a basket folder level.
	/// </summary>
	public class SelectionBasketManager
	{
		/// <summary>
		/// Created eagerly on first use of the class, so the constructor's event subscriptions need
		/// Get.DocumentManager and Get.UIManager to exist by then.
		/// </summary>
		private static readonly SelectionBasketManager m_Instance = new SelectionBasketManager();
		/// <summary>
		/// Null until set or until ActiveBasket first finds a document with a project basket.
		/// </summary>
		private Priteza.Datamodel.Document.Basket.SelectionBasketItems m_ActiveBasket;
		/// <summary>
		/// Legacy single file holding a list of old-format basket data; read only by
		/// LoadOldDataFromFile for migration.
		/// </summary>
		private const string c_MasterBasketFileName = "Basket.data";
		/// <summary>
		/// Used in two ways: as the combined list file directly in the master folder (older layout)
		/// and as the per-basket item file inside each basket folder.
		/// </summary>
		private const string c_MasterBasketItemsFileName = "BasketItems.data";
		/// <summary>
		/// The combined list file is renamed to this after SeparateBasketFiles has split it. Its
		/// presence also stops the legacy Basket.data conversion from running again.
		/// </summary>
		private const string c_MasterBasketItemsOldFileName = "BasketItems_old.data";
		/// <summary>
		/// User baskets from the master and per-user folders. LoadFromFile replaces the list
		/// entirely. Baskets hands out this same list, so CreateNewBasket and DeleteBasket change
		/// it in place.
		/// </summary>
		private List<Priteza.Datamodel.Document.Basket.SelectionBasketItems> m_Baskets = new List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>();
		/// <summary>
		/// Default QR basket object. It is not part of m_Baskets unless added elsewhere.
		/// DeleteQrBasket falls back to it when no basket in the list is flagged as a QR basket.
		/// </summary>
		private Priteza.Datamodel.Document.Basket.SelectionBasketItems m_QrBasket = new Priteza.Datamodel.Document.Basket.SelectionBasketItems("QR Basket", "PritezaQRBasket", false, true);
		/// <summary>
		/// Read-only standard baskets loaded from StandardBasketItems.data. SaveBasketes never
		/// writes them back.
		/// </summary>
		private List<Priteza.Datamodel.Document.Basket.SelectionBasketItems> m_StandardBaskets = new List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>();
		/// <summary>
		/// Baskets found directly in the master folder. GetBasketPath(basket) checks membership
		/// here to choose between the master root and the per-user root.
		/// </summary>
		private List<Priteza.Datamodel.Document.Basket.SelectionBasketItems> m_StandardBasketsInPritezaFolder = new List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>();
		public event EventHandler OnContentExternalyChanged;
		public event OnBasketAddedHandler OnBasketAddedExternaly;
		public delegate void OnBasketAddedHandler(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketData);

		/// <summary>
		/// Subscribes to document loading, to convert old project baskets, and to system close, to
		/// remove the QR basket folder.
		/// </summary>
		private SelectionBasketManager()
		{
			Get.DocumentManager.OnDocumentLoaded += DocumentManager_OnDocumentLoaded;
			Get.UIManager.SystemClosedEvent += UIManager_SystemClosedEvent;
		}

		/// <summary>
		/// Deletes the QR basket's folder on shutdown, so its contents do not survive the session.
		/// </summary>
		private void UIManager_SystemClosedEvent()
		{
			DeleteQrBasket();
		}

		public static SelectionBasketManager Instance
		{
			get { return m_Instance; }
		}

		public List<Priteza.Datamodel.Document.Basket.SelectionBasketItems> Baskets
		{
			get { return m_Baskets; }
		}

		public Priteza.Datamodel.Document.Basket.SelectionBasketItems QrBasket
		{
			get { return m_QrBasket; }
		}

		public IList<Priteza.Datamodel.Document.Basket.SelectionBasketItems> StandardBaskets
		{
			// Read-only wrapper over the live list, so callers see later reloads of its contents
			// but cannot change it.
			get { return m_StandardBaskets.AsReadOnly(); }
		}

		/// <summary>
		/// Builds a new read-only snapshot on every call, user baskets first, then standard
		/// baskets.
		/// </summary>
		public IList<Priteza.Datamodel.Document.Basket.SelectionBasketItems> AllBaskets
		{
			get
			{
				var result = new List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>();
				result.AddRange(m_Baskets);
				result.AddRange(m_StandardBaskets);
				return result.AsReadOnly();
			}
		}

		public Priteza.Datamodel.Document.Basket.SelectionBasketItems ActiveBasket
		{
			// Falls back to the current document's project basket when nothing is set. Setting
			// null therefore makes the next read return the project basket again, if a document is
			// open.
			get
			{
				if (m_ActiveBasket == null && Get.Document != null &&
					Get.Document.ProjectSelectionBasketItems != null)
				{
					m_ActiveBasket = Get.Document.ProjectSelectionBasketItems;
				}
				return m_ActiveBasket;
			}
			set { m_ActiveBasket = value; }
		}

		/// <summary>
		/// Only the display name changes; FolderName and the folder on disk stay as they are. The
		/// event call also saves this basket.
		/// </summary>
		public void RenameBasket(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, string name)
		{
			basketItems.SetName(name);
			InvokeOnContentExternalyChangedEvent(basketItems);
		}

		/// <summary>
		/// Exact, case-sensitive comparison over user and standard baskets alike.
		/// </summary>
		public bool HasBasketWithName(string name)
		{
			foreach (var basket in AllBaskets)
			{
				if (basket.Name == name)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Copies only objects and groups that are not members of a group, so grouped members
		/// travel with their group. Sanitary copies are added with preview generation requested.
		/// When there is no active basket, the copies are built and then discarded.
		/// </summary>
		public void AddAllObjectsTobasket()
		{
			using (new WaitCursor())
			{
				var sanitaryObjectCopies = new List<RoomObject>();

				foreach (var obj in Get.CurRoom.RoomObjects)
				{
					if (obj != null && obj.Group == null)
					{
						sanitaryObjectCopies.Add((RoomObject)obj.DeepClone());
					}
				}

				var originalPuzzles = new GroupObjectCollection(Get.CurRoom.GroupObjects);
				var puzzleCopies = new GroupObjectCollection();

				foreach (var puzzle in originalPuzzles)
				{
					if (puzzle != null && puzzle.Group == null)
					{
						puzzleCopies.Add(Copier.Copy(puzzle));
					}
				}

				if (Instance.ActiveBasket != null)
				{
					Instance.AddItem(Instance.ActiveBasket, sanitaryObjectCopies, true);
					Instance.AddItem(Instance.ActiveBasket, puzzleCopies);
				}
			}
		}

		private string GetBasketPath()
		{
			// A non-empty override path from settings replaces the user data path as the root for
			// all baskets.
			if (!string.IsNullOrEmpty(Get.PritezaSettings.OverridedBasketPath))
			{
				return Get.PritezaSettings.OverridedBasketPath;
			}

			return Get.PritezaSettings.UserDataPath;
		}

		private string GetMasterBasketPath()
		{
			return Path.Combine(GetBasketPath(), "Basket");
		}

		/// <summary>
		/// With separate baskets per Windows user, the path becomes
		/// &lt;root&gt;\Basket\Custom\&lt;user&gt;. Otherwise it is the shared master folder.
		/// </summary>
		public string GetCurrentWindowsUserBasketPath()
		{
			if (!AllUsersDataPaths.SeparateBasketsForWindowsUsers)
			{
				return GetMasterBasketPath();
			}

			string currentUserName = WindowsIdentity.GetCurrent().Name;
			if (currentUserName.Contains("\\"))
			{
				int firstBackSlashIndex = currentUserName.IndexOf("\\");
				currentUserName = currentUserName.Substring(firstBackSlashIndex + 1);
			}

			return Path.Combine(GetBasketPath(), "Basket", "Custom", currentUserName);
		}


		/// <summary>
		/// The document argument only matters for project baskets; ExistItem passes one explicitly,
		/// all other callers use Get.Document.
		/// </summary>
		private string GetBasketItemPath(Priteza.Datamodel.Document.Basket.SelectionBasketItems itemToAdd, Priteza.Datamodel.Document.Document document = null)
		{
			if (document == null)
			{
				document = Get.Document;
			}

			var fileDir = Path.Combine(GetBasketPath(itemToAdd), itemToAdd.FolderName);
			if (itemToAdd.ProjectBasket)
			{
				fileDir = Path.Combine(document.FolderPath, "Data", "Basket");
			}

			fileDir = IOUtils.FixPathEmptySpace(fileDir);

			return fileDir;
		}

		/// <summary>
		/// Matches FolderName case-insensitively and searches only user baskets, not standard ones.
		/// Null or empty input returns null without searching.
		/// </summary>
		public Priteza.Datamodel.Document.Basket.SelectionBasketItems GetBasketByFolder(string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				return null;
			}
			foreach (var basket in Baskets)
			{
				if (basket.FolderName.ToLowerInvariant() == folderName.ToLowerInvariant())
				{
					return basket;
				}
			}
			return null;
		}

		#region Add item

		#region Sanitary
		/// <summary>
		/// Adds a single sanitary object. The event is optional so callers can batch several adds
		/// and save once.
		/// </summary>
		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, RoomObject roomObject, bool generatePreview = false, bool invokeChangedEvent = true, string variationId = "")
		{
			AddSanitaryItem(destinationBasketItems, roomObject, generatePreview, null, variationId);

			if (invokeChangedEvent)
			{
				InvokeOnContentExternalyChangedEvent(destinationBasketItems);
			}
		}

		/// <summary>
		/// Same as the overload above, but the caller supplies the thumbnail, so no preview is
		/// rendered or copied.
		/// </summary>
		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, RoomObject roomObject, Image preview, bool invokeChangedEvent = true, string variationId = "")
		{
			AddSanitaryItem(destinationBasketItems, roomObject, false, preview, variationId);

			if (invokeChangedEvent)
			{
				InvokeOnContentExternalyChangedEvent(destinationBasketItems);
			}
		}

		/// <summary>
		/// Adds each object and then saves and raises the event once for the whole batch.
		/// </summary>
		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, List<RoomObject> roomObjects, bool generatePreview = false)
		{
			foreach (var roomObject in roomObjects)
			{
				AddSanitaryItem(destinationBasketItems, roomObject, generatePreview);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		/// <summary>
		/// Identity is brand ID, object ID and variation ID. Objects without a SanitaryObject never
		/// match, so custom objects are always treated as new.
		/// </summary>
		public bool ContainSanitary(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, RoomObject roomObject, string variationID = "")
		{
			foreach (var sanitaryBasketItem in destinationBasketItems.Sanitary)
			{
				if (roomObject.SanitaryObject != null &&
					sanitaryBasketItem.BrandID == roomObject.SanitaryObject.BrandID &&
					sanitaryBasketItem.VariationID == variationID &&
					sanitaryBasketItem.ObjectID == roomObject.SanitaryObject.ObjectID)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Duplicates and null objects are skipped silently. The thumbnail is written first, then
		/// texture files are copied and repointed, then the object is serialized to
		/// &lt;basket&gt;\Sanitary\&lt;fileName&gt;.sbas. The entry is added to the basket only
		/// after that write succeeds.
		/// </summary>
		private void AddSanitaryItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, RoomObject roomObject, bool generatePreview, Image preview = null, string variationId = "")
		{
			if (roomObject == null)
			{
				return;
			}

			if (ContainSanitary(basketItems, roomObject, variationId))
			{
				return;
			}

			// Catalog objects get a stable name from the trimmed brand ID plus the object ID with
			// prohibited characters removed. Custom objects get a random GUID name.
			var fileName = Guid.NewGuid().ToString();
			if (roomObject.SanitaryObject != null)
			{
				fileName = roomObject.SanitaryObject.BrandID.Trim() + IOUtils.RemoveProhibitedChars(roomObject.SanitaryObject.ObjectID);
			}

			SanitaryBasketItem item;

			if (roomObject.SanitaryObject != null)
			{
				var description = roomObject.SanitaryObject.DescriptionExtended;
				// When the current user settings' customer check returns true, the description
				// shown is the object name, falling back to the order number, instead of the
				// extended description.
				if (Get.PritezaSettings.CurrentUserSettings != null && Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
				{
					description = roomObject.SanitaryObject.Name;
					if (string.IsNullOrEmpty(description))
					{
						description = roomObject.SanitaryObject.OrderNumber;
					}
				}

				item = new SanitaryBasketItem(roomObject.SanitaryObject.BrandID, roomObject.SanitaryObject.ObjectID, description, fileName, roomObject.SanitaryObject.GlobalUniqueObjectID, roomObject.SanitaryObject.DatabaseType, variationId);
			}
			else
			{
				// Custom objects without an order number get a random 8-character uppercase one,
				// written back onto the passed object. The generated file name doubles as brand,
				// object and unique ID.
				if(string.IsNullOrEmpty(roomObject.OrderNumber))
				{
					roomObject.OrderNumber = Guid.NewGuid().ToString().Substring(0, 8).ToUpperInvariant();
				}
				item = new SanitaryBasketItem(fileName, fileName, roomObject.OrderNumber, fileName, fileName, SanitaryDatabaseTypes.IDM, variationId);
			}


			var fileDir = GetBasketItemPath(basketItems);
			fileDir = Path.Combine(fileDir, "Sanitary");

			var fileName3d = Path.Combine(fileDir, fileName + ".sbas");

			// When the sanitary database still knows this IDM object, a clean clone from the
			// database replaces the passed object. The clone has empty variation properties and
			// keeps only the original left/right handing. Preview generation is then turned off,
			// so the catalog thumbnail is copied instead of rendered.
			IDMLeftRightHandingTypes leftRightHandingType = IDMLeftRightHandingTypes.None;
			var idmObjectData = roomObject.SanitaryObject?.GetIDMObjectData();
			if (idmObjectData != null)
			{
				leftRightHandingType = idmObjectData.IDMObject.LeftRightHandingType;
				var idmObjectDataFromObjectId = SanitaryDatabaseManager.Instance.GetIDMObject(idmObjectData.BrandID, idmObjectData.ObjectID) as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData;
				if (idmObjectDataFromObjectId != null)
				{
					generatePreview = false;
					idmObjectDataFromObjectId = (Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData)idmObjectDataFromObjectId.Clone();
					idmObjectDataFromObjectId.IDMObject.SetVariarionProperties(new IDMVariationProperties(new Dictionary<string, string>()));
					idmObjectDataFromObjectId.IDMObject.LeftRightHandingType = leftRightHandingType;
					roomObject = new RoomObject(idmObjectDataFromObjectId, true);
				}
			}

			try
			{
				if (!Directory.Exists(fileDir))
				{
					Directory.CreateDirectory(fileDir);
				}

				var thumbFileName = Path.Combine(fileDir, fileName + ".png");

				// Thumbnail source order: the supplied preview, then the existing catalog
				// thumbnail file when no preview was requested, otherwise a render of a clone of
				// the 3D object.
				if (preview != null)
				{
					ImageUtil.SaveEncodedVsPng(preview, thumbFileName);
				}
				else if (roomObject.SanitaryObject != null && !generatePreview && File.Exists(roomObject.SanitaryObject.ThumbnailFileName))
				{
					File.Copy(roomObject.SanitaryObject.ThumbnailFileName, thumbFileName, true);
				}
				else
				{
					var cloned3DObject = roomObject.Object3D.Clone();
					var generatedImage = (Image)Get.OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", cloned3DObject);
					if (generatedImage != null)
						ImageUtil.SaveEncodedVsPng(generatedImage, thumbFileName);
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionBasketManager::AddSanitaryItem", ex);
			}

			// Must run before serialization: it rewrites the object's texture sources to point at
			// copies under Sanitary\<fileName>, and those rewritten paths are what gets saved.
			AddFilesFromItemToBasket(item, roomObject, basketItems);

			if (roomObject.SanitaryObject != null)
			{
				// Reloads from the database when no static geometry is cached. The IDM data read
				// afterwards is reset again to empty variation properties and the remembered
				// handing.
				if (roomObject.SanitaryObject.GetCachedSataticGeometry() == null)
				{
					roomObject.ReloadSanitaryObjectFromDatabase();
				}

				var idmObjectDataAfterRefreshingByDocument = roomObject.SanitaryObject?.GetIDMObjectData();
				if (idmObjectDataAfterRefreshingByDocument != null)
				{
					idmObjectDataAfterRefreshingByDocument.IDMObject.SetVariarionProperties(new IDMVariationProperties(new Dictionary<string, string>()));
					idmObjectDataAfterRefreshingByDocument.IDMObject.LeftRightHandingType = leftRightHandingType;
				}
			}

			// FileMode.Create overwrites an existing file. Serialization errors are not caught
			// here and propagate before the basket entry is added.
			using (var stream = new FileStream(fileName3d, FileMode.Create))
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Serialize(stream, roomObject);
			}

			basketItems.Add(item);
		}

		/// <summary>
		/// Returns null when the .sbas file is missing or fails to deserialize with a
		/// SerializationException. Other exceptions propagate. The stream is closed in every case.
		/// </summary>
		public RoomObject GetSanitary(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, SanitaryBasketItem sanitaryBasketItem)
		{
			var fileName = sanitaryBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Sanitary");

			var fileName3d = Path.Combine(fileDir, fileName + ".sbas");
			if (!File.Exists(fileName3d))
			{
				return null;
			}

			RoomObject roomObject = null;

			var stream = new FileStream(fileName3d, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// The binder maps stored type names to current types when reading older files.
				objBinFormatter.Binder = new DocumentSerializationBinder();
				roomObject = (RoomObject)objBinFormatter.Deserialize(stream);
			}
			catch (SerializationException serializationException)
			{
				ErrorManager.Report("SelectionBasketManager::GetSanitary", serializationException);
			}
			finally
			{
				stream.Close();
			}

			return roomObject;
		}
		#endregion

		#region Group
		/// <summary>
		/// Adds one group and saves the basket with the event.
		/// </summary>
		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, GroupObject groupObject)
		{
			AddGroupItem(destinationBasketItems, groupObject);

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, GroupObjectCollection groupObjects)
		{
			foreach (var groupObject in groupObjects)
			{
				AddGroupItem(destinationBasketItems, groupObject);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		/// <summary>
		/// A group is a duplicate only when its details equal a stored entry's details and both its
		/// name and thumbnail file name are non-empty. Groups lacking either are always added
		/// again.
		/// </summary>
		private void AddGroupItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, GroupObject groupObject)
		{
			foreach (var basketItem in basketItems.Groups)
			{
				if (basketItem.CustomMuralDetails.Equals(groupObject.Details) && !string.IsNullOrEmpty(groupObject.Details.Name) && !string.IsNullOrEmpty(groupObject.Details.ThumbnailFileName))
					return;
			}

			// The file name comes from the group's thumbnail name, or 8 random uppercase
			// characters. An existing .gbas file forces the next free name from FileNameGenerator,
			// and the item name follows the changed file.
			var itemName = Path.GetFileNameWithoutExtension(groupObject.Details.ThumbnailFileName);
			if (string.IsNullOrEmpty(itemName))
			{
				itemName = Guid.NewGuid().ToString().Substring(0, 8).ToUpper();
			}


			var fileDir = GetBasketItemPath(basketItems);
			fileDir = Path.Combine(fileDir, "Groups");
			var filePath = Path.Combine(fileDir, itemName + ".gbas");
			filePath = IOUtils.FixPathEmptySpace(filePath);
			if (File.Exists(filePath))
			{
				filePath = FileNameGenerator.GenerateNextFileName(filePath);
				itemName = Path.GetFileNameWithoutExtension(filePath);
			}

			// Display name falls back from the details name to the group name, then to the
			// localized group label plus the group ID.
			string groupName = groupObject.Details.Name;
			if (string.IsNullOrEmpty(groupName))
			{
				groupName = groupObject.Name;
			}

			if (string.IsNullOrEmpty(groupName))
			{
				groupName = $"{FrameworkStrings.GROUP_OBJECT} {groupObject.ID}";
			}

			var item = new GroupBasketItem(groupObject.Details, groupName, itemName);

			try
			{
				if (!Directory.Exists(fileDir))
				{
					Directory.CreateDirectory(fileDir);
				}
				// Copies the thumbnail from the custom murals folder and clears its read-only flag
				// so it can later be deleted. Without that file, a thumbnail is rendered from a
				// deep clone of the group.
				string path = Get.PritezaSettings.CustomMuralsPath;
				var muralThumb = Path.Combine(path, groupObject.Details.ThumbnailFileName);
				var thumbFileName = Path.Combine(fileDir, itemName + ".png");

				if (File.Exists(muralThumb))
				{
					File.Copy(muralThumb, thumbFileName, true);
					File.SetAttributes(thumbFileName, File.GetAttributes(thumbFileName) & ~FileAttributes.ReadOnly);
				}
				else
				{
					var cloned3DGroup = (GroupObject)groupObject.DeepClone();
					var image = (Image)Get.OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", cloned3DGroup);
					if (image != null)
						ImageUtil.SaveEncodedVsPng(image, thumbFileName);
				}
			}
			catch (System.UnauthorizedAccessException applicationException)
			{
				ErrorManager.Report("SelectionBasketManager::GetGroupObject", applicationException);
				return;
			}
			catch (System.IO.IOException ioException)
			{
				ErrorManager.Report("SelectionBasketManager::GetGroupObject", ioException);
				return;
			}

			// Texture copy IO errors are reported but the group is still serialized and added.
			try
			{
				AddFilesFromItemToBasket(item, groupObject, basketItems);
			}
			catch (System.IO.IOException ioException)
			{
				ErrorManager.Report("SelectionBasketManager::GetGroupObject", ioException);
			}

			using (var stream = new FileStream(filePath, FileMode.Create))
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Serialize(stream, groupObject);
			}

			basketItems.Add(item);
		}

		/// <summary>
		/// Null for a missing file or a SerializationException. After reading, the helper refreshes
		/// the room elements' GUID IDs, so repeated loads of the same basket item do not share IDs.
		/// </summary>
		public GroupObject GetGroupObject(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, GroupBasketItem groupBasketItem)
		{
			var fileName = groupBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Groups");

			var fileName3d = Path.Combine(fileDir, fileName + ".gbas");
			if (!File.Exists(fileName3d))
			{
				return null;
			}

			GroupObject groupObject = null;

			var stream = new FileStream(fileName3d, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Binder = new DocumentSerializationBinder();
				groupObject = (GroupObject)objBinFormatter.Deserialize(stream);
				CountertopMuralHelper.UpdateRoomElementsGuidId(groupObject);
			}
			catch (SerializationException serializationException)
			{
				ErrorManager.Report("SelectionBasketManager::GetGroupObject", serializationException);
			}
			finally
			{
				stream.Close();
			}

			return groupObject;
		}
		#endregion

		#region Tile
		/// <summary>
		/// The tile is cloned first because adding rewrites its texture sources, basket image file
		/// name and location. The caller's tile stays untouched.
		/// </summary>
		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, Tile tile, bool invokeChangedEvent = true)
		{
			AddTileItem(destinationBasketItems, tile.Clone(), false);

			if (invokeChangedEvent)
			{
				InvokeOnContentExternalyChangedEvent(destinationBasketItems);
			}
		}

		/// <summary>
		/// With ignoreWrong, tiles whose default material has no readable diffuse stream are
		/// skipped instead of added without a thumbnail.
		/// </summary>
		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, TileCollection tiles, bool ignoreWrong = false)
		{
			foreach (var tile in tiles)
			{
				AddTileItem(destinationBasketItems, tile.Clone(), ignoreWrong);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		/// <summary>
		/// Duplicates are detected by TileID only. The item name keeps the image file's extension,
		/// e.g. ImageFileName "x\a.jpg" gives item "a.jpg" and file "a.jpg.tlbas".
		/// </summary>
		private void AddTileItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, Tile tile, bool ignoreWrong = false)
		{
			foreach (var basketItem in basketItems.Tiles)
			{
				if (basketItem.TileID == tile.TileID)
				{
					return;
				}
			}

			var itemName = Path.GetFileName(tile.ImageFileName);

			var fileDir = GetBasketItemPath(basketItems);
			fileDir = Path.Combine(fileDir, "Tiles");

			var fileName3d = Path.Combine(fileDir, itemName + ".tlbas");
			if (File.Exists(fileName3d))
			{
				fileName3d = FileNameGenerator.GenerateNextFileName(fileName3d);
				itemName = Path.GetFileNameWithoutExtension(fileName3d);
			}

			var item = new TileBasketItem(tile.TileID, tile.OrderNumber, itemName);

			// The default material supplies the diffuse map for the thumbnail and the files to
			// copy. The random material set may add further materials for multi-image tiles.
			var mat = Get.MaterialsManager.CreateDefaultMaterialForTile(tile);
			var ranomizeMats = new RandomTileMaterialsSet(mat, tile);
			
			var thumbFileName = Path.Combine(fileDir, itemName + ".png");

			try
			{
				if (!Directory.Exists(fileDir))
				{
					Directory.CreateDirectory(fileDir);
				}


				// The thumbnail is the diffuse image fitted to 256x256. DecodeStream may return an
				// unpacked copy, which is disposed afterwards; the original stream is not disposed
				// here.
				if (mat.DiffuseMap != null)
				{
					var diffuseStream = mat.DiffuseMap.GetStream();
					if (diffuseStream != null)
					{
						var unpackedStream = ImageUtil.DecodeStream(diffuseStream);
						var unpacked = unpackedStream != null;
						if (unpackedStream == null)
							unpackedStream = diffuseStream;

						try
						{
							using (var image = ImageUtil.ReadImageFromStream(unpackedStream, true))
							using (var fittedImage = ImageUtil.FitImageToScale(image, new Size(256, 256)))
							{
								ImageUtil.SaveEncodedVsPng(fittedImage, thumbFileName);
							}
						}
						finally
						{
							if (unpacked)
								unpackedStream.Dispose();
						}
					}
					else if (ignoreWrong)
						return;
				}
				else if (ignoreWrong)
					return;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionBasketManager::AddTileItem", ex);
				return;
			}

			// Read before the basket image file name and location change, because the autopattern
			// lookup takes the tile's current state.
			var originalAutopattern = Get.OperationManager.Execute("string TilingFunctionality::GetAutopatternPath(Tile tile)", tile) as string;

			// Stores the relative path of the copied diffuse file, e.g. "Fav\Tiles\a.jpg\a.jpg"
			// for a user basket with folder "Fav".
			tile.BasketImageFilename = AddFilesFromMaterialToBasket(item, mat, basketItems);
			tile.Location = basketItems.ProjectBasket ? Tile.TileLocation.ProjectBasket : Tile.TileLocation.Basket;

			// Relative texture folder for the advanced material: "Tiles\<item>" in a project
			// basket, "<FolderName>\Tiles\<item>" otherwise. It stays empty when there is no
			// advanced material, and variation materials below then get that empty base.
			var basketPath = string.Empty;
			if (tile.AdvancedMaterial != null)
			{
				if(basketItems.ProjectBasket)
				{
					basketPath = Path.Combine("Tiles", itemName);
				}
				else
				{
					basketPath = Path.Combine(basketItems.FolderName, "Tiles", itemName);
				}
				basketPath = IOUtils.FixPathEmptySpace(basketPath);
				SetFullPathToMaterials(basketPath, tile);
			}

			// Copies the files of the extra random materials; each failure is reported on its own
			// so the rest still copy.
			foreach (var mapmat in ranomizeMats.GetMaterials())
			{
				if (!mapmat.Equals(mat))
				{
					try
					{
						AddFilesFromMaterialToBasket(item, mapmat, basketItems);
					}
					catch (Exception ex)
					{
						ErrorManager.Report("SelectionBasketManager::AddTileItem", ex);
					}
				}
			}

			if (tile.VariationMaterials != null)
			{
				foreach (var mapmat in tile.VariationMaterials)
				{
					SetFullPathToMaterials(basketPath, mapmat, tile.Location);
				}
			}

			using (var stream = new FileStream(fileName3d, FileMode.Create))
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Serialize(stream, tile);
			}

			basketItems.Add(item);

			// After the tile is stored, its autopattern file is copied next to the basket tile,
			// replacing any previous one. Failures are only reported.
			if (!string.IsNullOrEmpty(originalAutopattern) && File.Exists(originalAutopattern))
			{
				var atut = GetTileAutopatternPath(tile);

				try
				{
					var baskedtApDir = Path.GetDirectoryName(atut);
					if (!Directory.Exists(baskedtApDir))
					{
						Directory.CreateDirectory(baskedtApDir);
					}
					if (File.Exists(atut))
					{
						File.Delete(atut);
					}
					File.Copy(originalAutopattern, atut);
				}
				catch (Exception ex)
				{
					ErrorManager.Report("SelectionBasketManager::AddTileItem", ex);
				}
			}
		}

		/// <summary>
		/// Derives the .pat path from the tile's basket image file name. E.g.
		/// "Fav\Tiles\a.jpg\a.jpg" gives directory "Fav\Tiles\a.jpg", so the result is "&lt;user
		/// basket path&gt;\Fav\Tiles\a.jpg.pat". Project basket tiles resolve under the current
		/// document's Data\Basket instead.
		/// </summary>
		public string GetTileAutopatternPath(Tile tile)
		{
			string basketPath = Path.GetDirectoryName(tile.BasketImageFilename);
			string containingDir = GetCurrentWindowsUserBasketPath();
			if(tile.Location == Tile.TileLocation.ProjectBasket)
			{
				containingDir = Path.Combine(Get.Document.FolderPath, "Data", "Basket");
			}
			
			return Path.Combine(containingDir, basketPath) + ".pat";
		}

		/// <summary>
		/// Adds a placeholder entry with no files and an empty file name, marked NeedDownload.
		/// Nothing is saved and no event is raised.
		/// </summary>
		public void AddTileDownloadItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, uint tileID, string orderNumber)
		{
			foreach (var basketItem in destinationBasketItems.Tiles)
			{
				if (basketItem.TileID == tileID)
				{
					return;
				}
			}

			TileBasketItem itemToAdd = new TileBasketItem(tileID, orderNumber, string.Empty) { NeedDownload = true };
			destinationBasketItems.Add(itemToAdd);
		}

		/// <summary>
		/// Placeholder for a sanitary object still to be downloaded. It gets a fresh GUID file
		/// name, and no files are written.
		/// </summary>
		public void AddSanitaryDownloadItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, string brandId, string objectId, string orderNumber, SanitaryDatabaseTypes itemType, string variationId)
		{
			foreach (var basketItem in destinationBasketItems.Sanitary)
			{
				if (basketItem.ObjectID == objectId && basketItem.BrandID == brandId && basketItem.VariationID == variationId)
				{
					return;
				}
			}

			var fileName = Guid.NewGuid().ToString();
			var itemToAdd = new SanitaryBasketItem(brandId, objectId, orderNumber, fileName, fileName, itemType, variationId) { NeedDownload = true };
			destinationBasketItems.Add(itemToAdd);
		}

		private static void SetFullPathToMaterials(string basketPath, Tile tile)
		{
			SetFullPathToMaterials(basketPath, tile.AdvancedMaterial, tile.Location);
		}

		/// <summary>
		/// Every map is read as a FileTextureSource and written back. Maps of other source types
		/// therefore come out null, and file maps are rewrapped as basket-folder sources for the
		/// two basket locations.
		/// </summary>
		private static void SetFullPathToMaterials(string basketPath, Material mat, Tile.TileLocation location)
		{
			var diffuseTexture = mat.DiffuseMap as FileTextureSource;
			var bumpTexture = mat.BumpMap as FileTextureSource;
			var reflectionTexture = mat.ReflectionMap as FileTextureSource;
			var glossinessTexture = mat.GlossinessMap as FileTextureSource;

			switch (location)
			{
				case Tile.TileLocation.Basket:
					diffuseTexture = GetTileFileTexture(basketPath, diffuseTexture);
					bumpTexture = GetTileFileTexture(basketPath, bumpTexture);
					reflectionTexture = GetTileFileTexture(basketPath, reflectionTexture);
					glossinessTexture = GetTileFileTexture(basketPath, glossinessTexture);
					break;
				case Tile.TileLocation.ProjectBasket:
					diffuseTexture = GetTileProjectFileTexture(basketPath, diffuseTexture);
					bumpTexture = GetTileProjectFileTexture(basketPath, bumpTexture);
					reflectionTexture = GetTileProjectFileTexture(basketPath, reflectionTexture);
					glossinessTexture = GetTileProjectFileTexture(basketPath, glossinessTexture);
					break;
			}

			mat.DiffuseMap = diffuseTexture;
			mat.BumpMap = bumpTexture;
			mat.ReflectionMap = reflectionTexture;
			mat.GlossinessMap = glossinessTexture;
		}

		/// <summary>
		/// Joins with a backslash, e.g. "Fav\Tiles\a.jpg" and "C:\img\a.jpg" give
		/// "Fav\Tiles\a.jpg\a.jpg". The original source is kept inside the new one.
		/// </summary>
		private static StaticBasketFolderTextureSource GetTileFileTexture(string basketPath, FileTextureSource sourceTexture)
		{
			if (sourceTexture == null)
			{
				return null;
			}

			return new StaticBasketFolderTextureSource(basketPath + "\\" + Path.GetFileName(sourceTexture.RelativeFilename), sourceTexture);
		}

		private static ProjectBasketFolderTextureSource GetTileProjectFileTexture(string basketPath, FileTextureSource sourceTexture)
		{
			if (sourceTexture == null)
			{
				return null;
			}

			return new ProjectBasketFolderTextureSource(basketPath + "\\" + Path.GetFileName(sourceTexture.RelativeFilename), sourceTexture);
		}

		/// <summary>
		/// Besides reading the .tlbas file, fills in a default advanced material and rebuilds
		/// variation materials for stored tiles that lack them. The variation list is set only when
		/// rebuilding produced at least one.
		/// </summary>
		public Tile GetTile(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, TileBasketItem tileBasketItem)
		{
			var fileName = tileBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Tiles");
			var fileName3d = Path.Combine(fileDir, fileName + ".tlbas");
			fileName3d = IOUtils.FixPathEmptySpace(fileName3d);
			if (!File.Exists(fileName3d))
			{
				return null;
			}

			Tile tile = null;

			var stream = new FileStream(fileName3d, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Binder = new DocumentSerializationBinder();
				tile = (Tile)objBinFormatter.Deserialize(stream);

				if(tile.AdvancedMaterial == null)
				{
					tile.AdvancedMaterial = Get.MaterialsManager.CreateDefaultMaterialForTile(tile);
				}

				if(TileImageManager.IsMultipleTileImages(tile) && tile.VariationMaterials == null)
				{
					var varMaats = Priteza.Datamodel.Tiles.Tiling.Materials.RandomTileMaterialsSet.ConstructsOldVariationMaterials(tile.AdvancedMaterial, tile, true);
					if(varMaats.Count > 0)
					{
						tile.VariationMaterials = varMaats;
					}
				}
			}
			catch (SerializationException serializationException)
			{
				ErrorManager.Report("SelectionBasketManager::GetGroupObject", serializationException);
			}
			finally
			{
				stream.Close();
			}

			return tile;
		}
		#endregion

		#region Texture
		/// <summary>
		/// Adds one region material and saves the basket with the event.
		/// </summary>
		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, RegionMaterial regionMaterial)
		{
			AddTextureItem(destinationBasketItems, regionMaterial);
			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void AddItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, RegionMaterialCollection regionMaterials)
		{
			foreach (var regionMaterial in regionMaterials)
			{
				AddTextureItem(destinationBasketItems, regionMaterial);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		/// <summary>
		/// Duplicate test compares the material details with each stored entry's details.
		/// </summary>
		private void AddTextureItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, RegionMaterial regionMaterial)
		{

			foreach (var basketItem in basketItems.Textures)
			{
				if (basketItem.MaterialDetails.Equals(regionMaterial.Details))
					return;
			}
			string itemName = regionMaterial.Details.Name;
			if (string.IsNullOrEmpty(itemName))
			{
				itemName = regionMaterial.Details.OrderNumber;
			}
			if (string.IsNullOrEmpty(itemName) && regionMaterial.DiffuseMap != null)
			{
				itemName = Path.GetFileNameWithoutExtension(regionMaterial.DiffuseMap.GetPreferredExportFilename());
			}
			else
			{
				itemName = Guid.NewGuid().ToString();
			}


			var fileDir = GetBasketItemPath(basketItems);
			fileDir = Path.Combine(fileDir, "Textures");
			var filePath = Path.Combine(fileDir, itemName + ".tbas");
			if (File.Exists(filePath))
			{
				filePath = FileNameGenerator.GenerateNextFileName(filePath);
				itemName = Path.GetFileNameWithoutExtension(filePath);
			}

			// The displayed name is the details name even when the file name came from another
			// source.
			var item = new TextureBasketItem(regionMaterial.Details, regionMaterial.Details.Name, itemName);

			try
			{
				if (!Directory.Exists(fileDir))
				{
					Directory.CreateDirectory(fileDir);
				}
				var thumbFileName = Path.Combine(fileDir, itemName + ".png");
				// The preview is fitted to 256x256. Only IO errors are caught, and they abort the
				// add.
				using (var image = MaterialsHelper.GetMaterialPreview(regionMaterial))
				using (var fittedImage = ImageUtil.FitImageToScale(image, new Size(256, 256)))
				{
					ImageUtil.SaveEncodedVsPng(fittedImage, thumbFileName);
				}
			}
			catch (IOException ioException)
			{
				ErrorManager.Report("SelectionBasketManager::AddTextureItem", ioException);
				return;
			}

			// Copies texture files and repoints the material at them before it is serialized. It
			// passes true, so each new source keeps a link to the original file source.
			AddFilesFromTextureMaterialsToBasket(item, regionMaterial, basketItems);

			using (var stream = new FileStream(filePath, FileMode.Create))
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Serialize(stream, regionMaterial);
			}
			basketItems.Add(item);
		}

		public RegionMaterial GetRegionMaterial(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, TextureBasketItem textureBasketItem)
		{
			var fileName = textureBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Textures");

			var fileName3d = Path.Combine(fileDir, fileName + ".tbas");
			if (!File.Exists(fileName3d))
			{
				return null;
			}

			RegionMaterial regionMaterial = null;

			var stream = new FileStream(fileName3d, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Binder = new DocumentSerializationBinder();
				regionMaterial = (RegionMaterial)objBinFormatter.Deserialize(stream);
			}
			catch (SerializationException serializationException)
			{
				ErrorManager.Report("SelectionBasketManager::GetRegionMaterial", serializationException);
			}
			finally
			{
				stream.Close();
			}

			return regionMaterial;
		}
		#endregion

		#endregion

		#region Remove item

		#region Sanitary
		/// <summary>
		/// Deletes every listed item, then saves and raises the event once.
		/// </summary>
		public void RemoveItems(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, List<SanitaryBasketItem> sanitaryBasketItems)
		{
			foreach (var basketItem in sanitaryBasketItems)
			{
				DeleteSanitaryItem(destinationBasketItems, basketItem);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void RemoveItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, SanitaryBasketItem sanitaryBasketItem, bool invokeChangedEvent = true)
		{
			DeleteSanitaryItem(destinationBasketItems, sanitaryBasketItem);

			if (invokeChangedEvent)
			{
				InvokeOnContentExternalyChangedEvent(destinationBasketItems);
			}
		}

		/// <summary>
		/// Placeholders awaiting download own no files, so only their list entry is removed.
		/// Otherwise the .sbas, the .png and the texture folder named after the item file are
		/// deleted.
		/// </summary>
		private void DeleteSanitaryItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, SanitaryBasketItem basketItem)
		{

			if (!basketItem.NeedDownload)
			{
				var fileDir = GetBasketItemPath(basketItems);
				fileDir = Path.Combine(fileDir, "Sanitary");

				var fileName3d = Path.Combine(fileDir, basketItem.FileName + ".sbas");
				if (File.Exists(fileName3d))
				{
					File.Delete(fileName3d);
				}

				var thumbFileName = Path.Combine(fileDir, basketItem.FileName + ".png");
				if (File.Exists(thumbFileName))
				{
					File.Delete(thumbFileName);
				}

				var fileDirectory = Path.Combine(fileDir, basketItem.FileName);

				DeleteFolder(fileDirectory);
			}

			basketItems.Remove(basketItem);
		}
		#endregion

		#region Group
		public void RemoveItems(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, List<GroupBasketItem> groupBasketItems)
		{
			foreach (var basketItem in groupBasketItems)
			{
				DeleteGroupItem(destinationBasketItems, basketItem);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void RemoveItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, GroupBasketItem groupBasketItem)
		{
			DeleteGroupItem(destinationBasketItems, groupBasketItem);

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		/// <summary>
		/// Unlike the sanitary and tile variants, it always deletes files. Only a failed thumbnail
		/// delete is caught; a failed .gbas delete propagates before the entry is removed.
		/// </summary>
		private void DeleteGroupItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, GroupBasketItem basketItem)
		{
			var fileDir = GetBasketItemPath(basketItems);
			fileDir = Path.Combine(fileDir, "Groups");

			var fileName3d = Path.Combine(fileDir, basketItem.FileName + ".gbas");
			if (File.Exists(fileName3d))
			{
				File.Delete(fileName3d);
			}
			var thumbFileName = Path.Combine(fileDir, basketItem.FileName + ".png");
			try
			{
				if (File.Exists(thumbFileName))
				{
					File.Delete(thumbFileName);
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionBasketManager::AddTileItem", ex);
			}

			var fileDirectory = Path.Combine(fileDir, basketItem.FileName);

			DeleteFolder(fileDirectory);

			basketItems.Remove(basketItem);
		}
		#endregion

		#region Tile
		public void RemoveItems(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, List<TileBasketItem> tileBasketItems)
		{
			foreach (var basketItem in tileBasketItems)
			{
				DeleteTileItem(destinationBasketItems, basketItem);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void RemoveItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, TileBasketItem tileBasketItem, bool invokeChangedEvent = true)
		{
			DeleteTileItem(destinationBasketItems, tileBasketItem);

			if (invokeChangedEvent)
			{
				InvokeOnContentExternalyChangedEvent(destinationBasketItems);
			}
		}

		/// <summary>
		/// Same rule as sanitary items: download placeholders have no files, so only the entry is
		/// removed.
		/// </summary>
		private void DeleteTileItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, TileBasketItem basketItem)
		{
			if (!basketItem.NeedDownload)
			{
				var fileDir = GetBasketItemPath(basketItems);
				fileDir = Path.Combine(fileDir, "Tiles");

				var fileName3d = Path.Combine(fileDir, basketItem.FileName + ".tlbas");
				if (File.Exists(fileName3d))
				{
					File.Delete(fileName3d);
				}

				var thumbFileName = Path.Combine(fileDir, basketItem.FileName + ".png");
				if (File.Exists(thumbFileName))
				{
					File.Delete(thumbFileName);
				}

				var fileDirectory = Path.Combine(fileDir, basketItem.FileName);

				DeleteFolder(fileDirectory);
			}

			basketItems.Remove(basketItem);
		}
		#endregion

		#region Texture
		public void RemoveItems(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, List<TextureBasketItem> textureBasketItems)
		{
			foreach (var basketItem in textureBasketItems)
			{
				DeleteTextureItem(destinationBasketItems, basketItem);
			}

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void RemoveItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, TextureBasketItem textureBasketItem)
		{
			DeleteTextureItem(destinationBasketItems, textureBasketItem);
			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		/// <summary>
		/// Deletes the .tbas, the .png and the texture folder, then saves and raises the event
		/// itself. The removal overloads above therefore raise it once more per call.
		/// </summary>
		private void DeleteTextureItem(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems, TextureBasketItem basketItem)
		{

			var fileDir = GetBasketItemPath(basketItems);
			fileDir = Path.Combine(fileDir, "Textures");

			var fileName3d = Path.Combine(fileDir, basketItem.FileName + ".tbas");
			if (File.Exists(fileName3d))
			{
				File.Delete(fileName3d);
			}

			var thumbFileName = Path.Combine(fileDir, basketItem.FileName + ".png");
			if (File.Exists(thumbFileName))
			{
				File.Delete(thumbFileName);
			}

			var fileDirectory = Path.Combine(fileDir, basketItem.FileName);

			DeleteFolder(fileDirectory);

			basketItems.Remove(basketItem);
			InvokeOnContentExternalyChangedEvent(basketItems);
		}
		#endregion

		#region Clear
		/// <summary>
		/// Clears the list and deletes the whole Sanitary folder, so every stored object, thumbnail
		/// and texture copy in this basket goes at once.
		/// </summary>
		public void ClearSanitary(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems)
		{
			destinationBasketItems.ClearSanitary();

			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Sanitary");

			DeleteFolder(fileDir);

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void ClearGroups(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems)
		{
			destinationBasketItems.ClearGroups();

			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Groups");

			DeleteFolder(fileDir);

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void ClearTiles(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems)
		{
			destinationBasketItems.ClearTiles();

			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Tiles");

			DeleteFolder(fileDir);

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}

		public void ClearMaterials(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems)
		{
			destinationBasketItems.ClearTextures();

			var fileDir = GetBasketItemPath(destinationBasketItems);
			fileDir = Path.Combine(fileDir, "Textures");

			DeleteFolder(fileDir);

			InvokeOnContentExternalyChangedEvent(destinationBasketItems);
		}
		#endregion

		#endregion


		/// <summary>
		/// Recursive delete. A missing folder is ignored, and access or IO errors are reported
		/// instead of thrown, so callers carry on.
		/// </summary>
		private void DeleteFolder(string directory)
		{
			try
			{
				if (Directory.Exists(directory))
				{
					Directory.Delete(directory, true);
				}
			}
			catch (UnauthorizedAccessException applicationException)
			{
				ErrorManager.Report("SelectionBasketManager::DeleteFolder", applicationException);
			}
			catch (System.IO.IOException ioException)
			{
				ErrorManager.Report("SelectionBasketManager::DeleteFolder", ioException);
			}
		}



		/// <summary>
		/// Saves before notifying. With a basket, only that basket's item file is written; with
		/// null, every user basket is written. Standard baskets are never written here.
		/// </summary>
		public void InvokeOnContentExternalyChangedEvent(Priteza.Datamodel.Document.Basket.SelectionBasketItems basket = null)
		{
			SaveBasketes(basket);

			if (OnContentExternalyChanged != null)
			{
				OnContentExternalyChanged(this, EventArgs.Empty);
			}
		}

		public void InvokeOnBasketAddedExternalyEvent(Priteza.Datamodel.Document.Basket.SelectionBasketItems basketData)
		{
			if (OnBasketAddedExternaly != null)
			{
				OnBasketAddedExternaly(basketData);
			}
		}

		/// <summary>
		/// Always checks the given document's project basket, whatever basket the item came from,
		/// and resolves paths against that document. Unknown item types throw ArgumentException.
		/// </summary>
		public bool ExistItem(Priteza.Datamodel.Document.Document document, BasketItem basketItem)
		{
			if (basketItem is TileBasketItem)
				return ExistItem(document, document.ProjectSelectionBasketItems, basketItem as TileBasketItem);
			if (basketItem is TextureBasketItem)
				return ExistItem(document, document.ProjectSelectionBasketItems, basketItem as TextureBasketItem);
			if (basketItem is SanitaryBasketItem)
				return ExistItem(document, document.ProjectSelectionBasketItems, basketItem as SanitaryBasketItem);
			if (basketItem is GroupBasketItem)
				return ExistItem(document, document.ProjectSelectionBasketItems, basketItem as GroupBasketItem);
			throw new ArgumentException();
		}


		private bool ExistItem(Priteza.Datamodel.Document.Document document, Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, SanitaryBasketItem sanitaryBasketItem)
		{
			var fileName = sanitaryBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems, document);
			fileDir = Path.Combine(fileDir, "Sanitary");

			var fileName3d = Path.Combine(fileDir, fileName + ".sbas");

			return File.Exists(fileName3d);
		}

		private bool ExistItem(Priteza.Datamodel.Document.Document document, Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, GroupBasketItem groupBasketItem)
		{
			var fileName = groupBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems, document);
			fileDir = Path.Combine(fileDir, "Groups");

			var fileName3d = Path.Combine(fileDir, fileName + ".gbas");

			return File.Exists(fileName3d);
		}

		private bool ExistItem(Priteza.Datamodel.Document.Document document, Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, TileBasketItem tileBasketItem)
		{
			var fileName = tileBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems, document);
			fileDir = Path.Combine(fileDir, "Tiles");

			var fileName3d = Path.Combine(fileDir, fileName + ".tlbas");

			return File.Exists(fileName3d);
		}

		private bool ExistItem(Priteza.Datamodel.Document.Document document, Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, TextureBasketItem textureBasketItem)
		{
			var fileName = textureBasketItem.FileName;
			var fileDir = GetBasketItemPath(destinationBasketItems, document);
			fileDir = Path.Combine(fileDir, "Textures");

			var fileName3d = Path.Combine(fileDir, fileName + ".tbas");

			return File.Exists(fileName3d);
		}

		//---------------------------------------//
		//             basket options            //
		//---------------------------------------//      

		public Priteza.Datamodel.Document.Basket.SelectionBasketItems CreateNewBasket(string name)
		{
			// The folder name is made unique on disk. The new basket is listed and saved at once,
			// which creates its folder and item file.
			var folderName = GenerateFolderName(name);
			var newBasket = new Priteza.Datamodel.Document.Basket.SelectionBasketItems(name, folderName, false);
			Baskets.Add(newBasket);
			SaveBasketes(newBasket);
			return newBasket;
		}

		/// <summary>
		/// Replaces invalid path characters and the listed extra characters with '_'. It then asks
		/// FileNameGenerator for a free folder under the current user's basket path and keeps only
		/// its last segment. E.g. "A/B" becomes "A_B"; "...\Basket\A_B" minus its directory
		/// "...\Basket" leaves "\A_B", and the slashes are stripped. Any failure or empty result
		/// falls back to a 32-character GUID without dashes.
		/// </summary>
		private string GenerateFolderName(string folderName)
		{
			var generatedName = folderName;
			var generatedFolder = string.Empty;
			var directory = string.Empty;
			try
			{
				var chars = new[] { '/', '\\', '^', '*', '?', '|', '<', '>' };
				if (generatedName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
				{
					foreach (var invalidChar in System.IO.Path.GetInvalidPathChars())
					{
						generatedName = generatedName.Replace(invalidChar.ToString(CultureInfo.InvariantCulture), "_");
					}
				}
				if (generatedName.IndexOfAny(chars) != -1)
				{
					foreach (var invalidChar in chars)
					{
						generatedName = generatedName.Replace(invalidChar.ToString(CultureInfo.InvariantCulture), "_");
					}
				}
				generatedFolder = FileNameGenerator.GenerateNextFolderName(Path.Combine(GetCurrentWindowsUserBasketPath(), generatedName));
				directory = Path.GetDirectoryName(generatedFolder);
				if (directory != null)
				{
					generatedName = generatedFolder.Substring(directory.Length).Replace("\\", "").Replace("/", "");
				}
				if (string.IsNullOrEmpty(generatedName))
				{
					throw new ArgumentException("folderName is empty");
				}
			}
			catch (Exception ex)
			{
				var report = "generatedNextFolder:" + generatedFolder + ";   directoryName:" + directory + "; folderName:" + generatedName;
				ErrorManager.Report("SelectionBasketManager::GenerateFolderName", report, ex, "", true);
				generatedName = Guid.NewGuid().ToString().Replace("-", "");
			}
			return generatedName;
		}

		public void DeleteActiveBasket()
		{
			DeleteBasket(ActiveBasket);
		}

		/// <summary>
		/// Null and the current document's project basket are ignored. Only baskets in the user
		/// list are removed; the active selection is cleared when folder names match. The folder is
		/// deleted, but nothing is saved and no event is raised.
		/// </summary>
		public void DeleteBasket(Priteza.Datamodel.Document.Basket.SelectionBasketItems basket)
		{
			if(basket == null || basket == Get.Document.ProjectSelectionBasketItems)
				return;

			if (Baskets.Contains(basket))
			{
				if (ActiveBasket != null && basket.FolderName == ActiveBasket.FolderName)
				{
					ActiveBasket = null;
				}
				Baskets.Remove(basket);

				var folderDir = GetBasketItemPath(basket);
				DeleteFolder(folderDir);
			}
		}

		/// <summary>
		/// Prefers a basket in the list flagged as QR and otherwise uses the default QR object. The
		/// default is never null, so a folder delete is always attempted.
		/// </summary>
		public void DeleteQrBasket()
		{
			var qrBasket = QrBasket;
			foreach (var b in Baskets)
			{
				if (b.IsQrBasket)
				{
					qrBasket = b;
					break;
				}
			}

			if (qrBasket != null)
			{
				if (ActiveBasket != null && qrBasket.FolderName == ActiveBasket.FolderName)
				{
					ActiveBasket = null;
				}
				if (Baskets.Contains(qrBasket))
				{
					Baskets.Remove(qrBasket);
				}

				var folderDir = GetBasketItemPath(qrBasket);
				DeleteFolder(folderDir);
			}
		}

		/// <summary>
		/// Reads every item of the source basket from its files and adds it to the destination
		/// through the normal add paths. Duplicate checks therefore apply, and files are rewritten
		/// under the destination folder. Tiles are not cloned here because AddItem clones them.
		/// Each category saves and raises the event once.
		/// </summary>
		public void CopyBasket(Priteza.Datamodel.Document.Basket.SelectionBasketItems sourceBasket, Priteza.Datamodel.Document.Basket.SelectionBasketItems destBasket, bool cloneItems = true)
		{
			var destTiles = new TileCollection();

			foreach (var tileBasketItem in sourceBasket.Tiles)
			{
				var tile = GetTile(sourceBasket, tileBasketItem);
				destTiles.Add(tile);
			}

			var destSanitaryItems = new List<RoomObject>();
			foreach (var sanitaryBasketItem in sourceBasket.Sanitary)
			{
				// Sanitary items whose file is missing or unreadable are skipped.
				var item = GetSanitary(sourceBasket, sanitaryBasketItem);
				if (item == null)
				{
					continue;
				}
				if (cloneItems)
				{
					destSanitaryItems.Add((RoomObject)item.DeepClone());
				}
				else
				{
					destSanitaryItems.Add(item);
				}
			}

			var destGroupItems = new GroupObjectCollection();
			foreach (var groupBasketItem in sourceBasket.Groups)
			{
				var item = GetGroupObject(sourceBasket, groupBasketItem);
				if (cloneItems)
				{
					destGroupItems.Add((GroupObject)item.DeepClone());
				}
				else
				{
					destGroupItems.Add(item);
				}
			}

			var destRegionmaterialItems = new RegionMaterialCollection();
			foreach (var textureBasketItem in sourceBasket.Textures)
			{
				var item = GetRegionMaterial(sourceBasket, textureBasketItem);
				if (cloneItems)
				{
					destRegionmaterialItems.Add((RegionMaterial)item.Copy());
				}
				else
				{
					destRegionmaterialItems.Add(item);
				}
			}

			Instance.AddItem(destBasket, destTiles, false);

			Instance.AddItem(destBasket, destSanitaryItems, false);
			Instance.AddItem(destBasket, destGroupItems);

			Instance.AddItem(destBasket, destRegionmaterialItems);
		}
		//Copy Basket End

		public string GetThumbnailFileName(Priteza.Datamodel.Document.Basket.SelectionBasketItems destinationBasketItems, BasketItem basketItem)
		{
			var fileDir = GetBasketItemPath(destinationBasketItems);
			string thumbFileName = string.Empty;
			if (basketItem is SanitaryBasketItem)
				thumbFileName = Path.Combine(fileDir, "Sanitary", basketItem.FileName + ".png");
			if (basketItem is GroupBasketItem)
				thumbFileName = Path.Combine(fileDir, "Groups", basketItem.FileName + ".png");
			if (basketItem is TileBasketItem)
				thumbFileName = Path.Combine(fileDir, "Tiles", basketItem.FileName + ".png");
			if (basketItem is TextureBasketItem)
				thumbFileName = Path.Combine(fileDir, "Textures", basketItem.FileName + ".png");

			thumbFileName = IOUtils.FixPathEmptySpace(thumbFileName);
			return thumbFileName;
		}

		//---------------------------------------//
		//               save & load             //
		//---------------------------------------//      
		#region Save & Load

		private string MasterBasketPath
		{
			get
			{
				return Path.Combine(GetBasketPath(), "Basket", c_MasterBasketFileName);
			}
		}

		private string MasterBasketItemsPath
		{
			get
			{
				return Path.Combine(GetBasketPath(), "Basket", c_MasterBasketItemsFileName);
			}
		}

		private string MasterBasketItemsOldPath
		{
			get
			{
				return Path.Combine(GetBasketPath(), "Basket", c_MasterBasketItemsOldFileName);
			}
		}

		/// <summary>
		/// Read-only source of the standard baskets; this class never writes it.
		/// </summary>
		private string MasterStandardBasketItemsPath
		{
			get
			{
				return Path.Combine(GetBasketPath(), "Basket", "StandardBasketItems.data");
			}
		}

		public void SaveBaskets()
		{
			SaveBasketes(null);
		}

		/// <summary>
		/// Always makes sure the master folder and the current user's basket folder exist. It then
		/// writes BasketItems.data into each target basket's folder, under the root chosen by
		/// GetBasketPath(basket). Write errors are reported by SaveBasketToFile, not thrown.
		/// </summary>
		private void SaveBasketes(Priteza.Datamodel.Document.Basket.SelectionBasketItems activeSaveBasket = null)
		{
			if (!Directory.Exists(Path.Combine(GetBasketPath(), "Basket")))
			{
				Directory.CreateDirectory(Path.Combine(GetBasketPath(), "Basket"));
			}
			if (!Directory.Exists(GetCurrentWindowsUserBasketPath()))
			{
				Directory.CreateDirectory(GetCurrentWindowsUserBasketPath());
			}

			if (activeSaveBasket != null)
			{
				if (!Directory.Exists(Path.Combine(GetBasketPath(activeSaveBasket), activeSaveBasket.FolderName)))
				{
					Directory.CreateDirectory(Path.Combine(GetBasketPath(activeSaveBasket), activeSaveBasket.FolderName));
				}
				SaveBasketToFile(Path.Combine(GetBasketPath(activeSaveBasket), activeSaveBasket.FolderName, c_MasterBasketItemsFileName), activeSaveBasket);
			}
			else
			{
				foreach (var basket in m_Baskets)
				{
					if (!Directory.Exists(Path.Combine(GetBasketPath(basket), basket.FolderName)))
					{
						Directory.CreateDirectory(Path.Combine(GetBasketPath(basket), basket.FolderName));
					}

					SaveBasketToFile(Path.Combine(GetBasketPath(basket), basket.FolderName, c_MasterBasketItemsFileName), basket);
				}
			}
		}

		/// <summary>
		/// Migration runs in order. Legacy Basket.data is converted only when neither newer file
		/// exists. A combined BasketItems.data is then split into per-folder files and renamed.
		/// Finally the master folder and, if different, the per-user folder are scanned.
		/// </summary>
		public void LoadFromFile()
		{
			//Old Baskets use Basket.data
			if (File.Exists(MasterBasketPath) && !File.Exists(MasterBasketItemsPath) && !File.Exists(MasterBasketItemsOldPath))
			{
				EncapsulateOldBasket();
			}

			if (File.Exists(MasterBasketItemsPath))
			{
				SeparateBasketFiles();
			}

			m_StandardBasketsInPritezaFolder = LoadExistingBaskets(GetMasterBasketPath());
			// Master folder baskets come first; per-user baskets are appended only when that path
			// differs, so they are not loaded twice.
			m_Baskets = new List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>(m_StandardBasketsInPritezaFolder);

			var pathUserSeparated = GetCurrentWindowsUserBasketPath();
			if (GetMasterBasketPath() != pathUserSeparated)
			{
				m_Baskets.AddRange(LoadExistingBaskets(pathUserSeparated));
			}

			// Orders by CreationDate, which LoadBasketFromFile sets from each folder's creation
			// time.
			m_Baskets.Sort(delegate (Priteza.Datamodel.Document.Basket.SelectionBasketItems a, Priteza.Datamodel.Document.Basket.SelectionBasketItems b)
			{
				return a.CreationDate.CompareTo(b.CreationDate);
			});
		}

		/// <summary>
		/// Existing per-folder item files are never overwritten, and trailing spaces are trimmed
		/// from folder names. The combined file is renamed even after a failed read, so the split
		/// is attempted only once.
		/// </summary>
		private void SeparateBasketFiles()
		{
			var stream = new FileStream(MasterBasketItemsPath, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Binder = new DocumentSerializationBinder();
				var basketList = (List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>)objBinFormatter.Deserialize(stream);

				foreach (var basket in basketList)
				{
					var folderDir = Path.Combine(GetBasketPath(), "Basket", basket.FolderName.TrimEnd(' '));

					if (!Directory.Exists(folderDir))
					{
						Directory.CreateDirectory(folderDir);
					}

					var filePath = Path.Combine(folderDir, c_MasterBasketItemsFileName);

					if (!File.Exists(filePath))
					{
						SaveBasketToFile(filePath, basket);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionBasketManager::SeparateBasketFiles", ex);
			}
			finally
			{
				stream.Close();
			}

			try
			{
				//rename old basket
				if (File.Exists(MasterBasketItemsOldPath))
				{
					File.Delete(MasterBasketItemsOldPath);
				}
				File.Move(MasterBasketItemsPath, MasterBasketItemsOldPath);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionBasketManager::SeparateBasketFiles", ex);
			}
		}

		/// <summary>
		/// Considers only immediate subfolders that contain BasketItems.data. Unreadable files are
		/// skipped. The per-user "Custom" tree under the master folder has no item file at its top
		/// level, so it is not picked up here.
		/// </summary>
		private List<Priteza.Datamodel.Document.Basket.SelectionBasketItems> LoadExistingBaskets(string path)
		{
			var loadedBaskets = new List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>();

			if (!Directory.Exists(path))
			{
				return loadedBaskets;
			}

			foreach (var folder in Directory.GetDirectories(path))
			{
				var basketPath = Path.Combine(folder, c_MasterBasketItemsFileName);
				if (File.Exists(basketPath))
				{
					var loadedBasket = LoadBasketFromFile(basketPath);
					if (loadedBasket != null)
					{
						loadedBaskets.Add(loadedBasket);
					}
				}
			}

			return loadedBaskets;
		}

		/// <summary>
		/// Replaces the standard basket list and marks every entry read-only. On a
		/// SerializationException the previous list is kept.
		/// </summary>
		public void LoadStandardBasketFromFile()
		{
			if (!File.Exists(MasterStandardBasketItemsPath))
			{
				return;
			}

			var stream = new FileStream(MasterStandardBasketItemsPath, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Binder = new DocumentSerializationBinder();
				m_StandardBaskets = (List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>)objBinFormatter.Deserialize(stream);

				foreach (var selectionBasketItems in m_StandardBaskets)
				{
					selectionBasketItems.Readonly = true;
				}
			}
			catch (SerializationException serializationException)
			{
				ErrorManager.Report("SelectionBasketManager::LoadStandardBasketFromFile", serializationException);
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Converts each old basket through the converter, then saves all user baskets. An empty or
		/// unreadable legacy file leaves everything as it was.
		/// </summary>
		private void EncapsulateOldBasket()
		{
			List<Priteza.Datamodel.Document.SelectionBasketData> oldBasket = LoadOldDataFromFile();
			if (oldBasket == null || oldBasket.Count == 0)
			{
				return;
			}

			foreach (var basket in oldBasket)
			{
				SelectionBasketConvertor.Instance.ConvertOldBasketToNew(basket);
			}

			//save to file
			SaveBasketes();
		}

		private List<Priteza.Datamodel.Document.SelectionBasketData> LoadOldDataFromFile()
		{
			if (!File.Exists(MasterBasketPath))
			{
				return null;
			}

			List<Priteza.Datamodel.Document.SelectionBasketData> basketList = null;

			var stream = new FileStream(MasterBasketPath, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Binder = new DocumentSerializationBinder();
				basketList = (List<Priteza.Datamodel.Document.SelectionBasketData>)objBinFormatter.Deserialize(stream);
			}
			catch (SerializationException serializationException)
			{
				ErrorManager.Report("SelectionBasketManager::LoadOldDataFromFile", serializationException);
			}
			finally
			{
				stream.Close();
			}

			return basketList;
		}

		/// <summary>
		/// Overwrites the target file. Every exception is reported and swallowed, so a failed save
		/// leaves callers unaware.
		/// </summary>
		public void SaveBasketToFile(string fileName, Priteza.Datamodel.Document.Basket.SelectionBasketItems basketData)
		{
			try
			{
				using (var stream = new FileStream(fileName, FileMode.Create))
				{
					var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					objBinFormatter.Serialize(stream, basketData);
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionBasketManager::SaveBasketToFile", ex);
			}
		}

		/// <summary>
		/// Returns null on a SerializationException. The file is opened outside the try, so open
		/// errors propagate. CreationDate is taken from the containing folder, not from the stored
		/// data.
		/// </summary>
		public Priteza.Datamodel.Document.Basket.SelectionBasketItems LoadBasketFromFile(string fileName)
		{
			Priteza.Datamodel.Document.Basket.SelectionBasketItems basketData = null;

			var stream = new FileStream(fileName, FileMode.Open);
			try
			{
				var objBinFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				objBinFormatter.Binder = new DocumentSerializationBinder();
				basketData = (Priteza.Datamodel.Document.Basket.SelectionBasketItems)objBinFormatter.Deserialize(stream);
				basketData.CreationDate = Directory.GetCreationTime(Path.GetDirectoryName(fileName));
			}
			catch (SerializationException serializationException)
			{
				ErrorManager.Report("SelectionBasketManager::LoadFromFile", serializationException);
			}
			finally
			{
				stream.Close();
			}

			return basketData;
		}

		#endregion

		private void DocumentManager_OnDocumentLoaded(object sender, EventArgs e)
		{
			// The flag is reset on every document load and set only when this load converted an
			// old project basket.
			BasketWasConvertedToNewFormat = false;

			if (Get.Document.ProjectBasedSelectionBasketData == null)
			{
				// old basket is already converted -> nothing to do
				return;
			}

			// delete old project versions of the basket
			DeleteFolder(Path.Combine(Get.Document.FolderPath, "Data", "Basket"));
			SelectionBasketConvertor.Instance.ConvertOldBasketToNew(Get.Document.ProjectBasedSelectionBasketData, Get.Document.ProjectSelectionBasketItems);
			Get.Document.ClearOldBasket();
			BasketWasConvertedToNewFormat = true;

			InvokeOnContentExternalyChangedEvent(); // update ui
		}

		public bool BasketWasConvertedToNewFormat { get; set; }

		#region AddItemFiles
		/// <summary>
		/// For each texture parameter with a readable stream, writes the stream under basketPath
		/// through the writer. It then replaces the parameter with a basket-folder source whose
		/// path is relative to the writer's output folder. Any exception stops the loop silently,
		/// so a material may be left partly repointed.
		/// </summary>
		private static void CopyMaterialFiles(UniqueFilesWriter writer, string basketPath, Material mat, bool projectAsBasketItemSource, bool onlyFileTextureSource)
		{
			try
			{
				foreach (var mapParam in MaterialsHelper.GetTextureParameters(mat))
				{
					var baseTexSource = ((MaterialTexture)mapParam.Value).Source;
					if (baseTexSource != null)
					{
						var diffuseStream = baseTexSource.GetStream();
						if (diffuseStream != null)
						{
							var filenameFromSource = Path.GetFileName(baseTexSource.GetPreferredExportFilename());
							if (baseTexSource is FileTextureSource)
							{
								filenameFromSource = Path.GetFileName((baseTexSource as FileTextureSource).RelativeFilename);
							}

							var filename = Path.Combine(basketPath, filenameFromSource);

							var realPath = writer.AddFile(filename, diffuseStream);

							var relativePath = IOUtils.MakeRelativePath(realPath, writer.OutputDirectory);

							FileTextureSource original = null;
							// Only in this mode is the original file source kept. Sources that
							// already point into a basket are unwrapped to their original, so
							// repeated copies do not nest.
							if (onlyFileTextureSource)
							{
								original = baseTexSource as FileTextureSource;
								if (baseTexSource is ProjectBasketFolderTextureSource)
								{
									original = (baseTexSource as ProjectBasketFolderTextureSource).OriginalSource;
								}
								if (baseTexSource is StaticBasketFolderTextureSource)
								{
									original = (baseTexSource as StaticBasketFolderTextureSource).OriginalSource;
								}
							}
							FileTextureSource new3dTexSource;
							if (projectAsBasketItemSource)
							{
								new3dTexSource = new ProjectBasketFolderTextureSource(relativePath, original);
							}
							else
							{
								new3dTexSource = new StaticBasketFolderTextureSource(relativePath, original);
							}

							mapParam.Value = new MaterialTexture(new3dTexSource);
						}
					}
				}
			}
			catch (Exception) { }
		}

		private void AddFilesFromItemToBasket(SanitaryBasketItem item, RoomObject itemObject, Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems)
		{
			var baseDir = GetBasketPath(basketItems);
			var subDir = basketItems.FolderName;
			if (basketItems.ProjectBasket)
			{
				baseDir = Path.Combine(Get.Document.FolderPath, "Data", "Basket");
				subDir = "";
			}
			baseDir = IOUtils.FixPathEmptySpace(baseDir);
			subDir = IOUtils.FixPathEmptySpace(subDir);
			var writer = new UniqueFilesWriter(baseDir, UniqueFilesWriter.SameFilesPolicyType.UseFirstAdded);
			subDir = Path.Combine(subDir, "Sanitary", item.FileName);

			foreach (var mat in itemObject.GetMaterials())
			{
				CopyMaterialFiles(writer, subDir, mat, basketItems.ProjectBasket, false);
			}
		}

		/// <summary>
		/// Same layout as for sanitary items, under the Groups subfolder.
		/// </summary>
		private void AddFilesFromItemToBasket(GroupBasketItem item, GroupObject groupObject, Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems)
		{
			var baseDir = GetBasketPath(basketItems);
			var subDir = basketItems.FolderName;
			if (basketItems.ProjectBasket)
			{
				baseDir = Path.Combine(Get.Document.FolderPath, "Data", "Basket");
				subDir = "";
			}
			baseDir = IOUtils.FixPathEmptySpace(baseDir);
			subDir = IOUtils.FixPathEmptySpace(subDir);
			var writer = new UniqueFilesWriter(baseDir, UniqueFilesWriter.SameFilesPolicyType.UseFirstAdded);
			subDir = Path.Combine(subDir, "Groups", item.FileName);

			foreach (var mat in groupObject.GetMaterials())
			{
				CopyMaterialFiles(writer, subDir, mat, basketItems.ProjectBasket, false);
			}
		}

		/// <summary>
		/// Same layout under Textures; the original file sources are kept so the material still
		/// links to where its textures came from.
		/// </summary>
		private void AddFilesFromTextureMaterialsToBasket(TextureBasketItem textureBasketItem, RegionMaterial regionMaterial, Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems)
		{
			var baseDir = GetBasketPath(basketItems);
			var subDir = basketItems.FolderName;
			if (basketItems.ProjectBasket)
			{
				baseDir = Path.Combine(Get.Document.FolderPath, "Data", "Basket");
				subDir = "";
			}
			baseDir = IOUtils.FixPathEmptySpace(baseDir);
			subDir = IOUtils.FixPathEmptySpace(subDir);
			var writer = new UniqueFilesWriter(baseDir, UniqueFilesWriter.SameFilesPolicyType.UseFirstAdded);
			subDir = Path.Combine(subDir, "Textures", textureBasketItem.FileName);

			CopyMaterialFiles(writer, subDir, regionMaterial, basketItems.ProjectBasket, true);
		}

		/// <summary>
		/// Keeps texture file names as given and returns the diffuse file's path relative to the
		/// basket root. That name is taken before copying, from the relative file name when the
		/// diffuse map is file based.
		/// </summary>
		private string AddFilesFromMaterialToBasket(TileBasketItem tileBasketItem, Material material, Priteza.Datamodel.Document.Basket.SelectionBasketItems basketItems)
		{
			var baseDir = GetBasketPath(basketItems);
			var subDir = basketItems.FolderName;
			if (basketItems.ProjectBasket)
			{
				baseDir = Path.Combine(Get.Document.FolderPath, "Data", "Basket");
				subDir = "";
			}
			baseDir = IOUtils.FixPathEmptySpace(baseDir);
			subDir = IOUtils.FixPathEmptySpace(subDir);
			var writer = new UniqueFilesWriter(baseDir, UniqueFilesWriter.SameFilesPolicyType.PreserveFilename);
			subDir = Path.Combine(subDir, "Tiles", tileBasketItem.FileName);

			var tiling_filename = material.DiffuseMap != null ? Path.GetFileName(material.DiffuseMap.GetPreferredExportFilename()) : string.Empty;
			var fileTex = material.DiffuseMap as FileTextureSource;
			if (fileTex != null)
			{
				tiling_filename = Path.GetFileName(fileTex.RelativeFilename);
			}
			CopyMaterialFiles(writer, subDir, material, basketItems.ProjectBasket, true);
			return Path.Combine(subDir, tiling_filename);
		}
		#endregion

		/// <summary>
		/// Baskets loaded from the master folder stay there. All others, including new and QR
		/// baskets, resolve to the current user's basket path.
		/// </summary>
		public string GetBasketPath(Priteza.Datamodel.Document.Basket.SelectionBasketItems selectionBasketItems)
		{
			if (m_StandardBasketsInPritezaFolder.Contains(selectionBasketItems))
			{
				return GetMasterBasketPath();
			}

			return GetCurrentWindowsUserBasketPath();
		}
	}
}
