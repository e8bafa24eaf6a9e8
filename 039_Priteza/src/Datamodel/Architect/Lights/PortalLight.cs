/*
 * Models a light placed in an aperture and takes its size, plane and ground shape from that
 * aperture. The constructor and Update put the connector 300 units behind the center of the
 * aperture's bounds, against the plane normal. They also set the radius to the largest of width,
 * height and 2000. Non-door apertures receive a Daylight LightSettings entry; doors get none, and
 * deserialization removes any Daylight or null entries from doors. Deep cloning clones the
 * aperture and forces the source's plane and shape onto the copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
	[Serializable]
	public sealed class PortalLight : Light
	{
		private const double PORTAL_LIGHT_SHIFT = 300;
		private Aperture m_aperture;
		private Color m_transparencyColor;
		private double m_transparencyIntensity = 1;

		public PortalLight(Aperture aperture, Document.Document document)
		{
			if (aperture == null)
			{
				throw new ArgumentNullException("aperture");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			// Must be assigned first, because BasePlane and GetOriginalShape read the aperture.
			Aperture = aperture;

			Connector.Location = BasePlane == null ? Point3D.Zero : BasePlane.TransformTo3D(GetOriginalShape().GetBounds().Center) - BasePlane.Normal * PORTAL_LIGHT_SHIFT;


			SetPortalLightDefaultValues();


			// For example, a 1500 by 1200 window gives 2000, and a 900 by 2400 door gives 2400.
			Radius = Math.Max(Math.Max(Aperture.Width, Aperture.Height), 2000);

			if (!(aperture is IDoor))
			{
				Shadow = false;
				// Added after color, radius, shadow and intensity are set, because the
				// LightSettings constructor copies them. GetLightMode returns null if the document
				// has no Daylight mode.
				LightSettings.Add(new LightSettings(LightingMode.GetLightMode(document, LightingModeTypes.Daylight), this));
			}
			else
			{
				Shadow = false;
			}
		}

		private void SetPortalLightDefaultValues()
		{
			// DefaultIntensity is expressed in incandescent watts and is stored as lumens.
			IntensityLumen = ConvertToLumenFromIncandescentLightBulbWatts(DefaultIntensity);

			TransparencyColor = DefaultTransparencyColor;
			TransparencyIntensity = DefaultTransparencyIntensity;
		}

		#region Public Properties

		public Aperture Aperture
		{
			get { return m_aperture; }
			private set
			{
				m_aperture = value;
			}
		}

		public Point3D BasePoint
		{
			get
			{
				var rec = GetOriginalShape().GetBounds();
				return BasePlane.TransformTo3D(new Point2D(rec.X, rec.Y));
			}
		}

		public Plane BasePlane
		{
			get
			{
				return Aperture.BasePlane;
			}
		}

		/// <summary>
		/// Reads always come from the aperture; a value that is set only reaches the base property.
		/// Height and Thickness behave the same way.
		/// </summary>
		public override double Width
		{
			get { return Aperture.Width; }
			set
			{
				base.Width = value;
			}
		}

		public override double Height
		{
			get { return Aperture.Height; }
			set
			{
				base.Height = value;
			}
		}

		public override double Thickness
		{
			get { return Aperture.Thickness; }
			set
			{
				base.Thickness = value;
			}
		}

		public override bool EnabledEditRadius
		{
			get { return false; }
		}

		public override bool EnabledEditLocation
		{
			get { return false; }
		}

		public override bool EnabledSetIesMap
		{
			get
			{
				return false;
			}
		}

		public double Shift
		{
			get
			{
				return 40;
			}
		}

		/// <summary> Интенсивность по умолчанию </summary>
		public static double DefaultIntensity
		{
			get
			{
				return 20;
			}
		}

		internal double DefaultTransparencyIntensity
		{
			get
			{
				return 60;
			}
		}

		internal Color DefaultTransparencyColor
		{
			get
			{
				return Color.White;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Re-derives location and radius from the aperture after the base update, so changes to
		/// the aperture, or a SetAperture call, take effect here.
		/// </summary>
		public override void Update()
		{
			base.Update();
			Connector.Location = Aperture.BasePlane.TransformTo3D(GetOriginalShape().GetBounds().Center) - BasePlane.Normal * PORTAL_LIGHT_SHIFT;

			Radius = Math.Max(Math.Max(Width, Height), 2000);
		}

		/// <summary>
		/// Plan footprint: a Width by Thickness rectangle centered on the origin.
		/// </summary>
		public override Area GetShape()
		{

			return new Area(
				new Rectangle2D(-Width / 2, -Thickness / 2, Width, Thickness));
		}

		/// <summary>
		/// Prefers the back half's shape when one exists. Returns a clone, so callers may translate
		/// it without moving the aperture's geometry.
		/// </summary>
		private Area GetOriginalShape()
		{
			if (Aperture.BackHalf == null)
			{
				return Aperture.Shape.Clone();
			}

			return Aperture.BackHalf.Shape.Clone();
		}

		public override Area ShapeOnFace
		{
			get
			{
				Area area = GetOriginalShape();
				var rec = area.GetBounds();
				// Moves the bounds' minimum corner to (-Width/2, -Height/2). For example, bounds
				// starting at (1000,0) with width 800 and height 1200 move to start at
				// (-400,-600), which centers the shape when its bounds match the aperture size.
				area.Translate(-rec.MinX-Width/2, -rec.MinY-Height/2);
				return area;
			}
		}

		public Color TransparencyColor
		{
			get { return m_transparencyColor; }
			set { m_transparencyColor = value; }
		}

		public double TransparencyIntensity
		{
			get { return m_transparencyIntensity; }
			set { m_transparencyIntensity = value; }
		}

		public override Area GetShapeOnGround()
		{
			return Aperture.ShapeOnGround;
		}

		public override Area GetLightingShapeOnGround()
		{
			return GetShapeOnGround();
		}

		/// <summary>
		/// Translates to BasePoint and rotates about Z by the owning wall's GlobalAngle, converted
		/// from degrees to radians. A roof bevel also rotates about X by its Angle, passed
		/// unconverted. Owners of any other type leave the new Matrix4D unchanged.
		/// </summary>
		public Matrix4D GetMatrix()
		{
			Matrix4D m = new Matrix4D();
			if (Aperture.Owner is Wall)
			{
				Wall wall = (Wall)Aperture.Owner;
				m *= Matrix4D.BuildTranslation(BasePoint.X, BasePoint.Y, BasePoint.Z);
				m *= Matrix4D.BuildRotationZ(wall.GlobalAngle*Math.PI/180);
			}
			else if (Aperture.Owner is RoofBevel)
			{
				RoofBevel bevel = (RoofBevel)Aperture.Owner;
				Wall wall = bevel.Wall;
				m *= Matrix4D.BuildTranslation(BasePoint.X, BasePoint.Y, BasePoint.Z);
				m *= Matrix4D.BuildRotationZ(wall.GlobalAngle * Math.PI / 180);
				m *= Matrix4D.BuildRotationX(bevel.Angle);
			}
			else if (Aperture.Owner is RoofDormers.RoofDormer)
			{
				Wall wall = ((RoofDormers.RoofDormer)Aperture.Owner).RoofBevel.Wall;
				m *= Matrix4D.BuildTranslation(BasePoint.X, BasePoint.Y, BasePoint.Z);
				m *= Matrix4D.BuildRotationZ(wall.GlobalAngle * Math.PI / 180);
			}
			return m;
		}

		#endregion

		#region Serialization and Deserialization

		/// <inheritdoc />
		private PortalLight(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			SerializationInfoEx sie = new SerializationInfoEx(info);
			m_aperture = (Aperture)info.GetValue("m_aperture", typeof(Aperture));
			m_transparencyColor = sie.GetValue("m_transparencyColor", new Color());
			m_transparencyIntensity = sie.GetValue("m_transparencyIntensity", DefaultTransparencyIntensity);

			// Doors carry no Daylight settings, matching the constructor. The loop runs backwards
			// so RemoveAt does not shift entries that have not been visited yet.
			if (m_aperture is IDoor)
			{
				for (int i = LightSettings.Count - 1; i >= 0; i--)
				{
					if (LightSettings[i] == null || LightSettings[i].LightingMode.Type == LightingModeTypes.Daylight)
					{
						LightSettings.RemoveAt(i);
					}
				}
			}
		}

		#region ISerializable Members

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_aperture", m_aperture);
			info.AddValue("m_transparencyColor", m_transparencyColor);
			info.AddValue("m_transparencyIntensity", m_transparencyIntensity);

		}

		#endregion
		#endregion

		#region DeepClone

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new PortalLight(this, mapDict);
		}

		private PortalLight(PortalLight s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			// The cloned aperture then receives clones of the source's base plane and shape
			// through SetForcedParams; a null plane is passed on as null.
			m_aperture = (Aperture)s.m_aperture.DeepClone(mapDict);
			m_transparencyColor = s.m_transparencyColor;
			m_transparencyIntensity = s.m_transparencyIntensity;
			if (s.m_aperture.BasePlane != null)
			{
				m_aperture.SetForcedParams(s.m_aperture.BasePlane.Clone(), s.m_aperture.Shape.Clone());
			}
			else
			{
				m_aperture.SetForcedParams(null, s.m_aperture.Shape.Clone());
			}
		}

		#endregion

		/// <summary>
		/// Replaces the aperture without moving the connector or changing the radius; those follow
		/// on the next Update.
		/// </summary>
		public void SetAperture(Aperture aperture)
		{
			if (aperture == null)
			{
				throw new ArgumentNullException("aperture");
			}
			m_aperture = aperture;
		}
	}
}
