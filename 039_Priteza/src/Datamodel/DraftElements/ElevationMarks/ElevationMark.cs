/*
 * Abstract drawing element that carries one OutputElevationData alongside the mode it inherits
 * from DraftElement. Marks built from fresh data are flagged as auto-created, and the copy
 * constructor keeps both the flag and the data reference of its source.
 */
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using System.Runtime.Serialization;
using System;
using Priteza.Datamodel.Output;

namespace Priteza.Datamodel.DraftElements.ElevationMarks
{
	/// <summary>
	/// Zeichnungselement vom ElevationMark.
	/// </summary>
	[Serializable]
	public abstract class ElevationMark : DraftElement
	{
		private readonly OutputElevationData m_elevationData;

		protected ElevationMark(AssociatedMode associatedMode, OutputElevationData data)
			: base(associatedMode)
		{
			// Every mark built this way counts as created by the automatic redesign, and the copy
			// constructor keeps the source's flag through the base copy.
			AutoCreated = true;
			m_elevationData = data;
		}

		protected ElevationMark(ElevationMark elevationMark)
			: base(elevationMark)
		{
			// The copy shares the source's data object instead of duplicating it.
			m_elevationData = elevationMark.ElevationData;
		}

		public OutputElevationData ElevationData
		{
			get { return m_elevationData; }
		}

		/// <summary>
		/// Konstruktor für die Serialisierung
		/// </summary>
		protected ElevationMark(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
			m_elevationData = (OutputElevationData)info.GetValue("m_elevationData", typeof(OutputElevationData));
		}

		/// <summary>
		/// Serialisierung
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_elevationData", m_elevationData);
		}
	}
}
