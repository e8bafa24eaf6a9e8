/*
 * A placeholder shell that holds any object, null included, and answers every call with neutral
 * values: no document, no edges, an empty room collection and priority 99, the highest number
 * among these shells. Each IShell call first runs ShowMessage, whose body is empty.
 */
using System;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect;

namespace Priteza.Framework.ObjectShells
{
	/// <summary>
	/// Summary description for EmptyObjectShell.
	/// </summary>
	public class EmptyObjectShell : ObjectShell
	{
		private object myObject;
		public EmptyObjectShell(object obj)
		{
			myObject = obj;
		}
		public object Object
		{
			get{return myObject;}
		}
		private void ShowMessage()
		{
		}
		#region IShell Members
		public override void Update(ModuleCommunications.ChangeAspect aspect)
		{
			ShowMessage();
		}

		internal override ModuleCommunications.ChangedObjectList GetSimilarObjects(ModuleCommunications.ChangeAspect a)
		{
			ShowMessage();
			return null;
		}
		internal override Priteza.Datamodel.Architect.RoomCollection GetSimilarRoomsCore(ModuleCommunications.ChangeAspect a)
		{
			ShowMessage();
			// Unlike the other shells, this returns an empty room collection instead of null.
			return new Priteza.Datamodel.Architect.RoomCollection();
		}
		public override int GetUpdatePriority()
		{
			return 99;
		}
		public override string GetName()
		{
			return "Empty object";
		}
		#endregion
		#region IHasDocument Members
		public override Priteza.Datamodel.Document.Document Document
		{
			get
			{
				return null;
			}
		}

		#endregion

		public override EdgeCollection GetDependEdges(ModuleCommunications.ChangeAspect aspect)
		{
			ShowMessage();
			return new EdgeCollection();
		}
	}
}
