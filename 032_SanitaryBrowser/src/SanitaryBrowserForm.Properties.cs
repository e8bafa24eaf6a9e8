/*
 * Holds the form's state: the list selection, the copy buffer, a pending object to select, drag
 * flags, and flags that HandleVisibilityChanged reads on the next show to reload databases, apply
 * a database filter or refresh favorites. FilterMode starts as Phase.przedmioty.
 */
#nullable enable
namespace SanitaryBrowser {
	using System;
	using System.Collections.Generic;
	using WPFControls.LanlaNo.ObjectSets;
	using Priteza.Datamodel.Architect.SanitaryObjects;

	public partial class SanitaryBrowserForm {
		public ISanitaryDatabase? CurrentDatabase { get; }

		public SanitarySubCategory? CurrentSubCategory {
			get {
				return null;
			}
		}

		public IList<ISanitary> SelectedObjects {
			get {
				// Each read asks the object list for its current selection, so the result is never
				// cached.
				return this.objectListView.GetSanitaryObjects();
			}
		}

		private object? CurrentSelectedObject { get; set; }

		public List<ISanitary>? CopyObjects { get; set; }

		private ISanitary? SanitaryObjectToSelect { get; set; }

		public Boolean UseBasketAsDataSource {
			get {
				return false;
			}
		}

		private ObjectSetsControl ObjectSetsControl { get; set; }

		private bool IsInitializeForm { get; set; } = false;
		private bool ItemIsPlaced { get; set; }
		private bool ItemIsDraging { get; set; }
		
		#region public variables
		public Boolean NeedRefreshFavoritesList { get; set; }
		#endregion
		#region "Properties"
		/// <summary>
		/// Flags the form as dirty to reload database data on the next show.
		/// </summary>
		public Boolean NeedReloadDatabases { get; set; } = false;

		public Phase FilterMode { get; set; } = Phase.przedmioty;
		public Boolean FilterOnVisibilityChange { get; set; } = false;
		public Boolean ReloadCustomDatabaseOnVisibilityChanged { get; set; } = false;

		public bool ShowDebugButtons { 
			get; 
			set;
		} = false;
		
		#endregion
	}
#nullable restore
}
