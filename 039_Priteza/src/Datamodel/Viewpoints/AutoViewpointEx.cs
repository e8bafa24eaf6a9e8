using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Класс - предок для создания автоматических точек зрения
	/// </summary>
	[Serializable]
	public abstract class AutoViewpointEx : AutoViewpoint
	{
		private static List<uint> m_allowedAdditionalWashbasinTypes;

		/// <summary>
		/// Можно ли создать точку зрения
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		public abstract bool IsEnabled(Room room);

		/// <summary>
		/// Коэффициент учета смещения для <c>SideViewOfXXX</c> - 
		/// чем больше значение поля <c>SIDE_VIEW_OFFSET_KOEF</c>,                       
		/// тем больше смещается точка зрения вверх по вертикали
		/// </summary>
		protected int SIDE_VIEW_OFFSET_KOEF = 360;

		/// <summary>
		/// Предельная высота камеры
		/// </summary>
		protected int OFFSET_TARGET_HEIGHT = 1000;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="description">Описание</param>
		protected AutoViewpointEx( string description )
			: base( description )
		{
		}

		/// <summary>
		/// Максимальное расстояние от фокуса до камеры.
		/// </summary>
		protected virtual double MaxDistance
		{
			get { return 3000; }
		}

		/// <summary>
		/// Максимальное смещение от фокуса камеры камеры.
		/// </summary>
		protected double MaxOffset
		{
			get { return -0.02; }
		}

		/// <summary>
		/// Индекс точки обзора.
		/// </summary>
		private int m_index = 1;

		/// <summary>
		/// Индекс текущей точки обзора.
		/// </summary>
		public int Index
		{
			get { return m_index; }
			// Index is read-only for callers; setting it always throws.
			set {	throw new NotSupportedException();	}
		}

		/// <summary>
		/// Внутреннее имя точки.(для сериализации)
		/// </summary>
		public override string InnerName
		{
			// The index is appended so viewpoints of the same kind get different serialized names.
			get	{ return base.InnerName + Index; }
		}

		/// <summary>
		/// Получение смещения с учетом высот
		/// </summary>
		/// <param name="viewHeight">Высота положения камеры</param>
		/// <param name="targetHeight">Высота объекта съемки</param>
		/// <param name="distance">Расстояние до вертикальной проекции центра объекта съемки</param>
		/// <returns>Смещение</returns>
		protected double GetSideViewOffset(double viewHeight, double targetHeight, double distance)
		{
			// Offset grows with the height difference over the distance and is rounded before
			// dividing by 5000; Math.Max keeps it no lower than MaxOffset (-0.02). E.g. 360 *
			// (1600 - 900) / 2000 = 126, giving -126 / 5000 = -0.0252, which is limited to -0.02.
			return Math.Max( -Math.Round( SIDE_VIEW_OFFSET_KOEF * ( viewHeight - targetHeight ) / distance ) / 5000, MaxOffset );
		}

		/// <summary>
		/// Для проверки на наличие SanitaryObject в RoomObject
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected static bool ExistSanitaryObject(RoomObject obj)
		{
			if (obj.SanitaryObject == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Получение основного(главного) умывальника
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		public static RoomObject GetMainWashbasin(Room room)
		{
			if (room == null)
				return null;

			var addWashobj = new List<RoomObject>();
			foreach (var obj in room.RoomObjects)
			{
				if (ExistSanitaryObject(obj))
				{
					var ObjectType = obj.SanitaryObject.GetObjectType();
					if (ObjectType != null)
					{
						// A real washbasin wins at once; listed additional types are kept only as
						// a fallback, and the first one found is returned.
						if (ObjectType.SubCategory.Type == SanitarySubCategoryTypes.WashBasin)
							return obj;
						if (AllowedAdditionalWashbasinTypes.Contains(ObjectType.ObjectTypeID))
						{
							addWashobj.Add(obj);
						}
					}
				}
			}
			if (addWashobj.Count > 0)
				return addWashobj[0];

			return null;
		}

		protected static List<uint> AllowedAdditionalWashbasinTypes
		{
			get
			{
				// The list is created lazily on first use and then shared by all instances.
				return m_allowedAdditionalWashbasinTypes
					   ?? (m_allowedAdditionalWashbasinTypes = new List<uint> { 301006, 303002, 829001 });
			}
		}

		/// <summary>
		/// Получение основной(главной) ванны
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		public static RoomObject GetMainBath( Room room )
		{
			if( room == null )
			{
				return null;
			}
			foreach( var obj in room.RoomObjects )
			{
				// Returns the first bath in RoomObjects order, so the order of that collection
				// decides which one counts as main.
				if (ExistSanitaryObject(obj) && obj.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.Bath)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Получение основного(главного) биде
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		protected static RoomObject GetMainBidet(Room room)
		{
			if (room == null)
			{
				return null;
			}
			foreach (var obj in room.RoomObjects)
			{
				if (ExistSanitaryObject(obj) && obj.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.Bidet)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Получение основного(главного) унитаза
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		public static RoomObject GetMainToilet( Room room )
		{
			if( room == null )
			{
				return null;
			}
			foreach( var obj in room.RoomObjects )
			{
				if (ExistSanitaryObject(obj) && obj.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.WC)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Получение основного(главного) душевого сливного комплекта/душевого поддона
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <param name="skipDoors">Skip shower door sanitary objects in search</param>
		/// <returns></returns>
		public static RoomObject GetMainShower(Room room, bool skipDoors = false)
		{
			if( room == null )
			{
				return null;
			}
			RoomObject shTray = null;
			RoomObject shOther = null;
			RoomObject shArmature = null;
			foreach (var obj in room.RoomObjects)
			{
				// A shower drain group returns its drain object at once, before any other
				// candidate is considered.
				if(obj.Group != null && obj.Group is ShowerDrainGroup)
				{
					return ((ShowerDrainGroup)obj.Group).DrainObject;
				}
				SanitarySubCategoryTypes type;
				if (ExistSanitaryObject(obj))
				{
					type = obj.SanitaryObject.GetObjectSubcategory();
					if (!skipDoors && type == SanitarySubCategoryTypes.Shower)
					{
						// Unless doors are skipped, a Shower or ShowerDoor object returns
						// immediately; the assignment to shOther has no lasting effect.
						return shOther = obj;
					}
					if (type == SanitarySubCategoryTypes.ShowerTray)
					{
						shTray = obj;
					}
					if (type == SanitarySubCategoryTypes.ShowerDrain)
					{
						// Tray and drain share one slot, so the last one met in the loop wins.
						shTray = obj;
					}
					if (!skipDoors && type == SanitarySubCategoryTypes.ShowerDoor)
					{
						return obj;
					}
					if (type == SanitarySubCategoryTypes.ArmatureShower)
					{
						shArmature = obj;
					}
				}
			}
			// Priority after the loop: armature, then tray or drain, then other.
			return shArmature ?? shTray ?? shOther;
		}

		/// <summary>
		/// Получение основной(главной) двери
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		protected static Aperture GetMainDoor( Room room )
		{
			if( room == null )
			{
				return null;
			}
			var halfs = room.GetHalfsApertures();
			foreach( var half in halfs )
			{
				var obj = half.Aperture as StandardAperture;
				if( obj != null && obj is IDoor )
				{
					// A standard door counts only when it has transformable part angles, that is,
					// parts that open.
					if( obj.GetTransformablePartAngles().Length != 0 )
					{
						return obj;
					}
				}
				var aperture = half.Aperture as ConstructiveAperture;
				if( aperture != null )
				{
					if( aperture.OpeningType == OpeningType.Door )
					{
						return aperture;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Skip roomObjects when calculating area for visibility
		/// </summary>
		protected virtual bool SkipRoomObjects => false;

		/// <summary>
		/// Room elements to skip when calculating area for visibility
		/// </summary>
		protected List<RoomElement> SkippedRoomElements { get; set; }

		private Area GetRoomCut( Room room, double height, double eps, Area extCutArea, object obj )
		{
			if( room == null )
			{
				throw new ArgumentNullException( nameof(room) );
			}
			// The floor area is cloned because Subtract changes it in place.
			var roomArea = room.Floor.Surface.MainRegion.FullArea.Clone();
			// A floor with almost no area is returned unchanged, with no cuts applied.
			if( roomArea.CalculateArea() < 1 )
			{
				return roomArea;
			}

			if( extCutArea != null )
			{
				roomArea.Subtract( extCutArea );
			}
			// The reduced height (height - eps) is used below as a limit when deciding whether
			// far, low elements can be ignored.
			var top = height - eps;
			foreach( var element in GetRoomElements( room ) )
			{
				if( ReferenceEquals( element, obj ) )
				{
					continue;
				}
				if( SkipRoomObjects && element is RoomObject )
				{
					continue;
				}

				// Elements no larger than 250 in every dimension are treated as stray and ignored.
				if( element.Height <= 250 && element.Width < 250 && element.Thickness < 250 )
				{ // filter dirty element (e.g. located inside wall)
					continue;
				}
				if( SkippedRoomElements?.Contains( element ) == true )
				{
					continue;
				}
				var sug = element.GlobalMountingHeight;
				var sug1 = sug + element.Height;
				// Elements mounted above the camera height cannot block it.
				if( sug > height )
				{
					continue;
				}
				// Cuts are applied only when obj is a RoomElement; for any other obj the area is
				// returned with just extCutArea removed.
				var roomObj = obj as RoomElement;
				if( roomObj != null )
				{
					var roomObjTop = roomObj.Height + roomObj.GlobalMountingHeight;
					// Elements whose top is less than 200 above the target's top do not block the
					// view over the target.
					if( sug1 < roomObjTop + 200 )
					{
						continue;
					}
					var shape = roomObj.GetShapeOnGround();
					var objCenter = shape.GetBounds().Center;
					var elementCenter = element.GetShapeOnGround().GetBounds().Center;
					// Elements that start near or above the target's top while their centre lies
					// over the target are also ignored.
					if( sug - roomObjTop > -50 && shape.Contains( elementCenter ) )
					{
						continue;
					}
					// A low element is ignored when the gap between the two footprints is more
					// than 1.2 times the height left above the target.
					if( sug1 < top && objCenter.Distance( elementCenter ) - Math.Min( element.Width, element.Thickness ) / 2 - Math.Min( roomObj.Width, roomObj.Thickness ) / 2 > (height - roomObjTop) * 1.2 )
					{ // skip far element
						continue;
					}
					roomArea.Subtract( element.GetShapeOnGround() );
				}
			}
			return roomArea;
		}

		/// <summary>
		/// Collect room elements
		/// </summary>
		/// <param name="room"></param>
		/// <returns></returns>
		protected static List<RoomElement> GetRoomElements( Room room )
		{
			var elements = new List<RoomElement>();
			elements.AddRange( room.Murals );
			elements.AddRange( room.RoomObjects );

			return elements;
		}

		/// <summary>
		/// Получение положения виртуальной камеры
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <param name="height">Высота положения камеры</param>
		/// <param name="focus">Центр фокуса камеры</param>
		/// <param name="focusDirection">Направление</param>
		/// <param name="extCutArea">Дополнительная область для исключения</param>
		/// <param name="obj">Что именно необходимо показать</param>
		/// <param name="maxDistance">Максимальное расстояние</param>
		/// <returns></returns>
		protected Point2D GetMaxViewpointSurvey( Room room, double height, Point2D focus, Vector2D focusDirection, Area extCutArea, object obj, double maxDistance=double.NaN )
		{
			Point2D oppositePoint;
			return GetMaxViewpointSurvey( room, height, focus, focusDirection, extCutArea, obj, out oppositePoint, maxDistance );
		}

		/// <summary>
		/// GetMaxViewpointSurvey with oppoiste view direction
		/// </summary>
		/// <param name="room"></param>
		/// <param name="height"></param>
		/// <param name="focus"></param>
		/// <param name="focusDirection"></param>
		/// <param name="extCutArea"></param>
		/// <param name="obj"></param>
		/// <param name="oppositePoint">Opposite point if no intersection with max distance</param>
		/// <param name="maxDistance"></param>
		/// <returns></returns>
		protected Point2D GetMaxViewpointSurvey( Room room, double height, Point2D focus, Vector2D focusDirection, Area extCutArea, object obj, out Point2D oppositePoint, double maxDistance=double.NaN )
		{
			oppositePoint = Point2D.NaN;
			// A margin of 300 is used here, against 500 in GetViewpointSurvey.
			var roomArea = GetRoomCut( room, height, 300, extCutArea, obj );
			// If focus on invisible area - no reason to find solution
			if( !roomArea.GetBounds().Contains( focus ) )
			{
				// When the focus is outside the cut area: if the area does not meet the floor at
				// all, the focus is returned as is; otherwise the centre of the area's bounds is
				// used as the focus.
				if( !room.Floor.Surface.MainRegion.FullArea.IntersectsArea( roomArea ) )
				{ // focus outside room
					return focus;
				}
				focus = roomArea.GetBounds().Center;
			}
			// Rays sweep from 0.2 to PI - 0.4 radians in 40 steps; rotating the direction by
			// -(PI/2 - 0.2) centres the sweep on focusDirection.
			const double angleLeft = 0.2;
			const double angleRight = 2.741592653589793;
			const double alpha = Math.PI / 2 - angleLeft;
			var direction = focusDirection.Rotate( -alpha );
			var step = ( angleRight - angleLeft ) / 40;

			Point2D left = oppositePoint, rigtht = oppositePoint, p;
			double lenLeft = 0, lenRigth = 0;
			for( var angle = angleLeft; angle <= angleRight + 0.01; angle += step )
			{
				p = GetAreaIntersection( roomArea, focus, direction.Rotate( angle ) );
				var ss = p.DistanceSqr( focus );
				// The split point (angleRight - angleLeft) / 2 is about 1.27 rad, not the sweep
				// centre of about 1.47, so the left half is narrower. Each half keeps the farthest
				// point where its ray leaves the area.
				if( angle < ( angleRight - angleLeft ) / 2 )
				{
					if( ss > lenLeft )
					{
						lenLeft = ss;
						left = p;
					}
				}
				else
				{
					if( ss > lenRigth )
					{
						lenRigth = ss;
						rigtht = p;
					}
				}
			}

			var result = lenLeft > lenRigth ? left : rigtht;
			// The side that was not chosen is returned as the opposite point, so callers get both
			// ends.
			oppositePoint = result == left ? rigtht : left;
			if( result.IsNaN() )
			{
				result = focus;
			}
			else if( !double.IsNaN( maxDistance ) && !focus.Equals( result, 1 ) )
			{
				Vector2D resCut = new Vector2D( focus, result );
				if( resCut.Length() > maxDistance )
				{
					resCut.Normalize();
					result = focus + resCut * maxDistance;
				}
			}
			return result;
		}

		/// <summary>
		/// Получение положения виртуальной камеры - используется для того, чтобы камера не попадала в другие объекты
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <param name="height">Высота</param>
		/// <param name="focus">Центр</param>
		/// <param name="focusDirection">Направление</param>
		/// <param name="extCutArea">Дополнительная область исключения</param>
		/// <param name="obj">Объект исключения</param>
		/// <returns></returns>
		protected Point2D GetViewpointSurvey( Room room, double height, Point2D focus, Vector2D focusDirection, Area extCutArea, object obj )
		{
			var roomArea = GetRoomCut( room, height, 500, extCutArea, obj );
			// If focus on invisible area - no reason to find solution
			if( !roomArea.GetBounds().Contains( focus ) )
			{
				return focus;
			}
			return GetAreaIntersection( roomArea, focus, focusDirection );
		}

		private static Point2D GetAreaIntersection( Area area, Point2D focus, Vector2D v )
		{
			// Width plus height of the bounds always reaches past the area, so the ray cannot stop
			// short.
			var len = area.GetBounds().Width + area.GetBounds().Height;
			var seg = new Segment2D( focus, ( focus + v * len ) );
			var lines = ShapeTools.CreateLinesFromShape( area );
			var result = Point2D.NaN;
			var dist = double.MaxValue;
			foreach( var line in lines )
			{
				var segment = new Segment2D( line.GetP1(), line.GetP2() );
				Point2D p;
				if( !segment.CrossedWith( seg, out p ) )
				{
					continue;
				}
				var d = p.DistanceSqr( focus );
				if( d >= dist )
				{
					continue;
				}
				dist = d;
				result = p;
			}
			// If the ray crosses no edge, the focus itself is returned.
			if( result.IsNaN() )
			{
				result = focus;
			}
			return result;
		}

		/// <summary>
		/// Расстояние, на которое можно отодвинуть камеру, чтобы она не ударилась об стену.
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <param name="p">Начальная точка</param>
		/// <param name="v">Направление смещения</param>
		/// <param name="useCross">Признак того, что отталкиваёмся от стены</param>
		/// <returns></returns>
		protected double GetBackShift( Room room, Point2D p, Vector2D v, bool useCross = false )
		{
			if( room == null )
			{
				return 0;
			}
			double dist = -1;
			// The ray is 1000000 long, treated as unbounded.
			var seg = new Segment2D( p, 1000000 * v );
            foreach( var wallFace in room.WallFaces )
            {
                Point2D crossPoint = Point2D.NaN;
				Point2D p1 = wallFace.GlobalStartPoint;
				Point2D p2 = wallFace.GlobalEndPoint;
                if( seg.CrossedWith( new Segment2D( p1, p2 ), out crossPoint ) )
                {
					double dist0;
					if ( useCross )
					{
						dist0 = crossPoint.Distance( p );
					} else
					{
						// Without useCross, the distance is to the farther wall endpoint projected
						// ahead of p along v, not to the crossing point.
						Point2D pr1 = seg.Project( p1 );
						Point2D pr2 = seg.Project( p2 );
						double dist1 = !pr1.IsNaN() && new Vector2D( p, pr1 ) * v > 0 ? p.Distance( pr1 ) : -1;
						double dist2 = !pr2.IsNaN() && new Vector2D( p, pr2 ) * v > 0 ? p.Distance( pr2 ) : -1;
						dist0 = Math.Max( dist1, dist2 );
					}
                    if( dist < 0 )
                    {
                        dist = dist0;
                    }
                    else
                    {
                        if( dist > dist0 )
                        {
                            dist = dist0;
                        }
                    }
                }
            }
            // The nearest wall wins, plus a margin of 100; 0 means no wall lies on the ray.
            return dist < 0 ? 0 : dist + 100;
        }

		/// <summary>
		/// Get camera focus for armature point positioninng
		/// </summary>
		/// <param name="mainTransform"></param>
		/// <param name="armature"></param>
		/// <param name="p0"></param>
		/// <param name="cameraZ"></param>
		/// <param name="room"></param>
		/// <param name="maxDistX"></param>
		/// <param name="maxDistY"></param>
		/// <returns></returns>
		protected (Point2D cameraPos, Point2D focus) GetArmatureFocus( AffineTransform mainTransform, RoomObject armature, Point2D p0, double cameraZ, Room room, double maxDistX = 1000, double maxDistY = 500)
		{
			var affT = mainTransform;

			Vector2D OrtX = affT.Transform( Vector2D.OrtX );
			OrtX.Normalize();

			Vector2D OrtY = affT.Transform( Vector2D.OrtY );
			OrtY.Normalize();

			// A strip 2 * maxDistX wide and maxDistY deep, starting 10 behind p0, is kept; the
			// rest of the floor is passed in as the cut area.
			Point2D grpoint = p0 - OrtX * maxDistX - OrtY * 10;
			Point2D grpoint_ = p0 + OrtX * maxDistX - OrtY * 10;
			var unclearPath = new GeneralPath();
			unclearPath.MoveTo( grpoint );
			unclearPath.LineTo( grpoint_ );
			unclearPath.LineTo( grpoint_ + OrtY * maxDistY );
			unclearPath.LineTo( grpoint + OrtY * maxDistY );
			unclearPath.ClosePath();

			var room0 = room.Floor.Surface.MainRegion.FullArea.Clone();
			room0.Subtract( new Area( unclearPath ) );
			Point2D opposite;
			return (GetMaxViewpointSurvey( room, cameraZ, p0, OrtY, room0, armature, out opposite ), opposite);
		}

		/// <summary>
		/// Получение списка точек зрения
		/// </summary>
		/// <returns></returns>
		public static List<AutoViewpointEx> GetViewPoints()
		{
			var res = new List<AutoViewpointEx>();
			res.AddRange(GetMainViewPoints());
			res.AddRange(GetSecondaryViewPoints());
			return res;
		}

		/// <summary>
		/// Получить список точек зрения
		/// </summary>
		/// <returns></returns>
		public static List<AutoViewpointEx> GetMainViewPoints()
		{
			var res = new List<AutoViewpointEx>
			{
				new SideViewOfWashBasin(),
				new SideViewOfBathViewpoint(),
				new SideViewOfShowerViewpoint(),
				new SideViewOfToiletViewpoint(),
				new SideViewOfBidetViewpoint()
			};
			// The order of this list sets the order in which viewpoints are listed.
			res.AddRange(GetOtherViewpoints());

			return res;
		}

		/// <summary>
		/// Получить список точек зрения
		/// </summary>
		/// <returns></returns>
		public static List<AutoViewpointEx> GetOtherViewpoints()
		{
			var res = new List<AutoViewpointEx>
			{
								  new FromDoorViewpoint()
								  , new ToDoorViewpoint()
								  , new CatViewFromDoorViewpoint()
								  , new SideViewOfWashbasinArmatureViewpoint()
								  , new SideViewOfBidetArmatureViewpoint()
								  , new SideViewOfBathArmatureViewpoint()
								  , new SideViewOfShowerArmatureViewpoint()
								  , new SideViewOfFlushViewpoint()
								  , new WashbasinTopViewpoint()
								  , new BathTopViewpoint()
								  , new ToiletTopViewpoint()
								  , new SittingInBathViewpoint()
								  , new SittingOnToiletViewpoint()
			};
			return res;
		}

		/// <summary>
		/// Список вторичных точек зрения
		/// </summary>
		/// <returns>Список вторичных точек зрения</returns>
		public static List<AutoViewpointEx> GetSecondaryViewPoints()
		{
			return new List<AutoViewpointEx>();
		}

		/// <summary>
		///  Является ли точка зрения вторичной
		/// </summary>
		public bool IsSecondaryViewpoint()
		{
			foreach (var vp in GetSecondaryViewPoints())
			{
				// A match is by Description; while the secondary list is empty this always returns
				// false.
				if (Description == vp.Description)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Защищённый конструктор для создания объекта на основе сериализованного объекта
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Структура, содержащая исходный и целевой объекты сериализованного потока</param>
		protected AutoViewpointEx(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
