using System;
using System.Collections;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Класс-потомок точки зрения для помещений - класс для вида на ванну сверху
	/// </summary>
	[Serializable]
	public class BathTopViewpoint : AutoViewpointEx
	{
		// ReSharper disable once InconsistentNaming
		/// <summary>
		/// Описание класса
		/// </summary>
		public static string DEFAULT_NAME;
		/// <summary>
		/// Конструктор
		/// </summary>
		public BathTopViewpoint()
			: base( DEFAULT_NAME )
		{
		}

		/// <summary>
		/// Можно ли создать точку зрения
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		public override bool IsEnabled( Room room )
		{
			return GetMainBath( room ) != null;
		}

		/// <summary>
		/// Создание автоматического положения виртуальной камеры для вида на ванну сверху
		/// </summary>
		/// <param name="room">Помещение</param>
		public override void Recreate( Room room )
		{
			RoomObject bath = GetMainBath( room );
			if( bath == null )
			{
				return;
			}
			Rectangle2D bounds = bath.GetShapeOnGround().GetBounds();
			// The camera sits straight above the centre of the bath's ground bounds.
			Location = new Point3D( bounds.Center, GetCameraLocationZ( room ) );
			AngleOfView = InitialAngleOfView;
			// Tilt of -PI/2 points the camera straight down.
			Tilt = -Math.PI / 2;
			Pan =  0;
		}

		private static double GetCameraLocationZ( Room room )
		{
			RoomObject bath = GetMainBath( room );
			if( bath == null )
			{
				// With no bath the height falls back to the ceiling mounting height.
				return room.Level.Ceil.MountingHeight;
			}
			Rectangle2D bounds = bath.GetShapeOnGround().GetBounds();
			double bathH = bath.GlobalMountingHeight + bath.Height;
			double max = Math.Max( bounds.Width, bounds.Height );
			// Bath top plus its larger footprint side, plus 10%; e.g. a top at 600 with a 1700 x
			// 750 bath gives (600 + 1700) * 1.1 = 2530.
			return ( bathH + max ) * 1.1;
		}

		/// <summary>
		/// Получение невидимых объектов
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <returns></returns>
		public override ArrayList GetInvisibleObjects( Room room )
		{
			if( room == null )
			{
				throw new ArgumentNullException( nameof(room) );
			}
			if( room.Level == null || room.Level.Ceil == null )
			{
				return new ArrayList();
			}
			// When the computed camera height reaches or passes the ceiling, the ceiling is hidden
			// so it does not block the downward view.
			if( room.Level.Ceil.MountingHeight <= GetCameraLocationZ( room ) )
			{
				return new ArrayList{ room.Level.Ceil };
			}
			return new ArrayList();
		}

		/// <summary>
		/// Защищённый конструктор для создания объекта на основе сериализованного объекта
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Структура, содержащая исходный и целевой объекты сериализованного потока</param>
		protected BathTopViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
