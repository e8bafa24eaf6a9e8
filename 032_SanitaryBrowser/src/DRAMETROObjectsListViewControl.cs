/*
 * Shows the sanitary objects of a Drametro database in a SanitaryBrowserControl list and lets the
 * user create, import, edit, cut, copy, paste, delete, retype and filter them through a context
 * menu and optional footer buttons. Callers set the context with SetCurrentContext, and
 * LoadObjects picks what to show from the first non-null level, in the order series, product type,
 * product line, database. Each edit goes through the DrametroDbService singleton, writes the
 * changed parts, calls SaveAll and then reloads the list with LoadObjects. Cut and copy selections
 * live in static lists shared by every instance, so a paste in one control can take objects chosen
 * in another. Most edit paths first ask SanitaryHelpers.IsSanitaryEditBlocked about the current
 * database and return without a message when it is blocked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Geom3D.Objects3d;
namespace SanitaryBrowser {
	public partial class DrametroObjectsListViewControl : System.Windows.Forms.UserControl {

		/// <summary>
		/// Static copy clipboard shared by all instances of the control. CopyObjects and the cut
		/// handler each clear both lists before filling their own, so at most one of the two lists
		/// holds items at a time.
		/// </summary>
		static List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> s_copiedObjects = new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary>();
		/// <summary>
		/// Static cut clipboard. PasteObjects tests this list first and moves its objects by
		/// reference instead of copying them. A paste does not clear it.
		/// </summary>
		static List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> s_cutObjects = new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary>();
		/// <summary>
		/// Raised from OnSanitaryObjectSelected whenever the list view fires SelectedIndexChanged.
		/// The sender and the object are passed on unchanged.
		/// </summary>
		public System.EventHandler<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> SanitaryItemSelected;
		/// <summary>
		/// Set at the end of InitializeControls so the footer buttons and menu icons are added only
		/// once, even though OnLoad and every LoadObjects call it.
		/// </summary>
		bool m_isInitialized = false;

		private System.ComponentModel.IContainer components;
		private SanitaryBrowserControl m_sanitaryObjectListView;
		private System.Windows.Forms.ContextMenuStrip m_contextMenu;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateNewObject;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemCopy;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemPaste;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviews;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemProperties;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateObjectFromFile;
		private System.Windows.Forms.OpenFileDialog m_openDialog;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemCutObjects;
		private System.Windows.Forms.ToolStripMenuItem modifiersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemSetMountingData;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemSetObjecttType;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemFilterObjectsByDrametroType;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteObjectFromProductType;

		/// <summary>
		/// Read only on the first run of InitializeControls; changing it after the control is
		/// initialized has no effect on the buttons.
		/// </summary>
		public bool ShowActionButtons { get; set; } = true;

		public DrametroObjectsListViewControl()
		{
			try
			{
				InitializeComponent();
			}
			catch { }

			// A double-click on the list opens the properties editor for the first selected
			// Drametro object, the same as the Edit footer button.
			m_sanitaryObjectListView.DoubleClick += OnListViewDoubleClick;
		}

		/// <summary>
		/// These four context properties are set together by SetCurrentContext. LoadObjects and
		/// GetIdmDatabaseInfo read them in a fixed priority order, and most edit methods cast them
		/// to the Drametro types and stop when the cast gives null.
		/// </summary>
		Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase CurrentDatabase { get; set; }
		Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries CurrentSeries { get; set; }
		Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryProductType CurrentProductType { get; set; }
		Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryProductLine CurrentProductLine { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				// The Windows Forms designer does not run the skin and list setup. Any exception
				// is swallowed, and m_isInitialized then stays false, so the next LoadObjects
				// tries the setup again.
				if (DesignMode == false)
				{
					InitializeControls();
				}
			}
			catch { }
		}
		/// <summary>
		/// Public so a caller can prepare the list before the control is shown. The m_isInitialized
		/// flag makes later calls return at once.
		/// </summary>
		public void InitializeControls()
		{
			if (m_isInitialized)	return;

			m_sanitaryObjectListView.InitializeListView();

			HideOptionalColumns();
			InitializeMenuIcons();

			// Adds the Delete, Edit and Add footer buttons to the list view's content area. Each
			// is created by CreateFooterButton and then given its skin icon and click handler.
			if (ShowActionButtons)
			{
				Priteza.Framework.Skin.Controls.AdvancedButton advancedButton2 = CreateFooterButton("Delete");
				advancedButton2.Text = "Delete";
				advancedButton2.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Delete.ico", 32);
				advancedButton2.Click += OnDeleteButtonClicked;
				m_sanitaryObjectListView.AddContentControl(advancedButton2);
				Priteza.Framework.Skin.Controls.AdvancedButton advancedButton3 = CreateFooterButton("Edit");
				advancedButton3.Text = "Edit";
				advancedButton3.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
				advancedButton3.Click += OnEditButtonClicked;
				m_sanitaryObjectListView.AddContentControl(advancedButton3);
				Priteza.Framework.Skin.Controls.AdvancedButton advancedButton4 = CreateFooterButton("Add");
				advancedButton4.Text = "Add";
				advancedButton4.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
				advancedButton4.Click += OnAddButtonClicked;
				m_sanitaryObjectListView.AddContentControl(advancedButton4);
			}

			m_isInitialized = true;
		}

		/// <summary>
		/// Loads 32-pixel icons from the skin manager, converts them to bitmaps for the context
		/// menu items, and applies the skinned renderer to the context menu.
		/// </summary>
		private void InitializeMenuIcons()
		{
			m_menuItemCreateNewObject.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
			m_menuItemPaste.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
			m_menuItemCopy.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
			m_menuItemDelete.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
			m_menuItemProperties.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();
			Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(this.m_contextMenu);
		}

		/// <summary>
		/// Called once during setup and again at the end of every LoadObjects. This keeps the
		/// price, extended info, collection, tooltip and info symbol columns hidden after each
		/// reload.
		/// </summary>
		private void HideOptionalColumns()
		{
			m_sanitaryObjectListView.SetExportPriceVisible(false);
			m_sanitaryObjectListView.SetImportPriceVisible(false);
			m_sanitaryObjectListView.SetExtendedInfoVisible(false);
			m_sanitaryObjectListView.SetCollectionsVisible(false);
			m_sanitaryObjectListView.SetTooltipVisible(false);
			m_sanitaryObjectListView.SetInfoSymbolsVisible(false);
		}

		private void OnMenuItemCopyClicked(object sender, EventArgs e)
		{
			CopyObjects();
		}

		/// <summary>
		/// Stores all four levels and reloads at once. A null level drops out of the priority
		/// choice in LoadObjects. For example, (db, null, line, null) shows the product line,
		/// because series and product type are null.
		/// </summary>
		public void SetCurrentContext(Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase db, Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries selectedSeries,
		   Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryProductLine selectedProductLine,
		   Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryProductType selectedProductType
		)
		{
			this.CurrentDatabase = db;
			this.CurrentSeries = selectedSeries;
			this.CurrentProductType = selectedProductType;
			this.CurrentProductLine = selectedProductLine;

			RefreshObjects();
		}
		/// <summary>
		/// Shows the given list directly and ignores the context. The next LoadObjects replaces it
		/// with the context's objects.
		/// </summary>
		public void ShowObjects(System.Collections.Generic.List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> objects)
		{
			m_sanitaryObjectListView.ShowObjects(objects);
		}
		/// <summary>
		/// Wraps LoadObjects in a wait cursor. SetCurrentContext reloads through this method.
		/// </summary>
		private void RefreshObjects(bool forceRefresh = false)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				LoadObjects(false);
			}
		}

		/// <summary>
		/// Calls InitializeControls first, so the list view is set up before the first ShowObjects.
		/// The forceRefresh flag is passed on only in the series case. When every context level is
		/// null, the list is cleared.
		/// </summary>
		private void LoadObjects(bool forceRefresh = false)
		{
			InitializeControls();

			if (CurrentSeries != null)
			{
				m_sanitaryObjectListView.ShowObjects(CurrentSeries, null, null, forceRefresh);
			}
			else if (CurrentProductType != null)
			{
				m_sanitaryObjectListView.ShowObjects(CurrentProductType);
			}
			else if (CurrentProductLine != null)
			{
				m_sanitaryObjectListView.ShowObjects(CurrentProductLine);
			}
			else if (CurrentDatabase != null)
			{
				m_sanitaryObjectListView.ShowObjects(CurrentDatabase, null, false);
			}
			else
				m_sanitaryObjectListView.ClearList();

			HideOptionalColumns();
		}

		/// <summary>
		/// Resolves a sanitary database from the context and returns its IDM database info. Returns
		/// null when the resolved database is not an IDMSanitaryDatabase or when none is found.
		/// </summary>
		private Priteza.Datamodel.Priteza.Datamodel.IDM.IDMDatabaseInfo GetIdmDatabaseInfo()
		{
			Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase sanitaryDatabase = CurrentDatabase;
			// Because this is an else-if chain, only the first non-null level's Database is used.
			// For example, if a series is set but its Database is null, the product type and
			// product line are not tried.
			if (sanitaryDatabase == null && CurrentSeries != null)
			{
				sanitaryDatabase = CurrentSeries.Database;
			}
			else if (sanitaryDatabase == null && CurrentProductType != null)
			{
				sanitaryDatabase = CurrentProductType.Database;
			}
			else if (sanitaryDatabase == null && CurrentProductLine != null)
			{
				sanitaryDatabase = CurrentProductLine.Database;
			}

			return ((sanitaryDatabase as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMSanitaryDatabase)?.Database);

		}

		/// <summary>
		/// Forwards the list view's selection to subscribers of SanitaryItemSelected.
		/// </summary>
		private void OnSanitaryObjectSelected(object sender, Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitaryObject)
		{
			SanitaryItemSelected?.Invoke(sender, sanitaryObject);
		}

		/// <summary>
		/// The Add footer button runs the same create flow as the Create New Object menu item.
		/// </summary>
		private void OnAddButtonClicked(object sender, System.EventArgs e)
		{
			OnMenuItemCreateNewObjectClicked();
		}

		private void OnListViewDoubleClick(object sender, System.EventArgs e)
		{
			using (new Priteza.Framework.Util.WaitCursor(this))
			{
				OnMenuItemPropertiesClicked();
			}
		}

		/// <summary>
		/// The Delete footer button shares the delete flow with the context menu item, under a wait
		/// cursor.
		/// </summary>
		private void OnDeleteButtonClicked(object sender, System.EventArgs e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				m_menuItemDelete_OnClick();
			}
		}

		private void OnEditButtonClicked(object sender, System.EventArgs e)
		{
			using (new Priteza.Framework.Util.WaitCursor(this))
			{
				OnMenuItemPropertiesClicked();
			}
		}

		/// <summary>
		/// Builds a footer button with fixed skin colours, docked left, with a size of 100 by 50
		/// scaled by DpiCompensateHelper. Name and Text are both set to the given name, and callers
		/// then set Text and Icon again.
		/// </summary>
		private Priteza.Framework.Skin.Controls.AdvancedButton CreateFooterButton(string name)
		{
			return new Priteza.Framework.Skin.Controls.AdvancedButton
			{
				ActiveTextColor = false,
				AdvancedMode = false,
				AutoCheck = false,
				AutoScaleIcon = false,
				BackColor = Color.Transparent,
				BackColorGradient = Color.White,
				BackgroundImageLayout = ImageLayout.Stretch,
				BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None,
				BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None,
				BottomColorGradient = Color.Empty,
				Checked = false,
				DarkShadeColor = Color.FromArgb(168, 155, 140),
				Description = "",
				DialogResult = DialogResult.OK,
				DisabledIcon = null,
				Dock = DockStyle.Left,
				ForeColorGradient = Color.FromArgb(168, 155, 140),
				Icon = null,
				IconMouseDown = null,
				IconMouseOver = null,
				Id = null,
				IgnoreSkin = false,
				ImageAlign = ContentAlignment.MiddleLeft,
				Location = new Point(820, 0),
				Margin = new Padding(6),
				Name = name,
				OneLine = false,
				Orientation = Orientation.Horizontal,
				ShowDialogIndicator = false,
				ShowMenuIndicator = false,
				ShowSettingsIndicator = false,
				Size = new Size(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(100), Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(50)),
				Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal,
				TabIndex = 5,
				Text = name,
				TextAlign = ContentAlignment.MiddleRight,
				TextAntiAlias = false,
				TextOffset = 0,
				UseOverline = false,
				UseRightLine = false,
				UseVisualStyleBackColor = false
			};
		}

		/// <summary>
		/// Any exception from the paste is shown as a message box with its Message. The lock
		/// release and save in PasteObjects' finally block have already run by then.
		/// </summary>
		private void OnMenuItemPasteClicked(object sender, System.EventArgs e)
		{
			try
			{
				PasteObjects();
			}
			catch (Exception ex)
			{
				Priteza.Framework.UI.PritezaMessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Pastes the cut or copied objects into the current series, which must be a
		/// DrametroSanitarySeries. While the objects change, the database is held under LockSave.
		/// The finally block always unlocks and calls SaveAll, even after an early return or an
		/// exception. Afterwards each pasted object is added to the root scene list, the list is
		/// reloaded, and the pasted objects are selected.
		/// </summary>
		private void PasteObjects()
		{
			if (SanitaryHelpers.IsSanitaryEditBlocked(CurrentDatabase))
			{
				return;
			}

			var database = CurrentDatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;
			var series = CurrentSeries as Priteza.Datamodel.Architect.SanitaryObjects.DrametroSanitarySeries;
			if (series == null)
			{
				Priteza.Framework.UI.PritezaMessageBox.Show("Please select destination series.");
				return;
			}

			using (new Priteza.Framework.Util.WaitCursor())
			{
				var objectsToPast = new List<Priteza.Datamodel.Drametro.DrametroObject>();
				try
				{
					// Taken before any change to the database; it is released only in the finally
					// block below.
					DrametroDbService.Instance.LockSave(database.DrametroDb);

					// A cut takes precedence. Because cut and copy clear each other's list, only
					// one branch ever has objects to work on.
					if (s_cutObjects.Count > 0)
					{
						foreach (var item in s_cutObjects)
						{
							var drametroObject = item.GetDrametroObjectData()?.DrametroObject;
							if (drametroObject != null)
							{
								// A cut object is moved by reference into the destination series,
								// so this only works inside one Drametro database. Objects already
								// moved before a mismatch stay moved, and the finally block still
								// saves them.
								if (drametroObject.DB != database.DrametroDb)
								{
									PritezaMessageBox.Show("Cut is not implemented between different databases.");
									// Returning here skips AddToSeries, the reload and the
									// selection below for any objects moved so far.
									return;
								}

								// Links the scene object to the destination series. The series
								// keeps a SceneObjects list and the scene object keeps a PGs
								// back-link list, and both sides are updated so the object is
								// found from either one.
								if (!series.VarObject.SceneObjects.Contains(drametroObject.SceneObject))
								{
									series.VarObject.SceneObjects.Add(drametroObject.SceneObject);
								}
								DrametroDbService.Instance.UpdateVarObject2(database.DrametroDb, series.VarObject);

								if (!drametroObject.SceneObject.PGs.Contains(series.VarObject))
								{
									drametroObject.SceneObject.PGs.Add(series.VarObject);
								}

								// Unlinks the object from its selected source group, unless that
								// group is the destination. This makes the paste a move rather
								// than a second membership. Any other groups listed in PGs stay
								// linked.
								if (drametroObject.SelectedPG != null && drametroObject.SelectedPG != series.VarObject && drametroObject.SelectedPG.SceneObjects.Contains(drametroObject.SceneObject))
								{
									drametroObject.SelectedPG.SceneObjects.Remove(drametroObject.SceneObject);
									DrametroDbService.Instance.UpdateVarObject2(database.DrametroDb, drametroObject.SelectedPG);

									drametroObject.SceneObject.PGs.Remove(drametroObject.SelectedPG);
								}

								objectsToPast.Add(drametroObject);
							}
						}
					}
					else
					{
						// The copy result joins the objects returned by SanitaryCopier with those
						// built by SanitaryDrametroExporter.BuildDrametroObjects. Both receive the
						// same s_copiedObjects, and which items each one turns into objects is
						// decided inside those calls.
						objectsToPast = SanitaryCopier.CopySanitaryObjects(database, series, s_copiedObjects);

						var pasteIDMObjects = SanitaryDrametroExporter.BuildDrametroObjects(database, series, s_copiedObjects);
						objectsToPast.AddRange(pasteIDMObjects);
					}
				}
				finally
				{
					DrametroDbService.Instance.UnlockSave(database.DrametroDb);
					DrametroDbService.Instance.SaveAll(database.DrametroDb);
				}

				// These runs come after the finally block's SaveAll and only put each scene object
				// into the in-memory root list that the list view reads from.
				foreach (var drametroObject in objectsToPast)
				{
					AddToSeries(drametroObject);
				}

				LoadObjects(true);

				// Wraps each pasted object in a DrametroObjectData so the list view can select the
				// pasted items after the reload.
				var sanitaryObjects = new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary>();
				foreach (var drametroObject in objectsToPast)
				{
					sanitaryObjects.Add(new Priteza.Datamodel.Architect.SanitaryObjects.DrametroObjectData(drametroObject, true));
				}

				m_sanitaryObjectListView.SelectObjects(sanitaryObjects);
			}
		}

		/// <summary>
		/// Exports the imported 3D object to a scene object through SanitaryDrametroExporter,
		/// passing the target database and series. The result is then added to the root scene list.
		/// </summary>
		private void AddToSeries(Object3D object3d, string name, Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase db, Priteza.Datamodel.Architect.SanitaryObjects.DrametroSanitarySeries series)
		{
			var sceneObject = SanitaryDrametroExporter.ExportModelSceneObject(object3d, name, db, series);

			AddToSeries(new Priteza.Datamodel.Drametro.DrametroObject(sceneObject));
		}

		/// <summary>
		/// Requires a Drametro series as target. The import runs as a named operation through
		/// OperationManager, with the arguments false, null and the owning form. A result that is
		/// null or not an Object3D leaves everything unchanged.
		/// </summary>
		private void OnMenuItemImportClicked(object sender, System.EventArgs e)
		{
			if (SanitaryHelpers.IsSanitaryEditBlocked(CurrentDatabase)) return;

			// Import needs an Drametro series as target. Other series types are rejected like a
			// missing one.
			if ((CurrentSeries is Priteza.Datamodel.Architect.SanitaryObjects.DrametroSanitarySeries) == false)
			{
				Priteza.Framework.UI.PritezaMessageBox.Show("Please select destination series.");
				return;
			}
			using (new Priteza.Framework.Util.WaitCursor())
			{
				var object3d =
					Priteza.Framework.Get.OperationManager.Execute("void Irrlicht3DView::ImportObject3D(bool)", new object[] { false, null, this.FindForm() }) as Priteza.Geom3D.Objects3d.Object3D;

				if (object3d != null)
				{
					var database = CurrentDatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;

					// The prefix is joined with the object's Tag and then passed through
					// GetFileNameWithoutExtension. For example, a Tag of "sink.obj" gives "New
					// Object sink".
					var name = Path.GetFileNameWithoutExtension("New Object " + object3d.Tag);


					AddToSeries(object3d, name, database, CurrentSeries as Priteza.Datamodel.Architect.SanitaryObjects.DrametroSanitarySeries);
					LoadObjects(true);
				}
			}
		}

		private void OnMenuItemCreateNewObjectClicked(object sender, System.EventArgs e)
		{
			OnMenuItemCreateNewObjectClicked();
		}

		/// <summary>
		/// Builds a new scene object with a geo object in memory and shows it in the properties
		/// editor. Nothing is written to the database unless the dialog returns OK. After OK, the
		/// objects are added to the database and linked to the series, and the edits tracked by the
		/// form are written back.
		/// </summary>
		private void OnMenuItemCreateNewObjectClicked()
		{
			if (SanitaryHelpers.IsSanitaryEditBlocked(CurrentDatabase))
			{
				return;
			}

			var form = new DrametroObjectPropertiesEditForm();
			var database = CurrentDatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;
			var series = CurrentSeries as Priteza.Datamodel.Architect.SanitaryObjects.DrametroSanitarySeries;
			if (series == null)
			{
				Priteza.Framework.UI.PritezaMessageBox.Show("Please select destination series.");
				return;
			}

			const string Name = "New Drametro Object";

			var guid = Guid.NewGuid();
			// The "X" GUID format starts with "{0x", so Substring(3, 7) takes the first seven hex
			// digits of the first group. For example, a GUID starting 1a2b3c4d gives
			// "MFB-New-1A2B3C4".
			var artikelNummer = "MFB-New-" + guid.ToString("X").Substring(3, 7).ToUpperInvariant();
			var key = new Priteza.Datamodel.Drametro.Var.VarDatabaseObjektTableForignKey(Priteza.Datamodel.Drametro.Var.VarObjectType.AS.ToString(), artikelNummer);

			const double CountryCoordinate = 100;
			const double StateCoordinate = 100;

			// This constant is the sum of the two above, 100 + 100 = 200, and all three are passed
			// to the SceneObject constructor.
			const double BuildingCoordinate = CountryCoordinate + StateCoordinate;

			var sceneObject = new Priteza.Datamodel.Drametro.Var.SceneObject(Priteza.Datamodel.Drametro.Var.VarObjectType.AS, key, Name, Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema.Empty(), database.DrametroDb, CountryCoordinate, StateCoordinate, BuildingCoordinate);

			// The geo object takes the next free geo object ID from the database service, and its
			// type is converted from the sanitary type ID through SanitaryObjectTypeManager.
			var objectId = DrametroDbService.Instance.NextGeoObjectId(database.DrametroDb);
			var type = Priteza.Framework.Sanitary.SanitaryObjectTypeManager.Instance.ConvertSanitaryTypeIDToDrametro(501001u);
			var geo = new Priteza.Datamodel.Drametro.Geo.GeoObject(objectId, type, new Priteza.Datamodel.Drametro.Geo.XYZ(0, 0, 0), new Priteza.Datamodel.Drametro.Geo.XYZ(1, 1, 1), 0, 0, 0, null);
			geo.InfoText = Name;
			geo.Artikelnummer = artikelNummer;
			sceneObject.GeoObject = geo;

			var drametroObject = new Priteza.Datamodel.Drametro.DrametroObject(sceneObject);
			form.ShowDrametroObject(drametroObject);
			if (form.ShowDialog() == DialogResult.OK)
			{
				// The scene object and its geo object are added to the database, then linked both
				// ways to the series, and the series var object is persisted.
				DrametroDbService.Instance.AddSceneObject2(database.DrametroDb, drametroObject.SceneObject);

				DrametroDbService.Instance.AddGeoObject2(database.DrametroDb, drametroObject.SceneObject.GeoObject);

				if (series != null)
				{
					series.VarObject.SceneObjects.Add(sceneObject);
					DrametroDbService.Instance.UpdateVarObject2(database.DrametroDb, series.VarObject);


					if (sceneObject.PGs.Contains(series.VarObject) == false)
					{
						sceneObject.PGs.Add(series.VarObject);
					}
				}

				// Writes back what the editor's tree viewer recorded as changed. Null Baugruppe
				// entries are skipped, and each changed material is written together with its
				// definition.
				var modifiedProperties = form.objectTreeViewer.DrametroObjectModifiedProperties;
				foreach (var modifiedBaugruppe in modifiedProperties.ModifiedBaugruppes)
				{
					if (modifiedBaugruppe != null)
					{
						DrametroDbService.Instance.UpdateBaugruppe2(drametroObject.DB, modifiedBaugruppe);
					}
				}

				foreach (var modifiedGeometry in modifiedProperties.ModifiedGeometries)
				{
					DrametroDbService.Instance.UpdateGeometrie2(drametroObject.DB, modifiedGeometry);
				}

				foreach (var modifiedMaterial in modifiedProperties.ModifiedMaterial)
				{
					DrametroDbService.Instance.UpdateMaterial2(drametroObject.DB, modifiedMaterial);
					DrametroDbService.Instance.UpdateMaterialDefinition2(drametroObject.DB, modifiedMaterial.Definition);
				}

				foreach (var modifiedGeoVariations in modifiedProperties.ModifiedGeoVariations)
				{
					DrametroDbService.Instance.UpdateGeoVariation2(drametroObject.DB, modifiedGeoVariations);
				}

				// Puts the new scene object into the root list the view reads from, reloads, and
				// selects the new object.
				AddToSeries(drametroObject);
				LoadObjects(true);

				var drametroSanitaryObjects = new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary>
				{
					new Priteza.Datamodel.Architect.SanitaryObjects.DrametroObjectData(drametroObject, true)
				};

				m_sanitaryObjectListView.SelectObjects(drametroSanitaryObjects);
			}
		}

		/// <summary>
		/// Recursively registers a Baugruppe. Its geometries are added only when their GeometrieID
		/// is not yet in db.MapGeometry, while child Baugruppes are recursed into without such a
		/// check.
		/// </summary>
		internal void AddBaugruppeDependencies(Priteza.Datamodel.Drametro.IDrametroDB db, Priteza.Datamodel.Drametro.Geo.Baugruppe baugruppe)
		{
			DrametroDbService.Instance.AddBaugruppe2(db, baugruppe);

			if (baugruppe.Geometries.Count > 0)
			{
				foreach (Priteza.Datamodel.Drametro.Geo.HatGeometrie hatGeometrie in baugruppe.Geometries)
				{
					if (db.MapGeometry.ContainsKey(hatGeometrie.GeometrieID) == false)
					{
						AddGeometryDependencies(db, hatGeometrie);
					}
				}
			}

			if (baugruppe.Baugruppes.Count > 0)
			{
				foreach (Priteza.Datamodel.Drametro.Geo.HatBaugruppe hatBaugruppe in baugruppe.Baugruppes)
				{
					AddBaugruppeDependencies(db, hatBaugruppe.Baugruppe);
				}
			}
		}

		/// <summary>
		/// Adds a HatGeometrie's material definition, material and geometry to the database. Only
		/// the geometry ID is checked by the caller; this method checks nothing itself.
		/// </summary>
		internal void AddGeometryDependencies(Priteza.Datamodel.Drametro.IDrametroDB db, Priteza.Datamodel.Drametro.Geo.HatGeometrie hatGeometrie)
		{
			DrametroDbService.Instance.AddMaterialDefinition2(db, hatGeometrie.Material.Definition);
			DrametroDbService.Instance.AddMaterial2(db, hatGeometrie.Material);
			DrametroDbService.Instance.AddGeometrie2(db, hatGeometrie.Geometrie);
		}

		private void OnMenuItemDeleteClicked(object sender, System.EventArgs e)
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				m_menuItemDelete_OnClick();
			}
		}

		private void OnMenuItemSetMountingDataClicked(object sender, System.EventArgs e)
		{
			ModifySelectedObjectsMountingHeight();
		}

		/// <summary>
		/// Read-only filter, so there is no edit-block check. It collects the distinct GeoObject
		/// types of all objects in the Drametro database, lets the user pick one, and shows only
		/// the objects of that type. If the dialog is cancelled, the empty list is still shown.
		/// </summary>
		private void OnMenuItemFilterObjectsClicked(object sender, System.EventArgs e)
		{
			var database = CurrentDatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;
			if (database == null)
			{
				return;
			}

			using (new Priteza.Framework.Util.WaitCursor())
			{
				var baugruppeTypesForm = new BaugruppeTypeSelectionForm();
				var allObjects = Priteza.Framework.Sanitary.SanitaryDatabaseManager.Instance.GetObjects(database.DrametroDb, false);
				var objectTypes = allObjects
					.Select(x => x.GetDrametroObjectData()?.DrametroObject?.SceneObject?.GeoObject?.Type)
					.Where(x => x.HasValue)
					.ToList();

				// The HashSet keeps each type once, so the selection form gets no duplicates.
				var distinctTypes = new HashSet<uint>();
				foreach (var drametroObjectType in objectTypes)
				{
					if (drametroObjectType.HasValue)
					{
						distinctTypes.Add(drametroObjectType.Value);
					}
				}

				baugruppeTypesForm.LoadBaugruppeTypes(distinctTypes);

				var newList = new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary>();
				if (baugruppeTypesForm.ShowDialog() == DialogResult.OK)
				{
					var type = baugruppeTypesForm.GetBaugruppeType();
					foreach (Priteza.Datamodel.Architect.SanitaryObjects.ISanitary item in allObjects)
					{
						var drametroObject = item.GetDrametroObjectData()?.DrametroObject;
						if (drametroObject != null && drametroObject.SceneObject?.GeoObject != null && drametroObject.SceneObject.GeoObject.Type == type)
						{
							newList.Add(item);
						}
					}
				}

				// Replaces the list contents directly; the next LoadObjects brings back the
				// context view.
				m_sanitaryObjectListView.ShowObjects(newList);
			}
		}

		public List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> GetSelectedSanitaryObjects()
		{
			return m_sanitaryObjectListView.GetSelectedObjects();
		}

		/// <summary>
		/// Selected items without Drametro data are dropped, so callers act only on the Drametro
		/// part of the selection.
		/// </summary>
		private List<DrametroObject> GetSelectedDrametroObjects()
		{
			return GetSelectedSanitaryObjects().Select(x => x.GetDrametroObjectData()?.DrametroObject).Where(x => x != null).ToList();
		}

		/// <summary>
		/// Stores references to the selected objects. The actual copying happens at paste time, so
		/// changes made to them before the paste are included.
		/// </summary>
		private void CopyObjects()
		{
			s_cutObjects.Clear();
			s_copiedObjects.Clear();
			s_copiedObjects.AddRange(GetSelectedSanitaryObjects());
		}

		private void OnMenuItemCutClicked(object sender, EventArgs e)
		{
			s_copiedObjects.Clear();
			s_cutObjects.Clear();
			s_cutObjects.AddRange(GetSelectedSanitaryObjects());
		}

		/// <summary>
		/// Recomputed on every opening. Paste is enabled whenever either static clipboard holds
		/// items, including items chosen in another instance. Remove-from-product-type is shown
		/// only when something is selected and the current product type is a DrametroProductType.
		/// </summary>
		private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool hasSelection = GetSelectedSanitaryObjects().Count > 0;
			m_menuItemCopy.Enabled = m_menuItemCutObjects.Enabled = m_menuItemDelete.Enabled = m_menuItemProperties.Enabled = hasSelection;
			m_menuItemSetMountingData.Enabled = m_menuItemSetObjecttType.Enabled = hasSelection;
			m_menuItemPaste.Enabled = s_copiedObjects.Count > 0 || s_cutObjects.Count > 0;
			m_menuItemDeleteObjectFromProductType.Visible = hasSelection && CurrentProductType is DrametroProductType;
		}

		/// <summary>
		/// The scene object is put back into the database's root list, from which the lists read
		/// their objects (DrametroDbService.RemoveDrametroObject takes it out there).
		/// </summary>
		private void AddToSeries(DrametroObject drametroObject)
		{
			// A null root list is skipped. The Contains check keeps repeated calls from adding the
			// same scene object twice.
			var sceneObjects = drametroObject.DB.Root.SceneObjects;
			if (sceneObjects != null && !sceneObjects.Contains(drametroObject.SceneObject))
			{
				sceneObjects.Add(drametroObject.SceneObject);
			}
		}

		private void OnMenuItemPropertiesClicked(object sender, EventArgs e)
		{
			OnMenuItemPropertiesClicked();
		}

		/// <summary>
		/// Edits only the first selected Drametro object. The dialog opens even when editing is
		/// blocked, but on a block the method returns without writing anything. Otherwise it
		/// updates the geo object and every tracked change, saves and reloads.
		/// </summary>
		private void OnMenuItemPropertiesClicked()
		{
			var drametroObject = GetSelectedDrametroObjects().FirstOrDefault();
			if (drametroObject == null)
			{
				return;
			}

			var form = new DrametroObjectPropertiesEditForm();
			form.ShowDrametroObject(drametroObject);
			if (form.ShowDialog() != DialogResult.OK || SanitaryHelpers.IsSanitaryEditBlocked(CurrentDatabase))
			{
				return;
			}

			var db = drametroObject.DB;
			var modifiedProperties = form.objectTreeViewer.DrametroObjectModifiedProperties;
			DrametroDbService.Instance.UpdateGeoObject2(db, drametroObject.SceneObject.GeoObject);
			foreach (var modifiedBaugruppe in modifiedProperties.ModifiedBaugruppes.Where(x => x != null))
			{
				DrametroDbService.Instance.UpdateBaugruppe2(db, modifiedBaugruppe);
			}
			foreach (var modifiedGeometry in modifiedProperties.ModifiedGeometries)
			{
				DrametroDbService.Instance.UpdateGeometrie2(db, modifiedGeometry);
			}
			foreach (var modifiedMaterial in modifiedProperties.ModifiedMaterial)
			{
				DrametroDbService.Instance.UpdateMaterial2(db, modifiedMaterial);
				DrametroDbService.Instance.UpdateMaterialDefinition2(db, modifiedMaterial.Definition);
			}
			foreach (var modifiedGeoVariations in modifiedProperties.ModifiedGeoVariations)
			{
				DrametroDbService.Instance.UpdateGeoVariation2(db, modifiedGeoVariations);
			}
			DrametroDbService.Instance.SaveAll(db);
			LoadObjects(true);
		}

		/// <summary>
		/// Only selected items with Drametro data are deleted, and only after a Yes answer. SaveAll
		/// runs only when CurrentDatabase is a DrametroDatabase; the list is reloaded either way.
		/// </summary>
		private void m_menuItemDelete_OnClick()
		{
			var selected = GetSelectedSanitaryObjects().Where(x => x.GetDrametroObjectData() != null).ToList();
			if (selected.Count == 0 || SanitaryHelpers.IsSanitaryEditBlocked(CurrentDatabase))
			{
				return;
			}
			if (PritezaMessageBox.Show("Delete the selected objects?", PritezaMessageBoxTypes.YesNo) != DialogResult.Yes)
			{
				return;
			}

			var database = CurrentDatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;
			DrametroDbService.Instance.RemoveSanitaryObjects(selected);
			if (database != null)
			{
				DrametroDbService.Instance.SaveAll(database.DrametroDb);
			}
			LoadObjects(true);
		}

		/// <summary>
		/// Sets the mounting height (GeoObject.Einbauhoehe, in metres; entered in millimetres) of the
		/// selected objects.
		/// </summary>
		private void ModifySelectedObjectsMountingHeight()
		{
			var objects = GetSelectedDrametroObjects();
			if (objects.Count == 0 || SanitaryHelpers.IsSanitaryEditBlocked(CurrentDatabase))
			{
				return;
			}

			using (var dialog = new PritezaDialog { Text = m_menuItemSetMountingData.Text, Height = 120 })
			{
				// Minimum and Maximum are set before Value in this initializer. A first object
				// whose height converts to more than 100000 mm in size makes the Value assignment
				// throw. With the default of zero decimal places, entries are whole millimetres.
				var value = new NumericUpDown { Dock = DockStyle.Top, Minimum = -100000, Maximum = 100000,
					Value = SanitaryHelpers.MetersToMillimeters(objects[0].SceneObject.GeoObject.Einbauhoehe) };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				dialog.Controls.Add(value);
				dialog.Controls.Add(ok);
				dialog.AcceptButton = ok;
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				foreach (var drametroObject in objects)
				{
					// Converts millimetres back to metres, for example 850 becomes 0.85.
					drametroObject.SceneObject.GeoObject.Einbauhoehe = (double)value.Value / 1000.0;
					DrametroDbService.Instance.UpdateGeoObject2(drametroObject.DB, drametroObject.SceneObject.GeoObject);
					DrametroDbService.Instance.SaveAll(drametroObject.DB);
				}
			}
			LoadObjects(true);
		}

		/// <summary>
		/// Offers only the types already present in the database. The chosen type is applied to
		/// every selected object, followed by one SaveAll for the database.
		/// </summary>
		private void OnMenuItemSetObjectTypeClicked(object sender, EventArgs e)
		{
			var objects = GetSelectedDrametroObjects();
			var database = CurrentDatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;
			if (objects.Count == 0 || database == null || SanitaryHelpers.IsSanitaryEditBlocked(CurrentDatabase))
			{
				return;
			}

			var form = new BaugruppeTypeSelectionForm();
			var types = new HashSet<uint>(Priteza.Framework.Sanitary.SanitaryDatabaseManager.Instance.GetObjects(database.DrametroDb, false)
				.Select(x => x.GetDrametroObjectData()?.DrametroObject?.SceneObject?.GeoObject?.Type)
				.Where(x => x.HasValue).Select(x => x.Value));
			form.LoadBaugruppeTypes(types);
			if (form.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			foreach (var drametroObject in objects)
			{
				drametroObject.SceneObject.GeoObject.Type = form.GetBaugruppeType();
				DrametroDbService.Instance.UpdateGeoObject2(drametroObject.DB, drametroObject.SceneObject.GeoObject);
			}
			DrametroDbService.Instance.SaveAll(database.DrametroDb);
			LoadObjects(true);
		}

		/// <summary>
		/// Takes the selected objects out of the current product type only; the objects stay in the
		/// database.
		/// </summary>
		private void OnMenuItemRemoveObjectFromProductTypeClicked(object sender, EventArgs e)
		{
			var productType = CurrentProductType as DrametroProductType;
			// When CurrentDatabase is not a DrametroDatabase, the product type's own Database is
			// used instead.
			var database = CurrentDatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase ?? productType?.Database as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;
			if (productType == null || database == null || SanitaryHelpers.IsSanitaryEditBlocked(database))
			{
				return;
			}
			// Removes both links, from the product type's SceneObjects and from the scene object's
			// PGs, so neither side still points at the other.
			foreach (var drametroObject in GetSelectedDrametroObjects())
			{
				productType.VarObject.SceneObjects.Remove(drametroObject.SceneObject);
				drametroObject.SceneObject.PGs.Remove(productType.VarObject);
			}
			DrametroDbService.Instance.UpdateVarObject2(database.DrametroDb, productType.VarObject);
			DrametroDbService.Instance.SaveAll(database.DrametroDb);
			LoadObjects(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code


		/// <summary>
		/// Builds the context menu and connects its items to the handlers above. The menu is
		/// attached to the list view, and the list's SelectedIndexChanged is routed to
		/// OnSanitaryObjectSelected.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuItemCreateNewObject = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemCreateObjectFromFile = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.modifiersToolStripMenuItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemSetMountingData = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemSetObjecttType = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemFilterObjectsByDrametroType = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemCutObjects = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemCopy = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemPaste = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemDeleteObjectFromProductType = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemRenderPreviews = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemProperties = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_sanitaryObjectListView = new SanitaryBrowserControl();
			this.m_openDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCreateNewObject,
            this.m_menuItemCreateObjectFromFile,
            this.toolStripMenuItem3,
            this.modifiersToolStripMenuItem,
            this.m_menuItemFilterObjectsByDrametroType,
            this.toolStripMenuItem1,
            this.m_menuItemCutObjects,
            this.m_menuItemCopy,
            this.m_menuItemPaste,
            this.m_menuItemDelete,
            this.m_menuItemDeleteObjectFromProductType,
            this.toolStripMenuItem4,
            this.m_menuItemRenderPreviews,
            this.toolStripMenuItem5,
            this.m_menuItemProperties});
			this.m_contextMenu.Name = "m_contextMenu";
			this.m_contextMenu.Size = new System.Drawing.Size(441, 490);
			this.m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
			// 
			// m_menuItemCreateNewObject
			// 
			this.m_menuItemCreateNewObject.Name = "m_menuItemCreateNewObject";
			this.m_menuItemCreateNewObject.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemCreateNewObject.Text = "Create New Object";
			this.m_menuItemCreateNewObject.Click += new System.EventHandler(this.OnMenuItemCreateNewObjectClicked);
			// 
			// m_menuItemCreateObjectFromFile
			// 
			this.m_menuItemCreateObjectFromFile.Name = "m_menuItemCreateObjectFromFile";
			this.m_menuItemCreateObjectFromFile.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemCreateObjectFromFile.Text = "Create Object from file ";
			this.m_menuItemCreateObjectFromFile.Click += new System.EventHandler(this.OnMenuItemImportClicked);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(437, 6);
			// 
			// modifiersToolStripMenuItem
			// 
			this.modifiersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemSetMountingData,
            this.m_menuItemSetObjecttType});
			this.modifiersToolStripMenuItem.Name = "modifiersToolStripMenuItem";
			this.modifiersToolStripMenuItem.Size = new System.Drawing.Size(440, 38);
			this.modifiersToolStripMenuItem.Text = "Modifiers";
			// 
			// m_menuItemSetMountingData
			// 
			this.m_menuItemSetMountingData.Name = "m_menuItemSetMountingData";
			this.m_menuItemSetMountingData.Size = new System.Drawing.Size(373, 44);
			this.m_menuItemSetMountingData.Text = "Set Mounting Height";
			this.m_menuItemSetMountingData.Click += new System.EventHandler(this.OnMenuItemSetMountingDataClicked);
			// 
			// m_menuItemSetObjecttType
			// 
			this.m_menuItemSetObjecttType.Name = "m_menuItemSetObjecttType";
			this.m_menuItemSetObjecttType.Size = new System.Drawing.Size(373, 44);
			this.m_menuItemSetObjecttType.Text = "Set Object Type";
			this.m_menuItemSetObjecttType.Click += new System.EventHandler(this.OnMenuItemSetObjectTypeClicked);
			// 
			// m_menuItemFilterObjectsByDrametroType
			// 
			this.m_menuItemFilterObjectsByDrametroType.Name = "m_menuItemFilterObjectsByDrametroType";
			this.m_menuItemFilterObjectsByDrametroType.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemFilterObjectsByDrametroType.Text = "Filter Objects by Drametro Type";
			this.m_menuItemFilterObjectsByDrametroType.Click += new System.EventHandler(this.OnMenuItemFilterObjectsClicked);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(437, 6);
			// 
			// m_menuItemCutObjects
			// 
			this.m_menuItemCutObjects.Name = "m_menuItemCutObjects";
			this.m_menuItemCutObjects.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemCutObjects.Text = "Cut";
			this.m_menuItemCutObjects.Click += new System.EventHandler(this.OnMenuItemCutClicked);
			// 
			// m_menuItemCopy
			// 
			this.m_menuItemCopy.Name = "m_menuItemCopy";
			this.m_menuItemCopy.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemCopy.Text = "Copy";
			this.m_menuItemCopy.Click += new System.EventHandler(this.OnMenuItemCopyClicked);
			// 
			// m_menuItemPaste
			// 
			this.m_menuItemPaste.Name = "m_menuItemPaste";
			this.m_menuItemPaste.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemPaste.Text = "Paste";
			this.m_menuItemPaste.Click += new System.EventHandler(this.OnMenuItemPasteClicked);
			// 
			// m_menuItemDelete
			// 
			this.m_menuItemDelete.Name = "m_menuItemDelete";
			this.m_menuItemDelete.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemDelete.Text = "Delete";
			this.m_menuItemDelete.Click += new System.EventHandler(this.OnMenuItemDeleteClicked);
			// 
			// m_menuItemDeleteObjectFromProductType
			// 
			this.m_menuItemDeleteObjectFromProductType.Name = "m_menuItemDeleteObjectFromProductType";
			this.m_menuItemDeleteObjectFromProductType.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemDeleteObjectFromProductType.Text = "Delete Object from Product Type";
			this.m_menuItemDeleteObjectFromProductType.Click += new System.EventHandler(this.OnMenuItemRemoveObjectFromProductTypeClicked);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(437, 6);
			// 
			// m_menuItemRenderPreviews
			// 
			this.m_menuItemRenderPreviews.Name = "m_menuItemRenderPreviews";
			this.m_menuItemRenderPreviews.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemRenderPreviews.Text = "Render previews";
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(437, 6);
			// 
			// m_menuItemProperties
			// 
			this.m_menuItemProperties.Name = "m_menuItemProperties";
			this.m_menuItemProperties.Size = new System.Drawing.Size(440, 38);
			this.m_menuItemProperties.Text = "Properties";
			this.m_menuItemProperties.Click += new System.EventHandler(this.OnMenuItemPropertiesClicked);
			// 
			// m_sanitaryObjectListView
			// 
			this.m_sanitaryObjectListView.CanShowLandingPage = false;
			this.m_sanitaryObjectListView.ContextMenuStrip = this.m_contextMenu;
			this.m_sanitaryObjectListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_sanitaryObjectListView.IDMIntegrationMode = true;
			this.m_sanitaryObjectListView.IntegrationMode = false;
			this.m_sanitaryObjectListView.IntegrationToolMode = false;
			this.m_sanitaryObjectListView.IsIdmSelected = false;
			this.m_sanitaryObjectListView.Location = new System.Drawing.Point(0, 0);
			this.m_sanitaryObjectListView.Margin = new System.Windows.Forms.Padding(12);
			this.m_sanitaryObjectListView.Name = "m_sanitaryObjectListView";
			this.m_sanitaryObjectListView.SelectedLandingItem = null;
			this.m_sanitaryObjectListView.ShowPolygonsCount = false;
			this.m_sanitaryObjectListView.Size = new System.Drawing.Size(2426, 1281);
			this.m_sanitaryObjectListView.TabIndex = 1;
			this.m_sanitaryObjectListView.SelectedIndexChanged += new SanitaryBrowserControl.SanitaryObjectEventHandler(this.OnSanitaryObjectSelected);
			// 
			// DRAMETROObjectsListViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_sanitaryObjectListView);
			this.Name = "DRAMETROObjectsListViewControl";
			this.Size = new System.Drawing.Size(2426, 1281);
			this.m_contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion
	}
}
