/*
 * Mouse handling for the navigation view, editing the global camera. A left press near the camera
 * location starts a drag, which a 100 ms timer carries out through MoveTo. A left press inside the
 * drawn view cone starts rotation, and a left press elsewhere moves the camera to that point at
 * once. The right button turns the camera to face the cursor. Each change is pushed to the rest of
 * the application by invalidating the camera through Updator. State flows from OnStartOperation
 * (flags, _keepLocation, startmousepoint) through OnMouseMove and the timer to OnEndOperation,
 * which clears it.
 */
using System;

namespace Priteza.MiroTo.NavigationViews
{
    [Priteza.DralaVan.XmlSerializeType("Navigation3DTool", Priteza.DralaVan.SerializeApp.SynoTo)]
	internal class Navigation3DTool : Priteza.Framework.UI.Tools.Tool
	{

		// ----------- Constructors -----------

		internal Navigation3DTool(Priteza.Framework.UI.Tools.ToolManager toolManager)
			: base(toolManager)
		{
			Cursor = System.Windows.Forms.Cursors.Arrow;
			// The timer stays disabled until a drag on the camera location begins. Its ticks call
			// MoveTo even when the mouse is not moving.
			_eventTimer = new System.Windows.Forms.Timer();
			_eventTimer.Interval = 100;
			_eventTimer.Tick += new System.EventHandler(eventTimer_Tick);
			_eventTimer.Enabled = false;
			_locationNew = new Geom2D.Point2D(0, 0);
			// The plain cursors show hover state. The versions ending in an underscore show an
			// active rotate or translate.
			_cursorRotate = Priteza.Framework.Get.SkinManager.GetCursorById("Hand_Rotate.cur");
			_cursorRotated = Priteza.Framework.Get.SkinManager.GetCursorById("Hand_Rotate_.cur");
			_cursorTranslate = Priteza.Framework.Get.SkinManager.GetCursorById("Hand_Translate.cur");
			_cursorTranslated = Priteza.Framework.Get.SkinManager.GetCursorById("Hand_Translate_.cur");
		}

		private System.Windows.Forms.Cursor _cursorRotate;
		private System.Windows.Forms.Cursor _cursorRotated;
		private System.Windows.Forms.Cursor _cursorTranslate;
		private System.Windows.Forms.Cursor _cursorTranslated;
		private Geom2D.Point2D _locationNew;

		protected override void OnActivate()
		{
			base.OnActivate ();
		}

		// --------- Overriden methods --------------------------------

		public Geom2D.Point2D LocationNew
		{
			get { return _locationNew; }
			set { _locationNew = value; }
		}

		private bool IsLocationCursor
		{
			// Squared distance between the cursor and the camera XY, multiplied by the squared
			// view scale. The threshold of 100 therefore means within 10 scaled units of the
			// camera. Returns false when there is no camera.
			get
			{
				if (Priteza.Framework.Get.Camera == null)
					return false;

				Geom2D.Point2D location = new Geom2D.Point2D(Priteza.Framework.Get.Camera.Location.X, Priteza.Framework.Get.Camera.Location.Y);
				double distance = location.DistanceSqr(ToolEventArgs.CursorPosition);
				distance *= View.GetScale() * View.GetScale();

				return distance < 100.0;
			}
		}

		private bool ContainingCursor(Geom2D.Point2D p)
		{
			// Returns false until the graphic has drawn the cone at least once.
			if (((Navigation3DView)View).CameraProjection == null)
				return false;
			return ((Navigation3DView)View).CameraProjection.Contains(p);
		}

		protected override bool OnMouseMove()
		{
			bool refreshView = base.OnMouseMove ();
			// With no left or right button held, only the hover cursor is updated.
			if (ToolEventArgs.MouseButton != System.Windows.Forms.MouseButtons.Left &&
				ToolEventArgs.MouseButton != System.Windows.Forms.MouseButtons.Right)
			{
				if (IsLocationCursor)
					View.Cursor = _cursorTranslate;
				else if(ContainingCursor(ToolEventArgs.CursorPosition))
					View.Cursor = _cursorRotate;
				else
					View.Cursor = System.Windows.Forms.Cursors.Default;
			}

			if (ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Left)
			{
				// A left drag first tries to move the camera. Rotation runs only if no move
				// happened and a rotation was started inside the cone.
				refreshView |= MoveTo();
				if (!refreshView && AllowCameraRotate)
					refreshView |= Rotate(false);
			}
			else if (ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Right)
			{
				View.Cursor = _cursorRotated;
				// Right-button moves always set the pan absolutely to face the cursor.
				Rotate(true);
				refreshView = true;
			}
			return refreshView;
		}

		protected override void OnStartOperation()
		{
			base.OnStartOperation ();
			// NaN marks "no click candidate", so OnEndOperation does a click-to-locate only for
			// the translate and rotate starts that set it.
			startmousepoint = Geom2D.Point2D.NaN;
			if (ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Left)
			{
				if (IsLocationCursor)
				{
					View.Cursor = _cursorTranslated;
					EnableTimerMovement(true);
					AllowCameraMove = true;
					// The drag anchor starts at the current camera XY. MoveTo then eases the
					// camera from there toward the cursor.
					_keepLocation.X = Priteza.Framework.Get.Camera.Location.X;
					_keepLocation.Y = Priteza.Framework.Get.Camera.Location.Y;
					startmousepoint = ToolEventArgs.CursorPosition;
				}
				else if (ContainingCursor(ToolEventArgs.CursorPosition))
				{
					// Start rotating the camera.
					View.Cursor = _cursorRotated;
					AllowCameraRotate = true;
					startmousepoint = ToolEventArgs.CursorPosition;
				}
				else
				{
					// Reposition the camera location.
					Geom2D.Point2D p = ToolEventArgs.CursorPosition;
					// A press outside both the camera and the cone moves the camera at once, and
					// startmousepoint stays NaN.
					LocateCamera(p);
				}
			}
			else if (ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Right)
			{
				Rotate(true);
			}
		}

        // --------- Private Methods ---------

		//Rotate the camera according to navigation mouse movement. First parametar indicate if is it first or subsequent movement of mouse.
		private bool Rotate(bool first)
		{
			// Both cursor and camera go through the same transform, so the vector between them is
			// in one coordinate space.
			Geom2D.Point2D cursorPosition = View.TransformCursorPosition((int)ToolEventArgs.CursorPosition.X,
				(int)ToolEventArgs.CursorPosition.Y);

			Geom2D.Point2D cameraPosition = View.TransformCursorPosition((int)Priteza.Framework.Get.Camera.Location.X,
				(int)Priteza.Framework.Get.Camera.Location.Y);

			Geom2D.Vector2D vectorCursor = new Geom2D.Vector2D(cameraPosition, cursorPosition);
			vectorCursor.Normalize();
			Geom2D.Vector2D vectorCamera = new Geom2D.Vector2D(0, -1);
			// The angle is measured from the straight-up screen direction (0,-1).
			double angle = vectorCursor.GetAngle(vectorCamera);

			if (first)
			{
				// The first call sets the pan directly to the cursor angle.
				Priteza.Framework.Get.Camera.Pan = angle;
			}
			else
			{
				Geom2D.Point2D cursorPositionPrevious = View.TransformCursorPosition((int)ToolEventArgs.PrevCursorPosition.X,
					(int)ToolEventArgs.PrevCursorPosition.Y);
				Geom2D.Vector2D cursorVectorPrevious = new Geom2D.Vector2D(cameraPosition, cursorPositionPrevious);
				cursorVectorPrevious.Normalize();
				// Later calls add only the change in cursor angle since the previous mouse
				// position. For example, a previous angle of 0.3 and a current angle of 0.5 add
				// 0.2 to the pan. This keeps the grab offset from the start of the drag.
				Priteza.Framework.Get.Camera.Pan += angle - cursorVectorPrevious.GetAngle(vectorCamera);
			}
			//Update camera
			Priteza.Datamodel.Document.Updator.Invalidate(Priteza.Framework.Get.Camera);
			return true;
		}

		private bool MoveTo()
		{
			// Runs only while a location drag is active. OnEndOperation clears the flag and stops
			// the timer.
			if (!AllowCameraMove)
				return false;
			System.Drawing.Point mousepoint = new System.Drawing.Point();
			// Reads the live screen mouse position rather than the event arguments, so timer ticks
			// see the current cursor.
			mousepoint = View.PointToClient(System.Windows.Forms.Control.MousePosition);
			//Make a local copy of the mouse point
			Mouse2Location = new Geom2D.Point2D(mousepoint.X, mousepoint.Y);

			// Clone the point so that we don't overwrite the original mouse point.
			Geom2D.Point2D pLoc = new Geom2D.Point2D(Mouse2Location);
			pLoc = View.TransformCursorPosition((int)pLoc.X, (int)pLoc.Y);

			// An anchor of exactly (0,0) counts as unset and is replaced by the current point.
			if (_keepLocation.X == 0 && _keepLocation.Y == 0)
				_keepLocation = pLoc;


			double distanceFromPoint = GetDistanceFromPoint(pLoc);
			// Beyond 60000 from the level's nearest corner, the camera is put back at the last
			// accepted location instead of following the cursor.
			if (distanceFromPoint > _distanceCameraMirrorMax)
			{
                Priteza.Framework.Get.Camera.Location = oldLocation;
				Priteza.Datamodel.Document.Updator.Invalidate(Priteza.Framework.Get.Camera);
				return true;
			}

			// Calculate the scale.
			Geom2D.Shapes.Rectangle2D area = Priteza.Framework.Get.CurLevel.BoundingRectangle;
			if (area == null)
				return false;
			// A damping factor grows with distance from the level and is never below 1. For
			// example, distance 2000 with level height 5000 gives 2, so the camera covers half the
			// cursor offset per step.
			double scale = (5.0 * distanceFromPoint) / area.Height;
			if (scale < 1.0)
				scale = 1.0;

			// Calculate the offset according to newPoint and startPoint.
			double newLocationX = (pLoc.X - _keepLocation.X);
			double newLocationY = (pLoc.Y - _keepLocation.Y);

			// Calculate the new location of the camera.
			Geom2D.Point2D p = new Geom2D.Point2D(_keepLocation.X + (newLocationX / scale),
				_keepLocation.Y + (newLocationY / scale));
			_locationNew = p;
			_keepLocation = p;
			View.FitToAll ();

			// The current Z is kept, so only X and Y follow the mouse.
			Priteza.Framework.Get.Camera.Location = new Geom3D.Point3D(p.X, p.Y, Priteza.Framework.Get.Camera.Location.Z);
			// Records the accepted location, both for the out-of-range restore above and for
			// Change.
			oldLocation = Priteza.Framework.Get.Camera.Location;
			//Update camera
			Priteza.Datamodel.Document.Updator.Invalidate(Priteza.Framework.Get.Camera);

			// Update this view panel.
			return true;
		}

		protected override void OnEndOperation()
		{
			base.OnEndOperation();

			if (!Geom2D.Point2D.IsNaN(startmousepoint))
			{
				Geom2D.Point2D endpoint = ToolEventArgs.CursorPosition;
				double length = endpoint.Distance(startmousepoint);
				// Check if we have actually only clicked the mouse instead of dragging it across the screen.
				if (length < 10)
					LocateCamera(endpoint);
			}

			// Always stops the timer and clears both drag modes, whatever operation was running.
			View.Cursor = System.Windows.Forms.Cursors.Default;
			EnableTimerMovement(false);
			AllowCameraMove = false;
			AllowCameraRotate = false;
		}

		// --------- Private Properties ---------

		/// <summary>
		/// Puts the camera at the point of the plan, keeping its height (a click without drag).
		/// </summary>
		private void LocateCamera(Geom2D.Point2D p)
		{
			// Sets the camera XY to p and keeps its Z. Records the result as oldLocation and
			// invalidates the camera.
			if (Priteza.Framework.Get.Camera == null)
				return;
			Priteza.Framework.Get.Camera.Location = new Geom3D.Point3D(p.X, p.Y, Priteza.Framework.Get.Camera.Location.Z);
			oldLocation = Priteza.Framework.Get.Camera.Location;
			Priteza.Datamodel.Document.Updator.Invalidate(Priteza.Framework.Get.Camera);
		}

		private bool AllowCameraMove { get; set; }
		private bool AllowCameraRotate { get; set; }

		// --------- Public Methods ---------

		public void EnableTimerMovement(bool value)
		{
			_eventTimer.Enabled = value;
		}


		private void eventTimer_Tick(object sender, System.EventArgs e)
		{
			MoveTo();
		}

		/// <summary>
		/// Compares the camera location with the last recorded one. If it differs, LocationNew
		/// follows the camera XY. The current location is then copied as the new reference.
		/// </summary>
		public void Change()
		{
			if (Priteza.Framework.Get.Camera == null)
				return;
			//Activates x/y button if we change location.
			if (oldLocation != Priteza.Framework.Get.Camera.Location)
				_locationNew = new Geom2D.Point2D(Priteza.Framework.Get.Camera.Location.X, Priteza.Framework.Get.Camera.Location.Y);
			// Set oldLocation to current location.
			oldLocation = new Geom3D.Point3D(Priteza.Framework.Get.Camera.Location);
		}

		/// <summary>
		/// Returns the distance to the nearest of the four level bounding-box corners. It is not
		/// zero inside the box. Returns 0 when there is no level or no bounding box.
		/// </summary>
		private double GetDistanceFromPoint(Geom2D.Point2D P)
		{
            if (Priteza.Framework.Get.CurLevel != null)
            {
                Geom2D.Shapes.Rectangle2D PBox = Priteza.Framework.Get.CurLevel.BoundingRectangle;
                if (PBox == null)
                    return 0;
                double distance1 = P.Distance(new Geom2D.Point2D(PBox.MinX, PBox.MinY));
                double distance2 = P.Distance(new Geom2D.Point2D(PBox.MinX, PBox.MaxY));
                double distance3 = P.Distance(new Geom2D.Point2D(PBox.MaxX, PBox.MaxY));
                double distance4 = P.Distance(new Geom2D.Point2D(PBox.MaxX, PBox.MinY));
                double minOfALL = Math.Min(Math.Min(distance1, distance2), Math.Min(distance3, distance4));
                return minOfALL;
            }

            return 0;
		}

		public override bool AllowRightMouseButton
		{	//I need to rotate camera, use right button instead of middle, becouse of touchpad.
			get { return true; }
		}


		/// <summary>
		/// The limit in plan units beyond which MoveTo refuses to move the camera.
		/// </summary>
		private double _distanceCameraMirrorMax = 60000.0;
		private Geom2D.Point2D Mouse2Location = new Geom2D.Point2D(0, 0);
		protected Geom3D.Point3D oldLocation;
		private System.Windows.Forms.Timer _eventTimer;
		private Geom2D.Point2D _keepLocation = new Geom2D.Point2D(0, 0);
		private Geom2D.Point2D _startmousepoint = new Geom2D.Point2D(0, 0);

		private Geom2D.Point2D startmousepoint
		{
			get { return _startmousepoint; }
			set { _startmousepoint = value; }
		}
	}
}
