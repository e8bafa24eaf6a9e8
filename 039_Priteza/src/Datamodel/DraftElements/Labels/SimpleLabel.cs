/*
 * Concrete label that is never read-only. Its Copy builds a new label with the same mode and a
 * copied rectangle, then transfers the rest through CopyParameters.
 */
using System.Runtime.Serialization;
using System;
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.DraftElements.Labels
{
	/// <summary>
	/// Zeichnungselement vom SimpleLabel.
	/// </summary>
	[Serializable]
	public class SimpleLabel : Label
	{
		public SimpleLabel(AssociatedMode associatedMode, Rectangle2D textBounds)
			: base(associatedMode, textBounds)
		{
		}


		public override bool ReadOnly
		{
			get { return false; }
		}

		public override DraftElement Copy()
		{
            // The bounds are copied so that moving the copy through Location, which edits the
            // rectangle in place, leaves this label where it is.
            SimpleLabel label = new SimpleLabel(AssociatedMode, (Rectangle2D)this.TextBounds.Copy());
            this.CopyParameters(label);
            return label;
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		protected SimpleLabel(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
		}

		/// <summary>
		/// Serialisierung
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
