/*
 * Defines a round-topped dormer profile: a rectangle capped by an ellipse, with a top-rounded
 * window as the default aperture. Its aperture space is inset evenly from the dormer's width and
 * height rather than taken from the shape. It adds no state, so serialization and deep cloning
 * pass through to DoubleLevelConstructor.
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
	public class TopRoundedConstructor : DoubleLevelConstructor
	{
		// ------------------------
		public TopRoundedConstructor(): base()
		{
		}

		// ------------------------
		public override Area GetShape()
		{
			var width = 800.0;
			var height = 1000.0;

            // With width 800 and height 1000, the rectangle is 800 by 600. The ellipse box starts
            // at y = 200 with height 800, so its centre sits on the rectangle's top at 600 and the
            // cap reaches 1000, while its lower half lies inside the rectangle.
            var firstHeight = height * 0.6;

            var secondHeight = height - firstHeight; 

            var shape = new Area(0.0, 0.0, width, firstHeight);
		    shape.Add(new Ellipse2D(0, firstHeight - secondHeight, width, secondHeight*2));

		    return shape;
		}

        public override ApertureTypes DefaultApertureType
        {
            get
            {
                return ApertureTypes.TopRoundedWindow;
            }
        }

        // ------------------------
		public override void UpdateRoofDormer()
		{
			base.UpdateRoofDormer();		    
		}

	    public override Rectangle2D GetDefaultApertureSpace()
	    {
            // Inset of 50 on every side. For a dormer 800 wide and 1000 high, this gives a 700 by
            // 900 rectangle at (50,50). It reads RoofDormer, so the dormer must be linked first.
            var spacing = 50.0;
	        var aperturez = new Rectangle2D(spacing, spacing, RoofDormer.Width - 2 * spacing, RoofDormer.Height - (2 * spacing));
            return aperturez;
	    }
        
		#region serialization
		// ------------------------
		protected TopRoundedConstructor(SerializationInfo info, StreamingContext context)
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
			// Creates a TopRoundedConstructor, so clones keep the rounded profile.
			return new TopRoundedConstructor(this, mapDict);
		}

		// ------------------------
		protected TopRoundedConstructor(TopRoundedConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			
		}
		#endregion
	}
}
