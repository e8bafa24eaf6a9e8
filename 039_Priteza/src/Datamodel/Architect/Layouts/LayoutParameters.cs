/*
 * Holds one layout candidate: object combinations, object order, first segment index and point
 * number. LayoutData is optional, and its helper objects are copied into a list of this object's
 * own.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.Layouts
{
	public class LayoutParameters
	{
		public List<ObjectCombination> Combinations { get; } = new List<ObjectCombination>();

		public List<SaniObjectType> ObjectsOrder { get; } = new List<SaniObjectType>();

		private List<(RoomObject, Point2D, Point2D)> m_helperObjects = new List<(RoomObject, Point2D, Point2D)>();

		public LayoutParameters(List<ObjectCombination> combinations, List<SaniObjectType> objectsOrder, int firstSegmentIndex, int pointNumber)
		{
			Combinations.AddRange(combinations);
			ObjectsOrder.AddRange(objectsOrder);
			FirstSegmentIndex = firstSegmentIndex;
			PointNumber = pointNumber;
		}

		public int PointNumber { get; }

		LayoutData m_layoutData;
		public LayoutData LayoutData
		{
			get => m_layoutData;
			set
			{
				m_layoutData = value;
				// Each assignment replaces the list, so a null LayoutData leaves it empty.
				m_helperObjects = new List<(RoomObject, Point2D, Point2D)>();
				if (value != null)
					m_helperObjects.AddRange(value.HelperObjects);
			}
		}

		public int FirstSegmentIndex { get; }

		public List<(RoomObject, Point2D, Point2D)> HelperObjects => m_helperObjects;

		/// <summary>
		/// Copies the lists but not LayoutData or helper objects.
		/// </summary>
		public LayoutParameters Clone() => new LayoutParameters(Combinations, ObjectsOrder, FirstSegmentIndex, PointNumber);

		/// <summary>
		/// Returns the first combination for the type, or null.
		/// </summary>
		public ObjectCombination GetCombination(SaniObjectType saniType) => Combinations.FirstOrDefault(combination => combination.SaniType == saniType);

		public void Clear()
		{
			Combinations.Clear();
			ObjectsOrder.Clear();
			// Goes through the setter so helper objects are emptied too.
			LayoutData = null;
		}
	}
}
