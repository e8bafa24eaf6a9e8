/*
 * Wraps a CustomOutputPage for the change handling framework as a passive object: Update is empty,
 * similar objects and rooms are null, and dependent edges are an empty collection. The document
 * comes from the page itself, and the name is "_PageElement " plus the page ID, the same prefix
 * OutputablePageElementShell uses.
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
	public class OutputPageShell : ObjectShell
	{
		private CustomOutputPage _page;

		#region Constructors

		/// <summary>
		/// Null is rejected because GetName and the Document getter read the page directly.
		/// </summary>
		public OutputPageShell(CustomOutputPage page)
		{
			if (page == null)
			{
				throw new ArgumentNullException("page");
			}

			_page = page;
		}

		#endregion

		#region Properties

		public CustomOutputPage Page
		{
			get { return _page; }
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
			return "_PageElement " + _page.ID;
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return _page.Document;	}
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		#endregion
	}
}
