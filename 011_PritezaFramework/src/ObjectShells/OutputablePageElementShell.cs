/*
 * Wraps an OutputablePageElement on a custom page so the change handling framework can track it,
 * but it reacts to nothing: Update is empty, similar objects and rooms are null, and dependent
 * edges are an empty collection. The name is "_PageElement " plus the element's ID.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
	public class OutputablePageElementShell : ObjectShell
	{
		private OutputablePageElement _pageElement;

		#region Constructors

		public OutputablePageElementShell(OutputablePageElement pageElement)
		{
			if (pageElement == null)
			{
				throw new ArgumentNullException("pageElement");
			}

			_pageElement = pageElement;
		}

		#endregion

		#region Properties

		public OutputablePageElement PageElement
		{
			get { return _pageElement; }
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
			return "_PageElement " + _pageElement.ID;
		}

		/// <summary>
		/// An element that has no page has no document, so this getter yields null instead of
		/// throwing.
		/// </summary>
		public override Priteza.Datamodel.Document.Document Document
		{
			get { return _pageElement.Page == null ? null : _pageElement.Page.Document;	}
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		#endregion
	}
}
