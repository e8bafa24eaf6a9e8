using System;
using System.Runtime.Serialization;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Класс точки зрения на помещение с задней стороны
	/// </summary>
	[Serializable]
	public class BackViewpoint : AutoViewpoint
	{
		// ReSharper disable once InconsistentNaming
		/// <summary>
		/// Описание класса
		/// </summary>
		public static string DEFAULT_NAME;
		/// <summary>
		/// Конструктор
		/// </summary>
		public BackViewpoint()
			: base( DEFAULT_NAME )
		{
			EnableAutoHidingObjects = true;
		}

		/// <summary>
		/// Создание автоматического положения виртуальной камеры по помещению 
		/// </summary>
		/// <param name="room">Помещение</param>
		/// <param name="viewSize">Разрешение получаемого изображения</param>
		public override void Recreate( Room room, Size viewSize )
		{
			// Bounds come from the inner floor outline; the camera is centred on their X and
			// placed on the low-Y side of them.
			Rectangle2D bounds = GetFloorInnerBounds( room, false );
			double camHeight = GetAutoSideViewpointViewHeight( room, viewSize );

			AngleOfView = InitialAngleOfView;
			// Pan of PI turns the camera half a turn from the Pan = 0 used by the centre view, so
			// it faces back across the room from the MinY side.
			Pan = Math.PI;
			Tilt = 0;
			if ( FitToMax )
			{
				// Starting 1000 below MinY gives FitToView a position outside the room; when
				// FitToView returns true its result is kept and the distance formula below is
				// skipped.
				Location = new Point3D( bounds.CenterX, bounds.MinY - 1000, camHeight );
				if ( FitToView( room, viewSize, true ) )
				{
					return;
				}
			}
			// Fallback distance comes from the room width and level height for the requested image
			// size.
			double distan = GetAutoSideViewpointDistance( bounds.Width, room.Level.Height, viewSize );
			Location = new Point3D( bounds.CenterX, bounds.MinY - distan, camHeight );
			Offset = GetOffsetY( bounds.Width, room.Level.Height, viewSize );
		}

		/// <summary>
		/// Создание автоматического положения виртуальной камеры по помещению, в котором FitToMax = false;
		/// </summary>
		/// <param name="room">Помещение</param>
		public override void Recreate( Room room )
		{
			// The size-less overload always turns FitToMax off, so only the distance-based
			// placement below is used.
			FitToMax = false;
			Recreate( room, Size.Empty );
		}

		/// <summary>
		/// Защищённый конструктор для создания объекта на основе сериализованного объекта
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Структура, содержащая исходный и целевой объекты сериализованного потока</param>
		protected BackViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
