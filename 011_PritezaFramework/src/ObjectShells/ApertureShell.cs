/*
 * Wraps an Aperture so the framework's change handling can rebuild it and find what else must be
 * refreshed. Update detaches the aperture's halves from their surfaces on removal and otherwise
 * rebuilds the aperture; in both cases it then resets level dimensions where needed and clears the
 * aperture's cached dimensions. GetSimilarObjects gathers the dependents: the faces the aperture
 * sits in, edges found through GetSimilarRoomsCore and ConstructionShell, a portal light bound to
 * it, and, for a horizontal FreeHollow, room objects attached to its construction. Static helpers
 * read a stored custom aperture and pick a display name for a library file.
 */
using System;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace Priteza.Framework.ObjectShells
{
	public class ApertureShell : ObjectShell
	{
		readonly Aperture _aperture;

		/// <summary>
		/// Substring that marks a path as holding custom apertures; GetNameFromFile tests for it
		/// case-sensitively.
		/// </summary>
		const string kCustomDirectory = "Custom";
		/// <summary>
		/// Extension, without the dot, that ReadCustomAperture puts on a path to find the stored
		/// aperture file.
		/// </summary>
		const string kFileExtension = "aperture";

		#region Constructors

		public ApertureShell(Aperture aperture)
		{
			if (aperture == null)
			{
				throw new ArgumentNullException("aperture");
			}

			_aperture = aperture;
		}

		#endregion

		#region Properties

		public Aperture Aperture
		{
			get { return _aperture; }
		}

		#endregion

		#region Overrode Methods

		public override void Update(ChangeAspect aspect)
		{
			Console.WriteLine("~~~~~~~~~~ ApertureShell::Update, ChangeAspect = " + aspect);

			// Removal does not rebuild the aperture: each half that exists disconnects its
			// surfaces, and removing a door also raises the viewpoint update event.
			if (aspect == ChangeAspect.Remove)
			{
				if (Aperture.FrontHalf != null)
				{
					Aperture.FrontHalf.DisconectSurfaces();
				}

				if (Aperture.BackHalf != null)
				{
					Aperture.BackHalf.DisconectSurfaces();
				}

				if (Aperture.OpeningType == OpeningType.Door)
				{
					Get.DocumentManager.PerformUpdateViewPointsEvent();
				}
			}
			else
			{
				// An aperture on a roof bevel whose wall has no level is left untouched; this
				// early return also skips the dimension reset and the clearing of Dimensions
				// below.
				if (Aperture.Owner is RoofBevel && (Aperture.Owner as RoofBevel).Wall.Level == null)
				{
					return;
				}

				Aperture.Update();

				// Only creating a door raises the viewpoint update here; other aspects on a door
				// just rebuild it.
				if (aspect == ChangeAspect.Create && Aperture.OpeningType == OpeningType.Door)
				{
					Get.DocumentManager.PerformUpdateViewPointsEvent();
				}
				
			}


			// Relies on the enum's order: only aspects declared after Refresh reset the level view
			// dimensions.
			if (aspect > ChangeAspect.Refresh)
			{
				DraftElementManager.ResetViewDimensions(WorkModeCategory.Level);
			}
			Aperture.Dimensions = null;
		}

		/// <summary>
		/// Animation changes yield an empty list rather than null. Front and back faces are queued
		/// as Refresh whatever aspect came in, while edges, corner edges, the portal light and
		/// attached room objects get the incoming aspect.
		/// </summary>
		internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
		{
			ChangedObjectList ret = new ChangedObjectList();

			if (a == ChangeAspect.Animation)
			{
				return ret;
			}

			if (Aperture.FrontAperturableFace != null)
			{
				ret.Add(Aperture.FrontAperturableFace, ChangeAspect.Refresh);
			}

			if (Aperture.BackAperturableFace != null)
			{
				ret.Add(Aperture.BackAperturableFace, ChangeAspect.Refresh);
			}

			foreach (Edge e in GetDependEdges(a))
			{
				ret.Add(e, a);
			}

			foreach (CornerEdge ce in GetDependCornerEdges(a))
			{
				ret.Add(ce, a);
			}

			// Only the first portal light pointing at this aperture is added, because the loop
			// stops there.
			foreach (Light light in Get.Document.Lights)
			{
				if (light is PortalLight && ((PortalLight) light).Aperture == Aperture)
				{
					ret.Add(light, a);
					break;
				}
			}

			if (Aperture.IsHorizontal() && Aperture is FreeHollow)
			{
				FreeHollow fh = (FreeHollow)Aperture;
				foreach (Room r in Get.CurLevel.Rooms)
				{
					foreach (RoomObject ro in r.RoomObjects)
					{
						// Only rooms on the current level are scanned; a room object qualifies if
						// it has no sanitary object, a height not greater than 1 (a NaN height
						// also passes), and a free connector whose parent is the hollow face's
						// construction.
						if (ro.SanitaryObject == null && !(ro.Height > 1))
						{
							FreeObjectConnector foc = ro.Connector as FreeObjectConnector;
							if (foc != null && foc.ParentObject == fh.HollowFace.Construction)
							{
								ret.Add(ro, a);
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns up to two rooms, one for each face that exists and has a room; an aperture with
		/// no faces gives an empty collection.
		/// </summary>
		internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			RoomCollection ret = new RoomCollection();

			if (Aperture.FrontAperturableFace != null && Aperture.FrontAperturableFace.Room != null)
			{
				ret.Add(Aperture.FrontAperturableFace.Room);
			}

			if (Aperture.BackAperturableFace != null && Aperture.BackAperturableFace.Room != null)
			{
				ret.Add(Aperture.BackAperturableFace.Room);
			}

			return ret;
		}

		public override int GetUpdatePriority()
		{
			return 4;
		}

		/// <summary>
		/// A non-constructive aperture with a non-empty name keeps that name; otherwise the name is
		/// a type label plus the ID, e.g. a window with ID 12 gives the window label followed by "
		/// 12".
		/// </summary>
		public override string GetName()
		{
			if (!(Aperture is ConstructiveAperture) && ! string.IsNullOrEmpty(Aperture.Name))
			{
				return Aperture.Name; 
			}

			string aptName = null;

			// A SaniAperture gets the door label whatever its opening type.
			if (Aperture is SaniAperture)
			{
				aptName = FrameworkStrings.DOOR;
			}
			else
			{
				switch (Aperture.OpeningType)
				{
					case OpeningType.Door:
						aptName = FrameworkStrings.DOOR;
						break;
					case OpeningType.Window:
						aptName = FrameworkStrings.WINDOW;
						break;
					case OpeningType.Hole:
						aptName = FrameworkStrings.HOLE;
						break;
					case OpeningType.Hollow:
						aptName = FrameworkStrings.NICHE;
						break;
					default:
						aptName = FrameworkStrings.WINDOW;
						break;
				}
			}

			return aptName + " " + Aperture.ID;
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return Aperture.Document; }
		}

		/// <summary>
		/// Passes the rooms from GetSimilarRoomsCore to ConstructionShell.GetDependEdges once for
		/// each half that exists, and appends the front half's edges before the back half's.
		/// </summary>
		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			EdgeCollection ret = new EdgeCollection();
			
			RoomCollection rooms = GetSimilarRoomsCore(aspect);
			if(Aperture.FrontHalf != null)
			{
				ret.AddRange(ConstructionShell.GetDependEdges(Aperture.FrontHalf, rooms, aspect));
			}
			if(Aperture.BackHalf != null)
			{
				ret.AddRange(ConstructionShell.GetDependEdges(Aperture.BackHalf, rooms, aspect));
			}
			return ret;
		}

		/// <summary>
		/// Swaps the path's extension for the aperture extension, e.g. "Custom/arch.png" becomes
		/// "Custom/arch.aperture", returns null when that file does not exist, and otherwise
		/// returns what ApertureSerializer loads from it.
		/// </summary>
		public static ApertureWrapper ReadCustomAperture(string fullPath)
		{
			string aptFilename = Path.ChangeExtension(fullPath, kFileExtension);
			if (!File.Exists(aptFilename))
				return null;
			string filename = Path.ChangeExtension(aptFilename, kFileExtension);
			return ApertureSerializer.Instance.LoadAperture(filename);
		}

		/// <summary>
		/// A path containing the custom marker takes the stored aperture's name; if that file is
		/// missing, or the path is not custom, the file name without its extension is used.
		/// </summary>
		public static string GetNameFromFile(string filePath)
		{
			if (filePath.Contains(kCustomDirectory))
			{
				ApertureWrapper wrapper = ReadCustomAperture(filePath);
				if (wrapper == null)
					return Path.GetFileNameWithoutExtension(filePath);
				return wrapper.Name;
			}
			return Path.GetFileNameWithoutExtension(filePath);
		}
		#endregion
	}
}
