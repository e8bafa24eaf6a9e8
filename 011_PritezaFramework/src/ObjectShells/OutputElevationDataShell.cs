/*
 * Wraps OutputElevationData for the change handling framework and does no work on change: Update
 * is empty, GetSimilarObjects and GetSimilarRoomsCore return null, and GetDependEdges returns an
 * empty collection. The document is the current global one, and the name is "_ElevationData "
 * followed by the data's ID, e.g. ID 7 gives "_ElevationData 7".
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
	public class OutputElevationDataShell : ObjectShell
	{
		#region Constructors

		public OutputElevationDataShell(OutputElevationData data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			else
			{
				_elevationData = data;
			}
		}

		#endregion

		#region Properties

		public OutputElevationData ElevationData
		{
			get { return _elevationData; }
		}

		#endregion

		#region Overrode Methods

		public override void Update(ChangeAspect aspect)
		{
		}

		internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
		{
			return null;
		}

		internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			return null;
		}

		public override int GetUpdatePriority()
		{
			return 20;
		}

		public override string GetName()
		{
			return "_ElevationData " + _elevationData.ID;
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return Get.Document; }
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		#endregion

		/// <summary>
		/// Set once by the constructor, which rejects null, so GetName can read the ID directly.
		/// </summary>
		private OutputElevationData _elevationData = null;
	}
}
