/*
 * Provides the ceiling view of the current room in room work mode. The constructor installs a
 * CeilGraphic as the view's 2D graphic, switches off coordinate inversion and turns on view
 * centring. It also subscribes to three shared selection change events and to drag-and-drop.
 * MercenaryArea measures the area to show from the wall footprints, the floor and the draft
 * elements, and DrawBackLayer paints the ceiling and those draft elements. GetRefreshType tells
 * the caller whether a changed object needs a resize or only a repaint, and Dispose detaches every
 * handler the constructor attached.
 */
using Priteza;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.ModuleCommunications;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.DraftElements;

using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI
{
	public class BaseCeilView : PritezaView
	{
		public BaseCeilView()
		{
			// ceilGraph writes into the base field m_graphic2D, so it has to be assigned before
			// the line below sets HighlightMode through it.
			ceilGraph = new CeilGraphic();

			IsInvertedCoordSystem = false;
			CenteringView = true;
			ceilGraph.HighlightMode = false;

			// These events live on the shared Document.Updator objects, which keep a reference to
			// this view until Dispose removes the same handlers.
			Datamodel.Document.Updator.CurMural.Change += new Datamodel.Document.SelChangeHandler(InvalidateOnCurrentObjectChanged);
			Datamodel.Document.Updator.CurRoomObject.Change += new Datamodel.Document.SelChangeHandler(InvalidateOnCurrentObjectChanged);
			Datamodel.Document.Updator.CurFace.Change += new Datamodel.Document.SelChangeHandler(InvalidateOnCurrentObjectChanged);

			
			this.AllowDrop = true;
			this.DragEnter += new System.Windows.Forms.DragEventHandler(DragDropHandler.DragEnter);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(DragDropHandler.DragDrop);
		}

		public override void ClearData()
		{
			base.ClearData();
		}		
		
		protected CeilGraphic ceilGraph
		{
			// This is a cast of the shared base field, so it throws InvalidCastException if
			// m_graphic2D ever holds a graphic that is not a CeilGraphic.
			get { return (CeilGraphic)m_graphic2D; }
			set { m_graphic2D = value; }
		}	
		
		public override ViewModes RepresentedViewMode
		{
			get { return ViewModes.Ceiling; }
		}

		public override WorkModeCategory RepresentedWorkModeCategory
		{
			get
			{
				return WorkModeCategory.Room;
			}
		}
		
		Room CurRoom
		{
			get { return Get.CurRoom; }
		}

		RoomCeil CurRoomCeil
		{
			get
			{
				// Null means no room is current; MercenaryArea and DrawBackLayer both test this
				// before using CurRoom.
				if(CurRoom == null)
					return null;			
				return CurRoom.Ceil;
			}
		}
        
		public override Rectangle2D MercenaryArea
		{
			get
			{				
				if(CurRoomCeil == null)
					return Rectangle2D.Empty;
				
				Area shape = new Area();
				foreach (WallFace item in CurRoom.WallFaces)
				{
					// Each wall contributes its ground-shape bounding box, so the union covers the
					// full wall thickness and not just the room interior.
					shape.Add(new Area(item.Wall.GetShapeOnGround().GetBounds()));
				}
				
				if(CurRoom.WallFaces.Count == 1)		// if circle is present aditional enlarge is applied
				{
					shape.Add(CurRoom.Floor.Area.GetBounds());		
				}
				
				Rectangle2D dimBounds = GetDraftElementsBounds(CurRoom.Document,null);

				Rectangle2D res = JoinMercenaryArea(shape.GetBounds(),dimBounds);

				// In output mode a fixed margin is added, while on screen the rectangle is scaled,
				// so the screen margin grows with the plan size.
				if (OutputMode)
					res.Enlarge(DEFAULT_MARGIN);
				else
					res.Scale(DEFAULT_MARGIN_SCALE);
				
				return res;
			}
		}

		protected override void DrawBackLayer()
		{
			base.DrawBackLayer();			
			if (CurRoomCeil != null)
			{				
				ceilGraph.DrawCeil(CurRoom);
				DrawDraftElements(CurRoom.Document);
			}
		}
		
		/// <summary>
		/// Walls and draft elements change the bounds that MercenaryArea measures, so they need
		/// Resize; the other listed types only change drawn content and need Repaint; any other
		/// object needs no refresh.
		/// </summary>
		public override ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
		{			
			if (obj is Wall)
			{
				return ViewRefreshTypes.Resize;
			}
			if (obj is DraftElement)
			{
				return ViewRefreshTypes.Resize;
			}
			if (obj is Mural)
			{
				return ViewRefreshTypes.Repaint;
			}	
			if (obj is RoomObject)
			{
				return ViewRefreshTypes.Repaint;
			}
			if (obj is Aperture)
			{
				return ViewRefreshTypes.Repaint;
			}
			if (obj is ConstructionFace)
			{
				return ViewRefreshTypes.Repaint;
			}
			if (obj is RoomFloor)
			{
				return ViewRefreshTypes.Repaint;
			}
			
			return ViewRefreshTypes.none;
		}

        /// <summary>
        /// Unhooks the same static handlers attached in the constructor. The selection Change
        /// handlers are detached too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Removal builds new delegate instances, which works because delegate removal matches
            // on target and method; the constructor's additions are undone one for one.
            this.DragEnter -= new System.Windows.Forms.DragEventHandler(DragDropHandler.DragEnter);
		    this.DragDrop -= new System.Windows.Forms.DragEventHandler(DragDropHandler.DragDrop);
            Datamodel.Document.Updator.CurMural.Change -= new Datamodel.Document.SelChangeHandler(InvalidateOnCurrentObjectChanged);
            Datamodel.Document.Updator.CurRoomObject.Change -= new Datamodel.Document.SelChangeHandler(InvalidateOnCurrentObjectChanged);
            Datamodel.Document.Updator.CurFace.Change -= new Datamodel.Document.SelChangeHandler(InvalidateOnCurrentObjectChanged);
            base.Dispose(disposing);
        }
    }    
}
