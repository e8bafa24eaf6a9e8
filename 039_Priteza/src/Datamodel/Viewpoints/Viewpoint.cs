using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Util;
using Priteza.Geom3D;


namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Value holder for camera transformation
	/// Used as DTO object between ViewpointComponent
	/// and ViewpointForm in SDK (no reference from GuiControls)
	/// </summary>
	[Serializable]
	public class Viewpoint : ISerializable
	{
    /// <summary>
    /// Saved hidden walls, ceilings, room objects and murals. The deserialization constructor
    /// replaces this list, and GetInvisibleObjects hands out copies of it.
    /// </summary>
    protected ArrayList m_savedInvisibleObjects = new ArrayList();

		/// <summary>
		/// Creates new viewpoint
		/// </summary>
		/// <param name="description"></param>
		public Viewpoint(string description)
		{
			Description = description;
			AngleOfView = InitialAngleOfView;
		}
        /// <summary>
        /// When non-empty this overrides the stored description in Description, so the value that
        /// gets serialized as m_description stays unchanged.
        /// </summary>
        public string CustomName { get; set; } = String.Empty;
		/// <summary>
		/// Description of Viewpoint
		/// </summary>
		public string Description
		{
            get { return String.IsNullOrEmpty(CustomName) ? m_description : CustomName; }
			set { m_description = value; }
		}

		public double X { get { return Location.X; } }

		public double Y { get { return Location.Y; } }

		public double Z { get { return Location.Z; } }

		/// <summary>
		/// Camera location
		/// </summary>
		public Point3D Location { get; set; }

		/// <summary>
		/// Camera tilt in radians
		/// </summary>
		public double Tilt { get; set; }

		/// <summary>
		/// Camera pan in radians
		/// </summary>
		public double Pan { get; set; }

		/// <summary>
		/// Camera AngleOfView in radians
		/// </summary>
		public double AngleOfView { get; set; }

		/// <summary>
		/// Camera offset
		/// </summary>
		public double Offset { get; set; }

		/// <summary>
		/// Camera width in meters
		/// </summary>
		public double Width { get; set; }

		public double Height { get; set; }

		/// <summary>
		/// Camera projection
		/// </summary>
		public Camera.ProjectionType Projection { get; set; }

		/// <summary>
		/// Readonly class name
		/// </summary>
		public virtual string InnerName
		{
			get
			{
				return GetType().Name;
			}
		}

		/// <summary>
		/// Turn off/ on autohiding objects with wall (walls, murals, RoomObjects...)
		/// </summary>
		public bool EnableAutoHidingObjects { get; set; }

		/// <summary>
		/// Hide objects with wall
		/// </summary>
		public bool HideObjectsWithWall
		{
			get
			{
				return m_hideObjectsWithWall;
			}
			set
			{
				m_hideObjectsWithWall = value;
				// Setting either hide flag explicitly detaches this viewpoint from the global
				// autohiding settings. The deserialization constructor does the same when the
				// stored flags are present.
				UseGlobalHidingObjectsSettings = false;
			}
		}

		/// <summary>
		/// Hide mural with wall
		/// </summary>
		public bool HideMuralsWithWall
		{
			get
			{
				return m_hideMuralsWithWall;
			}
			set
			{
				m_hideMuralsWithWall = value;
				UseGlobalHidingObjectsSettings = false;
			}
		}

		/// <summary>
		/// Use global autohiding objects setting
		/// </summary>
		public bool UseGlobalHidingObjectsSettings { get; set; } = true;

		/// <summary>
		/// Identifier computed from camera position and orientation
		/// </summary>
		public int UniqueId
		{
			get
			{
				// Computed once and cached, so later changes to Location, Tilt or Pan do not
				// change the id. Example: X+Y+Z = 3, Tilt = Pan = 0 gives sqrt(3*100)*100000,
				// about 1732050. Distinct positions can collide, and Location must be set before
				// the first read.
				if (!m_uniqueId.HasValue)
					m_uniqueId = (int)(Math.Sqrt(Math.Abs((this.X + this.Y + this.Z) * ((1 + this.Tilt + this.Pan) * 100))) * 100000);
				return m_uniqueId.Value;
			}
		}


		/// <summary>
		/// If true the walls will be painted, otherwise walls will be hidden
		/// </summary>
		public virtual bool ForbidHideWalls
		{
			get { return false; }
		}

		/// <summary>
		/// If true the viewpoint is checked
		/// </summary>
		[Browsable(false)]
		public bool IsChecked { get; set; }

		/// <summary>
		/// If true the viewpoint is marked as favorite
		/// </summary>
		[Browsable(false)]
		public bool Favorite { get; set; }


		/// <summary>
		/// Null office viewpoint (for example no viewpoint in office)
		/// </summary>
		public static Viewpoint Empty
		{
			get
			{
				return s_empty;
			}
		}

		/// <summary>
		///   Height in center viewpoint (mm)
		/// </summary>
		public static int DefaultCenterViewpointHeight { get; set; }

		/// <summary>
		/// Angle for renders in SDK
		/// </summary>
		public static double InitialAngleOfView { get; set; }

		/// <summary>
		/// Returns invisable objects
		/// </summary>
		/// <param name="room"></param>
		/// <returns></returns>
		public virtual ArrayList GetInvisibleObjects(Room room)
		{
			// Returns a copy so callers can modify the list without touching the saved state. The
			// room argument is not used here.
			return new ArrayList(m_savedInvisibleObjects);
		}

		/// <summary>
		/// For calculating invisible object
		/// </summary>
		/// <param name="level"></param>
		public virtual void SaveInvisibleObjects(Level level)
		{
			// The list is rebuilt from scratch, so objects shown again since the last save are
			// dropped.
			m_savedInvisibleObjects.Clear();
			foreach (Wall wall in level.Walls)
			{
				if (!wall.Visible)
					m_savedInvisibleObjects.Add(wall);
			}

			if (!level.Ceil.Visible)
				m_savedInvisibleObjects.Add(level.Ceil);

			foreach (Room room in level.Rooms)
			{
				foreach (RoomObject roomObject in room.RoomObjects)
				{
					if (roomObject.Hidden)
						m_savedInvisibleObjects.Add(roomObject);
				}

				foreach (Mural mural in room.Murals)
				{
					if (mural.Hidden)
						m_savedInvisibleObjects.Add(mural);
				}
			}
		}


		/// <summary>
		/// Assign parameters from camera to this instance of viewpoint
		/// </summary>
		/// <param name="camera"></param>
		public void Assign(Camera camera)
		{
			Location = camera.Location;
			Tilt = camera.Tilt;
			Pan = camera.Pan;
			AngleOfView = camera.AngleOfView;
			Offset = camera.Offset;
			Width = camera.Width;
			Height = camera.Height;
			Projection = camera.Projection;
		}

		/// <summary>
		/// Test whether viewpoint has zero values = probably not defined yet
		/// </summary>
		/// <returns></returns>
		public bool IsNullPosition()
		{
			// Exact floating-point comparison with zero. Only a viewpoint that was never assigned
			// passes this test, not one that is merely close to zero.
			if (this.Location.X == 0 && this.Location.Y == 0
				&& this.Location.Z == 0 && this.AngleOfView == 0 && this.Tilt == 0
				&& this.Pan == 0 && this.Offset == 0 && this.Height == 0
				&& this.Width == 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Apply to the viewpoint to a camera
		/// </summary>
		/// <param name="camera"></param>
		public void Apply(Camera camera)
		{
			// The values are set on a clone and then applied with one Assign call, so the target
			// camera is updated in a single step. Width and Height are narrowed to float here.
			var cam = camera.Clone() as Camera;

			cam.Location = Location;
			cam.Tilt = Tilt;
			cam.Pan = Pan;
			cam.AngleOfView = AngleOfView;
			cam.Offset = Offset;
			cam.Width = (float)this.Width;
			cam.Height = (float)this.Height;
			cam.Projection = Projection;

			camera.Assign(cam);
		}

		/// <summary>
		/// Indicates whether a viewpoint has a target
		/// </summary>
		public bool HasTarget { get; set; }
		/// <summary>
		/// The target location
		/// </summary>
		public Point3D TargetLocation { get; set; }
		/// <summary>
		/// The target direction
		/// </summary>
		public Vector3D TargetDirection { get; set; }

		[Browsable(false)]
		public Viewpoint OppositeViewpoint { get; set; }
		[Browsable(false)]
		public bool Loop { get; set; }

		/// <summary>
		/// Ctor for deserialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Viewpoint(SerializationInfo info, StreamingContext context)
		{
			var info2 = new SerializationInfoEx(info);

			// V10
			if (info2.ContainsEntry("m_camera"))
			{
				var camData = info2.GetValue<Camera>("m_camera");

				if (camData != null)
				{
					Assign(camData);
				}
			}
			// V11 and newer
			else
			{
				Location = info2.GetValue<Point3D>("Location");
				Tilt = info2.GetValue<double>("Tilt");
				Pan = info2.GetValue<double>("Pan");
				AngleOfView = info2.GetValue<double>("AngleOfView");
				Offset = info2.GetValue<double>("Offset");
			}

			IsChecked = info2.GetValue<bool>(nameof(IsChecked), false);
			Favorite = info2.GetValue<bool>(nameof(Favorite), false);

			this.Description = info.GetString("m_description");

            // Data without CustomName gets one from the description, but only for CustomViewpoint,
            // so user-named viewpoints keep their name after loading.
            if (info2.ContainsEntry(nameof(CustomName))) {
                CustomName = info2.GetValue<String>(nameof(CustomName));

            }
            else if (this is CustomViewpoint) {
                CustomName = m_description;
            }

			this.EnableAutoHidingObjects = info.GetBoolean("m_enableAutoHidingObjects");
			this.m_savedInvisibleObjects = (ArrayList)info.GetValue("m_invisibleObjectsList", typeof(ArrayList));


			// The default is the global setting. If either explicit hide flag was stored, the
			// viewpoint falls back to its own flags, matching the property setters.
			UseGlobalHidingObjectsSettings = true;
			if (info2.ContainsEntry("m_hideObjectsWithWall"))
			{
				this.m_hideObjectsWithWall = info2.GetValue<bool>("m_hideObjectsWithWall");
				UseGlobalHidingObjectsSettings = false;

			}
			if (info2.ContainsEntry("m_hideMuralsWithWall"))
			{
				this.m_hideMuralsWithWall = info2.GetValue<bool>("m_hideMuralsWithWall");
				UseGlobalHidingObjectsSettings = false;
			}
		}

		/// <summary>
		/// ISerializable member
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// v11 and newer
			info.AddValue("Location", Location);
			info.AddValue("Tilt", Tilt);
			info.AddValue("Pan", Pan);
			info.AddValue("AngleOfView", AngleOfView);
			info.AddValue("Offset", Offset);

			// This writes the raw description, not the Description property, so CustomName is
			// saved separately and is not folded in.
			info.AddValue("m_description", m_description);
			info.AddValue("m_enableAutoHidingObjects", EnableAutoHidingObjects);
			info.AddValue("m_invisibleObjectsList", m_savedInvisibleObjects);

			info.AddValue("IsChecked", IsChecked);
			info.AddValue("Favorite", Favorite);

			if (!UseGlobalHidingObjectsSettings)
			{
				info.AddValue("m_hideObjectsWithWall", m_hideObjectsWithWall);
				info.AddValue("m_hideMuralsWithWall", m_hideMuralsWithWall);
			}
			info.AddValue("CustomName", CustomName);
        }

		/// <summary>
		/// String description composed of text [☆] and Viewpoint description
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if (this.Favorite)
			{
				return String.Format("{0} {1}", "☆", Description);
			}
			return this.Description;
		}

		/// <summary>
		/// Camera and viewpoint comparer
		/// </summary>
		/// <param name="camera"></param>
		/// <returns></returns>
		public bool IsCameraInViewpoint(Camera camera)
		{
			// Exact equality on doubles. Width and Height only match if the values survive the
			// float round-trip in Apply.
			return
				this.Location == camera.Location &&
				this.Tilt == camera.Tilt &&
				this.Pan == camera.Pan &&
				this.AngleOfView == camera.AngleOfView &&
				this.Offset == camera.Offset &&
				this.Width == camera.Width &&
				this.Height == camera.Height &&
				this.Projection == camera.Projection;
		}

		/// <summary>
		/// Returns unique viewpoint name for render (avoid rewriting rendered vp to exists folder, if thoose viewpoints has same name)
		/// </summary>
		/// <returns></returns>
		public string GetUniqueViewpointName()
		{
			// The name includes UniqueId so that viewpoints with the same description produce
			// different render folder names.
			return String.Format("vi_{0}_{1}", this.Description, UniqueId);
		}

		/// <summary>
		/// Returns shallow copy of this instance
		/// </summary>
		/// <returns></returns>
		public Viewpoint Shallowcopy()
		{
			// MemberwiseClone shares the invisible-objects list and the cached UniqueId with the
			// original.
			return (Viewpoint)MemberwiseClone();
		}

		/// <summary>
		/// Compare only X Y Z. This function is usefull when we reuse viewpoint selection. No need to compare all parameters.
		/// </summary>
		/// <param name="viewpoint"></param>
		/// <returns></returns>
		public bool EqualsByPosition(Viewpoint viewpoint)
		{
			// Only the location is compared, so orientation, angle and projection are ignored.
			if (this.X == viewpoint.X && this.Y == viewpoint.Y && this.Z == viewpoint.Z)
			{
				return true;
			}
			return false;
		}

		#region private
		private string m_description;
		private bool m_hideObjectsWithWall, m_hideMuralsWithWall;
		private int? m_uniqueId = null;
		private static readonly Viewpoint s_empty;
		#endregion

		#region static
		/// <summary>
		/// Static ctor
		/// </summary>
		static Viewpoint()
		{
			// EmptyViewpoint is created inside the static constructor, so Empty is one shared
			// instance.
			s_empty = new EmptyViewpoint();
			DefaultCenterViewpointHeight = 1600;
			InitialAngleOfView = Math.PI / 4.0;
		}
		#endregion
	}

	/// <summary>
	/// Creates viewpoint classes
	/// </summary>
	public sealed class ViewpointClassFactory
	{
		private ViewpointClassFactory() { }

		/// <summary>
		///  Returns avaiable viewpoints
		/// </summary>
		/// <returns></returns>
		public static object[] GetViewpoints()
		{
			var viewpoints = new System.Collections.Generic.List<Viewpoint>
			{
				new TopViewpoint(),
				new CenterViewpoint(),
				new LeftViewpoint(),
				new RightViewpoint(),
				new FrontViewpoint(),
				new BackViewpoint(),
			};
			// The automatic viewpoints follow the six fixed ones, so list order is stable.
			viewpoints.AddRange(AutoViewpointEx.GetViewPoints());

			var viewpointsArray = viewpoints.ToArray();
			return viewpointsArray;
		}

		/// <summary>
		/// Gets a Viewpoint instance from its serialized type name
		/// </summary>
		/// <param name="className"></param>
		/// <returns></returns>
		public static Viewpoint GetInstance(string className)
		{
			try
			{
				// The type is resolved by name through reflection and needs a public parameterless
				// constructor. Any failure, including a missing type, returns null.
				Type type = Type.GetType(className);
				Type[] paramTypes = new Type[0];
				object[] paramObjects = null;
				if (type != null)
					return (Viewpoint)type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,
						null,
						System.Reflection.CallingConventions.HasThis,
						paramTypes,
						null).Invoke(paramObjects);
				return null;
			}
			catch
			{
				return null;
			}
		}
	}
}
