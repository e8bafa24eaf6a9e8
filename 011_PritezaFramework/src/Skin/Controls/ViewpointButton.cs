using System;
using System.Linq;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Geom3D;
using Priteza.Framework.Util;
using Priteza.Framework.ObjectShells;



namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Toolbar button bound to one viewpoint slot (Index). Clicking restores the stored view, or
	/// stores the current camera when the slot is empty, holds an AutoViewpoint, or SaveButton is
	/// checked. The dot drawn on the left shows the state.
	/// </summary>
	public class ViewpointButton : AdvancedButton
	{
		private AdvancedButton saveButton;
		private Viewpoint viewpoint;
		private ButtonStatuses buttonStatus;
		private ContextMenu contextMenu = new ContextMenu();
		private bool firstShow = true;
		private int index = -1;
		/// <summary>
		/// Shared by every ViewpointButton, so only one dot across the toolbar can show as last
		/// selected (orange).
		/// </summary>
		private static Viewpoint lastSelectedButton;

		#region constructor

		public ViewpointButton()
			: base()
		{
			TextOffset = 8;
			// Subscribed for the lifetime of the button and never removed; OnUpdate runs on every
			// scene update whether or not the button is visible.
			Updator.Update += OnUpdate;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			// The context menu is built on the first show only, so a button that is never shown
			// never subscribes to SkinThemeChanged.
			if (Visible && firstShow)
			{
				firstShow = false;
				InitializeContextMenu();
			}
		}

		private void InitializeContextMenu()
		{
			RebuildMenu();
			ContextMenu = contextMenu;
			Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
		}

		private void OnSkinThemeChanged(object a, EventArgs b)
		{
			RebuildMenu();
		}

		private void RebuildMenu()
		{
			CreateMenuItems();
		}

		private void CreateMenuItems()
		{
			// Cleared first because a theme change rebuilds the items; without this the menu would
			// double on each theme switch.
			contextMenu.MenuItems.Clear();

			AdvancedMenuItem rename = new AdvancedMenuItem(FrameworkStrings.RENAME);
			rename.Name = "renameItem";
			rename.AccessibleDescription = "ViewpointButton";
			contextMenu.MenuItems.Add(rename);
			System.Drawing.Icon icon = Get.SkinManager.GetIconById("Menu\\rename.ico", 32);
			MenuItemDrawing.AddIcon(rename, icon);
			rename.Click += OnRenameClick;

			AdvancedMenuItem mi = new AdvancedMenuItem(FrameworkStrings.DELETE);
			mi.Name = "deleteItem";
			mi.AccessibleDescription = "ViewpointButton";
			contextMenu.MenuItems.Add(mi);
			System.Drawing.Icon icon2 = Get.SkinManager.GetIconById("Menu\\delete_small.ico", 32);
			MenuItemDrawing.AddIcon(mi, icon2);
			mi.Click += OnDeleteClick;
			// Popup is subscribed here and again below, and on every rebuild, so OnMenuPopup can
			// run several times per opening; it is idempotent, so the result is the same.
			contextMenu.Popup += OnMenuPopup;

			AdvancedMenuItem miAll = new AdvancedMenuItem(FrameworkStrings.DELETE_ALL);
			miAll.Name = "deleteAllItem";
			miAll.AccessibleDescription = "ViewpointButton";
			contextMenu.MenuItems.Add(miAll);
			System.Drawing.Icon iconAll = Get.SkinManager.GetIconById("Menu\\deleteAll.ico", 32);
			MenuItemDrawing.AddIcon(miAll, iconAll);
			miAll.Click += OnDeleteAllClick;

			AdvancedMenuItem miRefresh = new AdvancedMenuItem(FrameworkStrings.REFRESH_ALL);
			miRefresh.Name = "refreshItem";
			miRefresh.AccessibleDescription = "ViewpointButton";
			contextMenu.MenuItems.Add(miRefresh);
			System.Drawing.Icon iconRefresh = Get.SkinManager.GetIconById("Menu\\b_refresh.ico", 32);
			MenuItemDrawing.AddIcon(miRefresh, iconRefresh);
			miRefresh.Click += OnRefreshClick;
			contextMenu.Popup += OnMenuPopup;
		}

		private void OnMenuPopup(Object a, System.EventArgs b)
		{
			bool c = Viewpoint is AutoViewpoint;
			// Count - 1 leaves the last item (refresh) always enabled. Rename, delete and
			// delete-all stay off for a free slot or an auto viewpoint.
			for (int d = 0; d < contextMenu.MenuItems.Count - 1; d++)
			{
				contextMenu.MenuItems[d].Enabled = (ButtonStatus != ButtonStatuses.Free) && !c;
			}
		}

		private void OnDeleteClick(Object sender, EventArgs e)
		{
			DeleteViewpoint();
		}

		private void OnDeleteAllClick(Object sender, EventArgs e)
		{
			DeleteAllViewpoints();
		}

		private void OnRenameClick(Object sender, EventArgs e)
		{
            Get.OperationManager.Execute("void MiroTo::ShowRenameElementDialog(string name, object curObject)", new Object[] { Viewpoint.Description, Viewpoint });
		}

		private void OnRefreshClick(Object sender, EventArgs e)
		{
			Get.DocumentManager.PerformUpdateViewPointsEvent();
		}

		private void DeleteViewpoint()
		{
			ButtonStatus = ButtonStatuses.Free;

			// Search by CustomViewpointIndex because the list index is changed by viewpoint's applying function
			CustomViewpoint customViewpoint = Get.Document.Viewpoints.OfType<CustomViewpoint>().FirstOrDefault(t => t.CustomViewpointIndex == Index);
			int position = Get.Document.Viewpoints.IndexOf(customViewpoint);
			// The slot is replaced by an EmptyViewpoint rather than removed, so later viewpoints
			// keep their list positions and FindNewViewpointIndex can reuse this place.
			Get.Document.Viewpoints[position] = new EmptyViewpoint();
			Get.DocumentManager.IsModified = true;

			// Before the update, we always clear the information about the last button showing a saved viewpoint
			Get.DocumentManager.PerformUpdateViewPointsEvent();
			LastSelectedButton = null;

			Invalidate();
		}

		private void DeleteAllViewpoints()
		{
			ButtonStatus = ButtonStatuses.Free;
			Get.Document.ClearViewpoints();
			Get.DocumentManager.IsModified = true;
			// Before the update, we always clear the information about the last button showing a saved viewpoint
			Get.DocumentManager.PerformUpdateViewPointsEvent();
			LastSelectedButton = null;
			Invalidate();
		}

		// Somebody has changed the camera, we'll do the checked state recalculation
		private void OnUpdate(ArrayList changedObjects)
		{
			if (changedObjects == null)
			{
				return;
			}

			// Find the type of the object which has been changed
			foreach (Object changedObject in changedObjects)
			{
				// The camera is the only thing we need
				if (changedObject is Camera)
				{
					ButtonStatuses status = ButtonStatuses.Free;

					if (Viewpoint != null)
					{
						if (Viewpoint.IsCameraInViewpoint(CurrentCamera))
						{
							status = ButtonStatuses.Current;
							// The current match also becomes the shared last-selected viewpoint,
							// which moves the orange dot away from other buttons on repaint.
							LastSelectedButton = Viewpoint;
						}
						else
						{
							status = ButtonStatuses.Saved;
						}
					}

					ButtonStatus = status;
					Invalidate();
				}
			}
		}

		#endregion

		/// <summary>
		/// Checked or unchecked the "ViewpointButton" button when clicks it
		/// </summary>
		public AdvancedButton SaveButton
		{
			get
			{
				return saveButton;
			}
			set
			{
				saveButton = value;
			}
		}

		/// <summary>
		/// Viewpoint which is stored in the "ViewpointButton" button
		/// </summary>
		public Viewpoint Viewpoint
		{
			get
			{
				return viewpoint;
			}
			set
			{
				viewpoint = value;
			}
		}

		/// <summary>
		/// Camera, which is shown in the current view
		/// </summary>
		protected Camera CurrentCamera
		{
			get
			{
				return Get.Camera;
			}

			set
			{
				if (Viewpoint != null)
				{
					Viewpoint.Apply(Get.Camera);
					Updator.Invalidate(CurrentCamera);
				}
			}
		}

		/// <summary>
		/// Current level of an architect
		/// </summary>
		protected Level CurrentLevel
		{
			get
			{
				// Return current level in the Architect
				return Get.CurLevel;
			}
		}

		/// <summary>
		/// Status of the Priteza viewpoint: whether it is current or is we already saved it
		/// </summary>
		public enum ButtonStatuses
		{
			/// <summary>
			/// Current is 3, not 2. Only equality comparisons on these values appear in this file.
			/// </summary>
			Free = 0,
			Saved = 1,
			Current = 3,
			// The name MiroTo's navigation panel gives a button that holds no viewpoint yet.
			NotInUse = Free,
		}

		/// <summary>
		/// Status of the "ViewpointButton" button
		/// </summary>
		public ButtonStatuses ButtonStatus
		{
			get
			{
				return buttonStatus;
			}
			set
			{
				buttonStatus = value;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Draw the circle indicator. It shows the type of the button and whether it is the current or saved viewpoint
			Point center = new Point(DpiCompensateHelper.CompensateDpi(11), Height / 2);

			PaintAtCenter(e.Graphics, center);
		}

		private void PaintAtCenter(Graphics graph, Point center)
		{
			// Priority order: green when the camera matches, then orange for the last selected
			// viewpoint, then brown (auto) or red (custom) for saved, and otherwise gray.
			Color color = Color.Gray;
			if (ButtonStatus == ButtonStatuses.Current)
			{
				color = Color.Green;
			}
			else if (Viewpoint != null && LastSelectedButton == Viewpoint)
			{
				color = Color.Orange;
			}
			else if (ButtonStatus == ButtonStatuses.Saved)
			{
				color = Viewpoint is AutoViewpoint ? Color.Brown : Color.Red;
			}

			Brush brush = new SolidBrush(color);
			Pen pen = new Pen(ColorSchema.FontColor, DpiCompensateHelper.CompensateDpi(1));

			// We need smooth corners for rounded look of the buttons
			SmoothingMode smRet = graph.SmoothingMode;
			graph.SmoothingMode = SmoothingMode.HighQuality;

			// Filled dot with a radius of 4 inside a ring with a radius of 6; at 100% DPI that is
			// an 8 px disc in a 12 px outline.
			int radius = DpiCompensateHelper.CompensateDpi(4);
			graph.FillEllipse(brush, center.X - radius, center.Y - radius, radius * 2, radius * 2);
			radius = DpiCompensateHelper.CompensateDpi(6);
			graph.DrawEllipse(pen, center.X - radius, center.Y - radius, radius * 2, radius * 2);
			graph.SmoothingMode = smRet;

			brush.Dispose();
			pen.Dispose();
		}

		// Handler for the button "click" event
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			ActivateViewpoint();
		}

		// Activate the viewpoint if it is checked
		public bool ActivateViewpoint()
		{
			// We save the state of the assotiated button
			bool saveChecked = SaveButton != null && SaveButton.Checked;
			bool result = Viewpoint != null;

			// If we need to activate the viewpoint we should do it
			if (!saveChecked && Viewpoint != null)
			{
				// Snapshot of the camera and hidden objects before switching, passed to the
				// manager so the previous state is available to it.
				Viewpoint currentState = new Viewpoint("");
				currentState.Assign(CurrentCamera);
				currentState.SaveInvisibleObjects(CurrentLevel);
				bool isAuto = Viewpoint is AutoViewpoint;
				bool HideMuralsOldValue = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
				bool HideObjectsOldValue = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
				bool useGlobalHidingSettings = Viewpoint.UseGlobalHidingObjectsSettings;

				// Auto viewpoints keep the global wall-hiding settings. A custom viewpoint either
				// imposes its own flags for the duration of activation, or copies the global ones
				// into itself.
				if (!isAuto)
				{
					// Apply the viewpoint's own hiding settings or store the global ones in it
					if (!useGlobalHidingSettings)
					{
						Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = Viewpoint.HideMuralsWithWall;
						Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = Viewpoint.HideObjectsWithWall;
					}
					else
					{
						Viewpoint.HideMuralsWithWall = HideMuralsOldValue;
						Viewpoint.HideObjectsWithWall = HideObjectsOldValue;
						Viewpoint.UseGlobalHidingObjectsSettings = true;
					}
				}

				Get.DocumentManager.ViewpointManager.ActivateViewpoint(currentState, Viewpoint, Get.CurRoom, false);
				LastSelectedButton = Viewpoint;

				// restore the global settings if they were changed
				if (!useGlobalHidingSettings && (isAuto == false))
				{
					Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView =
						   HideMuralsOldValue;
					Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView =
						   HideObjectsOldValue;
				}
			}

			// The button is not checked and it does not have any viewpoint. We will create new viewpoint and save it.
			else if (Viewpoint == null || (Viewpoint is AutoViewpoint))
			{
				// Create the new viewpoint
				CreateNewViewpoint();
				// Free the assotiated button if such exists
				if (SaveButton != null)
				{
					SaveButton.Checked = false;
				}
				// Save viewpoint in the list. If correct empty viewpoint exists, we'll save the new viewpoint in his place
				int newIndex = FindNewViewpointIndex();
				// FindNewViewpointIndex returns 0 for an empty document list, so the position is
				// checked before it is read.
				if (newIndex < Get.Document.Viewpoints.Count && Get.Document.Viewpoints[newIndex] is EmptyViewpoint)
				{
					Get.Document.Viewpoints[newIndex] = Viewpoint;
				}
				else if (newIndex == Get.Document.Viewpoints.Count - 1)
				{
					Get.Document.Viewpoints.Add(Viewpoint);
				}
				else
				{
					Get.Document.Viewpoints.Insert(newIndex, Viewpoint);
				}
				ButtonStatus = ButtonStatuses.Current;
				LastSelectedButton = Viewpoint;
				Get.DocumentManager.IsModified = true;
			}
			else if (saveChecked && Viewpoint != null)
			{
				// We have to rebuild the viewport, to store the state of the objects in the model
				int viewpointPosition = Get.Document.Viewpoints.IndexOf(Viewpoint);
				string description = Viewpoint.Description;

				// Just createthe viewpoint again
				CreateNewViewpoint();

                // Set stored name for new viewport
                Viewpoint.Description = description;

				// Uncheck the save button
				if (SaveButton != null)
				{
					SaveButton.Checked = false;
				}

				// Store the viewpoint back in the document
				Get.Document.Viewpoints[viewpointPosition] = Viewpoint;
				ButtonStatus = ButtonStatuses.Current;
				Get.DocumentManager.IsModified = true;
			}

			// Scene update
			Updator.Invalidate(CurrentCamera);
            Get.DocumentManager.PerformUpdateViewPointsEvent();
			Invalidate();

			return result;
		}

		// Create the new viewpoint
		private void CreateNewViewpoint()
		{

			// We have to skip the autoviewpoints. They are constant and should not be changed manually
			bool isAuto = Viewpoint != null && (Viewpoint is AutoViewpoint);

			// Uncheck the replaced autoviewpoint
			if (isAuto)
			{
				Viewpoint.IsChecked = false;
			}

			// We need to copy the Description of the viewpoint
			string description = Viewpoint == null ? string.Empty : Viewpoint.Description;
			// Viewpoint must be a custom viewpoint
			Viewpoint = new CustomViewpoint("", Index);

			// Set the default name if required
			if (string.IsNullOrEmpty(description))
			{
				Viewpoint.Description = ViewpointShell.GetName(Index);
			}
			// Or prefix the name with the button number if it was an autoviewpoint
			else if (isAuto)
			{
				// Example: an auto viewpoint named "Top" on the button with Index 2 becomes the
				// custom name "3 Top".
				Viewpoint.CustomName = (Index + 1).ToString() + " " + description;
			}
			else
			{
				Viewpoint.CustomName = description;
			}

			Viewpoint.Assign(CurrentCamera);
			Viewpoint.SaveInvisibleObjects(CurrentLevel);
			// We consider it to be a favourite custom viewpoint
			Viewpoint.Favorite = true;
			// We have to set its state correctly. The viewpoint will be current after the re-creation. The current state will be recalculated after the scene will be updated
			Viewpoint.IsChecked = true;
			// We are creating a new custom viewpoint, so we should set the global flags (they will be used only if viewport does not have new properties)
			Viewpoint.HideMuralsWithWall = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
			Viewpoint.HideObjectsWithWall = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
		}

		// Find new index for the new viewpoint
		private int FindNewViewpointIndex()
		{
			// Finds the list position just after the last custom viewpoint whose slot number is
			// lower than this button's, so viewpoints stay ordered by slot; returns 0 when no such
			// viewpoint exists.
			int lastIndex = -1;
			foreach (CustomViewpoint customViewpoint in Get.Document.Viewpoints.OfType<CustomViewpoint>())
			{
				// Cleaning of the indices of the rebuilt viewpoint will be done using `customViewpointIndex`. It is set once while the real index can be easily corrupted by the viewpoint applying function (turned-off objects appearance)
				if ((customViewpoint.CustomViewpointIndex < Index) && (Get.Document.Viewpoints.IndexOf(customViewpoint) > lastIndex))
				{
					lastIndex = Get.Document.Viewpoints.IndexOf(customViewpoint);
				}
			}

			if (lastIndex == -1)
			{
				return 0;
			}
			else if ((lastIndex + 1) >= Get.Document.Viewpoints.Count)
			{
				return lastIndex;
			}
			else
			{
				return lastIndex + 1;
			}
		}

		// Update button from document and recalculate checked state
		public void LoadViewpointFromDocument()
		{
			// Check whether viewpoint is empty (for example when project was loaded)
			bool flag = true;
			// A viewpoint still present in the document keeps its binding and its status; only the
			// text is refreshed.
			if (Viewpoint != null && Viewpoint is CustomViewpoint)
			{
				// We should find out whether continue searching for priteza viewpoint in document or not?
				foreach (Viewpoint point in Get.Document.Viewpoints)
				{
					if (Viewpoint == point)
					{
						Description = Viewpoint.Description;
						flag = false;
						break;
					}
				}
			}

			// If Viewpoint is empty, we should find it from document
			if (flag)
			{
				// Find the viewpoint in the document in order to find the current button status
				Viewpoint = Get.Document.Viewpoints.OfType<CustomViewpoint>().FirstOrDefault(p => p.CustomViewpointIndex == Index);

				// Viewpoint not found of it is empty
				if (Viewpoint == null || Viewpoint is EmptyViewpoint || !(Viewpoint is CustomViewpoint))
				{
					// Check autoviewpoint
					if (Get.PritezaSettings.AddCheckedViewpointsToNavigationPanel)
					{
						int checkedIndex = 0;
						foreach (Viewpoint documentViewpoint in Get.Document.Viewpoints)
						{
							// If it is not custom viewpoint and not empty viewpoint and is checked
							if (!(documentViewpoint is CustomViewpoint) && !(documentViewpoint is EmptyViewpoint) && documentViewpoint.IsChecked)
							{
								if (checkedIndex == Index)
								{
									AutoViewpoint autoViewpoint = documentViewpoint as AutoViewpoint;
									if (autoViewpoint == null)
									{
										// A non-auto match, or an AutoViewpointEx that is disabled
										// or has no room, ends the search and leaves the button
										// free.
										break;
									}
									AutoViewpointEx autoViewpointEx = autoViewpoint as AutoViewpointEx;
									if (autoViewpointEx != null)
									{
										if (Get.CurRoom == null) break;
										if (!autoViewpointEx.IsEnabled(Get.CurRoom)) break;
									}

									// Viewpoint found. Set name and status and invalidate graph
									Viewpoint = documentViewpoint;
									Description = documentViewpoint.Description;
									// An existing Current status is kept, because camera matching
									// for auto viewpoints is done by OnUpdate.
									if (ButtonStatus != ButtonStatuses.Current)
									{
										ButtonStatus = ButtonStatuses.Saved;
									}
									Invalidate();
									return;
								}
								else
								{
									checkedIndex++;
								}
							}
						}
					}

					// Nothing was found
					Viewpoint = null;
					ButtonStatus = ButtonStatuses.Free;
					Description = String.Empty;
				}
				else 
				{
					// Viewpoint found. Set name and status and invalidate graph
					Description = Viewpoint.Description;
					if (Viewpoint != null)
					{
						ButtonStatus = (CurrentCamera != null) && Viewpoint.IsCameraInViewpoint(CurrentCamera) ?
							ButtonStatuses.Current : ButtonStatuses.Saved;
					}
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Index of the viewpoint from the list of the viewpoints 
		/// </summary>
		public int Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		/// <summary>
		/// Viewpoint that was selected last
		/// </summary>
		public static Viewpoint LastSelectedButton
		{
			get
			{
				return lastSelectedButton;
			}
			set
			{
				lastSelectedButton = value;
			}
		}
	}
}
