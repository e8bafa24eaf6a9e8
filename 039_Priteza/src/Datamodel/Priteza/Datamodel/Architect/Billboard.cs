/*
 * Builds and holds a billboard room object: a flat textured quad standing on the floor, wrapped
 * with a material in a MaterialObejct3D. The factory overloads all lead to the four-argument
 * CreateNewBillboard, which sets up the material, calls CreateBillBoardGeometry and passes the
 * result to the private constructor. CalculateSizeFromTextureImage gives a width and height that
 * keep an image's aspect ratio. The stored rotation axis backs both BillboardLockType and
 * RotationAxis, and it is kept through serialization and deep cloning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect
{

	/// <summary>
	/// Class that represents a billboard in salesprocess
	/// </summary>
	[Serializable]
	public class Billboard : RoomObject
	{
		public const double DEFAULT_WIDTH = 1000; //100cm
		public const double DEFAULT_HEIGHT = 1000; //100cm
		public const double DEFAULT_THICKNESS = 50; //5cm

		public static Billboard CreateNewBillBoard(double width, double height, double thickness)
		{
			return Billboard.CreateNewBillboard(width, height, thickness, new Material());
		}

		public static Billboard CreateNewBillboard(Material material)
		{
			return Billboard.CreateNewBillboard(DEFAULT_WIDTH, DEFAULT_HEIGHT, DEFAULT_THICKNESS, material);
		}

		public static Billboard CreateNewBillboard(double width, double height, double thickness, Material material)
		{
			// Every overload changes the material before use: specular and reflectivity are set to
			// zero and shadow casting is turned off.
			material.SpecularMultiplier = 0;
			material.Reflectivity = 0;
			material.CastShadows = false;
			var geometry = CreateBillBoardGeometry(width, height, thickness);
			return new Billboard(new MaterialObejct3D(material, geometry));
		}

		/// <summary>
		/// Sets the longer image side to DEFAULT_HEIGHT and scales the other side by the aspect
		/// ratio. For example, an 800x400 image gives width 1000 and height 500, and a 400x800
		/// image gives width 500 and height 1000.
		/// </summary>
		public static void CalculateSizeFromTextureImage(Image inputImage, out double billboardWidth, out double billboardHeight)
		{
			//scale down from image to mm-size of billboard
			if (inputImage.Height > inputImage.Width)
			{
				billboardHeight = DEFAULT_HEIGHT;
				billboardWidth = DEFAULT_HEIGHT * inputImage.Width / inputImage.Height;
			}
			else
			{
				// Square images take this branch and come out 1000 by 1000.
				billboardWidth = DEFAULT_HEIGHT;
				billboardHeight = DEFAULT_HEIGHT * inputImage.Height / inputImage.Width;
			}
		}

		public override bool CanModifyThickness => false;
		public override bool CanModifyAngle => false;

		/// <summary>
		/// Left empty, so the geometry keeps the origin built by CreateBillBoardGeometry: centred
		/// in x and standing on z = 0.
		/// </summary>
		protected override void InitialCenterGeometry(BoundingBox box)
		{

		}
		
		public BillboardLockType BillboardLockType
		{
			get
			{ 
				// Only the zero vector and the exact +Z unit vector are recognised; any other axis
				// is also reported as Unlocked.
				if(m_rotationAxis == new Vector3D(0,0,0))
				{
					return BillboardLockType.Unlocked;
				}
				else if (m_rotationAxis == new Vector3D(0, 0, 1))
				{
					return BillboardLockType.LockedAlongZAxis;
				}
				return BillboardLockType.Unlocked;
			}
			set
			{
				// Values other than the two handled cases leave the axis unchanged.
				switch (value)
				{
					case BillboardLockType.LockedAlongZAxis:
						m_rotationAxis = new Vector3D(0, 0, 1);
						break;
					case BillboardLockType.Unlocked:
						m_rotationAxis = new Vector3D(0, 0, 0);
						break;
				}
			}
		}

		/// <summary>
		/// Returns a transform with the billboard rotation angle, translated such that rotation x,z and translation x,z is the same.
		/// This transform can then be used to transform the geometry in 2d, without affecting the half thickness coordinate.
		/// </summary>
		public override AffineTransform GetMatrix2D()
		{
			// Applies a translation of minus half the width and minus half the thickness to the
			// base transform; for example, Width 1000 and Thickness 50 give (-500, -25).
			var retval = base.GetMatrix2D();
			retval.Translate(-Width / 2d, -Thickness / 2d);
			return retval;
		}

		public static Geometry3D CreateBillBoardGeometry(double width, double height, double thickness)
		{
			double halfWidth = width / 2, halfHeight = height / 2;
			var retVal = new IndexedFaceSet();
			// Before the final shift, the quad lies in the x-z plane at y = 0 and spans
			// -halfWidth..halfWidth in x and -halfHeight..halfHeight in z.
			retVal.Coords.Add(new Point3D(-halfWidth, 0, -halfHeight));
			retVal.Coords.Add(new Point3D(-halfWidth, 0, halfHeight));
			retVal.Coords.Add(new Point3D(halfWidth, 0, halfHeight));
			retVal.Coords.Add(new Point3D(halfWidth, 0, -halfHeight));
			retVal.Indexes.Add(0);
			retVal.Indexes.Add(1);
			retVal.Indexes.Add(3);
			retVal.Indexes.Add(3);
			retVal.Indexes.Add(1);
			retVal.Indexes.Add(2);
			// Texture v runs from 1 at the bottom edge to 0 at the top, so the image's top row
			// lands on the top edge of the quad.
			retVal.TexCoords.Add(new Point2DF(0, 1));
			retVal.TexCoords.Add(new Point2DF(0, 0));
			retVal.TexCoords.Add(new Point2DF(1, 0));
			retVal.TexCoords.Add(new Point2DF(1, 1));
			retVal.Normals.Add(new Vector3DF(0, 1, 0));
			retVal.Normals.Add(new Vector3DF(0, 1, 0));
			retVal.Normals.Add(new Vector3DF(0, 1, 0));
			retVal.Normals.Add(new Vector3DF(0, 1, 0));
			// A second triangle in the y-z plane at x = 0 reaches to y = -thickness and z =
			// thickness; it uses indexes 4 to 6 and texture coordinate (0,0).
			retVal.Coords.Add(new Point3D(0, 0, 0));
			retVal.Coords.Add(new Point3D(0, -thickness, 0));
			retVal.Coords.Add(new Point3D(0, 0, thickness));
			retVal.Indexes.Add(4);
			retVal.Indexes.Add(5);
			retVal.Indexes.Add(6);
			retVal.TexCoords.Add(new Point2DF(0, 0));
			retVal.TexCoords.Add(new Point2DF(0, 0));
			retVal.TexCoords.Add(new Point2DF(0, 0));
			retVal.Normals.Add(new Vector3DF(0, 1, 0));
			retVal.Normals.Add(new Vector3DF(0, 1, 0));
			retVal.Normals.Add(new Vector3DF(0, 1, 0));
			// Shifting by halfHeight in z moves the quad to span 0..height, so its bottom edge
			// sits at z = 0.
			retVal.ApplyTransform(Matrix4D.BuildTranslation(0,0,halfHeight));
			return retVal;
		}

		/// <summary>
		/// Allowed rotation axis when rotating the geometry.
		/// </summary>
		Vector3D m_rotationAxis { get; set; }
		public Vector3D RotationAxis => m_rotationAxis;

		private Billboard(Object3D object3D) : base(object3D, null)
		{
		}

		#region ISerializable-Implementation
		protected Billboard(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			var siex = new SerializationInfoEx(info);
			// Passes Vector3D.Zero as the default, which BillboardLockType reads as Unlocked.
			m_rotationAxis = siex.GetValue("m_rotationAxis", Vector3D.Zero);
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_rotationAxis", m_rotationAxis);
		}
		#endregion
		#region	DeepClone

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new Billboard(this, mapDict);
		}


		protected Billboard(Billboard srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			m_rotationAxis = srcObj.m_rotationAxis;
		}
		#endregion

		/// <summary>
		/// Gets the texture coordinates of the billboard geometry
		/// </summary>
		/// <returns></returns>
		public Point2DFCollection GetTextureCoordinates()
		{
			// Reads the first static geometry and returns null when it is not an IndexedFaceSet.
			// For geometry from CreateBillBoardGeometry, the collection holds seven entries: the
			// four quad corners followed by three (0,0) entries.
			IndexedFaceSet indexedFaceSet = StaticGeometry.GetGeometries()[0] as IndexedFaceSet;
			return indexedFaceSet != null ? indexedFaceSet.TexCoords : null;
		}
	}
}
