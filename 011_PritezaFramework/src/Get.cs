/*
 * Static entry points that reach the framework singleton's managers, the selectors held by the
 * document manager, and the objects currently chosen in the main document. The selection getters
 * walk a chain on every read, from Document to level, room or wall and then from the room to its
 * mural, object, face or region. They return null as soon as a link is missing, so results follow
 * the live selection and nothing is cached. Two values, the roof UI element and the custom output
 * page, are stored in this class itself and shared by every caller. GetCurrentRoomElement and
 * GetCurrentGroupObject combine the room's selection with the UI work mode and explorer state to
 * decide which element an operation acts on.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Collections.Generic;

using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.DraftElements;

using Priteza.Datamodel.Output;

using Priteza.Framework.UI;
using System.Windows.Forms;
using Priteza.Framework.Module.Operations;


namespace Priteza.Framework
{
	public class Get
	{
		/// <summary>
		/// The manager accessors below read their members from this singleton, except
		/// ViewPanelManager and OperationManager, which use their own Instance properties.
		/// </summary>
		public static IFramework Framework
		{
			get
			{
				return Priteza.Framework.Framework.Instance;
			}
		}

		public static Settings.PritezaSettings PritezaSettings
		{
			get
			{
				return Framework.PritezaSettings;
			}
		}

		public static Priteza.Framework.Module.ModuleManager ModuleManager
		{
			get
			{
				return Framework.ModuleManager;
			}
		}

		public static Priteza.Framework.Edition.EditionManager EditionManager
		{
			get
			{
				return Framework.EditionManager;
			}
		}

		public static Priteza.Framework.Skin.SkinManager SkinManager
		{
			get
			{
				return Framework.SkinManager;
			}
		}

		public static Document.DocumentManager DocumentManager
		{
			get
			{
				return Framework.DocumentManager;
			}
		}

		public static Priteza.Framework.UI.UIManager UIManager
		{
			get
			{
				return Framework.UIManager;
			}
		}

		public static Priteza.Framework.UI.ViewPanelManager ViewPanelManager
		{
			get
			{
				return Priteza.Framework.UI.ViewPanelManager.Instance;
			}
		}

		/// <summary>
		/// This and the following selector accessors up to MaterialSelector read straight from
		/// Framework.DocumentManager, not through the DocumentManager property above, which returns
		/// the same member.
		/// </summary>
		public static Priteza.Framework.Document.TileSelector TileSelector
		{
			get
			{
				return Framework.DocumentManager.TileSelector;
			}
		}

        public static Priteza.Framework.Document.Selectors.TileCompositionSelector TileCompositionSelector
        {
            get
            {
                return Framework.DocumentManager.TileCompositionSelector;
            }
        }

        public static Priteza.Framework.Document.Selectors.ParquetSelector ParquetSelector
        {
            get
            {
                return Framework.DocumentManager.ParquetSelector;
            }
        }

        public static Priteza.Framework.Document.Selectors.SaniSelector SaniSelector
        {
            get
            {
                return Framework.DocumentManager.SaniSelector;
            }
        }

		public static Priteza.Framework.Document.JointSelector JointSelector
		{
			get
			{
				return Framework.DocumentManager.JointSelector;
			}
		}

		public static Priteza.Framework.Document.TextureSelector TextureSelector
		{
			get
			{
				return Framework.DocumentManager.TextureSelector;
			}
		}

		public static Priteza.Framework.Document.ImpactSelector ImpactSelector
		{
			get
			{
				return Framework.DocumentManager.ImpactSelector;
			}
		}

        public static Priteza.Framework.Document.Selectors.OutputSymbolSelector OutputSymbolSelector
        {
            get
            {
                return Framework.DocumentManager.OutputSymbolSelector;
            }
        }

        public static Priteza.Framework.Document.GroupObjectSelector GroupObjectSelector
        {
            get
            {
                return Framework.DocumentManager.GroupObjectSelector;
            }
        }

		public static Priteza.Framework.Document.Selectors.MaterialSelector MaterialSelector
		{
			get
			{
				return Framework.DocumentManager.MaterialSelector;
			}
		}
    
        public static Priteza.Framework.DB.Edge.EdgeDBManager EdgeDBManager
        {
            get
            {
                return Framework.EdgeDBManager;
            }
        }

        public static Priteza.Framework.DB.Tile.TileDBManager TileDBManager
        {
            get
            {
                return Framework.TileDBManager;
            }
        }

        /// <summary>
        /// Typed as TileDBManager but read from the framework's DBManagerParquet member, not from
        /// TileDBManager.
        /// </summary>
        public static Priteza.Framework.DB.Tile.TileDBManager ParquetDBManager
        {
            get
            {
                return Framework.DBManagerParquet;
            }
        }

        public static Priteza.Framework.DB.Grout.GroutDBManager GroutDBManager
        {
            get
            {
                return Framework.GroutDBManager;
            }
        }


        /// <summary>
        /// Root of every selection getter below: CurBuilding, CurLevel, CurRoom and the others all
        /// return null when the document manager has no main document.
        /// </summary>
        public static Priteza.Datamodel.Document.Document Document
        {
            get
            {
                return DocumentManager.MainDocument;
            }
        }


        public static Building CurBuilding
		{
			get
			{
				if(Document != null)
					return Document.CurrentBuilding;
				else
					return null;
			}
		}

		public static Geom3D.Camera Camera
		{
			get
			{
				if(Document != null)
					return Document.Camera;
				else
					return null;
			}
		}

		public static Level CurLevel
		{
			get
			{
				if(Document != null)
					return Document.CurrentLevel;
				else
					return null;
			}
		}

		public static Room CurRoom
		{
			get
			{
				if(Document != null)
					return Document.CurrentRoom;
				else
					return null;
			}
		}

		public static Wall CurWall
		{
			get
			{	
				if(Document != null)
					return Document.CurrentWall;
				else
					return null;
			}
		}

		/// <summary>
		/// Re-evaluates CurRoom, and through it Document, so it is null when either the document or
		/// the current room is missing.
		/// </summary>
		public static Mural CurMural
		{
			get
			{
                if(CurRoom != null)
				    return CurRoom.CurrentMural;
                else
                    return null;
            }
		}

		/// <summary>
		/// Apertures and roof dormers are tracked on the current level, while murals, room objects,
		/// faces and regions are tracked on the current room.
		/// </summary>
		public static Aperture CurAperture
		{
			get
			{
                if (CurLevel != null)
                    return CurLevel.CurrentAperture;
                else
                    return null;
			}

            set {
                CurLevel.CurrentAperture = value;
            }
        }

		public static RoofDormer CurRoofDormer
		{
			get
			{
                if (CurLevel != null)
                    return CurLevel.CurrentRoofDormer;
                else
                    return null;
            }

		}

        /// <summary>
        /// Kept in this class rather than in the document; it holds whatever was last assigned and
        /// nothing in this class resets it.
        /// </summary>
        static private Construction curRoofUIElement = null;
        public static Construction CurRoofUIElement
        {
            get
            {
                return curRoofUIElement;
            }

            set
            {
                curRoofUIElement = value;
            }
        }

		public static RoomObject CurRoomObject
		{
			get
			{
                if (CurRoom != null)
				    return CurRoom.CurrentRoomObject;
                else
                    return null;
            }
		}

		public static WallFace CurWallFace
		{
			get
			{
                if (CurRoom != null)
				    return CurRoom.CurrentWallFace;
                else
                    return null;
            }
		}

		public static ConstructionFace CurrentVisibleFace
		{
			get
			{
				if(Document != null)
					return Document.CurrentVisibleFace;
				else
					return null;
			}
		}

		public static ConstructionFace CurrentMuralFace
		{
			get
			{
				if(CurRoom != null)
					return CurRoom.CurrentMuralFace;
				else
					return null;
			}

			// Assigning without a current room is silently ignored rather than stored anywhere.
			set
			{
				if(CurRoom != null)
					CurRoom.CurrentMuralFace = value;
			}
		}

		public static HalfAperture CurHalfAperture
		{
			get
			{
				if(CurRoom != null)
					return CurRoom.CurrentHalfAperture;
				else
					return null;
			}
		}

        public static Priteza.Datamodel.Regions.Region   CurRegion 
        {
            get
            {
                if(CurRoom != null)
				    return CurRoom.CurrentRegion;
                else
                    return null;
            }

            set
            {
                CurRoom.CurrentRegion = value;
            }
        }
   	
        /// <summary>
        /// Picks the element an operation should act on, in priority order: the room's current
        /// group object, then a lone selected element, then a mode-specific choice between the
        /// current mural or room object and its group. Returns null without a current room, or when
        /// the mode carries none of the Mural, RoomObject or Kitchen flags.
        /// </summary>
        public static RoomElement GetCurrentRoomElement(WorkModes workMode)
        {
            if (CurRoom == null)
                return null;

            if (CurRoom.CurrentGroupObject != null)
            {
                return CurRoom.CurrentGroupObject;
            }

            List<RoomElement> selected = CurRoom.GetSelectedElements();
            if (selected.Count == 1)
                return selected[0];

            // Flags are tested in this order, so a mode carrying both the Mural and RoomObject
            // bits is handled as Mural.
            if ((workMode & WorkModes.Mural) == WorkModes.Mural)
            {
                Mural cmural = CurMural;

                // Only reached when zero or several elements are selected, so this returns the
                // mural itself when it is one of several selected elements and the explorer is
                // active.
                if (CurRoom.GetSelectedElements().Contains(cmural) && UIManager.ExplorerActivated())
                {
                    return cmural;
                }
                else if (cmural != null && cmural.Group != null && UIManager.ExplorerActivated() == false)
                {
                    return cmural.GetRootParentGroup();
                }
                else if (cmural != null && cmural.Group != null && UIManager.SingleElementMode == false)
                {
                    // This branch can only be reached with the explorer active, since a grouped
                    // mural with the explorer inactive took the previous branch; here the direct
                    // Group is returned unless single-element mode is on.
                    return cmural.Group;
                }

                // Falls back to the mural itself, which is null when the room has no current
                // mural.
                return cmural;
            }
            else if ((workMode & WorkModes.RoomObject) == WorkModes.RoomObject)
            {
                RoomObject cro = CurRoomObject;
                if (CurRoom.GetSelectedElements().Contains(cro))
                {
                    // Worktop edit mode counts like the explorer here: a selected room object is
                    // returned directly in either case, and if neither holds the group checks
                    // below still run.
                    if (UIManager.ExplorerActivated() || UIManager.IsIDMWorktopEditMode())
                        return cro;
                }
                // A grouped object outside both the explorer and worktop edit mode yields the
                // result of GetRootParentGroup instead of the object.
                if (cro != null && cro.Group != null && !UIManager.ExplorerActivated() && !UIManager.IsIDMWorktopEditMode())
                {
                    return cro.GetRootParentGroup();
                }
                else if (cro != null && cro.Group != null && !UIManager.SingleElementMode && !UIManager.IsIDMWorktopEditMode())
                {
                    return cro.Group;
                }

                return cro;
            }
            else if ((workMode & WorkModes.Kitchen) == WorkModes.Kitchen)
            {
                RoomObject cro = CurRoomObject;
                if (CurRoom.GetSelectedElements().Contains(cro))
                {
                    if (UIManager.ExplorerActivated() || UIManager.IsIDMWorktopEditMode())
                        return cro;
                }
                if (cro != null && cro.Group != null && !UIManager.ExplorerActivated() && !UIManager.IsIDMWorktopEditMode())
                {
                    return cro.GetRootParentGroup();
                }
                else if (cro != null && cro.Group != null && !UIManager.SingleElementMode && !UIManager.IsIDMWorktopEditMode())
                {
                    return cro.Group;
                }

                return cro;
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the UI's active work mode.
        /// </summary>
        public static RoomElement GetCurrentRoomElement()
        {
            return GetCurrentRoomElement(UIManager.WorkMode);
        }

        public static string GetObjectName(object obj)
        {
            // Level floors and ceilings get fixed localized names before the shell factory is
            // consulted; GetObjectShortName below has no such special case.
            if (obj is LevelFloor)
                return FrameworkStrings.FLOOR;
            if (obj is LevelCeil)
                return FrameworkStrings.CEILING;

            return ObjectShells.ObjectShellFactory.GetShell(obj).GetName();
        }

        public static string GetObjectShortName(object obj)
        {
            return ObjectShells.ObjectShellFactory.GetShell(obj).GetShortName();
        }

		/// <summary>
		/// Reads and writes the texture selector's state, so assigning here changes the texture the
		/// selector reports to every other caller.
		/// </summary>
		public static Priteza.Datamodel.Materials.RegionMaterial CurrentTexture
		{
			get
			{
				return DocumentManager.TextureSelector.CurrentTexture;
			}
			set
			{
				DocumentManager.TextureSelector.CurrentTexture = value;
			}
		}


		public static GroupObject GetCurrentGroupObject()
		{
			return GetCurrentGroupObject(UIManager.WorkMode);
		}

		/// <summary>
		/// Unlike GetCurrentRoomElement, this returns only the direct Group of the current mural or
		/// room object, ignores selection and explorer state, and does not test the Kitchen flag.
		/// </summary>
		public static GroupObject GetCurrentGroupObject(WorkModes workMode)
		{
			if((workMode & WorkModes.Mural) == WorkModes.Mural)
			{
				Mural cmural = CurMural;
				return (cmural == null)? null : cmural.Group;
			}
			else if((workMode & WorkModes.RoomObject) == WorkModes.RoomObject)
			{
				RoomObject cro = CurRoomObject;
				return (cro == null)? null : cro.Group;
			}
			else
				return null;
		}

        public static Priteza.Datamodel.Architect.Lights.Light CurLight
        {
            get
            {
                if (Document != null)
                    return Document.Lights.Current;
                else
                    return null;
            }
            set
            {
                Document.Lights.Current = value;
            }

        }


        /// <summary>
        /// Returns the current wall's roof bevel only while its IsAvailable is true, so callers get
        /// null both when there is no wall and when the bevel is unavailable.
        /// </summary>
        public static RoofBevel CurRoofBevel
        {
            get 
            {
                Wall cw = CurWall;
                if (cw == null)
                    return null;

                if (cw.RoofBevel.IsAvailable == true)
                    return cw.RoofBevel;

                return null;
            }
        }

        /// <summary>
        /// Backs CurrentCustomPage; stored in this class, not in the document, and holds whatever
        /// was last assigned.
        /// </summary>
        private static CustomOutputPage currentCustomPageh = null;
        public static CustomOutputPage CurrentCustomPage
        {
            get { return currentCustomPageh; }
            set { currentCustomPageh = value; }
        }
        /// <summary>
        /// With no custom page, or with a page while the draft element manager is not in Local
        /// mode, the document's current draft element is used. It is cast with as, so a draft
        /// element that does not implement IOutputableElement yields null; only a page in Local
        /// mode supplies its own CurrentElement.
        /// </summary>
        public static Priteza.Datamodel.Output.IOutputableElement CurOutputElement
        {
            get
            {

                if (CurrentCustomPage == null)
                    return CurDraftElement as Priteza.Datamodel.Output.IOutputableElement;
                else if (Priteza.Framework.DraftElements.DraftElementManager.Mode == Priteza.Framework.DraftElements.DraftElementsMode.Local)
                    return CurrentCustomPage.CurrentElement;
                else
                    return CurDraftElement as Priteza.Datamodel.Output.IOutputableElement;
            }
        }
        public static Priteza.Datamodel.DraftElements.DraftElement CurDraftElement
        {
            get
            {
                return Document == null ? null : Document.CurrentDraftElement;
            }

            set
            {
                Document.CurrentDraftElement = value;
            }
        }

        public static OperationManager OperationManager { get { return Priteza.Framework.Module.Operations.OperationManager.Instance; } }

        /// <summary>
        /// Get the shortened class name from a given object via removing the namespace
        /// </summary>
        /// <param name="obj">The object from wich to retrieve the type name</param>
        /// <returns>Shortened class name of given object</returns>
        public static string GetShortClassName(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            // Type.ToString gives the namespace-qualified name, e.g.
            // "Priteza.Datamodel.Architect.Wall": the last dot sits at index 27, so the substring
            // from 28 is "Wall".
            string className = obj.GetType().ToString();
            // With no dot, LastIndexOf returns -1, so the start becomes 0 and the whole name is
            // returned.
            int dotPosition = className.LastIndexOf('.') + 1;
            return className.Substring(dotPosition, className.Length - dotPosition);
        }

        /// <summary>
        /// The current edge is tracked by the current room's edge manager, so it is null without a
        /// room.
        /// </summary>
        public static Priteza.Datamodel.Architect.Edges.Edge CurEdge
        {
            get
            {
                var room = Get.CurRoom;
                if (room == null)
                    return null;

                return room.EdgeManager.CurrentEdge;
            }
        }

        /// <summary>
        /// Imperial always maps to inch; in the metric system only a unit whose ID matches
        /// millimetres gives mm, and every other unit falls back to cm.
        /// </summary>
        public static Unit CurrentUnit {
            get
            {
                if (Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                    return Unit.inch;
                else if (Get.PritezaSettings.CurrentUserSettings.CurrentUnit.ID == Unit.mm.ID)
                    return Unit.mm;
                else
                    return Unit.cm;
            }
        }

        public static Unit.MeasurementSystem CurrentMeasurementSystem
        {
            get
            {
                return Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem;
            }
        }

        /// <summary>
        /// This is NOT for PublicUI DLLs
        /// </summary>
        public static Bitmap GetEmbededImage(string filename)
		{
			try
			{
				// Resources are looked up in the framework assembly, not the caller's, under
				// "Resources." plus the given name, so the argument must match the end of the
				// manifest resource name exactly.
				Assembly asm = typeof (Framework).Assembly; 
				string res  = "Resources." + filename;

				Stream img = asm.GetManifestResourceStream(res); 
                // GetManifestResourceStream returns null for an unknown name; throwing sends that
                // case down the same report-and-return-null path as an image that fails to load.
                if (img == null)
                {
                    var ex = new Exception("Could not locate embedded resource: " + res);
                    throw ex;
                }
				Bitmap bitmap = new Bitmap(img); 
				return bitmap;
			}
			catch(Exception ex)
			{
				// Any failure, from a missing resource to data Bitmap cannot decode, is reported
				// and answered with null, so callers must check the result.
				Diagnostics.ErrorManager.Report("Framework.Get", ex);
				return null;
			}
		}

        public static Priteza.Framework.Materials.MaterialsManager MaterialsManager
        {
            get
            {
                return Framework.MaterialsManager;
            }
        }

	}

}
