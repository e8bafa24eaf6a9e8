/*
 * Invalidates the cached graphics of a draft element when the change framework updates it. Update
 * first checks the element's associated mode object: a page element only loses its preview, while
 * a picture symbol drops its bitmap on later aspects. The shell reports no dependent edges and no
 * similar objects.
 */
using System;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Output.CustomPageElements;
using System.Drawing;

namespace Priteza.Framework.ObjectShells
{
	/// <summary>
	/// Summary description for DraftElementShell.
	/// </summary>
	public class DraftElementShell : ObjectShell
	{
		private DraftElement draftElement;
		
		public DraftElementShell(DraftElement draftElement)
		{
			if(draftElement==null)
				throw new ArgumentNullException("draftElement");
			this.draftElement = draftElement;
		}
		public DraftElement DraftElement
		{
			get{return draftElement;}
		}
		#region IShell Members
		public override void Update(ChangeAspect aspect)
		{
			// A page element's preview is cleared on every aspect, and in that case any picture
			// symbol bitmap is left untouched.
			OutputablePageElement outputablePageElement = DraftElement.AssociatedMode.Object as OutputablePageElement;
			if (outputablePageElement != null)
				outputablePageElement.Preview = null;
			else
			{
				PictureOutputSymbol pictureOutputSymbol = DraftElement as PictureOutputSymbol;
				if (pictureOutputSymbol != null)
					if (aspect > ChangeAspect.UpdateCounters)
					{
						if (pictureOutputSymbol.Bitmap != null)
							pictureOutputSymbol.Bitmap.Dispose();
						pictureOutputSymbol.Bitmap = null;
					}
			}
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
			return 20;
		}
		public override string GetName()
		{
			return "_DraftElement "+DraftElement.ID;
		}
		#endregion
		#region IHasDocument Members
		public override Priteza.Datamodel.Document.Document Document
		{
			get
			{
				return DraftElement.Document;
			}
		}

		#endregion

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}
	}
}
