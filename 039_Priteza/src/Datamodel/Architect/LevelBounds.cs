/*
 * Holds the shared state of a level's bounding surface: a plane surface whose base point height
 * gives the mounting height, a width that starts at 150, and a white material created on demand
 * with preset lighting parameters. The owning Level is the parent passed to the base class, and
 * subclasses set the surface type. Serialization and deep cloning carry the surface, width and
 * material through the constructors below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Datamodel;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect {
	[Serializable]
	public abstract class LevelBounds : AbstractChild {
		/// <summary>
		/// Starts with an undefined type; LevelCeil and LevelFloor set Ceil or Floor in their
		/// constructors.
		/// </summary>
		private readonly PlaneSurface m_planeSurface = new PlaneSurface(SurfaceType.Undefined);
		private double m_width = 150.0;
		private Material m_material;

		protected LevelBounds(Level level)
			: base(level) {
		}

		public Level Level {
			get {
				return (Level)Parent;
			}
		}

		public PlaneSurface PlaneSurface {
			get {
				return m_planeSurface;
			}
		}

		/// <summary>
		/// Read from the plane's base point each time, so moving the plane changes the mounting
		/// height with no separate update.
		/// </summary>
		public double MountingHeight {
			get {
				return m_planeSurface.Plane.BasePoint.Z;
			}
		}

		public double Width {
			get {
				return m_width;
			}
			set {
				m_width = value;
			}
		}

		public Material Material {
			get {
				// Built on first read and then kept, so the same instance is returned on later
				// reads.
				if (m_material == null) {
					m_material = GetDefaultMaterial();
				}
				return m_material;
			}
		}

		private Material GetDefaultMaterial() {
			Material material = new Material(System.Drawing.Color.White);

			material.SetParameter( "Ambient", 0.6f );
			material.SetParameter( "Glossiness", 0.2f );
			material.SetParameter( "Reflectivity", 0.0f );
			material.SetParameter( "CastShadowOverride", "NotCast" );
			material.SetParameter( "CastShadowOverride", "NotOverride" );
			return material;
		}
		protected LevelBounds( SerializationInfo info, StreamingContext context ) : base( info, context ) {
			m_planeSurface = (PlaneSurface) info.GetValue( "m_planeSurface", typeof( PlaneSurface ) );
			m_width = info.GetDouble( "m_width" );
			SerializationInfoEx infoEx = new SerializationInfoEx( info );
			// A fresh default material is passed as the fallback value for this entry, because
			// GetObjectData stores m_material as it is and writes null if Material was never read.
			m_material = infoEx.GetValue( "m_material", GetDefaultMaterial() );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );
			info.AddValue( "m_planeSurface", m_planeSurface );
			info.AddValue( "m_width", m_width );
			info.AddValue( "m_material", m_material );
		}
		protected LevelBounds( LevelBounds s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
			: base( s, mapDict ) {
			m_planeSurface = s.m_planeSurface != null ? (PlaneSurface) s.m_planeSurface.DeepClone( mapDict ) : null;
			m_width = s.m_width;
			// The material reference is shared with the source rather than cloned, unlike the
			// plane surface.
			m_material = s.m_material;
		}
	}
}
