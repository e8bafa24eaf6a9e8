/*
 * Defines a five-sided dormer profile with vertical sides up to 70% of the height and a peak at
 * mid-width, and a standard window as the default aperture. It derives from DoubleLevelConstructor
 * and adds no state, so serialization and deep cloning only pass through to the base.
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
	public class SpanConstructor : DoubleLevelConstructor
	{
		// ------------------------
		public SpanConstructor()
			: base()
		{
		}

		// ------------------------
		public override Area GetShape()
		{
			var width = 800.0;
			var height = 800.0;
			// With the fixed 800 by 800 size, the sides rise to 560 and the path runs (0,0),
			// (0,560), (400,800), (800,560), (800,0) before closing.
			var inSpanHeight = height*0.7;

			var path = new GeneralPath();
			path.MoveTo(0, 0);
            path.LineTo(0, inSpanHeight);
            path.LineTo(width/2, height);
            path.LineTo(width, inSpanHeight);
            path.LineTo(width, 0);
			path.ClosePath();

			var shape = new Area(path);
			return shape;
		}

        public override ApertureTypes DefaultApertureType
        {
            get
            {
                return ApertureTypes.StandardWindow;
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
		protected SpanConstructor(SerializationInfo info, StreamingContext context)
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
			// Creates a SpanConstructor, so clones keep this profile.
			return new SpanConstructor(this, mapDict);
		}

		// ------------------------
		protected SpanConstructor(SpanConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			
		}
		#endregion
	}
}
