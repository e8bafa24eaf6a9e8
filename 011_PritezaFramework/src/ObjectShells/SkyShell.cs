/*
 * Wraps the Sky for the change handling framework as a passive object: Update is empty, and
 * GetSimilarObjects, GetSimilarRoomsCore and GetDependEdges all return null, so callers must check
 * for null before iterating. The document comes from the sky, and the name is the fixed string
 * "Sky".
 */
namespace Priteza.Framework.ObjectShells
{
	#region Imports

using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;

	#endregion

	internal class SkyShell : Priteza.Framework.ObjectShells.ObjectShell
	{
		private Sky _sky;

		#region Constructors

		/// <summary>
		/// Null is rejected so the Document getter can read the sky directly.
		/// </summary>
		public SkyShell(Sky sky)
		{
			if (sky == null)
			{
				throw new ArgumentNullException("sky");
			}
			else
			{
				_sky = sky;
			}
		}

		#endregion

		#region Properties

		public Sky Sky
		{
			get { return _sky; }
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

		public override string GetName()
		{
			return "Sky";
		}

		public override Document Document
		{
			get { return _sky.Document; }
		}

		public override Priteza.Datamodel.Architect.Edges.EdgeCollection GetDependEdges(Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
		{
			return null;
		}

		#endregion
	}
}
