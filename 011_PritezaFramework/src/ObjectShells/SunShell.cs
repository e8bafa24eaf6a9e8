/*
 * Wraps the Sun for the change handling framework without reacting to changes: Update is empty,
 * and GetSimilarObjects, GetSimilarRoomsCore and GetDependEdges all return null. The document
 * comes from the sun, and the name is the sun label from FrameworkStrings.
 */
using System;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
	public class SunShell : ObjectShell
	{
		private Sun _sun;

		#region Constructors

		/// <summary>
		/// Null is rejected so the Document getter can read the sun directly.
		/// </summary>
		public SunShell(Sun sun)
		{
			if (sun == null)
			{
				throw new ArgumentNullException("sun");
			}
			else
			{
				_sun = sun;
			}
		}

		#endregion

		#region Properties

		public Sun Sun
		{
			get { return _sun; }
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

		internal override Priteza.Datamodel.Architect.RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			return null;
		}

		public override int GetUpdatePriority()
		{
			return 5;
		}

		public override string GetName()
		{
			return FrameworkStrings.SUN;
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return _sun.Document; }
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return null;
		}

		#endregion
	}
}
