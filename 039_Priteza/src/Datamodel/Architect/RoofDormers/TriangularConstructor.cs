/*
 * Defines a triangular dormer profile with a triangular window as the default aperture. As a
 * SingleLevelConstructor, it takes its aperture space from the scaled shape's bounds. It adds no
 * state, so serialization and deep cloning only pass through to the base.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Priteza.Datamodel.Architect.RoofDormers
{
	[Serializable]
	public class TriangularConstructor : SingleLevelConstructor
	{
		// ------------------------
		public TriangularConstructor()
			: base()
		{
		}

		// ------------------------
		public override Area GetShape()
		{
			// The fixed triangle is 1000 wide and 500 high: its base runs from (0,0) to (1000,0)
			// and its apex sits at (500,500).
			var height = 500.0;
			var width = 1000.0;

			var path = new GeneralPath();
			path.MoveTo(0, 0);
		    path.LineTo(width/2, height);
            path.LineTo(width, 0);
			path.ClosePath();

			var shape = new Area(path);
			return shape;
		}

        public override ApertureTypes DefaultApertureType
        {
            get
            {
                return ApertureTypes.TriangularWindow;
            }
        }

        // ------------------------
		public override void UpdateRoofDormer()
		{
			// Adds nothing to the base hook.
			base.UpdateRoofDormer();
		}

		#region serialization
		// ------------------------
		protected TriangularConstructor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// ------------------------
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			
		}
		#endregion

		#region deep cloneable
		// ------------------------
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// Creates a TriangularConstructor, so clones keep the triangular profile.
			return new TriangularConstructor(this, mapDict);
		}

		// ------------------------
		protected TriangularConstructor(TriangularConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			
		}
		#endregion
	}
}
