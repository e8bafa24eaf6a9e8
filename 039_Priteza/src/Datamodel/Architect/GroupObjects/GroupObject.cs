/*
 * Models a group of room elements (murals, room objects and nested groups) whose size, footprint
 * and placement are all derived from its children. Width, Height, Thickness and Shape are cached:
 * any change to Children clears IsSizeValid, and the next read runs UpdateBoundingBox, which also
 * refreshes every enclosing group. Deep cloning disconnects the group from its room through
 * SerializingManager, copies it, and then restores connections and refreshes cutouts and
 * apertures. Rotation and translation walk nested groups recursively and end with SetupLocation,
 * which re-derives the global connector and bounds. GroupObjectCollection is the room's selectable
 * list of groups, and LuxElement adds a floor region that is inserted into the room floor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.ExternalManagment.SerializingManager;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.GroupObjects
{
	/// <summary>
	/// Dimensions are always derived from the children, so the size setters throw and the CanModify
	/// flags are false.
	/// </summary>
	[Serializable]
	public class GroupObject : RoomElement
	{
		private double m_width;

		private double m_height;

		private double m_thickness;

		private Area m_shape;

		/// <summary>
		/// Set to the lowest child global mounting height by SetupLocation; read back through
		/// GetDefaultMountingHeightInternal.
		/// </summary>
		private double m_defaultMountingHeight;

		/// <summary>
		/// Returned by GetMinUserMountingHeight, so a group may be mounted below zero, down to this
		/// value.
		/// </summary>
		private const double MIN_USER_MOUNTING_HEIGHT = -500.0;

		/// <summary>
		/// Not serialized, so Hidden reads false after loading until set again.
		/// </summary>
		[NonSerialized]
		private bool m_hidden;

		/// <summary>
		/// Filled on the source group by DeepCloneHelper and consumed and cleared by the copy
		/// constructor in the same clone.
		/// </summary>
		private GroupObjectRestorationData m_restorationData;

		private CustomMuralDetails m_details = new CustomMuralDetails();

		/// <summary>
		/// Cleared only on the group DeepClone is called on, so the copy made from it gets no
		/// cloned Connector; groups copied by any other path keep true and receive one.
		/// </summary>
		private bool m_performConnectorClone = true;

		/// <summary>
		/// Both lists are new snapshots of direct children only; members of nested groups are not
		/// included.
		/// </summary>
		public List<Mural> Murals => Children.OfType<Mural>().ToList();

		public List<RoomObject> RoomObjects => Children.OfType<RoomObject>().ToList();

		public AbstractChildCollection Children => GetChildren();

		/// <summary>
		/// Starts false, so the first size read after construction computes the bounds.
		/// </summary>
		private bool IsSizeValid { get; set; }

		public override double Width
		{
			get
			{
				UpdateBBoxIfNeeded();
				return m_width;
			}
			set
			{
				throw new NotImplementedException("Group size properties cannot be set");
			}
		}

		public override double Height
		{
			get
			{
				UpdateBBoxIfNeeded();
				return m_height;
			}
			set
			{
				throw new NotImplementedException("Group size properties cannot be set");
			}
		}

		public override double Thickness
		{
			get
			{
				UpdateBBoxIfNeeded();
				return m_thickness;
			}
			set
			{
				throw new NotImplementedException("Group size properties cannot be set");
			}
		}

		public override Area Shape
		{
			get
			{
				UpdateBBoxIfNeeded();
				return m_shape;
			}
		}

		/// <summary>
		/// The handler keeps the cached size consistent with the children for the whole object
		/// lifetime.
		/// </summary>
		public GroupObject()
		{
			m_defaultMountingHeight = 0.0;
			Children.CollectionChanged += OnChildrenCollectionChanged;
		}

		/// <summary>
		/// Entries under m_murals or m_roomObjects are moved into Children; m_details and the
		/// mounting height fall back to null and 0.0 when absent.
		/// </summary>
		protected GroupObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_height = info.GetDouble("GroupObject.m_height");
			m_shape = (Area)info.GetValue("GroupObject.m_shape", typeof(Area));
			m_thickness = info.GetDouble("GroupObject.m_thickness");
			m_width = info.GetDouble("GroupObject.m_width");
			SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
			m_defaultMountingHeight = serializationInfoEx.GetValue<double>("GroupObject.m_defaultMountingHeight", 0.0);
			m_details = serializationInfoEx.GetValue("m_details", (CustomMuralDetails)null);
			if (serializationInfoEx.ContainsEntry("m_murals"))
			{
				foreach (Mural mural in serializationInfoEx.GetValue<MuralCollection>("m_murals"))
				{
					AddOldRoomElement(mural);
				}
			}
			if (serializationInfoEx.ContainsEntry("m_roomObjects"))
			{
				foreach (RoomObject roomObject in serializationInfoEx.GetValue<RoomObjectCollection>("m_roomObjects"))
				{
					AddOldRoomElement(roomObject);
				}
			}
			// Subscribed only after the listed elements are added; IsSizeValid is still false, so
			// size is recomputed on first read anyway.
			Children.CollectionChanged += OnChildrenCollectionChanged;
		}

		private void OnChildrenCollectionChanged()
		{
			IsSizeValid = false;
		}

		[OnDeserialized]
		[SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called by framework")]
		internal new void OnDeserializedMethod(StreamingContext context)
		{
			// Children lacking a global connector get one first, because UpdateBoundingBox reads
			// each child's GlobalMountingHeight and ground shape.
			base.OnDeserializedMethod(context);
			foreach (RoomElement child in Children)
			{
				if (child.GlobalConnector == null)
				{
					child.CalculateGlobalConnectorAfterDeserialization();
				}
			}
			UpdateBoundingBox();
		}

		/// <summary>
		/// The Contains check keeps an element that is both a child and listed in a legacy entry
		/// from being added twice; SetGroup runs in either case.
		/// </summary>
		private void AddOldRoomElement(RoomElement element)
		{
			if (!Children.Contains(element))
			{
				Children.Add(element);
			}
			element.SetGroup(this);
		}

		/// <summary>
		/// Adds the materials of each direct child; the group adds none of its own.
		/// </summary>
		public override void GetMaterials(HashSet<Material> result)
		{
			foreach (RoomElement child in Children)
			{
				child.GetMaterials(result);
			}
		}

		/// <summary>
		/// Unions the children's boxes afresh on each call rather than using the cached size.
		/// </summary>
		public override BoundingBox GetBoundingBox()
		{
			return CalculateBoundingBox();
		}

		protected override BoundingBox GetBoundingBoxInternal(Matrix4D matrix)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Writes the cached size fields as they stand; they are not refreshed first.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("GroupObject.m_height", m_height);
			info.AddValue("GroupObject.m_shape", m_shape);
			info.AddValue("GroupObject.m_thickness", m_thickness);
			info.AddValue("GroupObject.m_width", m_width);
			info.AddValue("GroupObject.m_defaultMountingHeight", m_defaultMountingHeight);
			info.AddValue("m_details", m_details);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// Connection data is captured only when the group sits in a room; the copy constructor
			// restores it on this source once the copy exists.
			if (DisconnectObjectsBeforeCloning)
			{
				m_restorationData = ((Room != null) ? SerializingManager.DisconnectGroupObject(this) : null);
			}
			return new GroupObject(this, mapDict);
		}

		/// <summary>
		/// Shape and details are copied into independent instances; details are deep-cloned through
		/// the same mapDict so shared references stay shared.
		/// </summary>
		protected GroupObject(GroupObject s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_shape = ((s.m_shape != null) ? s.m_shape.Clone() : null);
			m_height = s.m_height;
			m_thickness = s.m_thickness;
			m_width = s.m_width;
			m_defaultMountingHeight = s.m_defaultMountingHeight;
			m_details = ((s.m_details != null) ? ((CustomMuralDetails)s.m_details.DeepClone(mapDict)) : null);
			// Children present after the base copy are re-pointed at this copy so their Group is
			// not the source.
			foreach (RoomElement obj in Children.OfType<RoomElement>())
			{
				obj.SetGroup(this);
			}
			if (DisconnectObjectsBeforeCloning)
			{
				if (s.m_restorationData != null)
				{
					// Reconnects the source and clears its data so a later clone cannot reuse
					// stale connections.
					SerializingManager.RestoreGroupObjectConnections(s, s.m_restorationData);
					s.m_restorationData = null;
				}
			}
			if (s.m_performConnectorClone)
			{
				if (s.Connector != null)
				{
					SetConnectorSilent((AbstractConnector)s.Connector.DeepClone(mapDict));
				}
			}
		}

		/// <summary>
		/// The clone flags are set before base.DeepClone and reset in finally, even if cloning
		/// throws; CloneChildConnectors is static, so it affects every child cloned meanwhile.
		/// </summary>
		public override DeepCloneable DeepClone()
		{
			m_performConnectorClone = false;
			DisconnectObjectsBeforeCloning = true;
			RoomToReconnect = Room;
			AbstractChild.CloneChildConnectors = false;
			try
			{
				DeepCloneable result = base.DeepClone();
				// Cutouts are refreshed on both the original's and the copy's room objects, since
				// disconnecting and reconnecting touches the originals as well.
				foreach (RoomObject roomObject in RoomObjects)
				{
					roomObject.UpdateCutOut();
				}
				foreach (RoomObject item in ((GroupObject)result).Children.OfType<RoomObject>())
				{
					item.UpdateCutOut();
				}
				((GroupObject)result).SetDefaultMountingHeight(m_defaultMountingHeight);
				// Apertures of the copy's murals are recomputed so they follow the copied mural
				// geometry.
				foreach (Mural mural in ((GroupObject)result).Murals)
				{
					foreach (Aperture aperture in mural.Apertures)
					{
						aperture.Update();
					}
				}
				SerializingManager.UpdateRoomConnections(this);
				return result;
			}
			finally
			{
				m_performConnectorClone = true;
				DisconnectObjectsBeforeCloning = false;
				RoomToReconnect = null;
				AbstractChild.CloneChildConnectors = true;
			}
		}

		private void SetBBoxParams(double height, double width, double thickness, Area shape)
		{
			m_height = height;
			m_thickness = thickness;
			m_width = width;
			m_shape = shape;
		}

		/// <summary>
		/// Lazy refresh used by every size getter.
		/// </summary>
		private void UpdateBBoxIfNeeded()
		{
			if (!IsSizeValid)
			{
				UpdateBoundingBox();
			}
		}

		/// <summary>
		/// Unions the children's ground shapes and takes height as the highest child top minus the
		/// lowest child base. Example: child A mounted at 100 with height 50 and child B at 80 with
		/// height 40 give max(150, 120) = 150, minus 80, so height 70. Width and thickness are the
		/// X and Y extents after mapping the union into the group's own frame; with transformShape
		/// false, m_shape keeps ground coordinates but width and thickness are still local.
		/// </summary>
		private void UpdateBoundingBox(bool transformShape = true)
		{
			m_height = 0.0;
			m_shape = new Area();
			// With no children the lowest height is 0, so height stays 0 and the shape is empty.
			double lowestMountingHeight = ((Children.Count == 0) ? 0.0 : double.MaxValue);
			foreach (RoomElement child in Children)
			{
				if (child is VerticalMural verticalMural)
				{
					// Child shapes are refreshed first so the ground shapes added below are
					// current.
					verticalMural.UpdateShape();
				}
				if (child is RoomObject roomObject)
				{
					roomObject.UpdateShape();
				}
				m_shape.Add(child.GetShapeOnGround());
				m_height = Math.Max(m_height, child.Height + child.GlobalMountingHeight);
				if (lowestMountingHeight > child.GlobalMountingHeight)
				{
					lowestMountingHeight = child.GlobalMountingHeight;
				}
			}
			m_height -= lowestMountingHeight;
			Area area = GetMatrix2D().Inverse.CreateTransformedArea(m_shape);
			if (transformShape)
			{
				m_shape = area;
			}
			Rectangle2D bounds = area.GetBounds();
			m_width = bounds.Width;
			m_thickness = bounds.Height;
			IsSizeValid = true;
			// An enclosing group's bounds include this group, so they are recomputed too.
			if (Group != null)
			{
				UpdateParents(this);
			}
		}

		/// <summary>
		/// Climbs the Group links, recomputing each enclosing group's bounds up to the outermost.
		/// </summary>
		private void UpdateParents(GroupObject childGroup)
		{
			GroupObject group = childGroup.Group;
			group.UpdateBoundingBox();
			if (group.Group != null)
			{
				UpdateParents(group);
			}
		}

		public void UpdateBoundingBoxInternal(bool transformShape)
		{
			UpdateBoundingBox(transformShape);
		}

		/// <summary>
		/// Subclasses that return false make Add a silent no-op.
		/// </summary>
		public virtual bool EnabledToAddObjects => true;

		public void Add(RoomElement element)
		{
			if (!EnabledToAddObjects)
			{
				return;
			}
			AddElement(element);
		}

		protected void AddElement(RoomElement element)
		{
			// Inside a room the element is also registered silently in the room's flat Murals or
			// RoomObjects list; existing entries are not added twice.
			element.SetParent(this);
			if (Room == null)
			{
				return;
			}
			if (element is Mural mural && !Room.Murals.Contains(mural))
			{
				Room.Murals.AddSilent(mural);
			}
			if (element is RoomObject roomObject && !Room.RoomObjects.Contains(roomObject))
			{
				Room.RoomObjects.AddSilent(roomObject);
			}
		}

		public void Remove(RoomElement element)
		{
			// Also unregisters the element from the room's flat lists; Room must be set when the
			// element is a mural or room object.
			Children.Remove(element);
			if (element is Mural mural)
			{
				Room.Murals.Remove(mural);
			}
			if (element is RoomObject roomObject)
			{
				Room.RoomObjects.Remove(roomObject);
			}
		}

		public bool Contains(RoomElement element)
		{
			return Children.Contains((AbstractChild)element);
		}

		/// <summary>
		/// Registers each direct child, nested groups included, in the matching room list once the
		/// group enters a room.
		/// </summary>
		protected override void OnAdd()
		{
			base.OnAdd();
			if (Room == null)
			{
				return;
			}
			foreach (RoomElement child in Children)
			{
				// Members not yet in a room get PerformOnAdd before registration; the other
				// members get it after registration.
				bool addedBeforeRegistration = child.Room == null;
				if (addedBeforeRegistration)
				{
					child.PerformOnAdd();
				}
				if (child is Mural mural && !Room.Murals.Contains(mural))
				{
					Room.Murals.AddSilent(mural);
				}
				if (child is RoomObject roomObject && !Room.RoomObjects.Contains(roomObject))
				{
					Room.RoomObjects.AddSilent(roomObject);
				}
				if (child is GroupObject groupObject && !Room.GroupObjects.Contains(groupObject))
				{
					Room.GroupObjects.AddSilent(groupObject);
				}
				if (!addedBeforeRegistration)
				{
					child.PerformOnAdd();
				}
			}
		}

		/// <summary>
		/// Children get their remove callback but stay in Children, so the group can be re-added
		/// intact.
		/// </summary>
		protected override void OnRemove()
		{
			base.OnRemove();
			foreach (AbstractChild child in Children)
			{
				((RoomElement)child).PerformOnRemove();
			}
		}

		/// <summary>
		/// Collects apertures from direct mural children only.
		/// </summary>
		public ApertureCollection GetStoredApertures()
		{
			ApertureCollection result = new ApertureCollection();
			foreach (Mural item in Children.OfType<Mural>())
			{
				result.AddRange(item.Apertures);
			}
			return result;
		}

		public override bool CanModifyWidth => false;

		public override bool CanModifyThickness => false;

		public override bool CanModifyHeight => false;

		public void DisconectSurfaces()
		{
			foreach (Mural item in Children.OfType<Mural>())
			{
				item.DisconectSurfaces();
			}
		}

		public override void HideOppositeConnections()
		{
			foreach (Mural item in Children.OfType<Mural>())
			{
				item.HideOppositeConnections();
			}
		}

		public override void RestoreOppositeConnections()
		{
			foreach (Mural item in Children.OfType<Mural>())
			{
				item.RestoreOppositeConnections();
			}
		}

		public List<Surface> GetAllSurfaces()
		{
			List<Surface> surfaces = new List<Surface>();
			foreach (Mural item in Children.OfType<Mural>())
			{
				surfaces.AddRange(item.AllSurfaces);
			}
			return surfaces;
		}

		/// <summary>
		/// True when any face of a direct mural child carries the given surface; nested groups are
		/// not searched.
		/// </summary>
		public override bool ContainsSurface(Surface surface)
		{
			return Children.OfType<Mural>().Cast<Mural>().SelectMany((Mural mural) => mural.AllFaces.Cast<ConstructionFace>(), (Mural mural, ConstructionFace face) => face)
				.Any((ConstructionFace face) => face.Surface == surface);
		}

		protected override double GetDefaultMountingHeightInternal()
		{
			return m_defaultMountingHeight;
		}

		public void SetDefaultMountingHeight(double mountingHeight)
		{
			m_defaultMountingHeight = mountingHeight;
		}

		/// <summary>
		/// Children's global positions depend on the group's, so each is invalidated too.
		/// </summary>
		public override void InvalidateLocation()
		{
			base.InvalidateLocation();
			foreach (AbstractChild child in Children)
			{
				((RoomElement)child).InvalidateLocation();
			}
		}

		public override double GetMinUserMountingHeight()
		{
			return MIN_USER_MOUNTING_HEIGHT;
		}

		/// <summary>
		/// Children with no box are skipped; with no children the result is a new, empty box.
		/// </summary>
		public BoundingBox CalculateBoundingBox()
		{
			BoundingBox boundingBox = new BoundingBox();
			foreach (AbstractChild child in Children)
			{
				BoundingBox boundingBox2 = ((RoomElement)child).GetBoundingBox();
				if (boundingBox2 != null)
				{
					boundingBox.Add(boundingBox2);
				}
			}
			return boundingBox;
		}

		private static void AddConnectedBox(BoundingBox largeBBox, Matrix4D inversedMatrix, BoundingBox smallBBox, AbstractConnector smallBBoxConnector)
		{
			if (!smallBBox.IsEmpty)
			{
				Matrix4D matrix4D = inversedMatrix * smallBBoxConnector.Matrix;
				foreach (Point3D cornerPoint in smallBBox.CornerPoints)
				{
					Point3D point = matrix4D.Transform(cornerPoint);
					largeBBox.Add(point);
				}
			}
		}

		public CustomMuralDetails Details
		{
			get
			{
				return m_details;
			}
			set
			{
				m_details = value;
			}
		}

		/// <summary>
		/// Compares catalog details only, not geometry or children; both groups need non-null
		/// Details.
		/// </summary>
		public bool IsEqual(GroupObject obj)
		{
			if (Details.Manufacturer != obj.Details.Manufacturer)
			{
				return false;
			}
			if (Details.Series != obj.Details.Series)
			{
				return false;
			}
			if (Details.Description != obj.Details.Description)
			{
				return false;
			}
			if (Details.Name != obj.Details.Name)
			{
				return false;
			}
			if (Details.ThumbnailFileName != obj.Details.ThumbnailFileName)
			{
				return false;
			}
			return true;
		}

		public List<Material> GetMaterials()
		{
			// Reference comparison keeps materials that are distinct instances apart even if they
			// compare equal by value.
			HashSet<Material> hashSet = new HashSet<Material>(ReferenceEqualityComparer<Material>.Instance);
			foreach (AbstractChild child in Children)
			{
				((RoomElement)child).GetMaterials(hashSet);
			}
			return hashSet.ToList();
		}

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// The guard keeps the cascade from running when the value does not change.
				if (Visible != value)
				{
					base.Visible = value;
					foreach (AbstractChild child in Children)
					{
						((RoomElement)child).Visible = value;
					}
				}
			}
		}

		public override bool Hidden
		{
			get
			{
				return m_hidden;
			}
			set
			{
				m_hidden = value;
			}
		}

		public object MuralMaterialInfo { get; set; }

		/// <summary>
		/// Takes the group out of the room's group list and disconnects its mural surfaces; Room
		/// must be set. RestoreConnectionsAfterSaving re-adds it to the given room.
		/// </summary>
		public void DisconnectBeforeSaving()
		{
			Room room = Room;
			room.GroupObjects.Remove(this);
			room.GetRoomElements();
			foreach (AbstractChild child in Children)
			{
				RoomElement roomElement = (RoomElement)child;
			}
			DisconectSurfaces();
		}

		public void RestoreConnectionsAfterSaving(Room room)
		{
			room.GroupObjects.Add(this);
			foreach (AbstractChild child in Children)
			{
				RoomElement roomElement = (RoomElement)child;
			}
		}

		/// <summary>
		/// Searches nested groups depth-first as well as direct children.
		/// </summary>
		public bool ContainsElement(RoomElement element)
		{
			if (Children.Contains(element))
			{
				return true;
			}
			foreach (AbstractChild child in Children)
			{
				if ((RoomElement)child is GroupObject groupObject && groupObject.ContainsElement(element))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Places the global connector at the X/Y corner of the children's ground-shape bounds, at
		/// the lowest child mounting height, with zero rotation. Example: shapes with bounds corner
		/// (100, 50) and mounting heights 20 and 0 give (100, 50, 0). With no children,
		/// lowestMountingHeight stays double.MaxValue and becomes the default mounting height.
		/// </summary>
		public void SetupLocation(bool needUpdateChildren = true)
		{
			double lowestMountingHeight = double.MaxValue;
			Area area = new Area();
			foreach (RoomElement child in Children)
			{
				// Nested groups are positioned first, because their global mounting heights and
				// shapes feed this group's.
				if (child is GroupObject && needUpdateChildren)
				{
					((GroupObject)child).SetupLocation(needUpdateChildren: true);
				}
				// Socket-connected children are invalidated so GlobalMountingHeight below is
				// recomputed from their current socket.
				if (child.Connector is SocketConnector)
				{
					child.InvalidateLocation();
				}
				double globalMountingHeight = child.GlobalMountingHeight;
				if (globalMountingHeight < lowestMountingHeight)
				{
					lowestMountingHeight = globalMountingHeight;
				}
				area.Add(child.GetShapeOnGround());
			}
			// A shower drain group takes its location and rotation from its cut object instead of
			// from the bounds.
			if (this is ShowerDrainGroup)
			{
				AbstractConnector globalConnector = ((ShowerDrainGroup)this).CutObject.GlobalConnector;
				GlobalConnector.Location = globalConnector.Location;
				GlobalConnector.RotationZ = globalConnector.RotationZ;
				if (Connector != null)
				{
					Connector.Location = Location;
					Connector.RotationZ = Angle;
				}
			}
			else
			{
				Rectangle2D bounds = area.GetBounds();
				GlobalConnector.Location = new Point3D(bounds.X, bounds.Y, lowestMountingHeight);
				GlobalConnector.RotationZ = 0.0;
				if (Connector != null)
				{
					Connector.Location = Location;
					Connector.RotationZ = Angle;
				}
			}
			SetDefaultMountingHeight(lowestMountingHeight);
			// Bounds are rebuilt last, against the connector just placed.
			UpdateBoundingBoxInternal(transformShape: true);
		}

		/// <summary>
		/// With no connector and the global connector at the origin (within 0.001), the location is
		/// rebuilt from the children and m_shape is shifted so its bounds start at (0, 0).
		/// Otherwise the group is turned back by the connector's global angle, moved so its global
		/// connector lands on the origin, and cut off from connectors outside the group.
		/// </summary>
		public void ResetGlobalConnectorProperties(AbstractConnector connector)
		{
			if (connector == null && GlobalConnector.Location.Equals(Point3D.Zero, 0.001))
			{
				foreach (RoomElement element in GetAllSubgroupsChildren())
				{
					if (element is VerticalMural verticalMural)
					{
						verticalMural.UpdateShape();
					}
				}
				SetupLocation(needUpdateChildren: true);
				Rectangle2D shapeBounds = m_shape.GetBounds();
				m_shape = AffineTransform.GetTranslateInstance(-shapeBounds.X, -shapeBounds.Y).CreateTransformedArea(m_shape);
				return;
			}
			double alpha = ((connector == null) ? 0.0 : CalculateGlobalAngle(connector));
			// Angles below 0.001 are treated as zero and no rotation runs.
			if (Math.Abs(alpha) > 0.001)
			{
				RotateBy(0.0 - alpha);
			}
			// Example: a global connector at (250, 40, 10) yields a shift of (-250, -40, -10).
			Vector3D vector3D = new Vector3D(Point3D.Zero, GlobalConnector.Location);
			TranslateBy(-vector3D);
			ResetChildrenConnectors();
		}

		public List<RoomElement> GetAllSubgroupsChildren()
		{
			return GetAllSubgroupChildren(this);
		}

		/// <summary>
		/// Flattens the tree; each nested group's descendants are listed before the nested group
		/// itself.
		/// </summary>
		private List<RoomElement> GetAllSubgroupChildren(GroupObject group)
		{
			List<RoomElement> children = new List<RoomElement>();
			foreach (RoomElement child in group.Children)
			{
				if (child is GroupObject groupObject)
				{
					children.AddRange(groupObject.GetAllSubgroupsChildren());
				}
				children.Add(child);
			}
			return children;
		}

		/// <summary>
		/// A connector is kept only when its parent is another element of this group tree, is not a
		/// Wall and belongs to a group; every other one is cleared.
		/// </summary>
		private void ResetChildrenConnectors()
		{
			List<RoomElement> allSubgroupChildren = GetAllSubgroupChildren(this);
			foreach (RoomElement item in allSubgroupChildren)
			{
				AbstractConnector connector = item.Connector;
				if (connector == null)
				{
					continue;
				}
				if (connector.Parent == null || connector.Parent is Wall || connector.Parent.Group == null)
				{
					item.Connector = null;
				}
				else if (!allSubgroupChildren.Contains(connector.Parent))
				{
					item.Connector = null;
				}
			}
		}

		public void RotateBy(double angle)
		{
			RotateBy(angle, GlobalConnector.Location);
		}

		/// <summary>
		/// Rotates each leaf child about p in the XY plane; the angle is in degrees and converted
		/// to radians, and Z is unchanged. Example: with angle 180, a child at (10, 0) relative to
		/// p ends at (-10, 0), and its RotationZ grows by 180. Nested groups recurse with the same
		/// pivot.
		/// </summary>
		public void RotateBy(double angle, Point3D p)
		{
			foreach (RoomElement child in Children)
			{
				if (child is GroupObject)
				{
					((GroupObject)child).RotateBy(angle, p);
					continue;
				}
				child.GlobalConnector.RotationZ += angle;
				Vector2D vector2D = new Vector2D(p.ToPointXY(), child.GlobalConnector.Location.ToPointXY());
				vector2D = vector2D.Rotate(angle * (Math.PI / 180.0));
				child.GlobalConnector.Location = new Point3D(p.ToPointXY() + vector2D, child.GlobalConnector.Location.Z);
				// Without a group connector the group's global matrix is invalidated instead of
				// the child's location.
				if (Connector != null)
				{
					child.InvalidateLocation();
				}
				else
				{
					GlobalConnector.InvalidateMatrix();
				}
				if (child is VerticalMural)
				{
					((VerticalMural)child).UpdateShape();
				}
				// Face-connected children get their connector synced to the new local location and
				// angle.
				if (child.Connector is FaceConnector)
				{
					child.Connector.Location = child.Location;
					child.Connector.RotationZ = child.Angle;
				}
			}
			// Re-derives the group's connector and bounds from the moved children without
			// re-running nested groups.
			SetupLocation(needUpdateChildren: false);
		}

		/// <summary>
		/// Shifts the group's global connector and each leaf child's; nested groups shift their own
		/// connector within the recursion.
		/// </summary>
		public void TranslateBy(Vector3D shift)
		{
			GlobalConnector.Location += shift;
			foreach (RoomElement child in Children)
			{
				if (child is GroupObject)
				{
					((GroupObject)child).TranslateBy(shift);
					continue;
				}
				child.GlobalConnector.Location += shift;
				if (child.Connector != null)
				{
					child.InvalidateLocation();
					child.Connector.Location = child.Location;
				}
				else
				{
					GlobalConnector.InvalidateMatrix();
				}
				if (child is Mural mural)
				{
					if (mural is VerticalMural)
					{
						((VerticalMural)child).UpdateShape();
					}
					// Apertures are recomputed so they follow the moved mural.
					foreach (Aperture aperture in mural.Apertures)
					{
						aperture.Update();
					}
				}
			}
			SetupLocation(needUpdateChildren: false);
		}

		/// <summary>
		/// Follows the Parent chain while the parent is a GroupObject and returns the outermost
		/// group; a group with no group parent returns itself.
		/// </summary>
		public static GroupObject GetRootGroup(GroupObject groupObject)
		{
			if (groupObject == null)
			{
				throw new ArgumentNullException("groupObject");
			}
			return GetRootGroupInternal(groupObject);
		}

		private static GroupObject GetRootGroupInternal(GroupObject groupObject)
		{
			if (groupObject.Parent is GroupObject groupObject2)
			{
				return GetRootGroupInternal(groupObject2);
			}
			return groupObject;
		}
	}
	/// <summary>
	/// Selection and current-item changes invalidate the matching Updator entries so views refresh.
	/// </summary>
	[Serializable]
	public sealed class GroupObjectCollection : MultiselectCollection<GroupObject>
	{
		public GroupObjectCollection()
		{
		}

		public GroupObjectCollection(IEnumerable<GroupObject> groupObjects)
		{
			foreach (GroupObject groupObject in groupObjects)
			{
				Add(groupObject);
			}
		}

		internal GroupObjectCollection(Room room)
			: base(room)
		{
		}

		protected override void OnSelChange()
		{
			Updator.SelGroupObject.Invalidate();
		}

		protected override void OnCurrentChange()
		{
			Updator.CurGroupObject.Invalidate();
		}

		public void Add(GroupObject value)
		{
			base.Add(value);
		}

		private GroupObjectCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
	/// <summary>
	/// Adds a floor region to a group: OnAdd creates it once with a textured fill and inserts it at
	/// the front of the floor's main-region cosmetic regions. Update maps FloorShape through
	/// XYTransformable into the region's area, and the hide and restore methods toggle it. OnAdd
	/// needs Room to be set.
	/// </summary>
	[Serializable]
	public abstract class LuxElement : GroupObject
	{
		private Area m_floorShape;

		private FilledRegion m_floorRegion;

		public Area FloorShape => m_floorShape;

		public FilledRegion FloorRegion => m_floorRegion;

		protected override void OnAdd()
		{
			base.OnAdd();
			if (m_floorRegion == null)
			{
				m_floorRegion = new FilledRegion();
				m_floorRegion.FillRegion = new TexturedRegion();
			}
			base.Room.Floor.Surface.MainRegion.CosmeticRegions.Insert(0, FloorRegion);
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			// The region is removed from whichever parent region holds it, if any.
			if (FloorRegion.ParentRegion != null)
			{
				FloorRegion.ParentRegion.CosmeticRegions.Remove(FloorRegion);
			}
		}

		public override void Update()
		{
			base.Update();
			if (FloorRegion != null)
			{
				XYTransformable xYTransformable = new XYTransformable(this, FloorShape);
				FloorRegion.FullArea = xYTransformable.ShapeOnPlane;
			}
		}

		public override void HideOppositeConnections()
		{
			base.HideOppositeConnections();
			FloorRegion.IsHidden = true;
		}

		public override void RestoreOppositeConnections()
		{
			base.RestoreOppositeConnections();
			FloorRegion.IsHidden = false;
		}

		protected LuxElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_floorRegion = (FilledRegion)info.GetValue("m_floorRegion", typeof(FilledRegion));
			m_floorShape = (Area)info.GetValue("m_floorShape", typeof(Area));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_floorRegion", m_floorRegion);
			info.AddValue("m_floorShape", m_floorShape);
		}
	}
}
