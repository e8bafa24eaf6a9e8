/*
 * Builds and places a group of sanitary objects chosen from a sanitary set. The constructor picks
 * the main objects for the requested type and derives the placement flags. The placement search
 * runs from TryPlaceCombination or GetAvailablePlacePoints. It builds the mural, object and walk
 * areas, then collects candidate points along a room segment, adjusts them for corners, and turns
 * the chosen point into a CombinationPlace. ConstructCombination then adds the murals and objects
 * as children and lays them out, and SetElementsConnector re-anchors them to the group connector.
 * SizeData is filled lazily, and MaxObjectsWidth == 0 marks it as not yet filled;
 * m_muralObjectBounds is a cache that FillSizeData clears. PlacePoint, SearchPoint, RotationAngle
 * and even MuralType are rewritten as side effects of the search methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;

using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;

using Priteza.Datamodel.Common;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;
using System.Linq;
using SanitarySubCategoryTypes = Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes;
using Priteza.Datamodel.ExternalManagment;
using System.Collections;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    using Util = global::Priteza.Datamodel.Architect.Layouts.Util;

    /// <summary>
    /// Компоновка правильно расставленных санитарных объектов
    /// </summary>
    [Serializable]
	public class ObjectCombination : GroupObject
	{                
        /// <summary>
        /// Public backing field of ShowerDrainProperties, so callers can assign it directly. When
        /// it is null, the property getter builds a default value in its place.
        /// </summary>
        public ShowerDrainGroupProperties m_showerDrainProperties;
        /// <summary>
        /// Not serialized. After deserialization SetValuesOnDeserialized refills it from
        /// RoomObjects, and the cloning constructor fills it with deep clones of the source's
        /// entries.
        /// </summary>
        [NonSerialized] private readonly RoomObjectCollection m_mainObjects = new RoomObjectCollection();
        /// <summary>
        /// Stays NaN until GetMuralArea stores the angle, in radians, between the segment and the
        /// reversed previous segment.
        /// </summary>
        private double m_cornerAngle = double.NaN;
        // MainObjectDistanceX имеет высший приоритет, променяя упомянутые DistanceX главных объектов, при расположении в пределах компоновки.
        public double RadiatorMountingHeight { get; set; } = 1000; //высота установки крепления батареи

        /// <summary>
        /// Shorthand for the shared AutoLayoutParams instance, so the walk, flank and bathtub
        /// enlargement settings are read fresh at each use.
        /// </summary>
        private static AutoLayoutParams AutoLayoutParams => AutoLayoutParams.Instance;

        /// <summary>
        /// GetWashbasin divides this by 1,000,000 before comparing it with the bands 2, 4, 8 and
        /// 12. A NaN value makes it return the first, narrowest washbasin.
        /// </summary>
        private double RoomArea { get; set; } = Double.NaN;        
    
        /// <summary>
        /// NaN means the main objects are centred within the available width. A number is used as
        /// the literal X offset by SetupRoomObjectsLocation, GetObjectArea, GetObjectWalkArea and
        /// the back-side shower drain connector.
        /// </summary>
        public double MainObjectDistanceX { get; set; }= Double.NaN;
        /// <summary>
        /// DeepClone sets this to false for the duration of base.DeepClone, so the cloning
        /// constructor skips copying the connector, and resets it to true in a finally block.
        /// </summary>
        private bool m_performConnectorClone = true;
        /// <summary>
        /// Holds one (width, thickness, height, mounting height) tuple per main object, in
        /// MainObjects order, plus the maxima. A MaxObjectsWidth of 0 is read across the class as
        /// "not filled yet" and triggers FillSizeData.
        /// </summary>
        public CombinationSizeData SizeData = new CombinationSizeData();
        /// <summary>
        /// Длина отрезка стены, на котором размещается компоновка.
        /// </summary>
        public double MuralSegmentLength { get; set; }
        /// <summary>
        /// основные объекты компоновки, которые должны входить в компоновку в обязательном порядке.
        /// На данные объекты реакция расположения не осуществляется.
        /// </summary>
        public RoomObjectCollection MainObjects => m_mainObjects;
        /// <summary>
        /// The first main object acts as the reference for mural sizing; it is null when
        /// MainObjects is empty.
        /// </summary>
        public RoomObject MuralObject => MainObjects.FirstOrDefault();

        /// <summary>
        /// Угол поворота компоновки.
        /// </summary>
        public double CornerAngle { get => m_cornerAngle; set => m_cornerAngle = value; }
        /// <summary>
        /// Угол поворота объекта в градусах.
        /// </summary>
        public double RotationAngle { get; set; }

        /// <summary>
        /// Комплект санитарных объектов.
        /// </summary>
        public SanitarySet SaniSet { get; set; }

        /// <summary>
        /// Дверь, используемая для ванны по умолчанию
        /// </summary>
        public static ISanitary DefaultShowerDoor { get; private set; }

        /// <summary>
        /// Static and shared by every combination; SetDefaultShowerScreen appends to it and
        /// GetDefaultShowerScreen picks from it by thickness.
        /// </summary>
        static readonly List<ISanitary> m_defaultShowerScreens = new List<ISanitary>();

        /// <summary>
        /// Возвращает экран для душевой по умолчанию
        /// </summary>
        /// <param name="thickness">толщина экрана</param>
        public static ISanitary GetDefaultShowerScreen(double thickness)
        {
            // With no registered screen there is nothing to offer.
            if (m_defaultShowerScreens.Count == 0)
                return null;

            // A single screen is returned whatever its thickness.
            if (m_defaultShowerScreens.Count == 1)
                return m_defaultShowerScreens[0];

            // The search starts with the first screen as the best match and scans the rest.
            double minDif = Math.Abs(m_defaultShowerScreens[0].Thickness - thickness);
            ISanitary minSani = m_defaultShowerScreens[0];

            for (int i = 1; i < m_defaultShowerScreens.Count; i++)
            {
                double dif = Math.Abs(m_defaultShowerScreens[i].Thickness - thickness);

                // On equal distance the thicker screen wins. For screens of 6, 10 and 14 and a
                // requested 8, both 6 and 10 are 2 away, and 10 replaces 6 because 10 > 8.
                if (dif < minDif || (dif == minDif && m_defaultShowerScreens[i].Thickness > thickness))
                {
                    minDif = dif;
                    minSani = m_defaultShowerScreens[i];
                }
            }

            return minSani;
        }

        /// <summary>
        /// Устанавливает объект для дефолтной двери ванны
        /// </summary>
        /// <param name="showerDoor"></param>
        public static void SetDefaultShowerDoor(ISanitary showerDoor)
        {
            // Stored statically; FillConstructiveObjects clones it for each tray shower that has
            // no cabinet in its set.
            DefaultShowerDoor = showerDoor;
        }

        /// <summary>
        /// Устанавливает объект для дефолтного экрана
        /// </summary>      
        public static void SetDefaultShowerScreen(ISanitary showerScreen)
        {
            // Each call appends, so the same screen registered twice appears twice in the list.
            m_defaultShowerScreens.Add(showerScreen);
        }

        /// <summary>
        /// Тип компоновки(если нет основного объекта)
        /// </summary>
        public SaniObjectType SaniType { get;  }

        /// <summary>
        /// Тип стен объекта компоновки.
        /// </summary>
        public SaniMuralTypes MuralType { get; private set; }

        /// <summary>
        /// Тип душевой(если выбрана душевая)
        /// </summary>
        public ShowerTypes ShowerType { get; private set; }
        
        /// <summary>
        /// Reading this never yields null: a null value, whether from construction or from the
        /// setter, is replaced on the next read by a default built from the first main object.
        /// </summary>
        public ShowerDrainGroupProperties ShowerDrainProperties
        {
            get
            {
                if (m_showerDrainProperties == null)
                {
                    // Created once, from whatever the first main object is at the time of the
                    // first read; an empty MainObjects gives a null sanitary object.
                    ISanitary mainSani = MainObjects.Count > 0 ? MainObjects[0].SanitaryObject : null;

                    // The height argument is 100 only when
                    // ShowerDrainGroupConstructor.IsLinearDrain accepts the main object's type ID;
                    // otherwise it is NaN.
                    double height = mainSani == null || !ShowerDrainGroupConstructor.IsLinearDrain(mainSani.GetObjectTypeID()) ? Double.NaN : 100;

                    // The remaining constructor arguments are fixed numbers, so every lazily
                    // created property set starts from the same defaults.
                    m_showerDrainProperties = new ShowerDrainGroupProperties(mainSani, 1000, 1000, Double.NaN, height, 2, Double.NaN);
                }
                return m_showerDrainProperties;
            }
            set
            {
                m_showerDrainProperties = value;
            }
        }

        /// <summary>
        /// Установка компоновки в уже существующую групповую конструкцию.
        /// </summary>
        public GroupObject BaseGroup { get; set; }

        /// <summary>
        /// Толщина задней стены для основного объекта.
        /// </summary>
		public double BackMuralThickness { get; set; }

        /// <summary>
        /// Ширина задней стены для основного объекта.
        /// </summary>
        public double BackMuralWidth { get; set; }

        /// <summary>
        /// Внутренний угол(используется типом объекта Shower, bathtub).
        /// </summary>
        public bool InnerCorner { get; private set; }

        /// <summary>
        /// Точки углов(используется типом объекта Shower, bathtub).
        /// </summary>
        public bool NoCorners { get; private set; }

        /// <summary>
        /// Точки углов(используется типом объекта Shower, bathtub).
        /// </summary>
        public bool NoExternalCorner { get; private set; }

        /// <summary>
        /// Предпочтитаемая точка установки(используется типом объекта Shower, bathtub).
        /// </summary>
        public Point2D PrefferedPoint { get; set; }        

        /// <summary>
        /// Точка установки, всегда находится на контуре помещения, обычно, попадает на вершину угла помещения.
        /// Используется для определения внутреннего конца компоновки.
        /// </summary>
        public Point2D PlacePoint { get; private set; }

        /// <summary>
        /// Дефолтная точка установки
        /// </summary>
        /// <param name="point">Стартовая точка</param>
        public void SetPlacePoint(Point2D point) { PlacePoint = point; }

        /// <summary>
        /// Цетральная точка отрезка, на котором размещается компоновка.
        /// Используется для определения внутреннего конца компоновки.
        /// </summary>
        public Point2D SearchPoint { get; private set; }

        /// <summary>
        /// Устанавливает точку поиска
        /// </summary>
        /// <param name="point">Точка</param>
        public void SetSearchPoint(Point2D point) { SearchPoint = point; }

        /// <summary>
        /// Компоновка
        /// </summary>
		/// <param name="saniSet">комплект</param>
        /// <param name="saniType">Тип объекта</param>
		/// <param name="muralType">Тип размещения</param>
		/// <param name="roomArea">Площадь помещения</param>
		public ObjectCombination(SanitarySet saniSet, SaniObjectType saniType, SaniMuralTypes muralType, double roomArea) : this(saniSet, saniType, muralType, ShowerTypes.Tray, roomArea, null)
        {
        }

        /// <summary>
        /// Used when the combination is placed into an existing group (Copy uses it too). It takes
        /// the given main object as is and does not query the set for objects, and the mural type
        /// is forced to No.
        /// </summary>
        public ObjectCombination(SanitarySet saniSet, RoomObject mainObj, SaniObjectType saniType, GroupObject baseGroup,  ShowerTypes showerType, double roomArea)
        {
            SaniSet = saniSet;
            SaniType = saniType;
            MuralType = SaniMuralTypes.No;
            ShowerType = showerType;
            MuralSegmentLength = Double.NaN;
            RotationAngle = Double.NaN;
            PlacePoint = Point2D.NaN;
            SearchPoint = Point2D.NaN;
            RoomArea = roomArea;
            // This is the only main object; no door, screen or mirror is added as in
            // FillConstructiveObjects.
            MainObjects.Add(mainObj);            
            BaseGroup = baseGroup;
            // Must follow the SaniType and MuralType assignments, because the placement flags are
            // derived from them.
            SetObjectPlaceRules();
        }

        /// <summary>
        /// Компоновка
        /// </summary>
        /// <param name="saniSet">комплект</param>
        /// <param name="saniType">Тип объекта</param>
        /// <param name="muralType">Тип размещения</param>
        /// <param name="roomArea">Площадь помещения</param>
        /// <param name="showerType">Тип душевой если выбранный объект - душевая</param>
        /// <param name="showerProp">свойства душевой с трапом</param>
        public ObjectCombination(SanitarySet saniSet, SaniObjectType saniType, SaniMuralTypes muralType, ShowerTypes showerType = ShowerTypes.Tray, double roomArea = Double.NaN, ShowerDrainGroupProperties showerProp = null)
		{
            // SaniType, MuralType and ShowerType must be set before FillConstructiveObjects, which
            // branches on all three.
            SaniSet = saniSet;
            SaniType = saniType;
			MuralType = muralType;
            ShowerType = showerType;

            // NaN marks these as not yet determined. The placement search later writes them, and
            // SetElementsConnector treats a NaN RotationAngle as "no rotation".
            MuralSegmentLength = Double.NaN;
            RotationAngle = Double.NaN;
            PlacePoint = Point2D.NaN;
            SearchPoint = Point2D.NaN;
            RoomArea = roomArea;
            // A null value here is replaced lazily by the ShowerDrainProperties getter. For drain
            // showers FillConstructiveObjects reads it after the shower is added, so the default
            // is built from that shower.
            m_showerDrainProperties = showerProp;

            // BaseGroup has not been assigned at this point, so the shower door and cabinet branch
            // inside runs for any shower that was found.
            FillConstructiveObjects();
           
            // Computes the placement flags from the type; serialization and cloning restore these
            // flags instead of recomputing them.
            SetObjectPlaceRules();

            foreach (RoomObject mainObject in MainObjects)
            {
                // The returned bounds are not kept here.
                mainObject.GetBoundsFromDB();
            }
            // A bathtub accepted by IsFreeStandingBath with no mural gets a default tilt of 10
            // degrees. RotationAngle is held in radians, as the DegToRad call here and the
            // *180/Math.PI conversions elsewhere show.
            if (SaniType == SaniObjectType.BathTub && MuralType == SaniMuralTypes.No && MainObjects.Count > 0 && IsFreeStandingBath(MainObjects[0].SanitaryObject))
                RotationAngle = Utils.DegToRad(10);
        }

        /// <summary>
        /// Returns true only for a non-null object whose type ID equals 501008.
        /// </summary>
        public static bool IsFreeStandingBath(ISanitary sanitary) => sanitary != null && sanitary.GetObjectTypeID() == 501008;

        /// <summary>
        /// Заполняет основные объекты компоновки
        /// </summary>
        private void FillConstructiveObjects()
        {
            // Without a set, MainObjects is left unchanged; for a new instance it stays empty and
            // FillSizeData later returns early.
            if (SaniSet == null)
                return;

            // Cleared so that repeated calls do not stack duplicates.
            MainObjects.Clear();

            switch (SaniType)
            {
                // WC, bidet and radiator are added with CutOutFillingInMurals off; the bath keeps
                // the RoomObject default.
                case SaniObjectType.WC:
                    if (SaniSet.GetObjectOfType(SanitarySubCategoryTypes.WC) is ISanitary wc)
                        MainObjects.Add(new RoomObject(wc, true) { CutOutFillingInMurals = false });
                    break;
                case SaniObjectType.Bidet:
                    if (SaniSet.GetObjectOfType(SanitarySubCategoryTypes.Bidet) is ISanitary bidet)
                        MainObjects.Add(new RoomObject(bidet, true) { CutOutFillingInMurals = false });
                    break;
                case SaniObjectType.BathTub:
                    if (SaniSet.GetObjectOfType(SanitarySubCategoryTypes.Bath) is ISanitary bath)
                        MainObjects.Add(new RoomObject(bath, true));
                    break;
                case SaniObjectType.Shower:
                    // For drain showers the subcategory comes from the raw value 702000 instead of
                    // ShowerTray.
                    var shCategory = ShowerType == ShowerTypes.Drain ? (SanitarySubCategoryTypes)702000 : SanitarySubCategoryTypes.ShowerTray;
                    if (SaniSet.GetObjectOfType(shCategory) is ISanitary shower)
                        MainObjects.Add(new RoomObject(shower, true));

                    // The companion cabinet or door is added only after a shower object was found,
                    // so index 1 of MainObjects is always that companion.
                    if (BaseGroup == null && MainObjects.Count > 0)
                    {
                        if (ShowerType == ShowerTypes.Drain)
                        {
                            var sdCabinet = SaniSet.GetObjectOfType(SanitarySubCategoryTypes.Shower);
                            // Reading ShowerDrainProperties here may create its default from
                            // MainObjects[0], which is why the shower is added first.
                            var screen = GetDefaultShowerScreen(ShowerDrainProperties.Thickness);
                            if (sdCabinet != null || screen != null)
                            {
                                // Takes the set's shower cabinet if there is one; otherwise it
                                // clones the statically registered screen, so the shared default
                                // instance is not placed or modified.
                                RoomObject shCabinet = sdCabinet == null ? new RoomObject((ISanitary)screen.Clone(), true) : new RoomObject(sdCabinet, true);
                                if (shCabinet != null)
                                {
                                    shCabinet.CutOutFillingInMurals = false;
                                    MainObjects.Add(shCabinet);
                                }
                            }
                        }
                        else
                        {
                            var shCabinet = SaniSet.GetObjectOfType(SanitarySubCategoryTypes.Shower);
                            if (shCabinet != null || DefaultShowerDoor != null)
                            {
                                // The door depends on the tray's type ID, checked by
                                // EnabledShowerDoor against three accepted IDs.
                                SanitaryObjectType objectType = MainObjects[0].SanitaryObject.GetObjectType();
                                if (EnabledShowerDoor(objectType.ObjectTypeID))
                                {
                                    // The set's cabinet takes precedence; otherwise the static
                                    // default door is cloned.
                                    RoomObject showerDoor = shCabinet == null ? new RoomObject((ISanitary)DefaultShowerDoor.Clone(), true) : new RoomObject(shCabinet, true);

                                    // The door takes the tray's width and thickness, so it matches
                                    // the tray footprint whatever its catalogue size.
                                    showerDoor.Width = MainObjects[0].Width;
                                    showerDoor.Thickness = MainObjects[0].Thickness;
                                    showerDoor.CutOutFillingInMurals = false;
                                    MainObjects.Add(showerDoor);
                                }
                            }
                        }
                    }
                    break;
                case SaniObjectType.WashBasin:
                    // Sorting by ascending width is required by GetWashbasin, whose bands rely on
                    // the index order to find the first and last fitting widths.
                    List<ISanitary> washbasins = SaniSet.GetObjectsOfType(SanitarySubCategoryTypes.WashBasin);
                    washbasins.Sort((ISanitary x, ISanitary y) =>
                    {
                        return x.Width.CompareTo(y.Width);
                    });
                    var wb = GetWashbasin(washbasins);
                    var needMirror = true;
                    if (wb != null)
                    {
                        // Only a washbasin on a bottom-type mural cuts its filling out of the
                        // mural.
                        bool cutOutFillingInMurals = MuralType == SaniMuralTypes.Bottom;
                        MainObjects.Add(new RoomObject(wb, true) { CutOutFillingInMurals = cutOutFillingInMurals });

                        // A washbasin whose covered categories include Mirror already provides
                        // one, so no separate mirror is searched.
                        if (SanitarySet.GetCoveredCategories(wb.GetObjectType()).Contains(SanitarySubCategoryTypes.Mirror))
                        {
                            needMirror = false;
                        }
                    }
                    if (needMirror)
                    {
                        ISanitary mirror = null;
                        TypeGroup mirrorGroup = SaniSet.GetTypeGroup(SanitarySubCategoryTypes.Mirror);
                        if (mirrorGroup != null)
                        {
                            // Takes the first mirror in the group that the set supports and that
                            // fits the case. With no washbasin, the mirror must itself cover the
                            // WashBasin category; with a washbasin, it must not. The && binds
                            // tighter than ||, which splits the test into these two cases.
                            foreach (ISanitary san in mirrorGroup)
                            {
                                SanitaryObjectType objectType = san.GetObjectType();
                                if (SaniSet.SupportsObjectType(objectType))
                                {
                                    List<SanitarySubCategoryTypes> objectCateoriesList = SanitarySet.GetCoveredCategories(objectType);
                                    if (wb == null && objectCateoriesList.Contains(SanitarySubCategoryTypes.WashBasin) || wb != null && !objectCateoriesList.Contains(SanitarySubCategoryTypes.WashBasin))
                                    {
                                        mirror = san;
                                        break;
                                    }
                                }
                            }
                        }
                        if (mirror != null)
                        {
                            MainObjects.Add(new RoomObject(mirror, true) { CutOutFillingInMurals = false });
                        }
                    }

                    break;
                case SaniObjectType.Radiator:
                    if (SaniSet.GetObjectOfType(SanitarySubCategoryTypes.Radiator) is ISanitary radiator)
                        MainObjects.Add(new RoomObject(radiator, true) { CutOutFillingInMurals = false });
                    break;
                default:
                    // Any other type makes the constructor throw.
                    throw new NotImplementedException("Unknown type of the sanitary object");
            }
        }

        /// <summary>
        /// Можно ли использовать дверь для душевой, зависит от основного объекта
        /// </summary>
        /// <param name="typeId">Id типа основного объекта</param>
        private bool EnabledShowerDoor(uint typeId)
        {
            // Only these three main object type IDs accept a shower door; every other ID returns
            // false.
            if (typeId == 505001)
                return true;
            if (typeId == 505005)
                return true;
            if (typeId == 505007)
                return true;

            return false;
        }

        /// <summary>
        /// Выбирает раковину.
        /// </summary>
        private ISanitary GetWashbasin(List<ISanitary> washbasins)
        {
            // Default result is the narrowest washbasin, or null for a null or empty list.
            ISanitary ss = washbasins == null || washbasins.Count == 0 ? null : washbasins[0];
            // Without a room area there is no band to match, so the narrowest one is used.
            if (Double.IsNaN(RoomArea))
                return ss;

            // The area is divided by 1,000,000 and compared against upper bands of 2, 4, 8 and 12,
            // each with a 0.001 tolerance.
            double ra = RoomArea / 1000000;
            int minSizeIndex = -1;
            int maxSizeIndex = -1;
            double dd = 0.001;

            // Walks the width-sorted list. minSizeIndex marks the first width in the band and
            // maxSizeIndex the entry before the first wider one. Example: widths 350, 400, 600,
            // 700, 900 with ra 3.5 (band 400..800): 350 is skipped, min becomes 1, then 900 sets
            // max to 3 and stops. The midpoint index (1+3)/2 = 2 returns the 600 one.
            for (int i = 0; i < washbasins.Count; i++)
            {
                SanitaryObjectType st = washbasins[i].GetObjectType();
                // Entries with these two type IDs are never chosen by the band search.
                if (st.ObjectTypeID == 507012 || st.ObjectTypeID == 507013)
                    continue;

                double ssWidth = washbasins[i].Width;
                if (ra < 2 + dd)
                {
                    if (ssWidth <= 400)
                    {
                        if (minSizeIndex < 0)
                            minSizeIndex = i;

                        continue;
                    }
                    maxSizeIndex = i - 1;
                    break;
                }

                if (ra < 4 + dd)
                {
                    if (ssWidth < 400)
                        continue;

                    if (ssWidth <= 800)
                    {
                        if (minSizeIndex < 0)
                            minSizeIndex = i;

                        continue;
                    }
                    maxSizeIndex = i - 1;
                    break;
                }

                if (ra < 8 + dd)
                {
                    if (ssWidth < 800)
                        continue;

                    if (ssWidth <= 1200)
                    {
                        if (minSizeIndex < 0)
                            minSizeIndex = i;

                        continue;
                    }
                    maxSizeIndex = i - 1;
                    break;
                }

                if (ra < 12 + dd)
                {
                    if (ssWidth < 1200)
                        continue;

                    if (ssWidth <= 1600)
                    {
                        if (minSizeIndex < 0)
                            minSizeIndex = i;

                        continue;
                    }
                    maxSizeIndex = i - 1;
                    break;
                }
                else
                {
                    // In the largest band, the first washbasin of at least 1600 is taken as both
                    // bounds.
                    if (ssWidth >= 1600)
                    {
                        minSizeIndex = i;
                        maxSizeIndex = i;
                        break;
                    }

                }
            }

            // When no wider entry ended the band, or the first entry was already too wide (which
            // gives i - 1 = -1), the upper bound becomes the last, widest entry.
            if (maxSizeIndex < 0)
                maxSizeIndex = washbasins.Count - 1;

            if (minSizeIndex >= 0)
            {
                if (maxSizeIndex >= 0)
                {
                    // Integer division picks the lower middle of the matching range. Example:
                    // indices 2..5 give 3.
                    int minIndex = (minSizeIndex + maxSizeIndex) / 2;
                    return washbasins[minIndex];
                }
                return washbasins[minSizeIndex];
            }

            if (maxSizeIndex >= 0)
                return washbasins[maxSizeIndex];
           

            // Reached only when both indices stay negative, which happens for an empty list; it
            // then returns null.
            return ss;
        }

		/// <summary>
		/// Разворачивает различные стенки и объекты таким образом, чтобы компоновка корректно выглядела.
		/// </summary>
		/// <param name="room">Помещение.</param>
		/// <param name="applyConnector">Применять ли размещение на привязке.</param>
		public void ConstructCombination(Room room, bool applyConnector)
		{
            // SizeData is computed on first use; SetupRoomObjectsLocation below indexes
            // SizeData.Sizes per main object.
            if (SizeData.MaxObjectsWidth == 0)
                FillSizeData();
			Mural preparedMural;
            // Drain showers take their own path: a ShowerDrainGroup replaces the mural and no
            // mural is built by ConstructMural.
            if(SaniType == SaniObjectType.Shower && MainObjects.Count > 0 && MainObjects[0].SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.ShowerDrain)
            {
                var showerDrain = new ShowerDrainGroup(ShowerDrainProperties, true);
                Add(showerDrain);
                RoomObject cabObject = null;
                if (MainObjects.Count > 1)
                {
                    // The optional second main object is the cabinet or screen added by
                    // FillConstructiveObjects.
                    cabObject = MainObjects[1];
                    Add(cabObject);
                }

                if (applyConnector && Connector != null)
                {
                    Mural helperMural = null;
                    // A back-side drain shower outside a base group gets a helper wall,
                    // BackMuralWidth by BackMuralThickness and as high as the room. The
                    // combination connector is then moved onto that wall's side face.
                    if (MuralType == SaniMuralTypes.BackSide && BaseGroup == null)
                    {
                        // Sizes[1].Item1 is the cabinet width after FillSizeData's rotation swap,
                        // so a rotated cabinet shifts the drain by its thickness.
                        double cabOffset = cabObject == null ? 0 : SizeData.Sizes[1].Item1;
                        
                        helperMural = new StandardMural()
                        {
                            Width = BackMuralWidth,
                            Thickness = BackMuralThickness,
                            Height = room.Height
                        };
                        Add(helperMural);

                        helperMural.Connector = Connector.Copy();
                        // When the helper wall sits at the start of its connector (X below 1), the
                        // drain is not pushed past the cabinet.
                        if (helperMural.Connector.Location.X < 1)
                            cabOffset = 0;
                        Point3D muralConnectorLoc = Connector.Matrix.Transform(helperMural.Connector.Location);
                        helperMural.GlobalConnector.Location = muralConnectorLoc;
                        helperMural.GlobalConnector.RotationZ = GlobalConnector.RotationZ;

                        SideFaceConnector sideConnector = new SideFaceConnector(helperMural.Faces[1]);
                        double distance = Double.IsNaN(MainObjectDistanceX) ? 0 : MainObjectDistanceX;
                        // The drain starts MainObjectDistanceX (0 when NaN) plus the cabinet
                        // offset along the helper wall's face.
                        sideConnector.Location = new Point3D(distance + cabOffset, 0, 0);
                        // From here on the combination's own Connector is the side-face connector,
                        // so every later copy and transform uses the helper wall as its base.
                        Connector = sideConnector;
                    }
                    double mountingH = showerDrain.GetDefaultMountingHeight();
                    // Only Z is replaced, with the drain's default mounting height; X and Y keep
                    // the connector's position.
                    Connector.Location = new Point3D(Connector.Location.X, Connector.Location.Y, mountingH);
                    showerDrain.Connector = Connector.Copy();
                    showerDrain.Connector.Location = Connector.Location;
                    // The connector's matrix maps its local location to room coordinates, and the
                    // group and the drain share that point.
                    Point3D showerLocation = Connector.Matrix.Transform(Connector.Location);
                    GlobalConnector.Location = showerLocation;
                    showerDrain.GlobalConnector.Location = showerLocation;
                    showerDrain.GlobalConnector.RotationZ = GlobalConnector.RotationZ;
                    showerDrain.UpdateHelperMurals();
                    foreach (RoomElement child in showerDrain.Children)
                    {
                        // Each drain child's current global location is passed as the offset
                        // relative to the drain's global connector, which re-derives the child's
                        // own connector.
                        SetChildConnector(child, child.GlobalConnector.Location, showerDrain.GlobalConnector);
                    }
                    if (cabObject != null)
                    {
                        // The same rule as in FillSizeData: a cabinet more than twice as wide as
                        // it is thick is turned 90 degrees. Example: 900 by 300 gives 450 > 300,
                        // so it is rotated and offset by 300.
                        bool addRotationZ = cabObject.Width / 2 > cabObject.Thickness;
                        cabObject.GlobalConnector.RotationZ = addRotationZ ? 90 : 0;
                        double cabOffset = addRotationZ ? cabObject.Thickness : 0;
                        // With the connector at the wall start (X below 1) the cabinet goes after
                        // the drain at UserWidth. Otherwise it goes before the drain at minus its
                        // width, or at 0 when rotated. Z cancels the drain's height so the cabinet
                        // stands at the drain's base level.
                        double relativeX = Connector.Location.X < 1 ?
                                           showerDrain.UserWidth :
                                           -(addRotationZ ? 0 : cabObject.Width);
                        SetChildConnector(cabObject, new Point3D(relativeX + cabOffset, 0, -showerDrain.GlobalConnector.Location.Z), showerDrain.GlobalConnector);
                    }

                    showerDrain.CutObject.CutOutFillingInMurals = true;
                    // The cut object always cuts the mural filling; for the drain object,
                    // RoomObjectConnectionRegion decides.
                    showerDrain.DrainObject.CutOutFillingInMurals = RoomObjectConnectionRegion.IsDrainObjectToBeCut(showerDrain.DrainObject);
                    showerDrain.SetUserLocationType();
                }
                else
                {
                    showerDrain.Connector = new DefaultConnector();
                    foreach (var child in showerDrain.Children)
                    {
                        showerDrain.Connector = new DefaultConnector();
                    }
                }
                // The shower drain path ends here, so the generic mural and object layout below
                // applies only to other combinations.
                return;
            }

            preparedMural = ConstructMural(room, applyConnector);
			if (preparedMural != null)
			{
				// Murals lower than 3 are hidden from the dimension output.
				if (preparedMural.Height < 3)
					preparedMural.ShowDimensionsInOutput = false;

				Add(preparedMural);
			}

            // A back-side tray shower gets a separate back wall. Its thickness equals
            // BackMuralThickness, which is how SetElementsConnector finds it again.
            if (SaniType == SaniObjectType.Shower && ShowerType == ShowerTypes.Tray && MuralType == SaniMuralTypes.BackSide)
            {
                var helperMural = new StandardMural()
                {
                    Width = BackMuralWidth,
                    Thickness = BackMuralThickness,
                    Height = room.Height
                };
                Add(helperMural);
            }

            // Main objects are added after the murals, so the murals come first among the
            // children.
            foreach (RoomObject mainObj in MainObjects)
                Add(mainObj);

			// The maxima computed here are the reference for centring each object and the mural.
			GetMaxObjectsSize(out double maxWidth, out double maxThickness);
			SetupObjectsLocation(preparedMural, maxWidth, maxThickness);
		}

        private void SetChildConnector(RoomElement child, Point3D childLocation, AbstractConnector globalConnector)
        {
            // childLocation is treated as a local offset from the given global connector, not as
            // an absolute point.
            Vector3D loc = new Vector3D(childLocation);
            // The child's connector is copied from the combination's Connector, not from the
            // globalConnector argument; only its location and rotation are recomputed.
            child.Connector = Connector.Copy();
            // RotationZ is in degrees and is converted before rotating the XY offset. Example:
            // rotation 90 and offset (200, 0, 50) from (1000, 500, 0) give the global point (1000,
            // 700, 50).
            var shiftXY = new Vector2D(loc.X, loc.Y).Rotate(Utils.DegToRad(globalConnector.RotationZ));
            child.GlobalConnector.Location = globalConnector.Location + new Vector3D(shiftXY, loc.Z);
            child.GlobalConnector.RotationZ += globalConnector.RotationZ;
            // Rotations accumulate and wrap at 360. Example: 300 plus 90 gives 30.
            child.GlobalConnector.RotationZ = child.GlobalConnector.RotationZ % 360;
            // The local connector location is back-solved through the inverse local matrix, so the
            // local and global connectors describe the same point.
            child.Connector.Location = child.LocalConnectorMatrix.Inverse.Transform(child.GlobalConnector.Location);
            child.Connector.RotationZ = child.Angle;
            child.InvalidateLocation();
            child.SetUserLocationType();
        }

        /// <summary>
        /// Получение габаритов для компоновки
        /// </summary>
        /// <param name="width">Ширина</param>
        /// <param name="thickness">Высота</param>
        /// <param name="withMural">Разметка на стены или нет</param>
        public void GetMaxObjectsSize(out double width, out double thickness, bool withMural = false)
        {
            width = 0;
            thickness = 0;

            // Inside a base group the group's own size rules. A connected group with DistanceY of
            // -0.1 or less loses that overhang from its thickness. Example: thickness 600 and
            // DistanceY -100 give 500.
            if (BaseGroup != null)
            {
                width = BaseGroup.Width;
                thickness = BaseGroup.Connector == null || (BaseGroup.DistanceY > -0.1) ? BaseGroup.Thickness : BaseGroup.Thickness + BaseGroup.DistanceY;
                return;
            }

            if (SizeData.MaxObjectsWidth == 0)
                FillSizeData();

            // Drain showers report the drain properties' size instead of the per-object maxima.
            if (SaniType == SaniObjectType.Shower && MainObjects.Count > 0 && MainObjects[0].SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.ShowerDrain)
            {
                width = ShowerDrainProperties.Width;
                thickness = ShowerDrainProperties.Thickness;
                return;
            }

            // width and thickness are still 0 at this point, so the SizeData maxima always apply
            // here.
            if (Math.Abs(width) < 1e-5 || Math.Abs(thickness) < 1e-5)
            {
                thickness = SizeData.MaxObjectsThickness;
                width = SizeData.MaxObjectsWidth;
            }

            // Any mural already added as a child can widen or deepen the reported size.
            foreach (var mural in Murals)
            {
                if (mural.Thickness > thickness)
                    thickness = mural.Thickness;
                if (mural.Width > width)
                    width = mural.Width;
            }
            // For bathtubs the caller can ask to include the enlarged mural object bounds, which
            // add BathTubMuralEnlargement on both axes.
            if (withMural && MuralObject != null && SaniType == SaniObjectType.BathTub)
            {
                var rect = GetMuralObjectBounds();
                if (rect.Width > 0 && rect.Height > 0)
                {
                    width = Math.Max(width, rect.Width);
                    thickness = Math.Max(thickness, rect.Height);
                }
            }
        }
        private Mural ConstructMural(Room room, bool applyConnector)
        {
            
            // Uses the segment length stored by the placement search as the back wall width; while
            // it is still NaN, the mural is sized from that NaN.
            var muralArea = GetMuralArea(room, applyConnector, MuralSegmentLength, out double muralHeight, out double mountingHeight);
            if (muralArea == null)
                return null;

            bool opt = false;
            // A back-side tray shower removes a strip of BackMuralThickness from the bottom of the
            // area. That is the same thickness as the separate back wall added in
            // ConstructCombination. The area is then shifted so its bounds start at the origin
            // again.
            if (SaniType == SaniObjectType.Shower && ShowerType == ShowerTypes.Tray && MuralType == SaniMuralTypes.BackSide)
            {
                Rectangle2D area = muralArea.GetBounds();
                Rectangle2D subArea = new Rectangle2D(0, 0, area.Width, BackMuralThickness);
                muralArea.Subtract(new Area(subArea));
                area = muralArea.GetBounds();
                muralArea.Transform(AffineTransform.GetTranslateInstance(-area.X, -area.Y));
                // A mural lower than 1 under an object mounted at floor level has automatic tiling
                // turned off.
                if (muralHeight < 1 && (MuralObject.GlobalMountingHeight < 0.1))
                    opt = true;
            }
            if (muralArea == null)
                return null;

            // Wall-hung types with a back mural get a plain box mural with an optimized height,
            // built from the area's bounds.
            if (SaniType == SaniObjectType.WashBasin || SaniType == SaniObjectType.Bidet || SaniType == SaniObjectType.WC)
            {
                if (MuralType == SaniMuralTypes.BackSide)
                {
                    Rectangle2D r = muralArea.GetBounds();

                    return new StandardMural
                    {
                        Width = r.Width,
                        Thickness = r.Height,
                        Height = muralHeight,
                        OptimizeHeight = true
                    };
                }
            }
            if (MuralType == SaniMuralTypes.Bottom)
            {
                var r = muralArea.GetBounds();

                // Bottom murals become a SanitaryMural around the object. Bathtubs get half of
                // BathTubMuralEnlargement as their margin, other types 0.
                var mural = new SanitaryMural(muralArea);
                var enlargement = SaniType == SaniObjectType.BathTub ? AutoLayoutParams.Instance.BathTubMuralEnlargement / 2.0 : 0;
                // The width left over beside the object and its margins, clamped at 0. Example:
                // area 2000, bath 1700 and enlargement 100 on each side leave 100.
                var width = Math.Max(r.Width - MuralObject.Width - enlargement * 2.0, 0.0);

                mural.Height = muralHeight;

                if (muralHeight < 1 && (MuralObject.GlobalMountingHeight < 0.1))
                    mural.ForbidAutoTiling = true;

                mural.SanitaryImmurementParent = MuralObject;
                // The second argument is the part of the mural above the object's mounting height.
                // The corner-cutting flag is fixed to true except for bathtubs, which follow the
                // layout setting.
                mural.SetParameters(enlargement, muralHeight - mountingHeight, 40, SaniType == SaniObjectType.BathTub ? AutoLayoutParams.Instance.BathTubMuralCutCorners : true);
                // A bathtub mural with more than 1 of leftover width may be resized. If the bath
                // is already connected and no X offset was chosen, its current DistanceX is kept
                // as the offset, so the relayout does not move it.
                if (SaniType == SaniObjectType.BathTub && width > 1)
                {
                    mural.CorrectMuralSize = true;
                    mural.MaxAdjoiningDistance = AutoLayoutParams.Instance.BathMuralLengthDifference;
                    if (MuralObject.Connector != null && double.IsNaN(MainObjectDistanceX))
                        MainObjectDistanceX = MuralObject.DistanceX;
                }
                return mural;
            }

            if (muralArea == null)
                return null;

            // Every other case gets a free-form mural. Height is optimized only for WC, bidet and
            // washbasin, and tiling is forbidden only when the tray-shower test above set opt.
            return new FreeMural(muralArea)
            {
                Height = muralHeight,
                OptimizeHeight = SaniType == SaniObjectType.WashBasin || SaniType == SaniObjectType.Bidet || SaniType == SaniObjectType.WC,
                ForbidAutoTiling = opt
            };
        }

        private void SetupObjectsLocation(RoomElement mural, double maxWidth, double maxThickness)
        {
            Area muralShape = mural != null ? mural.Shape : null;

            // Objects are positioned first, inside the mural's shape when there is one.
            SetupRoomObjectsLocation(muralShape, maxWidth, maxThickness);

            // Murals are reset to default connectors here; SetElementsConnector re-anchors them
            // later.
            foreach (var m in Murals)
                m.Connector = new DefaultConnector();

            // The mural is centred under the widest object, except for tray showers, where it
            // starts at 0. Example: maxWidth 800 and mural 600 give 100.
            if (mural != null)
                mural.DistanceX = (SaniType != SaniObjectType.Shower || ShowerType != ShowerTypes.Tray) ? (maxWidth - mural.Width) / 2 : 0;
        }

        /// <summary>
        /// Располагает основные объекты компоновки с учетом контура помещения.
        /// </summary>
        /// <param name="muralShape">Область контура помещения.</param>
        public void SetupRoomObjectsLocation(Area muralShape, double maxWidth, double maxThickness)
        {
            // Objects inside a base group keep their positions.
            if (BaseGroup != null)
                return;

            for (int i = 0; i < MainObjects.Count; i++)
            {
                
                RoomObject roomObject = MainObjects[i];

                roomObject.Connector = new DefaultConnector();
                
                // Despite its name, this value becomes the object's Y coordinate inside the
                // combination.
                double thickness = 0;
                // Relies on SizeData.Sizes being in the same order as MainObjects, as FillSizeData
                // builds it.
                var sizes = SizeData.Sizes[i];
                double mountingHeight = sizes.Item4;
                if (SaniType == SaniObjectType.Radiator)
                {
                    // Radiators with a low mounting height are lifted to RadiatorMountingHeight;
                    // see CorrectRadiatorMountingHeight.
                    mountingHeight = CorrectRadiatorMountingHeight(mountingHeight, sizes.Item3);
                }
                // Centred on the widest object unless an explicit offset is set. Example: maxWidth
                // 900 and object 600 give 150.
                double distanceX = Double.IsNaN(MainObjectDistanceX) ? (maxWidth - sizes.Item1) / 2 : MainObjectDistanceX;

                Rectangle2D bounds = null;
                if (muralShape != null)
                    bounds = muralShape.GetBounds();

                bool cutOutFillingInMurals = true;

                if (SaniType == SaniObjectType.Shower)
                {
                    if (i == 0)
                    {
                        // Drain showers use the drain properties' offsets directly.
                        if (ShowerType == ShowerTypes.Drain && ShowerDrainProperties != null)
                        {
                            thickness = ShowerDrainProperties.DistanceY;
                            distanceX = ShowerDrainProperties.DistanceX;
                        }
                        else
                            thickness = bounds == null ? 0 : (bounds.Height - sizes.Item2) / 2;
                    }
                    else if (i == 1)
                    {
                        if(ShowerType == ShowerTypes.Drain)
                        {
                            // The drain shower's companion goes to X 0 when the group is connected
                            // and sits more than 1 along its wall, otherwise right after the
                            // widest extent. It sits at floor level and turns 90 degrees under the
                            // same width-versus-thickness rule as FillSizeData.
                            distanceX = Connector != null && DistanceX > 1 ? 0 : maxWidth;
                            
                            thickness = 0;
                            mountingHeight = 0;

                            roomObject.Angle = SizeData.Sizes[i].Item1 / 2 > SizeData.Sizes[i].Item2 ? 90 : 0;
                        }
                       
                        // The shower companion, door or cabinet, never cuts the mural filling.
                        cutOutFillingInMurals = false;
                    }
                }
                else if (bounds != null && i == 0)
                {
                    // Against a back or corner mural the first object stands in front of it, at
                    // the mural's full depth.
                    if (MuralType == SaniMuralTypes.BackSide || MuralType == SaniMuralTypes.Corner)
                        thickness = bounds.Height;
                    else if (MuralType == SaniMuralTypes.Bottom)
                    {
                        if(SaniType == SaniObjectType.BathTub)
                        {
                            // A bath on a bottom mural sits half the enlargement in from the edge;
                            // other bottom-mural objects are centred in depth.
                            thickness = AutoLayoutParams.BathTubMuralEnlargement / 2;
                        }
                        else
                        {
                            thickness = (maxThickness - roomObject.Thickness) / 2;
                        }
                    }
                }

                // Negative offsets, for objects thicker than the reference depth, are clamped to
                // 0.
                if (thickness < 0)
                    thickness = 0;

                roomObject.Location = new Point3D(distanceX, thickness, mountingHeight);
                // Bidets, washbasins and WCs never cut the mural filling.
                cutOutFillingInMurals &= SaniType != SaniObjectType.Bidet && SaniType != SaniObjectType.WashBasin && SaniType != SaniObjectType.WC;

                // Without a mural, objects whose lowest mounting height is not below the floor do
                // not cut the filling either.
                if (muralShape == null && SizeData.ObjectsMinZ > -0.1)
                    cutOutFillingInMurals = false;

                roomObject.CutOutFillingInMurals = cutOutFillingInMurals;
            }
        }

        private void SetObjectPlaceRules()
        {
            // Showers and bathtubs always look for inner corners; WCs and bidets do so only in
            // corner mode.
            InnerCorner = (SaniType == SaniObjectType.Shower || SaniType == SaniObjectType.BathTub) ||
                             ((SaniType == SaniObjectType.WC || SaniType == SaniObjectType.Bidet) && MuralType == SaniMuralTypes.Corner);
            // Only washbasins allow external corners, and only washbasins set NoCorners.
            NoExternalCorner = !(SaniType == SaniObjectType.WashBasin);
            NoCorners = SaniType == SaniObjectType.WashBasin;
            PrefferedPoint = Point2D.NaN;
        }

        /// <summary>
        /// Возвращает длину зоны проходимости у передней части компоновки для определённого типа объекта.
        /// </summary>
        /// <returns>Длина зоны проходимости.</returns>
        public double GetWalkFrontValue()
        {
            // Unlisted types return NaN.
            double playerWidth = Double.NaN;
            switch (SaniType)
            {
                case SaniObjectType.WC:
                case SaniObjectType.Bidet:
                    playerWidth = AutoLayoutParams.FrontWalkWCBidet;
                    break;
                case SaniObjectType.BathTub:
                    playerWidth = AutoLayoutParams.FrontWalkBath;
                    break;
                case SaniObjectType.WashBasin:
                    playerWidth = AutoLayoutParams.FrontWalkWashbasin;
                    break;
                case SaniObjectType.Shower:
                    playerWidth = AutoLayoutParams.FrontWalkShower;
                    break;
                case SaniObjectType.Radiator:
                    // Radiators need no free space in front.
                    playerWidth = 0;
                    break;
                default:
                    break;
            }

            return playerWidth;
        }

        /// <summary>
        /// Возвращает длину зоны проходимости спереди с левой стороны компоновки.
        /// </summary>
        /// <returns>Длина зоны проходимости.</returns>
        public double GetWalkFlankValueLeft()
        {
            // Outside a base group the plain flank value is returned.
            double result = this.GetWalkFlankValue();
            if (BaseGroup == null)
                return result;
            double walk = result;
            switch (SaniType)
            {
                case SaniObjectType.WC:
                    var wc = MainObjects[0];
                    // A WC already at the group's left edge (X below 10) keeps the full flank.
                    if (wc.GlobalConnector.Location.X < 10)
                        break;
                    foreach (var obj in BaseGroup.RoomObjects)
                    {
                        if (obj.SanitaryObject.EqualsObjectID(wc.SanitaryObject))
                            continue;
                        double x = obj.GlobalConnector.Location.X;
                        double y = obj.GlobalConnector.Location.Y;
                        // Another object of the group near the left edge (X below 10) and deeper
                        // than 100 blocks the left walkway.
                        if (x < 10 && y > 100)
                        {
                            walk = 0;
                            break;
                        }
                    }
                    break;
                case SaniObjectType.WashBasin:
                    // Only the first mural of the group decides, since the loop breaks in both
                    // branches. If that mural starts within 50 of X 0, the walkway is removed.
                    foreach (var mr in BaseGroup.Murals)
                    {
                        if (Math.Abs(mr.GlobalConnector.Location.X) >= 50)
                            break;
                        walk = 0;
                        break;
                    }

                    break;
            }
            return walk;
        }

        /// <summary>
        /// Возвращает длину зоны проходимости спереди с правой стороны компоновки.
        /// </summary>
        /// <returns>Длина зоны проходимости.</returns>
        public double GetWalkFlankValueRight()
        {
            double result = this.GetWalkFlankValue();
            if (BaseGroup == null)
                return result;
            double walk = result;
            switch (SaniType)
            {
                case SaniObjectType.WC:
                    var wc = MainObjects[0];
                    // A WC whose connector is within 10 of the group's width keeps the full flank.
                    if (Math.Abs(wc.GlobalConnector.Location.X - BaseGroup.Width) < 10)
                        break;
                    foreach (var obj in BaseGroup.RoomObjects)
                    {
                        if (obj.SanitaryObject.EqualsObjectID(wc.SanitaryObject))
                            continue;

                        double x = obj.GlobalConnector.Location.X;

                        // Another object of the group at the right edge and deeper than 100 blocks
                        // the right walkway.
                        if (obj.GlobalConnector.Location.Y > 100 && Math.Abs(x - BaseGroup.Width) < 10)
                        {
                            walk = 0;
                            break;
                        }
                    }
                    break;
                case SaniObjectType.WashBasin:
                    double w = BaseGroup.Width;
                    foreach (var mr in BaseGroup.Murals)
                    {
                        // Only unrotated murals are checked. One ending within 50 of the group's
                        // width removes the walkway.
                        if (Math.Abs(mr.GlobalConnector.RotationZ) > 1)
                            continue;
                        if (Math.Abs(mr.GlobalConnector.Location.X + mr.Width - w) >= 50)
                            continue;
                        walk = 0;
                        break;
                    }

                    break;
            }
            return walk;
        }

        /// <summary>
        /// Возвращает длину зоны проходимости спереди компоненты.
        /// </summary>
        /// <returns>Длина зоны проходимости.</returns>
        public double GetWalkFlankValue()
        {
            // Left and right flanks both start from this per-type value.
            return GetWalkFlankValue(SaniType);
        }

        public static double GetWalkFlankValue(SaniObjectType saniType)
        {
            double flankWidth = Double.NaN;
            switch (saniType)
            {

                case SaniObjectType.WC:
                case SaniObjectType.Bidet:
                    flankWidth = AutoLayoutParams.FlankWalkWCBidet;
                    break;
                case SaniObjectType.BathTub:
                    flankWidth = AutoLayoutParams.FlankWalkBath;
                    break;
                case SaniObjectType.WashBasin:
                    flankWidth = AutoLayoutParams.FlankWalkWashbasin;
                    break;
                case SaniObjectType.Shower:
                    flankWidth = AutoLayoutParams.FlankWalkShower;
                    break;
                case SaniObjectType.Radiator:
                    // Radiators use a fixed flank of 40; unlisted types return NaN.
                    flankWidth = 40;
                    break;
                default:
                    break;
            }

            return flankWidth;
        }

        


        /// <summary>
        /// Определяет варианты установки объекта.
        /// </summary>
        /// <param name="cpp">Параметры размещения.</param>
        /// <param name="applyConnector">Применять ли размещение на привязке.</param>
        /// <param name="properties">Свойства сегментов помещения.</param>
        /// <returns>точки вставки объекта</returns>
        internal List<Point2D> GetAvailablePlacePoints(CombinationPlaceParams cpp, bool applyConnector, List<RoomSegmentProperties> properties)
        {
            // A segment shorter than the widest object offers no place, and null is returned
            // instead of an empty list.
            double maxObjWidth = GetObjectsMaxWidth();
            if (cpp.Segment.Length < maxObjWidth)
                return null;

            Area muralArea = GetMuralArea(cpp.Room, applyConnector, cpp.Segment, (StreightLine2D)cpp.PrevSegment, out double muralHeight, out double mountingHeight);
            var objectArea = GetObjectArea(muralArea);
            Area walkArea = GetObjectWalkArea(muralArea);

            // Shower footprints are extended forward by the front walk depth, so the free floor in
            // front counts as occupied during the point search.
            if (cpp.Combination.SaniType == SaniObjectType.Shower && cpp.Combination.BaseGroup == null)
            {
                Rectangle2D r = objectArea.GetBounds();
                objectArea.Add(new Rectangle2D(r.MinX, r.MaxY, r.Width, this.GetWalkFrontValue()));
            }


            if (cpp.Combination.SaniType == SaniObjectType.Bidet)
            {
                bool isLeftWcBidetCombination = cpp.PreviousPlace != null && cpp.PreviousPlace.Type == SaniObjectType.WC;
                bool leftWcMuralIsCorner = cpp.PreviousPlace != null && cpp.PreviousPlace.MuralType == SaniMuralTypes.Corner;
                bool bidetMuralIsCorner = cpp.Combination.MuralType == SaniMuralTypes.Corner;

                // A bidet directly after a WC on the same run is pinned next to it, unless either
                // one is in corner mode.
                bool needFixBidet = isLeftWcBidetCombination && !bidetMuralIsCorner && !leftWcMuralIsCorner;
                return FindBestLocationPoints(needFixBidet, cpp, objectArea, walkArea);
            }

            return FindBestLocationPoints(false, cpp, objectArea, walkArea);
        }

        /// <summary>
        /// Определяет место установки компоновки.
        /// </summary>
        /// <param name="cpp">Параметры размещения.</param>
        /// <param name="applyConnector">Применять ли размещение на привязке.</param>
        /// <param name="properties">Свойства сегментов помещения.</param>
        /// <returns>Место установки компоновки</returns>
        internal CombinationPlace TryPlaceCombination(CombinationPlaceParams cpp, bool applyConnector, List<RoomSegmentProperties> properties)
        {
            // The same length check as GetAvailablePlacePoints, but it returns
            // CombinationPlace.NoPlace.
            double maxObjWidth = GetObjectsMaxWidth();
            if (cpp.Segment.Length < maxObjWidth)
                return CombinationPlace.NoPlace;

            bool needFixBidet = cpp.Combination.SaniType == SaniObjectType.Bidet &&
                cpp.PreviousPlace != null && cpp.PreviousPlace.Type == SaniObjectType.WC &&
                cpp.PreviousPlace.MuralType != SaniMuralTypes.Corner &&
                cpp.Combination.MuralType != SaniMuralTypes.Corner;

            Area muralArea = GetMuralArea(cpp.Room, applyConnector, cpp.Segment, (StreightLine2D)cpp.PrevSegment, out double muralHeight, out double mountingHeight);
            Area objectArea = GetObjectArea(muralArea);
            Area walkArea = GetObjectWalkArea(muralArea);

            if (cpp.Combination.SaniType == SaniObjectType.Shower && cpp.Combination.BaseGroup == null)
            {
                Rectangle2D r = objectArea.GetBounds();
                objectArea.Add(new Rectangle2D(r.MinX, r.MaxY, r.Width, this.GetWalkFrontValue()));
            }

            // Takes the first candidate and applies corner and base-group adjustments. The corner
            // point and angle then drive the area transform in the private overload.
            Point2D locationPoint = FindBestLocationPoint(needFixBidet, cpp, objectArea, walkArea, out Point2D cornerPoint, out double cornerAngle);
            return TryPlaceCombination(locationPoint, cpp, applyConnector, properties, objectArea, walkArea, cornerPoint, cornerAngle, muralHeight, mountingHeight);
        }

        /// <summary>
        /// Определяет место установки компоновки в заданной точке.
        /// </summary>
        /// <param name="locationPoint">Точка установки.</param>
        /// <param name="cpp">Параметры размещения.</param>
        /// <param name="applyConnector">Применять ли размещение на привязке.</param>
        /// <param name="properties">Свойства сегментов помещения.</param>
        /// <returns>Место установки компоновки</returns>
        internal CombinationPlace TryPlaceCombination(Point2D locationPoint, CombinationPlaceParams cpp, bool applyConnector, List<RoomSegmentProperties> properties)
        {
            Area muralArea = GetMuralArea(cpp.Room, applyConnector, cpp.Segment, (StreightLine2D)cpp.PrevSegment, out double muralHeight, out double mountingHeight);
            Area objectArea = GetObjectArea(muralArea);
            Area walkArea = GetObjectWalkArea(muralArea);

            if (cpp.Combination.SaniType == SaniObjectType.Shower && cpp.Combination.BaseGroup == null)
            {
                Rectangle2D r = objectArea.GetBounds();
                objectArea.Add(new Rectangle2D(r.MinX, r.MaxY, r.Width, this.GetWalkFrontValue()));
            }

            // A caller-given point has no corner data, so NaN and 0 are passed and corner mode
            // uses them as they are.
            return TryPlaceCombination(locationPoint, cpp, applyConnector, properties, objectArea, walkArea, Point2D.NaN, 0, muralHeight, mountingHeight);
        }

        private CombinationPlace TryPlaceCombination(Point2D locationPoint, CombinationPlaceParams cpp, bool applyConnector, List<RoomSegmentProperties> properties, Area objectArea, Area walkArea, Point2D cornerPoint, double cornerAngle, double objectHeight, double objectMountingHeight)
        {
            if (Point2D.IsNaN(locationPoint) || objectArea == null || walkArea == null)
                return CombinationPlace.NoPlace;

            Rectangle2D objectBounds = objectArea.GetBounds();

            // Only a bathtub with no mural and a set RotationAngle is turned by its own angle;
            // RotationAngle is in radians.
            double rotation = 0;
            if (SaniType == SaniObjectType.BathTub && MuralType == SaniMuralTypes.No && !double.IsNaN(RotationAngle))
                rotation = RotationAngle;

            AbstractConnector ac;
            Vector2D segmentVector = cpp.Segment.Vector;
            // The segment's angle from the X axis, negated to suit the area transforms below.
            double segmentAngle = -Vector2D.OrtX.GetAngle(segmentVector);
            Vector2D normal = segmentVector.Normal();
            normal.Normalize();

            Area placedObjectArea = objectArea.Clone();
            Area placedWalkArea = walkArea.Clone();

            // GetObjectArea normalizes its result to the origin except in the base-group case,
            // where the rectangle starts at the group's Y. The point moves back along the normal
            // by that amount.
            locationPoint -= objectBounds.Y * normal;

            if (MuralType == SaniMuralTypes.Corner)
            {
                TransformObjectArea(placedObjectArea, cpp.Segment, locationPoint, cornerPoint, cornerAngle);
                TransformObjectArea(placedWalkArea, cpp.Segment, locationPoint, cornerPoint, cornerAngle);
            }
            else
            {
                // The bath tilt rotates the object area only; the walk area keeps the plain
                // segment angle.
                placedObjectArea.Transform(AffineTransform.GetRotateInstance(segmentAngle + rotation));
                placedObjectArea.Transform(AffineTransform.GetTranslateInstance(locationPoint.X, locationPoint.Y));
                placedWalkArea.Transform(AffineTransform.GetRotateInstance(segmentAngle));
                placedWalkArea.Transform(AffineTransform.GetTranslateInstance(locationPoint.X, locationPoint.Y));
            }

            if (applyConnector)
            {
                Point2D objectSearchPoint = cpp.Segment.Center;
                // With connectors enabled, a connector is searched in the room near the segment
                // centre and the point. Otherwise a default connector takes the tilt, converted to
                // degrees.
                ac = Util.SearchConnector(cpp.Room, objectSearchPoint, locationPoint);
            }
            else
            {
                ac = new DefaultConnector();
                ac.RotationZ = rotation * 180 / Math.PI;
            }

            if (double.IsNaN(objectHeight))
                objectHeight = Util.GetObjectsMaxHeight(cpp.Combination);

            // Inside a base group the group's height overrides any computed height.
            if (BaseGroup != null)
                objectHeight = BaseGroup.Height;

            var place = new CombinationPlace(cpp.Combination.SaniType, ac, cpp.Segment, locationPoint, placedObjectArea, placedWalkArea, objectHeight, objectMountingHeight, objectBounds.Width, cpp.Combination.MuralType);
            // The points are written to cpp.Combination, which need not be this instance.
            cpp.Combination.PlacePoint = locationPoint;
            cpp.Combination.SearchPoint = cpp.Segment.Center;
            return place;
        }

        /// <summary>
        /// Определяет место установки компоновки с учётом номера попытки.
        /// </summary>
        /// <param name="cpp">Параметры размещения.</param>
        /// <param name="applyConnector">Применять ли размещение на привязке.</param>
        /// <param name="attemptNumber">Номер попытки размещения.</param>
        /// <returns>Место установки компоновки</returns>
        internal CombinationPlace TryPlaceCombination(CombinationPlaceParams cpp, bool applyConnector, int attemptNumber)
        {
            bool needFixBidet = cpp.Combination.SaniType == SaniObjectType.Bidet &&
                cpp.PreviousPlace != null && cpp.PreviousPlace.Type == SaniObjectType.WC &&
                cpp.PreviousPlace.MuralType != SaniMuralTypes.Corner &&
                cpp.Combination.MuralType != SaniMuralTypes.Corner;

            // Appending 0 keeps Max from throwing when there are no main objects. Example: no
            // objects give 0, so any segment passes.
            double maxObjWidth = MainObjects.Select(roomObject => roomObject.Width).Concat(new double[] { 0 }).Max();
            if (cpp.Segment.Length < maxObjWidth)
                return CombinationPlace.NoPlace;

            Area muralArea = GetMuralArea(cpp.Room, applyConnector, cpp.Segment, (StreightLine2D)cpp.PrevSegment, out double muralHeight, out double mountingHeight);
            Area objectArea = GetObjectArea(muralArea);
            Area walkArea = GetObjectWalkArea(muralArea);
            Rectangle2D objectBounds = objectArea != null ? objectArea.GetBounds() : new Rectangle2D();

            // The attempt number picks an alternative candidate. Unlike the other overloads, no
            // front walk strip is added for showers here.
            Point2D locationPoint = FindBestLocationPoint(needFixBidet, cpp, objectArea, walkArea, attemptNumber, out Point2D cornerPoint, out double cornerAngle);
            if (Point2D.IsNaN(locationPoint))
                return CombinationPlace.NoPlace;

            // The freshly built areas are transformed in place, so no clone is needed.
            TransformObjectArea(objectArea, cpp.Segment, locationPoint, cornerPoint, cornerAngle);
            TransformObjectArea(walkArea, cpp.Segment, locationPoint, cornerPoint, cornerAngle);

            AbstractConnector ac;
            if (applyConnector)
            {
                Point2D objectSearchPoint = cpp.Segment.Center;
                ac = Util.SearchConnector(cpp.Room, objectSearchPoint, locationPoint);
            }
            else
            {
                ac = new DefaultConnector();
            }

            if (double.IsNaN(muralHeight))
                muralHeight = Util.GetObjectsMaxHeight(cpp.Combination);

            return new CombinationPlace(cpp.Combination.SaniType, ac, cpp.Segment, locationPoint, objectArea, walkArea, muralHeight, mountingHeight, objectBounds.Width, cpp.Combination.MuralType);
        }

        /// <summary>
        /// Устанавливает соединители элементов компоновки относительно соединителя компоновки.
        /// </summary>
        public void SetElementsConnector()
        {
            Mural backMural = null;
            AbstractConnector sideConnector = Connector;

            // Back-side showers anchor every element except the back wall to that wall's face that
            // points along +X, found by matching BackMuralThickness within 1.
            if (MuralType == SaniMuralTypes.BackSide && SaniType == SaniObjectType.Shower)
            {
                foreach (Mural mural in Murals)
                {
                    if (Math.Abs(mural.Thickness - BackMuralThickness) < 1)
                    {
                        backMural = mural;
                        break;
                    }
                }

                if (backMural != null)
                {
                    foreach (ConstructionFace face in backMural.Faces)
                    {
                        // Accepts a face whose direction has a dot product with the X axis within
                        // 0.01 of 1.
                        if (Math.Abs(face.Direction * Vector2D.OrtX - 1) > 0.01)
                            continue;

                        sideConnector = new SideFaceConnector(face);
                        break;
                    }
                }
            }

            List<RoomElement> elements = Children.OfType<RoomElement>().ToList();
            if (backMural != null)
            {
                // The back wall is moved to the front so it gets its connector before the elements
                // attached to its face.
                elements.Remove(backMural);
                elements.Insert(0, backMural);
            }

            foreach (RoomElement element in elements)
            {
                // The back wall itself stays on the combination connector; everything else uses
                // the side-face connector when one was found.
                AbstractConnector baseConnector = ReferenceEquals(element, backMural) ? Connector : sideConnector;
                Point3D location = element.Connector.Location;
                // Heights are kept relative to the base connector's Z.
                double shiftZ = location.Z - baseConnector.Location.Z;
                double angle = 0;
                Vector2D shift = new Vector2D(location.X, location.Y);

                if (!double.IsNaN(RotationAngle))
                {
                    // In corner mode elements turn back by the corner rotation; a no-mural bathtub
                    // turns forward by its tilt. Example: RotationAngle π/2 in corner mode gives
                    // angle -90, and a shift of (100, 0) becomes (0, -100).
                    if (MuralType == SaniMuralTypes.Corner)
                    {
                        angle = -RotationAngle * 180 / Math.PI;
                        shift = shift.Rotate(-RotationAngle);
                    }
                    else if (MuralType == SaniMuralTypes.No && SaniType == SaniObjectType.BathTub)
                    {
                        angle = RotationAngle * 180 / Math.PI;
                        shift = shift.Rotate(RotationAngle);
                    }
                }
                else if (Math.Abs(element.Angle) > 0 && MainObjects.Count > 1 && ReferenceEquals(MainObjects[1], element) && SaniType == SaniObjectType.Shower && ShowerType == ShowerTypes.Drain)
                {
                    angle = element.Angle;
                }

                AbstractConnector connector = baseConnector.Copy();
                element.Connector = connector;
                // Drain showers keep each element's previous location and set its angle
                // absolutely. Other combinations add the rotated shift to the copied connector's
                // location and add the angle to the current one.
                if (SaniType == SaniObjectType.Shower && ShowerType == ShowerTypes.Drain)
                {
                    element.Connector.Location = location;
                    element.SetGlobalProperties(connector);
                    element.Angle = angle;
                }
                else
                {
                    element.Connector.Location += new Vector3D(shift, shiftZ);
                    element.SetGlobalProperties(connector);
                    element.Angle += angle;
                }
                element.SetUserLocationType();
            }
        }

        private void TransformObjectArea(Area area, StreightLine2D segment, Point2D locationPoint, Point2D cornerPoint, double cornerAngle)
        {
            if (area == null)
                return;

            Vector2D startSegVector = new Vector2D(0.0, 1.0);
            Vector2D nextSegVector = segment.Vector.Normal();
            // The angle from the +Y axis to the segment's normal orients non-corner areas.
            double angle = -startSegVector.GetAngle(nextSegVector);

            // For a corner the area's bottom centre is moved onto the corner point and then
            // rotated about it. Example: bounds 800 by 600 and corner (1000, 2000) span X
            // 600..1400 and Y 2000..2600 before rotation.
            if (MuralType == SaniMuralTypes.Corner)
            {
                Rectangle2D bounds = area.GetBounds();
                area.Transform(AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY));
                area.Transform(AffineTransform.GetTranslateInstance(-bounds.Width / 2, 0));
                area.Transform(AffineTransform.GetTranslateInstance(cornerPoint.X, cornerPoint.Y));
                area.Transform(AffineTransform.GetRotateInstance(-cornerAngle, cornerPoint.X, cornerPoint.Y));
            }
            else
            {
                area.Transform(AffineTransform.GetRotateInstance(angle));
                area.Transform(AffineTransform.GetTranslateInstance(locationPoint.X, locationPoint.Y));
            }
        }

        /// <summary>
        /// Возвращает область для санитарного объекта по стене.
        /// </summary>
        /// <param name="muralArea">Область стены.</param>
        /// <returns>Область для санитарного объекта.</returns>
        public Area GetObjectWalkArea(Area muralArea)
        {
            double playerLeftWidth = GetWalkFlankValueLeft();
            double playerRightWidth = GetWalkFlankValueRight();

            double playerHeight = GetWalkFrontValue();

            double baseX = 0;
            double baseY = 0;

            double maxObjWidth = GetObjectsMaxWidth();
            double maxObjThickness = GetObjectsMaxThickness();

            var result = muralArea == null ? new Area() : muralArea.Clone();
            // A back-side combination with a positive back wall width gets no flank walkways.
            double flanksWidth = (MuralType == SaniMuralTypes.BackSide && BackMuralWidth > 0) ? 0 : playerLeftWidth + playerRightWidth;
            // The walk rectangle covers the widest object plus both flanks, and the deepest object
            // plus the front walk.
            var area = new Area(new Rectangle2D(0, 0, maxObjWidth + flanksWidth, maxObjThickness + playerHeight));
            var bounds = area.GetBounds();

            if (muralArea != null)
            {
                var wallBounds = muralArea.GetBounds();
                // Centred along the mural unless an explicit X offset is set. Bottom murals and
                // showers are centred in depth past half the back wall; other types start in front
                // of the mural.
                baseX = Double.IsNaN(MainObjectDistanceX) ? (wallBounds.Width - bounds.Width) / 2 : MainObjectDistanceX;
                baseY = (MuralType == SaniMuralTypes.Bottom || SaniType == SaniObjectType.Shower) ? BackMuralThickness / 2 + (wallBounds.Height - maxObjThickness) / 2 : wallBounds.Height;
            }
            else
            {
                // Without a mural the rectangle is centred on the objects, which gives a negative
                // X. Example: width 600 with flanks of 200 each gives -200. Inside a base group it
                // starts at the left flank width.
                baseX = BaseGroup == null ? (maxObjWidth - bounds.Width) / 2 : playerLeftWidth;
            }

            area.Transform(AffineTransform.GetTranslateInstance(baseX, baseY));
            result.Add(area);

            return result;
        }
        private double GetObjectsMaxWidth()
        {
            // The same priority as GetMaxObjectsSize: base group, then drain properties, then
            // SizeData.
            if (BaseGroup != null)
                return BaseGroup.Width;
            if (SaniType == SaniObjectType.Shower && MainObjects.Count > 0 && MainObjects[0].SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.ShowerDrain)
                return ShowerDrainProperties.Width;
            return SizeData.MaxObjectsWidth;
        }
        public void FillSizeData()
        {
            CombinationSizeData cs = new CombinationSizeData();
            // The cached mural bounds derive from SizeData, so they are invalidated together.
            m_muralObjectBounds = null;

            if (SaniType == SaniObjectType.Shower && ShowerType == ShowerTypes.Drain)
            {
                // With no main objects the method returns before SizeData is replaced, so
                // MaxObjectsWidth stays 0 and later calls retry.
                if (MainObjects.Count == 0)
                    return;

                var shProp = ShowerDrainProperties;
                double maxObjWidth = shProp.Width;
                double maxObjHeight = shProp.Thickness;
                cs.MaxObjectsThickness = maxObjHeight;
                cs.MaxObjectsWidth = maxObjWidth;
                // The drain entry has mounting height 0; the maxima come from the drain
                // properties, not from the object itself.
                cs.Sizes.Add((MainObjects[0].Width, MainObjects[0].Thickness, MainObjects[0].Height, 0));
                if (MainObjects.Count > 1)
                {
                    var cabinet = MainObjects[1];
                    double cabinetWidth = cabinet.Width;
                    double cabinetThickness = cabinet.Thickness;
                    // A wide, thin cabinet is stored turned: 900 by 300 is stored as (300, 900),
                    // adding 300 to the total width.
                    bool addRotationZ = cabinetWidth / 2 > cabinetThickness;

                    double width = addRotationZ ? cabinetThickness : cabinetWidth;
                    double thickness = addRotationZ ? cabinetWidth : cabinetThickness;
                    cs.Sizes.Add((width, thickness, cabinet.Height, 0));
                    cs.MaxObjectsThickness = Math.Max(cs.MaxObjectsThickness, thickness);
                    cs.MaxObjectsWidth += width;
                    cs.ObjectsMinZ = 0;
                    cs.Height = cabinet.Height;
                }
            }
            else
            {
                if (MainObjects.Count == 0)
                    return;

                RoomObject mainObject = MainObjects[0];
                double objectHeight = mainObject.Height;
                double mountingHeight = mainObject.GetDefaultMountingHeight();
                
                // Negative default mounting heights are clamped to 0, except for showers; bathtubs
                // get 1e-9, which GetMuralArea still treats as at or below 0.01 and so gives them
                // no mural.
                if (mountingHeight < 0 && SaniType != SaniObjectType.Shower)
                {
                    mountingHeight = SaniType == SaniObjectType.BathTub ? 1e-9 : 0;
                }

                double maxMuralHeight = mountingHeight + objectHeight;
                double maxObjHeight = mainObject.Thickness;
                double maxObjWidth = mainObject.Width;

                if (SaniType == SaniObjectType.Shower && ShowerType == ShowerTypes.Tray)
                { 
                    // A tray without a laying height is capped at 0; one with a laying height is
                    // set to ObjectMinMountingHeight.
                    double showerHeight = MainObjects[0].SanitaryObject.GetLayingHeight();
                    if (double.IsNaN(showerHeight) || showerHeight < 0.01)
                        mountingHeight = Math.Min(0, mountingHeight);
                    else
                        mountingHeight = AutoLayoutParams.ObjectMinMountingHeight;
                }
                cs.Sizes.Add((maxObjWidth, maxObjHeight, objectHeight, mountingHeight));

                for (int i = 1; i < MainObjects.Count; i++)
                {
                    RoomObject ro = MainObjects[i];
                    double animationHeight = ro.Height;
                    double maybeNewMountingHeight = ro.GetDefaultMountingHeight();

                    if (MuralType == SaniMuralTypes.BackSide && SaniType == SaniObjectType.WashBasin)
                    {
                        // Extra objects over a back-side washbasin mount at least 50 above
                        // DefaultBackWashbasinHeight.
                        if (maybeNewMountingHeight < AutoLayoutParams.Instance.DefaultBackWashbasinHeight + 50)
                            maybeNewMountingHeight = AutoLayoutParams.Instance.DefaultBackWashbasinHeight + 50;
                    }

                    if (SaniType == SaniObjectType.Shower && ShowerType == ShowerTypes.Tray)
                    {
                        // A tray shower's door stands on top of the tray. Example: tray mounted at
                        // 0 and 150 high gives the door 150.
                        maybeNewMountingHeight = cs.Sizes[0].Item4 + cs.Sizes[0].Item3;
                    }

                    double smaxObjHeight = ro.Thickness;
                    double smaxObjWidth = ro.Width;

                    cs.Sizes.Add((smaxObjWidth, smaxObjHeight, animationHeight, maybeNewMountingHeight));
                    // The loop tracks the lowest mounting height, the highest top edge and the
                    // largest thickness and width across all objects.
                    if (mountingHeight > maybeNewMountingHeight)
                        mountingHeight = maybeNewMountingHeight;
                    if (maxMuralHeight < maybeNewMountingHeight + animationHeight)
                        maxMuralHeight = maybeNewMountingHeight + animationHeight;
                    if (maxObjHeight < smaxObjHeight)
                        maxObjHeight = smaxObjHeight;
                    if (maxObjWidth < smaxObjWidth)
                        maxObjWidth = smaxObjWidth;
                }

                cs.MaxObjectsThickness = maxObjHeight;
                cs.MaxObjectsWidth = maxObjWidth;
                cs.ObjectsMinZ = mountingHeight;
                // Height spans from the lowest mount to the highest top. Example: washbasin at 800
                // and 200 high with a mirror at 1200 and 700 high give ObjectsMinZ 800 and Height
                // 1100.
                cs.Height = maxMuralHeight - mountingHeight;
            }
            SizeData = cs;
        }
        
        private double GetObjectsMaxThickness()
        {
            if (SaniType == SaniObjectType.Shower && MainObjects.Count > 0 && MainObjects[0].SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.ShowerDrain)
                return ShowerDrainProperties.Thickness;
            return SizeData.MaxObjectsThickness;
        }

        /// <summary>
        /// Область для санитарных объектов.
        /// </summary>
        /// <param name="muralArea">Область стены(если компоновка на стене).</param>
        /// <returns>Область для объектов.</returns>
        public Area GetObjectArea(Area muralArea)
        {
            double px = 0;
            double py = 0;

            var result = muralArea == null ? new Area() : muralArea.Clone();
            if (muralArea != null)
            {
                var wallBounds = muralArea.GetBounds();
                double maxObjWidth = GetObjectsMaxWidth();
                double maxObjThickness = GetObjectsMaxThickness();

                // Showers are centred along the mural. In depth they sit past half the back wall
                // when the mural is deeper than 1, otherwise at the mural's depth.
                if (SaniType == SaniObjectType.Shower)
                {
                    px = (wallBounds.Width - maxObjWidth) / 2;
                    py = wallBounds.Height > 1 ? BackMuralThickness / 2 + (wallBounds.Height - maxObjThickness) / 2 : wallBounds.Height;
                }
                else
                {
                    // Other types use the explicit X offset or centre along the mural, and stand
                    // in front of it unless the mural type is Bottom.
                    px = Double.IsNaN(MainObjectDistanceX) ? (wallBounds.Width - maxObjWidth) / 2 : MainObjectDistanceX;
                    py = MuralType == SaniMuralTypes.Bottom ? (wallBounds.Height - maxObjThickness) / 2 : wallBounds.Height;
                }
            }

            var areaAcc = new Area();
            // A base group returns its own rectangle at its Y offset and ignores the mural and the
            // offsets computed above.
            if (BaseGroup != null)
            {
                double yy = BaseGroup.Connector == null ? 0 : BaseGroup.Location.Y;
                return new Area(new Rectangle2D(0, yy, BaseGroup.Width, BaseGroup.Thickness));
            }
            else

                for (int i = 0; i < SizeData.Sizes.Count; i++)
                {
                    Rectangle2D rect = new Rectangle2D(SizeData.Sizes[i].Item1, SizeData.Sizes[i].Item2);
                    Area area = new Area(rect);
                    Rectangle2D accBounds = areaAcc.GetBounds();
                    if (accBounds.Width > 0)
                    {
                        if (rect.Width > accBounds.Width)
                            areaAcc.Transform(AffineTransform.GetTranslateInstance((rect.Width - accBounds.Width) / 2, 0));
                        else
                            area.Transform(AffineTransform.GetTranslateInstance((accBounds.Width - rect.Width) / 2, 0));
                    }

                    areaAcc.Add(area);
                }
            areaAcc.Transform(AffineTransform.GetTranslateInstance(px, py));
            result.Add(areaAcc);
            var resBounds = result.GetBounds();
            // The union with the mural is moved so its bounds start at the origin; the placement
            // code relies on this.
            result.Transform(AffineTransform.GetTranslateInstance(-resBounds.MinX, -resBounds.MinY));
            return result;
        }

        /// <summary>
        /// Выбирает точку расположения объекта с учётом номера попытки.
        /// </summary>
        /// <param name="needFixBidet">Нужен ли фикс для биде</param>
        /// <param name="cpp">Параметры</param>
        /// <param name="objectArea">Ареа объекта</param>
        /// <param name="walkArea">Ареа для зоны прохода</param>
        /// <param name="attemptNumber">Номер попытки</param>
        /// <returns>Точка для расположения</returns>
        private Point2D FindBestLocationPoint(bool needFixBidet, CombinationPlaceParams cpp, Shape objectArea, Shape walkArea, int attemptNumber, out Point2D cornerPoint, out double cornerAngle)
        {
            cornerPoint = Point2D.NaN;
            cornerAngle = Double.NaN;

            Vector2D unitVector = cpp.Segment.P2 - cpp.Segment.P1;
            unitVector.Normalize();

            Rectangle2D objBounds = objectArea.GetBounds();
            Rectangle2D walkBounds = walkArea.GetBounds();
            double objectWidth = objBounds.Width;
            double walkWidth = walkBounds.Width;

            Point2D p1, p2;
            if (MuralType == SaniMuralTypes.Corner)
            {
                // Here p1 lies one object width into the segment for corner, shower and bath
                // types. Other types stay one walk width from the start and the walk area's left
                // overhang from the end.
                p1 = cpp.Segment.P1 + unitVector * objectWidth;
                p2 = cpp.Segment.P2;
            }
            else if (SaniType == SaniObjectType.Shower || SaniType == SaniObjectType.BathTub)
            {
                p1 = cpp.Segment.P1 + unitVector * objectWidth;
                p2 = cpp.Segment.P2;
            }
            else
            {
                p1 = cpp.Segment.P1 + unitVector * walkWidth;
                p2 = cpp.Segment.P2 - unitVector * Math.Abs(walkBounds.MinX);
            }

            // A pinned bidet skips the candidate search entirely.
            if (needFixBidet)
                return GetFixedBidetLocation(cpp, unitVector, walkWidth);

            bool nearObjectSegment = false;
            if (!Point2D.IsNaN(PrefferedPoint))
            {
                var line = new Line2D(cpp.Segment.P1, cpp.Segment.P2);
                // PtLineDistSq is squared, so the preferred point counts as on this segment within
                // a distance of about 7.07.
                nearObjectSegment = line.PtLineDistSq(PrefferedPoint) < 50;
            }

            Util.GetSegmentParameters(cpp, out bool prevEnabled, out bool nextEnabled, out bool prevInnerStreight, out bool nextInnerStreight);

            Point2DCollection locationPointVariants = new Point2DCollection();
            if (InnerCorner)
            {
                if (nearObjectSegment && prevInnerStreight && nextInnerStreight)
                {
					// With square corners at both ends, the end nearer the preferred point is the
					// only candidate.
					locationPointVariants.Add((PrefferedPoint.DistanceSqr(p1) < PrefferedPoint.DistanceSqr(p2)) ? p1 : p2);
                }
                else
                {
                    // Showers never use the start corner in this attempt-based search.
                    if (prevInnerStreight && SaniType != SaniObjectType.Shower)
                        locationPointVariants.Add(p1);
                    if (nextInnerStreight)
                        locationPointVariants.Add(p2);
                }
            }
            else
            {
                if (nearObjectSegment)
                    return CalculateImpactObjectLocation(unitVector, objectWidth, p1, p2, cpp.Segment);

                if (NoExternalCorner)
                {
                    // Candidates are ordered quarter, three-quarter, then middle of the p1..p2
                    // range; the attempt number indexes into this order.
                    Point2D mid1 = Util.GetCenterPoint(p1, p2);
                    locationPointVariants.Add(Util.GetCenterPoint(p1, mid1));
                    locationPointVariants.Add(Util.GetCenterPoint(mid1, p2));
                    locationPointVariants.Add(mid1);
                }
                else
                {
                    Point2D mid1 = Util.GetCenterPoint(p1, p2);
                    locationPointVariants.Add(Util.GetCenterPoint(p1, mid1));
                    locationPointVariants.Add(Util.GetCenterPoint(mid1, p2));
                    locationPointVariants.Add(mid1);
                    if (!NoCorners)
                    {
                        locationPointVariants.Add(p1);
                        locationPointVariants.Add(p2);
                    }
                }
                // Tile-grid snap points go first. Once snap points are computed but none exist,
                // all candidates are dropped. Marking nearObjectSegment makes later attempts reuse
                // the first point.
                if (AllowSnapToTilesGrid && cpp.SnapPointsCalculated())
                {
                    nearObjectSegment = true;
                    locationPointVariants.InsertRange(0, cpp.SnapPoints);
                    if (cpp.SnapPoints.Count == 0)
                        locationPointVariants.Clear();
                }
            }

            if (locationPointVariants.Count > 0)
            {
                Point2D locationPoint = locationPointVariants[0];

                // The attempt number is clamped to the last candidate. Example: attempt 5 with
                // three candidates uses the third.
                if (!nearObjectSegment && attemptNumber > 0 && MuralType != SaniMuralTypes.Corner)
                    locationPoint = attemptNumber >= locationPointVariants.Count ? locationPointVariants[locationPointVariants.Count - 1] : locationPointVariants[attemptNumber];

                if (MuralType == SaniMuralTypes.Corner)
                {
                    // Corner mode turns the candidate into a corner point and angle, and
                    // SetRotationAngle stores the tilt with the normal not reversed.
                    locationPoint = Util.TransformLocationCornerPoint(locationPoint, cpp.Segment, cpp.PrevSegment, cpp.NextSegment, objBounds.Width, prevEnabled, nextEnabled, out cornerPoint, out cornerAngle);
                    SetRotationAngle(cpp.Segment, cpp.PrevSegment, cpp.NextSegment, cornerPoint, false);
                }
                PlacePoint = locationPoint;
                SearchPoint = cpp.Segment.Center;
                return locationPoint;
            }

            return Point2D.NaN;
        }


        /// <summary>
        /// Выбирает оптимальную точку расположения объекта
        /// </summary>
        /// <param name="needFixBidet">Нужен ли фикс для биде</param>
        /// <param name="cpp">Параметры</param>
        /// <param name="objectArea">Ареа объекта</param>
        /// <param name="walkArea">Ареа для зоны прохода</param>
        /// <returns>Точка для расположения</returns>
        private Point2D FindBestLocationPoint(bool needFixBidet, CombinationPlaceParams cpp, Shape objectArea, Shape walkArea, out Point2D cornerPoint, out double cornerAngle)
        {
            var points = FindBestLocationPoints(needFixBidet,cpp, objectArea , walkArea);
            cornerPoint = Point2D.NaN;
            cornerAngle = Double.NaN;
            // Only the first candidate is refined; an empty list gives NaN.
            if (points.Count > 0)
                return FindBestLocationPoint(points[0], cpp, objectArea.GetBounds().Width, out cornerPoint, out cornerAngle);
            return Point2D.NaN;
        }

        /// <summary>
        /// Возвращает все возможные точки расположения основных объектов компоновки в данном сегменте, отсортированные по возрастанию.
        /// </summary>
        /// <param name="needFixBidet"></param>
        /// <param name="cpp"></param>
        /// <param name="objectArea"></param>
        /// <param name="walkArea"></param>
        /// <returns></returns>
        internal List<Point2D> FindBestLocationPoints(bool needFixBidet, CombinationPlaceParams cpp, Shape objectArea, Shape walkArea)
        {
            Vector2D unitVector = cpp.Segment.P2 - cpp.Segment.P1;
            unitVector.Normalize();

            Rectangle2D objBounds = objectArea.GetBounds();
            Rectangle2D walkBounds = walkArea.GetBounds();
            double objectWidth = objBounds.Width;
            double walkWidth = walkBounds.Width;

            Point2D p1, p2;
            // In this method p1 and p2 bound where the object's start can go along the segment;
            // most branches keep p2 one object width before the end.
            if (MuralType == SaniMuralTypes.Corner)
            {
                p1 = cpp.Segment.P1 + unitVector * objectWidth;
                p2 = cpp.Segment.P2;
            }
            else if (SaniType == SaniObjectType.BathTub)
            {
                if (IsFreeStandingBath(cpp.Combination.MainObjects[0].SanitaryObject))
                {
                    // A free-standing bath outside a base group has one candidate, centred on the
                    // segment. Example: segment 0..3000 and width 1700 give 650.
                    if (BaseGroup == null)
                    {
                        p1 = Point2D.GetMiddlePoint(cpp.Segment.P1, cpp.Segment.P2) - unitVector * objectWidth / 2;
                        p2 = p1;
                    }
                    else
                    {
                        RoomObject mainBath = cpp.Combination.MainObjects[0];
                        double differenceX = BaseGroup.GlobalConnector.Location.X - mainBath.GlobalConnector.Location.X;
                        double differenceY = BaseGroup.GlobalConnector.Location.Y - mainBath.GlobalConnector.Location.Y;
                        // Each difference below 2 is replaced: X by half the walk area's extra
                        // width, Y by FlankWalkBath. Anything else becomes 0. Both points are then
                        // pushed back by that Y.
                        differenceX = differenceX < 2 ? (walkBounds.Width - objBounds.Width) / 2 : 0;
                        differenceY = differenceY < 2 ? AutoLayoutParams.FlankWalkBath : 0;
                        Vector2D backVector = -unitVector.Normal();
                        p1 = cpp.Segment.P1 + differenceX * unitVector + differenceY * backVector;
                        p2 = cpp.Segment.P2 - unitVector * objectWidth + differenceY * backVector;
                    }
                }
                else if (MuralType == SaniMuralTypes.No)
                {
                    // A bath with no mural keeps the enlargement margin from the start, the end
                    // and the wall, except inside a base group.
                    double bathTubEnlargement = BaseGroup == null ? AutoLayoutParams.BathTubMuralEnlargement : 0;
                    Vector2D backVector = -unitVector.Normal();

                    p1 = cpp.Segment.P1 + (unitVector + backVector) * bathTubEnlargement;
                    p2 = cpp.Segment.P2 - unitVector * (objectWidth + bathTubEnlargement) + bathTubEnlargement * backVector;
                }
                else
                {
                    p1 = cpp.Segment.P1;
                    p2 = cpp.Segment.P2 - unitVector * objectWidth;
                }
            }

            else if (SaniType == SaniObjectType.Shower)
            {
                p1 = cpp.Segment.P1;
                p2 = cpp.Segment.P2 - unitVector * objectWidth;
            }
            else if (!cpp.Combination.PrefferedPoint.IsNaN())
            {
                p1 = cpp.Segment.P1;
                p2 = cpp.Segment.P2;
            }
            else if (cpp.Segment.Length - walkWidth < objectWidth * 2.0 / 3.0)
            {
                p1 = Point2D.GetMiddlePoint(cpp.Segment.P1, cpp.Segment.P2) - unitVector * objectWidth / 2;
                p2 = cpp.Segment.P2 - unitVector * Math.Max(100, objectWidth);
            }
            else
            {
                // Otherwise the start keeps at least 100 from the segment start, or the walk
                // area's MinX if that is larger; the end keeps at least 100, or the object width
                // if larger.
                p1 = cpp.Segment.P1 + unitVector * Math.Max(100, walkBounds.MinX);
                p2 = cpp.Segment.P2 - unitVector * Math.Max(100, objectWidth);
            }

            if (needFixBidet)
            {
                // A pinned bidet yields its single point, or an empty list when it does not fit.
                Point2D point = GetFixedBidetLocation(cpp, unitVector, walkWidth);
                if (!point.IsNaN())
                    return new List<Point2D> { point };
                return new List<Point2D>();
            }
            bool nearObjectSegment = false;
            if (!Point2D.IsNaN(PrefferedPoint))
            {
                var line = new Line2D(cpp.Segment.P1, cpp.Segment.P2);
                nearObjectSegment = line.PtLineDistSq(PrefferedPoint) < 50;
            }

            bool prevEnabled, nextEnabled, prevInnerStreight, nextInnerStreight;
            // Corner flags come from the combination's own test here, unlike the attempt-based
            // search.
            EnabledCornerPoints(cpp, out prevEnabled, out nextEnabled, out prevInnerStreight, out nextInnerStreight);

            Point2DCollection locationPointVariants = new Point2DCollection();
            {
                if (InnerCorner)
                {
                    if (nearObjectSegment && prevInnerStreight && nextInnerStreight)
                    {
                        locationPointVariants.Add(PrefferedPoint.DistanceSqr(p1) < PrefferedPoint.DistanceSqr(p2) ? p1 : p2);
                    }
                    else
                    {
                        bool innerCorners = true;
                        if (prevInnerStreight)
                        {
                            bool prevCornerEnabled = true;
                            if (SaniType == SaniObjectType.BathTub && cpp.Combination.MainObjects.Count > 0 && cpp.Combination.MainObjects[0].SanitaryObject != null)
                            {
                                uint bathid = cpp.Combination.MainObjects[0].SanitaryObject.GetObjectTypeID();
                                // Baths with type IDs 501012 or 501014 never take the start
                                // corner.
                                if (bathid == 501012 || bathid == 501014)
                                    prevCornerEnabled = false;
                                else if (p1.Equals(p2, 1) || IsLeftCornerBath(bathid))
                                {
                                    innerCorners = false;
                                }
                                if (prevCornerEnabled && innerCorners)
                                {
                                    // A bath that fills the segment within
                                    // BathMuralLengthDifference takes only the start corner.
                                    if (Math.Abs(cpp.Segment.P1.Distance(cpp.Segment.P2) - objectWidth) < AutoLayoutParams.Instance.BathMuralLengthDifference)
                                    {
                                        innerCorners = false;
                                    }
                                }
                            }

                            if (SaniType == SaniObjectType.Shower)
                            {
                                // Showers adjust both flags from the drain or armature positions.
                                CheckPointsForShower(cpp.Combination, objectWidth, ref prevCornerEnabled, ref innerCorners);
                            }
                            if (prevCornerEnabled)
                                locationPointVariants.Add(p1);

                        }
                        else if (innerCorners && SaniType == SaniObjectType.BathTub)
                        {
                            // Without a square start corner, a left corner bath takes no end
                            // corner. A bath that fills the segment uses p1 in place of the end
                            // corner.
                            if (IsLeftCornerBath(cpp.Combination.MainObjects[0].SanitaryObject.GetObjectTypeID()))
                            {
                                innerCorners = false;
                            }
                            else if (nextInnerStreight)
                            {
                                if (Math.Abs(cpp.Segment.P1.Distance(cpp.Segment.P2) - objectWidth) < AutoLayoutParams.Instance.BathMuralLengthDifference)
                                {
                                    locationPointVariants.Add(p1);
                                    innerCorners = false;
                                }
                            }
                        }
                        if (nextInnerStreight && innerCorners)
                        {
                            if (SaniType != SaniObjectType.Shower)
                            {
                                locationPointVariants.Add(p2);
                            }
                            else
                            {
                                // A drain shower runs the check with the start flag off, so only
                                // the end flag can change. A tray shower outside a base group adds
                                // no end point here.
                                bool prevEnabled1 = false;
                                if(ShowerType == ShowerTypes.Drain)
                                {
                                    CheckPointsForShower(cpp.Combination, objectWidth, ref prevEnabled1, ref innerCorners);
                                    if (innerCorners) 
                                        locationPointVariants.Add(p2);
                                }
                                else if (cpp.Combination.BaseGroup != null)
                                {
                                    AddBaseGroupShowerPoints(cpp.Combination, locationPointVariants, p2);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (nearObjectSegment)
                    {
                        // The direction is reversed because the points mark the object's start, so
                        // the object is set half its width back from the preferred point.
                        Point2D loc = CalculateImpactObjectLocation(-unitVector, objectWidth, p1, p2, cpp.Segment);
                        if (!loc.IsNaN())
                            return new List<Point2D> { loc };

                        return new List<Point2D>();
                    }

                    if (NoExternalCorner)
                    {
                        Point2D mid1 = Util.GetCenterPoint(p1, p2);
                        locationPointVariants.Add(Util.GetCenterPoint(p1, mid1));
                        locationPointVariants.Add(Util.GetCenterPoint(mid1, p2));
                        locationPointVariants.Add(mid1);
                    }
                    else
                    {
                        Point2D mid1 = Util.GetCenterPoint(p1, p2);
                        locationPointVariants.Add(Util.GetCenterPoint(p1, mid1));
                        locationPointVariants.Add(Util.GetCenterPoint(mid1, p2));
                        locationPointVariants.Add(mid1);
                        if (!NoCorners)
                        {
                            locationPointVariants.Add(p1);
                            locationPointVariants.Add(p2);
                        }
                    }
                    if (AllowSnapToTilesGrid && cpp.SnapPointsCalculated())
                    {
                        nearObjectSegment = true;
                        locationPointVariants.InsertRange(0, cpp.SnapPoints);
                        if (cpp.SnapPoints.Count == 0)
                            locationPointVariants.Clear();
                    }
                }
            }
            return locationPointVariants;
        }
        /// <summary>
        /// Является ли ванна левой угловой.
        /// </summary>
        /// <param name="id">Id типа ванны</param>
        /// <returns></returns>
        bool IsLeftCornerBath(uint id)
        {
            // Only these three type IDs count; every other ID returns false.
            if (id == 501003)
                return true;
            if (id == 501011)
                return true;
            if (id == 501013)
                return true;

            return false;
        }

        /// <summary>
        /// Корректировка угловых точек справа и слева для душевой.
        /// </summary>
        /// <param name="combination"></param>
        /// <param name="objectWidth"></param>
        /// <param name="addStartPoint"></param>
        /// <param name="addLastPoint"></param>
        private void CheckPointsForShower(ObjectCombination combination, double objectWidth, ref bool addStartPoint, ref bool addLastPoint)
        {
            if (combination.SaniType != SaniObjectType.Shower)
                return;

            // In a base group the first drain that CheckEnabledPointsForShowerDrain accepts ends
            // the scan, and rejected ones are skipped.
            if (combination.BaseGroup != null)
            {
                foreach (var roomBase in combination.BaseGroup.RoomObjects)
                {
                    if (roomBase.SanitaryObject != null)
                    {
                        SanitaryObjectType st = roomBase.SanitaryObject.GetObjectType();
                        if (st.SubCategory.Type == SanitarySubCategoryTypes.ShowerDrain)
                        {
                            if (!CheckEnabledPointsForShowerDrain(combination, roomBase, ref addStartPoint, ref addLastPoint))
                                continue;

                            return;
                        }
                        if (st.SubCategory.Type == SanitarySubCategoryTypes.ArmatureShower)
                        {
                            // An unrotated armature allows the start corner and ends the scan.
                            if (Math.Abs(roomBase.GlobalConnector.RotationZ) < 1)
                            {
                                addStartPoint = true;
                                return;
                            }
                            // An armature turned by a multiple of 90 within 200 of the start
                            // allows only the start corner; one within 200 of objectWidth forbids
                            // the start.
                            if (Math.Abs(roomBase.GlobalConnector.RotationZ) % 90 < 1)
                            {
                                var loc = roomBase.GlobalConnector.Location;
                                if (loc.X < 200)
                                {
                                    addStartPoint = true;
                                    addLastPoint = false;
                                    return;
                                }
                                if (Math.Abs(objectWidth - loc.X) < 200)
                                {
                                    addStartPoint = false;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (ShowerType == ShowerTypes.Drain && combination.MainObjects.Count > 0)
                {
                    CheckEnabledPointsForShowerDrain(combination, combination.MainObjects[0], ref addStartPoint, ref addLastPoint);
                }
            }
        }

        /// <summary>
        /// Корректировка разрешенных угловых точек для душевой с дренажом.
        /// </summary>
        /// <param name="combination"></param>
        /// <param name="obj"></param>
        /// <param name="addStartPoint"></param>
        /// <param name="addLastPoint"></param>
        private bool CheckEnabledPointsForShowerDrain(ObjectCombination combination, RoomObject obj, ref bool addStartPoint, ref bool addLastPoint)
        {
            // Returns false when nothing was checked: null input, both flags already off, or a
            // non-drain object.
            if (combination == null || obj == null || obj.SanitaryObject == null)
                return false;

            if (!addStartPoint && !addLastPoint)
                return false;

            SanitaryObjectType st = obj.SanitaryObject.GetObjectType();
            if (st.SubCategory.Type != SanitarySubCategoryTypes.ShowerDrain)
                return false;

            // Drain types other than 504009 are accepted without changing the flags.
            if (st.ObjectTypeID != 504009)
                return true;

            double minCabDif = Double.MaxValue;

            double sdWidth = 0;
            if (combination.SizeData.Sizes != null && combination.SizeData.Sizes.Count > 0)
            {
                sdWidth = combination.SizeData.Sizes[0].Item1;
                minCabDif = Math.Abs(sdWidth - combination.SizeData.Sizes[0].Item2);
            }
            else
            {
                sdWidth = obj.SanitaryObject.Width;
                minCabDif = Math.Abs(sdWidth - obj.SanitaryObject.Thickness);
            }

            // Only a footprint square within 2 is checked. grWidth holds the group's X, or 0
            // without a group, and grx holds its width.
            if (minCabDif < 2)
            {
                double grWidth = Double.NaN;
                double grx = 0;
                double objOffset = obj.GlobalConnector.Location.X;

                if (combination.BaseGroup != null)
                {
                    grWidth = combination.BaseGroup.GlobalConnector.Location.X;
                    grx = combination.BaseGroup.Width;
                }
                else if (combination.ShowerDrainProperties != null)
                {
                    grWidth = 0;
                    grx = combination.ShowerDrainProperties.Width;
                    objOffset = combination.ShowerDrainProperties.DistanceX;
                }

                if (!Double.IsNaN(grWidth))
                {
                    double dif1 = Math.Abs(objOffset - grWidth);
                    double dif2 = Math.Abs(objOffset + sdWidth - grWidth - grx);

                    // When the drain is clearly nearer one end, only that end's flag can stay on,
                    // and only if it is within 200. Example: group 0..2000 and drain at 100 wide
                    // 900 give 100 and 1000, so the start stays and the end is cleared.
                    if (Math.Abs(dif1 - dif2) > 200)
                    {
                        addStartPoint = addStartPoint && Math.Abs(objOffset - grWidth) < 200 && dif1 < dif2;
                        addLastPoint = addLastPoint && Math.Abs(objOffset + sdWidth - grWidth - grx) < 200 && dif2 < dif1;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Корректировка найденной учловой точки.
        /// </summary>
        /// <param name="locationPoint"></param>
        /// <param name="cpp"></param>
        /// <param name="objectWidth"></param>
        /// <param name="cornerPoint"></param>
        /// <param name="cornerAngle"></param>
        /// <returns></returns>
        internal Point2D FindBestLocationPoint(Point2D locationPoint, CombinationPlaceParams cpp, double objectWidth, out Point2D cornerPoint, out double cornerAngle)
        {
            cornerPoint = Point2D.NaN;
            cornerAngle = Double.NaN;

            // A NaN candidate passes through unchanged.
            if (locationPoint.IsNaN())
                return Point2D.NaN;

            if (MuralType == SaniMuralTypes.Corner)
            {
                EnabledCornerPoints(cpp, out bool prevCornerEnabled, out bool nextCornerEnabled, out bool _, out bool _);

                // Corner candidates become a corner point and angle; SetRotationAngle stores the
                // tilt with the normal reversed.
                locationPoint = Util.TransformLocationCornerPoint(locationPoint, cpp.Segment, cpp.PrevSegment, cpp.NextSegment, objectWidth, prevCornerEnabled, nextCornerEnabled, out cornerPoint, out cornerAngle);
                SetRotationAngle(cpp.Segment, cpp.PrevSegment, cpp.NextSegment, cornerPoint, true);
            }

            // A base group overhanging backwards moves the point forward along the normal.
            // Example: DistanceY -50 adds 50 times the normal.
            if (cpp.Combination.BaseGroup != null && cpp.Combination.BaseGroup.DistanceY < 0)
            {
                var vector = cpp.Segment.Normal;
                locationPoint -= cpp.Combination.BaseGroup.DistanceY * vector;
            }

            PlacePoint = locationPoint;
            SearchPoint = cpp.Segment.Center;

            return locationPoint;
        }

        /// <summary>
        /// Добавляет угловые точки для душевой из базовой группы.
        /// </summary>
        /// <param name="combination"></param>
        /// <param name="points"></param>
        /// <param name="endPoint"></param>
        private void AddBaseGroupShowerPoints(ObjectCombination combination, Point2DCollection points, Point2D endPoint)
        {
            if (combination.BaseGroup == null)
                return;

            // With no earlier candidate, the end point is the only choice.
            if (points.Count == 0)
            {
                points.Add(endPoint);
                return;
            }

            RoomObject mainObj = combination.MainObjects[0];
            Point2D p1 = mainObj.GlobalConnector.Location.ToPointXY();

            Vector2D v1 = Vector2D.OrtX.Rotate(Utils.DegToRad(mainObj.GlobalConnector.RotationZ));
            Point2D p2 = p1 + v1 * mainObj.Width;
            // Compares the free gap left of the main object with the gap right of it. Example:
            // group 2000 and main object from 1200 wide 800 give 1200 and 0, so the end point is
            // put first.
            double distance = p1.X;
            double rdif = combination.BaseGroup.Width - p2.X;
            if (Math.Abs(distance - rdif) > 200)
            {
                if (distance > rdif && distance > combination.BaseGroup.Width / 2)
                    points.Insert(0, endPoint);
                return;
            }

            foreach (RoomObject ro in combination.BaseGroup.RoomObjects)
            {
                if (ro == combination.MainObjects[0]) continue;

                Point2D roomDis = ro.GlobalConnector.Location.ToPointXY();
                // Looks for another object at the left edge (X at most 100), at most 100 long
                // along X and within 200 of the group's depth. Objects turned about 90 degrees
                // have width and thickness swapped.
                if (roomDis.X > 100)
                    continue;

                Vector2D v2 = Vector2D.OrtX.Rotate(Utils.DegToRad(ro.GlobalConnector.RotationZ));

                double angle = Math.Abs(ro.GlobalConnector.RotationZ);
                Point2D p3 = roomDis + v2 * ro.Width;
                double distance1 = Math.Abs(p3.X - roomDis.X);
                double die = ro.Thickness;
                if (Math.Abs(angle - 90) < 1)
                {
                    distance1 = ro.Thickness;
                    die = ro.Width;
                }

                if (distance1 > 100 || Math.Abs(combination.BaseGroup.Thickness - die) >= 200)
                    continue;

                points.Insert(0, endPoint);
                return;
            }
        }

        /// <summary>
        /// Определяет, являются ли углы на концах сегмента внутренними и прямыми.
        /// </summary>
        private void EnabledCornerPoints(CombinationPlaceParams ccp, out bool prevInner, out bool nextInner, out bool prevInnerStreight, out bool nextInnerStreight)
        {
            bool hasPrev = ccp.PrevSegment != null;
            bool hasNext = ccp.NextSegment != null;
            bool prevConnected = hasPrev && ccp.PrevSegment.P2 == ccp.Segment.P1;
            bool nextConnected = hasNext && ccp.NextSegment.P1 == ccp.Segment.P2;

            // A connected neighbour forms an inner corner when RelativeCCW returns -1 for the far
            // point of the next side.
            prevInner = prevConnected && Line2D.RelativeCCW(ccp.PrevSegment.P1.X, ccp.PrevSegment.P1.Y, ccp.PrevSegment.P2.X, ccp.PrevSegment.P2.Y, ccp.Segment.P2.X, ccp.Segment.P2.Y) == -1;
            nextInner = nextConnected && Line2D.RelativeCCW(ccp.Segment.P1.X, ccp.Segment.P1.Y, ccp.Segment.P2.X, ccp.Segment.P2.Y, ccp.NextSegment.P2.X, ccp.NextSegment.P2.Y) == -1;

            prevInnerStreight = false;
            ccp.Combination.GetMaxObjectsSize(out double maxWidth, out double maxThickness);
            // A square corner needs a neighbour longer than the deepest object and an angle
            // between 87 and 93 degrees. Example: 90 passes, 95 fails.
            if (prevInner && ccp.PrevSegment.Length > maxThickness)
            {
                Vector2D prevVector = new Vector2D(ccp.PrevSegment.P2, ccp.PrevSegment.P1);
                Vector2D segVector = new Vector2D(ccp.Segment.P1, ccp.Segment.P2);
                double angle = Math.Abs(prevVector.GetAngle(segVector) * 180 / Math.PI);
                prevInnerStreight = angle > 87 && angle < 93;
            }

            nextInnerStreight = false;
            if (nextInner && ccp.NextSegment.Length > maxThickness)
            {
                Vector2D segVector = new Vector2D(ccp.Segment.P2, ccp.Segment.P1);
                Vector2D nextVector = new Vector2D(ccp.NextSegment.P1, ccp.NextSegment.P2);
                double angle = Math.Abs(segVector.GetAngle(nextVector) * 180 / Math.PI);
                nextInnerStreight = angle > 87 && angle < 93;
            }
        }

        /// <summary>
        /// Разрешена ли привязка к сетке плитки.
        /// </summary>
        public bool AllowSnapToTilesGrid =>
            SaniType == SaniObjectType.WashBasin ||
            ((SaniType == SaniObjectType.WC || SaniType == SaniObjectType.Bidet) && MuralType == SaniMuralTypes.No);

        /// <summary>
        /// Возвращает точку установки биде рядом с ранее установленным унитазом.
        /// </summary>
        private Point2D GetFixedBidetLocation(CombinationPlaceParams cpp, Vector2D segmentVector, double walkWidth)
        {
            Line2D placeLine = new Line2D(cpp.PreviousPlace.PlaceSegment.P1, cpp.PreviousPlace.PlaceSegment.P2);
            double startDistance = placeLine.PtLineDistSq(cpp.Segment.P1);
            double endDistance = placeLine.PtLineDistSq(cpp.Segment.P2);
            // The bidet is pinned only when both ends of this segment lie within √3 of the WC's
            // placement line, because PtLineDistSq is squared.
            if (startDistance > 3 || endDistance > 3)
                return Point2D.NaN;

            // The offset is the WC's width, plus the WC-to-bidet distance when either has no
            // mural. A setting of -1 means the distance is the room-derived value divided by 1.5.
            double offset = cpp.PreviousPlace.AbsoluteWidth;
            if (cpp.PreviousPlace.MuralType == SaniMuralTypes.No || MuralType == SaniMuralTypes.No)
            {
                double wcBidetDistance = AutoLayoutParams.DistanceWCBidet;
                if (wcBidetDistance == -1)
                    wcBidetDistance = Util.CalculateWCBidetDistanceForTheRoom(cpp.Room) / 1.5;
                offset += wcBidetDistance;
            }

            // Both sides of the WC are tried. Example: WC at 1000 and offset 600 give 1600 and
            // 400.
            Point2D nextPoint = cpp.PreviousPlace.PlacePoint + segmentVector * offset;
            Point2D prevPoint = cpp.PreviousPlace.PlacePoint - segmentVector * offset;
            Point2D result = Point2D.NaN;

            double nextRest = placeLine.GetP2().Distance(nextPoint);
            double prevRest = placeLine.GetP1().Distance(prevPoint);
            // A side fits when the walk width remains up to that end of the line and the point
            // lies on the line within 1.
            bool nextFits = nextRest >= walkWidth && placeLine.IsPointBelongToLine(nextPoint, 1);
            bool prevFits = prevRest >= walkWidth && placeLine.IsPointBelongToLine(prevPoint, 1);

            if (!nextFits && !prevFits)
                return Point2D.NaN;

            if (!nextFits)
                result = prevPoint;
            if (!prevFits)
                result = nextPoint;
            if (Point2D.IsNaN(result))
                result = nextRest < prevRest ? nextPoint : prevPoint;

            if (AllowSnapToTilesGrid && cpp.SnapPointsCalculated())
            {
                // The nearest snap point replaces the result only if it lies on the placement
                // line.
                Point2D snapPoint = cpp.SnapPoints.GetNearestPointTo(result);
                if (placeLine.IsPointBelongToLine(snapPoint, 1))
                    result = snapPoint;
            }

            PlacePoint = result;
            SearchPoint = cpp.Segment.Center;
            return result;
        }

        /// <summary>
        /// Рассчитывает точку установки объекта относительно предпочитаемой точки.
        /// </summary>
        private Point2D CalculateImpactObjectLocation(Vector2D segmentVector, double objectWidth, Point2D p1, Point2D p2, Segment2D segment)
        {
            Point2D location = PrefferedPoint + segmentVector * objectWidth / 2;

            Line2D placeLine = new Line2D(p1, p2);
            // A point outside the p1..p2 line is pulled to the nearer end.
            if (!placeLine.IsPointBelongToLine(location, 1))
                location = location.DistanceSqr(p1) < location.DistanceSqr(p2) ? p1 : p2;

            Line2D segmentLine = new Line2D(segment.P1, segment.P2);
            // Accepted only within 10 of the segment's line; otherwise NaN.
            if (segmentLine.IsPointBelongToLine(location, 10))
            {
                PlacePoint = location;
                SearchPoint = segment.Center;
                return location;
            }

            return Point2D.NaN;
        }

        private void SetRotationAngle(StreightLine2D segment, StreightLine2D prevSegment, StreightLine2D nextSegment, Point2D cornerPoint, bool reversed = false)
        {
            // Reset to 0, which remains when the corner point matches neither end of the segment.
            RotationAngle = 0;

            Vector2D vector = Vector2D.NaN, nextVector = Vector2D.NaN;

            // At either end, the two vectors point away from the corner along both walls.
            if (cornerPoint == segment.P1)
            {
                vector = new Vector2D(segment.P1, segment.P2);
                nextVector = new Vector2D(prevSegment.P2, prevSegment.P1);
            }
            else if (cornerPoint == segment.P2)
            {
                vector = new Vector2D(nextSegment.P1, nextSegment.P2);
                nextVector = new Vector2D(segment.P2, segment.P1);
            }

            if (Vector2D.IsNaN(vector) || Vector2D.IsNaN(nextVector))
                return;

            var normal = segment.Normal;
            if (reversed)
                normal *= -1;
            normal.Normalize();

            vector.Normalize();
            nextVector.Normalize();

            // Their sum bisects the corner. The angle from the normal to this bisector becomes the
            // tilt in radians; a square corner gives a magnitude of π/4.
            var vector2 = vector + nextVector;
            vector2.Normalize();

            RotationAngle = normal.GetAngle(vector2);
        }

        private Area GetMuralArea(Room room, bool applyConnector, Segment2D segment, StreightLine2D prevSegment, out double muralHeight, out double mountingHeight)
        {
            muralHeight = 0;
            mountingHeight = 0;

            Vector2D nextVector = new Vector2D(segment.P1, segment.P2);
            Vector2D segVector = prevSegment != null ? new Vector2D(prevSegment.P2, prevSegment.P1) : nextVector;

            // The angle between the segment and the reversed previous segment. Without a previous
            // segment it is 0, so corner mode returns null.
            double cornerAngle = Math.Abs(nextVector.GetAngle(segVector));
            CornerAngle = cornerAngle;

            if (Math.Abs(cornerAngle - 0) < 1e-5 && MuralType == SaniMuralTypes.Corner)
                return null;

            MuralSegmentLength = segment.Length;

            // A base group has no mural of its own; radiators under a low, short group mount at
            // RadiatorMountingHeight.
            if (BaseGroup != null)
            {
                if (SaniType == SaniObjectType.Radiator && BaseGroup.MountingHeight < 600 && BaseGroup.Height < 1500)
                    mountingHeight = RadiatorMountingHeight;
                else
                    mountingHeight = BaseGroup.MountingHeight;
                return null;
            }

            Area muralArea = GetMuralArea(room, applyConnector, segment.Length, out muralHeight, out mountingHeight);
            return muralArea;
        }

        /// <summary>
        /// Область стены
        /// </summary>
        /// <param name="room">Помещение компоновка к которой привязана.</param>
        /// <param name="applyConnector">Применять ли размещение на привязке.</param>
        /// <param name="backWidth">Длина задней стены.</param>
        /// <param name="muralHeight">Высота(Выход)</param>
        /// <param name="mountingHeight">Высота установки(Выход)</param>
        /// <returns>Область стены</returns>
        public Area GetMuralArea(Room room, bool applyConnector, double backWidth, out double muralHeight, out double mountingHeight)
        {
            muralHeight = 0;
            mountingHeight = 0;

            // Returns an empty Area, not null, when there is no mural object or SizeData has no
            // entries yet.
            if (MuralObject == null || SizeData.Sizes.Count == 0)
            {
                return new Area();
            }

            var mubounds = BaseGroup == null ? GetMuralObjectBounds() : new Rectangle2D(0, 0, BaseGroup.Width, BaseGroup.Thickness);
            Shape muralShape;

            double mainObjectWidth = mubounds.Width;
            double mainObjectThickness = mubounds.Height;

            if (BaseGroup == null && (SizeData.MaxObjectsWidth == 0))
                FillSizeData();

            // Zero bounds fall back to the first SizeData entry.
            double objectHeight = SizeData.Sizes.Count == 0 ? MuralObject.Height : SizeData.Sizes[0].Item3;
            if (mainObjectWidth == 0)
                mainObjectWidth = SizeData.Sizes[0].Item1;
            if (mainObjectThickness == 0)
                mainObjectThickness = SizeData.Sizes[0].Item2;

            double objMountingHeight = BaseGroup == null ? SizeData.Sizes[0].Item4 : BaseGroup.GlobalMountingHeight;
            if (SaniType == SaniObjectType.Radiator)
            {
                objMountingHeight = CorrectRadiatorMountingHeight(objMountingHeight, objectHeight);
            }

            mountingHeight = objMountingHeight;

            SaniMuralTypes muralType = MuralType;

            // Rewrites MuralType as a side effect: a bathtub gets Bottom only when mounted above
            // 0.01 and not free-standing. A shower with no mural gets Bottom unless mounted below
            // 0, which yields null.
            if (SaniType == SaniObjectType.BathTub)
                MuralType = objMountingHeight > 0.01 && !IsFreeStandingBath(MuralObject.SanitaryObject) ? SaniMuralTypes.Bottom : SaniMuralTypes.No;
            else if (SaniType == SaniObjectType.Shower && MuralType == SaniMuralTypes.No)
            {
                if (SizeData.Sizes[0].Item4 < 0)
                    return null;
                MuralType = SaniMuralTypes.Bottom;
            }

            muralType = MuralType;
            // The actual shape is computed by Util.CalculateMuralArea; a null shape yields null.
            Util.CalculateMuralArea(this, room, applyConnector, backWidth, muralType, mainObjectWidth, mainObjectThickness, objectHeight, objMountingHeight, out muralHeight, out muralShape);

            if (muralShape == null)
                return null;

            return new Area(muralShape);
        }

        /// <summary>
        /// Cache for GetMuralObjectBounds, cleared by FillSizeData and copied by the cloning
        /// constructor.
        /// </summary>
        Rectangle2D m_muralObjectBounds;

        private Rectangle2D GetMuralObjectBounds()
        {
            if (m_muralObjectBounds != null)
                return m_muralObjectBounds;

            if (SizeData.MaxObjectsWidth == 0)
                FillSizeData();

            // Non-tray showers take bounds from the database; all other types use the first size
            // entry.
            m_muralObjectBounds = SaniType == SaniObjectType.Shower && ShowerType != ShowerTypes.Tray ? MuralObject?.GetBoundsFromDB() : new Rectangle2D(SizeData.Sizes[0].Item1, SizeData.Sizes[0].Item2);
            if (m_muralObjectBounds == null)
            {
                m_muralObjectBounds = new Rectangle2D();
            }
            else if (SaniType == SaniObjectType.BathTub)
            {
                if (MuralObject != null)
                {
                    // Bath bounds grow by BathTubMuralEnlargement on both axes. Example: 1700 by
                    // 750 with 100 gives 1800 by 850.
                    m_muralObjectBounds = new Rectangle2D(0, 0, SizeData.Sizes[0].Item1 + AutoLayoutParams.BathTubMuralEnlargement, SizeData.Sizes[0].Item2 + AutoLayoutParams.BathTubMuralEnlargement);
                }
            }
            else if (SaniType == SaniObjectType.Shower)
            {
                double maxObjWidth = GetObjectsMaxWidth();
                double maxObjThickness = GetObjectsMaxThickness();
                // Shower bounds are widened to the largest object extents.
                m_muralObjectBounds.Width = Math.Max(SizeData.Sizes[0].Item1, maxObjWidth);
                m_muralObjectBounds.Height = Math.Max(SizeData.Sizes[0].Item2, maxObjThickness);
            }

            return m_muralObjectBounds;
        }

        /// <summary>
        /// Возвращает основные элементы компоновки при установки за базовой группой.
        /// </summary>
        /// <returns></returns>
        public List<RoomObject> GetBaseGroupMainObjects()
        {
            // Without a base group the result is empty.
            List<RoomObject> result = new List<RoomObject>();
            if (BaseGroup == null)
                return result;

            RoomObject mainObject = MainObjects[0];
            result.Add(mainObject);

            var allObjects = new List<RoomObject>();
            allObjects.AddRange(BaseGroup.RoomObjects);

            // Objects of nested groups are included one level deep.
            foreach (AbstractChild child in BaseGroup.Children)
            {
                if (child is GroupObject)
                    allObjects.AddRange(((GroupObject)child).RoomObjects);
            }

            foreach (RoomObject ro in allObjects)
            {
                if (ro == mainObject || ro.SanitaryObject == null)
                    continue;
                var st = ro.SanitaryObject.GetObjectSubcategory();

                // Only these listed subcategories join the main object, which is always first.
                if (st == SanitarySubCategoryTypes.Cabinet)
                    result.Add(ro);
                else if (st == SanitarySubCategoryTypes.Shower)
                    result.Add(ro);
                else if (st == SanitarySubCategoryTypes.Bidet)
                    result.Add(ro);
                else if (st == SanitarySubCategoryTypes.Mirror)
                    result.Add(ro);
                else if (st == SanitarySubCategoryTypes.Cupboard)
                    result.Add(ro);
                else if (st == SanitarySubCategoryTypes.Countertop)
                    result.Add(ro);
                else if (st == SanitarySubCategoryTypes.Mirror)
                    result.Add(ro);
                else if (st == SanitarySubCategoryTypes.WashBasin)
                    result.Add(ro);
            }

            return result;
        }

        /// <summary>
        /// Для боковых объектов(радиаторов) приводит высоту установки к значению RadiatorMountingHeight.
        /// </summary>
        /// <param name="mh">Установленное значение высоты крепления радиатора.</param>
        /// <param name="height">Высота анимации объекта.</param>
        /// <returns></returns>
        public double CorrectRadiatorMountingHeight(double mh, double height)
        {
            // Example: mh 150 and height 600 give RadiatorMountingHeight, 1000 by default; mh 700
            // stays 700.
            if (mh < 600 && height < 1200)
                return RadiatorMountingHeight;

            return mh;
        }

        /// <summary>
        /// Создает копию компоновки без соединителя.
        /// </summary>
        /// <returns></returns>
        public ObjectCombination Copy(SanitarySet saniset)
        {
            // Main objects are picked anew from the given set, not copied; SizeData and state are
            // copied, and the connector is cleared.
            if (BaseGroup == null)
                return new ObjectCombination(saniset, SaniType, MuralType, ShowerType, RoomArea, ShowerDrainProperties == null ? null : ShowerDrainProperties.Copy())
                {
                    PlacePoint = this.PlacePoint,
                    SearchPoint = this.SearchPoint,
                    CornerAngle = this.CornerAngle,
                    RotationAngle = this.RotationAngle,
                    MuralSegmentLength = this.MuralSegmentLength,
                    BaseGroup = null,
                    Connector = null,
                    BackMuralThickness = this.BackMuralThickness,
                    BackMuralWidth = this.BackMuralWidth,
                    MainObjectDistanceX = this.MainObjectDistanceX,
                    SizeData = this.SizeData.Copy(),
                };

            // In the base-group case the same main object and base group instances are shared with
            // the copy.
            return new ObjectCombination(saniset, MainObjects[0], SaniType, BaseGroup, ShowerType, RoomArea)
            {
                PlacePoint = this.PlacePoint,
                SearchPoint = this.SearchPoint,
                CornerAngle = this.CornerAngle,
                RotationAngle = this.RotationAngle,
                MuralSegmentLength = this.MuralSegmentLength,
                ShowerDrainProperties = ShowerDrainProperties == null ? null : ShowerDrainProperties.Copy(),
                Connector = null
            };
        }

        #region public virtual void GetObjectData(SerializationInfo info, StreamingContext context)

        /// <summary>
        /// Заполняет SerializationInfo для сериализатора
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Only these eight values are written by this override; ShowerType, RotationAngle,
            // MainObjectDistanceX and the back wall sizes are not.
            info.AddValue("m_innerCorner", this.InnerCorner);
            info.AddValue("m_muralType", MuralType);
            info.AddValue("m_noCorners", this.NoCorners);
            info.AddValue("m_noExternalCorner", this.NoExternalCorner);
            info.AddValue("m_prefferedPoint", this.PrefferedPoint);
            info.AddValue("m_saniType", SaniType);
            info.AddValue("m_searchPoint", this.SearchPoint);
            info.AddValue("m_placePoint", this.PlacePoint);
        }

        #endregion

        #region Serialization Constructor

        protected ObjectCombination(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Defaults first, so values missing from the stream stay NaN.
            PlacePoint = Point2D.NaN;
            SearchPoint = Point2D.NaN;
            RotationAngle = Double.NaN;
            MuralSegmentLength = Double.NaN;

            InnerCorner = info.GetBoolean("m_innerCorner");
            MuralType = (SaniMuralTypes)info.GetValue("m_muralType", typeof(SaniMuralTypes));
            NoCorners = info.GetBoolean("m_noCorners");
            NoExternalCorner = info.GetBoolean("m_noExternalCorner");
            PrefferedPoint = (Point2D)info.GetValue("m_prefferedPoint", typeof(Point2D));
            SaniType = (SaniObjectType)info.GetValue("m_saniType", typeof(SaniObjectType));
            // If the search point is missing, the place point is not read either.
            try
            {
                SearchPoint = (Point2D)info.GetValue("m_searchPoint", typeof(Point2D));
                PlacePoint = (Point2D)info.GetValue("m_placePoint", typeof(Point2D));
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // in order to be able to open old files, which don't have this value
            }
        }
        /// <summary>
        /// Заполняем список MainObjects
        /// </summary>
        /// <param name="context">Контакст сериализации</param>
        [OnDeserialized]
        private void SetValuesOnDeserialized(StreamingContext context)
        {
            // After loading, every room object of the group counts as a main object, in
            // RoomObjects order.
            foreach (RoomObject item in RoomObjects)
                this.MainObjects.Add(item);
        }
        #endregion

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // When the static flag is set and the group is in a room, connections are cut before
            // cloning and the restoration data is kept on the source.
            if (DisconnectObjectsBeforeCloning)
                m_restorationData = Room != null ? SerializingManager.DisconnectGroupObject(this) : null;

            return new ObjectCombination(this, mapDict);
        }

        ExternalManagment.SerializingManager.GroupObjectRestorationData m_restorationData = null;

        /// <summary>
        /// Устанавливает значения при клонировании
        /// </summary>
        private ObjectCombination(ObjectCombination s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // Fields not set here, such as SizeData, SaniSet and ShowerType, start from their
            // defaults in the clone.
            m_cornerAngle = s.m_cornerAngle;
            m_muralObjectBounds = s.m_muralObjectBounds != null ? s.m_muralObjectBounds.Clone() : null;

            m_mainObjects = new RoomObjectCollection();
            foreach (var obj in s.m_mainObjects)
            {
                // Cloned through mapDict and added silently.
                m_mainObjects.AddSilent((RoomObject)obj.DeepClone(mapDict));
            }

            PlacePoint = s.PlacePoint;
            SearchPoint = s.SearchPoint;
            RotationAngle = s.RotationAngle;
            MuralSegmentLength = s.MuralSegmentLength;

            InnerCorner = s.InnerCorner;
            MuralType = s.MuralType;
            NoCorners = s.NoCorners;
            NoExternalCorner = s.NoExternalCorner;
            PrefferedPoint = s.PrefferedPoint;
            SaniType = s.SaniType;

            // Restores the source's connections and clears its restoration data so it is not
            // reapplied.
            if (DisconnectObjectsBeforeCloning && s.m_restorationData != null)
            {
                SerializingManager.RestoreGroupObjectConnections(s, s.m_restorationData);
                s.m_restorationData = null;
            }

            // The connector is cloned only outside DeepClone, which clears
            // m_performConnectorClone.
            if (s.m_performConnectorClone && s.Connector != null)
                SetConnectorSilent((AbstractConnector)s.Connector.DeepClone(mapDict));
        }
        public override DeepCloneable DeepClone()
        {
            m_performConnectorClone = false;
            // This static flag affects every RoomElement during the call; the finally block resets
            // both flags even if cloning throws.
            RoomElement.DisconnectObjectsBeforeCloning = true;
            try
            {
                return base.DeepClone();
            }
            finally
            {
                m_performConnectorClone = true;
                RoomElement.DisconnectObjectsBeforeCloning = false;
            }
        }

        /// <summary>
        /// Обнуляет точку установки
        /// </summary>
        public void ResetPlacePoint()
        {
            PlacePoint = Point2D.NaN;
        }
        
    }
}
