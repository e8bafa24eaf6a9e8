/*
 * Creates, groups, removes and ungroups group objects in a room, renames apertures, and switches
 * the current half aperture. Most DoCommand methods change the model and return a command that
 * reverses the change. Creating a group returns a RemoveGroupCommand for that group. Removing a
 * group returns an UndoCumulativeCommand that gathers the removal steps for every child. A rename
 * returns another rename back to the old name, and the half-aperture commands return a cumulative
 * command holding the previous half aperture. GroupCommandBase supplies the shared helpers:
 * ApplyGroupSettings makes a group's first mural or room object current, and PlaceChildren
 * positions descendants relative to the group's global connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands {
	/// <summary>
	/// Inserts a prepared group into the effective room. The group is placed either on a connector
	/// found at a point or on a connector passed in directly. The returned RemoveGroupCommand for
	/// the same group undoes the insertion.
	/// </summary>
	public class CreateGroupCommand2 : GroupCommandBase
	{
		private readonly Priteza.Geom2D.Point2D placementPoint;

		private readonly Priteza.Geom2D.Point2D connectorPoint;

		private readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject;

		/// <summary>
		/// Set only by the connector constructor; while it stays null, DoCommand takes the
		/// point-lookup path instead.
		/// </summary>
		private readonly Priteza.Datamodel.Architect.Connectors.AbstractConnector connector;

		/// <summary>
		/// Defaults to true, and the point constructor never changes it, so only the connector
		/// constructor can skip placing children.
		/// </summary>
		private bool placeChildren = true;

		public CreateGroupCommand2(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Priteza.Geom2D.Point2D connectorPoint, Priteza.Geom2D.Point2D placementPoint) : base(DralaVan.CommandsStrings.CREATE_GROUP_OBJECT)
		{
			this.placementPoint = placementPoint;
			this.connectorPoint = connectorPoint;
			this.groupObject = group;
			// Ids are reset once, when the command is built, not on each execution.
			Priteza.Datamodel.Architect.Enumerator.ResetID(group);
		}

		public CreateGroupCommand2(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Priteza.Datamodel.Architect.Connectors.AbstractConnector connector, bool placeChildren = true) : base(DralaVan.CommandsStrings.CREATE_GROUP_OBJECT)
		{
			this.groupObject = group;
			this.connector = connector;
			Priteza.Datamodel.Architect.Enumerator.ResetID(group);
			this.placeChildren = placeChildren;
		}

		protected override Priteza.Framework.Command.Command DoCommand()
		{
			Priteza.Datamodel.Architect.Room room = this.EffectiveRoom;
			if (null == room)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			Priteza.Datamodel.Architect.GroupObjects.GroupObject group = this.groupObject;
			// Refreshed before any placement, so the size used by the room-height check below is
			// current.
			group.UpdateBoundingBoxInternal(false);
			// The current region is saved here and restored after a LuxElement is updated at the
			// end.
			Priteza.Datamodel.Regions.Region region = Priteza.Framework.Get.CurRegion;
			Priteza.Datamodel.Architect.Connectors.AbstractConnector groupConnector = this.connector;
			Priteza.Datamodel.Architect.Apertures.Aperture aperture;
			if (null == groupConnector)
			{
				// Path used with the point constructor: the connector is looked up at
				// connectorPoint with zero tolerance. A miss gives null and the command does nothing.
				groupConnector = PlacementCommand.FindConnectorAt(this.connectorPoint, 0d);
				if (null == groupConnector)
				{
					return Priteza.Framework.Command.Command.DoNothing;
				}
				group.Connector = groupConnector.Copy();
				PlacementCommand.PlaceElement(group, this.placementPoint, true);
			}
			else
			{
				// Global properties are taken from the given connector before the group receives
				// its own copy of it.
				group.SetGlobalProperties(groupConnector);
				group.Connector = groupConnector.Copy();
				if (group is Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroup)
				{
					// Converts the connector's Z rotation to radians, e.g. 90 becomes π/2. The
					// connector's X axis is then rotated back by that angle about Z. The angle
					// between the group's global X axis and the result, converted back to degrees,
					// becomes the group's Z rotation.
					double angle = groupConnector.RotationZ * 3.141592653589793 / 180d;
					Priteza.Geom3D.Vector3D ortX = groupConnector.Matrix.Transform(Priteza.Geom3D.Vector3D.OrtX);
					Priteza.Geom3D.Vector3D rotatedOrtX = Priteza.Geom3D.Matrix4D.BuildRotation(Priteza.Geom3D.Vector3D.OrtZ, -angle).Transform(ortX);
					angle = group.GlobalConnector.OrtX.GetAngle(rotatedOrtX);
					group.GlobalConnector.RotationZ = angle * 180d / 3.141592653589793;
				}
			}
			// Runs after the group's connector is set, because PlaceChildren reads the group's
			// global location and rotation.
			if (this.placeChildren)
			{
				PlaceChildren(group, groupConnector);
			}
			room.GroupObjects.Add(group);
			group.SetupLocation(true);
			// Pushes the group down when its top is above the ceiling. Example: room height 2500,
			// group height 600 and mounting height 2100 give 2700 > 2500, so max is 1900 and the
			// offset is -200. A group taller than the room gives max ≤ 0 and is not moved.
			if (group.GlobalMountingHeight + group.Height > room.Height)
			{
				double maxMountingHeight = room.Height - group.Height;
				if (maxMountingHeight > 0d)
				{
					Priteza.Geom3D.Vector3D offset = new Priteza.Geom3D.Vector3D(0d, 0d, maxMountingHeight - group.GlobalMountingHeight);
					new TranslateElementsCommand("!", new System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement>
					{
						group
					}, offset, Priteza.Framework.Get.UIManager.WorkMode, false).Invoke(true);
				}
			}
			foreach (Priteza.Datamodel.Architect.Murals.Mural mural in group.Murals)
			{
				// Loops over a snapshot of the list, so changes to mural.Apertures during
				// reconnect or update cannot break the enumeration.
				foreach (Priteza.Datamodel.Architect.Apertures.Aperture current in new System.Collections.Generic.List<Priteza.Datamodel.Architect.Apertures.Aperture>(mural.Apertures))
				{
					// The Contains check stops an aperture from being added to the level twice
					// when it is already registered.
					if (!Priteza.Framework.Get.CurLevel.Apertures.Contains(current))
					{
						Priteza.Framework.Get.CurLevel.Apertures.Add(current);
						current.ReconnectFaces(room);
						current.Update();
					}
				}
			}
			this.ApplyGroupSettings(group);
			Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(group, Priteza.Framework.ModuleCommunications.ChangeAspect.HI);
			// The group's first aperture, if it has one, becomes the current aperture; otherwise
			// the current aperture is left unchanged.
			aperture = CreateGroupCommand2.FindFirstAperture(group);
			if (null != aperture)
			{
				Priteza.Framework.Get.CurAperture = aperture;
			}
			this.EffectiveRoom.SetParentFaceAsCurrent(group);
			Priteza.Datamodel.Architect.Enumerator.RegisterNewInstance(group);
			if (group is Priteza.Datamodel.Architect.GroupObjects.LuxElement)
			{
				group.Update();
				Priteza.Framework.Get.CurRegion = region;
			}
			// The inverse of this creation is removal of the same group instance.
			return new RemoveGroupCommand(group);
		}

		/// <summary>
		/// For every descendant of the group and its subgroups, the child's current global location
		/// is treated as an offset in the group frame. Its XY part is rotated by the group's Z
		/// rotation, the group location is added, and the rotations are summed modulo 360. Example:
		/// child rotation 300 plus group rotation 90 gives 390, stored as 30.
		/// </summary>
		internal static void PlaceChildren(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Priteza.Datamodel.Architect.Connectors.AbstractConnector groupConnector)
		{
			System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> allSubgroupsChildren = group.GetAllSubgroupsChildren();
			foreach (Priteza.Datamodel.Architect.RoomElement current in allSubgroupsChildren)
			{
				// The offset is captured before the connector may be replaced below, so it comes
				// from the child's previous placement.
				Priteza.Geom3D.Vector3D vector3D = new Priteza.Geom3D.Vector3D(current.GlobalConnector.Location);
				// A child keeps its connector only when the connector's parent is another element
				// in the same set. A child with no connector, no parent, or a parent outside the
				// set is attached to a copy of the group connector instead.
				if (current.Connector == null || current.Connector.Parent == null || !allSubgroupsChildren.Contains(current.Connector.Parent))
				{
					current.Connector = groupConnector.Copy();
					current.SetUserLocationType(group.UserLocationType);
					current.Connector.UserOriginType = group.Connector.UserOriginType;
				}
				Priteza.Geom2D.Vector2D vector2D = new Priteza.Geom2D.Vector2D(vector3D.X, vector3D.Y).Rotate(group.GlobalConnector.RotationZ * 3.141592653589793 / 180d);
				current.GlobalConnector.Location = group.GlobalConnector.Location + new Priteza.Geom3D.Vector3D(vector2D, vector3D.Z);
				current.GlobalConnector.RotationZ += group.GlobalConnector.RotationZ;
				// The C# remainder keeps the sign, so a negative sum such as -30 stays -30.
				current.GlobalConnector.RotationZ %= 360d;
				// The local location is derived from the new global one through the inverse local
				// matrix, so both describe the same position.
				current.Connector.Location = current.LocalConnectorMatrix.Inverse.Transform(current.GlobalConnector.Location);
				current.Connector.RotationZ = current.Angle;
				Priteza.Datamodel.Architect.GroupObjects.GroupObject subgroup = current as Priteza.Datamodel.Architect.GroupObjects.GroupObject;
				if (subgroup != null)
				{
					// Subgroups recompute their own location after being moved; leaf elements only
					// mark theirs invalid.
					subgroup.SetupLocation(true);
				}
				current.InvalidateLocation();
			}
		}

		/// <summary>
		/// Returns the first aperture of the first mural, in mural order, that has any apertures;
		/// returns null when no mural has one.
		/// </summary>
		public static Priteza.Datamodel.Architect.Apertures.Aperture FindFirstAperture(Priteza.Datamodel.Architect.GroupObjects.GroupObject group)
		{
			return (from Mural mural in @group.Murals
			where mural.Apertures.Count > 0
			select mural.Apertures[0]).FirstOrDefault<Priteza.Datamodel.Architect.Apertures.Aperture>();
		}
	}
	[System.Obsolete("The GroupingObjectsCommand is deprecated, use command GroupElementsCommand instead")]
	public class GroupingObjectsCommand : GroupCommandBase
	{
		private readonly System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> groupElements;

		/// <summary>
		/// Created on the first DoCommand and kept, so a later run reuses the same group instance.
		/// </summary>
		private Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject;

		public GroupingObjectsCommand(string configName, System.Collections.ICollection elements) : base(configName)
		{
			// Elements are ordered once, at construction: murals first, then room objects, each
			// list with parents before children.
			this.groupElements = GroupingObjectsCommand.OrderElements(elements);
		}

		protected override Priteza.Framework.Command.Command DoCommand()
		{
			if (this.groupElements.Count == 0)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			Priteza.Datamodel.Architect.Room curRoom = Priteza.Framework.Get.CurRoom;
			Priteza.Datamodel.Architect.GroupObjects.GroupObject gr = this.groupObject;
			if (gr == null)
			{
				gr = new Priteza.Datamodel.Architect.GroupObjects.GroupObject();
				this.groupObject = gr;
			}
			System.Collections.Generic.List<Priteza.Datamodel.Architect.Connectors.AbstractConnector> connectorCopies = new System.Collections.Generic.List<Priteza.Datamodel.Architect.Connectors.AbstractConnector>();
			// Only the first element's connector is copied, because of the break. Its rotation is
			// zeroed so the group frame is axis-aligned.
			foreach (Priteza.Datamodel.Architect.RoomElement current in this.groupElements)
			{
				gr.Connector = current.Connector.Copy();
				gr.Connector.RotationZ = 0d;
				break;
			}
			Priteza.Geom2D.Shapes.Area area = new Priteza.Geom2D.Shapes.Area();
			// Start value for the minimum search; any element height below it replaces it.
			double lowestMountingHeight = 1E+08;
			foreach (Priteza.Datamodel.Architect.RoomElement element in this.groupElements)
			{
				double globalMountingHeight = element.GlobalMountingHeight;
				if (globalMountingHeight < lowestMountingHeight)
				{
					lowestMountingHeight = globalMountingHeight;
				}
				area.Add(element.GetShapeOnGround());
			}
			// The combined ground footprint is moved into the group frame, and its bounding-box
			// minimum becomes the group origin. Example: min (-50, 20), lowest height 300 and
			// connector Z 100 shift the location by (-50, 20, 200), which puts Z at 300.
			area = new Priteza.Geom2D.XYTransformable(gr, null).Matrix.Inverse.CreateTransformedArea(area);
			Priteza.Geom2D.Point2D min = area.GetBounds().Min;
			Priteza.Datamodel.Architect.Connectors.AbstractConnector connector = gr.Connector;
			connector.Location += new Priteza.Geom3D.Vector3D(min.X, min.Y, lowestMountingHeight - gr.Connector.Location.Z);
			gr.SetDefaultMountingHeight(lowestMountingHeight);
			gr.GlobalMountingHeight = lowestMountingHeight;
			// Captures each element's connector before grouping replaces it. The list has the same
			// order as groupElements, which the restore command relies on.
			List<Priteza.Datamodel.Architect.Connectors.AbstractConnector> paToReturn = (from obj in this.groupElements.Cast<Priteza.Datamodel.Architect.RoomElement>()
			select obj.Connector).ToList<Priteza.Datamodel.Architect.Connectors.AbstractConnector>();
			foreach (Priteza.Datamodel.Architect.RoomElement element in this.groupElements)
			{
				// Only elements in the current room get a new DefaultConnector and join the group.
				// Elements elsewhere keep their connectors but are still handled by the copy loops
				// below.
				if (element.Room == curRoom)
				{
					element.Connector = new Priteza.Datamodel.Architect.Connectors.DefaultConnector();
					// The Mural test comes first, so an element is added through the Mural
					// overload whenever it is a Mural.
					if (element is Priteza.Datamodel.Architect.Murals.Mural)
					{
						gr.Add(element as Priteza.Datamodel.Architect.Murals.Mural);
					}
					else
					{
						if (element is Priteza.Datamodel.Architect.RoomObject)
						{
							gr.Add(element as Priteza.Datamodel.Architect.RoomObject);
						}
					}
				}
			}
			System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> groupedElements = new System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement>(this.groupElements);
			for (int i = 0; i < groupedElements.Count; i++)
			{
				// paToReturn holds each element's connector from before it was grouped. SetTo
				// copies the grouped state into those old instances, and each element then gets a
				// fresh copy. The restore command keeps the original connector objects and can put
				// them back on undo. Indexes match because groupedElements and paToReturn are built in the
				// same order from groupElements.
				Priteza.Datamodel.Architect.Connectors.AbstractConnector abstractConnector = groupedElements[i].Connector.Copy();
				paToReturn[i].SetTo(abstractConnector);
				connectorCopies.Add(abstractConnector);
			}
			for (int j = 0; j < connectorCopies.Count; j++)
			{
				groupedElements[j].Connector = connectorCopies[j];
			}
			curRoom.GroupObjects.Add(gr);
			Priteza.Datamodel.Architect.Enumerator.RegisterNewInstance(gr);
			Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(gr, Priteza.Framework.ModuleCommunications.ChangeAspect.STRUCTURE);
			// The current mural and room object are invalidated as well, since their structure can
			// change when elements move into the group.
			if (Priteza.Framework.Get.CurMural != null)
			{
				Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurMural, Priteza.Framework.ModuleCommunications.ChangeAspect.STRUCTURE);
			}
			if (Priteza.Framework.Get.CurRoomObject != null)
			{
				Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurRoomObject, Priteza.Framework.ModuleCommunications.ChangeAspect.STRUCTURE);
			}
			// Only vertical murals get a render invalidation; other murals in the group get none
			// here.
			foreach (Priteza.Datamodel.Architect.Murals.Mural mural in gr.Murals)
			{
				if (mural is Priteza.Datamodel.Architect.Murals.VerticalMural)
				{
					Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(mural, Priteza.Framework.ModuleCommunications.ChangeAspect.RENDER);
				}
			}
			return new GroupRestoreConnectorsCommand(this, gr, paToReturn);
		}

		/// <summary>
		/// Splits the input into murals and room objects and drops any element that is neither.
		/// Each list is sorted parents-first, and the room objects are then appended after the
		/// murals.
		/// </summary>
		private static System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> OrderElements(System.Collections.ICollection elements)
		{
			System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> roomObjects = new System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement>();
			System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> murals = new System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement>();
			foreach (Priteza.Datamodel.Architect.RoomElement current in elements)
			{
				if (current is Priteza.Datamodel.Architect.Murals.Mural)
				{
					murals.Add(current);
				}
				else
				{
					if (current is Priteza.Datamodel.Architect.RoomObject)
					{
						roomObjects.Add(current);
					}
				}
			}
			GroupingObjectsCommand.SortParentsFirst(murals);
			GroupingObjectsCommand.SortParentsFirst(roomObjects);
			murals.AddRange(roomObjects);
			return murals;
		}

		/// <summary>
		/// Whenever an element's connector parent sits later in the list, the two are swapped and
		/// the scan restarts from index 0, because i = -1 is then incremented. Example: [C, P],
		/// where P is C's parent, becomes [P, C] and is rescanned.
		/// </summary>
		private static void SortParentsFirst(System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomElement> elements)
		{
			for (int i = 0; i < elements.Count; i++)
			{
				Priteza.Datamodel.Architect.RoomElement roomElement = elements[i];
				int parentIndex = elements.IndexOf(roomElement.Connector.Parent);
				if (parentIndex >= 0 && parentIndex > i)
				{
					elements[i] = roomElement.Connector.Parent;
					elements[parentIndex] = roomElement;
					i = -1;
				}
			}
		}
	}
	public abstract class GroupCommandBase : PlacementCommand
	{
		protected GroupCommandBase(string configName) : base(configName)
		{
		}

		/// <summary>
		/// Recurses into subgroups and moves only leaf elements by the offset; the subgroups' own
		/// connectors are not moved here.
		/// </summary>
		protected void MoveChildren(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Priteza.Geom3D.Vector3D offset)
		{
			foreach (Priteza.Datamodel.Architect.RoomElement current in group.Children)
			{
				Priteza.Datamodel.Architect.GroupObjects.GroupObject subgroup = current as Priteza.Datamodel.Architect.GroupObjects.GroupObject;
				if (subgroup != null)
				{
					this.MoveChildren(subgroup, offset);
				}
				else
				{
					current.GlobalConnector.Location += offset;
				}
			}
		}

		/// <summary>
		/// Makes the first mural and the first room object current, and ensures lights for the room
		/// objects. When the group holds neither, it recurses into the first direct subgroup until
		/// it finds a level that holds at least one of them.
		/// </summary>
		protected void ApplyGroupSettings(Priteza.Datamodel.Architect.GroupObjects.GroupObject group)
		{
			List<Priteza.Datamodel.Architect.Murals.Mural> murals = group.Murals;
			List<Priteza.Datamodel.Architect.RoomObject> roomObjects = group.RoomObjects;
			List<Priteza.Datamodel.Architect.GroupObjects.GroupObject> subgroups = new List<Priteza.Datamodel.Architect.GroupObjects.GroupObject>();
			subgroups.AddRange(from obj in @group.Children.OfType<Priteza.Datamodel.Architect.GroupObjects.GroupObject>()
			select obj);
			if (murals.Any<Priteza.Datamodel.Architect.Murals.Mural>())
			{
				PlacementCommand.SetCurrentMural(murals.First<Priteza.Datamodel.Architect.Murals.Mural>());
			}
			if (roomObjects.Any<Priteza.Datamodel.Architect.RoomObject>())
			{
				PlacementCommand.SetCurrentRoomObject(roomObjects.First<Priteza.Datamodel.Architect.RoomObject>());
				this.EnsureRoomObjectLights(group);
			}
			if (!murals.Any<Priteza.Datamodel.Architect.Murals.Mural>() && !roomObjects.Any<Priteza.Datamodel.Architect.RoomObject>() && subgroups.Any<Priteza.Datamodel.Architect.GroupObjects.GroupObject>())
			{
				this.ApplyGroupSettings(subgroups.FirstOrDefault<Priteza.Datamodel.Architect.GroupObjects.GroupObject>());
			}
		}

		/// <summary>
		/// Adds a document light for each room object that reports an object light but has no
		/// matching light in the document, so existing lights are not duplicated.
		/// </summary>
		private void EnsureRoomObjectLights(Priteza.Datamodel.Architect.GroupObjects.GroupObject group)
		{
			foreach (Priteza.Datamodel.Architect.RoomObject current in group.RoomObjects)
			{
				if (current.HasObjectLight())
				{
					Priteza.Datamodel.Architect.Lights.RoomObjectLight roomObjectLight = Priteza.Datamodel.Architect.Lights.RoomObjectLight.GetRoomObjectLight(group.Room.Document.Lights, current);
					if (roomObjectLight == null)
					{
						group.Room.Document.Lights.Add(current.CreateRoomObjectLight());
					}
				}
			}
		}
	}
	public class RemoveGroupCommand : GroupCommandBase
	{
		private readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject;

		/// <summary>
		/// Takes the current element of the work mode; the field is null when that element is not a
		/// group.
		/// </summary>
		public RemoveGroupCommand(Priteza.Framework.UI.WorkModes workMode) : base(DralaVan.CommandsStrings.REMOVE_GROUP)
		{
			this.groupObject = (Priteza.Framework.Get.GetCurrentRoomElement(workMode) as Priteza.Datamodel.Architect.GroupObjects.GroupObject);
		}

		internal RemoveGroupCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject) : base(DralaVan.CommandsStrings.REMOVE_GROUP)
		{
			this.groupObject = groupObject;
		}

		protected override Priteza.Framework.Command.Command DoCommand()
		{
			return this.BuildRemoveCommand(this.groupObject);
		}

		/// <summary>
		/// Collects the undo steps for removing the target. A parent-restore step is added first,
		/// then one removal command per mural, room object and subgroup is inserted, with subgroups
		/// handled recursively through this method.
		/// </summary>
		protected Priteza.Framework.Command.Command BuildRemoveCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject target)
		{
			if (target.Room == null)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			if (target.Group != null)
			{
				undoCumulativeCommand.Add(new RestoreGroupParentCommand(this, target));
			}
			// The parent is read before the children are removed and the connector is cleared, so
			// it can still be checked for emptiness afterwards.
			Priteza.Datamodel.Architect.GroupObjects.GroupObject group = target.Group;
			// Loops over a snapshot of the children, because the removal commands it creates may
			// change target.Children.
			foreach (Priteza.Datamodel.Common.AbstractChild abstractChild in new System.Collections.Generic.List<Priteza.Datamodel.Common.AbstractChild>(target.Children))
			{
				Priteza.Datamodel.Architect.Murals.Mural mural = abstractChild as Priteza.Datamodel.Architect.Murals.Mural;
				if (mural != null)
				{
					undoCumulativeCommand.Insert(this.CreateRemoveMuralCommand(mural, false));
				}
				Priteza.Datamodel.Architect.RoomObject roomObject = abstractChild as Priteza.Datamodel.Architect.RoomObject;
				if (roomObject != null)
				{
					undoCumulativeCommand.Insert(this.CreateRemoveRoomObjectCommand(roomObject, false, -1, null, true, true));
				}
				Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject = abstractChild as Priteza.Datamodel.Architect.GroupObjects.GroupObject;
				if (groupObject != null)
				{
					undoCumulativeCommand.Insert(this.BuildRemoveCommand(groupObject));
				}
			}
			if (this.EffectiveRoom.GroupObjects.Contains(target))
			{
				this.EffectiveRoom.GroupObjects.Remove(target);
			}
			// A parent group left with no children is removed from the room as well.
			if (group != null && group.Children.Count == 0)
			{
				this.EffectiveRoom.GroupObjects.Remove(group);
			}
			// The removed group loses its connector, and the room's current group is cleared so no
			// current group refers to it.
			target.Connector = null;
			this.EffectiveRoom.CurrentGroupObject = null;
			Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(target, Priteza.Framework.ModuleCommunications.ChangeAspect.LH);
			return undoCumulativeCommand;
		}
	}
	[System.Obsolete("The UngroupingObjectsCommand is deprecated, use command UngroupElementsCommand instead")]
	internal class UngroupingObjectsCommand : GroupCommandBase
	{
		private readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject;

		private readonly Priteza.Framework.UI.WorkModes workMode;

		/// <summary>
		/// Leaves groupObject null, so DoCommand resolves the current element of the work mode when
		/// it runs.
		/// </summary>
		public UngroupingObjectsCommand(string configName, Priteza.Framework.UI.WorkModes workMode) : base(configName)
		{
			this.workMode = workMode;
		}

		/// <summary>
		/// With a group given, the work mode is never consulted, because the ?? in DoCommand does
		/// not evaluate its right side.
		/// </summary>
		public UngroupingObjectsCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject) : base(DralaVan.CommandsStrings.UNGROUPIN_GOBJECTS)
		{
			this.groupObject = groupObject;
		}

		/// <summary>
		/// Dissolves the given group, or the current one of the work mode, as
		/// <see cref="UngroupToParentCommand"/> does; an empty or missing group is left alone.
		/// </summary>
		protected override Priteza.Framework.Command.Command DoCommand()
		{
			Priteza.Datamodel.Architect.GroupObjects.GroupObject group = this.groupObject ?? Priteza.Framework.Get.GetCurrentRoomElement(this.workMode) as Priteza.Datamodel.Architect.GroupObjects.GroupObject;
			if (group == null || group.Children.Count == 0)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			return new UngroupToParentCommand(group).RunInternal();
		}
	}
	/// <summary>
	/// A rename returns a RenameApertureCommand with the names swapped, so undo and redo alternate
	/// between the two names.
	/// </summary>
	internal class RenameApertureCommand : PlacementCommand
	{
		private readonly Priteza.Datamodel.Architect.Apertures.Aperture aperture;

		private readonly string oldName;

		private readonly string newName;

		internal RenameApertureCommand(string configName) : base(configName)
		{
		}

		internal RenameApertureCommand(Priteza.Datamodel.Architect.Apertures.Aperture aperture, string newName) : base(DralaVan.CommandsStrings.RENAME)
		{
			this.aperture = aperture;
			// The old name is read through the object shell when the command is built, not when it
			// runs.
			this.oldName = Priteza.Framework.ObjectShells.ObjectShellFactory.GetShell(aperture).GetName();
			this.newName = newName;
		}

		protected override Priteza.Framework.Command.Command DoCommand()
		{
			if (this.EffectiveRoom == null)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			this.aperture.Name = this.newName;
			Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(this.aperture, Priteza.Framework.ModuleCommunications.ChangeAspect.RECTANGLE_SHAPE);
			return new RenameApertureCommand(this.aperture, this.oldName);
		}
	}
	public class SetCurrentHalfApertureCommand : PlacementCommand
	{
		private readonly Priteza.Datamodel.Architect.Apertures.HalfAperture halfAperture;

		private Priteza.Datamodel.Architect.Apertures.HalfAperture TargetHalfAperture
		{
			get
			{
				return this.halfAperture;
			}
		}

		public SetCurrentHalfApertureCommand(Priteza.Datamodel.Architect.Apertures.HalfAperture halfAperture) : base("!")
		{
			this.halfAperture = halfAperture;
			this.Considerable = false;
		}

		/// <summary>
		/// The previous half aperture is read before the target becomes current, so the undo step
		/// restores the old one. The selection command's result and the placement command are
		/// collected into the same cumulative command.
		/// </summary>
		protected override Priteza.Framework.Command.Command DoCommand()
		{
			Priteza.Datamodel.Architect.Room curRoom = this.EffectiveRoom;
			Priteza.Datamodel.Architect.Apertures.HalfAperture currentHalfAperture = curRoom.CurrentHalfAperture;
			curRoom.Level.CurrentAperture = this.TargetHalfAperture.Aperture;
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this)
			{
				Considerable = false
			};
			undoCumulativeCommand.Insert(new ApertureSelectCommand2(this.TargetHalfAperture.Aperture).Execute());
			undoCumulativeCommand.Insert(new UndoHalfApertureCommand(currentHalfAperture));
			this.TargetHalfAperture.SetAsCurrent();
			Priteza.Datamodel.Document.Updator.CurHalfAperture.Invalidate();
			undoCumulativeCommand.Insert(PlacementCommand.CreatePlacementCommand());
			return undoCumulativeCommand;
		}
	}
	public class NextHalfApertureCommand : PlacementCommand
	{
		public NextHalfApertureCommand(string configName) : base(configName)
		{
			this.Considerable = false;
		}

		/// <summary>
		/// Returns the next half aperture in the room's list, wrapping around. Example: with 3
		/// halves and the current one at index 2, the index becomes 3, then 0. A current one
		/// missing from the list gives IndexOf -1, which selects index 0. With one half or none,
		/// the current one is returned unchanged.
		/// </summary>
		private Priteza.Datamodel.Architect.Apertures.HalfAperture GetNextHalfAperture(Priteza.Datamodel.Architect.Apertures.HalfAperture current)
		{
			System.Collections.Generic.List<Priteza.Datamodel.Architect.Apertures.HalfAperture> halfsApertures = this.EffectiveRoom.GetHalfsApertures();
			if (halfsApertures.Count <= 1)
			{
				return current;
			}
			int nextIndex = halfsApertures.IndexOf(current);
			nextIndex++;
			if (nextIndex >= halfsApertures.Count)
			{
				nextIndex -= halfsApertures.Count;
			}
			return halfsApertures[nextIndex];
		}

		/// <summary>
		/// Same steps as SetCurrentHalfApertureCommand, with the target being the next half
		/// aperture; nothing happens when no half aperture is current.
		/// </summary>
		protected override Priteza.Framework.Command.Command DoCommand()
		{
			Priteza.Datamodel.Architect.Apertures.HalfAperture currentHalfAperture = this.EffectiveRoom.CurrentHalfAperture;
			if (currentHalfAperture == null)
			{
				return Priteza.Framework.Command.Command.DoNothing;
			}
			Priteza.Datamodel.Architect.Apertures.HalfAperture halfAperture = this.GetNextHalfAperture(currentHalfAperture);
			this.EffectiveRoom.Level.CurrentAperture = halfAperture.Aperture;
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this)
			{
				Considerable = false
			};
			undoCumulativeCommand.Insert(new ApertureSelectCommand2(halfAperture.Aperture).Execute());
			undoCumulativeCommand.Insert(new UndoHalfApertureCommand(currentHalfAperture));
			halfAperture.SetAsCurrent();
			Priteza.Datamodel.Document.Updator.CurHalfAperture.Invalidate();
			undoCumulativeCommand.Insert(PlacementCommand.CreatePlacementCommand());
			return undoCumulativeCommand;
		}
	}
	/// <summary>
	/// Restores the stored half aperture as current and refreshes its updater. It returns DoNothing
	/// instead of an inverse command.
	/// </summary>
	internal class UndoHalfApertureCommand : Priteza.Framework.Command.UndoCommand
	{
		private Priteza.Datamodel.Architect.Apertures.HalfAperture halfAperture;

		internal UndoHalfApertureCommand(Priteza.Datamodel.Architect.Apertures.HalfAperture halfAperture) : base(null)
		{
			this.halfAperture = halfAperture;
			this.Considerable = false;
		}

		protected override Priteza.Framework.Command.Command DoCommand()
		{
			this.halfAperture.SetAsCurrent();
			Priteza.Datamodel.Document.Updator.CurHalfAperture.Invalidate();
			return Priteza.Framework.Command.Command.DoNothing;
		}
	}
}
