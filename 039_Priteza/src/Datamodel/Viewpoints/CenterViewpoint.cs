using System;
using System.Collections;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Класс для точки зрения из центра
	/// </summary>
	[Serializable]
	public class CenterViewpoint : AutoViewpoint
	{
		// ReSharper disable once InconsistentNaming
		/// <summary>
		/// Описание класса
		/// </summary>
		public static string DEFAULT_NAME;
		/// <summary>
		/// Конструктор
		/// </summary>
		public CenterViewpoint()
			: base( DEFAULT_NAME )
		{
		}

		/// <summary>
		/// Создание автоматического положения виртуальной камеры для точки зрения из центра помещения
		/// </summary>
		/// <param name="room">Помещение</param>
		public override void Recreate( Room room )
		{
			// Centre of the floor region's bounding box, which for an L-shaped or concave floor
			// may lie outside the floor itself.
			var bounds = room.Floor.Surface.MainRegion.Area.GetBounds();
			// Height is measured from the level floor's mounting height, not from zero.
			var cameraHeight = room.Level.Floor.MountingHeight + DefaultCenterViewpointHeight;
			Location = new Point3D(bounds.CenterX, bounds.CenterY, cameraHeight);

			AngleOfView = InitialAngleOfView;
			Pan = 0;
			Tilt = 0;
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
			return new ArrayList();
		}

		/// <summary>
		/// Защищённый конструктор для создания объекта на основе сериализованного объекта
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Структура, содержащая исходный и целевой объекты сериализованного потока</param>
		protected CenterViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
