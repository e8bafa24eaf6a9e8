/*
 * Single-level dormer constructor whose default outline is a semicircular arch and whose default
 * aperture is a semicircular window. UpdateRoofDormer, serialization and cloning only forward to
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	/// <summary>
	/// Summary description for GableConstructor.
	/// </summary>
	[Serializable()]
	public class GableConstructor : SingleLevelConstructor
	{
		#region Public Constructors

		public GableConstructor() : base()
		{
		}

		#endregion //Public Constructors

		#region Public Params

		public override Area GetShape()
		{
			double width = 1000;
			double height = 500;
			// The ellipse box spans x 0..1000 and y -500..500, so it is a circle of radius 500
			// centred at (500, 0). Subtracting the rectangle y -500..0 leaves the upper half,
			// standing on y = 0.
			Area res = new Area(new Ellipse2D(0, -height, width, height*2));
			res.Subtract(new Area(0, -height, width, height));
			return res;
		}

		#endregion //Public Params

		#region Public methods

		public override ApertureTypes DefaultApertureType
		{
			get
			{
				return ApertureTypes.SemicircleWindow;
			}
		}

		#endregion //Public methods

		public override void UpdateRoofDormer()
		{
			base.UpdateRoofDormer ();
		}

		#region Serialization

		#region BinarySerialization

		protected GableConstructor( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData(info, context);
		}
		#endregion

		#region DeepClone

		/// <summary>
		/// Creates the copy through the copy constructor and hands the shared clone map down the
		/// base constructors.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new GableConstructor(this, mapDict);
		}

		protected GableConstructor( GableConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base(s, mapDict)
		{}

		#endregion //DeepClone

		#endregion //Serialization
	}
}
