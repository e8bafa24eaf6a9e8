/*
 * Wraps a LandArea for the change handling framework without reacting to changes: Update does
 * nothing, GetSimilarObjects and GetSimilarRoomsCore return null, and GetDependEdges returns an
 * empty collection, so callers must handle null from the first two. The document comes from the
 * land area, and the name is a fixed string.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
	public class LandAreaShell : ObjectShell
	{
		private LandArea _landArea;

		#region Constructors

		/// <summary>
		/// Null is rejected so the Document getter can read the land area directly.
		/// </summary>
		public LandAreaShell(LandArea landArea)
		{
			if (landArea == null)
			{
				throw new ArgumentNullException("landArea");
			}
			else
			{
				_landArea = landArea;
			}
		}

		#endregion

		#region Properties

		public LandArea LandArea
		{
			get { return _landArea; }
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
			return 5;
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return _landArea.Document; }
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		public override string GetName()
		{
			return "LandArea";
		}

		#endregion
	}
}
