/*
 * A constructive aperture for a sanitary object, whose element list holds one fixed and one
 * animated element, both built with ObjectID. Connection points are the base points of
 * transformable animated elements, moved into 3D by the aperture's bounding minimum. Serialization
 * stores ObjectID and the internal aperture type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Schema;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Sanitary
{
	[Serializable]
	public sealed class SaniAperture : ConstructiveAperture, IDoor
	{
		public uint ObjectID { get; private set; }
		private readonly ApertureTypes m_internalType;

		public SaniAperture(double width, double height, OpeningType openingType, double depth)
			: base(openingType, width, height, depth)
		{
		}

		public override ApertureTypes Type
		{
			get { return m_internalType; }
		}


		/// <summary>
		/// Clears the list and adds exactly two top-level elements with no parent element, then
		/// reports success.
		/// </summary>
		protected override bool InitializeElements()
		{
			Elements.Clear();
            SanitaryObjectElement fixedElement = new SanitaryObjectElement(this, null, ObjectID);
			SaniObjectAnimatedElement animatedElement = new SaniObjectAnimatedElement(this, null, ObjectID);

			Elements.Add(fixedElement);
			Elements.Add(animatedElement);

			return true;
		}

		protected override IEnumerable<TransformableGeometry> GetTransformableParts()
		{
			throw new NotImplementedException();
		}
		
		protected override Point3DCollection GetConnectionPoints()
		{
			
			// Filters on IsTransformable first, then keeps only animated elements and takes their
			// base points.
			var pArray =Elements.Where(element => element.IsTransformable).OfType<SaniObjectAnimatedElement>().Select(element => element.BasePoint);
			Point3DCollection list = new Point3DCollection();
			list.AddRange(pArray);

			Point3DCollection transformedSet = new Point3DCollection();
			// Shifts each point by the 3D position of the shape's minimum corner on BasePlane; if
			// that corner maps to (100, 0, 0), a base point of (10, 20, 0) becomes (110, 20, 0).
			Vector3D minPoint = BasePlane.TransformTo3D(Shape.GetBounds().Min).GetVector();
			transformedSet.AddRange(list.Select(point => point + minPoint));

			return transformedSet;
		}

        public SaniAperture(SerializationInfo info, StreamingContext context): base(info, context)
        {
            ObjectID = info.GetUInt32("ObjectID");
            m_internalType = (ApertureTypes)info.GetValue("m_internalType", typeof(ApertureTypes));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ObjectID", ObjectID);
            info.AddValue("m_internalType", m_internalType);
        }

        /// <summary>
        /// Copies nothing beyond the base class, so ObjectID and the internal type keep their
        /// defaults.
        /// </summary>
        public SaniAperture(SaniAperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict): base(s, mapDict)
        {
        }


        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            throw new NotImplementedException();
        }
	}
}
