/*
 * Concrete elevation mark that is never read-only and copies itself through its copy constructor.
 */
using System.Runtime.Serialization;
using System;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.DraftElements.ElevationMarks
{
	/// <summary>
	/// Zeichnungselement vom SegmentElevationMark.
	/// </summary>
	[Serializable]
	public class SegmentElevationMark : ElevationMark
	{
		public SegmentElevationMark(AssociatedMode associatedMode, OutputElevationData elevationData)
			: base(associatedMode, elevationData)
		{
			// Repeats the flag that the ElevationMark constructor has already set.
			this.AutoCreated = true;
		}

		public SegmentElevationMark(SegmentElevationMark elevationMark)
			: base(elevationMark)
		{
		}

		public override bool ReadOnly
		{
			get { return false; }
		}

		public override DraftElement Copy()
		{
			// The copy shares AssociatedMode and ElevationData with this mark, and
			// DraftElement.Copy(AssociatedMode) then swaps in a new mode and the visibility.
			return new SegmentElevationMark(this);
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		protected SegmentElevationMark(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
		}
	}
}
