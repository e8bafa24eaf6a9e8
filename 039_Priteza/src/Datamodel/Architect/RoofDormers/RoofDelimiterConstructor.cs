/*
 * Single-level dormer constructor with a 1000 × 1000 square default outline. It requests no
 * default aperture, because DefaultApertureType returns ApertureTypes.none. Update, serialization
 * and cloning only forward to the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	/// <summary>
	/// Summary description for RoofDelimiterConstructor.
	/// </summary>
	[Serializable()]
	public class RoofDelimiterConstructor : SingleLevelConstructor
	{
		#region Public Constructors

		public RoofDelimiterConstructor() : base()
		{
		}

		#endregion //Public Constructors

		#region Public Params

		public override Area GetShape()
		{
			double width = 1000;
			double height = 1000;
			// The square has its corner at the origin, covering x 0..1000 and y 0..1000.
			return new Area(0, 0, width, height);
		}

		#endregion //Public Params

		#region Public methods

		public override ApertureTypes DefaultApertureType
		{
			get
			{
				// No window or door is placed by default in this dormer type.
				return ApertureTypes.none;
			}
		}

		#endregion //Public methods

		public override void UpdateRoofDormer()
		{
			base.UpdateRoofDormer ();
		}

		#region Serialization

		#region BinarySerialization

		protected RoofDelimiterConstructor( SerializationInfo info, StreamingContext context ) : base(info, context)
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
			return new RoofDelimiterConstructor(this, mapDict);
		}

		protected RoofDelimiterConstructor( RoofDelimiterConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base(s, mapDict)
		{}

		#endregion //DeepClone

		#endregion //Serialization
	}
}
