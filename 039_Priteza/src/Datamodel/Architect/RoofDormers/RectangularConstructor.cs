/*
 * Single-level dormer constructor with an 800 × 800 square as its default outline and a standard
 * window as its default aperture. UpdateRoofDormer, serialization and deep cloning only forward to
 * the base class and keep no extra state.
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
	/// Summary description for RectangularConstructor.
	/// </summary>
	[Serializable()]
	public class RectangularConstructor : SingleLevelConstructor
	{
		#region Public Constructors

		public RectangularConstructor() : base()
		{
		}

		#endregion //Public Constructors

		#region Public Params

		public override Area GetShape()
		{
			double width = 800;
			double height = 800;
			// The square has its corner at the origin, so the outline spans x 0..800 and y 0..800.
			return new Area(0, 0, width, height);
		}

		#endregion //Public Params

		#region Public methods

		public override ApertureTypes DefaultApertureType
		{
			get
			{
				return ApertureTypes.StandardWindow;
			}
		}

		#endregion //Public methods

		public override void UpdateRoofDormer()
		{
			// Adds nothing to the base update; the square outline needs no extra surfaces.
			base.UpdateRoofDormer();
		}

		#region Serialization

		#region BinarySerialization

		protected RectangularConstructor( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData(info, context);
		}
		#endregion

		#region DeepClone

		/// <summary>
		/// Creates the copy through the copy constructor, passing the clone map on to the base.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new RectangularConstructor(this, mapDict);
		}

		protected RectangularConstructor( RectangularConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base(s, mapDict)
		{}

		#endregion //DeepClone

		#endregion //Serialization
	}
}
