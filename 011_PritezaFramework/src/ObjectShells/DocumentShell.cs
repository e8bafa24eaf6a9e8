/*
 * Adapts a Document to the ObjectShell contract as a shell with no update work: Update does
 * nothing, it reports no dependent edges and no similar objects, and its name is built from the
 * document's file name.
 */
using System;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Framework.ObjectShells
{
	/// <summary>
	/// Summary description for DocumentShell.
	/// </summary>
	public class DocumentShell:ObjectShell
	{
		private Priteza.Datamodel.Document.Document myDocument;
		public DocumentShell(Priteza.Datamodel.Document.Document document)
		{
			if(document==null)throw new ArgumentNullException("document");
			myDocument=document;
		}		
	
		public override EdgeCollection GetDependEdges(Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		public override void Update(Priteza.Framework.ModuleCommunications.ChangeAspect aspect)
		{
		}

		internal override Priteza.Framework.ModuleCommunications.ChangedObjectList GetSimilarObjects(Priteza.Framework.ModuleCommunications.ChangeAspect a)
		{
			return null;
		}
		internal override Priteza.Datamodel.Architect.RoomCollection GetSimilarRoomsCore(Priteza.Framework.ModuleCommunications.ChangeAspect a)
		{
			return null;
		}
		public override int GetUpdatePriority()
		{
			// Priority 0 is the lowest value among these shells, which return 9 for corner edges,
			// 10 for edges, 20 for draft elements and 99 for empty shells.
			return 0;
		}
		public override string GetName()
		{
			// The file name is enclosed in double quote characters after the prefix.
			return "_Document "+'"'+Document.FileName+'"';
		}
		#region IHasDocument Members
		public override Priteza.Datamodel.Document.Document Document
		{
			get
			{
				return myDocument;
			}
		}

		#endregion
	}
}
