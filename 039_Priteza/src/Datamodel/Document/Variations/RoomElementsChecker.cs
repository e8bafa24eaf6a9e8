/*
 * Decides whether a room, or any sequence, already holds an element equal to a given one by
 * comparing values rather than references. The checks cover exact runtime type, whether the
 * element is grouped, connector placement, sizes within 0.00001, and data specific to each kind.
 * FindEqualElement sends group objects, murals and room objects to their own scans, each returning
 * the room's first match or null. Group and mural checks go on into children through the
 * EqualElementsFlat overloads, which call back into the comparers for each kind, so nested groups
 * are compared at every level.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;

namespace Priteza.Datamodel.Document.Variations
{
	public static class RoomElementsChecker
	{
		/// <summary>
		/// Null room or element throws ArgumentNullException. GroupObject is tested before Mural
		/// and RoomObject, so an element that is more than one of these is matched as a group. Any
		/// other kind throws NotImplementedException.
		/// </summary>
		public static RoomElement FindEqualElement(Room room, RoomElement element)
		{
			if (room == null)
			{
				throw new System.ArgumentNullException("room");
			}

			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

			//special cases first
			var group = element as GroupObject;
			if (group != null)
			{
				return EqualGroupObjectExist(room, group);
			}
			var mural = element as Mural;
			if (mural != null)
			{
				return EqualMuralExist(room, mural);
			}
			var roomObject = element as RoomObject;
			if (roomObject != null)
			{
				return EqualRoomObjectExist(room, roomObject);
			}
			else
			{
				throw new System.NotImplementedException("unknown type of the RoomElement specified");
			}
		}

		private static GroupObject EqualGroupObjectExist(Room room, GroupObject group)
		{
			return room.GroupObjects.FirstOrDefault(roomGroup => EqualGroupObjects(roomGroup, group));
		}

		/// <summary>
		/// A room mural matches only if both its own properties and its children match; the first
		/// such mural is returned.
		/// </summary>
		private static Mural EqualMuralExist(Room room, Mural mural)
		{
			foreach (var roomMural in room.Murals)
			{
				if (EqualMurals(roomMural, mural) == false)
				{
					continue;
				}

				if (EqualElementsFlat(roomMural, mural) == false)
				{
					continue;
				}
				
				return roomMural;
			}
			return null;
		}

		private static RoomObject EqualRoomObjectExist(Room room, RoomObject obj)
		{
			return room.RoomObjects.FirstOrDefault(roomObject => EqualRoomObjects(roomObject, obj));
		}

		/// <summary>
		/// The group test requires only that both objects are grouped or both ungrouped, not that
		/// they belong to the same group. Both connectors must be non-null. The sanitary block runs
		/// only when both objects have a SanitaryObject; if just one has it, the block is skipped
		/// and the objects can still be equal.
		/// </summary>
		internal static bool EqualRoomObjects(RoomObject r1, RoomObject r2)
		{
			if ((r1.Group == null && r2.Group != null) ||
				(r1.Group != null && r2.Group == null))
			{
				return false;
			}

			if (EqualConnectors(r1.Connector, r2.Connector) == false)
			{
				return false;
			}

			if (r1.IsEqual(r2, false) == false)
			{
				return false;
			}

			// Example: widths 1.0 and 1.000005 differ by 0.000005, which is within 0.00001, so
			// they count as equal.
			if (System.Math.Abs(r1.Width - r2.Width) > 0.00001 ||
				System.Math.Abs(r1.Height - r2.Height) > 0.00001 ||
				System.Math.Abs(r1.Thickness - r2.Thickness) > 0.00001)
			{
				return false;
			}

			if (r1.SanitaryObject != null && r2.SanitaryObject != null)
			{
				if (r1.SanitaryObject.EqualsObjectID(r2.SanitaryObject) == false)
				{
					return false;
				}

				// Variation properties are compared only when r1's object returns a non-null clone
				// of them.
				var varprops = r1.SanitaryObject.CloneSelectedVariationProperties();

				if (varprops != null && r2.SanitaryObject.EqualsSelectedVariationProperties(varprops) == false)
				{
					return false;
				}

				//equal materials
				if (EqualMaterials(r1, r2) == false)
				{
					return false;
				}

				//check that have the same controlled light
				var lightsEq1 = r1.Object3D.GetLightMaterialObject3Ds();
				var lightsEq2 = r2.Object3D.GetLightMaterialObject3Ds();
				foreach (var lightM1 in lightsEq1)
				{
					var found = false;
					foreach (var lightM2 in lightsEq2)
					{
						if (lightM1.ObjectLight.Equals(lightM2.ObjectLight))
						{
							found = true;
							break;
						}
					}
					if (!found)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Acts as a subset test: each of r1's materials must equal some material of r2. Extra
		/// materials in r2 are ignored, and an empty list for r1 gives true because All is true on
		/// an empty sequence.
		/// </summary>
		private static bool EqualMaterials(RoomObject r1, RoomObject r2)
		{
			var materialsEq1 = r1.GetMaterials();
			var materialsEq2 = r2.GetMaterials();
			return materialsEq1.Select(material1 => materialsEq2.Any(material1.Equals)).All(materialFound => materialFound);
		}

		/// <summary>
		/// Only the area of the ground shape is compared, so two outlines with the same area but
		/// different shapes pass this test.
		/// </summary>
		private static bool EqualMurals(Mural mural1, Mural mural2)
		{
			if (mural1.GetType() != mural2.GetType())
			{
				return false;
			}

			if ((mural1.Group == null && mural2.Group != null) ||
				(mural1.Group != null && mural2.Group == null))
			{
				return false;
			}

			if (EqualConnectors(mural1.Connector, mural2.Connector) == false)
			{
				return false;
			}

			if (System.Math.Abs(mural1.Width - mural2.Width) > 0.00001)
			{
				return false;
			}

			if (System.Math.Abs(mural1.Height - mural2.Height) > 0.00001)
			{
				return false;
			}

			if (System.Math.Abs(mural1.Thickness - mural2.Thickness) > 0.00001)
			{
				return false;
			}

			if (System.Math.Abs(mural1.MountingHeight - mural2.MountingHeight) > 0.00001)
			{
				return false;
			}

			if (System.Math.Abs(mural1.GetShapeOnGround().CalculateArea() - mural2.GetShapeOnGround().CalculateArea()) > 0.00001)
			{
				return false;
			}

			// The cast cannot fail because the two runtime types were already required to be
			// identical.
			var counter = mural1 as CounterTopMural;
			if (counter != null && counter.Equals((CounterTopMural)mural2) == false)
			{
				return false;
			}

			return true;
		}

		private static bool EqualGroupObjects(GroupObject group1, GroupObject group2)
		{
			if ((group1.Group == null && group2.Group != null) ||
				(group1.Group != null && group2.Group == null))
			{
				return false;
			}

			if (EqualConnectors(group1.Connector, group2.Connector) == false)
			{
				return false;
			}

			if (EqualElementsFlat(group1, group2) == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns false if either connector is null, even when both are. Location, origin and axes
		/// are compared with == and without the 0.00001 tolerance used for sizes.
		/// </summary>
		private static bool EqualConnectors(AbstractConnector connector1, AbstractConnector connector2)
		{
			if (connector1 == null || connector2 == null)
			{
				return false;
			}
			return connector1.GetType() == connector2.GetType() &&
				connector1.Location == connector2.Location &&
				connector1.Origin == connector2.Origin &&
				connector1.OrtX == connector2.OrtX &&
				connector1.OrtY == connector2.OrtY &&
				connector1.OrtZ == connector2.OrtZ;
		}

		/// <summary>
		/// Children may appear in any order, but the counts must agree. A child of group2 is not
		/// used up once matched, so group1 {A, A} against group2 {A, B} passes when A matches A.
		/// </summary>
		private static bool EqualElementsFlat(GroupObject element1, GroupObject element2)
		{
			var children1 = element1.Children;
			var children2 = element2.Children;

			if (children1.Count != children2.Count)
			{
				return false;
			}

			foreach (RoomElement child1 in children1)
			{
				bool found = false;
				foreach (RoomElement child2 in children2)
				{
					if (child1.GetType() != child2.GetType())
					{
						continue;
					}

					if (EqualElements(child1, child2) == true)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Tries group, then mural, then room object; any other pair of the same type returns
		/// false.
		/// </summary>
		private static bool EqualElements(RoomElement element1, RoomElement element2)
		{
			if (element1.GetType() != element2.GetType())
			{
				return false;
			}

			var group1 = element1 as GroupObject;
			var group2 = element2 as GroupObject;
			if (group1 != null && group2 != null)
			{
				return EqualGroupObjects(group1, group2);
			}

			var mural1 = element1 as Mural;
			var mural2 = element2 as Mural;
			if (mural1 != null && mural2 != null)
			{
				return EqualMurals(mural1, mural2);
			}

			var roomObject1 = element1 as RoomObject;
			var roomObject2 = element2 as RoomObject;
			return roomObject1 != null && roomObject2 != null && EqualRoomObjects(roomObject1, roomObject2);
		}

		/// <summary>
		/// Compares the RoomElement children at matching positions, so order matters here, unlike
		/// in the GroupObject overload. A position whose first child is element1 itself is skipped
		/// without comparison.
		/// </summary>
		private static bool EqualElementsFlat(RoomElement element1, RoomElement element2)
		{
			var children1 = new List<RoomElement>(element1.GetChildren().OfType<RoomElement>());
			var children2 = new List<RoomElement>(element2.GetChildren().OfType<RoomElement>());
			
			if (children1.Count != children2.Count)
			{
				return false;
			}

			bool equal = true;
			int count = children1.Count;
			for (int i = 0; i < count; ++i)
			{
				RoomElement child1 = children1[i];
				RoomElement child2 = children2[i];

				if (child1 != element1)
				{
					if (AreElementsEqual(child1, child2) == false)
					{
						equal = false;
						break;
					}
				}
			}
			return equal;
		}
	
		/// <summary>
		/// Connectors are checked before the kind is dispatched, and room objects are tried first
		/// here. Unknown kinds give false rather than throwing as FindEqualElement does.
		/// </summary>
		private static bool AreElementsEqual(RoomElement element1, RoomElement element2)
		{
			//first check types
			if (element1.GetType() != element2.GetType())
			{
				return false;
			}

			if (EqualConnectors(element1.Connector, element2.Connector) == false)
			{
				return false;
			}
			//special cases
			var roomObject1 = element1 as RoomObject;
			if (roomObject1 != null)
			{
				var roomObject2 = element2 as RoomObject;
				if (roomObject2 == null)
				{
					return false;
				}
				return EqualRoomObjects(roomObject1, roomObject2);
			}
			var mural1 = element1 as Mural;
			if (mural1 != null)
			{
				var mural2 = element2 as Mural;
				if (mural2 == null)
				{
					return false;
				}
				return EqualMurals(mural1, mural2);
			}
			var group1 = element1 as GroupObject;
			if (group1 != null)
			{
				var group2 = element2 as GroupObject;
				if (group2 == null)
				{
					return false;
				}
				return EqualGroupObjects(group1, group2);
			}

			return false;
		}

		/// <summary>
		/// Any stops at the first equal element; an empty sequence gives false.
		/// </summary>
		public static bool ContainsEqualElement(RoomElement element, IEnumerable<RoomElement> elements)
		{
			return elements.Select(elementToCompare => AreElementsEqual(element, elementToCompare)).Any(areEqual => areEqual);
		}
	}

}
