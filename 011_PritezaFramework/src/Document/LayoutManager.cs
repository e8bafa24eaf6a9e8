/*
 * Automatically places sanitary objects in the current room and keeps a list of candidate layouts
 * for it. UpdateIfNecessary compares the room's walls, floor and impact points against stored
 * snapshots, and when they differ or a full update is pending, ForcedUpdate regenerates. It builds
 * one ObjectCombination per object type, either from basket groups or from the sanitary set
 * filtered by the Place* flags. It then asks the shared LayoutCalculator for layout variants,
 * collects them in PossibleLayoutParameters and selects the first. Progress is reported through
 * GenerateLayoutEvent as a percent and a stage, and each accepted layout through
 * GeneratedNewLayoutEvent. Next, Prev and Select then move through the collected layouts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Sanitary;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom3D;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Drametro;
using System.Threading;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.Document;

namespace Priteza.Framework.Document
{
	/// <summary>
	/// Класс службы автоматического размещения
	/// </summary>
	public class LayoutManager
	{
		public delegate void FullUpdateHandler();
		/// <summary>
		/// percents runs from 0 to 100, or is NaN when only a state change is signalled; stage is 0
		/// from the NeedFullUpdate setter, 1 while combinations are built, and 3 while layouts are
		/// generated.
		/// </summary>
		public delegate void GenerateLayoutsHandler(double percents, int stage);
		public delegate void PossibleLayoutParametersChangedHandler();
		#region Public

		#region Events

		/// <summary>
		/// Raised only by the NeedFullUpdate setter, and only when the new value is true.
		/// </summary>
		public event FullUpdateHandler OnFullUpdate;
		/// <summary>
		/// Raised only by SetNeedFullUpdateSilent, when it is called with raiseEvent and a true
		/// value.
		/// </summary>
		public event FullUpdateHandler OnChangedSilentFullUpdate;
		public event GenerateLayoutsHandler GenerateLayoutEvent;
		/// <summary>
		/// Raised once for each layout as soon as it is accepted, so listeners see layouts while
		/// generation is still running.
		/// </summary>
		public event GeneratedNewLayoutHandler GeneratedNewLayoutEvent;
		public delegate void GeneratedNewLayoutHandler(LayoutParameters layout);
		/// <summary>
		/// Raised after the collection is cleared because no combinations were built, or after
		/// generation finishes without being cancelled.
		/// </summary>
		public event PossibleLayoutParametersChangedHandler PossibleLayoutParametersChanged;
		#endregion Events

		#region Properties
		/// <summary>
		/// Holds the LayoutCalculator.Instance captured in the constructor; all generators
		/// configure and query this one object.
		/// </summary>
		public LayoutCalculator LayoutCalculator { get { return m_layoutCalculator; } }
		/// <summary>
		/// Set through SetCurrentLayout and null when no layout exists at the chosen index. The
		/// generators test for null to select the first layout as soon as one arrives.
		/// </summary>
		public LayoutParameters CurrentParameters { get; set; }
		/// <summary>
		/// Cleared at the start of each regeneration; the generators append each accepted layout
		/// here directly, not through their return values.
		/// </summary>
		public LayoutParametersCollection PossibleLayoutParameters { get; private set; }
		public bool NeedFullUpdate
		{
			get
			{
				return m_needFullUpdate;
			}
			// Setting the flag always raises a NaN progress event at stage 0. OnFullUpdate fires
			// only for true, so clearing the flag in ForcedUpdate notifies progress listeners
			// without requesting another update.
			set
			{
				m_needFullUpdate = value;
				RaiseGenerateLayoutEvent(double.NaN, 0);
				if (m_needFullUpdate && OnFullUpdate != null)
					OnFullUpdate();
			}
		}
		/// <summary>
		/// Same flag as NeedFullUpdate, but it raises no progress event and fires
		/// OnChangedSilentFullUpdate only when asked to and the value is true.
		/// </summary>
		public void SetNeedFullUpdateSilent(bool value, bool raiseEvent = false)
		{
			m_needFullUpdate = value;
			if (raiseEvent && m_needFullUpdate && OnChangedSilentFullUpdate != null)
				OnChangedSilentFullUpdate();
		}
		/// <summary>
		/// Kept apart from CurrentParameters so Next and Prev can wrap around by index.
		/// </summary>
		private int CurrentIndex { get; set; }
		/// <summary>
		/// Checks the index against PossibleLayoutParameters but changes only the index, not
		/// CurrentParameters. With 4 layouts, indexes 0 to 3 pass and 4 throws; with none, every
		/// index throws.
		/// </summary>
		public void SetCurrentIndex(int index)
		{
			if (index < 0 || index > PossibleLayoutParameters.Count - 1)
				throw new ArgumentOutOfRangeException("index");
			CurrentIndex = index;
		}

		/// <summary>
		/// Target layout count. It is int.MaxValue until ForcedUpdate reads the user setting, and
		/// it is also the divisor for the stage 3 progress percentages.
		/// </summary>
		private int MinimalLayoutsQuantity { get; set; }
		public bool RaiseProgressEvents { get; set; }
		/// <summary>
		/// True only when an active basket exists and holds at least one group.
		/// </summary>
		public bool UseGroupsFromBasket
		{
			get
			{
				SelectionBasketItems activeBasket = SelectionBasketManager.Instance.ActiveBasket;
				if (activeBasket == null || activeBasket.Groups.Count == 0)
					return false;
				return true;
			}
		}
		/// <summary>
		/// When true, ForcedUpdate builds combinations from SelectedConfiguratorBasket and does not
		/// look at the active basket.
		/// </summary>
		public bool UseBasketFromConfigurator { get; set; }
		public bool UseSetFromConfigurator { get; set; }
		public SelectionBasketItems SelectedConfiguratorBasket { get; set; }
		/// <summary>
		/// The Place* flags decide which object types CreateAllCombinations and
		/// CreateCombinationsWithBasket include.
		/// </summary>
		public bool PlaceWC { get; set; }
		public bool PlaceBidet { get; set; }
		public bool PlaceShower { get; set; }
		public bool PlaceBathTub { get; set; }
		public bool PlaceWashBasin { get; set; }
		public bool PlaceSecondWashBasin { get; set; }
		public bool PlaceRadiator { get; set; }
		public SaniMuralTypes MuralTypeWC { get; set; }
		public SaniMuralTypes MuralTypeBidet { get; set; }
		public SaniMuralTypes MuralTypeWashBasin { get; set; }
		public SaniMuralTypes MuralTypeWashBasin2 { get; set; }
		public ShowerTypes ShowerType { get; set; }
		public SaniMuralTypes MuralTypeShower { get; set; }
		/// <summary>
		/// Floor area snapshot from the last change check; IsFloorChanged replaces it whenever the
		/// floor differs.
		/// </summary>
		public Area RoomArea { get; set; }
		/// <summary>
		/// One area per wall, in the same order as Get.CurRoom.WallFaces, because IsWallChanged
		/// compares them by index.
		/// </summary>
		public List<Area> WallsAreas { get; private set; }
		/// <summary>
		/// Maps each impact's bounds centre on the plane to its impact type string, as last seen by
		/// IsImpactChanged.
		/// </summary>
		private Hashtable ImpactsPoints { get; set; }
		public bool UpdateSideBrowserListView { get; set; } = true;

		#endregion Properties

		/// <summary>
		/// Defaults: all fixtures except the second wash basin and the radiator are enabled
		/// (PlaceRadiator stays false). Wash basins are wall-mounted; WC, bidet and shower are
		/// floor-mounted. MinimalLayoutsQuantity stays int.MaxValue until ForcedUpdate replaces it.
		/// </summary>
		public LayoutManager()
		{
			PossibleLayoutParameters = new LayoutParametersCollection();
			ImpactsPoints = new Hashtable();
			WallsAreas = new List<Area>();
			RoomArea = new Area();
			RaiseProgressEvents = true;
			MinimalLayoutsQuantity = int.MaxValue;

			PlaceWashBasin = true;
			PlaceBathTub = true;
			PlaceShower = true;
			PlaceBidet = true;
			PlaceWC = true;
			PlaceSecondWashBasin = false;
			MuralTypeWashBasin = SaniMuralTypes.Wall;
			MuralTypeWashBasin2 = SaniMuralTypes.Wall;
			MuralTypeBidet = SaniMuralTypes.Floor;
			MuralTypeWC = SaniMuralTypes.Floor;
			MuralTypeShower = SaniMuralTypes.Floor;

			m_layoutCalculator = LayoutCalculator.Instance;
		}

		/// <summary>
		/// Does nothing when parameters is not in PossibleLayoutParameters.
		/// </summary>
		public void Select(LayoutParameters parameters)
		{
			int index = PossibleLayoutParameters.IndexOf(parameters);
			if (index != -1)
				SetCurrentLayout(index);
		}

		#region Methods
		/// <summary>
		/// Устанавливает признаки необходимости анализа: наличия ли трех и более старничных наружных стен и их длин
		/// </summary>
		public static void SetAccessibilityValues(Room room)
		{
			// A null room leaves AutoLayoutParams untouched.
			if (room == null)
				return;
			int exteriorWallsCount = 0;
			foreach (ConstructionFace wall in room.WallFaces)
			{
				// Skips degenerate walls, whose start and end coincide within tolerance 1, and
				// walls of length 2001 or less. A room with walls 3000, 2500, 3000 and 1800 counts
				// 3, so isCornerToRecommended becomes false.
				if (wall.StartPoint.Equals(wall.EndPoint, 1) || wall.Length <= 2001)
					continue;
				exteriorWallsCount++;
			}
			bool isCornerToRecommended = exteriorWallsCount < 3;
			AutoLayoutParams.Instance.InitProperties(isCornerToRecommended);
		}
		/// <summary>
		/// Проверить изменилась ли географически комната с момента последнего обновления компановки
		/// </summary>
		/// <param name="room">Комната</param>
		/// <returns></returns>
		public bool IsRoomChanged(Room room)
		{
			// Each check reads Get.CurRoom and refreshes its own snapshot when it finds a change.
			bool wallChanged = IsWallChanged();
			bool roomChanged = IsFloorChanged();
			bool impactChanged = IsImpactChanged();
			// The non-short-circuit | runs all three checks, so every snapshot is refreshed in one
			// call even when the first check already reports a change.
			return wallChanged | roomChanged | impactChanged;
		}
		/// <summary>
		/// Обновить сужествующую компановку
		/// </summary>
		/// <returns></returns>
		public void UpdateIfNecessary(Room room, CancellationTokenSource token = null)
		{
			// The change checks run first and update their snapshots even when NeedFullUpdate
			// alone triggers the rebuild.
			if (IsRoomChanged(room) || NeedFullUpdate)
				ForcedUpdate(room, token);
		}

		public void Next()
		{
			// Wraps to 0 after the last layout. With 3 layouts and index 2 the next index is 0.
			// With none, it picks 0 and SetCurrentLayout sets CurrentParameters to null.
			int next = CurrentIndex < PossibleLayoutParameters.Count - 1 ? CurrentIndex + 1 : 0;
			SetCurrentLayout(next);
		}

		public void Prev()
		{
			// Wraps from 0 to the last index. With an empty collection this gives -1, which
			// SetCurrentLayout turns into a null CurrentParameters.
			int prev = CurrentIndex > 0 ? CurrentIndex - 1 : PossibleLayoutParameters.Count - 1;
			SetCurrentLayout(prev);
		}

		/// <summary>
		/// Проверяем, что стены комнаты не изменились с момента последнего одобренного лемэйаута
		/// </summary>
		/// <returns>Комната изменилась?</returns>
		private bool IsWallChanged()
		{
			bool result = false;

			// A different wall count is a change and needs no area comparison.
			if (Get.CurRoom.WallFaces.Count != WallsAreas.Count)
			{
				result = true;
			}
			else
			{
				for (int i = 0; i < Get.CurRoom.WallFaces.Count; i++)
				{
					// A wall counts as changed when Area.Compare of its current area and its
					// stored snapshot exceeds AreaCompareAccuracy; the first such wall ends the
					// scan.
					if (Area.Compare(GetWallArea((WallFace)Get.CurRoom.WallFaces[i]), WallsAreas[i]) > AreaCompareAccuracy)
					{
						result = true;
						break;
					}
				}
			}

			// On any change the whole snapshot is rebuilt from the current walls, so later checks
			// compare against this state.
			if (result)
			{
				WallsAreas.Clear();
				foreach (ConstructionFace wall in Get.CurRoom.WallFaces)
				{
					Area area = GetWallArea((WallFace)wall);
					WallsAreas.Add(area.Clone());
				}
			}
			return result;
		}

		/// <summary>
		/// Area of the wall surface's main region minus each aperture shape; a wall with no surface
		/// yields an empty Area.
		/// </summary>
		private static Area GetWallArea(WallFace wallFace)
		{
			if (wallFace.Surface == null)
				return new Area();
			Area area = wallFace.Surface.MainRegion.Area.Clone();
			foreach (Aperture ap in wallFace.Wall.Apertures)
			{
				if (ap.Shape != null)
					area.Subtract(ap.Shape);
			}
			return area;
		}
		/// <summary>
		/// Проверяем, что комната не изменилась с момента последнего одобренного лемэйаута
		/// </summary>
		/// <returns>Комната изменилась?</returns>
		private bool IsFloorChanged()
		{
			// A missing floor area counts as a change on every call, and the stored snapshot is
			// then left as it was.
			if (Get.CurRoom.Floor.Area == null)
				return true;
			// The snapshot is replaced only when the difference exceeds AreaCompareAccuracy, so
			// small drifts accumulate against the old snapshot and do not reset it.
			bool result = Area.Compare(RoomArea, Get.CurRoom.Floor.Area) > AreaCompareAccuracy;
			if (result)
				RoomArea = Get.CurRoom.Floor.Area.Clone();
			return result;
		}

		/// <summary>
		/// Проверяем, что точки подключения комнаты не изменились с момента последнего одобренного лемэйаута
		/// </summary>
		/// <returns>Комната изменилась?</returns>
		private bool IsImpactChanged()
		{
			bool result = false;
			// Impacts are collected fresh from the current room and compared by bounds centre and
			// type.
			ICollection impacts = ImpactManager.GetImpacts(Get.CurRoom);
			Hashtable newImpacts = new Hashtable();
			foreach (Impact impact in impacts)
			{
				string value = impact.Type;
				using (XYTransformable xyTransformable = new XYTransformable(impact, impact.Shape))
				{
					var point = xyTransformable.ShapeOnPlane.GetBounds().Center;
					// Keyed by the bounds centre of each impact on the plane. Impacts with the
					// same centre share one entry.
					newImpacts[point] = value;
				}
			}

			// A different count of impact points forces a change.
			if (newImpacts.Count != ImpactsPoints.Count)
				result = true;
			// Hashtable returns null for a missing key, so an impact whose centre moved reads as
			// null against its type and counts as a change.
			foreach (DictionaryEntry de in newImpacts)
			{
				if (ImpactsPoints[de.Key] as string != de.Value as string)
					result = true;
			}

			// The stored map is replaced only on change, so the next call compares against this
			// state.
			if (result)
			{
				ImpactsPoints.Clear();
				foreach (DictionaryEntry de in newImpacts)
				{
					ImpactsPoints.Add(de.Key, de.Value);
				}
			}

			return result;
		}

		/// <summary>
		/// Вызвать проверку расстановки для комнаты с указанными свойствами
		/// и пересчитать. Это значит, что нужно будет зажечь кнопку вернуться
		/// к начальному варианту расстановки.
		/// </summary>
		/// <param name="room">Комната</param>
		public void ForcedUpdate(Room room, CancellationTokenSource token)
		{

			// Goes through the property, so progress listeners get a NaN stage 0 event while
			// OnFullUpdate stays silent.
			NeedFullUpdate = false;
			// Target layout count for the generators and the divisor for their progress.
			MinimalLayoutsQuantity = Get.PritezaSettings.CurrentUserSettings.QuantityOfLayoutsToGenerate;
			TimeProfiler.Start("AutoLayout::ForcedUpdate - regenerate layouts");

			TimeProfiler.Start("AutoLayout::CreateAllCombinations");

			// Updates AutoLayoutParams from this room's walls before any combination is built.
			SetAccessibilityValues(room);

			List<ObjectCombination> sanObjList = null;
			// Drops the static shape cache so GetRoomObjectShape reads fresh shapes during this
			// run.
			m_roomObjectShapes = null;

			//Если используется корзина (при вызове автоматического размещения из корзины)
			bool useBasketFromConfigurator = UseBasketFromConfigurator;
			SelectionBasketItems basket = SelectedConfiguratorBasket;
			// The active basket is used only when the user setting allows it and the basket has at
			// least one group with a supported sanitary object. Otherwise the full sanitary set is
			// used.
			if (!useBasketFromConfigurator && Get.PritezaSettings.CurrentUserSettings.PlaceGroupsFromActiveBasket)
			{
				basket = SelectionBasketManager.Instance.ActiveBasket;
				List<GroupObject> basketGroups = GetLayoutGroupsFromBasket(basket);
				if (basketGroups == null || basketGroups.Count == 0)
					basket = null;
				else
					useBasketFromConfigurator = true;
			}

			if (useBasketFromConfigurator)
				sanObjList = CreateCombinationsWithBasket(basket);
			else
				sanObjList = CreateAllCombinations(token);

			TimeProfiler.End();

			// With nothing to place, the old layouts and the current selection are cleared and
			// listeners are told; progress gets a NaN stage 1 event.
			if (sanObjList.Count == 0)
			{
				CurrentParameters = null;
				RaiseGenerateLayoutEvent(Double.NaN, 1);
				PossibleLayoutParameters.Clear();
				PossibleLayoutParametersChanged?.Invoke();
				return;
			}

			// A cancelled run returns before the clear, so the previous layouts stay in place.
			if (token != null && token.IsCancellationRequested)
				return;

			TimeProfiler.Start("AutoLayout::GenerateLayoutVariants");


			// Cleared before generation because the generators add layouts straight into this
			// collection as they accept them.
			PossibleLayoutParameters.Clear();

			// The basket flag is passed as fullComb, so the database-existence check in
			// GenerateLayoutVariants applies only to set-based combinations.
			GenerateLayoutVariants(useBasketFromConfigurator, room, sanObjList, token);
			if (token != null && token.IsCancellationRequested)
				return;

			PossibleLayoutParametersChanged?.Invoke();

			TimeProfiler.End();
			TimeProfiler.Start("AutoLayout::applying first layout");

			// Selects the first layout, or null when none was accepted.
			SetCurrentLayout(0);

			// The two End calls close the "applying first layout" section and then the outer
			// "regenerate layouts" section.
			TimeProfiler.End();
			TimeProfiler.End();
		}

		/// <summary>
		/// Получить список производителей сантехнического набора
		/// </summary>
		/// <returns></returns>
		public List<SaniManufacturerDBManager> GetSaniSetManufacturer()
		{
			// Manufacturers of the default set come first, followed by those of the configurator
			// set or the current set. Deduplication happens only inside each
			// GetSetSaniManufacturer call.
			List<SaniManufacturerDBManager> setList = GetSetSaniManufacturer(ObjectSetSelector.Instance.DefaultSanitarySet);
			if (UseSetFromConfigurator)
				setList.AddRange(GetSetSaniManufacturer(ConfiguratorSelectedSet));
			else
				setList.AddRange(GetSetSaniManufacturer(ObjectSetSelector.Instance.CurrentSanitarySet));

			return setList;
		}

		/// <summary>
		/// Each object's BrandID resolves its database; objects whose database is not a
		/// SaniDatabase, or has no manufacturer manager, are skipped.
		/// </summary>
		private List<SaniManufacturerDBManager> GetSetSaniManufacturer(SanitarySet set)
		{
			if (set == null)
				return new List<SaniManufacturerDBManager>();
			List<SaniManufacturerDBManager> setList = new List<SaniManufacturerDBManager>();
			foreach (ISanitary san in set.GetAllObjects())
			{
				SaniDatabase db = SanitaryDatabaseManager.Instance.GetDatabase(san.BrandID) as SaniDatabase;
				if (db != null)
				{
					SaniManufacturerDBManager manDB = SaniDBManager.Instance.GetManufacturerDBManager(db.Database);
					if (manDB != null && !setList.Contains(manDB))
						setList.Add(manDB);
				}
			}
			return setList;
		}

		/// <summary>
		/// Получить список производителей фурнитуры сантехнического набора
		/// </summary>
		/// <returns></returns>
		public List<IDrametroDB> GetDrametroSetManufacturer()
		{
			SanitarySet set = null;
			if (UseSetFromConfigurator)
				set = ConfiguratorSelectedSet;
			else
				set = ObjectSetSelector.Instance.CurrentSanitarySet;
			if (set == null)
				return new List<IDrametroDB>();
			List<IDrametroDB> drametroDBList = new List<IDrametroDB>();
			foreach (ISanitary san in set.GetAllObjects())
			{
				if (SanitaryDatabaseManager.Instance.GetDatabase(san.BrandID) is DrametroDatabase drametroDatabase)
				{
					DrametroDatabase db = drametroDatabase;
					if (db.DrametroDb.HasAdditionaInfoDB && db.DrametroDb.HasAdditionaInfoDB && !drametroDBList.Contains(db.DrametroDb))
						drametroDBList.Add(db.DrametroDb);
				}
			}
			return drametroDBList;
		}

		public event EventHandler OnCancelGeneratingLayout;
		/// <summary>
		/// m_cancellationTokenSource is replaced by each CreateAllCombinations call and is null
		/// before the first. In that case only OnCancelGeneratingLayout fires, with null sender and
		/// arguments.
		/// </summary>
		public void CancelGeneratingLayout()
		{
			m_cancellationTokenSource?.Cancel();
			OnCancelGeneratingLayout?.Invoke(null, null);
		}

		#endregion Methods

		#region Props Fields

		public SanitarySet ConfiguratorSelectedSet { get; set; }
		public ISanitary ConfiguratorSelectedShower { get; set; }

		#endregion Props Fields

		#endregion Public

		#region Private

		#region Methods

		/// <summary>
		/// Создет полный набор расстановок для всех возможных вариаций для комнаты
		/// </summary>
		/// <returns></returns>
		private List<ObjectCombination> CreateAllCombinations(CancellationTokenSource token)
		{
			List<ObjectCombination> list = new List<ObjectCombination>();
			// A new source is created on each call, so CancelGeneratingLayout affects the latest
			// run.
			m_cancellationTokenSource = new CancellationTokenSource();

			SanitarySet set = GetSetForCombinations();
			Area roomArea = Get.CurRoom?.GetShape();
			double area = roomArea == null ? Double.NaN : roomArea.CalculateArea();
			// Returning here when there is no set yields an empty list, which makes ForcedUpdate
			// clear all layouts.
			if (set == null)
				return list;
			List<string> drametro = set.GetDRAMETRODatabaseIds();
			if (drametro.Count > 0)
			{
				// Drametro databases load with the caller's token, so a cancelled run can stop
				// loading them.
				DrametroDBManager.LoadDatabasesInSeparateThreads(drametro, true, token);
			}

			//Если какого-то типа не хватает, включаем сантехнику по умолчанию
			ObjectsetsManager.Instance.FillWithDefaultIfNecessary(set);

			double percent = 0.0;
			RaiseGenerateLayoutEvent(percent, 1);

			if (PlaceWC)
			{
				ISanitary san = set.GetObjectOfType(SanitarySubCategoryTypes.ToiletPan);
				if (san != null && san.IsInitialized())
				{
					list.Add(new ObjectCombination(set, SaniObjectType.WC, MuralTypeWC, area));
					percent += 20;
					RaiseGenerateLayoutEvent(percent, 1);
				}
			}

			if (PlaceBathTub)
			{
				ISanitary san = set.GetObjectOfType(SanitarySubCategoryTypes.Bath);
				if (san != null && san.IsInitialized())
				{
					list.Add(new ObjectCombination(set, SaniObjectType.BathTub, SaniMuralTypes.Wall, area));
					percent += 20;
					RaiseGenerateLayoutEvent(percent, 1);
				}
			}

			if (PlaceBidet)
			{
				ISanitary san = set.GetObjectOfType(SanitarySubCategoryTypes.Bidet);
				if (san != null && san.IsInitialized())
				{
					list.Add(new ObjectCombination(set, SaniObjectType.Bidet, MuralTypeBidet, area));
					percent += 20;
					RaiseGenerateLayoutEvent(percent, 1);
				}
			}

			if (PlaceShower)
			{
				ISanitary san = null;
				// For a drain shower, the drain object of the selected shower group is preferred.
				// It is moved to index 0 of the ShowerDrainCommonForWalls group so it comes first
				// among the set's shower drains; a flat drain from the set is the fallback.
				if (Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Drain)
				{
					if (Get.GroupObjectSelector.ShowerGroup != null)
					{
						san = Get.GroupObjectSelector.ShowerGroup.DrainObject.SanitaryObject;
						if (san != null)
						{
							TypeGroup group = set.GetTypeGroup(SanitarySubCategoryTypes.ShowerDrainCommonForWalls);
							if (group != null)
							{
								int pos = -1;
								for (int i = 0; i < group.Count; i++)
								{
									if (group[i].ObjectID == san.ObjectID)
									{
										pos = i;
										break;
									}
								}
								if (pos > 0)
									group.RemoveAt(pos);
								group.Insert(0, san);
							}
						}
					}
					if (san == null)
					{
						san = set.GetObjectOfType(SanitarySubCategoryTypes.FlatDrain);
					}
				}
				else
				{
					san = set.GetObjectOfType(SanitarySubCategoryTypes.ShowerDrainCommonForWalls);
				}
				if (san != null && san.IsInitialized())
				{
					// Shower group properties are passed only for a drain shower that has a
					// selected shower group.
					ShowerDrainGroupProperties shwProp = null;
					if (Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Drain && Get.GroupObjectSelector.ShowerGroup != null)
						shwProp = Get.GroupObjectSelector.ShowerGroup.GetProperties();
					ObjectCombination oc = new ObjectCombination(set, SaniObjectType.Shower, MuralTypeWashBasin, Get.SaniSelector.LayoutManager.ShowerType, area, shwProp);
					list.Add(oc);
					percent += 20;
					RaiseGenerateLayoutEvent(percent, 1);
				}
			}

			if (PlaceWashBasin)
			{
				ISanitary san = set.GetObjectOfType(SanitarySubCategoryTypes.Basin);
				if (san != null && san.IsInitialized())
				{
					list.Add(new ObjectCombination(set, SaniObjectType.WashBasin, MuralTypeWashBasin, area));
					percent += 20;
					RaiseGenerateLayoutEvent(percent, 1);
				}
			}

			if (PlaceRadiator)
			{
				ISanitary san = set.GetObjectOfType(SanitarySubCategoryTypes.Radiator);
				if (san != null && san.IsInitialized())
				{
					list.Add(new ObjectCombination(set, SaniObjectType.HotWaterRadiator, SaniMuralTypes.Wall, area));
					percent += 20;
					RaiseGenerateLayoutEvent(percent, 1);
				}
			}
			// Copies the mounting height and pivot location stored in the manufacturer database
			// onto each wash basin and radiator object, matched by ObjectID. An object is left
			// unchanged when any lookup returns null.
			foreach (ObjectCombination objComb in list)
			{
				if (objComb.SaniType == SaniObjectType.WashBasin || objComb.SaniType == SaniObjectType.HotWaterRadiator)
				{
					foreach (RoomObject ro in objComb.MainObjects)
					{
						if (ro.SanitaryObject is SaniObjectData san)
						{
							if (san.SaniObject != null)
							{
								SaniManufacturerDBManager dbM = SaniDBManager.Instance.GetManufacturerDBManager(san.SaniObject.DBInfo);
								if (dbM != null)
								{
									Datamodel.Sani.SaniObject dbo = dbM.GetSaniObject(san.SaniObject.ObjectID);
									if (dbo != null)
									{
										san.SaniObject.MountingHeight = dbo.MountingHeight;
										san.SaniObject.MountingPivotLocation = dbo.MountingPivotLocation;
									}
								}
							}
						}
					}
				}
			}


			// Reports completion even when some types were skipped.
			RaiseGenerateLayoutEvent(100, 1);

			//Убираем комбинации из комнаты
			foreach (ObjectCombination oc in list)
				oc.Connector = null;

			return list;
		}

		//Подготовка набора объектов для генерации
		public SanitarySet GetSetForCombinations()
		{
			SanitarySet set = null;
			if (UseSetFromConfigurator)
			{
				set = ConfiguratorSelectedSet;
				if (ConfiguratorSelectedShower != null)
				{
					set.RemoveObject(ConfiguratorSelectedShower);
					set.InsertObjectIfTypeFits(ConfiguratorSelectedShower, 0);
				}
			}
			else
				set = ObjectSetSelector.Instance.CurrentSanitarySet;
			return set;
		}

		/// <summary>
		/// Caches shapes per object type and per id. The id is the sanitary ObjectID, or the
		/// InternalID for objects without one. The first shape stored for an id is returned for
		/// every later object with the same id and type. The cache is static, so all instances
		/// share it until ForcedUpdate resets it.
		/// </summary>
		public static GeneralPath GetRoomObjectShape(SaniObjectType saniType, RoomObject roomObject)
		{
			if (m_roomObjectShapes == null)
				m_roomObjectShapes = new Dictionary<SaniObjectType, List<(string, GeneralPath)>>();

			string roomObjId = String.Empty;

			if (roomObject.SanitaryObject != null)
			{
				roomObjId = roomObject.SanitaryObject.ObjectID;
			}
			else
			{
				roomObjId = roomObject.InternalID.ToString();
			}
			if (m_roomObjectShapes.ContainsKey(saniType))
			{
				foreach ((string ID, GeneralPath shape) item in m_roomObjectShapes[saniType])
				{
					if (item.ID == roomObjId)
					{
						return item.shape;
					}
				}
				GeneralPath shape = roomObject.Segments;
				m_roomObjectShapes[saniType].Add((roomObjId, shape));
				return shape;
			}
			List<(string, GeneralPath)> roomObjectsShapes = new List<(string, GeneralPath)>();
			GeneralPath shapeRoomObj = roomObject.Segments;
			roomObjectsShapes.Add((roomObjId, shapeRoomObj));
			m_roomObjectShapes.Add(saniType, roomObjectsShapes);
			return shapeRoomObj;
		}

		/// <summary>
		/// A group is included once, as soon as one of its objects, child groups included, has a
		/// sanitary object whose type and set subcategory the empty temporary SanitarySet supports.
		/// Groups without such an object are left out; a null basket gives an empty list.
		/// </summary>
		public static List<GroupObject> GetLayoutGroupsFromBasket(SelectionBasketItems basket)
		{
			List<GroupObject> basketGroups = new List<GroupObject>();

			if (basket == null)
				return basketGroups;

			SanitarySet tempSet = new SanitarySet();
			foreach (GroupBasketItem groupItem in basket.Groups)
			{
				GroupObject group = SelectionBasketManager.Instance.GetGroupObject(basket, groupItem);
				List<RoomObject> validRoomObjectsInBasketGroup = GetRecursiveChildren(group);
				foreach (RoomObject roomObject in validRoomObjectsInBasketGroup)
				{
					if (roomObject.SanitaryObject == null)
					{
						continue;
					}
					SanitaryObjectType objectType = roomObject.SanitaryObject.GetObjectType();
					SanitarySubCategoryTypes subCategoryType = objectType.SubCategory.Type;
					if (!tempSet.SupportsObjectType(objectType))
						continue;

					SanitarySubCategoryTypes setObjectType = tempSet.GetSubCategoryType(objectType);
					if (!tempSet.SupportsObjectType(setObjectType))
						continue;
					basketGroups.Add(group);
					break;
				}
			}

			return basketGroups;
		}

		/// <summary>
		/// Depth-first: the group's own RoomObjects first, then those of each child GroupObject in
		/// turn. Children of other kinds are not visited.
		/// </summary>
		private static List<RoomObject> GetRecursiveChildren(GroupObject group)
		{
			List<RoomObject> roomObjectsWithSanitary = new List<RoomObject>();
			roomObjectsWithSanitary.AddRange(group.RoomObjects);

			foreach (AbstractChild child in group.Children)
			{
				if (child is GroupObject childGroup)
					roomObjectsWithSanitary.AddRange(GetRecursiveChildren(childGroup));
			}

			return roomObjectsWithSanitary;
		}

		/// <summary>
		/// Создет набор расстановок для групп из корзины
		/// </summary>
		/// <returns></returns>
		private List<ObjectCombination> CreateCombinationsWithBasket(SelectionBasketItems basket)
		{
			List<ObjectCombination> objectCombinations = new List<ObjectCombination>();
			if (basket == null)
				return objectCombinations;

			List<SaniObjectType> types = new List<SaniObjectType>();

			Area roomArea = Get.CurRoom?.GetShape();
			double area = roomArea == null ? Double.NaN : roomArea.CalculateArea();

			SanitarySet tempSet = new SanitarySet();
			double percent = 0.0;
			RaiseGenerateLayoutEvent(percent, 1);
			foreach (GroupBasketItem groupItem in basket.Groups)
			{
				List<Tuple<SaniObjectType, RoomObject, SanitaryObjectType, SanitarySubCategoryTypes>> objectsInBasketGroup = new List<Tuple<SaniObjectType, RoomObject, SanitaryObjectType, SanitarySubCategoryTypes>>();

				GroupObject group = SelectionBasketManager.Instance.GetGroupObject(basket, groupItem);
				List<RoomObject> validRoomObjectsInBasketGroup = new List<RoomObject>();
				// As in GetLayoutGroupsFromBasket, all levels of child groups are searched here.
				validRoomObjectsInBasketGroup.AddRange(group.RoomObjects);

				foreach (AbstractChild groupChild in group.Children)
				{
					if (groupChild is GroupObject childGroup)
					{
						validRoomObjectsInBasketGroup.AddRange(GetRecursiveChildren(childGroup));
					}
				}

				foreach (RoomObject roomObject in validRoomObjectsInBasketGroup)
				{
					if (roomObject.SanitaryObject == null)
					{
						continue;
					}
					SanitaryObjectType objectType = roomObject.SanitaryObject.GetObjectType();
					SanitarySubCategoryTypes subCategoryType = objectType.SubCategory.Type;
					if (!tempSet.SupportsObjectType(objectType))
						continue;

					SanitarySubCategoryTypes setObjectType = tempSet.GetSubCategoryType(objectType);
					// WC is only a placeholder: each branch below either sets the real type or
					// skips the object.
					SaniObjectType saniType = SaniObjectType.WC;
					if (setObjectType == SanitarySubCategoryTypes.Basin && PlaceWashBasin)
					{
						saniType = SaniObjectType.WashBasin;
					}
					else if (setObjectType == SanitarySubCategoryTypes.ToiletPan && PlaceWC)
					{
						saniType = SaniObjectType.WC;
					}
					else if (setObjectType == SanitarySubCategoryTypes.Bath && PlaceBathTub)
					{
						saniType = SaniObjectType.BathTub;
					}
					else if (setObjectType == SanitarySubCategoryTypes.ShowerDrainCommonForWalls && PlaceShower)
					{
						saniType = SaniObjectType.Shower;
					}
					else if (setObjectType == SanitarySubCategoryTypes.Radiator && PlaceRadiator)
					{
						saniType = SaniObjectType.HotWaterRadiator;
					}
					else if (setObjectType == SanitarySubCategoryTypes.Bidet && PlaceBidet)
					{
						saniType = SaniObjectType.Bidet;
					}
					else
					{
						continue;
					}

					// Bath, WC, shower and basin go to the front and others to the back, so the
					// main object is the last such object found. For a group with a WC and then a
					// basin, the list is [basin, WC] and the basin is the main object.
					if (saniType == SaniObjectType.BathTub || saniType == SaniObjectType.WC || saniType == SaniObjectType.Shower || saniType == SaniObjectType.WashBasin)
					{
						objectsInBasketGroup.Insert(0, new Tuple<SaniObjectType, RoomObject, SanitaryObjectType, SanitarySubCategoryTypes>(saniType, roomObject, objectType, setObjectType));
					}
					else
						objectsInBasketGroup.Add(new Tuple<SaniObjectType, RoomObject, SanitaryObjectType, SanitarySubCategoryTypes>(saniType, roomObject, objectType, setObjectType));

				}

				if (objectsInBasketGroup.Count == 0)
					continue;

				RoomObject mainObject = objectsInBasketGroup[0].Item2;
				SanitarySubCategoryTypes mainObjectSubType = objectsInBasketGroup[0].Item4;
				SaniObjectType mainSaniObjectType = objectsInBasketGroup[0].Item1;
				TypeGroup mainGroup = null;
				// A main type that has no matching TypeGroup in the temporary set skips the whole
				// group.
				foreach (TypeGroup _t in tempSet.TypeGroups)
				{
					if (_t.Type != mainObjectSubType)
						continue;
					mainGroup = _t;
					break;
				}
				if (mainGroup == null)
					continue;

				// A shower counts as a drain only when the object itself belongs to the FlatDrain
				// subcategory; otherwise it is a tray.
				ShowerTypes shwType = ShowerTypes.Tray;
				if (mainObjectSubType == SanitarySubCategoryTypes.ShowerDrainCommonForWalls)
				{
					if (objectsInBasketGroup[0].Item3.SubCategory.Type == SanitarySubCategoryTypes.FlatDrain)
					{
						shwType = ShowerTypes.Drain;
					}
				}
				// Added for every group, so tempSet's shower group is non-empty whenever the
				// basket supplied a shower, which the check after the loop depends on.
				mainGroup.Add(mainObject.SanitaryObject);

				if (!types.Contains(mainSaniObjectType))
				{
					types.Add(mainSaniObjectType);

					// A group already placed in a room is disconnected before it is cloned.
					if (mainObject.Room != null)
					{
						SerializingManager.DisconnectGroupObject(group);
					}
					GroupObject baseGroup = (GroupObject)group.DeepClone();
					// For showers, a SinkToilet object rotated by a non-zero multiple of 90
					// degrees within 1 degree turns the whole clone back by its angle. The clone's
					// original Z is then restored. Example: RotationZ -90 gives 90, 90 % 90 = 0,
					// so the group rotates by +90; at 45 nothing changes. Only the first
					// SinkToilet is checked.
					if (mainSaniObjectType == SaniObjectType.Shower)
					{
						List<RoomObject> allRoomObjs = new List<RoomObject>();
						foreach (RoomElement roomElem in baseGroup.GetAllSubgroupsChildren())
						{
							if (roomElem is RoomObject roomObj)
							{
								allRoomObjs.Add(roomObj);

							}
						}
						foreach (RoomObject roomObj in allRoomObjs)
						{
							if (roomObj.SanitaryObject != null && roomObj.SanitaryObject.GetObjectType().SubCategory.Type == SanitarySubCategoryTypes.SinkToilet)
							{
								double angleToTurn = Math.Abs(roomObj.GlobalConnector.RotationZ);
								if (Math.Abs(angleToTurn) > 1 && Math.Abs(angleToTurn % 90) < 1)
								{
									double yToReturn = baseGroup.GlobalConnector.Location.Z;
									baseGroup.RotateBy(-roomObj.GlobalConnector.RotationZ);
									baseGroup.ResetGlobalConnectorProperties(null);
									baseGroup.GlobalConnector.Location = new Point3D(baseGroup.GlobalConnector.Location.X, baseGroup.GlobalConnector.Location.Y, yToReturn);
									// After the rotation, the main object becomes the clone's
									// object that has the main object's OrderNumber and is not the
									// SinkToilet itself.
									foreach (RoomObject roomObjToChange in allRoomObjs)
									{
										if (roomObjToChange != roomObj && roomObjToChange.OrderNumber == mainObject.OrderNumber)
										{
											mainObject = roomObjToChange;
											break;
										}
									}
								}
								break;
							}
						}
					}

					ObjectCombination oc = new ObjectCombination(tempSet, mainObject, mainSaniObjectType, baseGroup, shwType, area);
					objectCombinations.Add(oc);
				}
			}

			// When the basket gave no shower but a drain shower group is selected for drain
			// showers, a combination is built from a clone of that group, with its drain object as
			// the main object.
			TypeGroup showers = tempSet.GetTypeGroup(SanitarySubCategoryTypes.ShowerDrainCommonForWalls);
			if (showers != null && showers.Count == 0 && Get.GroupObjectSelector.ShowerGroup != null && Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Drain)
			{
				ShowerDrainGroup shwGrProperties = (ShowerDrainGroup)Get.GroupObjectSelector.ShowerGroup.DeepClone();
				RoomObject shwGroupMainObj = Get.GroupObjectSelector.ShowerGroup.DrainObject;
				if (shwGroupMainObj != null && shwGroupMainObj.SanitaryObject != null)
				{
					GroupObject shwGroup = new GroupObject();
					shwGroup.Add(shwGrProperties);
					shwGrProperties.CutObject.CutOutFillingInMurals = true;
					shwGroupMainObj.CutOutFillingInMurals = RoomObjectConnectionRegion.IsDrainObjectToBeCut(Get.GroupObjectSelector.ShowerGroup.DrainObject);
					// X comes from the cut object, Y from the group, and Z is minus the group
					// height.
					shwGroup.GlobalConnector.Location = new Point3D(shwGrProperties.CutObject.GlobalConnector.Location.X, shwGrProperties.GlobalConnector.Location.Y, -shwGrProperties.Height);
					showers.Add(shwGroupMainObj.SanitaryObject);
					ObjectCombination shwOc = new ObjectCombination(tempSet, shwGroupMainObj, SaniObjectType.Shower, shwGroup, ShowerTypes.Drain, area);
					shwOc.ShowerDrainProperties = shwGrProperties.GetProperties();
					objectCombinations.Add(shwOc);

				}
			}

			RaiseGenerateLayoutEvent(100, 1);

			//Убираем комбинации из комнаты
			foreach (ObjectCombination oc in objectCombinations)
				oc.Connector = null;

			return objectCombinations;
		}

		/// <summary>
		/// fullComb is the basket flag from ForcedUpdate. The bathtub mural enlargement is set to
		/// twice the configured size before any path runs.
		/// </summary>
		private LayoutParametersCollection GenerateLayoutVariants(bool fullComb, Room room, List<ObjectCombination> combins, CancellationTokenSource token)
		{
			AutoLayoutParams.Instance.BathTubMuralEnlargement = Get.PritezaSettings.ImmureBathtubsEnlargeSize * 2;
			AutoLayoutParams.Instance.BathTubMuralCutCorners = Get.PritezaSettings.ImmureBathtubsAngularShape;

			// Set-based combinations need at least one main object that exists in the database, or
			// no layouts are generated.
			if (!fullComb && !HasObjectsInDatabase(combins))
			{
				return new LayoutParametersCollection();
			}
			// While UseNewLayouts is true, every call returns here and the fallback sequence below
			// never runs.
			if (UseNewLayouts)
				return GenerateLayoutsNew(room, combins, token);
			// The fallback removes objects step by step, and each step changes the caller's
			// combins list. With a bath, a bidet and a shower, the steps are: no bath; no bath and
			// no bidet; no bidet and no shower with the bath restored; then without the bath as
			// well.
			LayoutParametersCollection result = GenerateRandomLayouts(room, combins);

			if (result.Count > 0)
				return result;

			if (!Get.PritezaSettings.CurrentUserSettings.AllowDropObjects)
				return result;

			// Only when more than one wash basin combination exists is the first one dropped.
			List<ObjectCombination> combs = ExcluseCombinsFromType(SaniObjectType.WashBasin, combins);
			if (combs.Count > 1)
			{
				combins.Remove(combs[0]);
				result = GenerateRandomLayouts(room, combins);
				if (result.Count > 0)
					return result;
			}

			List<ObjectCombination> bathTubs = ExcluseCombinsFromType(SaniObjectType.BathTub, combins);
			ObjectCombination removedBathTub = null;
			if (bathTubs.Count > 0)
			{
				removedBathTub = bathTubs[0];
				combins.Remove(bathTubs[0]);

				LayoutParametersCollection withoutBathTub = GenerateRandomLayouts(room, combins);

				result.AddRange(withoutBathTub);
			}

			List<ObjectCombination> bidets = ExcluseCombinsFromType(SaniObjectType.Bidet, combins);
			if (bidets.Count > 0)
			{
				combins.Remove(bidets[0]);

				LayoutParametersCollection withoutBidet = GenerateRandomLayouts(room, combins);

				result.AddRange(withoutBidet);
			}

			// The bath removed earlier is restored here, so this attempt trades the shower for the
			// bath.
			List<ObjectCombination> showers = ExcluseCombinsFromType(SaniObjectType.Shower, combins);
			if (showers.Count > 0)
			{
				if (showers.Count > 0)
					combins.Remove(showers[0]);
				if (removedBathTub != null)
					combins.Add(removedBathTub);

				LayoutParametersCollection withoutShower = GenerateRandomLayouts(room, combins);
				result.AddRange(withoutShower);

				if (result.Count > 0)
					return result;
			}

			// A last attempt without the restored bath replaces any earlier results.
			if (removedBathTub != null && combins.Contains(removedBathTub))
			{
				combins.Remove(removedBathTub);
				result = GenerateRandomLayouts(room, combins);
			}

			return result;
		}

		private bool HasObjectsInDatabase(IEnumerable<ObjectCombination> combs)
		{

			// True when any combination has a main object whose sanitary object exists in the
			// database.
			return combs.Any(a => a.MainObjects.Cast<RoomObject>().Where(ro => ro.SanitaryObject != null).Where(ro => ro.SanitaryObject.ExistInDatabase()).Any());
		}

		private static List<ObjectCombination> ExcluseCombinsFromType(SaniObjectType type, IEnumerable<ObjectCombination> combins)
		{
			// Returns the combinations whose SaniType equals the given type, in their original
			// order.
			return combins.Where(a => a.SaniType == type).ToList();
		}



		/// <summary>
		/// Builds a single parameter set in placement order and collects every layout the
		/// calculator enumerates for it, reporting stage 3 progress only at 0 and 100.
		/// </summary>
		private LayoutParametersCollection GenerateCalculatorLayouts(Room room, List<ObjectCombination> combinations)
		{
			RaiseGenerateLayoutEvent(0, 3);
			LayoutParametersCollection receivedLayouts = new LayoutParametersCollection();

			List<Segment2D> segments = ShapeTools.CreateSegmentsFromShape(room.Floor.Area);
			int segCount = segments.Count;
			_ = segCount;

			LayoutCalculator.UpdateRoomParameters(room, combinations);
			LayoutCalculator.MaxCount = MinimalLayoutsQuantity;

			List<SaniObjectType> order = GetPlacementOrder(combinations);
			LayoutParameters parameter = new LayoutParameters(combinations, order, 1, 1);


			foreach (LayoutData data in LayoutCalculator.GenerateLayouts(room, parameter))
			{
				receivedLayouts.Add(new LayoutParameters(data.Combinations, order, 1, 1) { LayoutData = data }, false);
			}

			RaiseGenerateLayoutEvent(100, 3);


			return receivedLayouts;
		}

		private LayoutParametersCollection GenerateLayoutsNew(Room room, List<ObjectCombination> combinations, CancellationTokenSource token)
		{
			RaiseGenerateLayoutEvent(0, 3);
			LayoutParametersCollection receivedLayouts = new LayoutParametersCollection();

			List<Segment2D> segments = ShapeTools.CreateSegmentsFromShape(room.Floor.Area);
			int segCount = segments.Count;
			_ = segCount;

			if (token != null && token.IsCancellationRequested)
			{
				return receivedLayouts;
			}
			LayoutCalculator.UpdateRoomParameters(room, combinations);
			LayoutCalculator.MaxCount = MinimalLayoutsQuantity;

			List<SaniObjectType> order = GetPlacementOrder(combinations);
			LayoutParameters parameter = new LayoutParameters(combinations, order, 1, 1);
			// The calculator must receive the room parameters and the target count before its room
			// properties are initialised, and both must be set before any layout is generated.
			LayoutCalculator.InitRoomProperties(room, parameter);
			int errors = 0;

			List<ObjectCombination> baths = ExcluseCombinsFromType(SaniObjectType.BathTub, combinations);
			List<ObjectCombination> showers = ExcluseCombinsFromType(SaniObjectType.Shower, combinations);
			// True only when both a bath and a shower combination are present.
			bool hasBathOrShower = baths.Count > 0 && showers.Count > 0;
			bool skipOrange = false;
			int minLayoutCount = MinimalLayoutsQuantity;
			bool checkIncompleteLayouts = true;


			if (hasBathOrShower)
			{
				if (token != null && token.IsCancellationRequested)
				{
					return receivedLayouts;
				}
				// Below 5800000, the shower is excluded from the start, and skipOrange makes the
				// bath-free round follow once shower-free layouts run out or fill their quota.
				if (LayoutCalculator.GetFloorAreaWithoutDoors().CalculateArea() < 5800000)
				{
					hasBathOrShower = false;
					LayoutCalculator.ExludeShower();

					minLayoutCount = MinimalLayoutsQuantity;

					skipOrange = true;

				}
			}
			// Each basket base group's connector is moved to the most negative wall offset of its
			// children. An offset counts only when GetDefaultWallDistance is -0.1 or less.
			// Children near 0 degrees set minY and children near ±90 degrees set minX. Example: a
			// child at Y 200 with distance -300 gives minY -100; offsets that stay non-negative
			// leave 0.
			foreach (ObjectCombination baseGroup in combinations)
			{
				if (baseGroup.BaseGroup == null)
					continue;
				GroupObject baseObj = baseGroup.BaseGroup;
				double minY = 0;
				double minX = 0;
				foreach (RoomObject child in GetRecursiveChildren(baseObj))
				{
					double distToWAll = child.GetDefaultWallDistance();
					if (distToWAll > -0.1)
					{
						continue;
					}
					// Writes the normalised rotation back to the child, so later code sees angles
					// within ±360.
					child.GlobalConnector.RotationZ = child.GlobalConnector.RotationZ % 360;
					if (Math.Abs(child.GlobalConnector.RotationZ) < 1)
					{
						minY = Math.Min(minY, child.GlobalConnector.Location.Y + distToWAll);
					}
					else if (Math.Abs(Math.Abs(child.GlobalConnector.RotationZ) - 90) < 1)
					{
						minX = Math.Min(child.GlobalConnector.Location.X + distToWAll, minX);
					}
				}
				baseObj.GlobalConnector.Location = new Point3D(minX, minY, baseObj.GlobalConnector.Location.Z);
				baseObj.InvalidateLocation();
			}

			// Runs until the current target is reached or the calculator's MaxCount is no longer
			// positive.
			while (receivedLayouts.Count < minLayoutCount && LayoutCalculator.MaxCount > 0)
			{
				if (token != null && token.IsCancellationRequested)
				{
					return receivedLayouts;
				}
				LayoutData data = LayoutCalculator.GenerateLayoutNew(token);
				if (token != null && token.IsCancellationRequested)
				{
					return receivedLayouts;

				}
				// When the calculator runs dry, the shower is dropped first if both bath and
				// shower were present and fewer than min(target, 5) layouts exist. The bathtub is
				// dropped next if skipOrange is set. Each drop raises the target by a full quota:
				// 2 layouts with a quota of 10 give a target of 12.
				if (data == null)
				{
					if (hasBathOrShower && receivedLayouts.Count < MinimalLayoutsQuantity && receivedLayouts.Count < 5)
					{
						hasBathOrShower = false;
						LayoutCalculator.ExludeShower();

						minLayoutCount = receivedLayouts.Count + MinimalLayoutsQuantity;
						skipOrange = true;
						continue;
					}
					if (skipOrange)
					{
						LayoutCalculator.ExludeBathTub();
						minLayoutCount = receivedLayouts.Count + MinimalLayoutsQuantity;
						skipOrange = false;
						continue;
					}
					break;
				}
				// Evaluated while exactly three layouts exist, for set-based runs only, where the
				// first combination has no base group. If all three are complete, the check stays
				// off and the filter below becomes active.
				if (checkIncompleteLayouts && receivedLayouts.Count == 3 && combinations[0].BaseGroup == null)
				{
					bool shouldBeGenerated = false;
					foreach (LayoutParameters layout in receivedLayouts)
					{
						if (layout.Combinations.Count < combinations.Count)
						{
							shouldBeGenerated = true;
							break;
						}
					}
					checkIncompleteLayouts = shouldBeGenerated;
				}
				// Once active, and only before any object is dropped, later layouts missing a
				// non-radiator type are rejected. Each rejection counts toward the 1000 limit.
				if (!checkIncompleteLayouts && !skipOrange && receivedLayouts.Count > 3 && data.Combinations.Count < combinations.Count && minLayoutCount <= MinimalLayoutsQuantity)
				{
					bool typeMissing = false;
					for (int i = 0; i < combinations.Count; i++)
					{
						SaniObjectType type = combinations[i].SaniType;
						if (type == SaniObjectType.HotWaterRadiator)
							continue;
						if (!data.Combinations.
							Any(a => a.SaniType == type))
						{
							typeMissing = true;
						}
					}
					if (typeMissing)
					{
						if (token != null && token.IsCancellationRequested)
						{
							return receivedLayouts;
						}
						errors++;
						if (errors > 1000)
							break;
						continue;
					}
				}
				// Each accepted layout goes into both collections, and the first one becomes
				// current at once if nothing is selected yet.
				LayoutParameters parameters = new LayoutParameters(data.Combinations, order, 1, 1) { LayoutData = data };
				receivedLayouts.Add(parameters, false);
				PossibleLayoutParameters.Add(parameters, false);
				if (CurrentParameters == null)
				{
					SetCurrentLayout(0);
				}
				if (token != null && token.IsCancellationRequested)
				{
					return receivedLayouts;
				}
				RaiseNewLayoutEvent(parameters);

				if (token != null && token.IsCancellationRequested)
				{
					return receivedLayouts;
				}

				// Progress is measured against the original quota, so after a raised target it can
				// pass 100: 12 layouts with a quota of 10 report 120.
				RaiseGenerateLayoutEvent((double)receivedLayouts.Count * 100 / MinimalLayoutsQuantity, 3);
				// Accepted layouts also count toward the 1000 limit, which caps the loop whether
				// layouts are accepted or rejected.
				errors++;
				if (errors > 1000)
					break;

				// Once the shower-free round fills its target, the bathtub is excluded and the
				// target rises by a full quota for the next round.
				if (skipOrange && receivedLayouts.Count == minLayoutCount)
				{
					LayoutCalculator.ExludeBathTub();
					minLayoutCount = receivedLayouts.Count + MinimalLayoutsQuantity;
					skipOrange = false;
				}
			}
			if (token != null && token.IsCancellationRequested)
			{
				return receivedLayouts;
			}
			// When nothing was accepted, a second pass runs without shower and bathtub, aiming at
			// the calculator's MaxCount. The bidet is skipped immediately when
			// SkipShowerAndBathTub returns false, or after the first empty result otherwise. A
			// second empty result ends the pass.
			if (receivedLayouts.Count == 0)
			{
				errors = 0;
				minLayoutCount = LayoutCalculator.MaxCount;
				bool needBidet = LayoutCalculator.SkipShowerAndBathTub();
				bool needNotChange = false;
				if (!needBidet)
				{
					LayoutCalculator.SkipBidet();
					needNotChange = true;
				}
				while (receivedLayouts.Count < minLayoutCount && LayoutCalculator.MaxCount > 0)
				{
					if (token != null && token.IsCancellationRequested)
					{
						return receivedLayouts;
					}
					LayoutData data = LayoutCalculator.GenerateLayoutNew(token);
					if (data == null)
					{
						if (needNotChange)
						{
							break;
						}
						LayoutCalculator.SkipBidet();
						needNotChange = true;

					}
					else
					{
						LayoutParameters parameters = new LayoutParameters(data.Combinations, order, 1, 1) { LayoutData = data };
						// With no static types and exactly one layout kept, a new layout with the
						// same combination count as that one is discarded.
						if (LayoutCalculator.StaticTypes.Count == 0 && receivedLayouts.Count == 1 && receivedLayouts[0].LayoutData.Combinations.Count == parameters.Combinations.Count)
						{
							errors++;
							if (errors > 1000)
								break;
							continue;
						}
						receivedLayouts.Add(parameters, false);
						PossibleLayoutParameters.Add(parameters, false);
						if (CurrentParameters == null)
						{
							SetCurrentLayout(0);
						}
						RaiseNewLayoutEvent(parameters);
						RaiseGenerateLayoutEvent((double)receivedLayouts.Count * 100 / MinimalLayoutsQuantity, 3);
						errors++;
						if (errors > 1000)
							break;
					}
				}
			}

			RaiseGenerateLayoutEvent(100, 3);
			return receivedLayouts;
		}

		/// <summary>
		/// Each attempt shuffles the types, picks a radiator variant from 0 to 4 and a random
		/// starting floor segment. It keeps the layout if its placement is new and ApplyLayout
		/// succeeds. The loop stops at the target or after 1001 attempts.
		/// </summary>
		private LayoutParametersCollection GenerateRandomLayouts(Room room, List<ObjectCombination> combinations)
		{
			RaiseGenerateLayoutEvent(0, 3);
			LayoutParametersCollection receivedLayouts = new LayoutParametersCollection();

			List<Segment2D> segments = ShapeTools.CreateSegmentsFromShape(room.Floor.Area);
			int segCount = segments.Count;

			List<SaniObjectType> saniTypes = combinations.Select(o => o.SaniType).ToList();
			int attempts = 0;
			List<List<PlacementKey>> reservParameters = new List<List<PlacementKey>>();

			LayoutCalculator.UpdateRoomParameters(room, combinations);
			while (receivedLayouts.Count < MinimalLayoutsQuantity)
			{
				List<SaniObjectType> types = ShuffleTypes(saniTypes);
				int radiator = GetRandomRadiatorVariant();
				int startIndex = RandomGenerator.Next(segCount);

				LayoutParameters parameters = new LayoutParameters(combinations, types, startIndex, radiator);
				if (TryReserveParameters(room, parameters, reservParameters) && LayoutCalculator.ApplyLayout(room, parameters, true, false))
				{
					receivedLayouts.Add(parameters);
					PossibleLayoutParameters.Add(parameters);
					if (CurrentParameters == null)
					{
						SetCurrentLayout(0);
					}
					RaiseNewLayoutEvent(parameters);
				}
				// Reported after every attempt, whether or not the layout was kept.
				RaiseGenerateLayoutEvent((double)receivedLayouts.Count * 100 / MinimalLayoutsQuantity, 3);
				attempts++;
				if (attempts > 1000)
				{
					break;
				}
			}

			RaiseGenerateLayoutEvent(100, 3);


			return receivedLayouts;
		}

		private void RaiseNewLayoutEvent(LayoutParameters parameters)
		{
			GeneratedNewLayoutEvent?.Invoke(parameters);
		}

		/// <summary>
		/// Applies the parameters as a preview and recomputes the layout. It builds a key from each
		/// combination's type, place point and preferred point, and rejects the parameters when the
		/// recompute fails or the keys match an earlier reservation. Only new keys are recorded.
		/// </summary>
		private bool TryReserveParameters(Room room, LayoutParameters parameters, ICollection<List<PlacementKey>> reservParameters)
		{
			LayoutCalculator.ApplyLayout(room, parameters, false, false);

			if (!LayoutCalculator.UpdateLayout(false))
				return false;

			List<PlacementKey> result = parameters.Combinations.Select(o => new PlacementKey(o.SaniType, o.PlacePoint, o.PrefferedPoint)).ToList();
			if (IsAlreadyReserved(result, reservParameters))
				return false;

			reservParameters.Add(result);
			return true;
		}

		private static Random s_random;
		/// <summary>
		/// Created on first use, seeded from TickCount, and shared by all shuffles and random
		/// picks.
		/// </summary>
		private static Random RandomGenerator => s_random ?? (s_random = new Random(System.Environment.TickCount));

		/// <summary>
		/// Fixed order: bath, shower, wash basin, WC, bidet, radiator, then any remaining types in
		/// their original order. The shower goes before the bath when IsFreeStandingBath is true
		/// for the bath's first main object. Example: [WC, Shower, freestanding BathTub] gives
		/// [Shower, BathTub, WC].
		/// </summary>
		private List<SaniObjectType> GetPlacementOrder(List<ObjectCombination> combinations)
		{
			List<SaniObjectType> receivedTypes = new List<SaniObjectType>();
			if (combinations == null)
				return receivedTypes;

			bool flatDrain = false;
			foreach (ObjectCombination combination in combinations)
			{
				receivedTypes.Add(combination.SaniType);
				// With several bath combinations, the last one decides the value.
				if (combination.SaniType == SaniObjectType.BathTub)
					flatDrain = ObjectCombination.IsFreeStandingBath(combination.MainObjects.Count > 0 ? combination.MainObjects[0].SanitaryObject : null);
			}

			List<SaniObjectType> types = new List<SaniObjectType>();
			if (receivedTypes.Contains(SaniObjectType.BathTub))
				types.Add(SaniObjectType.BathTub);
			if (receivedTypes.Contains(SaniObjectType.Shower))
			{
				if (flatDrain)
					types.Insert(0, SaniObjectType.Shower);
				else
					types.Add(SaniObjectType.Shower);
			}
			if (receivedTypes.Contains(SaniObjectType.WashBasin))
				types.Add(SaniObjectType.WashBasin);
			if (receivedTypes.Contains(SaniObjectType.WC))
				types.Add(SaniObjectType.WC);
			if (receivedTypes.Contains(SaniObjectType.Bidet))
				types.Add(SaniObjectType.Bidet);
			if (receivedTypes.Contains(SaniObjectType.HotWaterRadiator))
				types.Add(SaniObjectType.HotWaterRadiator);
			foreach (SaniObjectType saniType in receivedTypes)
			{
				if (!types.Contains(saniType))
					types.Add(saniType);
			}
			return types;
		}

		/// <summary>
		/// Draws types at random. When both WC and bidet are present, the bidet is never drawn on
		/// its own: drawing the WC appends WC and then bidet and removes the first bidet. Example:
		/// [WC, Bidet, Basin] drawing Basin and then WC gives [Basin, WC, Bidet].
		/// </summary>
		private static List<SaniObjectType> ShuffleTypes(ICollection<SaniObjectType> sourceList)
		{
			List<SaniObjectType> result = new List<SaniObjectType>();
			List<SaniObjectType> innerList = new List<SaniObjectType>(sourceList.Count);
			innerList.AddRange(sourceList);

			bool hasWc = innerList.Contains(SaniObjectType.WC);
			bool hasBid = innerList.Contains(SaniObjectType.Bidet);
			bool needWcBidBox = hasWc & hasBid;
			while (innerList.Count > 0)
			{
				int index = RandomGenerator.Next(innerList.Count);
				SaniObjectType type = innerList[index];
				if (type == SaniObjectType.Bidet && hasWc)
					continue;
				if (needWcBidBox && type == SaniObjectType.WC)
				{
					innerList.RemoveAt(index);
					for (int i = 0; i < innerList.Count; i++)
					{
						if (innerList[i] == SaniObjectType.Bidet)
						{
							innerList.RemoveAt(i);
							break;
						}
					}
					result.Add(SaniObjectType.WC);
					result.Add(SaniObjectType.Bidet);
					continue;
				}
				result.Add(type);
				innerList.RemoveAt(index);
			}
			return result;
		}

		private static int GetRandomRadiatorVariant()
		{
			// Returns 0 to 4 inclusive.
			return RandomGenerator.Next(5);
		}

		/// <summary>
		/// For each reserved list, each try key is compared with the first reserved key of its
		/// type. matched becomes true when their place points are within squared distance 10. When
		/// both impact points are set, impact points within squared distance 10 also set it to
		/// true. Scanning a list stops once matched is false, and the list counts as reserved if
		/// matched is still true at the end.
		/// </summary>
		private static bool IsAlreadyReserved(IEnumerable<PlacementKey> tryParameters, IEnumerable<List<PlacementKey>> reservParameterList)
		{
			foreach (List<PlacementKey> reservParameters in reservParameterList)
			{
				bool matched = false;
				foreach (PlacementKey tryPar in tryParameters)
				{
					foreach (PlacementKey reservPar in reservParameters)
					{
						if (tryPar.SaniType != reservPar.SaniType)
							continue;

						matched = tryPar.PlacePoint.DistanceSqr(reservPar.PlacePoint) < 10;
						if (tryPar.ImpactPoint.IsNaN())
							break;
						if (reservPar.ImpactPoint.IsNaN())
							break;
						if (tryPar.ImpactPoint.DistanceSqr(reservPar.ImpactPoint) < 10)
						{
							matched = true;
							break;
						}
						break;
					}
					if (!matched)
						break;
				}
				if (matched)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// ImpactPoint holds the combination's PrefferedPoint as given by TryReserveParameters.
		/// </summary>
		private class PlacementKey
		{
			public PlacementKey(SaniObjectType objectType, Point2D placePoint, Point2D impactPoint)
			{
				SaniType = objectType;
				PlacePoint = placePoint;
				ImpactPoint = impactPoint;
			}

			#region Public Properties
			public SaniObjectType SaniType { get; private set; }
			public Point2D PlacePoint { get; private set; }
			public Point2D ImpactPoint { get; private set; }
			#endregion Public Properties
		}

		/// <summary>
		/// Вызывает события процентов генерации компановок
		/// </summary>
		/// <param name="percents">Текущий процент</param>
		/// <param name="stage">Текущий этап</param>
		private void RaiseGenerateLayoutEvent(double percents, int stage)
		{
			// Suppressing progress events also suppresses the stage 0 event raised by the
			// NeedFullUpdate setter.
			if (!RaiseProgressEvents)
				return;

			if (GenerateLayoutEvent != null)
			{
				GenerateLayoutEvent(percents, stage);
			}
		}

		/// <summary>
		/// Устанавливает текущей компановку с заданным индексом
		/// </summary>
		/// <param name="index">Индекс комановки, которую нужно установить как текущую</param>
		private void SetCurrentLayout(int index)
		{
			// An out-of-range index clears CurrentParameters but is still stored as CurrentIndex,
			// so Next from -1 moves to 0.
			CurrentParameters = index < 0 || index >= PossibleLayoutParameters.Count ? null : PossibleLayoutParameters[index];
			CurrentIndex = index;
		}

		#endregion Methods

		#region Fields

		// Точность сравнения площадей
		private const double AreaCompareAccuracy = 1;

		/// <summary>
		/// Shared singleton captured once in the constructor.
		/// </summary>
		private readonly LayoutCalculator m_layoutCalculator;

		private CancellationTokenSource m_cancellationTokenSource;
		/// <summary>
		/// Static, so every LayoutManager shares this shape cache; ForcedUpdate resets it to null.
		/// </summary>
		private static Dictionary<SaniObjectType, List<(string, GeneralPath)>> m_roomObjectShapes;
		/// <summary>
		/// Starts as true, so the first UpdateIfNecessary always regenerates.
		/// </summary>
		private bool m_needFullUpdate = true;

		/// <summary>
		/// Static switch shared by all instances; while true, GenerateLayoutVariants uses
		/// GenerateLayoutsNew instead of the random fallback sequence.
		/// </summary>
		public static bool UseNewLayouts = true;
		#endregion Fields

		#endregion Private
	}
}
