/*
 * Keeps an area per tool instance that the getter hands out only while one static switch, shared
 * by every collision-map tool, is on. Setting the area always stores it; turning the switch off
 * hides it without discarding it, so it reappears when the switch is turned back on.
 */
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools
{
	/// <summary>
	/// Базовый класс для всех инструментов, использующих «карту столкновений»
	/// </summary>
	public abstract class CollisionMapTool : PritezaTool
	{
		protected CollisionMapTool( PritezaToolManager toolManager ) : base( toolManager, true )
		{

		}

		public Area CollisionMap
		{
			get
			{
				// With the switch off this returns null even when an area has been stored.
				if( !UseCollisionMap )
				{
					return null;
				}
				return this.area;
			}
			set
			{
				this.area = value;
			}
		}

		public static bool UseCollisionMap
		{
			// get accessor
			get
			{
				return useCollisionMap;
			}
			// set accessor
			set
			{
				useCollisionMap = value;
			}
		}

		public override string InternalDescription
		{
			get
			{
				return "Abstract CollisionMapTool";
			}
		}

		// Получить «карту столкновений»
		protected virtual Area GetCollisionMap()
		{
			return null;
		}
		#region Fields

		//
		// Fields
		//

		private Area area;
		/// <summary>
		/// Static, so one switch governs all collision-map tools at once; it starts enabled.
		/// </summary>
		private static bool useCollisionMap = true;

		#endregion

	}
}
