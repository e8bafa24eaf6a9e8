/*
 * Gathers change notices from the whole model and delivers them in one pass. There is one
 * SelectionChangeUpdator per selection and per current-item kind; each is marked by Invalidate and
 * fired by FireUpdate in a fixed parent-to-child order. When a current item fires, it invalidates
 * the updators that depend on it, so those fire later in the same pass. Changed objects and
 * visibility changes are gathered in two static lists, which FireUpdate hands to the Update and
 * VisibilityUpdate events and then empties. All state is static, so the program has one shared
 * update queue.
 */
using System;
using System.Collections;

namespace Priteza.Datamodel.Document
{
	public class Updator
	{
		/// <summary>
		/// Looks only at the global flag and the changes list; pending selection marks and
		/// visibility changes are not counted.
		/// </summary>
		public static bool HasChanges
		{
			get { return ((GlobalUpdate) || (ChangesList.Count > 0)); }
		}

		/// <summary>
		/// The order of the calls below is the dependency order: an updator invalidated by a
		/// parent's cascade fires in this call only if its FireChange comes after that parent's.
		/// For example, when only CurLevel is marked, CurLevel fires and marks CurWall. CurWall
		/// then fires and marks CurAperture, which fires and marks CurHalfAperture, and
		/// CurHalfAperture fires near the end, all in one call. Moving a FireChange above the
		/// parent that invalidates it would delay that notice to the next FireUpdate.
		/// </summary>
		public static void FireUpdate()
		{
			// Visibility changes go out first, as the live list, which is emptied right after the
			// handlers return.
			if (VisibilityUpdate != null)
			{
				if (VisibilityChangedList.Count > 0)
				{
					// Local VisibilityChangedList is cleared in this method.
					VisibilityUpdate(VisibilityChangedList);
					VisibilityChangedList.Clear();
				}
			}
			else
			{
				// With no handler attached, the list is still emptied so it does not keep growing.
				VisibilityChangedList.Clear();
			}

			SelDocument.FireChange();
			// FireChange returns true only when a change was pending, so this cascade runs only
			// when the current document actually changed. A new current document invalidates the
			// building, light and draft element updators.
			if (CurDocument.FireChange())
			{
				CurBuilding.Invalidate();
				SelBuilding.Invalidate();
                SelLight.Invalidate();
                CurLight.Invalidate();
                SelDraftElement.Invalidate();
				CurDraftElement.Invalidate();
			}

			SelLight.FireChange();
			CurLight.FireChange();
			SelDraftElement.FireChange();
			CurDraftElement.FireChange();
			SelBuilding.FireChange();
			// A building change reaches the level updators, which then fire just below.
			if (CurBuilding.FireChange())
			{
				CurLevel.Invalidate();
				SelLevel.Invalidate();
			}

			SelLevel.FireChange();
			if (CurLevel.FireChange())
			{
				CurRoom.Invalidate();
				SelRoom.Invalidate();

				CurWall.Invalidate();
				SelWall.Invalidate();

				CurWallKnot.Invalidate();
				SelWallKnot.Invalidate();
			}

			SelWall.FireChange();
			// A new current wall marks the aperture, mural, group object and dormer updators
			// within this pass.
			if (CurWall.FireChange())
			{
				CurAperture.Invalidate();
				SelAperture.Invalidate();

				CurMural.Invalidate();
				SelMural.Invalidate();

				CurGroupObject.Invalidate();
				SelGroupObject.Invalidate();

				CurRoofDormer.Invalidate();
				SelRoofDormer.Invalidate();
			}

			SelRoofDormer.FireChange();
			CurRoofDormer.FireChange();

            SelWallKnot.FireChange();
			CurWallKnot.FireChange();

			SelRoom.FireChange();
			// The current room drives the room wall, wall face, room object, edge, face, corner
			// edge and construction updators, all of which fire further down.
			if (CurRoom.FireChange())
			{
				SelRoomWall.Invalidate();

				CurWallFace.Invalidate();

				SelRoomObject.Invalidate();
				CurRoomObject.Invalidate();

				SelEdge.Invalidate();
                CurEdge.Invalidate();

                SelFace.Invalidate();
                CurFace.Invalidate();

                SelCornerEdge.Invalidate();
                CurCornerEdge.Invalidate();

                SelConstruction.Invalidate();
				CurConstruction.Invalidate();
			}

			CurMural.FireChange();
			// CurGroupObject fires here, after the wall change that may have invalidated it.
			CurGroupObject.FireChange();

			SelRoomWall.FireChange();
			// The room object updators may already be marked by the room cascade. Marking them
			// again is harmless, because each holds a single flag.
			if (CurWallFace.FireChange())
			{
				SelRoomObject.Invalidate();
				CurRoomObject.Invalidate();
			}

			SelAperture.FireChange();
			if (CurAperture.FireChange())
			{
				// According to state of CurAperture update state of CurHalfAperture.
				CurHalfAperture.Invalidate();
			}

			SelRoomObject.FireChange();
			CurRoomObject.FireChange();

			SelEdge.FireChange();
            CurEdge.FireChange();

            SelCornerEdge.FireChange();
            CurCornerEdge.FireChange();

            SelSurface.FireChange();
			CurSurface.FireChange();

			SelConstruction.FireChange();
			if (CurConstruction.FireChange())
			{
				SelConstructionFace.Invalidate();
				CurConstructionFace.Invalidate();
			}

			SelConstructionFace.FireChange();
			CurConstructionFace.FireChange();

            SelFace.FireChange();
			// A face change marks CurRegion, which fires on the next line.
			if (CurFace.FireChange())
			{ 
				CurRegion.Invalidate();
			}

			CurRegion.FireChange();
			CurHalfAperture.FireChange();

			SelOutputPageElement.FireChange();
			CurOutputPageElement.FireChange();
			

			// Update listeners run last, after every selection updator called above has fired.
			if (Update != null)
			{
				// The global flag takes precedence over the list: handlers receive null, and the
				// flag is cleared after they return.
				if (GlobalUpdate)
				{
					Update(null);
					GlobalUpdate = false;
				}
				else if (ChangesList.Count > 0)
				{
					Update(ChangesList);
					ChangesList.Clear();
				}
			}
			else
			{
				// With no handler attached, both are reset, so pending changes are dropped rather
				// than kept for a later subscriber.
				GlobalUpdate = false;
				ChangesList.Clear();
			}
		}

		public static event UpdatorHandler Update;

		/// <summary>
		/// Holds the objects passed to Invalidate, without duplicates, until FireUpdate sends them
		/// and clears the list.
		/// </summary>
		static ArrayList ChangesList
		{
			get { return m_list; }
		}

		private static ArrayList m_list = new ArrayList();

		public static bool GlobalUpdate
		{
			get { return s_globalUpdate; }
			set { s_globalUpdate = value; }
		}

		/// <summary>
		/// Starts true, so the first FireUpdate that has an Update handler sends null, and
		/// Invalidate records nothing until then.
		/// </summary>
		private static bool s_globalUpdate = true;

		/// <summary>
		/// Ignores null. It also records nothing while the global flag is set, since the next
		/// delivery sends null instead of the list, and nothing while selection updates are
		/// blocked. Contains uses Equals, so the same object invalidated twice is stored only once.
		/// </summary>
		public static void Invalidate(Geom3D.Camera changedObject)
		{
			if (changedObject != null)
			{
				if ((!GlobalUpdate) && (!SelectionChangeUpdator.Blocked))
				{
					if (!ChangesList.Contains(changedObject))
						ChangesList.Add(changedObject);
				}
			}
		}

        /// <summary>
        /// Returns a copy, so a caller can keep or change it without touching the pending list.
        /// </summary>
        public static ArrayList GetVisibilityChangedList()
        {
            return new ArrayList(VisibilityChangedList);
        }

		private static ArrayList VisibilityChangedList
		{
			get { return m_visibilityChangedList; }
		}

		/// <summary>
		/// Unlike Invalidate, this ignores both the global flag and SelectionChangeUpdator.Blocked.
		/// Each distinct object is stored once until FireUpdate delivers it.
		/// </summary>
		public static void VisibilityChanged(Common.AbstractChild changedObject)
		{
			if (!VisibilityChangedList.Contains(changedObject))
				VisibilityChangedList.Add(changedObject);
		}


		public static event UpdatorHandler VisibilityUpdate;

		private static ArrayList m_visibilityChangedList = new ArrayList();

		// Uppdaters
		public static SelectionChangeUpdator SelDocument
		{
			get { return m_selDocument; }
		}

		public static SelectionChangeUpdator CurDocument
		{
			get { return m_curDocument; }
		}

		public static SelectionChangeUpdator SelBuilding
		{
			get { return m_selBuilding; }
		}

		public static SelectionChangeUpdator CurBuilding
		{
			get { return m_curBuilding; }
		}

		public static SelectionChangeUpdator SelLevel
		{
			get { return m_selLevel; }
		}

		public static SelectionChangeUpdator CurLevel
		{
			get { return m_curLevel; }
		}

		public static SelectionChangeUpdator SelRoom
		{
			get { return m_selRoom; }
		}

		public static SelectionChangeUpdator CurRoom
		{
			get { return m_curRoom; }
		}

		public static SelectionChangeUpdator SelWall
		{
			get { return m_selWall; }
		}

		public static SelectionChangeUpdator CurWall
		{
			get { return m_curWall; }
		}

		public static SelectionChangeUpdator SelFace
		{
			get { return m_selFace; }
		}

		public static SelectionChangeUpdator CurFace
		{
			get { return m_curFace; }
		}

		public static SelectionChangeUpdator SelAperture
		{
			get { return m_selAperture; }
		}

		public static SelectionChangeUpdator SelRoofDormer
		{
			get {return m_selRoofDormer; }
		}

		public static SelectionChangeUpdator SelMural
		{
			get { return m_selMural; }
		}

		public static SelectionChangeUpdator SelGroupObject
		{
			get { return m_selGroupObject; }
		}

		public static SelectionChangeUpdator SelWallKnot
		{
			get { return m_selWalKnot; }
		}

		public static SelectionChangeUpdator CurWallKnot
		{
			get { return m_curWalKnot; }
		}

		public static SelectionChangeUpdator CurAperture
		{
			get { return m_curAperture; }
		}

		public static SelectionChangeUpdator CurRoofDormer
		{
			get {return m_curRoofDormer; }
		}

		public static SelectionChangeUpdator CurHalfAperture
		{
			get { return m_curHalfAperture; }
		}

		public static SelectionChangeUpdator CurMural
		{
			get { return m_curMural; }
		}

		public static SelectionChangeUpdator CurGroupObject
		{
			get { return m_curGroupObject; }
		}

		public static SelectionChangeUpdator SelRoomWall
		{
			get { return m_selRoomWall; }
		}

		public static SelectionChangeUpdator CurWallFace
		{
			get { return m_curWallFace; }
		}

		public static SelectionChangeUpdator SelRoomObject
		{
			get { return m_selRoomObject; }
		}

		public static SelectionChangeUpdator CurRoomObject
		{
			get { return m_curRoomObject; }
		}

		public static SelectionChangeUpdator SelEdge
		{
			get { return m_selEdge; }
		}

        public static SelectionChangeUpdator CurEdge
        {
            get { return m_curEdge; }
        }

        public static SelectionChangeUpdator SelCornerEdge
        {
            get { return m_selCornerEdge; }
        }

        public static SelectionChangeUpdator CurCornerEdge
        {
            get { return m_curCornerEdge; }
        }

        public static SelectionChangeUpdator SelSurface
        {
            get { return m_selSurface; }
        }

		public static SelectionChangeUpdator CurSurface
		{
			get { return m_curSurface; }
		}

        public static SelectionChangeUpdator SelConstruction
        {
            get { return m_selConstruction; }
        }

		public static SelectionChangeUpdator CurConstruction
		{
			get { return m_curConstruction; }
		}

        public static SelectionChangeUpdator SelConstructionFace
        {
            get { return m_selConstructionFace; }
        }

		public static SelectionChangeUpdator CurConstructionFace
		{
			get { return m_curConstructionFace; }
		}

		public static SelectionChangeUpdator CurRegion
		{
			get { return m_curRegion; }
		}

		public static SelectionChangeUpdator CurLight
		{
			get { return m_curLight; }
		}

		public static SelectionChangeUpdator SelLight
		{
			get { return m_selLight; }
		}

		public static SelectionChangeUpdator CurDraftElement
		{
			get { return m_curDraftElement; }
		}

		public static SelectionChangeUpdator SelDraftElement
		{
			get { return m_selDraftElement; }
		}

		public static SelectionChangeUpdator CurOutputPageElement
		{
			get { return m_curOutputPageElement; }
		}

		public static SelectionChangeUpdator SelOutputPageElement
		{
			get { return m_selOutputPageElement; }
		}

		public static bool IsOffscreenDrawing { get; set; }

		/// <summary>
		/// Each updator starts with a pending change, so the first FireUpdate raises the Change
		/// handlers of every updator it fires.
		/// </summary>
		private static SelectionChangeUpdator m_selDocument = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curDocument = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selBuilding = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curBuilding = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selLevel = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curLevel = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selRoom = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curRoom = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selWall = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curWall = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selFace = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curFace = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selAperture = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selRoofDormer = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selMural = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selGroupObject = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selWalKnot = new SelectionChangeUpdator();

		private static SelectionChangeUpdator m_curWalKnot = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curAperture = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curRoofDormer = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curHalfAperture = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curMural = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curGroupObject = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selRoomWall = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curWallFace = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selRoomObject = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curRoomObject = new SelectionChangeUpdator();
		
		private static SelectionChangeUpdator m_selEdge = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curEdge = new SelectionChangeUpdator();

        private static SelectionChangeUpdator m_selCornerEdge = new SelectionChangeUpdator();
        private static SelectionChangeUpdator m_curCornerEdge = new SelectionChangeUpdator();

        private static SelectionChangeUpdator m_selSurface = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curSurface = new SelectionChangeUpdator();
		
		private static SelectionChangeUpdator m_selConstruction = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curConstruction = new SelectionChangeUpdator();

		private static SelectionChangeUpdator m_selConstructionFace = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curConstructionFace = new SelectionChangeUpdator();

		private static SelectionChangeUpdator m_curRegion = new SelectionChangeUpdator();

		private static SelectionChangeUpdator m_curLight = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selLight = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_curDraftElement = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selDraftElement = new SelectionChangeUpdator();

		private static SelectionChangeUpdator m_curOutputPageElement = new SelectionChangeUpdator();
		private static SelectionChangeUpdator m_selOutputPageElement = new SelectionChangeUpdator();
	}
}
