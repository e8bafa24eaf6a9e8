using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Класс точки зрения <c>CatViewFromDoorViewpoint</c> описывает вид из двери, если пользователь захотел сделать его ниже
	/// </summary>
	[Serializable]
	public class CatViewFromDoorViewpoint : FromDoorViewpoint
	{
		// ReSharper disable once InconsistentNaming
		/// <summary>
		/// Описание класса
		/// </summary>
		public static string DEFAULT_NAME;
		/// <summary>
		/// Конструктор
		/// </summary>
		public CatViewFromDoorViewpoint()
			: base( DEFAULT_NAME )
		{
		}

		/// <summary>
		/// Создание автоматического положения виртуальной камеры для точки зрения <c>CatViewFromDoorViewpoint</c> - низкий вид из двери
		/// </summary>
		/// <param name="room">Помещение</param>
		public override void Recreate( Room room )
		{
			base.Recreate( room );
			// Keeps the door-view X and Y but forces the height to 300, so everything else the
			// door view sets is reused.
			Location = new Point3D( Location.X, Location.Y, 300 );
			// The door view's vertical offset is cleared for the low camera.
			Offset = 0;
		}


		/// <summary>
		/// Защищённый конструктор для создания объекта на основе сериализованного объекта
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Структура, содержащая исходный и целевой объекты сериализованного потока</param>
		protected CatViewFromDoorViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
