/*
 * A viewpoint saved under an integer index. It can start from just a description, or copy the
 * camera settings and the current invisible objects of another viewpoint. Serialization writes and
 * reads the index on top of whatever the base stores.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Viewpoints
{
	[Serializable]
	public class CustomViewpoint : Viewpoint
	{
		#region Constructors

		public CustomViewpoint(string description, int index)
			: base(description)
		{
			CustomViewpointIndex = index;
		}

		/// <summary>
		/// The description passed to base is overwritten a few lines down by the source viewpoint's
		/// Description, so the copy carries the source's name.
		/// </summary>
		public CustomViewpoint(string description, Viewpoint viewpoint, int index) : base(description)
		{
			AngleOfView = viewpoint.AngleOfView;
			Description = viewpoint.Description;
			EnableAutoHidingObjects = viewpoint.EnableAutoHidingObjects;
			HasTarget = viewpoint.HasTarget;
			Height = viewpoint.Height;
			IsChecked = viewpoint.IsChecked;
			Location = viewpoint.Location;
			Offset = viewpoint.Offset;
			OppositeViewpoint = viewpoint.OppositeViewpoint;
			Pan = viewpoint.Pan;
			Projection = viewpoint.Projection;
			TargetDirection = viewpoint.TargetDirection;
			Tilt = viewpoint.Tilt;
			Width = viewpoint.Width;

			CustomViewpointIndex = index;
			// Takes the source's invisible objects as they are at copy time.
			m_savedInvisibleObjects = viewpoint.GetInvisibleObjects(null);
		}

		#endregion Constructors

		#region Properties

		public int CustomViewpointIndex { get; set; }

		#endregion Properties

		#region Serialization

		/// <summary>
		/// Reads the key written by GetObjectData; the two key strings must stay identical or
		/// deserialization fails.
		/// </summary>
		protected CustomViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			CustomViewpointIndex = info.GetInt32("CustomViewpointIndex");
		}

		/// <summary>
		/// Base data is written first, then the index under its own key.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("CustomViewpointIndex", CustomViewpointIndex);
		}

		#endregion Serialization
	}
}
