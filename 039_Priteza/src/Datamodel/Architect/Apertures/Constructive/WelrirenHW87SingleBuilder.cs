/*
 * Provides a concrete HW87 builder that keeps the inherited part sequence and adds two connection
 * points. It also provides a static catalogue of the materials used by the Welriren builders.
 * GetConnectionPoints derives its points from the aperture's centre plane and a shrunk copy of its
 * bounds. Each material is created on first access through Lazy and cached from then on. Every
 * later read therefore returns the same object, and a SetParameter call made in a factory applies
 * to all of its users.
 */
using System;
using System.Drawing;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
	/// <summary>
	/// Concrete HW87 builder whose element assembly is inherited unchanged. It overrides only the
	/// connection points and the serialisation members.
	/// </summary>
	[Serializable]
	class WelrirenHW87SingleBuilder : WelrirenHW87Builder 
	{
		public WelrirenHW87SingleBuilder()
		{
		}

		public override void UpdateElements()
		{
		}

		/// <summary>
		/// Get the 2 connection Points
		/// </summary>
		/// <returns>The first point is the top connection point, the second is the bottom connection point</returns>
		public override Point3DCollection GetConnectionPoints()
		{
			// Shifts the centre plane by 43 and shrinks the bounds by 34. Both points then share
			// the reduced MinX and differ only in Y, taking MinY and MaxY of the reduced
			// rectangle. The Shift result is not assigned, so the offset relies on Shift changing
			// the plane in place.
			Plane plane = Aperture.GetCenterPlane();
			Rectangle2D windowRectangle = Aperture.Shape.GetBounds().Clone();
			plane.Shift(43);
			windowRectangle = windowRectangle.Reduce(34);
			Point3D topPoint = plane.TransformTo3D(new Point2D(windowRectangle.MinX, windowRectangle.MinY));
			Point3D bottomPoint = plane.TransformTo3D(new Point2D(windowRectangle.MinX, windowRectangle.MaxY));
			return new Point3DCollection { topPoint, bottomPoint };
		}

		/// <summary>
		/// The private serialisation constructor leaves all restoring to the HW87 base.
		/// </summary>
		private WelrirenHW87SingleBuilder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
	
	/// <summary>
	/// Each material sits behind a Lazy created with only a factory. By default the factory runs at
	/// most once even under concurrent access, and an exception thrown by the factory is cached and
	/// rethrown on later reads.
	/// </summary>
	public static class WelrirenMaterials
	{
		/// <summary>
		/// Shared by both protective covers: a matte chrome material with its reflectivity set to
		/// 0.3.
		/// </summary>
		private static readonly Lazy<Material> m_protectiveCoverMaterial = new Lazy<Material>(() =>
		{
			var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.ChromeMatte);
			material.SetParameter("Reflectivity", 0.3f);
			return material;
		});

		public static Material ProtectiveCoverMaterial
		{
			get { return m_protectiveCoverMaterial.Value; }
		}

		private static readonly Lazy<Material> m_glass = new Lazy<Material>(() =>
		{
			return MaterialManager.GetAssociativeMaterial(MaterialAssociation.Glass);
		});

		public static Material Glass
		{
			get { return m_glass.Value; }
		}

		/// <summary>
		/// The BW80, BW87 and BW95_80 entries all request the plain Plastic association, but each
		/// through its own Lazy, so each property is cached separately.
		/// </summary>
		private static readonly Lazy<Material> m_bw80_InnerFrame = new Lazy<Material>(() =>
		{
			return MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plastic);
		});

		public static Material BW80_InnerFrame
		{
			get { return m_bw80_InnerFrame.Value; }
		}

		private static readonly Lazy<Material> m_bw80_OuterFrame = new Lazy<Material>(() =>
		{
			return MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plastic);
		});

		public static Material BW80_OuterFrame
		{
			get { return m_bw80_OuterFrame.Value; }
		}

		private static readonly Lazy<Material> m_bw87_InnerFrame = new Lazy<Material>(() =>
		{
			return MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plastic);
		});

		public static Material BW87_InnerFrame
		{
			get { return m_bw87_InnerFrame.Value; }
		}

		private static readonly Lazy<Material> m_bw87_OuterFrame = new Lazy<Material>(() =>
		{
			return MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plastic);
		});

		public static Material BW87_OuterFrame
		{
			get { return m_bw87_OuterFrame.Value; }
		}

		private static readonly Lazy<Material> m_BW95_80_InnerFrame = new Lazy<Material>(() =>
		{
			return MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plastic);
		});

		public static Material BW95_80_InnerFrame
		{
			get { return m_BW95_80_InnerFrame.Value; }
		}

		private static readonly Lazy<Material> m_BW95_80_OuterFrame = new Lazy<Material>(() =>
		{
			return MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plastic);
		});

		public static Material BW95_80_OuterFrame
		{
			get { return m_BW95_80_OuterFrame.Value; }
		}

		/// <summary>
		/// Each wood material switches its bump factor off after fetching the predefined material.
		/// </summary>
		private static readonly Lazy<Material> m_H80_InnerFrame = new Lazy<Material>(() =>
		{
			var material = MaterialManager.GetPredefinedMaterial("Yellow pine");
			material.SetParameter("BumpFactor", 0f);
			return material;
		});

		public static Material H80_InnerFrame
		{
			get { return m_H80_InnerFrame.Value; }
		}

		private static readonly Lazy<Material> m_H80_OuterFrame = new Lazy<Material>(() =>
		{
			var material = MaterialManager.GetPredefinedMaterial("Yellow pine");
			material.SetParameter("BumpFactor", 0f);
			return material;
		});

		public static Material H80_OuterFrame
		{
			get { return m_H80_OuterFrame.Value; }
		}

		private static readonly Lazy<Material> m_HA87_InnerFrame = new Lazy<Material>(() =>
		{
			var material = MaterialManager.GetPredefinedMaterial("White oak"); ;
			material.SetParameter("BumpFactor", 0f);
			return material;
		});

		public static Material HA87_InnerFrame
		{
			get { return m_HA87_InnerFrame.Value; }
		}

		private static readonly Lazy<Material> m_HA87_OuterFrame = new Lazy<Material>(() =>
		{
			// A steel material given an explicit opaque diffuse colour and a reflectivity of 0.7.
			var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Steel);
			material.SetParameter("Diffuse", Color.FromArgb(255, 138, 035, 050));
			material.SetParameter("Reflectivity", 0.7f);
			return material;
		});

		public static Material HA87_OuterFrame
		{
			get { return m_HA87_OuterFrame.Value; }
		}

		private static readonly Lazy<Material> m_HW87_InnerFrame = new Lazy<Material>(() =>
		{
			var material = MaterialManager.GetPredefinedMaterial("Yellow pine");
			material.SetParameter("BumpFactor", 0f);
			return material;
		});

		public static Material HW87_InnerFrame
		{
			get { return m_HW87_InnerFrame.Value; }
		}

		/// <summary>
		/// Starts from the predefined wood, turns bump off, sets reflectivity to 0.7 and overwrites
		/// the Description parameter with "Steel".
		/// </summary>
		private static readonly Lazy<Material> m_HW87_OuterFrame = new Lazy<Material>(() =>
		{
			var material = MaterialManager.GetPredefinedMaterial("White oak");
			material.SetParameter("BumpFactor", 0f);
			material.SetParameter("Reflectivity", 0.7f);
			material.SetParameter("Description", "Steel");
			return material;
		});

		public static Material HW87_OuterFrame
		{
			get { return m_HW87_OuterFrame.Value; }
		}

	}
}
