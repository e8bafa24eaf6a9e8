/*
 * Holds an observer's viewpoint (position, tilt and pan angles, vertical angle of view, projection
 * kind, clip planes and viewport size) and moves or turns it. Every change that goes through a
 * raising setter reaches listeners through CameraViewChanged. Motion methods turn tilt and pan
 * into forward and up vectors with CalculateUpForward, move or rotate those vectors, and write the
 * result back through Tilt, Pan and Location, so listeners see each step. Orbit methods rotate
 * Location in spherical coordinates around a pivot with RotateAroundPoint. Custom serialization
 * writes named values and reads them back with defaults for optional keys.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using Priteza.Datamodel.Util;

namespace Priteza.Geom3D
{
	/// <summary>
	/// The camera object stores the information about the observer eye
	/// </summary>
	[Serializable]
	public class Camera : ISerializable
	{
		public enum ProjectionType
		{
			Perspective,
			Orthogonal,
			OrthogonalReversed
		}

		#region IMPLEMENTATION

		/// <summary>
		/// Raised by RaiseOnCameraChanged with a null sender and EventArgs.Empty, so handlers
		/// cannot tell which camera or property changed from the arguments.
		/// </summary>
		public event EventHandler CameraViewChanged;

		/// <summary>
		/// Does nothing while m_raiseCameraChangedEvent is false, which is how Assign turns a run
		/// of property writes into a single notification.
		/// </summary>
		private void RaiseOnCameraChanged()
		{
			if (!m_raiseCameraChangedEvent)
			{
				return;
			}
			if (CameraViewChanged != null)
			{
				CameraViewChanged(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Cleared only for the duration of Assign and set back before its final raise.
		/// </summary>
		private bool m_raiseCameraChangedEvent = true;


		/// <summary>
		/// Camera position
		/// </summary>
		private Point3D m_location = new Point3D(0, 0, 1600);

		/// <summary>
		/// the distance from the camera to the focus point (target in screen space)
		/// </summary>
		private double m_focusDistance;

		/// <summary>
		/// Radius of a circle which is 'popping' fully into a point on focus (target of camera)
		/// </summary>
		private double m_blurRadius;

		/// <summary>
		/// Angle of the camera relative to OZ. measured in Radians
		/// </summary>
		private double m_tilt;

		/// <summary>
		/// Angle of the camera around OZ. measured in Radians
		/// </summary>
		private double m_pan;

		/// <summary>
		/// Angle of view vertical. measured in Radians
		/// </summary>
		private double m_angleOfView = 45.0 * Math.PI / 180;

		/// <summary>
		/// Camera offset
		/// </summary>
		private double m_offset;

		/// <summary>
		/// Projection type
		/// </summary>
		private ProjectionType m_projection;
		/// <summary>
		/// near clip plane
		/// </summary>
		private float m_near = float.NaN;

		/// <summary>
		/// far clip plane
		/// </summary>
		private float m_far = float.NaN;

		/// <summary>
		/// Screen width in points. Used for aspect calculations
		/// </summary>
		private float m_width;

		/// <summary>
		/// Screen height in points. Used for aspect calculations
		/// </summary>
		private float m_height;

		/// <summary>
		/// Screen image rotation
		/// </summary>
		[NonSerialized]
		private float m_rotateScreenAngle = 0;

		/// <summary>
		/// If true the camera state is initialized
		/// </summary>
		private bool m_initialized;

		/// <summary>
		/// Min angle of Tilt
		/// </summary>
		private double m_minTilt = -1.5707953267948966;

		/// <summary>
		/// Max angle of Tilt
		/// </summary>
		private double m_maxTilt = 1.5707953267948966;
		#endregion

		public Camera()
		{
		}

		#region PROPERTIES

		/// <summary>
		/// Observer position
		/// </summary>
		public Point3D Location
		{
			get { return m_location; }
			set
			{
				m_location = value;
				RaiseOnCameraChanged();
			}
		}

		/// <summary>
		/// Unlike most setters this one raises no change event; any value above zero makes
		/// IsDepthOfFieldEnabled true.
		/// </summary>
		public double FocusDistance
		{
			get { return m_focusDistance; }
			set { m_focusDistance = value; }
		}

		public double BlurRadius
		{
			get { return m_blurRadius; }
			set { m_blurRadius = value; }
		}

		/// <summary>
		/// Values within 0.001 of the limits are stored unchanged. Otherwise a multiple of π/2 is
		/// subtracted, where the multiple is |value|/(2π) truncated. For example, 7.0 gives k = 1
		/// and stores about 5.43, while 2.0 gives k = 0 and is stored as is. Negative values move
		/// toward zero in the same way because of the sign factor.
		/// </summary>
		public double Tilt
		{
			get { return m_tilt; }
			set
			{
				int sign = Math.Sign(value);
				if (value > MaxTilt && Math.Abs(value - MaxTilt) > 0.001 ||
				    value < MinTilt && Math.Abs(value - MinTilt) > 0.001)
				{
					int k = (int) (Math.Abs(value)/Math.PI/2);
					value -= k*sign*Math.PI/2;
				}

				m_tilt = value;
				RaiseOnCameraChanged();
			}
		}

		/// <summary>
		/// Removes whole turns, where k is |value|/2π truncated. For example, 7.0 becomes 7.0 − 2π
		/// ≈ 0.717 and −7.0 becomes ≈ −0.717. Values within 0.001 of ±2π are kept, so ±2π itself
		/// can be stored.
		/// </summary>
		public double Pan
		{
			get { return m_pan; }
			set
			{
				int sign = Math.Sign(value);
				double angle = Math.PI*2;
				if (value > angle && Math.Abs(value - angle) > 0.001 ||
				    value < -angle && Math.Abs(angle - value) > 0.001)
				{
					int k = (int) (Math.Abs(value)/angle);
					value -= k*sign*angle;
				}

				m_pan = value;
				RaiseOnCameraChanged();
			}
		}

		public double AngleOfView
		{
			get { return m_angleOfView; }
			set
			{
				m_angleOfView = value;
				RaiseOnCameraChanged();
			}
		}

		public double Offset
		{
			get { return m_offset; }
			set
			{
				m_offset = value;
				RaiseOnCameraChanged();
			}
		}

		/// <summary>
		/// Raises the change event only when the value actually differs. The other raising setters
		/// fire even when the same value is written again.
		/// </summary>
		public ProjectionType Projection
		{
			get { return m_projection; }
			set
			{
				if (value != m_projection)
				{
					m_projection = value;
					RaiseOnCameraChanged();
				}
			}
		}

		/// <summary>
		/// NaN is the default for both clip planes. The deserializing constructor maps a stored
		/// pair of zeros back to NaN.
		/// </summary>
		public float Near
		{
			get { return m_near; }
			set
			{
				m_near = value;
				RaiseOnCameraChanged();
			}
		}

		public float Far
		{
			get { return m_far; }
			set
			{
				m_far = value;
				RaiseOnCameraChanged();
			}
		}

		public float Width
		{
			get { return m_width; }
			set
			{
				m_width = value;
				RaiseOnCameraChanged();
			}
		}

		public float Height
		{
			get { return m_height; }
			set
			{
				m_height = value;
				RaiseOnCameraChanged();
			}
		}

		/// <summary>
		/// Marked NonSerialized and not written by GetObjectData, so a deserialized camera starts
		/// at 0.
		/// </summary>
		public float RotateScreenAngle
		{
			get { return m_rotateScreenAngle; }
			set
			{
				m_rotateScreenAngle = value;
				RaiseOnCameraChanged();
			}
		}

		public bool Initialized
		{
			get { return m_initialized; }
			set { m_initialized = value; }
		}

		/// <summary>
		/// The tilt limits raise no event and are not serialized. A deserialized camera normalizes
		/// with the field-initializer limits.
		/// </summary>
		public double MinTilt
		{
			get { return m_minTilt; }
			set { m_minTilt = value; }
		}

		public double MaxTilt
		{
			get { return m_maxTilt; }
			set { m_maxTilt = value; }
		}

		public bool IsDepthOfFieldEnabled => FocusDistance > 0;

		#endregion
		/// <summary>
		/// The new camera has no handlers yet, so Assign's final raise reaches nobody.
		/// FocusDistance, BlurRadius and Initialized are not among the values Assign copies.
		/// </summary>
		public Camera Clone()
		{
			Camera camera = new Camera();
			camera.Assign(this);
			return camera;
		}

		/// <summary>
		/// Suppresses the per-property events while copying, then raises exactly one. Tilt and Pan
		/// still pass through their normalizing setters, and Tilt is copied before MinTilt and
		/// MaxTilt, so it is checked against this camera's current limits.
		/// </summary>
		public void Assign(Camera camera)
		{
			m_raiseCameraChangedEvent = false;
			Location = camera.Location;
			Tilt = camera.Tilt;
			Pan = camera.Pan;
			AngleOfView = camera.AngleOfView;
			Offset = camera.Offset;
			Projection = camera.Projection;
			Far = camera.Far;
			Near = camera.Near;
			Width = camera.Width;
			Height = camera.Height;
			RotateScreenAngle = camera.RotateScreenAngle;
			MinTilt = camera.MinTilt;
			MaxTilt = camera.MaxTilt;
			m_raiseCameraChangedEvent = true;
			RaiseOnCameraChanged();
		}

	    /// <summary>
	    /// Moves along the full view direction, tilt included, so a tilted camera also changes
	    /// height.
	    /// </summary>
	    public void MoveForward(double stepValue)
		{
			Vector3D up, forward;
			CalculateUpForward(Tilt, Pan, out up, out forward);
			Location += forward*stepValue;
		}

	    /// <summary>
	    /// Steps along the horizontal heading only. In OrthogonalReversed mode the direction also
	    /// depends on tilt.
	    /// </summary>
	    public void MoveForwardHorizontal(double stepValue)
		{
			Vector3D forward = GetCameraForwardDirectionHorizontal();
			Location += forward*stepValue;
		}

	    public void MoveStreightLeft(double stepValue)
		{
			Vector3D left = GetCameraLeftDirectionHorizontal();
			Location += left*stepValue;
		}

	    /// <summary>
	    /// In OrthogonalReversed mode "up" means the camera's own tilted up axis. Otherwise only Z
	    /// changes.
	    /// </summary>
	    public void MoveUpVertical(double delta)
		{
			if (Projection == ProjectionType.OrthogonalReversed)
			{
				MoveUpCameraOrthogonally(delta);
			}
			else
			{
				// otherwize move up vertically
				var location = Location;
				location.Z += delta;
				Location = location;
			}
		}

		/// <summary>
		/// Builds the up vector by rotating +Z by Tilt about X and then by −Pan about Z, the same
		/// order GetCameraForwardDirectionHorizontal uses.
		/// </summary>
		private void MoveUpCameraOrthogonally(double delta)
		{
			Matrix4D rotX = Matrix4D.BuildRotationX(Tilt);
			var up = rotX.Transform(Vector3D.OrtZ);

			Matrix4D rotZ = Matrix4D.BuildRotationZ(-Pan);
			up = rotZ.Transform(up);
			var point = Location + delta*up;
			Location = point;
		}


	    public void RotateHorizontal(double angle)
		{
			Pan += angle;
		}

	    /// <summary>
	    /// Trims angle so Tilt lands exactly on the limit. For example, with MaxTilt 1.5, Tilt 1.4
	    /// and angle 0.3, newTilt is 1.7, angle becomes 0.1 and Tilt ends at 1.5.
	    /// </summary>
	    public void RotateVertical(double angle)
		{
			double newTilt = Tilt + angle;
			if (newTilt > MaxTilt)
			{
				angle -= (newTilt - MaxTilt);
			}
			else if (newTilt < MinTilt)
			{
				angle -= (newTilt - MinTilt);
			}
			Tilt += angle;
		}

	    /// <summary>
	    /// Orbits the camera up or down around a pivot, where minZ is the lowest height the new
	    /// location may take. The angle is first trimmed against the tilt limits as in
	    /// RotateVertical.
	    /// </summary>
	    public void RotateAroundPointSagittal(Point3D around, double angle, double minZ)
		{
			double newTilt = Tilt + angle;
			if (newTilt > MaxTilt)
			{
				angle -= (newTilt - MaxTilt);
			}
			else if (newTilt < MinTilt)
			{
				angle -= (newTilt- MinTilt);
			}

			Vector3D forward, up;
			CalculateUpForward(Tilt, Pan, out up, out forward);	var forward1 = forward;
			Point3D position = Location;

			// The horizontal axis points opposite the view direction, so prod below measures how
			// far the pivot lies behind (positive) or ahead of (negative) the camera along it.
			Priteza.Geom2D.Vector2D axisxy = new Priteza.Geom2D.Vector2D(-forward1.X, -forward1.Y);
			axisxy.Normalize();

			Priteza.Geom2D.Vector2D p =  new Priteza.Geom2D.Vector2D(position.X, position.Y);

			//find a point on current camera direction in the normal line of rotation. we assume z==0 input so
			Priteza.Geom2D.Vector2D aa = new Priteza.Geom2D.Vector2D(around.X, around.Y) - p;
			// prod is the signed projection length of pivot-minus-position onto that axis. The
			// pivot's XY is then replaced by the foot point position + axis·prod, while its Z is
			// kept.
			double prod = axisxy*aa;

			//calculate the base point of normal we shoot through
			Priteza.Geom2D.Vector2D propB = p + axisxy*prod;
			around.X = propB.X;
			around.Y = propB.Y;

			double r;
			Point3D pt;
			// The rotation direction flips with the pivot's side so the same angle always tilts
			// the view the same way.
			if (prod < 0)
			{
				pt = RotateAroundPoint(Location, around, 0, angle, out r);
			}
			else
			{
				pt = RotateAroundPoint(Location, around, 0, -angle, out r);
			}
			bool doBackwards = false;


			//prevent moving forward from going through the surface of the earth
			if (pt.Z < minZ)
			{
				doBackwards = true;
				// a1 and a2 are the polar angles of the rotated point and of height minZ on the
				// sphere of radius r. Their difference is taken off angle so the redo lands at
				// minZ.
				double a1 = Math.Acos((pt.Z - around.Z)/r);
				double a2 = Math.Acos((minZ - around.Z)/r);
				double deltaA = a1 - a2;
				angle -= prod < 0 ? deltaA : -deltaA;
			}
			if (doBackwards)
			{
				pt = RotateAroundPoint(Location, around, 0, prod < 0 ? angle : -angle, out r);
			}
			Location = pt;

			// Turns the view vectors about the camera's side axis by the same (possibly trimmed)
			// angle, then converts them back to Tilt and Pan.
			Matrix4D m = Matrix4D.BuildRotation(Vector3D.Cross(forward, up), -angle);
			up = m.Transform(up);
			forward = m.Transform(forward);

			double tilt, pan;
			CalculateTiltPan(up, forward, out tilt, out pan);
			Tilt = tilt;
			Pan = pan;
		}

	    /// <summary>
	    /// Turns the view about −Z by angle, then moves Location around the pivot by the same
	    /// azimuth change while keeping its polar angle and distance.
	    /// </summary>
	    public void RotateAroundPointHorizontal(Point3D around, double angle)
		{
			// radius of around equals z coordinate in cartesian system, since
			// around is a point on XY plane

			Matrix4D m = Matrix4D.BuildRotation(-Vector3D.OrtZ, angle);

			Vector3D up;
			Vector3D forward;
			CalculateUpForward(Tilt, Pan, out forward, out up);
			up = m.Transform(up);
			forward = m.Transform(forward);

			double tilt;
			double pan;
			CalculateTiltPan(forward, up, out tilt, out pan);
			Tilt = tilt;
			Pan = pan;
			double dummy;
			var point = RotateAroundPoint(Location, around, angle, 0, out dummy);
			Location = point;
		}

		/// <summary>
		/// Rotates a point in spherical coordinates
		/// </summary>
		/// <param name="point">Point source</param>
		/// <param name="around">A focus point of rotation</param>
		/// <param name="deltaPhi">Delta angle for cylindrical</param>
		/// <param name="deltaTheta">Delta angle for spherical</param>
		/// <param name="r"></param>
		/// <returns>Rotated point</returns>
		private static Point3D RotateAroundPoint(Point3D point, Point3D around, double deltaPhi, double deltaTheta,out double r)
		{
			// Converts the offset from the pivot into spherical form: r is the length, theta is
			// measured from +Z and phi lies in the XY plane.
			Vector3D v = point - around;
			r = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
			double theta = Math.Acos(v.Z / r);
			double phi = Math.Atan2(v.Y, v.X);
			phi += deltaPhi;
			theta += deltaTheta;
			// A negative polar angle is mirrored across the pole. For example, theta −0.2 becomes
			// 0.2 with phi turned by π, which gives the same point.
			if (theta < 0)
			{
				theta = -theta;
				phi += Math.PI;
			}
			// The coordinates pass through float before the pivot is added back.
			v.X = (float)(r * Math.Sin(theta) * Math.Cos(phi));
			v.Y = (float)(r * Math.Sin(theta) * Math.Sin(phi));
			v.Z = (float)(r * Math.Cos(theta));
			v.X += around.X;
			v.Y += around.Y;
			v.Z += around.Z;
			return new Point3D(v.X, v.Y, v.Z);
		}

	    /// <summary>
	    /// direction is scaled by distance as given. A non-unit vector moves the camera
	    /// proportionally farther.
	    /// </summary>
	    public void Move(Vector3D direction, double distance)
		{
			Point3D loc = Location;
			loc.X += distance * direction.X;
			loc.Y += distance * direction.Y;
			loc.Z += distance * direction.Z;
			Location = loc;
		}

	    private Vector3D GetCameraForwardDirection()
		{
			var up = Priteza.Geom2D.Vector2D.OrtY.Rotate( Pan);
			var forward = Priteza.Geom2D.Vector2D.OrtX.Rotate( Tilt);
			var vector = new Vector3D(-up.X + forward.X, -up.Y + forward.X, -up.Y);
			return vector;
		}

		/// <summary>
		/// At index horizontal is an observer view direction without tilt
		/// </summary>
		/// <returns></returns>
		private Vector3D GetCameraForwardDirectionHorizontal()
		{
			// In this mode the heading is −Y tilted about X and then turned by −Pan about Z.
			// Otherwise −Y is rotated by Pan in the plane and Z is zero.
			if (Projection == ProjectionType.OrthogonalReversed)
			{
				Matrix4D rotX = Matrix4D.BuildRotationX(Tilt);
				var v = rotX.Transform(-Vector3D.OrtY);

				Matrix4D rotZ = Matrix4D.BuildRotationZ(-Pan);
				v = rotZ.Transform(v);

				return v;
			}
			var vector = new Vector3D(-Priteza.Geom2D.Vector2D.OrtY.Rotate(Pan), 0);
			return vector;
		}

		/// <summary>
		/// Mirrors GetCameraForwardDirectionHorizontal, starting from −X instead of −Y.
		/// </summary>
		private Vector3D GetCameraLeftDirectionHorizontal()
		{
			if (Projection == ProjectionType.OrthogonalReversed)
			{
				Matrix4D rotX = Matrix4D.BuildRotationX(Tilt);
				var v = rotX.Transform(-Vector3D.OrtX);

				Matrix4D rotZ = Matrix4D.BuildRotationZ(-Pan);
				v = rotZ.Transform(v);

				return v;
			}
			Vector3D vector = new Vector3D(-Priteza.Geom2D.Vector2D.OrtX.Rotate(Pan), 0);
			return vector;
		}

		#region STATIC UTILS

		/// <summary>
		/// Calculates the pan and tilt for given up and forward vector of the camera
		/// </summary>
		/// <param name="up"></param>
		/// <param name="forward"></param>
		/// <param name="tilt"></param>
		/// <param name="pan"></param>
		public static void CalculateTiltPan(Vector3D up, Vector3D forward, out double tilt, out double pan)
		{
			//theta(tilt)
		    tilt = up.Z <= -1 ? (float)Math.PI : (up.Z >= 1 ? 0 : (float)Math.Acos(up.Z));

			// Acos yields only 0..π, so the sign comes from whether the camera looks below the
			// horizon.
			if (forward.Z < 0)
			{
				tilt = -tilt;
			}

			//theta(pan)
			Matrix4D a = Matrix4D.BuildRotation(Vector3D.Cross(forward, up), tilt);
			// Rotating forward about the side axis by tilt levels it, so its Y component gives the
			// pan through acos. For example, with up (0,0,1) and forward (0,−1,0), tilt is 0, −d.Y
			// is 1 and pan is 0.
			var d = a.Transform(forward);

		    pan = - d.Y <= -1 ? (float)Math.PI : (- d.Y >= 1 ? 0 : (float)Math.Acos(- d.Y));

			// The sign is taken from forward.X times up.Z.
			if (forward.X*up.Z < 0)
			{
				pan = -pan;
			}
		}

		/// <summary>
		/// Lacuates the up and forward vectors of camera. These vectors are set coord sys may be
		/// left or right handed
		/// </summary>
		/// <param name="tilt">camera tilt</param>
		/// <param name="pan">camera pan</param>
		/// <param name="up">up vector</param>
		/// <param name="forward">forward vector</param>
		public static void CalculateUpForward(double tilt, double pan, out Vector3D up, out Vector3D forward)
		{
			// The reference pose at tilt 0 and pan 0 looks along −Y with +Z up. Tilt is applied
			// about −X before pan about −Z, and CalculateTiltPan recovers these angles from the
			// two vectors.
			forward=new Vector3D(0, -1, 0);
			up = new Vector3D(0, 0, 1);

			Matrix4D a = Matrix4D.BuildRotation(new Vector3D(-1, 0, 0), -tilt);
			forward = a.Transform(forward);
			up = a.Transform(up);

			a = Matrix4D.BuildRotation(-Vector3D.OrtZ, pan);
			forward = a.Transform(forward);
			up = a.Transform(up);
		}

		/// <summary>
		/// Calculates angle of view horizontal in radians
		/// </summary>
		/// <param name="width">The width of a viewport</param>
		/// <param name="height">The height of a viewport</param>
		/// <returns></returns>
		public float CalculateAngleOfViewHorizontal(int width, int height)
		{
			// For example, width 200 and height 100 with a 45° vertical angle give atan(2·tan
			// 22.5°) = atan(0.828) ≈ 39.6°, so about 79.3° horizontally.
			float aspect = width / (float)height;
			float fov = (float)(2 * Math.Atan(aspect * Math.Tan(AngleOfView / 2)));
			return fov;
		}

	    public void LookAt(Point3D target)
		{
			// The direction is taken from the current Location, so set Location before calling
			// this.
			var d = new Vector3D(Location, target);
			d.Normalize();
			LookAt(d);
		}

	    public void LookAt(Vector3D direction)
		{
			direction.Normalize();
			// x is horizontal and perpendicular to the view, and y = direction × x is the matching
			// up vector fed to CalculateTiltPan.
			var x = Vector3D.Cross(new Vector3D(0, 0, 1), direction);
			x.Normalize();
			var y = Vector3D.Cross(direction, x);

			double tilt, pan;
			CalculateTiltPan(y, direction, out tilt, out pan);

			Pan = pan;
			Tilt = tilt;
		}

		#endregion

		/// <summary>
		/// Compares only the listed values. Far and Near use float.Equals, so two NaN clip planes
		/// count as equal where != would not.
		/// </summary>
		public bool Equals(Camera camera)
		{
			if (AngleOfView != camera.AngleOfView)
				return false;
			if (Location != camera.Location)
				return false;
			if (Offset != camera.Offset)
				return false;
			if (Pan != camera.Pan)
				return false;
			if (RotateScreenAngle != camera.RotateScreenAngle)
				return false;
			if (Tilt != camera.Tilt)
				return false;
			if (Projection != camera.Projection)
				return false;
			if (!Far.Equals(camera.Far))
				return false;
			if (!Near.Equals(camera.Near))
				return false;
			if (Width != camera.Width)
				return false;
			if (Height != camera.Height)
				return false;
			return true;
		}

		#region ISERIALIZATION


		/// <summary>
		/// Location, tilt, pan, angle of view and offset are read directly, while the rest go
		/// through SerializationInfoEx with defaults so data lacking those keys still loads.
		/// </summary>
		protected Camera(SerializationInfo info, StreamingContext context)
		{
			m_location = (Point3D)info.GetValue("m_location", typeof(Point3D));
			m_tilt = info.GetDouble("m_tilt");
			int sign = Math.Sign(m_tilt);
			// Applies the same normalization as the Tilt setter, using the default limits because
			// MinTilt and MaxTilt are not serialized.
			if (m_tilt > MaxTilt && Math.Abs(MaxTilt - m_tilt) > 0.001 ||
				m_tilt < MinTilt && Math.Abs(MinTilt - m_tilt) > 0.001)
			{
				int k = (int)(Math.Abs(m_tilt) / Math.PI / 2);
				m_tilt -= k * sign * Math.PI / 2;
			}
			m_pan = info.GetDouble("m_pan");
			sign = Math.Sign(m_pan);
			const double Angle = Math.PI * 2;
			if (m_pan > Angle && Math.Abs(Angle - m_pan) > 0.001 ||
			    m_pan < -Angle && Math.Abs(Angle - m_pan) > 0.001)
			{
				int k = (int)(Math.Abs(m_pan) / Angle);
				m_pan -= k * sign * Angle;
			}
			m_angleOfView = info.GetDouble("m_angleOfView");
			m_offset = info.GetDouble("m_offset");
			var adapter = new SerializationInfoEx(info);
			m_focusDistance = adapter.GetValue("m_focusDistance", 0.0);
			m_blurRadius = adapter.GetValue("m_blurRadius", 0.0);
			m_projection = adapter.GetValue("m_projection", ProjectionType.Perspective);
			m_near = adapter.GetValue("m_near", float.NaN);
			m_far = adapter.GetValue("m_far", float.NaN);
			m_width = adapter.GetValue("m_width", 0f);
			m_height = adapter.GetValue("m_height", 0f);

            // A stored pair of zero clip planes is treated as unset and turned back into NaN.
            if (m_near == 0.0f && m_far == 0.0f)
            {
                m_near = m_far = float.NaN;
            }

			m_initialized = adapter.GetValue("m_initialized", false);
		}

		/// <summary> Called during serialization, to write our object into an
		/// architecture-neutral form. </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Key names must match the ones read by the deserializing constructor.
			info.AddValue("m_location", m_location);
			info.AddValue("m_focusDistance", m_focusDistance);
			info.AddValue("m_blurRadius", m_blurRadius);
			info.AddValue("m_tilt", m_tilt);
			info.AddValue("m_pan", m_pan);
			info.AddValue("m_angleOfView", m_angleOfView);
			info.AddValue("m_offset", m_offset);
			info.AddValue("m_projection", m_projection);
			info.AddValue("m_near", m_near);
			info.AddValue("m_far", m_far);
			info.AddValue("m_width", m_width);
			info.AddValue("m_height", m_height);
			info.AddValue("m_initialized", m_initialized);
		}
		#endregion

		public int CalculateYOffsetForImageExport(int height)
		{
			// Only Orthogonal returns 0, so OrthogonalReversed still gets an offset from the
			// formula, and the int cast truncates toward zero.
			if (Projection == ProjectionType.Orthogonal)
			{
				return 0;
			}
			return (int) (Offset*2*Math.Tan(AngleOfView/1.955)*24.375*height);
		}

		/// <summary>
		/// Enlarges the image by twice the offset and picks the rows holding the original. For
		/// example, height 100 with offset −10 gives newHeight 120 and rows 20–120, while offset 10
		/// gives rows 0–100.
		/// </summary>
		public void CalculateYOffsetForImageExport(int height, out int startRow, out int endRow, out int newHeight)
		{
			int yOffsetForImageExport = CalculateYOffsetForImageExport(height);
			newHeight = height + 2*Math.Abs(yOffsetForImageExport);
			if (yOffsetForImageExport < 0)
			{
				startRow = -2*yOffsetForImageExport;
				endRow = newHeight;
			}
			else
			{
				startRow = 0;
				endRow = height;
			}
		}


        /// <summary>
        /// Compute destination viewport angle by given source size and angle of view
        /// </summary>
        public static void CalculateViewportAOV(Size srcSize, Size dstSize, double srcAovV, out double dstAovH, out double dstAovV)
        {
            // When the destination is relatively wider, the source horizontal angle is kept and
            // the vertical one derived. Otherwise the vertical angle is kept, so the narrower
            // dimension's angle is preserved.
            var srcAspect = (double)srcSize.Width / srcSize.Height;
            var dstAspect = (double)dstSize.Width / dstSize.Height;

            var aov = AngleOfViewHelper.FromVertical(srcAovV, srcAspect);
            var aovDst = srcAspect < dstAspect ?
                AngleOfViewHelper.FromHorizontal(aov.Horizontal, dstAspect) :
                AngleOfViewHelper.FromVertical(aov.Vertical, dstAspect);
            
            dstAovH = aovDst.Horizontal;
            dstAovV = aovDst.Vertical;
        }

        public void DisableDepthOfField()
        {
            FocusDistance = 0;
        }

        /// <summary>
        /// Pairs horizontal and vertical angles for one aspect ratio. Each factory derives the
        /// other angle through the tangent relation, and the operators scale both angles alike.
        /// </summary>
        private class AngleOfViewHelper
        {
            public double Horizontal { get; private set; }
            public double Vertical { get; private set; }
            
            private AngleOfViewHelper(double horizontalAov, double verticalAov)
            {
                Horizontal = horizontalAov;
                Vertical = verticalAov;
            }

            public static AngleOfViewHelper FromHorizontal(double horizontalAOV, double aspect)
            {
                return new AngleOfViewHelper(horizontalAOV, 2 * Math.Atan(Math.Tan(horizontalAOV / 2) / aspect));
            }

            public static AngleOfViewHelper FromVertical(double verticalAOV, double aspect)
            {
                return new AngleOfViewHelper(2 * Math.Atan(Math.Tan(verticalAOV / 2) * aspect), verticalAOV);
            }

            public static AngleOfViewHelper operator *(AngleOfViewHelper angleOfView, double a)
            {
                return new AngleOfViewHelper(angleOfView.Horizontal * a, angleOfView.Vertical * a);
            }

            public static AngleOfViewHelper operator /(AngleOfViewHelper angleOfView, double a)
            {
                return angleOfView * (1 / a);
            }
        }
	}
}
