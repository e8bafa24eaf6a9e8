/*
 * Routes drag-and-drop events on the design views to placement actions. Each payload is recognised
 * and turned into a work-mode switch, a selected item and an active tool, or into an operation run
 * through Get.OperationManager. A payload can be an in-app database object, a dropped file or
 * folder, or HTML that carries links. DragEnter asks IsSupportedDataObject whether a payload is
 * known and whether its tool should start during the drag; if so, AutoStartTool runs
 * ProcessDragData at once and keeps the resulting tool for DragDrop to accept or DragLeave to
 * abort. All state is static and shared by the three handlers: the tool started on enter, a flag
 * that defers analytics during that start, and the deferred analytics action. The Is… predicates
 * classify payloads and the Load… helpers fetch them, downloading files when only HTML links were
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Priteza.Framework.UI;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Database;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Document;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.Web;
using Priteza.Framework.PritezaObject3D;
using Priteza.Framework.XmlSerializers;
using Priteza.Framework.Coding;
using Priteza.Framework.Materials;
using Label = Priteza.Datamodel.DraftElements.Labels.Label;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.UI {
	/// <summary> Summary description for DragDropHandler. </summary>
	public class DragDropHandler {
		#region Events
		/// <summary>
		/// True only while DragEnter is inside AutoStartTool. While it is set,
		/// BeginCollectDragDropAnalyticsData parks its action for DragDrop instead of running it,
		/// so a placement started during the drag is counted only when DragDrop accepts the tool.
		/// </summary>
		static bool supressDragDopActionEvents;
		/// <summary>
		/// Tool that became active through AutoStartTool during DragEnter. DragDrop accepts it and
		/// DragLeave aborts it; both switch auto capture off and clear this field. Null means no
		/// auto-started tool is pending, and DragDrop then runs ProcessDragData itself.
		/// </summary>
		static ITool lastActiveTool;
		/// <summary>
		/// Extensions matched by IsCompatibleTextureFile. Entries are lowercase and start with a
		/// dot, because the lookup compares them with Path.GetExtension of the lowercased path.
		/// </summary>
		static readonly List<string> compatibleTextureExtensions = new List<string>(){ ".jpg", ".png", ".jpeg" };
		/// <summary>
		/// Wider list used by the Ex variants, which also accept GIF and BMP images.
		/// </summary>
		static readonly List<string> compatibleTextureExtensionsEx = new List<string> { ".jpg", ".png", ".jpeg", ".gif", ".bmp" };

		/// <summary> Handles drag and drop enter event. </summary>
		public static void DragEnter( object sender, DragEventArgs e ) {

			// When the active tool does its own drag handling, this handler stays out entirely and
			// leaves the event's Effect untouched.
			if ( SkipDragDrop() ) {
				return;
			}

			try {
				bool autoStartTool;
				// IsSupportedDataObject both accepts the payload and decides whether a tool should
				// start now, during the drag, or only when the drop happens.
				if ( IsSupportedDataObject( e.Data, out autoStartTool ) ) {
					if ( autoStartTool ) {
						// The flag is set before AutoStartTool so that analytics raised by the
						// placement methods it calls are held back until DragDrop. The finally
						// block clears it again, even when starting the tool throws.
						supressDragDopActionEvents = true;
						AutoStartTool( sender, e );
						// Every effect is offered, so the drag source can pick copy, move or link
						// and the target may scroll while dragging.
						e.Effect = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll;
					}
					else {
						// Payloads that do not auto-start get the same effects, but their
						// processing waits for DragDrop.
						e.Effect = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll;
					}
				}
				else {
					// Unknown payloads are refused with no effect.
					e.Effect = DragDropEffects.None;
				}
			}
			catch ( Exception _e ) {
				// A failure while classifying the payload or starting its tool refuses the drop.
				// The error is reported and not rethrown, so the event returns normally.
				e.Effect = DragDropEffects.None;
				ErrorManager.Report( "DragDropHendler::DragEnter()", _e );
			}
			finally {
				supressDragDopActionEvents = false;
			}
		}

		/// <summary>
		/// True when the active tool, fetched through UIManager.GetActiveTool, has
		/// CustomDragDropProcessing set; all three handlers return at once in that case.
		/// AutoStartTool can make this true in the middle of a drag, and from then on leave and
		/// drop are left to that tool.
		/// </summary>
		private static bool SkipDragDrop() {
			ITool tool = UIManager.GetActiveTool();
			return tool != null && tool.CustomDragDropProcessing;
		}

		/// <summary> Handles drag leave event. </summary>
		public static void DragLeave( object sender, EventArgs eventArgs ) {
			if ( SkipDragDrop() ) {
				return;
			}
			// Only an auto-started tool needs undoing. It is aborted and stops capturing the
			// mouse, so nothing is placed when the cursor leaves the view.
			if ( lastActiveTool != null ) {
				lastActiveTool.AbortTool();
				lastActiveTool.SetAutoCapture( false );
			}
			lastActiveTool = null;
			// Brings back the drag preview image that AutoStartTool may have hidden.
			PictureDragDrop.RestoreImage(); 
		}

		/// <summary> Handles drag drop event. </summary>
		public static void DragDrop( object sender, DragEventArgs e ) {
			if ( SkipDragDrop() ) {
				return;
			}
			try {
				
				// A tool started on DragEnter has already received the payload, so the drop only
				// commits it.
				if ( lastActiveTool != null ) {
					try {
						// The tool is committed first, and only then is auto capture released and
						// the field cleared, so the next drag starts with no pending tool.
						lastActiveTool.AcceptTool();
						lastActiveTool.SetAutoCapture( false );
						lastActiveTool = null;

						// Runs the analytics action that was deferred during DragEnter, now that
						// the placement has been accepted.
						if ( actionToExecuteAfterDrag != null )
							actionToExecuteAfterDrag();
					}
					finally {
						// Cleared in finally, so a throwing AcceptTool or analytics action does
						// not leave its action behind for the next drag.
						actionToExecuteAfterDrag = null;
					}

				}
				else {
					// With no auto-started tool, the payload is processed now under a wait cursor,
					// since several branches download or load files. The suppress flag is false at
					// this point, so analytics run immediately.
					using ( new Util.WaitCursor() ) {						
						ProcessDragData( sender, e );
					}
				}
								
			}
			catch ( Exception _e ) {
				// Errors are reported rather than rethrown, so a failed placement does not escape
				// the drop event.
				ErrorManager.Report( "DragDropHendler::DragDrop()", _e );						
			}
		}

		/// <summary>
		/// Records a placement statistic under objectType and placeObjectName. The lambda captures
		/// both arguments, so it can run later with the same values. During DragEnter's auto start
		/// the action is parked in the static field for DragDrop; at any other time it runs at
		/// once. Only one action is kept, so a second call while suppressed replaces the first.
		/// </summary>
		private static void BeginCollectDragDropAnalyticsData( string objectType, string placeObjectName ) {
			Action actionToExecuteAfterDrag = () => UserInteractionAnalyzer.Instance.StorePlaceObjectStatistics( objectType, placeObjectName );

			// The local variable shadows the static field of the same name, which is why the
			// assignment below qualifies the field with the class name.
			if ( supressDragDopActionEvents )
				DragDropHandler.actionToExecuteAfterDrag = actionToExecuteAfterDrag;
			else
				actionToExecuteAfterDrag();
		}

		/// <summary>
		/// Analytics action parked while supressDragDopActionEvents was set. DragDrop runs it and
		/// then clears it when accepting the auto-started tool.
		/// </summary>
		static Action actionToExecuteAfterDrag = null;
		#endregion

		#region Drop data processing
		/// <summary>
		/// Checks run in a fixed order and the first match returns, so a payload carrying several
		/// formats is classified by whichever test comes first. autoStartTool starts as true. The
		/// branches that clear it, such as project files, folders, geometry files and set or
		/// template objects, are handled only when dropped.
		/// </summary>
		private static bool IsSupportedDataObject( IDataObject dataObj, out bool autoStartTool ) {
			autoStartTool = true;

			// Billboard images are checked first and count only in RoomObject work mode (see
			// IsBillboardDataObject), so in that mode a dropped PNG becomes a billboard before any
			// other test sees it.
			if ( IsBillboardDataObject( dataObj ) ) {
				return true;
			}
			if ( IsSanitaryObject( dataObj ) ) {
				return true;
			}
			if ( dataObj.GetData( typeof( RoomObject ) ) is RoomObject ) {
				return true;
			}
			// A mural entry decides through its own EnabledToolAutostart flag whether its tool
			// starts during the drag.
			if ( dataObj.GetData( typeof( MuralDatabaseObject ) ) is MuralDatabaseObject muralDatabaseObject ) {
				autoStartTool = muralDatabaseObject.EnabledToolAutostart;
				return true;
			}
			if ( dataObj.GetData( typeof( RoofDatabaseObject ) ) is RoofDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( GroutDatabaseObject ) ) is GroutDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( RoofDormerDatabaseObject ) ) is RoofDormerDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( AccessorySetDatabaseObject ) ) is AccessorySetDatabaseObject ) {
				return true;
			}
			// Armature sets, sanitary sets and light templates are applied through selectors or
			// operations when dropped, so no tool starts while dragging.
			if ( dataObj.GetData( typeof( ArmatureSetDatabaseObject ) ) is ArmatureSetDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( SanitarySetDatabaseObject ) ) is SanitarySetDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( LightsDatabaseObject ) ) is LightsDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( LightTemplateDatabaseObject ) ) is LightTemplateDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( GroupObject ) ) is GroupObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( ShowerDrainGroupDatabaseObject ) ) is ShowerDrainGroupDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( Priteza360ProjectInfo ) ) is Priteza360ProjectInfo ) {
				autoStartTool = false;
				return true;
			}
			// Project archives, .vwp files and project folders replace or open a document when
			// processed, so they wait for the drop.
			if ( IsProjectFile( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			if ( IsPriteZaSmartFile( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			if ( IsProjectFolder( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( RoomSnapshot ) ) is RoomSnapshot ) {
				autoStartTool = false;
				return true;
			}
			if ( IsServerProjectFile( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			// Custom murals keep the default true, so their group object tool starts during the
			// drag.
			if ( IsCustomMural( dataObj ) ) {
				return true;
			}
			if ( IsVeltaZaFile( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			// Tile, server tile, server sanitary, pattern and wall-board files keep auto start on.
			// Their Load… helpers may therefore download files while the cursor is still dragging.
			if ( IsTileFileFormat( dataObj ) ) {
				return true;
			}
			if ( IsServerTileFile( dataObj ) ) {
				return true;
			}
			if ( IsServerSanitaryFile( dataObj ) ) {
				return true;
			}
			if ( IsTilePatternFile( dataObj ) ) {
				return true;
			}
			if ( IsWallTileBoardFile( dataObj ) ) {
				return true;
			}
			// Accepted only when exactly one .jpg file is dropped, and without auto start. At drop
			// time, if no earlier branch of ProcessDragData claims the payload, the image becomes
			// the diffuse map of the material under the mouse.
			if ( IsCompatibleGeometryFile( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			if ( IsSketchUpWarehouse( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			if ( IsSupportedGeometryFile( dataObj ) ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( Parquet ) ) is Parquet ) {
				return true;
			}
			// Tiles normally auto start. In TileComposition mode the tile is only handed to the
			// composition on drop, so no tool starts during the drag.
			if ( IsTileObject( dataObj ) ) {
				if (Get.UIManager.WorkMode == WorkModes.TileComposition) {
					autoStartTool = false;
				}
				return true;
			}
			// The wrapper formats are tested with GetDataPresent, so only the presence of the
			// format matters, not the stored object.
			if (dataObj.GetDataPresent(typeof(TileDragWrapper)))
            {
				return true;
            }
			// Explorer materials are applied on drop, because in the 3D view the target region is
			// the one under the mouse at that moment.
			if ( dataObj.GetDataPresent(typeof(ExplorerMaterialDragWrapper))) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( RegionMaterial ) ) is RegionMaterial ) {
				autoStartTool = true;
				return true;
			}
			if ( dataObj.GetData( typeof( Material ) ) is Material ) {
				return true;
			}
			if ( dataObj.GetData( typeof( MaterialTemplate ) ) is MaterialTemplate ) {
				return true;
			}
			if ( dataObj.GetData( typeof( MaterialTemplateVariation ) ) is MaterialTemplateVariation ) {
				return true;
			}
			if ( dataObj.GetData( typeof( MaterialDatabaseObject ) ) is MaterialDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( ApertureDatabaseObject ) ) is ApertureDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( TileBoardDatabaseObject ) ) is TileBoardDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( TileCustomPatternDatabaseObject ) ) is TileCustomPatternDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( TilePatternDatabaseObject ) ) is TilePatternDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( EdgeDatabaseObject ) ) is EdgeDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( QuickRoomDatabaseObject ) ) is QuickRoomDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( EnvironmentDatabaseObject ) ) is EnvironmentDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( TileOptimizationDatabaseObject ) ) is TileOptimizationDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( SanitaryLayoutDatabaseObject ) ) is SanitaryLayoutDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( SaniLayoutTemplatesDatabaseObject ) ) is SaniLayoutTemplatesDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( KitchenTemplatesDatabaseObject ) ) is KitchenTemplatesDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			if ( dataObj.GetData( typeof( TileSetDatabaseObject ) ) is TileSetDatabaseObject ) {
				autoStartTool = false;
				return true;
			}
			
			// Any payload not matched above is refused.
			return false;
		}

		/// <summary>
		/// Matches only when exactly one file is dropped and its extension is .jpg in any case. Two
		/// JPEG files, or one PNG file, do not match.
		/// </summary>
		private static bool IsCompatibleGeometryFile( IDataObject dataObj ) {
			string[] files = GetFilesFromDragDataObject( dataObj );
			if ( files != null && files.Length == 1 && IsCompatibleGeometryFile( Path.GetExtension( files[0] ) ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// The comparison ignores case, so '.JPG' passes, while '.jpeg' does not.
		/// </summary>
		private static bool IsCompatibleGeometryFile( string extension ) {
			if ( extension.Equals( ".jpg", StringComparison.OrdinalIgnoreCase ) ) {
				return true;
			}
			return false;
		}

		/// <summary> Data was dropped. </summary>
		private static void ProcessDragData( object sender, DragEventArgs e ) {

			// Performs the placement for a payload; it is called from DragDrop and from
			// AutoStartTool. Each branch tests one payload kind, does its work and returns, so the
			// order decides which action wins when several formats are present. That order is not
			// the same as in IsSupportedDataObject. The sanitary sources are tried first, one
			// after another, until one of them yields an ISanitary.
			ISanitary sanitary = e.Data.GetData( typeof( DrametroObjectData ) ) as ISanitary;
			if ( sanitary == null ) {
				sanitary = e.Data.GetData( typeof( SaniObjectData ) ) as ISanitary;
			}
			if ( sanitary == null ) {
				var sanitaryDBObject = e.Data.GetData( typeof( SanitaryDatabaseObject ) ) as SanitaryDatabaseObject;
				if ( sanitaryDBObject != null ) {
					sanitary = sanitaryDBObject.SanitaryObject;
				}
			}
			if ( sanitary == null ) {
				var favorite = e.Data.GetData( typeof( FavoriteSanitaryDatabaseObject ) ) as FavoriteSanitaryDatabaseObject;
				if ( favorite != null ) {
					sanitary = favorite.SanitaryObject;
				}
			}
			if ( sanitary == null ) {
				var recentlySelected = e.Data.GetData( typeof( RecentlySelectedSanitaryDatabaseObject ) ) as RecentlySelectedSanitaryDatabaseObject;
				if ( recentlySelected != null ) {
					// A recently selected entry may hold only a reference. The full object is
					// fetched from the sanitary database on first use and cached on the entry, so
					// a later drag of the same entry skips the lookup.
					using ( new Util.WaitCursor() ) {
						if ( recentlySelected.SanitaryObject == null ) {
							recentlySelected.SanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObject( recentlySelected.RecentlySelectedSanitaryObject );
						}
						sanitary = recentlySelected.SanitaryObject;
					}
				}
			}
			if ( sanitary == null ) {
				AccessoryDatabaseObject accessory = e.Data.GetData( typeof( AccessoryDatabaseObject ) ) as AccessoryDatabaseObject;
				if ( accessory != null ) {
					sanitary = accessory.SanitaryObject;
				}
			}
			if ( sanitary == null ) {
				ArmatureDatabaseObject armature = e.Data.GetData( typeof( ArmatureDatabaseObject ) ) as ArmatureDatabaseObject;
				if ( armature != null ) {
					sanitary = armature.SanitaryObject;
				}
			}
			if ( sanitary == null ) {
				KitchenDatabaseObject kitchen = e.Data.GetData( typeof( KitchenDatabaseObject ) ) as KitchenDatabaseObject;
				if ( kitchen != null ) {
					sanitary = kitchen.SanitaryObject;
				}
			}
			// A light entry also carries a sanitary object. In Light mode outside the 3D view it
			// goes to PlaceChainSanitaryLight below.
			if ( sanitary == null ) {
				var light = e.Data.GetData( typeof( LightsDatabaseObject ) ) as LightsDatabaseObject;
				if ( light != null ) {
					sanitary = light.SanitaryObject;
				}
			}

			if ( sanitary != null ) {
				// In Light mode in a non-3D view, any sanitary payload, not only lights, uses the
				// chain-light tool. Every other case goes through the ordinary room-object
				// placement.
				if ( Get.UIManager.WorkMode == WorkModes.Light && Get.UIManager.ViewMode != ViewModes.View3D ) {
					PlaceChainSanitaryLight( sender, sanitary );
				}
				else {
					PlaceSanitaryObject( sender, sanitary );
				}

				return;
			}

			RoomObject roomObject = e.Data.GetData( typeof( RoomObject ) ) as RoomObject;
			if ( roomObject != null ) {
				PlaceRoomObject( sender, roomObject );
				return;
			}

			MuralDatabaseObject muralDatabaseObject = e.Data.GetData( typeof( MuralDatabaseObject ) ) as MuralDatabaseObject;
			if ( muralDatabaseObject != null ) {
				PlaceMural( sender, muralDatabaseObject );
				return;
			}

			GroupObject groupObject = e.Data.GetData( typeof( GroupObject ) ) as GroupObject;
			if ( groupObject != null ) {
				PlaceGroupObject( sender, groupObject );
				return;
			}

			// Material, template and variation drops change the material under the mouse, so they
			// take effect only when sender implements IPickableProvider.
			Material materialToSet = e.Data.GetData( typeof( Material ) ) as Material;
			if ( materialToSet != null ) {
				AssignMaterial( sender, materialToSet, e );
				return;
			}

			MaterialTemplate materialTemplateToSet = e.Data.GetData( typeof( MaterialTemplate ) ) as MaterialTemplate;
			if ( materialTemplateToSet != null ) {
				AssignMaterialTemplate( sender, materialTemplateToSet, e );
				return;
			}

			var wrapper = e.Data.GetData(typeof(ExplorerMaterialDragWrapper)) as ExplorerMaterialDragWrapper;
			if (wrapper != null)
            {
				PlaceExplorerMaterial( sender, wrapper );
				return;
            }

			MaterialTemplateVariation materialTemplateVariationToSet = e.Data.GetData( typeof( MaterialTemplateVariation ) ) as MaterialTemplateVariation;
			if ( materialTemplateVariationToSet != null ) {
				AssignMaterialTemplateVariation( sender, materialTemplateVariationToSet, e );
				return;
			}

			// Billboard detection is repeated here because it depends on the current work mode.
			// The file and HTML checks that follow mirror those in IsSupportedDataObject.
			if ( IsBillboardDataObject( e.Data ) ) {
				PlaceBillboardObject( sender, e );
				return;
			}

			if ( IsProjectFile( e.Data ) ) {
				PlaceProject( sender, e );
				return;
			}
			if ( IsProjectFolder( e.Data ) ) {
				PlaceProjectFolder( sender, e );
				return;
			}
			if ( IsServerProjectFile( e.Data ) ) {
				PlaceServerProject( sender, e );
				return;
			}
			if ( IsServerSanitaryFile( e.Data ) ) {
				PlaceServerSanitaryObject( sender, e );
				return;
			}
			if ( IsCustomMural( e.Data ) ) {
				PlaceCustomMural( sender, e );
				return;
			}
			if ( IsVeltaZaFile( e.Data ) ) {
				PlaceVeltaZaObject( sender, e );
				return;
			}
			if ( IsSketchUpWarehouse( e.Data ) ) {
				PlaceSketchUpWarehouseFile( sender, e );
				return;
			}
			if ( IsSupportedGeometryFile( e.Data ) ) {
				PlaceGeometryFile( sender, e.Data );
				return;
			}
			if ( IsTileFileFormat( e.Data ) ) {
				PlaceTileFile( sender, e );
				return;
			}
			if ( IsServerTileFile( e.Data ) ) {
				PlaceServerTile( sender, e );
				return;
			}
			if ( IsTilePatternFile( e.Data ) ) {
				PlaceTilePatternFile( sender, e );
				return;
			}
			if ( IsWallTileBoardFile( e.Data ) ) {
				PlaceWallTileBoardFileFile( sender, e );
				return;
			}
			// Pattern database entries carry a ready configuration, so they use the
			// TilingSchemaConfiguration overload of PlaceTilePattern.
			var tilePattern = e.Data.GetData( typeof( TilePatternDatabaseObject ) ) as TilePatternDatabaseObject; 
			if ( tilePattern != null ) {
				PlaceTilePattern( tilePattern.TilingSchemaConfiguration );
				return;
			}		
			var tileOptimization = e.Data.GetData( typeof( TileOptimizationDatabaseObject ) ) as TileOptimizationDatabaseObject;
			if ( tileOptimization != null ) {
				OptimizeTile( tileOptimization.Tag );
				return;
			}
			// A .vwp file starts a new project and is imported into it.
			if ( IsPriteZaSmartFile( e.Data ) ) {
				NewProjectWidthVWP( sender, e );
				return;
			}

			var parquet = e.Data.GetData( typeof( Parquet ) ) as Parquet;
			if ( parquet != null ) {
				PlaceParquet( parquet );
				return;
			}

			// A bare Tile and a TileDatabaseObject both end in PlaceTile. The only difference is
			// that in TileComposition mode a database tile is handed to the composition editor
			// instead.
			var singleTile = e.Data.GetData( typeof( Tile ) ) as Tile; 
			if ( singleTile != null ) {
				PlaceTile( singleTile );
				return;
			}

			var tile = e.Data.GetData( typeof( TileDatabaseObject ) ) as TileDatabaseObject;
			if ( tile != null ) {
				if ( Get.UIManager.WorkMode == WorkModes.TileComposition ) {
					Get.OperationManager.Execute( "void RegionEditor::SelectCompositionTile(Tile)", tile.Tile );
					// The analytics name is the brand ID and the tile ID joined by a slash. A tile
					// with no brand gives an empty first part, e.g. '/T123'.
					BeginCollectDragDropAnalyticsData("PlaceTileComposition", $"{tile.Tile.Brand?.BrandID}/{tile.Tile.TileID}");
					return;
				}
				PlaceTile( tile.Tile );
				return;
			}

			var edge = e.Data.GetData( typeof( EdgeDatabaseObject ) ) as EdgeDatabaseObject;
			if ( edge != null ) {
				PlaceEdge( edge.EdgeObject );
				return;
			}

			var dragWrapper = e.Data.GetData( typeof( TileDragWrapper ) ) as TileDragWrapper;
			if ( dragWrapper != null ) {
				PlaceTile( dragWrapper.Tile );
				return;
			}

			var regionMaterial = e.Data.GetData( typeof( RegionMaterial ) ) as RegionMaterial;
			if ( regionMaterial != null ) {
				PlaceRegionMeterial( sender, regionMaterial );
				return;
			}

			var meterialObject = e.Data.GetData( typeof( MaterialDatabaseObject ) ) as MaterialDatabaseObject;
			if ( meterialObject != null ) {
				PlaceMaterial( sender, meterialObject );
				return;
			}

			var aperture = e.Data.GetData( typeof( ApertureDatabaseObject ) ) as ApertureDatabaseObject;
			if ( aperture != null ) {
				PlaceAperture( aperture );
				return;
			}

			var quickRoom = e.Data.GetData( typeof( QuickRoomDatabaseObject ) ) as QuickRoomDatabaseObject;
			if (quickRoom != null) {
				// Template quick rooms open a whole project through an operation; other quick
				// rooms are created in the current level by PlaceQuickRoom.
				if (quickRoom.IsTemplateProject) {
					Get.OperationManager.Execute( "void MiroTo::OpenProjectFromQuickRoomTemplate(string)", quickRoom.ID );
					BeginCollectDragDropAnalyticsData( "PlaceQuickRoom", quickRoom.ID );
				}
				else {
					PlaceQuickRoom( quickRoom );
				}
				return;
			}

			var roof = e.Data.GetData( typeof( RoofDatabaseObject ) ) as RoofDatabaseObject;
			if (roof != null) {
				PlaceRoof( roof );
				return;
			}
			var roofDormer = e.Data.GetData( typeof( RoofDormerDatabaseObject ) ) as RoofDormerDatabaseObject;
			if (roofDormer != null) {
				PlaceRoofDormer( roofDormer );
				return;
			}

			var accessorySet = e.Data.GetData(typeof(AccessorySetDatabaseObject)) as AccessorySetDatabaseObject;
			if ( accessorySet != null ) {
				// Sets are placed in RoomObject mode; SaniFast is also accepted as it is, and any
				// other mode is switched. The three set branches share this pattern.
				if ( Get.UIManager.WorkMode != WorkModes.RoomObject && Get.UIManager.WorkMode != WorkModes.SaniFast ) {
					Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.RoomObject ) );
				}
				// Accessory sets are only selected here; placing them is left to the AccessorySet
				// tool chosen next.
				ObjectSetSelector.Instance.SetCurrentAccessorySetSilent( accessorySet.AccessorySet, false );
				Get.UIManager.SetCurrentToolType( ToolTypes.AccessorySet );
				BeginCollectDragDropAnalyticsData( "PlaceAccessorySet", accessorySet.ID );
				return;
			}
			var sanitarySet = e.Data.GetData(typeof(SanitarySetDatabaseObject)) as SanitarySetDatabaseObject;
			if ( sanitarySet != null ) {
				if ( Get.UIManager.WorkMode != WorkModes.RoomObject && Get.UIManager.WorkMode != WorkModes.SaniFast ) {
					Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.RoomObject ) );
				}
				ObjectSetSelector.Instance.SetCurrentSanitarySetSilent( sanitarySet.SanitarySet, false );
				// ApplySanitarySet runs only when that operation is registered; otherwise the set
				// is just selected.
				if ( Get.OperationManager.Exist( "void RoomEditor::ApplySanitarySet(SanitarySet)" ) ) {
					Get.OperationManager.Execute( "void RoomEditor::ApplySanitarySet(SanitarySet)", sanitarySet.SanitarySet );
				}				
				BeginCollectDragDropAnalyticsData( "PlaceSanitarySet", sanitarySet.ID );
				return;
			}
			var armatureSet = e.Data.GetData(typeof(ArmatureSetDatabaseObject)) as ArmatureSetDatabaseObject;
			if ( armatureSet != null ) {
				if ( Get.UIManager.WorkMode != WorkModes.RoomObject && Get.UIManager.WorkMode != WorkModes.SaniFast ) {
					Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.RoomObject ) );
				}
				ObjectSetSelector.Instance.SetCurrentArmatureSetSilent( armatureSet.ArmatureSet, false );
				Get.OperationManager.Execute( "void RoomEditor::ApplyArmatureSet(ArmatureSet)", armatureSet.ArmatureSet );
				BeginCollectDragDropAnalyticsData( "PlaceArmatureSet", armatureSet.ID );
				return;
			}

			var kitchenTemplate = e.Data.GetData(typeof(KitchenTemplatesDatabaseObject)) as KitchenTemplatesDatabaseObject;
			if ( kitchenTemplate != null ) {
				Get.OperationManager.Execute( "void RoomEditor::ApplyKitchenTemplate(string)", kitchenTemplate.TemplatePath );
				BeginCollectDragDropAnalyticsData( "PlaceKitchenTemplate", kitchenTemplate.ID );
				return;
			}
			var showerDrain = e.Data.GetData(typeof(ShowerDrainGroupDatabaseObject)) as ShowerDrainGroupDatabaseObject;
			if ( showerDrain != null ) {
				// The group from the entry's properties becomes the tool's shower group before the
				// ShowerGroup tool is chosen.
				Get.GroupObjectSelector.ShowerGroup = showerDrain.Properties.Group;
				Get.UIManager.SetCurrentToolType( ToolTypes.ShowerGroup );
				BeginCollectDragDropAnalyticsData( "PlaceShowerDrain", showerDrain.ID );
				return;
			}

			var groutDatabaseObject = e.Data.GetData(typeof(GroutDatabaseObject)) as GroutDatabaseObject;
			if ( groutDatabaseObject != null ) {
				// The tile-related modes listed here keep the current mode; any other mode is
				// switched to PlaceTiles before the grout is selected.
				switch ( Get.UIManager.WorkMode ) {
					case WorkModes.PlaceTiles:
					case WorkModes.Borders:
					case WorkModes.Decor:
					case WorkModes.Regions:
					case WorkModes.Choose:
						break;
					default:
						SwitchCommonWorkMode( WorkModes.PlaceTiles );
						break;
				}
				Get.JointSelector.SelectedGrout = groutDatabaseObject.Grout;
				Get.UIManager.SetCurrentToolType( ToolTypes.Grout );
				BeginCollectDragDropAnalyticsData( "PlaceGrout", groutDatabaseObject.ID );
				return;
			}

			var tileBoardDatabaseObject = e.Data.GetData( typeof( TileBoardDatabaseObject ) ) as TileBoardDatabaseObject;
			if ( tileBoardDatabaseObject != null ) {
				// Wall boards are recognised by IsWallTileBoardFile from their extension or name
				// suffix. A '.brd' path is read as a floor board. Any other path does nothing, but
				// the branch still returns.
				if ( IsWallTileBoardFile( tileBoardDatabaseObject.Path ) ) {
					PlaceWallTileBoardFile( tileBoardDatabaseObject.Path );
				}
				else if ( !string.IsNullOrEmpty( tileBoardDatabaseObject.Path ) && Path.GetExtension( tileBoardDatabaseObject.Path ).ToLowerInvariant() == ".brd" ) {
					// Before the board becomes current, the materials of every section are
					// invalidated, and so are those of its corner schema where one exists.
					FloorTileBoard board = Document.Serializer.LoadFloorTileBoard( tileBoardDatabaseObject.Path );
					if ( board != null && board != null ) {
						foreach ( FloorTileBoardSection section in board.AllSections ) {
							section.TilingSchema.InvalidateMaterials();
							section.CornerTilingSchema?.InvalidateMaterials();
						}

						// Floor boards are placed from Choose mode, using the TilingRegion tool in
						// FloorTileBoard place mode.
						SwitchCommonWorkMode( WorkModes.Choose );

						Get.TileSelector.CurrentFloorTileBoard = board;
						Get.UIManager.SetCurrentToolType( ToolTypes.TilingRegion );
						Get.UIManager.TilePlaceMode = TilePlaceModes.FloorTileBoard;
						BeginCollectDragDropAnalyticsData( "PlaceTileBoard", board.Name );
					}
				}

				return;
			}

			var tileCustomPatternDatabaseObject = e.Data.GetData( typeof( TileCustomPatternDatabaseObject ) ) as TileCustomPatternDatabaseObject;
			if ( tileCustomPatternDatabaseObject != null ) {
				// Only a path that IsTilePatternFile recognises is loaded; other paths are
				// ignored.
				if ( IsTilePatternFile( tileCustomPatternDatabaseObject.Path ) ) {
					PlaceTilePattern( tileCustomPatternDatabaseObject.Path );
				}
				return;
			}

			var variation = e.Data.GetData( typeof( RoomSnapshot ) ) as RoomSnapshot;
			if ( variation != null ) {
				Get.OperationManager.Execute( "void MiroTo::ApplyProjectVariation(RoomSnapshot)", variation );
				BeginCollectDragDropAnalyticsData( "PlaceProjectVariation", variation.Name );
				return;
			}

			var lightTemplate = e.Data.GetData( typeof( LightTemplateDatabaseObject ) ) as LightTemplateDatabaseObject;
			if ( lightTemplate != null ) {
				Get.OperationManager.Execute( "void LevelEditor::ApplyLightTemplate(LightTemplateProperties)", lightTemplate.Properties );
				BeginCollectDragDropAnalyticsData( "PlaceLightTemplate", lightTemplate.ID );
				return;
			}

			var sanitaryLayout = e.Data.GetData( typeof( SanitaryLayoutDatabaseObject ) ) as SanitaryLayoutDatabaseObject;
			if ( sanitaryLayout != null ) {
				// A layout entry without Layout data is accepted but does nothing.
				if ( sanitaryLayout.Layout != null ) {
					Get.OperationManager.Execute( "void RoomEditor::SetCurrentSanitaryLayout(LayoutParameters)", sanitaryLayout.Layout );
					BeginCollectDragDropAnalyticsData( "PlaceSanitaryLayout", sanitaryLayout.ID );
				}
				return;
			}

			var sanitaryTemplate = e.Data.GetData( typeof( SaniLayoutTemplatesDatabaseObject ) ) as SaniLayoutTemplatesDatabaseObject;
			if ( sanitaryTemplate != null ) {
				Get.OperationManager.Execute( "void RoomEditor::ApplySanitaryLayoutTemplate(string)", sanitaryTemplate.TemplatePath );
				BeginCollectDragDropAnalyticsData( "PlaceSaniLayoutTemplate", sanitaryTemplate.ID );
				return;
			}

			var sunsky = e.Data.GetData( typeof( EnvironmentDatabaseObject ) ) as EnvironmentDatabaseObject;
			if ( sunsky != null ) {
				// The environment entry's ID is used as the sky name.
				PlaceSunSky( null, sunsky.ID );
				return;
			}
			var tilingSetDatabaseObject = e.Data.GetData( typeof( TileSetDatabaseObject ) ) as TileSetDatabaseObject;
			if ( tilingSetDatabaseObject != null ) {
				Get.OperationManager.Execute( "void RegionEditor::ApplyTilingComposition(TileSet)", tilingSetDatabaseObject.TileSet );
				BeginCollectDragDropAnalyticsData( "PlaceTileSet", tilingSetDatabaseObject.ID );
				return;
			}

			// Checked last, so a single .jpg reaches this branch only when no other branch has
			// claimed the payload.
			if ( IsCompatibleGeometryFile( e.Data ) ) {
				PlaceTextureFromExplorer( sender, e );
				return;
			}
		}

		/// <summary>
		/// Builds a billboard from one PNG image. HTML takes precedence over a file drop: the image
		/// is then downloaded from the page's links. The path becomes the diffuse map of a new
		/// material, which BillboardHelper adapts, turns into a billboard and places in the scene.
		/// The path stays empty when neither format yields a file.
		/// </summary>
		private static void PlaceBillboardObject( object sender, DragEventArgs e ) {
			string path = string.Empty;
			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				path = DownloadBillboardFile( e, path );
			}
			else if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				path = GetDroppedBillboardFile( e, path );
			}

			Material material = new Material() { DiffuseMap = new UserImageTextureSource( path ) };
			BillboardHelper.AdaptMaterialToBillboardUse( material );
			Billboard billboard = BillboardHelper.CreateBillboardFromMaterial( material );
			BillboardHelper.PlaceBillboardInScene( billboard );
			BeginCollectDragDropAnalyticsData( "PlaceBillboard", $"{billboard.Name}_{billboard.ID}" );
		}

		/// <summary>
		/// Returns the first dropped file, or the path passed in when the drop list is null.
		/// </summary>
		private static string GetDroppedBillboardFile( DragEventArgs e, string path ) {
			string[] files = ( string[] )e.Data.GetData( DataFormats.FileDrop );
			if ( files != null ) {
				path = files[0];
			}
			return path;
		}

		/// <summary>
		/// Collects download and image links from the HTML and downloads every PNG link found. Each
		/// download overwrites path, so the last matching link is the one used. Each link is made
		/// absolute against its own scheme and host by GetAbsolutePath.
		/// </summary>
		private static string DownloadBillboardFile( DragEventArgs e, string path ) {
			var source = e.Data.GetData( DataFormats.Html );
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			foreach ( var url in urls ) {
				if ( IsBillboardFile( url.LocalPath ) ) {
					path = WebDownloader.DownloadFile( GetAbsolutePath( url.LocalPath, url ), true );
				}
			}
			return path;
		}

		/// <summary>
		/// Wraps the sanitary item in a room object, selects it and starts the RoomObjectLight
		/// tool. The item is also added to the recent list when the ElneNo operation is registered.
		/// </summary>
		public static void PlaceChainSanitaryLight( object sender, ISanitary obj ) {
			RoomObject room = new RoomObject( obj, true );
			Get.SaniSelector.CurrentRoomObject = room;
			Get.UIManager.SetCurrentToolType( ToolTypes.RoomObjectLight );

			string operationKey = "void ElneNo::AddToRecentSanitary(ISanitary)";
			if ( Get.OperationManager.Exist( operationKey ) ) {
				Get.OperationManager.Execute( operationKey, obj );
			}

			BeginCollectDragDropAnalyticsData( "PlaceChainSanitaryLight", $"{obj.BrandID}/{obj.ObjectID}" );
		}

		private static void PlaceSanitaryObject( object sender, ISanitary sani ) {
			// In consultation mode, dropping an object with type ID 301001 replaces every other
			// object of that type in the current room, instead of starting a placement.
			if ( Get.UIManager.ConsultationMode ) {
				uint objectTypeId = sani.GetObjectTypeID();
				if ( objectTypeId == 301001 ) {
					var id = sani.ObjectID;
					List<RoomObject> roomObjects = new List<RoomObject>();
					foreach ( RoomObject ro in Get.CurRoom.RoomObjects ) {
						// Skips objects without sanitary data, and objects whose ObjectID equals
						// the dropped item's, so re-dropping an item never replaces copies of
						// itself.
						if ( ro.SanitaryObject == null || id == ro.SanitaryObject.ObjectID ) continue;
						if ( ro.SanitaryObject.GetObjectTypeID() == objectTypeId ) {
							roomObjects.Add( ro );
						}
					}

					// Each replaced object gets its own new RoomObject, so no two replacements
					// share an instance; the selector ends up holding the last one. If the room
					// has no object of that type, the method falls through to normal placement.
					if ( roomObjects.Count > 0 ) {
						foreach ( var ro in roomObjects ) {
							var room = new RoomObject( sani, true );
							Get.SaniSelector.CurrentRoomObject = room;
							Get.OperationManager.Execute( "void RoomEditor::ChangeRoomObject(RoomObject, RoomObject)", ro, room );

						}

						// Analytics are recorded once for the whole replacement, and the recent
						// list is not updated on this path.
						BeginCollectDragDropAnalyticsData( "PlaceSanitaryObject", $"{sani.BrandID}/{sani.ObjectID}" );
						return;
					}
				}
			}

			// Create room object
			RoomObject roomObject = new RoomObject( sani, true );
			Get.SaniSelector.CurrentRoomObject = roomObject;
			PlaceRoomObject( sender, roomObject );

			// The recent-items operation runs after the placement, and only when it is registered.
			string key = "void ElneNo::AddToRecentSanitary(ISanitary)";
			if ( Get.OperationManager.Exist( key ) ) {
				Get.OperationManager.Execute( key, sani );
			}
		}

		/// <summary>
		/// Selects the room object and starts the RoomObject tool. The mode is SaniFast for items
		/// whose database type is ROOM_OBJECT, and RoomObject otherwise; the mode message is sent
		/// only when the mode actually changes. An item whose SanitaryObject is null goes to
		/// RoomObject mode, and its analytics name becomes just '/'.
		/// </summary>
		private static void PlaceRoomObject( object sender, RoomObject roomObject ) {
			if ( roomObject != null ) {
				Get.SaniSelector.CurrentRoomObject = roomObject;
			}

			// Select UI mode
			WorkModes newWorkMode = ( roomObject.SanitaryObject?.DatabaseType == SanitaryDatabaseTypes.ROOM_OBJECT )
				? WorkModes.SaniFast
				: WorkModes.RoomObject;

			// Check is UI mode is incompatible with current
			if ( newWorkMode != Get.UIManager.WorkMode ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( sender, newWorkMode ) );
			}

			// Select tool type
			Get.UIManager.SetCurrentToolType( ToolTypes.RoomObject );

			BeginCollectDragDropAnalyticsData( "PlaceRoomObject", $"{roomObject.SanitaryObject?.BrandID}/{roomObject.SanitaryObject?.ObjectID}" );
		}

		/// <summary>
		/// Converts the database material into a RegionMaterial through MaterialsHelper, then
		/// places it like any other region material.
		/// </summary>
		public static void PlaceMaterial( object sender, MaterialDatabaseObject materialDatabaseObject ) {
			RegionMaterial material = MaterialsHelper.CreateRegionMaterial( materialDatabaseObject.MaterialObject );
			PlaceRegionMeterial( sender, material );
		}

		public static void PlaceRegionMeterial( object sender, RegionMaterial regionMaterial ) {
			// If to another mode
			if ( Get.UIManager.WorkMode != WorkModes.PlaceMaterial && Get.UIManager.WorkMode != WorkModes.Material ) {
				// PlaceMaterial and Material modes both keep the current mode; any other mode is
				// switched to PlaceMaterial.
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.PlaceMaterial ) );
			}

			// Ctrl is read from the keyboard state at the time of the call and chooses FillRegion
			// instead of TexturingRegion. During an auto start, that is the state while the drag
			// enters the view.
			bool applyToRoom = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

			// Set current material
			Get.CurrentTexture = regionMaterial;

			// Select UI mode
			Get.UIManager.SetCurrentToolType( applyToRoom ? ToolTypes.FillRegion : ToolTypes.TexturingRegion );
			BeginCollectDragDropAnalyticsData( "PlaceRegionMeterial", regionMaterial.Name );
		}

		/// <summary>
		/// Selects the tile for the current work mode, switching to PlaceTiles unless the mode is
		/// already PlaceTiles, Borders or TileComposition. When the LoadAutopattern operation
		/// exists and returns a schema, that schema becomes current. The tool then depends on the
		/// mode: none in composition, HorizontalBorder in Borders, PlaceDecorations in Decor, and
		/// otherwise FillRegion when Ctrl is held or SingleTile when it is not.
		/// </summary>
		public static void PlaceTile( Tile tile ) {
			if ( Get.UIManager.WorkMode != WorkModes.PlaceTiles && Get.UIManager.WorkMode != WorkModes.Borders && Get.UIManager.WorkMode != WorkModes.TileComposition ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.PlaceTiles ) );
			}
			Get.TileSelector.SelectTileInCurrentMorkMode( tile );

			TilingSchema ts = AutopatternHelper( tile );
			if ( ts != null ) {
				Get.TileSelector.CurrentTilingSchema = ts;
			}
			// Composition mode needs only the selection, so it returns before any tool, place mode
			// or analytics are set.
			if ( Get.UIManager.WorkMode == WorkModes.TileComposition ) return;
			if ( Get.UIManager.WorkMode == WorkModes.Borders ) {
				Get.UIManager.SetCurrentToolType( ToolTypes.HorizontalBorder );
			}
			else if ( Get.UIManager.WorkMode == WorkModes.Decor ) {
				Get.UIManager.SetCurrentToolType( ToolTypes.PlaceDecorations );
			}
			else {
				bool applyToRoom = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
				Get.UIManager.SetCurrentToolType( applyToRoom ? ToolTypes.FillRegion : ToolTypes.SingleTile ); // Apply tiles when drop
			}
			// The place mode is reset to TilingSchema for every drop outside composition mode, so
			// an earlier board or parquet place mode does not carry over.
			Get.UIManager.TilePlaceMode = TilePlaceModes.TilingSchema;
			BeginCollectDragDropAnalyticsData( "PlaceTile", $"{tile.Brand?.BrandID}/{tile.TileID}" );
		}

		/// <summary>
		/// The EdgeProfile tool is started in Edges mode; the edge object itself is used only for
		/// the analytics name, which is the brand ID and the object ID joined by an underscore.
		/// </summary>
		public static void PlaceEdge( EdgeObject edgeObject ) {
			if ( Get.UIManager.WorkMode != WorkModes.Edges ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.Edges ) );
			}

			Get.UIManager.SetCurrentToolType( ToolTypes.EdgeProfile );
			BeginCollectDragDropAnalyticsData( "PlaceEdge", $"{edgeObject.Series?.Brand?.EBrandID}_{edgeObject.EdgeObjectID}" );
		}

		/// <summary>
		/// Asks the tiling functionality for an automatic pattern for the tile. Returns null when
		/// the operation is not registered or its result is not a TilingSchema, and PlaceTile then
		/// keeps the current schema.
		/// </summary>
		private static TilingSchema AutopatternHelper( Tile _tile ) {
			string key = "TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)";
			if ( Get.OperationManager.Exist( key ) ) {
				return Get.OperationManager.Execute( key, _tile ) as TilingSchema;
			}
			return null;
		}

		/// <summary>
		/// Makes the parquet current and starts TilingRegion in ParquetSchema place mode. The mode
		/// message targets Parquet and is skipped only when the current mode is PlaceTiles.
		/// </summary>
		private static void PlaceParquet( Parquet parquet ) {
			if ( WorkModes.PlaceTiles != Get.UIManager.WorkMode ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.Parquet ) );
			}

			Get.ParquetSelector.CurrentParquet = parquet;

			Get.UIManager.SetCurrentToolType( ToolTypes.TilingRegion );
			Get.UIManager.TilePlaceMode = TilePlaceModes.ParquetSchema;
			BeginCollectDragDropAnalyticsData( "PlaceParquet", $"{parquet.Brand?.BrandID}_{parquet.TileID}" );
		}

		/// <summary>
		/// Loads the schema through the document serializer. A file that yields null changes
		/// nothing.
		/// </summary>
		public static void PlaceTilePattern( string pathToFile ) {
			TilingSchema tilingSchema = Document.Serializer.LoadTilingSchema( pathToFile );
			if ( tilingSchema == null ) {
				return;
			}
			PlaceTilePattern( tilingSchema );
		}

		/// <summary>
		/// Makes the schema current and starts TilingRegion in TilingSchema place mode. The
		/// analytics entry is recorded with an empty name.
		/// </summary>
		public static void PlaceTilePattern( TilingSchema tilingSchema ) {
			if ( WorkModes.PlaceTiles != Get.UIManager.WorkMode ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.PlaceTiles ) );
			}
			Get.TileSelector.CurrentTilingSchema = tilingSchema;
			Get.UIManager.SetCurrentToolType( ToolTypes.TilingRegion );
			Get.UIManager.TilePlaceMode = TilePlaceModes.TilingSchema;
			BeginCollectDragDropAnalyticsData( "PlaceTilePattern", "" );
		}

		/// <summary>
		/// Unlike the schema overload, the configuration is handed to the tiling functionality
		/// operation and the TilingSchema tool is used; TilePlaceMode is left as it is. A null
		/// configuration is ignored.
		/// </summary>
		public static void PlaceTilePattern( TilingSchemaConfiguration config ) {
			if ( config == null ) {
				return;
			}
			if ( Get.UIManager.WorkMode != WorkModes.PlaceTiles ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.PlaceTiles ) );
			}
			Get.OperationManager.Execute( "void TilingFunctionality::SetCurrentTSConfiguration(TilingSchemaConfiguration)", config );
			Get.UIManager.SetCurrentToolType( ToolTypes.TilingSchema );
			BeginCollectDragDropAnalyticsData( "PlaceTilePattern", "" );
		}

		/// <summary>
		/// The optimization tag is passed on as a plain object to SetTileOptimization; null is
		/// ignored. No analytics are recorded for this action.
		/// </summary>
		public static void OptimizeTile( object config ) {
			if ( config == null ) {
				return;
			}
			if ( Get.UIManager.WorkMode != WorkModes.PlaceTiles ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.PlaceTiles ) );
			}
			Get.OperationManager.Execute( "void TilingFunctionality::SetTileOptimization(TilingSchemaConfiguration)", config );
			Get.UIManager.SetCurrentToolType( ToolTypes.TilingOptimization );
		}

		/// <summary>
		/// Same steps as the floor board branch in ProcessDragData: Choose mode, the board made
		/// current, the TilingRegion tool, and WallTileBoard place mode.
		/// </summary>
		private static void PlaceWallTileBoard( WallTileBoard board ) {
			SwitchCommonWorkMode( WorkModes.Choose );
			Get.TileSelector.CurrentWallTileBoard = board;
			Get.UIManager.SetCurrentToolType( ToolTypes.TilingRegion );
			Get.UIManager.TilePlaceMode = TilePlaceModes.WallTileBoard;
			BeginCollectDragDropAnalyticsData( "PlaceWallTileBoard", board.Name );
		}

		/// <summary>
		/// Switches to Aperture mode and lets the level editor load the aperture and enable its
		/// tool. When that operation is not registered, only the mode changes.
		/// </summary>
		public static void PlaceAperture( ApertureDatabaseObject apertureDatabaseObject ) {
			SwitchCommonWorkMode( WorkModes.Aperture );
			string key = "void LevelEditor::LoadApertureAndEnableTool(ApertureDatabaseObject)";
			if ( Get.OperationManager.Exist( key ) ) {
				Get.OperationManager.Execute( key, apertureDatabaseObject );
			}
			BeginCollectDragDropAnalyticsData( "PlaceAperture", $"{apertureDatabaseObject.BrandName}/{apertureDatabaseObject.ID}" );
		}

		/// <summary>
		/// Switches to RoofDormer mode and activates the dormer tool for the entry's Type, when
		/// that operation is registered.
		/// </summary>
		public static void PlaceRoofDormer( RoofDormerDatabaseObject roofDormerDatabaseObject ) {
			SwitchCommonWorkMode( WorkModes.RoofDormer );
			string key = "void LevelEditor::ActivateRoofDormerTool(RoofDormerTypes)";
			if ( Get.OperationManager.Exist( key ) ) {
				Get.OperationManager.Execute( key, roofDormerDatabaseObject.Type );
			}
			BeginCollectDragDropAnalyticsData( "PlaceRoofDormer", $"{roofDormerDatabaseObject.BrandName}/{roofDormerDatabaseObject.ID}" );
		}

		/// <summary>
		/// The roof kind is chosen by comparing the entry's Name with three FrameworkStrings
		/// constants. Any other name throws NotSupportedException after the switch to Roof mode has
		/// already been sent; the exception reaches the catch of the calling handler.
		/// </summary>
		public static void PlaceRoof( RoofDatabaseObject roofDatabaseObject ) {
			SwitchCommonWorkMode( WorkModes.Roof );
			if ( roofDatabaseObject.Name == FrameworkStrings.ROOF_BEVEL ) {
				Get.UIManager.SetCurrentToolType( ToolTypes.RoofBevel );
			}
			else if ( roofDatabaseObject.Name == FrameworkStrings.ROOF_CORNER_MURAL ) {
				Get.UIManager.SetCurrentToolType( ToolTypes.RoofCorner );
			}
			else if ( roofDatabaseObject.Name == FrameworkStrings.ROOF_CORNER_MURAL_TRIANGULAR ) {
				Get.UIManager.SetCurrentToolType( ToolTypes.RoofCornerTriangular );
			}
			else {
				throw new NotSupportedException( "Unknown roof" );
			}
			BeginCollectDragDropAnalyticsData( "PlaceRoof", roofDatabaseObject.ID );
		}

		/// <summary>
		/// Sends an urgent mode change only when the target differs from the current mode.
		/// </summary>
		private static void SwitchCommonWorkMode( WorkModes workMode ) {
			if ( Get.UIManager.WorkMode != workMode ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, workMode ) );
			}
		}

		/// <summary>
		/// HTML takes precedence over a file drop. From HTML only the first pattern found is loaded
		/// (onlyFirst). From files only the first dropped file is read, through TileUtil rather
		/// than the document serializer that PlaceTilePattern(string) uses.
		/// </summary>
		private static void PlaceTilePatternFile( object sender, DragEventArgs e ) {
			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var res = LoadTilePatterns( e.Data.GetData( DataFormats.Html ) as string, true );
				if ( res.Count > 0 ) {
					PlaceTilePattern( res[0] );
				}
			}
			else if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = e.Data.GetData( DataFormats.FileDrop ) as string[];
				if ( files == null ) {
					return;
				}
				var pattern = TileUtil.LoadTilingSchemaFromFile( files[0] );
				if ( pattern == null ) {
					return;
				}
				PlaceTilePattern( pattern );
			}
		}

		/// <summary>
		/// Wall board counterpart of PlaceTilePatternFile, with the same HTML-first rule and the
		/// same choice of the first item.
		/// </summary>
		private static void PlaceWallTileBoardFileFile( object sender, DragEventArgs e ) {
			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var res = LoadWallTileBoards( e.Data.GetData( DataFormats.Html ) as string, true );
				if ( res.Count > 0 ) {
					PlaceWallTileBoard( res[0] );
				}
			}
			else if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = e.Data.GetData( DataFormats.FileDrop ) as string[];
				if ( files == null ) {
					return;
				}

				PlaceWallTileBoardFile( files[0] );
			}
		}

		/// <summary>
		/// A file that yields no board is ignored.
		/// </summary>
		public static void PlaceWallTileBoardFile( string pathToFile ) {
			var board = TileUtil.LoadWallTileBoardFromFile( pathToFile );
			if ( board == null ) {
				return;
			}

			PlaceWallTileBoard( board );
		}

		/// <summary>
		/// Opens a dropped project. The user is first asked to save a modified project, and Cancel
		/// stops the drop. HTML links and dropped archives are extracted into the Temporary folder
		/// under the projects path, while a ProjectDatabaseObject is opened where it lies.
		/// </summary>
		private static void PlaceProject( object sender, DragEventArgs e ) {

			if ( ( DialogResult )Get.OperationManager.Execute( "void MiroTo::AskForSaveProjectIfModified(void)" ) == DialogResult.Cancel ) {
				return;
			}

			// The owner form for loading comes from the sender when it is a PritezaView or a
			// UserControl; otherwise null is passed on.
			Form parentForm = null;

			var view = sender as PritezaView;
			var userControl = sender as UserControl;
			if ( view != null ) {
				parentForm = view.FindForm();
			}
			else if ( userControl != null ) {
				parentForm = userControl.FindForm();
			}

			// Archives are extracted into <ProjectsPath>\Temporary; for example, D:\Projects gives
			// D:\Projects\Temporary.
			var tempFolder = Path.Combine( Get.PritezaSettings.ProjectsPath, "Temporary" );

			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var project = LoadProjectFromHtml( e.Data.GetData( DataFormats.Html ) as string, tempFolder, true );
				if ( project != null ) {
					LoadProject( project, parentForm );
				}
			}
			else if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = e.Data.GetData( DataFormats.FileDrop ) as string[];
				if ( files == null ) {
					return;
				}
				// Only the first dropped file is extracted. When the extraction returns no record,
				// nothing is opened.
				var project = LoadProject( files[0], tempFolder );
				if ( project != null ) {
					LoadProject( project, parentForm );
				}
			} else {
				// With neither HTML nor files, the payload is read as a ProjectDatabaseObject,
				// which LoadProjecteFile ignores when it is absent.
				LoadProjecteFile(e.Data.GetData(typeof(ProjectDatabaseObject)) as ProjectDatabaseObject, parentForm);
			}
		}

		/// <summary>
		/// Builds a ProjectRecord from a .vpr path and opens it; for C:\p\House.vpr the name is
		/// 'House' and the folder is C:\p. A null entry is ignored.
		/// </summary>
		public static void LoadProjecteFile( ProjectDatabaseObject project, Form form )
		{
			if ( project == null ) {
				return;
			}

			var name = Path.GetFileName(project.FilePath).Replace(".vpr", "");
			var path = Path.GetDirectoryName( project.FilePath );
			var prj = new ProjectRecord( name ) { ProjectFolder = path };

			LoadProject(prj, form);
		}

		/// <summary>
		/// Creates a new main document and runs ChangeManager.PerformUpdate before the record is
		/// loaded into it, using the owner form.
		/// </summary>
		private static void LoadProject( ProjectRecord project, Form form ) {
			Get.DocumentManager.NewMainDocument();
			ChangeManager.PerformUpdate();
			Get.DocumentManager.LoadFromFile( project, true, true, form );
			BeginCollectDragDropAnalyticsData( "PlaceProjecte", project.Name );
		}

		/// <summary>
		/// Folder variant: the project name is the last segment of the folder, e.g. C:\Temp\Villa
		/// gives 'Villa'.
		/// </summary>
		private static void LoadProject( string projectFolder, Form form ) {
			Get.DocumentManager.NewMainDocument();
			ChangeManager.PerformUpdate();
			var project = new ProjectRecord( Path.GetFileName( projectFolder ) );
			project.ProjectFolder = projectFolder;
			Get.DocumentManager.LoadFromFile( project, true, true, form );
			BeginCollectDragDropAnalyticsData( "PlaceProjecteFolder", projectFolder );
		}

		/// <summary>
		/// Copies a dropped project folder into Temporary and opens the copy, not the original
		/// folder. Only the first dropped path is used, and only file-drop payloads are handled.
		/// </summary>
		private static void PlaceProjectFolder( object sender, DragEventArgs e ) {

			if ( ( DialogResult )Get.OperationManager.Execute( "void MiroTo::AskForSaveProjectIfModified(void)" ) == DialogResult.Cancel ) {
				return;
			}

			Form parentForm = null;

			var view = sender as PritezaView;
			var userControl = sender as UserControl;
			if ( view != null ) {
				parentForm = view.FindForm();
			}
			else if ( userControl != null ) {
				parentForm = userControl.FindForm();
			}

			if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = e.Data.GetData( DataFormats.FileDrop ) as string[];
				if ( files == null ) {
					return;
				}
				// The copy target is <ProjectsPath>\Temporary\<folder name>; for example, dropping
				// C:\Work\Villa gives …\Temporary\Villa. ExistingFilesBehavior.PromptUser governs
				// files that already exist there.
				var tempFolder = Path.Combine( Get.PritezaSettings.ProjectsPath, "Temporary" ) + $@"\{Path.GetFileName( files[0] )}";

				new CopyDirectoryOperation( files[0], tempFolder, ExistingFilesBehavior.PromptUser ).Run();

				LoadProject( tempFolder, parentForm );
			}
		}

		/// <summary>
		/// Opens a project published on a server page. After the save prompt, the HTML is scanned
		/// for a project preview link, the archive is downloaded and unpacked into Temporary, and
		/// the folder returned by the unpacking is opened. Only HTML payloads are handled.
		/// </summary>
		private static void PlaceServerProject( object sender, DragEventArgs e ) {

			if ( ( DialogResult )Get.OperationManager.Execute( "void MiroTo::AskForSaveProjectIfModified(void)" ) == DialogResult.Cancel ) {
				return;
			}

			Form parentForm = null;

			var view = sender as PritezaView;
			var userControl = sender as UserControl;
			if ( view != null ) {
				parentForm = view.FindForm();
			}
			else if ( userControl != null ) {
				parentForm = userControl.FindForm();
			}

			var tempFolder = Path.Combine( Get.PritezaSettings.ProjectsPath, "Temporary" );

			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var path = LoadServerProject( e.Data.GetData( DataFormats.Html ) as string, tempFolder, true );
				LoadProject( path, parentForm );
			}
		}

		/// <summary>
		/// A server sanitary object is wrapped in a RoomObject built with false as its second
		/// argument, where catalogue items use true.
		/// </summary>
		private static void PlaceServerSanitaryObject( object sender, DragEventArgs e ) {
			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var sanitary = LoadServerSanitaryObject( e.Data.GetData( DataFormats.Html ) as string );
				if ( sanitary != null ) {
					RoomObject roomObject = new RoomObject(sanitary, false);
					PlaceRoomObject( sender, roomObject );
				}
			}
		}

		/// <summary>
		/// Imports a model fetched from the warehouse page only when the returned path exists; a
		/// null result fails File.Exists, so nothing is imported.
		/// </summary>
		private static void PlaceSketchUpWarehouseFile( object sender, DragEventArgs e ) {

			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var exportPath = LoadSketchUpWarehouseFile( e.Data.GetData( DataFormats.Html ) as string, true );
				if ( File.Exists( exportPath ) ) {
					LoadGeometryFile( exportPath );
				}
			}
		}

		/// <summary>
		/// Imports the first dropped file whose extension IsSupportedGeometryFileFormat accepts;
		/// the other files in the list are ignored.
		/// </summary>
		private static void PlaceGeometryFile( object sender, IDataObject dataObj ) {
			string[] files = ( string[] )dataObj.GetData( DataFormats.FileDrop );
			if ( files == null ) {
				return;
			}
			foreach ( string file in files ) {
				if ( IsSupportedGeometryFileFormat( file ) ) {
					LoadGeometryFile( file );
					return;
				}
			}
		}

		/// <summary>
		/// The import goes through the 3D view's ImportObject3D operation, with true and the path
		/// as arguments.
		/// </summary>
		private static void LoadGeometryFile( string path ) {
			Get.OperationManager.Execute( "void Irrlicht3DView::ImportObject3D(bool)", true, path );
		}

		/// <summary>
		/// Downloads the group objects linked from HTML. Each download or image link that
		/// IsVeltaZaFile recognises becomes a download URL: preview-style names become a request to
		/// the publishing host, and other extensions are swapped for .VeltaZa and made absolute. A
		/// loaded object without an order number takes the file name, minus any '_vi3d' suffix, as
		/// its order number. With onlyFirst the loop stops after the first object that loads.
		/// </summary>
		public static List<Priteza.Datamodel.Architect.GroupObjects.GroupObject> LoadGroupObjects( string htmlSource, bool onlyFirst = false ) {
			var groupObjects = new List<Priteza.Datamodel.Architect.GroupObjects.GroupObject>();
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			foreach ( var url in urls ) {
				if ( IsVeltaZaFile( url.LocalPath ) ) {
					Uri path = url;
					var name = Path.GetFileNameWithoutExtension(url.LocalPath).ToLowerInvariant();

					// Matches names in which the preview prefix starts at index 9 or later. The ID
					// is everything after the first underscore; for example, with the first '_' at
					// index 4, the ID starts at index 5.
					if ( name.IndexOf(Object360PreviewFile.FILE_NAME_PREFIX.ToLowerInvariant()) > 8 ) {
						int startIndex = name.IndexOf("_") + 1;
						var ID = name.Substring(startIndex, name.Length - startIndex);
						// The account name and password come from settings. The password goes
						// through HideString and then EncryptToString before it is placed in the
						// query string.
						string accessKey = StringCoderHelper.EncryptToString(StringCoderHelper.HideString(Get.PritezaSettings.GetPriteza360AccountPassword()));
						string email = Get.PritezaSettings.GetPriteza360AccountName();
						path = new Uri( $"https://{Get.PritezaSettings.PritezaPublishingHost}/download/VeltaZaObject?id={ID}&email={email}&accesskey={accessKey}" );
					}
					else if ( Path.GetExtension( url.LocalPath ).ToLowerInvariant() != ".VeltaZa".ToLowerInvariant() ) {
						// Other links are rewritten to the same path with a .VeltaZa extension;
						// for example, /m/chair_vi3d.jpg becomes /m/chair_vi3d.VeltaZa before
						// being made absolute.
						path = GetAbsolutePath( url.LocalPath.Replace( Path.GetExtension( url.LocalPath ), ".VeltaZa" ), url );
					}
					
					var go = GroupObjectUtil.LoadVeltaZaFile(WebDownloader.DownloadFile(path, true), true);
					if ( go != null ) {
						if ( string.IsNullOrEmpty( go.Details.OrderNumber ) ) {
							// The order number comes from the downloaded URL's path:
							// '/m/chair_vi3d.VeltaZa', lowercased and stripped of '_vi3d', gives
							// 'chair'.
							go.Details.OrderNumber = Path.GetFileNameWithoutExtension( path.LocalPath.ToLowerInvariant().Replace( "_vi3d", "" ) );
						}
						groupObjects.Add( go );
						if ( onlyFirst ) break;
					}
				}
			}
			return groupObjects;
		}

		/// <summary>
		/// Uses the same link scan for .tile files or names ending in '_tile'. A link such as
		/// /t/red_tile.jpg is rewritten to /t/red_tile.tile. history holds the absolute URIs
		/// already loaded, so a tile linked both as an anchor and as an image is downloaded once. A
		/// load that fails is not recorded, so a later link to the same URI is tried again.
		/// </summary>
		public static List<Tile> LoadTiles( string htmlSource, bool onlyFirst = false ) {
			var tiles = new List<Tile>();
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			List<string> history = new List<string>();
            foreach ( var url in urls ) {
				if ( IsTileFileFormat( url.LocalPath ) ) {
					Uri path = url;
					if ( Path.GetExtension( url.LocalPath ).ToLowerInvariant() != ".tile".ToLowerInvariant() ) {
						path = GetAbsolutePath( url.LocalPath.Replace( Path.GetExtension( url.LocalPath ), ".tile" ), url );
					}

                    if ( !history.Contains(path.AbsoluteUri) ) {
						var tile = TileUtil.LoadFromFile( WebDownloader.DownloadFile( path, true ) );
						if ( tile != null ) {
							tiles.Add( tile );
							history.Add(path.AbsoluteUri);
							if ( onlyFirst ) break;
						}
					}
				}
			}
			return tiles;
		}

		public static Tile LoadServerTile( string htmlSource ) {
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			foreach ( var url in urls ) {
				if ( IsServerTileFile( url.LocalPath ) ) {
					var guid = url.LocalPath.ToLowerInvariant().Replace( "/tileobject", "" ).Replace( ".jpg", "" ).Replace( "/", "" );
					var path = "http://" + url.Host + ":" + url.Port + "/downloadtile" + guid;
					return TileUtil.LoadFromFile( WebDownloader.DownloadFile( new Uri( path ), true ) );
				}
			}
			return null;
		}

		/// <summary>
		/// Sanitary counterpart of LoadServerTile: the '/saniobject' prefix and any .jpg or .png
		/// are removed, the ID is appended to /downloadsani, and the download is read by
		/// TileUtil.LoadSanitaryObjectFromFile.
		/// </summary>
		public static ISanitary LoadServerSanitaryObject( string htmlSource ) {
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			foreach ( var url in urls ) {
				if ( IsServerSanitaryFile( url.LocalPath ) ) {
					var guid = url.LocalPath.ToLowerInvariant().Replace( "/saniobject", "" ).Replace( ".jpg", "" ).Replace( ".png", "" ).Replace( "/", "" );
					var path = "http://" + url.Host + ":" + url.Port + "/downloadsani" + guid;
					return TileUtil.LoadSanitaryObjectFromFile(WebDownloader.DownloadFile(new Uri(path), true));
				}
			}
			return null;
		}

		/// <summary>
		/// Pattern counterpart of LoadTiles, which rewrites links that do not end in .tpat to .tpat
		/// before downloading.
		/// </summary>
		public static List<TilingSchema> LoadTilePatterns( string htmlSource, bool onlyFirst = false ) {
			var tilingSchemas = new List<TilingSchema>();
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			List<string> history = new List<string>();
            foreach ( var url in urls ) {
				if ( IsTilePatternFile( url.LocalPath ) ) {
					Uri path = url;
					if ( Path.GetExtension( url.LocalPath ).ToLowerInvariant() != ".tpat".ToLowerInvariant() ) {
						path = GetAbsolutePath( url.LocalPath.Replace( Path.GetExtension( url.LocalPath ), ".tpat" ), url );
					}
					
					if ( !history.Contains( path.AbsoluteUri ) ) {
						var schema = TileUtil.LoadTilingSchemaFromFile( WebDownloader.DownloadFile( path, true ) );
						if ( schema != null ) {
							tilingSchemas.Add( schema );
							history.Add(path.AbsoluteUri);
							if ( onlyFirst ) break;
						}
					}
				}
			}
			return tilingSchemas;
		}

		/// <summary>
		/// Wall-board counterpart of LoadTiles, which rewrites links that do not end in .wboard to
		/// .wboard and skips URIs already loaded.
		/// </summary>
		public static List<WallTileBoard> LoadWallTileBoards( string htmlSource, bool onlyFirst = false ) {
			var boards = new List<WallTileBoard>();
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			List<string> history = new List<string>();
			foreach ( var url in urls ) {
				if ( IsWallTileBoardFile( url.LocalPath ) ) {
					Uri path = url;
					if ( Path.GetExtension( url.LocalPath ).ToLowerInvariant() != ".wboard".ToLowerInvariant() ) {
						path = GetAbsolutePath( url.LocalPath.Replace( Path.GetExtension( url.LocalPath ), ".wboard" ), url );
					}

					if ( !history.Contains( path.AbsoluteUri ) ) {
						var board = TileUtil.LoadWallTileBoardFromFile( WebDownloader.DownloadFile( path, true ) );
						if ( board != null ) {
							boards.Add( board );
							history.Add(path.AbsoluteUri);
							if ( onlyFirst ) break;
						}
					}
				}
			}
			return boards;
		}

		/// <summary>
		/// Downloads the first project link and extracts it into destPath. Links that do not end in
		/// .vprz or .zip are rewritten to .vprz. The first matching link ends the search, whatever
		/// the extraction returns.
		/// </summary>
		public static Document.ProjectRecord LoadProjectFromHtml( string htmlSource, string destPath, bool onlyFirst = false ) {
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );			
			List<string> history = new List<string>();
            foreach ( var url in urls ) {
				if ( IsProjectFile( url.LocalPath ) ) {
					Uri dest = url;
					string extension = Path.GetExtension( url.LocalPath ).ToLowerInvariant();
					if ( extension != ".vprz" && extension != ".zip" ) {
						dest = GetAbsolutePath( url.LocalPath.Replace( extension, ".vprz" ), url );
					}

                    if ( !history.Contains( dest.AbsoluteUri ) ) {
						var project = LoadProject( WebDownloader.DownloadFile( dest, true ), destPath );
						history.Add( dest.AbsoluteUri );
						return project;
					}
				}
			}
			return null;
		}

		public static string LoadServerProject( string htmlSource, string destPath, bool onlyFirst = false ) {
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
			foreach ( var url in urls ) {
				if ( IsServerProjectFile( url.LocalPath ) ) {
					var docID = url.LocalPath.ToLowerInvariant().Replace( "/projectpreview-", "" ).Replace( "/", "" );
					var path = "http://" + url.Host + ":" + url.Port + "/downloadvpr" + docID;
					var tempArchive = WebDownloader.DownloadFile( new Uri( path ), true );
					var res = InternalLoadServerProject( tempArchive,destPath );
					File.Delete( tempArchive );
					return res;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the whole archive into memory and lets WebDownloader.ReadPorojectFilesFromBuffer
		/// unpack it into destPath.
		/// </summary>
		private static string InternalLoadServerProject(string tempArchive, string destPath) {
			return WebDownloader.ReadPorojectFilesFromBuffer( File.ReadAllBytes( tempArchive ), destPath );
		}

		/// <summary>
		/// Extraction is handed to the ExtractProject operation with the archive path and the
		/// destination, and its result is cast to ProjectRecord.
		/// </summary>
		public static Document.ProjectRecord LoadProject( string folder, string destPath ) {
			return ( Document.ProjectRecord )Get.OperationManager.Execute( "void MiroTo::ExtractProject(string archivePath, string path)", folder, destPath );
		}

		/// <summary>
		/// Downloads a model linked from the warehouse page and returns a file that the 3D import
		/// can read. Only download links are scanned here, not image links, and HTML-encoded
		/// '&amp;amp;' is decoded before the download. A URL containing '.skp' is renamed to a .skp
		/// file and returned. Otherwise the download is extracted as a zip into a new GUID-named
		/// folder beside it, and the first .dae file is returned, looking in a 'models' subfolder
		/// first. Returns null when nothing usable is found.
		/// </summary>
		public static string LoadSketchUpWarehouseFile( string htmlSource, bool onlyFirst = false ) {
			var source = htmlSource;
			var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
			List<string> history = new List<string>();
			foreach ( var url in urls ) {
				if ( IsSketchUpWarehouse( url.AbsoluteUri ) ) {
					var path = url;
					path = new Uri( path.AbsoluteUri.Replace( "&amp;", "&" ), UriKind.Absolute );
					if ( !history.Contains(path.AbsoluteUri) ) {
						var skp = WebDownloader.DownloadFile( path, true );

						var directory = Path.Combine( Path.GetDirectoryName( skp ), Guid.NewGuid().ToString().Replace( "-", "" ) );
						// If a folder with the random name already exists, FileNameGenerator
						// supplies a numbered name instead.
						if ( Directory.Exists( directory ) ) {
							directory = FileNameGenerator.GenerateNextFolderName( directory + "##", '#' );
						}

						// '.skp' anywhere in the URL also counts, e.g. a query such as
						// ?file=model.skp&v=2, whose extension as seen by Path.GetExtension is not
						// .skp.
						bool skipZip = Path.GetExtension( path.AbsoluteUri ).ToLowerInvariant() == ".skp";
						if ( !skipZip ) {
							skipZip = path.AbsoluteUri.LastIndexOf( ".skp", StringComparison.Ordinal ) != -1;
						}

						if ( skipZip ) {
							var outSkp = Path.ChangeExtension( skp, ".skp" );
							File.Move( skp, outSkp );
							return outSkp;
						}

						var zip = new Util.ZipCompression.Zip.ZipCompressionHelper();
						zip.CreateEmptyDirectories = true;
						// Extraction errors are not reported here.
						try {
							zip.ExtractZip( skp, directory );
						}
						catch {
						}

						string[] files;
						if ( Directory.Exists( Path.Combine( directory, "models" ) ) ) {
							files = Directory.GetFiles( Path.Combine( directory, "models" ), "*.dae" );
						}
						else {
							files = Directory.GetFiles( directory, "*.dae" );
						}
						if ( files.Length != 0 ) {
							return files[0];
						}
						// A zip without any .dae is added to history; with onlyFirst the search
						// stops after it.
						history.Add(path.AbsoluteUri);
						if ( onlyFirst ) {
							break;
						}
					}
				}
			}
			return null;
		}

		/// <summary>Builds an absolute path based on an absolute path a relative link and informaiton about original URI</summary>
		/// <remarks>E.g. both \path\to\something.txt and path/to/something.txt point to the same file as .htmlpage coming from example.com</remarks>
		/// <param name="link">An absolute path or a relative link to a file</param>
		/// <param name="originUrl">The URI that linked to the resource (as in, where did we see it from?)</param>
		private static Uri GetAbsolutePath( string link, Uri originUrl ) {
			Uri path;
			if ( !CheckAbsoluteFilePath( link ) ) {
				path = new Uri( new Uri( originUrl.Scheme + "://" + originUrl.Host ), link );
			}
			else {
				path = new Uri( link );
			}
			return path;
		}

		/// <summary>
		/// True only when the link's path root names a fixed drive present on this machine, e.g.
		/// 'C:\' for C:\data\a.tile. A URL path such as /files/a.tile has the root '\', which
		/// matches no drive.
		/// </summary>
		private static bool CheckAbsoluteFilePath( string link ) {
			string drive = Path.GetPathRoot( link );
			// let's get all drives
			DriveInfo[] alldrives = DriveInfo.GetDrives();
			foreach ( DriveInfo d in alldrives ) {
				if ( d.Name != drive ) {
					continue;
				}

				if ( d.DriveType == DriveType.Fixed ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Applies a material dragged from the explorer together with its UV transform. In the 3D
		/// view it is applied directly to the region under the mouse, when sender can pick one.
		/// Otherwise a clone is registered through CopyMaterial, made current, and the PasteTexture
		/// tool is started after a switch to PlaceMaterial mode.
		/// </summary>
		private static void PlaceExplorerMaterial( object sender, ExplorerMaterialDragWrapper wrapper )
		{
			var material = wrapper.Material as RegionMaterial;
			if (Get.UIManager.ViewMode == ViewModes.View3D)
            {
				var provider = sender as IPickableProvider;
				if (provider != null)
                {
					var region = provider.GetRegionUnderMouse();

					if (region != null)
                    {
						Get.OperationManager.Execute( "void MiroTo::TextureRegion(Material material, Region region, AffineTransform uvtTransform)", material, region, wrapper.UVTransform);
                    }
                }
            }
			else
            {
				// The clone is registered and made current, so the paste works on a separate copy
				// and the wrapper's material is not the one handed on.
				var newMaterial = (RegionMaterial)material.Clone();
				var transform = wrapper.UVTransform;
				if ( Get.UIManager.ViewMode != ViewModes.View3D && Get.UIManager.WorkMode != WorkModes.PlaceMaterial ) {
					Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.PlaceMaterial ) );
				}
				else if (Get.UIManager.ViewMode == ViewModes.View3D)
                {
					if ( Get.UIManager.WorkMode != WorkModes.PlaceMaterial && Get.UIManager.WorkMode != WorkModes.Material ) {
						Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( null, WorkModes.PlaceMaterial ) );
					}
				}
				Get.OperationManager.Execute( "void MiroTo::CopyMaterial(Material material, AffineTransform uvtTransform)", newMaterial, transform );
				Get.CurrentTexture = newMaterial;
				Get.UIManager.SetCurrentToolType( ToolTypes.PasteTexture );
			}

			BeginCollectDragDropAnalyticsData( "PlaceMaterialFromExplorer", material.Name );
		}

		/// <summary>
		/// Replaces the diffuse map of the material under the mouse with the first dropped image.
		/// The original is cloned and both the old and the new material go to the AssignMaterial
		/// operation, instead of the scene's material being edited in place. Nothing happens when
		/// there is no picker, no material under the mouse or no file list.
		/// </summary>
		private static void PlaceTextureFromExplorer( object sender, DragEventArgs e ) {
			var provider = sender as IPickableProvider;
			if ( provider == null ) {
				return;
			}

			Material material = provider.GetMaterialUnderMouse();
			if ( material == null ) {
				return;
			}

			// With autoConvert false, only the exact FileDrop format is accepted.
			string[] files = e.Data.GetData( DataFormats.FileDrop, false ) as string[];
			if ( files == null ) {
				return;
			}
			var copiedMaterial = ( Material )material.Clone();
			copiedMaterial.DiffuseMap = new UserImageTextureSource( files[ 0 ] );
			Get.OperationManager.Execute( "void MiroTo::AssignMaterial(Material oldMaterial, Material newMaterial)",
				material, copiedMaterial );

			BeginCollectDragDropAnalyticsData( "PlaceSingleImageFile", material.Name );
		}

		/// <summary>
		/// Replaces the material under the mouse with the dropped material itself, not a copy.
		/// Dropping a material onto the same material does nothing.
		/// </summary>
		private static void AssignMaterial( object sender, Material materialToSet, DragEventArgs e ) {
			var provider = sender as IPickableProvider;
			if ( provider != null ) {
				Material systemMaterial = provider.GetMaterialUnderMouse();
				if ( systemMaterial != null && materialToSet != systemMaterial ) {
					Get.OperationManager.Execute( "void MiroTo::AssignMaterial(Material oldMaterial, Material newMaterial)",
						systemMaterial, materialToSet );

					BeginCollectDragDropAnalyticsData( "PlaceMaterial", systemMaterial.Name );
				}
			}
		}

		/// <summary>
		/// Clones the material under the mouse, applies the variation to the clone and assigns it
		/// through the operation, so the picked material stays unchanged until the operation swaps
		/// it.
		/// </summary>
		private static void AssignMaterialTemplateVariation( object sender, MaterialTemplateVariation templateVariationToSet, DragEventArgs e ) {
			var provider = sender as IPickableProvider;
			if ( provider != null ) {
				Material systemMaterial = provider.GetMaterialUnderMouse();
				if ( systemMaterial != null ) {
					var copiedMaterial = ( Material )systemMaterial.Clone();
					templateVariationToSet.Apply( copiedMaterial );
					Get.OperationManager.Execute( "void MiroTo::AssignMaterial(Material oldMaterial, Material newMaterial)",
						systemMaterial, copiedMaterial );

					BeginCollectDragDropAnalyticsData( "PlaceMaterialTemplateVariation", copiedMaterial.Name );
				}
			}
		}

		/// <summary>
		/// Template counterpart of AssignMaterialTemplateVariation: the template is applied to a
		/// clone of the picked material, and the clone is assigned.
		/// </summary>
		private static void AssignMaterialTemplate( object sender, MaterialTemplate materialTemplate, DragEventArgs e ) {
			var provider = sender as IPickableProvider;
			if ( provider != null ) {
				Material systemMaterial = provider.GetMaterialUnderMouse();
				if ( systemMaterial != null ) {
					var copiedMaterial = ( Material )systemMaterial.Clone();
					materialTemplate.Apply( copiedMaterial );
					Get.OperationManager.Execute( "void MiroTo::AssignMaterial(Material oldMaterial, Material newMaterial)",
						systemMaterial, copiedMaterial );

					BeginCollectDragDropAnalyticsData( "PlaceMaterialTemplate", copiedMaterial.Name );
				}
			}
		}

		/// <summary>
		/// HTML first, then files. Each path loads one group object and places it, and analytics
		/// record which source kind was used.
		/// </summary>
		private static void PlaceVeltaZaObject( object sender, DragEventArgs e ) {
			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var go = LoadGroupObjects( e.Data.GetData( DataFormats.Html ) as string, true );
				if ( go.Count > 0 ) {
					PlaceVeltaZaObject( sender, go[ 0 ] );
					BeginCollectDragDropAnalyticsData( "PlaceVeltaZaFile", "Html" );
				}
			}
			else if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = e.Data.GetData( DataFormats.FileDrop ) as string[];
				if ( files == null ) {
					return;
				}
				var go = GroupObjectUtil.LoadVeltaZaFile( files[ 0 ], true );
				if ( go == null ) {
					return;
				}
				PlaceVeltaZaObject( sender, go );
				BeginCollectDragDropAnalyticsData( "PlaceVeltaZaFile", "FileDrop" );
			}
		}

		/// <summary>
		/// Tile counterpart of PlaceTilePatternFile: the first tile found in HTML, or the first
		/// dropped file, goes to PlaceTile.
		/// </summary>
		private static void PlaceTileFile( object sender, DragEventArgs e ) {
			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var res = LoadTiles( e.Data.GetData( DataFormats.Html ) as string, true );
				if ( res.Count > 0 ) {
					PlaceTile( res[ 0 ] );
				}
			}
			else if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = e.Data.GetData( DataFormats.FileDrop ) as string[];
				if ( files == null ) {
					return;
				}
				var tile = TileUtil.LoadFromFile( files[ 0 ] );
				if ( tile == null ) {
					return;
				}
				PlaceTile( tile );
			}
		}

		/// <summary>
		/// Only HTML payloads are handled; a server link that yields no tile is ignored.
		/// </summary>
		private static void PlaceServerTile( object sender, DragEventArgs e ) {
			if ( e.Data.GetDataPresent( DataFormats.Html ) ) {
				var tile = LoadServerTile( e.Data.GetData( DataFormats.Html ) as string );
				if ( tile != null ) {
					PlaceTile( tile );
				}
			}
		}

		/// <summary>
		/// A group with exactly one child that is also its only room object is placed as a plain
		/// room object. That object gets a default connector, the group's default mounting height
		/// and an origin at its bottom face. Any larger group is placed as a group.
		/// </summary>
		public static void PlaceVeltaZaObject( object sender, GroupObject groupObject ) {
			var roomObjects = groupObject.RoomObjects;
			if ( groupObject.Children.Count == 1 && roomObjects.Count == 1 ) {
				var roomObject = roomObjects.First();
				roomObject.Connector = new DefaultConnector();
				roomObject.MountingHeight = groupObject.GetDefaultMountingHeight();
				roomObject.ObjectOrigin = RoomObject.ObjectOrigins.BottomFace;
				PlaceRoomObject( sender, roomObject );
			}
			else {
				PlaceGroupObject( sender, groupObject );
			}
		}

		/// <summary>
		/// The group's main room object decides the mode. Kitchen items always send a Kitchen mode
		/// message, even when already in that mode; other groups switch to Mural unless the mode is
		/// already Mural or RoomObject. The group then becomes current and the CustomMural tool
		/// starts.
		/// </summary>
		public static void PlaceGroupObject( object sender, GroupObject groupObject ) {
			var mainRO = IDMUtils.GetMainRoomObjectOfGroup( groupObject );
			var targetMode = ( mainRO?.SanitaryObject?.DatabaseType == SanitaryDatabaseTypes.KITCHEN) ? WorkModes.Kitchen : WorkModes.Mural;

			if (targetMode == WorkModes.Kitchen)
				Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(sender, targetMode));
			else if ( Get.UIManager.WorkMode != WorkModes.Mural && Get.UIManager.WorkMode != WorkModes.RoomObject ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( sender, WorkModes.Mural ) );
			}

			Get.GroupObjectSelector.Current = groupObject;

			Get.UIManager.SetCurrentToolType( ToolTypes.CustomMural );
			BeginCollectDragDropAnalyticsData( "PlaceGroupObject", groupObject.Name );
		}

		/// <summary>
		/// Maps the mural entry's ID to a drawing tool by comparing it with FrameworkStrings
		/// constants. An unknown ID throws, after the switch to Mural mode has already been sent.
		/// The chosen tool type's name is the analytics label.
		/// </summary>
		public static void PlaceMural( object sender, MuralDatabaseObject muralDatabaseObject ) {
			SwitchCommonWorkMode( WorkModes.Mural );
			ToolTypes toolType;
			if ( muralDatabaseObject.ID == FrameworkStrings.BLOCK_MURAL ) {
				toolType = ToolTypes.BlockMural;
			}
			else if ( muralDatabaseObject.ID == FrameworkStrings.DIVIDER_MURAL ) {
				toolType = ToolTypes.DividerMural;
			}
			else if ( muralDatabaseObject.ID == FrameworkStrings.FREE_DIVIDER ) {
				toolType = ToolTypes.DrawOutlinedMural;
			}
			else if ( muralDatabaseObject.ID == FrameworkStrings.FREE_MURAL ) {
				toolType = ToolTypes.DrawFreeMural;
			}
			else if ( muralDatabaseObject.ID == FrameworkStrings.CORNER_MURAL ) {
				toolType = ToolTypes.CornerMural;
			}
			else if ( muralDatabaseObject.ID == FrameworkStrings.COLUMN_MURAL ) {
				toolType = ToolTypes.ColumnMural;
			}
			else if ( muralDatabaseObject.ID == FrameworkStrings.PIPE_SHAFT ) {
				toolType = ToolTypes.PipeShaftMural;
			}
			else if ( muralDatabaseObject.ID == FrameworkStrings.COUNTERTOP ) {
				toolType = ToolTypes.CountertopMural;
			}
			else {
				throw new NotSupportedException( "Unknown mural" );
			}
			Get.UIManager.SetCurrentToolType( toolType );
			BeginCollectDragDropAnalyticsData("PlaceMural", toolType.ToString());
		}

		/// <summary>
		/// The path comes from a CustomMuralDatabaseObject when one is present, and otherwise from
		/// the dropped text, which IsCustomMuralFilePath has already required to end in .vcm.
		/// </summary>
		private static void PlaceCustomMural( object sender, DragEventArgs e ) {
			string path = null;
			if ( e.Data.GetData( typeof( CustomMuralDatabaseObject ) ) is CustomMuralDatabaseObject ) {
				path = ( e.Data.GetData( typeof( CustomMuralDatabaseObject ) ) as CustomMuralDatabaseObject ).Path;
			}
			else if ( e.Data.GetDataPresent( DataFormats.Text ) ) {
				path = ( string )e.Data.GetData( DataFormats.Text );
			}

			if ( path == null ) {
				return;
			}
			PlaceGroup( sender, path );
		}

		/// <summary>
		/// Loads the group file; a file that yields null is ignored.
		/// </summary>
		public static void PlaceGroup( object sender, string groupFileName ) {
			Priteza.Datamodel.Architect.GroupObjects.GroupObject go = GroupObjectUtil.LoadGroupObject( groupFileName );
			if ( go == null ) {
				return;
			}

			PlaceGroupObject( sender, go );
		}

		/// <summary>
		/// .xml entries are label definitions built directly from the file. Other entries are made
		/// relative to the user's output symbols folder and passed to the string overload, which
		/// prefixes that folder again. For example, with folder C:\Sym\ and path
		/// C:\Sym\doors\d1.abc, the overload receives 'doors\d1.abc'. No analytics are recorded on
		/// the .xml path.
		/// </summary>
		public static void PlaceOutputSymbol( OutputSymbolsDatabaseObject databaseObject ) {
			if ( databaseObject == null || databaseObject.Path == null ) {
				return;
			}

			string outputSymbolsPath = Get.PritezaSettings.CurrentUserSettings.OutputSymbolsPath;
			string path = databaseObject.Path;
			if ( path.EndsWith( ".xml" ) ) {
				TextLabelXmlSerializer.LabelProperties properties = TextLabelXmlSerializer.ReadLabelProperties( path );
				if ( properties == null ) {
					return;
				}
				Label item = LabelConstructor.Construct( new AssociatedMode(),
					new Rectangle2D( properties.Size.Width, properties.Size.Height ),
					properties.Text, properties.FontData, properties.Hatch,
					properties.HatchProperties );
				item.FrameColor = properties.FrameColor;
				Get.OutputSymbolSelector.CurrentSymbol = item;
				Get.UIManager.SetCurrentToolType( ToolTypes.PlaceLabelFromLibrary );
			}
			else {
				if ( databaseObject.Path.StartsWith( outputSymbolsPath ) ) {
					path = databaseObject.Path.Substring( outputSymbolsPath.Length, databaseObject.Path.Length - outputSymbolsPath.Length );
				}
				PlaceOutputSymbol( path );
			}
		}

		/// <summary>
		/// Returns early unless the file exists under OutputSymbolsPath + filename. Label files are
		/// read from the labels folder by file name alone. Other symbols are built by
		/// OutputSymbolConstructor from the name without its last four characters, e.g.
		/// 'doors\d1.abc' becomes 'doors\d1'.
		/// </summary>
		public static void PlaceOutputSymbol( string filename ) {
			if ( !File.Exists( IOUtils.FixPathSlashes(Get.PritezaSettings.CurrentUserSettings.OutputSymbolsPath + filename) ) ) {
				return;
			}
			if ( OutputSymbolConstructor.IsLabel( filename ) ) {
				var path = Path.Combine( Get.PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath,
					Path.GetFileName( filename ) )
					;

				path = IOUtils.FixPathSlashes(path);
				
				var labelProperties = TextLabelXmlSerializer.ReadLabelProperties( path );

				if ( labelProperties == null ) {
					return;
				}

				var ss = new Rectangle2D( labelProperties.Size.Width, labelProperties.Size.Height );

				Label item = LabelConstructor.Construct( new AssociatedMode(),
					ss, labelProperties.Text, labelProperties.FontData,
					labelProperties.Hatch, labelProperties.HatchProperties );

				item.FrameColor = labelProperties.FrameColor;

				Get.OutputSymbolSelector.CurrentSymbol = item;
				Get.UIManager.SetCurrentToolType( ToolTypes.PlaceLabelFromLibrary );
			}
			else {
				Get.OutputSymbolSelector.CurrentSymbol = OutputSymbolConstructor.Construct( new AssociatedMode(),
					filename.Remove( filename.Length - 4, 4 ) );
				Get.UIManager.SetCurrentToolType( ToolTypes.OutputSymbol );
			}

			BeginCollectDragDropAnalyticsData( "PlaceOutputSymbol", filename );
		}

		/// <summary>
		/// Asks before the current shower drain group (the tool's group) is replaced by one with other data; true when the
		/// user declines, so that the current group stays.
		/// </summary>
		public static bool ShowPromptOLostShowerDrainData( ShowerDrainGroupProperties properties ) {
			// Returns false without asking when either side is missing or when every drain field
			// matches. Floating values are compared with Equals, so they must match exactly to
			// count as unchanged.
			ShowerDrainGroupProperties current = Get.GroupObjectSelector.ShowerGroup?.GetProperties();
			if ( current == null || properties == null ||
				( current.DrainID == properties.DrainID && current.Width.Equals( properties.Width ) && current.Thickness.Equals( properties.Thickness ) &&
				current.DistanceX.Equals( properties.DistanceX ) && current.DistanceY.Equals( properties.DistanceY ) &&
				current.SlopeHeightPercentage.Equals( properties.SlopeHeightPercentage ) && current.SlopesCount == properties.SlopesCount ) ) {
				return false;
			}
			// Any answer other than Yes keeps the current group.
			return PritezaMessageBox.Show( FrameworkStrings.SHOWER_DRAIN_DATA_WILL_BE_LOST, PritezaMessageBoxTypes.YesNo, false ) != DialogResult.Yes;
		}

		/// <summary>
		/// Looks up the sky by name for the current document and applies it through the 3D controls
		/// operation when that operation is registered. The switch to SunSky mode follows, after
		/// the sky has been applied.
		/// </summary>
		public static void PlaceSunSky( object sender, string skyName ) {
			Sky userSky = Get.Framework.SkyManager.GetEnvironmentFromName( skyName, Get.Document, true );

			string key = "View3D.Controls::void SetEnvironment()";
			if ( Get.OperationManager.Exist( key ) ) {
				Get.OperationManager.Execute( key, userSky );
			}
			
			if ( Get.UIManager.WorkMode != WorkModes.SunSky ) {
				Get.UIManager.SendMessageUrgent( new ChangeUIModeMessage( sender, WorkModes.SunSky ) );
			}

			BeginCollectDragDropAnalyticsData( "PlaceSunSky", skyName );
		}

		/// <summary>
		/// Switches to Walls mode and asks the level editor to create the quick room from the
		/// entry's ID, when that operation is registered.
		/// </summary>
		private static void PlaceQuickRoom( QuickRoomDatabaseObject quickRoom ) {
			SwitchCommonWorkMode( WorkModes.Walls );
			string key = "void LevelEditor::CreateQuickRoom(string)";
			if ( Get.OperationManager.Exist( key ) ) {
				Get.OperationManager.Execute( key, quickRoom.ID );
			}
			BeginCollectDragDropAnalyticsData( "PlaceQuickRoom", quickRoom.ID );
		}

		/// <summary>
		/// Starts a new project through the NewProject operation, where Cancel aborts, then imports
		/// the first dropped .vwp file into it. HTML payloads are not handled.
		/// </summary>
		private static void NewProjectWidthVWP( object sender, DragEventArgs e ) {
			if ( ( DialogResult )Get.OperationManager.Execute( "DialogResult MiroTo::NewProject(void)" ) == DialogResult.Cancel ) {
				return;
			}

			if ( e.Data.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = e.Data.GetData( DataFormats.FileDrop ) as string[];
				if ( files == null ) {
					return;
				}

				Get.OperationManager.Execute("void LevelEditor::ImportWebPlannerProject(string)", files[0]);
			}

		}

		/// <summary>
		/// Covers the sanitary payload types that ProcessDragData resolves first, except lights,
		/// which IsSupportedDataObject tests on their own.
		/// </summary>
		public static bool IsSanitaryObject( IDataObject dataObj ) {
			if ( dataObj.GetData( typeof( DrametroObjectData ) ) is DrametroObjectData ) {
				return true;
			}
			if ( dataObj.GetData( typeof( SaniObjectData ) ) is SaniObjectData ) {
				return true;
			}
			if ( dataObj.GetData( typeof( SanitaryDatabaseObject ) ) is SanitaryDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( FavoriteSanitaryDatabaseObject ) ) is FavoriteSanitaryDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( RecentlySelectedSanitaryDatabaseObject ) ) is RecentlySelectedSanitaryDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( AccessoryDatabaseObject ) ) is AccessoryDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( ArmatureDatabaseObject ) ) is ArmatureDatabaseObject ) {
				return true;
			}
			if ( dataObj.GetData( typeof( KitchenDatabaseObject ) ) is KitchenDatabaseObject ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// A .vcm path in the dropped text or a CustomMuralDatabaseObject both count.
		/// </summary>
		public static bool IsCustomMural( IDataObject dataObj ) {
			if ( IsCustomMuralFilePath( dataObj ) ) {
				return true;
			}
			if ( dataObj.GetData( typeof( CustomMuralDatabaseObject ) ) is CustomMuralDatabaseObject ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Any text payload is read as a path. Characters that are not allowed in paths are removed
		/// before the extension test, so the text 'C:\m\wall.VCM' matches.
		/// </summary>
		public static bool IsCustomMuralFilePath( IDataObject dataObj ) {
			if ( dataObj.GetDataPresent( DataFormats.Text ) ) {
				string extention = Path.GetExtension( IOUtils.RemoveProhibitedChars( ( string )dataObj.GetData( typeof( string ) ) ) );
				if ( extention != null && extention.ToLowerInvariant() == ".vcm" ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A bare Tile and a TileDatabaseObject both count as tile objects.
		/// </summary>
		public static bool IsTileObject( IDataObject dataObj ) {
			if ( dataObj.GetData( typeof( Tile ) ) is Tile ) {
				return true;
			}
			if ( dataObj.GetData( typeof( TileDatabaseObject ) ) is TileDatabaseObject ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when any path returned by GetFilesFromDragDataObject has a geometry extension.
		/// </summary>
		private static bool IsSupportedGeometryFile( IDataObject dataObj ) {
			var files = GetFilesFromDragDataObject( dataObj );
			if (files != null)
				foreach (var file in files) {
					if (IsSupportedGeometryFileFormat( file ))
						return true;
				}
			return false;
		}

		/// <summary>
		/// Extensions are compared in lowercase, so 'Model.OBJ' matches. Null or empty names are
		/// rejected.
		/// </summary>
		public static bool IsSupportedGeometryFileFormat( string fileName ) {
			if ( string.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			string extention = Path.GetExtension( fileName ).ToLowerInvariant();
			if ( extention == ".obj" || extention == ".3ds" || extention == ".stl" || extention == ".dae"
				|| extention == ".xml" || extention == ".x" || extention == ".wrl" || extention == ".wrz" || extention == ".fbx" || extention == ".dwg"
				|| extention == ".dxf" || extention == ".glb" || extention == ".gltf" || extention == ".ifc" ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// A plain substring test on the warehouse host name; callers pass the full AbsoluteUri so
		/// the host is part of the string.
		/// </summary>
		public static bool IsSketchUpWarehouse( string fileName ) {
			if ( string.IsNullOrEmpty( fileName ) ) {
				return false;
			}

			if (fileName.Contains("3dwarehouse.sketchup.com")) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks dropped files first, then HTML links. A link only needs a path that qualifies;
		/// nothing is downloaded here.
		/// </summary>
		public static bool IsVeltaZaFile( IDataObject dataObj ) {
			if ( dataObj.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = GetFilesFromDragDataObject( dataObj );
				if ( files != null ) {
					foreach ( string fullPath in files ) {
						if ( IsVeltaZaFile( fullPath ) ) {
							return true;
						}
					}
				}
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
				foreach ( var url in urls ) {
					if ( IsVeltaZaFile( url.LocalPath ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// When a DataObject carries text, a file drop list and HTML all at once, its text is
		/// returned as the single 'file' instead of the drop list. Otherwise the FileDrop data is
		/// returned, or null. The callers then run their extension checks on that text.
		/// </summary>
		public static string[] GetFilesFromDragDataObject( IDataObject dataObj ) {
			DataObject dataObject = dataObj as DataObject;
			string[] files = null;
			if ( dataObject != null && dataObject.ContainsText() && dataObject.ContainsFileDropList() && dataObj.GetDataPresent( DataFormats.Html ) ) {
				string html = dataObject.GetText();
				files = new string[] { html };
			}
			else {
				files = (string[])dataObj.GetData( DataFormats.FileDrop );
			}
			return files;
		}

		/// <summary>
		/// Three forms are accepted: a .VeltaZa extension in any case, a name ending in '_vi3d', or
		/// the preview prefix starting at index 9 or later.
		/// </summary>
		public static bool IsVeltaZaFile( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			if ( Path.GetExtension( fileName ).ToLowerInvariant() == ".VeltaZa".ToLowerInvariant() ) {
				return true;
			}
			var name = Path.GetFileNameWithoutExtension(fileName).ToLowerInvariant();

			if ( name.EndsWith( "_vi3d" ) ) {
				return true;
			}

			if ( name.IndexOf(Object360PreviewFile.FILE_NAME_PREFIX.ToLowerInvariant()) > 8 ) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks dropped files first, and only when the FileDrop format is present; then checks
		/// HTML links.
		/// </summary>
		public static bool IsTileFileFormat( IDataObject dataObj ) {
			if ( dataObj.GetDataPresent( DataFormats.FileDrop ) ) {
				var files = GetFilesFromDragDataObject( dataObj );
				if ( files != null ) {
					foreach ( string fullPath in files ) {
						if ( IsTileFileFormat( fullPath ) ) {
							return true;
						}
					}
				}
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
				foreach ( var url in urls ) {
					if ( IsTileFileFormat( url.LocalPath ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A .tile extension or a name ending in '_tile', both in any case; for example,
		/// 'Red_Tile.jpg' matches.
		/// </summary>
		public static bool IsTileFileFormat( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			if ( Path.GetExtension( fileName ).ToLowerInvariant() == ".tile".ToLowerInvariant() ) {
				return true;
			}
			if ( Path.GetFileNameWithoutExtension( fileName ).ToLowerInvariant().EndsWith( "_tile" ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only HTML links are examined for server tiles.
		/// </summary>
		public static bool IsServerTileFile( IDataObject dataObj ) {
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
				foreach ( var url in urls ) {
					if ( IsServerTileFile( url.LocalPath ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Any path that contains 'tileobject' in any case.
		/// </summary>
		public static bool IsServerTileFile( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			if ( fileName.ToLowerInvariant().Contains( "tileobject" ) ) {
				return true;
			}
			return false;
		}

		public static bool IsServerSanitaryFile(IDataObject dataObj) {
			if (dataObj.GetDataPresent(DataFormats.Html)) {
				var source = dataObj.GetData(DataFormats.Html);
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource(source as string);
				urls.AddRange(WebDownloader.FetchIMGLinksFromHtmlSource(source as string));
				foreach (var url in urls) {
					if (IsServerSanitaryFile(url.LocalPath)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Any path that contains 'saniobject' in any case.
		/// </summary>
		public static bool IsServerSanitaryFile(string fileName) {
			if (String.IsNullOrEmpty(fileName)) {
				return false;
			}
			if (fileName.ToLowerInvariant().Contains("saniobject")) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike IsTileFileFormat, the file list is checked without first requiring the FileDrop
		/// format.
		/// </summary>
		public static bool IsTilePatternFile( IDataObject dataObj ) {
			string[] files = GetFilesFromDragDataObject( dataObj );
			if ( files != null ) {
				foreach ( string fullPath in files ) {
					if ( IsTilePatternFile( fullPath ) ) {
						return true;
					}
				}
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
				foreach ( var url in urls ) {
					if ( IsTilePatternFile( url.LocalPath ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// PictureFolderProcessor.IsPattern decides which extensions qualify; a name ending in
		/// '_pattern' also counts.
		/// </summary>
		public static bool IsTilePatternFile( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			if ( PictureFolderProcessor.IsPattern( fileName ) ) {
				return true;
			}
			if ( Path.GetFileNameWithoutExtension( fileName ).ToLowerInvariant().EndsWith( "_pattern" ) ) {
				return true;
			}
			return false;
		}

		public static bool IsWallTileBoardFile( IDataObject dataObj ) {
			string[] files = GetFilesFromDragDataObject( dataObj );
			if ( files != null ) {
				foreach ( string fullPath in files ) {
					if ( IsWallTileBoardFile( fullPath ) ) {
						return true;
					}
				}
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
				foreach ( var url in urls ) {
					if ( IsWallTileBoardFile( url.LocalPath ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A .wboard extension or a name ending in '_wboard', both in any case.
		/// </summary>
		public static bool IsWallTileBoardFile( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			if ( Path.GetExtension( fileName ).ToLowerInvariant() == ".wboard" ) {
				return true;
			}
			if ( Path.GetFileNameWithoutExtension( fileName ).ToLowerInvariant().EndsWith( "_wboard" ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks files, then HTML links, then a ProjectDatabaseObject.
		/// </summary>
		public static bool IsProjectFile( IDataObject dataObj ) {
			string[] files = GetFilesFromDragDataObject( dataObj );
			if ( files != null ) {
				foreach ( string fullPath in files ) {
					if ( IsProjectFile( fullPath ) ) {
						return true;
					}
				}
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
				foreach ( var url in urls ) {
					if ( IsProjectFile( url.LocalPath ) ) {
						return true;
					}
				}
			}
			if ( dataObj.GetData( typeof( ProjectDatabaseObject ) ) is ProjectDatabaseObject ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only in RoomObject work mode. In other modes a PNG falls through to the later checks.
		/// </summary>
		public static bool IsBillboardDataObject( IDataObject dataObj ) {
			if ( Get.UIManager.WorkMode == WorkModes.RoomObject ) {
				string[] files = GetFilesFromDragDataObject( dataObj );
				if ( files != null ) {
					foreach ( string fullPath in files ) {
						if ( IsBillboardFile( fullPath ) ) {
							return true;
						}
					}
				}
				if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
					var source = dataObj.GetData( DataFormats.Html );
					var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
					urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
					foreach ( var url in urls ) {
						if ( IsBillboardFile( url.LocalPath ) ) {
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// PNG only, in any case. A null path gives a null extension and false.
		/// </summary>
		public static bool IsBillboardFile( string pathToFile ) {
			string extension = Path.GetExtension( pathToFile );
			if ( extension != null && extension.Equals( ".png", StringComparison.OrdinalIgnoreCase ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// A .vprz or .zip extension, or a name ending in '_project'; any zip archive therefore
		/// counts as a project.
		/// </summary>
		public static bool IsProjectFile( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}

			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			if ( extension == ".vprz" || extension == ".zip" ) {
				return true;
			}
			if ( Path.GetFileNameWithoutExtension( fileName ).ToLowerInvariant().EndsWith( "_project" ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when any dropped path has the .vwp extension.
		/// </summary>
		public static bool IsPriteZaSmartFile( IDataObject dataObj ) {
			string[] files = GetFilesFromDragDataObject( dataObj );
			if ( files != null ) {
				foreach ( string fullPath in files ) {
					if ( IsPriteZaSmartFile( fullPath ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Only the .vwp extension, in any case.
		/// </summary>
		public static bool IsPriteZaSmartFile( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			if ( Path.GetExtension( fileName ).ToLowerInvariant() == ".vwp" ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only HTML links are examined for server projects.
		/// </summary>
		public static bool IsServerProjectFile( IDataObject dataObj ) {
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				urls.AddRange( WebDownloader.FetchIMGLinksFromHtmlSource( source as string ) );
				foreach ( var url in urls ) {
					if ( IsServerProjectFile( url.LocalPath ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Any path that contains 'projectpreview' in any case.
		/// </summary>
		public static bool IsServerProjectFile( string fileName ) {
			if ( String.IsNullOrEmpty( fileName ) ) {
				return false;
			}
			if ( fileName.ToLowerInvariant().Contains( "projectpreview" ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when any dropped path is a project folder.
		/// </summary>
		public static bool IsProjectFolder( IDataObject dataObj ) {
			string[] files = GetFilesFromDragDataObject( dataObj );
			if ( files == null ) {
				return false;
			}
			foreach ( string fullPath in files ) {
				if ( IsProjectFolder( fullPath ) ) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A folder qualifies when it exists and holds exactly one .vpr file at its top level; zero
		/// or two .vpr files do not qualify.
		/// </summary>
		public static bool IsProjectFolder( string folderPath ) {
			if ( String.IsNullOrEmpty( folderPath ) ) {
				return false;
			}

			if ( !Directory.Exists( folderPath ) ) {
				return false;
			}

			return Directory.GetFiles( folderPath, "*.vpr" ).Length == 1;
		}

		/// <summary>
		/// Only download links are scanned, matching what LoadSketchUpWarehouseFile later uses.
		/// </summary>
		public static bool IsSketchUpWarehouse( IDataObject dataObj ) {
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var source = dataObj.GetData( DataFormats.Html );
				var urls = WebDownloader.FetchDownloadLinksFromHtmlSource( source as string );
				foreach ( var url in urls ) {
					if ( IsSketchUpWarehouse( url.AbsoluteUri ) ) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Copies the array into a StringCollection and hands it to the collection overload.
		/// </summary>
		public static bool HasCompatibleTextureFiles( string[] files ) {
			StringCollection filesCollection = new StringCollection();
			filesCollection.AddRange( files );
			return HasCompatibleTextureFiles( filesCollection );
		}

		public static bool HasCompatibleTextureFiles( StringCollection files ) {
			foreach ( string filePath in files ) {
				if ( IsCompatibleTextureFile( filePath ) ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The whole path is lowercased before the extension is taken, so 'A.JPG' matches '.jpg'.
		/// '.gif' is rejected here but accepted by the Ex variant.
		/// </summary>
		public static bool IsCompatibleTextureFile( string file ) {
			if ( String.IsNullOrEmpty( file ) ) {
				return false;
			}
			if ( compatibleTextureExtensions.Contains( Path.GetExtension( file.ToLowerInvariant() ) ) ) {
				return true;
			}
			return false;
		}

		public static bool IsCompatibleTextureFileEx( string file ) {
			if ( String.IsNullOrEmpty( file ) ) {
				return false;
			}
			if ( compatibleTextureExtensionsEx.Contains( Path.GetExtension( file.ToLowerInvariant() ) ) ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Dropped files are checked first; from HTML only the first image link is considered.
		/// </summary>
		public static bool IsCompatibleTextureFile( IDataObject dataObj ) {
			string[] files = ( string[] )dataObj.GetData( DataFormats.FileDrop );
			if ( files != null ) {
				foreach ( string fullPath in files ) {
					if ( IsCompatibleTextureFile( fullPath ) ) {
						return true;
					}
				}
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var urls = WebDownloader.FetchIMGLinksFromHtmlSource( dataObj.GetData( DataFormats.Html ) as string );
				if ( urls.Count > 0 && IsCompatibleTextureFile( urls[ 0 ].LocalPath ) ) {
					return true;
				}
			}
			return false;
		}

		public static bool IsCompatibleTextureFileEx( IDataObject dataObj ) {
			string[] files = ( string[] )dataObj.GetData( DataFormats.FileDrop );
			if ( files != null ) {
				foreach ( string fullPath in files ) {
					if ( IsCompatibleTextureFileEx( fullPath ) ) {
						return true;
					}
				}
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var urls = WebDownloader.FetchIMGLinksFromHtmlSource( dataObj.GetData( DataFormats.Html ) as string );
				if ( urls.Count > 0 && IsCompatibleTextureFileEx( urls[ 0 ].LocalPath ) ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the dropped files plus a downloaded copy of every image linked from the HTML.
		/// DownloadFile is called here with false, where the other helpers in this class pass true.
		/// </summary>
		public static List<string> GetTextureFiles( IDataObject dataObj ) {
			List<string> files = new List<string>();
			string[] dropedFiles = ( string[] )dataObj.GetData( DataFormats.FileDrop );
			if ( dropedFiles != null ) {
				files.AddRange( dropedFiles );
			}
			if ( dataObj.GetDataPresent( DataFormats.Html ) ) {
				var urls = WebDownloader.FetchIMGLinksFromHtmlSource( dataObj.GetData( DataFormats.Html ) as string );
				foreach ( var url in urls ) {
					string path = WebDownloader.DownloadFile( url, false );
					files.Add( path );
				}
			}
			return files;
		}
		#endregion

		#region Tool autostart
		/// <summary>
		/// Runs the drop processing during DragEnter, then records whichever tool became active as
		/// lastActiveTool. Its drag image is hidden for tool types that ModeUsesDragUpdatePreview
		/// does not list, and auto capture is switched on. A tool with CustomDragDropProcessing
		/// also receives the drag data, and from then on SkipDragDrop makes this class ignore the
		/// rest of the drag.
		/// </summary>
		private static void AutoStartTool( object sender, DragEventArgs e ) {
			try {
				DragDropHandler.ProcessDragData( sender, e );

				lastActiveTool = UIManager.GetActiveTool();
				// If processing leaves no active tool, lastActiveTool stays null and DragDrop runs
				// ProcessDragData again on drop.
				if ( lastActiveTool == null )
					return;

				if ( !ModeUsesDragUpdatePreview() ) {
					PictureDragDrop.HideImage();
				}
				lastActiveTool.SetAutoCapture( true );
				if (lastActiveTool.CustomDragDropProcessing) {
					lastActiveTool.InitializeDragDropData(sender, e);
                }
			}
			catch ( Exception _e ) {
				// Errors are reported here, so DragEnter still sets the drag effects.
				ErrorManager.Report( "DragDropHendler::AutoStartTool()", _e );
			}
		}

		/// <summary>
		/// Tool types for which the drag image stays visible during an auto-started drag.
		/// SingleTile, PlaceDecorations, TilingRegion and Grout count only in the 3D view. Any
		/// other type returns false, so the image is hidden for it.
		/// </summary>
		private static bool ModeUsesDragUpdatePreview() {
			switch ( Get.UIManager.CurrentToolType ) {
				case ToolTypes.AccessorySet:
				case ToolTypes.TexturingRegion:
				case ToolTypes.TilingSchema:
				case ToolTypes.TilingOptimization:
					return true;
				case ToolTypes.SingleTile:
				case ToolTypes.PlaceDecorations:
				case ToolTypes.TilingRegion:
				case ToolTypes.Grout:
					return Get.UIManager.ViewMode == ViewModes.View3D;
				default:
					return false;
			}
		}
		#endregion
	}
}
