/*
 * Shows the document's viewpoints as a list of preview thumbnails, keeping a local
 * ObservableCollection of ViewpointItem wrappers in step with the viewpoint manager's list.
 * BuildView rebuilds the whole collection with a shared loading image. GeneratePreviews then
 * renders each non-empty viewpoint offscreen, and GetImage crops and converts each render and
 * sizes the tiles through UpdateViewpointItemSize. CompareAndChangeViewpointsList patches the
 * local list in place when the manager reports changes, and ChangeListSelection marks the items
 * whose viewpoint contains the current camera. Add, remove, rename and favorite actions write to
 * the manager or document list and to the local collection at the same index, then raise the
 * manager's update event. Several boolean fields are one-shot switches that make the next handler
 * or rebuild skip work, so the order in which they are set and reset matters.
 */
using System.Linq;

namespace WPFControls.Explorers.ViewPointsExplorer
{
	/// <summary>
	/// Элемент списка с точками обзора
	/// </summary>
	[NineRays.Obfuscator.NotObfuscate]
	public partial class ViewPointsListControl : ExplorerBase
	{
		/// <summary>
		/// Image parts found inside the button templates when the control loads. Skin and
		/// button-state code writes their Source, so that code relies on OnControl_Loaded having
		/// run first.
		/// </summary>
		private System.Windows.Controls.Image m_addButtomImage;
		private System.Windows.Controls.Image m_removeButtonImage;
		private System.Windows.Controls.Image m_refreshButtonImage;
		private System.Windows.Controls.Image m_showFavoritesButtonImage;
		private System.Windows.Controls.Image m_zoomOutButtonImage;
		private System.Windows.Controls.Image m_zoomInButtonImage;
		/// <summary>
		/// Variation the current list was built for. OnVariationChanged compares its Name with the
		/// document's current variation.
		/// </summary>
		private Priteza.Datamodel.Priteza.Datamodel.Document.Variations.SnapshotInfo m_currentSnapshot;
		/// <summary>
		/// Set after a variation switch rebuilds the list, so the next document-modified
		/// notification is absorbed once instead of asking for a refresh.
		/// </summary>
		private bool m_variationChanged;

		//пикчи для кнопок
		private System.Windows.Media.Imaging.BitmapFrame m_removeImageActive;
		private System.Windows.Media.Imaging.BitmapFrame m_removeImageInActive;
		private System.Windows.Media.Imaging.BitmapFrame m_AddImageActive;
		private System.Windows.Media.Imaging.BitmapFrame m_AddImageInActive;

		/// <summary>
		/// Created in OnControl_Loaded. The scroll and mouse-up handlers toggle whether it may
		/// start a drag.
		/// </summary>
		private ListViewDragDropManager<ViewpointItem> m_dragManager;
		/// <summary>
		/// Local mirror of the manager's viewpoint list. Positions are meant to match, because add,
		/// remove and CompareAndChangeViewpointsList index both lists with the same number.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<ViewpointItem> m_viewPoints;
		/// <summary>
		/// Item the user last pressed, or the first camera-matching item. The context menu and the
		/// favorite icon act on it, and the remove button requires it to be set.
		/// </summary>
		private ViewpointItem m_selectedViewItem;
		/// <summary>
		/// Every item whose viewpoint contains the current camera, rebuilt by ChangeListSelection.
		/// The remove button and the Delete key remove these.
		/// </summary>
		private readonly System.Collections.Generic.List<ViewpointItem> m_selectedViewItems;
		/// <summary>
		/// Forces BuildView past its no-work check. It is set on load, on a variation change, on
		/// refresh and on pending document changes, and cleared once a build completes.
		/// </summary>
		private bool m_needRefreshList;
		/// <summary>
		/// Together with the camera hash code, lets SubscribeEvents notice that the framework's
		/// camera object has been replaced and re-attach its handlers.
		/// </summary>
		private bool handlersAttached;
		private int m_cameraInstanceHashCode;
		private bool m_curtainsEnabled;
		private System.Drawing.Size m_curtainsPictureSize;
		/// <summary>
		/// Placeholder shown until a thumbnail is rendered. It is loaded once and shared by all
		/// items until CleanExplorer drops it.
		/// </summary>
		private System.Windows.Media.ImageSource m_imageLoading;
		/// <summary>
		/// False while previews render. BuildView skips its work only when no refresh is needed and
		/// previews have finished.
		/// </summary>
		private bool m_previewsGenerated;
		private const int PREVIEW_DEFAULT_WIDTH = 250;
		private const int PREVIEW_DEFAULT_HEIGHT = 180;
		/// <summary>
		/// When false, changes to the local collection do not mark the document modified. Bulk
		/// Clear/Add passes switch it off around themselves.
		/// </summary>
		private bool m_needRaiseChangeCollectionEvent = true;
		/// <summary>
		/// Turned off during preview rendering so camera-change notifications do not reselect items
		/// mid-render.
		/// </summary>
		private bool m_needChengeListSelection = true;
		/// <summary>
		/// True when the last mouse press on an item used the right button. ChangeListSelection
		/// then does not pick a new selected item.
		/// </summary>
		private bool m_contextMenuActivated;
		/// <summary>
		/// Size of the first thumbnail rendered after a rebuild. Empty means the tile size has not
		/// been derived yet.
		/// </summary>
		private System.Drawing.Size m_thumbnailSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Step, in device-independent units, that the zoom buttons add to or take from the width,
		/// the height and the panel width.
		/// </summary>
		private const int ZOOM_KOEF = 20;
		private const int MINIMUM_PREVIEW_SIZE = 50;
		private const int MAXIMUM_PREVIEW_SIZE = 250;
		private const int DEFAULT_PREVIEW_SIZE = 150;
		private bool m_showOnlyFavorites;
		/// <summary>
		/// Viewpoints shown as empty because show-only-favorites is on. ShowAllViewpoints uses this
		/// list to restore them.
		/// </summary>
		private readonly System.Collections.Generic.List<Priteza.Datamodel.Viewpoints.Viewpoint> m_notFavoritesItems = new System.Collections.Generic.List<Priteza.Datamodel.Viewpoints.Viewpoint>();
		/// <summary>
		/// Lets UpdateShowOnlyFavoritesButton check the toggle without its Checked handler running
		/// the filter again and rewriting the setting.
		/// </summary>
		private bool m_reactOnFavoritesCheckedEvent = true;
		/// <summary>
		/// Cleared after a remove, so that the next UpdateViewPointsEvent handler call, or the next
		/// BuildView, skips its rebuild once and sets the flag back.
		/// </summary>
		private bool m_rebuildAfterRemove = true;
		/// <summary>
		/// Cleared while a rename runs, so the document-modified notification it causes does not
		/// show the need-refresh label.
		/// </summary>
		private bool m_needRefreshExplorerAfterContextMenu = true;

		#region propertyDependency

		/// <summary>
		/// Tile image width bound from the XAML, default 150. Zoom and UpdateViewpointItemSize
		/// change it.
		/// </summary>
		public static System.Windows.DependencyProperty ImageWidthProperty = System.Windows.DependencyProperty.Register("ImageWidth",
																																										typeof(double),
																																										typeof(ViewPointsListControl),
																																										new System.Windows.PropertyMetadata(150.0));

		public static System.Windows.DependencyProperty ImageHeightProperty = System.Windows.DependencyProperty.Register("ImageHeight",
																																										 typeof(double),
																																										 typeof(ViewPointsListControl),
																																										 new System.Windows.PropertyMetadata(150.0));

		/// <summary>
		/// Width of the panel around each tile, default 170. UpdateViewpointItemSize keeps it 20
		/// wider than the image width.
		/// </summary>
		public static System.Windows.DependencyProperty TopPanelWidthProperty = System.Windows.DependencyProperty.Register("TopPanelWidth",
																																												typeof(double),
																																												typeof(ViewPointsListControl),
																																												new System.Windows.PropertyMetadata(170.0));

		private double ImageWidth
		{
			get { return (double)GetValue(ImageWidthProperty); }
			set { SetValue(ImageWidthProperty, value); }
		}

		private double ImageHeight
		{
			get { return (double)GetValue(ImageHeightProperty); }
			set { SetValue(ImageHeightProperty, value); }
		}

		private double TopPanelWidth
		{
			get { return (double)GetValue(TopPanelWidthProperty); }
			set { SetValue(TopPanelWidthProperty, value); }
		}

		#endregion

		//конструктор
		public ViewPointsListControl()
		{
			InitializeComponent();

			m_viewPoints = new System.Collections.ObjectModel.ObservableCollection<ViewpointItem>();
			// Every change to the list, including moves and replacements, reaches
			// OnViewPoints_CollectionChanged, which marks the document modified unless a bulk pass
			// has switched that off.
			m_viewPoints.CollectionChanged += OnViewPoints_CollectionChanged;
			m_selectedViewItems = new System.Collections.Generic.List<ViewpointItem>();
			// With no open document the snapshot starts null, and OnVariationChanged then treats
			// any variation as new.
			m_currentSnapshot = Priteza.Framework.Get.Document?.CurrentProjectVariationInfo;

			InitStringResources();
			Priteza.Utils.WPF.LayoutUtils.CompensateDpiScaling(this, m_listViewMain);
			// The context menu comes from the control's resources. OnItemRightMouseClick refills
			// it on each right click.
			ExplorerContextMenu = (System.Windows.Controls.ContextMenu)TryFindResource("m_contextMenu");
			Priteza.Utils.WPF.LayoutUtils.CompensateDpiScaling(this, ExplorerContextMenu);

			//подписываемся на события
			Loaded += OnControl_Loaded;
			// Reloading an edition re-applies the localized strings.
			Priteza.Framework.Get.EditionManager.EditionLoadedEvent += new Priteza.Framework.Edition.EditionLoadedDelegate(OnEditionLoadedEvent);
			m_listViewMain.MouseUp += new System.Windows.Input.MouseButtonEventHandler(OnListViewMain_MouseUp);
			IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(OnVisibleChanged);
			Priteza.Framework.Get.SkinManager.SkinThemeChanged += new System.EventHandler(OnSkinManager_SkinThemeChanged);
		}

		/// <summary>
		/// Reloading the skin icons resets the add and remove images to their inactive versions, so
		/// UpdateButtons runs afterwards to restore the state that matches the current selection.
		/// </summary>
		private void OnSkinManager_SkinThemeChanged(object sender, System.EventArgs e)
		{
			InitSkinResources();
			UpdateButtons();
		}

		/// <summary>
		/// *.ico файлы в папке Skins
		/// </summary>
		private void InitSkinResources()
		{
			// Each icon is requested at 32 pixels and converted to a WPF BitmapFrame. The add and
			// remove pairs are kept so UpdateButtons can swap between them.
			m_AddImageActive = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"Explorer\Add_Active.ico", 32));
			m_AddImageInActive = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"Explorer\Add_Inactive.ico", 32));
			m_addButtomImage.Source = m_AddImageInActive;
			m_removeImageActive = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"Explorer\Delete_Active.ico", 32));
			m_removeImageInActive = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"Explorer\Delete_Inactive.ico", 32));
			m_removeButtonImage.Source = m_removeImageInActive;
			m_refreshButtonImage.Source = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"Explorer\Refresh_Active.ico", 32));

			m_showFavoritesButtonImage.Source = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"Explorer\FavoriteButton.ico", 32));
			m_zoomOutButtonImage.Source = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"\Explorer\ZoomOut.ico", 32));

			m_zoomInButtonImage.Source = Priteza.Utils.WPF.WpfImageUtils.IconToBitmapFrame(Priteza.Framework.Get.SkinManager.GetIconById(@"\Explorer\ZoomIn.ico", 32));

			m_labelNoElements.Foreground = Priteza.Framework.Skin.ColorSchemaBrushes.FontColorBrush;
		}

		/// <summary>
		/// Hiding or showing the control cancels any pending work tied to TokenSource.
		/// </summary>
		private void OnVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			if (TokenSource != null)
			{
				TokenSource.Cancel();
			}
		}

		/// <summary>
		/// Marks the document modified unless m_needRaiseChangeCollectionEvent is off. Add, remove,
		/// rename and favorite code also call it directly.
		/// </summary>
		void OnViewPoints_CollectionChanged(object sender, System.EventArgs e)
		{
			if (m_needRaiseChangeCollectionEvent)
			{
				Priteza.Framework.Get.DocumentManager.IsModified = true;
			}
		}

		/// <summary>
		/// Rebuilds only when no variation was stored or the current variation's Name differs from
		/// the stored one. m_variationChanged is set after BuildView, so OnModifyingDocument
		/// ignores the modification notification that follows once.
		/// </summary>
		private void OnVariationChanged()
		{
			if (m_currentSnapshot == null || m_currentSnapshot.Name != Priteza.Framework.Get.Document.CurrentProjectVariationInfo.Name)
			{
				m_currentSnapshot = Priteza.Framework.Get.Document.CurrentProjectVariationInfo;
				m_needRefreshList = true;
				BuildView();
				m_variationChanged = true;
			}
		}

		/// <summary>
		/// Casts the document manager's viewpoint manager to the concrete type that offers
		/// RecreateAutoViewpoints and ActivateViewpoint.
		/// </summary>
		public global::ApertureCommands.ViewpointManager Manager
		{
			get { return (global::ApertureCommands.ViewpointManager)global::Priteza.Framework.Get.DocumentManager.ViewpointManager; }
		}

		#region MainControlHandlers

		//событие загрузки контрола на элемент "топ-панели" - MainWindow
		//дополнительно инициализируем объекты
		private void OnControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// The drag manager, template lookups and document subscriptions need the visual tree,
			// so they run on Loaded rather than in the constructor.
			m_dragManager = new ListViewDragDropManager<ViewpointItem>(m_listViewMain);
			m_listViewMain.DragEnter += OnListViewMain_DragEnter;

			Priteza.Framework.Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
			Priteza.Framework.ModuleCommunications.ChangeManager.ModifyingDocumentEvent += OnModifyingDocument;

			// FindName on a control template works only after the template is applied, which has
			// happened by the time Loaded fires.
			m_addButtomImage = (System.Windows.Controls.Image)m_buttonAddViewPoint.Template.FindName("m_image", m_buttonAddViewPoint);
			m_removeButtonImage = (System.Windows.Controls.Image)m_buttonRemoveViewPoint.Template.FindName("m_image", m_buttonRemoveViewPoint);
			m_refreshButtonImage = (System.Windows.Controls.Image)m_buttonRefresh.Template.FindName("m_image", m_buttonRefresh);
			m_showFavoritesButtonImage = (System.Windows.Controls.Image)m_buttonShowfavorites.Template.FindName("m_image", m_buttonShowfavorites);
			m_zoomOutButtonImage = (System.Windows.Controls.Image)m_buttonZoomOut.Template.FindName("m_image", m_buttonZoomOut);
			m_zoomInButtonImage = (System.Windows.Controls.Image)m_buttonZoomIn.Template.FindName("m_image", m_buttonZoomIn);

			InitSkinResources();
			// Ensures the first BuildView after loading passes its no-work check.
			m_needRefreshList = true;
		}

		private void OnListViewMain_DragEnter(object sender, System.Windows.DragEventArgs e)
		{
			// Accepting Move on drag enter lets the drag manager reorder items within the list.
			e.Effects = System.Windows.DragDropEffects.Move;
		}

		#endregion //MainControlHandlers

		#region Logic

		//тут подписываемся на требуемые события
		public override void SubscribeEvents()
		{
			// Compares hash codes to detect a new camera object. When it differs and handlers are
			// attached, they are removed first so the block below attaches to the current camera.
			int hashCode = Priteza.Framework.Get.Camera.GetHashCode();
			if (hashCode != m_cameraInstanceHashCode && handlersAttached)
			{
				UnsubscribeEvents();
			}

			if (!handlersAttached)
			{
				Priteza.Framework.Get.Camera.CameraViewChanged += ChangeListSelection;
				Priteza.Framework.Get.DocumentManager.UpdateViewPointsEvent += DocumentManager_UpdateViewPointsEvent;
				Priteza.Datamodel.Document.Variations.VariationsManager.CurrentProjectVariationInfoChanged += OnVariationChanged;
				handlersAttached = true;
				m_cameraInstanceHashCode = hashCode;

				Priteza.Framework.Get.UIManager.ShowView3DCurtains += OnShowView3DCurtains;
			}
		}

		/// <summary>
		/// Also called from SubscribeEvents when the camera was replaced. The camera may be null
		/// here, so its handler is detached only when a camera exists.
		/// </summary>
		public override void UnsubscribeEvents()
		{
			//убираем подписку
			if (Priteza.Framework.Get.Camera != null)
			{
				Priteza.Framework.Get.Camera.CameraViewChanged -= ChangeListSelection;
			}

			Priteza.Framework.Get.DocumentManager.UpdateViewPointsEvent -= DocumentManager_UpdateViewPointsEvent;
			Priteza.Datamodel.Document.Variations.VariationsManager.CurrentProjectVariationInfoChanged -= OnVariationChanged;
			Priteza.Framework.Get.UIManager.ShowView3DCurtains -= OnShowView3DCurtains;

			handlersAttached = false;
			// Resetting to 0 makes the next SubscribeEvents treat the camera as unknown.
			m_cameraInstanceHashCode = 0;
		}

		private void DocumentManager_UpdateViewPointsEvent()
		{
			// After a remove, the flag suppresses one rebuild, because RemoveViewpoints has
			// already edited the local list to match.
			if (m_rebuildAfterRemove)
			{
				CompareAndChangeViewpointsList();
			}
			else
			{
				m_rebuildAfterRemove = true;
			}
		}

		/// <summary>
		/// Brings the local list in line with Manager.Viewpoints position by position without a
		/// full rebuild. Existing items found by reference are moved, empty slots are copied over,
		/// and missing viewpoints get a new item with a freshly rendered thumbnail. Example: if the
		/// manager holds A, B and the list holds B, A, then at i = 0 item A moves from position 1
		/// to 0, and at i = 1 B is already in place.
		/// </summary>
		private void CompareAndChangeViewpointsList()
		{
			if (m_selectedViewItem != null)
			{
				// Refreshes the selected item's fields from its viewpoint before comparing, so
				// they reflect the viewpoint's current state.
				m_selectedViewItem.InitializeMembers();
			}

			for (int i = 0; i < Manager.Viewpoints.Count; i++)
			{
				Priteza.Datamodel.Viewpoints.Viewpoint correctVp = Manager.Viewpoints[i];
				int correctIndex = Manager.Viewpoints.IndexOf(correctVp);
				// The match is by reference, so a viewpoint object replaced in the manager counts
				// as missing even if its content is the same.
				ViewpointItem existingItem = m_viewPoints.FirstOrDefault(t => t.SourceType == correctVp);

				//если object reference существует
				if (existingItem != null)
				{
					int existingVpIndex = m_viewPoints.IndexOf(existingItem);

					if (existingVpIndex != correctIndex)
					{
						m_viewPoints.Move(existingVpIndex, correctIndex);
					}
				}
				//ну а если его не существует в локальном источнике данных
				//и элемент в глобалбале - не пустой или в списке - полный
				//или элемент в глобале - пустой и элемент в списке - пустой
				//то идем дальше
				else if (!(correctVp is Priteza.Datamodel.Viewpoints.EmptyViewpoint && m_viewPoints[correctIndex].IsEmpty))
				{
					//если элемент в глобале - пустой и элеменет в списке - не пустой
					if (correctVp is Priteza.Datamodel.Viewpoints.EmptyViewpoint && !m_viewPoints[correctIndex].IsEmpty)
					{
						// The manager emptied this slot. The item stays in place and becomes an
						// empty placeholder.
						m_viewPoints[correctIndex].SourceType = new Priteza.Datamodel.Viewpoints.EmptyViewpoint();
						m_viewPoints[correctIndex].IsEmpty = true;
					}
					else
					{
						//дальше смотрим на индекс вьюпоинта
						if (correctVp is Priteza.Datamodel.Viewpoints.CustomViewpoint custom)
						{
							// A shown custom viewpoint with the same CustomViewpointIndex is
							// removed before the new item is inserted at the manager's position,
							// so that index appears only once.
							ViewpointItem viewpointToRemove =
							m_viewPoints.FirstOrDefault(t => t.SourceType is Priteza.Datamodel.Viewpoints.CustomViewpoint converted &&
																										converted.CustomViewpointIndex == custom.CustomViewpointIndex);
							if (viewpointToRemove != null)
							{
								m_viewPoints.Remove(viewpointToRemove);
							}
						}

						//удаляем, а потом добавляем его снова
						System.Drawing.Size projectedSize = Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetViewProportionalSize(new System.Drawing.Size(PREVIEW_DEFAULT_WIDTH, PREVIEW_DEFAULT_HEIGHT));
						System.Windows.Media.ImageSource thumbnail = GetImage(correctVp, projectedSize);
						ViewpointItem vp = new ViewpointItem(correctVp, thumbnail);
						m_viewPoints.Insert(correctIndex, vp);
					}
				}
			}

			// Selection is recomputed after positions change.
			ChangeListSelection(null, System.EventArgs.Empty);
		}

		/// <summary>
		/// Resets the control when the main document closes or the room goes away. It disposes
		/// items, empties both selections and the favorites filter list, clears the context menu
		/// and detaches the list from its source.
		/// </summary>
		private void CleanExplorer()
		{
			if (TokenSource != null)
			{
				TokenSource.Cancel();
			}

			m_needRefreshList = true;

			if (m_viewPoints != null)
			{
				// Without this, clearing would mark the closing document modified.
				m_needRaiseChangeCollectionEvent = false;

				foreach (ViewpointItem item in m_viewPoints)
				{
					item.Dispose();
				}

				m_viewPoints.Clear();
				m_needRaiseChangeCollectionEvent = true;
			}

			if (m_selectedViewItem != null)
			{
				m_selectedViewItem.Dispose();
				m_selectedViewItem = null;
			}

			// Dropping the placeholder makes the next BuildView load it again.
			m_imageLoading = null;

			if (m_selectedViewItems != null)
			{
				foreach (ViewpointItem viewpoint in m_selectedViewItems)
				{
					viewpoint.Dispose();
				}
			}

			if (m_selectedViewItems != null)
			{
				m_selectedViewItems.Clear();
			}

			UpdateButtons();

			if (ExplorerContextMenu != null)
			{
				ExplorerContextMenu.Items.Clear();
			}

			if (m_notFavoritesItems != null)
			{
				m_notFavoritesItems.Clear();
			}

			//clean list
			m_listViewMain.ItemsSource = null;
			Priteza.Framework.Skin.Controls.ViewpointButton.LastSelectedButton = null;
		}

		/// <summary>
		/// Reacts to any document modification. With no room it clears the list and shows the empty
		/// message. Otherwise it asks for a manual refresh by setting m_needRefreshList and showing
		/// the need-refresh label, except right after a variation switch or while a context-menu
		/// rename runs.
		/// </summary>
		private void OnModifyingDocument()
		{
			if (Room == null)
			{
				CleanExplorer();
				ShowNoElements();
				m_labelNeedRefresh.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				if (m_variationChanged)
				{
					m_variationChanged = false;
				}
				else
				{
					if (m_needRefreshExplorerAfterContextMenu)
					{
						m_needRefreshList = true;
						m_labelNeedRefresh.Visibility = System.Windows.Visibility.Visible;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds only when the curtains setting or the global picture size differs from the
		/// values BuildView recorded, since both change how GetImage crops thumbnails.
		/// </summary>
		private void OnShowView3DCurtains(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_curtainsEnabled == Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains
			&& m_curtainsPictureSize == Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize)
			{
				return;
			}

			m_needRefreshList = true;
			RefreshExplorer();
		}

		#endregion //Logic

		#region Events

		private void OnEditionLoadedEvent()
		{
			InitStringResources();
		}

		/// <summary>
		/// Scrolling turns off drag initiation so a scroll does not start an item drag.
		/// OnListViewMain_MouseUp turns it back on.
		/// </summary>
		private void OnListViewMainScroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
		{
			m_dragManager.CanInitiateDrag = false;
		}

		private void OnListViewMain_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			m_dragManager.CanInitiateDrag = true;
		}

		/// <summary>
		/// Marks as selected every item whose viewpoint contains the current camera and collects
		/// those items in m_selectedViewItems. If item containers are not generated yet, the loop
		/// stops after the first match, so only that match is collected; otherwise each match is
		/// scrolled into view. The single selected item becomes the first match only when none was
		/// set and the last press was not a right click, and it is cleared when nothing matches.
		/// </summary>
		private void ChangeListSelection(object sender, System.EventArgs e)
		{
			// Off while GeneratePreviews renders.
			if (!m_needChengeListSelection)
			{
				return;
			}

			foreach (ViewpointItem viewPointItem in m_viewPoints.Where(p => p.IsSelectedItem))
			{
				viewPointItem.IsSelectedItem = false;
			}

			m_selectedViewItems.Clear();

			foreach (ViewpointItem viewPointItem in m_viewPoints)
			{
				if (!viewPointItem.SourceType.IsCameraInViewpoint(Priteza.Framework.Get.Camera))
				{
					continue;
				}

				viewPointItem.IsSelectedItem = true;
				m_selectedViewItems.Add(viewPointItem);

				if (m_listViewMain.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.NotStarted)
				{
					break;
				}

				System.Windows.Controls.ListViewItem item = (System.Windows.Controls.ListViewItem)m_listViewMain.ItemContainerGenerator.ContainerFromItem(viewPointItem);

				if (item != null)
				{
					// Dispatcher.Invoke runs BringIntoView synchronously on the control's
					// dispatcher thread, whichever thread raised the camera event.
					Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(item.BringIntoView));
				}
			}

			if (m_selectedViewItem == null && !m_contextMenuActivated && m_selectedViewItems.Any())
			{
				m_selectedViewItem = m_selectedViewItems[0];
			}
			else
			{
				if (!m_selectedViewItems.Any())
				{
					m_selectedViewItem = null;
				}
			}

			Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(UpdateButtons));
		}

		/// <summary>
		/// The base refresh runs first. The list is rebuilt only when the control is visible.
		/// </summary>
		public override void RefreshExplorer()
		{
			base.RefreshExplorer();

			if (IsVisible)
			{
				BuildView();
			}
		}

		/// <summary>
		/// Called at construction and after each edition load, so the tooltips and the empty-list
		/// text follow the loaded edition's strings.
		/// </summary>
		private void InitStringResources()
		{
			m_labelNoElements.Content = Priteza.Framework.FrameworkStrings.NO_VIEWPOINTS;

			m_buttonAddViewPoint.ToolTip = Priteza.Framework.FrameworkStrings.ADD_VIEWPOINT;
			m_buttonRemoveViewPoint.ToolTip = Priteza.Framework.FrameworkStrings.REMOVE_VIEWPOINT;
			m_buttonRefresh.ToolTip = Priteza.Framework.FrameworkStrings.REFRESH_EXPLORER;
			m_labelNeedRefresh.ToolTip = Priteza.Framework.FrameworkStrings.NEED_REFRESH_EXPLORER;
			m_buttonShowfavorites.ToolTip = Priteza.Framework.FrameworkStrings.SHOW_ONLY_FAVORITES;
			m_buttonZoomOut.ToolTip = Priteza.Framework.FrameworkStrings.ZOOM_OUT;
			m_buttonZoomIn.ToolTip = Priteza.Framework.FrameworkStrings.ZOOM_IN;
		}

		public override void ShowNoElements()
		{
			base.ShowNoElements();
			m_labelNoElements.Visibility = System.Windows.Visibility.Visible;
		}

		public override void ShowList()
		{
			base.ShowList();
			// Hidden rather than Collapsed keeps the label's layout space.
			m_labelNoElements.Visibility = System.Windows.Visibility.Hidden;
		}

		/// <summary>
		/// Cancelled, when set, by visibility changes, by cleanup and by each rebuild.
		/// </summary>
		public System.Threading.CancellationTokenSource TokenSource { get; set; }

		#endregion //events

		// логика построения точек обзора
		private void BuildView()
		{
			//если нет комнаты, то ничего и не заполняем
			if (Room == null)
			{
				ShowNoElements();
				return;
			}

			//если есть уровень, на котором что-то редактировали, то прерываем операцию 
			//так как это влияет на создание пикчи-скриншота
			//(в документе будут иные координаты объектов, чем предусмотрено)
			if (Priteza.Framework.Get.CurLevel == null)
			{
				return;
			}

			//если мы видим, что необходимости в обновлении нет, то возвращаемся
			if (!m_needRefreshList && m_previewsGenerated)
			{
				return;
			}

			//такая запись только для того, 
			//чтобы обойти ситуацию перерестроения после ресовки элементов
			if (!m_rebuildAfterRemove)
			{
				m_rebuildAfterRemove = true;
				return;
			}

			//чтобы не возникало перерестроения
			m_needRaiseChangeCollectionEvent = false;

			//очищаем контол
			m_viewPoints.Clear();

			//если был вызван клин процесса миниатюр раньше
			if (TokenSource != null)
			{
				TokenSource.Cancel();
			}

			// The list is filled from the collection RecreateAutoViewpoints returns, not from
			// Manager.Viewpoints directly.
			Priteza.Datamodel.Viewpoints.ViewpointCollection viewpointCollection = Manager.RecreateAutoViewpoints();
			// Resetting the size makes the first thumbnail GetImage renders in this pass set the
			// tile size again.
			m_thumbnailSize = System.Drawing.Size.Empty;

			foreach (Priteza.Datamodel.Viewpoints.Viewpoint viewPoint in viewpointCollection) //цикл по сущностям а не viewPointsItem
			{
				if (m_imageLoading == null)
				{
					m_imageLoading = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Priteza.Framework.Get.SkinManager.GetImageById(@"ImageListView\loading.bmp"));
				}

				ViewpointItem viewpointItem = new ViewpointItem(viewPoint, m_imageLoading);

				// An auto viewpoint that is not enabled for the room stays in the list as an empty
				// placeholder, which keeps positions aligned with the source collection.
				if (viewPoint is Priteza.Datamodel.Viewpoints.AutoViewpointEx vp && !vp.IsEnabled(Room))
				{
					viewpointItem.IsEmpty = true;
				}

				//mode - "только избранное" and not favorite
				if (m_showOnlyFavorites && m_notFavoritesItems.Contains(viewPoint))
				{
					viewpointItem.IsEmpty = true;
				}

				if (viewPoint.IsCameraInViewpoint(Priteza.Framework.Get.Camera))
				{
					viewpointItem.IsSelectedItem = true;
				}

				m_viewPoints.Add(viewpointItem);
			}

			m_listViewMain.ItemsSource = m_viewPoints;

			m_needRefreshList = false;
			m_needRaiseChangeCollectionEvent = true;

			// Recorded so OnShowView3DCurtains can tell whether a rebuild is needed.
			m_curtainsEnabled = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains;
			m_curtainsPictureSize = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize;

			if (m_viewPoints.Any())
			{
				ShowList();
			}
			else
			{
				ShowNoElements();
			}

			// Buttons and the favorites toggle are updated before previews render.
			// UpdateShowOnlyFavoritesButton may mark non-favorites empty, and GeneratePreviews
			// then skips them.
			UpdateButtons();
			UpdateShowOnlyFavoritesButton();
			GeneratePreviews();
			m_labelNeedRefresh.Visibility = System.Windows.Visibility.Collapsed;
		}

		/// <summary>
		/// Renders thumbnails for every non-empty item in one offscreen render session, then
		/// restores selection handling and reselects. It returns early when the list is empty or
		/// every item is empty, and in that case m_previewsGenerated is left as it was.
		/// </summary>
		private void GeneratePreviews()
		{
			if (!m_viewPoints.Any())
			{
				return;
			}

			if (m_viewPoints.Where(v => !v.IsEmpty).ToList().Count == 0)
			{
				return;
			}

			m_needChengeListSelection = false;
			m_previewsGenerated = false;

			try
			{
				System.Drawing.Size projectedSize = Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetViewProportionalSize(new System.Drawing.Size(PREVIEW_DEFAULT_WIDTH, PREVIEW_DEFAULT_HEIGHT));
				// Offscreen mode is entered at the projected size before rendering and left in
				// finally, which keeps the enter and exit paired even when a render throws.
				Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.EnterOffscreenRenderMode(projectedSize.Width, projectedSize.Height);

				foreach (ViewpointItem vpItem in m_viewPoints)
				{
					if (vpItem.IsEmpty == false)
					{
						vpItem.Thumbnail = GetImage(vpItem.SourceType, projectedSize);
					}
				}
			}
			finally
			{
				Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.ExitOffscreenRenderMode();
			}

			m_needChengeListSelection = true;
			m_previewsGenerated = true;
			ChangeListSelection(null, System.EventArgs.Empty);
		}
		/// <summary>
		/// Renders one viewpoint and returns it as a WPF image, or null when rendering fails. With
		/// curtains on, the render is cropped to the curtains' aspect ratio around its centre. The
		/// first image after a rebuild fixes m_thumbnailSize and queues UpdateViewpointItemSize.
		/// </summary>
		private System.Windows.Media.ImageSource GetImage(Priteza.Datamodel.Viewpoints.Viewpoint viewpoint, System.Drawing.Size imageSize)
		{
			System.Drawing.Image image = null;
			// Queues the framework operation named by this string with BeginInvoke, so the render
			// below does not wait for it.
			Dispatcher.BeginInvoke(new System.Action(() => Priteza.Framework.Get.OperationManager.Execute("void StopAnimator(void)")));

			image = GetPreviewImage(imageSize, viewpoint, true);

			if (image == null)
			{
				return null;
			}

			if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains)
			{
				System.Drawing.Size curtainsSize = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize;

				int resImageWidth;
				int resImageHeight;
				int dx;
				int dy;

				// Example: a 250x180 render with 1920x1080 curtains keeps width 250, gets height
				// (int)(250 * 0.5625) = 140 and starts at dy = 90 - 70 = 20, a centred horizontal
				// band. With 1080x1920 curtains the height stays 180, the width becomes (int)(180
				// * 0.5625) = 101 and dx = 125 - 50 = 75.
				if (curtainsSize.Width >= curtainsSize.Height)
				{
					resImageWidth = image.Width;
					double aspectRatio = ((double)curtainsSize.Height) / curtainsSize.Width;
					resImageHeight = (int)(resImageWidth * aspectRatio);
					dx = 0;
					dy = image.Height / 2 - resImageHeight / 2;
				}
				else
				{
					resImageHeight = image.Height;
					double aspectRatio = ((double)curtainsSize.Width) / curtainsSize.Height;
					resImageWidth = (int)(resImageHeight * aspectRatio);
					dx = image.Width / 2 - resImageWidth / 2;
					dy = 0;
				}

				System.Drawing.Bitmap newImage = new System.Drawing.Bitmap(resImageWidth, resImageHeight);
				System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(newImage);
				// Copies the source rectangle at (dx, dy) into the new bitmap's origin at the same
				// size, so no scaling takes place.
				gfx.DrawImage(image, new System.Drawing.Rectangle(0, 0, resImageWidth, resImageHeight), dx, dy, resImageWidth, resImageHeight, System.Drawing.GraphicsUnit.Pixel);

				if (m_thumbnailSize.IsEmpty)
				{
					m_thumbnailSize = new System.Drawing.Size(resImageWidth, resImageHeight);
					Dispatcher.BeginInvoke(new System.Action(UpdateViewpointItemSize));
				}

				return Priteza.Utils.WPF.WpfImageUtils.ToImageSource(newImage);
			}

			if (m_thumbnailSize.IsEmpty)
			{
				m_thumbnailSize = new System.Drawing.Size(image.Width, image.Height);
				Dispatcher.BeginInvoke(new System.Action(UpdateViewpointItemSize));
			}

			return Priteza.Utils.WPF.WpfImageUtils.ToImageSource(image);
		}

		/// <summary>
		/// Derives tile width and height from the thumbnail's aspect ratio and the current
		/// ImageWidth and ImageHeight, capping the long side at 250 in most branches, then makes
		/// the panel 20 wider. Example: a 250x180 thumbnail with a 150x150 tile takes the landscape
		/// branch, giving height 150 and width 150 * 250 / 180 ≈ 208.3, under the cap. A 250x140
		/// thumbnail gives width ≈ 267.9, which CorrectWidth caps to 250x140.
		/// </summary>
		private void UpdateViewpointItemSize()
		{
			double width;
			double height;

			// For portrait or square thumbnails, width is the driving side.
			if (m_thumbnailSize.Width <= m_thumbnailSize.Height)
			{
				if (ImageWidth <= ImageHeight)
				{
					width = ImageWidth;
					double aspectRatio = (double)m_thumbnailSize.Height / m_thumbnailSize.Width;
					height = width * aspectRatio;
				}
				else
				{
					// When the tile is wider than tall but the thumbnail is portrait, the width
					// restarts from 150 instead of the current tile width.
					width = DEFAULT_PREVIEW_SIZE;
					double aspectRatio = (double)m_thumbnailSize.Height / m_thumbnailSize.Width;
					height = width * aspectRatio;

					if (height > MAXIMUM_PREVIEW_SIZE)
					{
						CorrectHeight(out height, out width);
					}
				}
			}
			else
			{
				if (ImageWidth >= ImageHeight)
				{
					height = ImageHeight;
					double aspectRatio = (double)m_thumbnailSize.Width / m_thumbnailSize.Height;
					width = height * aspectRatio;

					if (width > MAXIMUM_PREVIEW_SIZE)
					{
						CorrectWidth(out width, out height);
					}
				}
				else
				{
					height = DEFAULT_PREVIEW_SIZE;
					double aspectRatio = (double)m_thumbnailSize.Width / m_thumbnailSize.Height;
					width = height * aspectRatio;

					if (width > MAXIMUM_PREVIEW_SIZE)
					{
						CorrectWidth(out width, out height);
					}
				}
			}

			ImageWidth = width;
			ImageHeight = height;
			TopPanelWidth = width + 20;

			// The zoom buttons are re-evaluated after the new size is applied.
			Dispatcher.BeginInvoke(new System.Action(UpdateZoomButtons));
		}

		/// <summary>
		/// Sets the height to the 250 maximum and derives the width from the thumbnail's
		/// width-to-height ratio. The out parameters arrive in (height, width) order.
		/// </summary>
		private void CorrectHeight(out double h, out double w)
		{
			h = MAXIMUM_PREVIEW_SIZE;
			double aspectRatio = (double)m_thumbnailSize.Width / m_thumbnailSize.Height;
			w = h * aspectRatio;
		}

		/// <summary>
		/// Sets the width to the 250 maximum and derives the height from the thumbnail's
		/// height-to-width ratio.
		/// </summary>
		private void CorrectWidth(out double w, out double h)
		{
			w = MAXIMUM_PREVIEW_SIZE;
			double aspectRatio = (double)m_thumbnailSize.Height / m_thumbnailSize.Width;
			h = w * aspectRatio;
		}

		/// <summary>
		/// Its signature matches GetPreviewImage, so GetPreviewImage can be passed to the main
		/// form's Invoke.
		/// </summary>
		private delegate System.Drawing.Image GeneratePictureDelegate(System.Drawing.Size size,
																																	Priteza.Datamodel.Viewpoints.Viewpoint viewpoint,
																																	bool resetRenderingStyle = false);

		/// <summary>
		/// Renders the viewpoint at the given size on the main form's thread. When called from
		/// another thread, it re-enters itself through Control.Invoke and waits for the result.
		/// Exceptions from the thumbnail maker are reported through the error manager, and the
		/// method then returns null.
		/// </summary>
		private System.Drawing.Image GetPreviewImage(System.Drawing.Size size,
												   Priteza.Datamodel.Viewpoints.Viewpoint viewpoint,
												   bool resetRenderingStyle = false)
		{
			System.Drawing.Image image = null;

			if (Priteza.Framework.Get.EditionManager.CurrentEdtion.MainForm.InvokeRequired)
			{
				GeneratePictureDelegate method = new GeneratePictureDelegate(GetPreviewImage);

				// Invoke blocks until the main thread returns, and the result is cast to Bitmap.
				image = (System.Drawing.Bitmap)Priteza.Framework.Get.EditionManager.CurrentEdtion.MainForm.Invoke(method, new object[]
					{
						size,
						viewpoint,
						resetRenderingStyle
					});

				return image;
			}

			try
			{
				image = Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetThumbnail3DViewSize(size, viewpoint, true);
			}
			catch (System.Exception ex)
			{
				Priteza.Framework.Diagnostics.ErrorManager.Report("ElneNo::PictureGeneratorForm:GeneratePicture()",
		"Error generating the picture",
		ex);
			}

			return image;
		}

		/// <summary>
		/// Finds the ListViewItem under the origin of sender by hit-testing that point in the list
		/// and walking up the visual tree. It returns null when the point is not inside an item.
		/// </summary>
		private System.Windows.Controls.ListViewItem GetListViewItemClicked(System.Windows.UIElement sender, System.Windows.UIElement listView)
		{
			var point = sender.TranslatePoint(new System.Windows.Point(), listView);
			var element = listView.InputHitTest(point) as System.Windows.DependencyObject;

			while (element != null)
			{
				var visualElement = element as System.Windows.Controls.ListViewItem;
				if (visualElement != null)
				{
					return visualElement;
				}
				else
				{
					element = System.Windows.Media.VisualTreeHelper.GetParent(element);
				}
			}

			return null;
		}

		//обработка правой и левой кнопки мыши на превьюшки-элемент
		private void OnViewMain_OnPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// With either Ctrl key held, the press is ignored here, so neither the selection nor
			// the camera changes.
			if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
			{
				return;
			}

			// Recorded before the hit test. ChangeListSelection reads it later.
			m_contextMenuActivated = e.RightButton == System.Windows.Input.MouseButtonState.Pressed;
			System.Windows.Controls.ListViewItem listViewItem = GetListViewItemClicked((System.Windows.FrameworkElement)e.OriginalSource, m_listViewMain);

			if (listViewItem == null)
			{
				return;
			}

			ViewpointItem viewPointItem = listViewItem.Content as ViewpointItem;

			// Pressing the item that is already selected does nothing, so the camera is not moved
			// again.
			if (m_selectedViewItem == viewPointItem)
			{
				return;
			}

			m_selectedViewItem = viewPointItem;

			Priteza.Framework.Skin.Controls.ViewpointButton.LastSelectedButton = viewPointItem.SourceType;
			// Moves the camera to the pressed viewpoint, then asks the document manager to raise
			// its viewpoint update event.
			ActivateViewpoint(viewPointItem.SourceType);

			Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
		}

		//цикл добавления нового элемента на превьюшку
		private void OnButtonAddViewPoint_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Creates a custom viewpoint from the current camera using the lowest free custom
			// index and renders its thumbnail. It places the viewpoint at the same position in the
			// manager's list and the local list, then activates it and reselects. Nothing happens
			// while the camera is not initialized.
			if (Priteza.Framework.Get.Camera.Initialized)
			{
				int indexForPLace;
				int emptyViewpointIndex = GetFirstEmptyViewPointIndex(out indexForPLace);
				// The description comes from the shell's name for that index. The viewpoint's own
				// name is empty.
				Priteza.Datamodel.Viewpoints.CustomViewpoint customViewpoint = new Priteza.Datamodel.Viewpoints.CustomViewpoint(string.Empty, emptyViewpointIndex) { Description = Priteza.Framework.ObjectShells.ViewpointShell.GetName(emptyViewpointIndex) };
				customViewpoint.Assign(Priteza.Framework.Get.Camera);
				customViewpoint.SaveInvisibleObjects(Priteza.Framework.Get.CurLevel);

				//S create viewpoint
				customViewpoint.Favorite = true;
				customViewpoint.IsChecked = true;
				System.Drawing.Size projectedSize = Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetViewProportionalSize(new System.Drawing.Size(PREVIEW_DEFAULT_WIDTH, PREVIEW_DEFAULT_HEIGHT));
				System.Windows.Media.ImageSource thumbnail = GetImage(customViewpoint, projectedSize);

				ViewpointItem vp = new ViewpointItem(customViewpoint, thumbnail);  //тут создается новая View-пойнт-шка

				//S place the viewpoint to the correct place
				if (emptyViewpointIndex <= 10 && Manager.Viewpoints[emptyViewpointIndex] is Priteza.Datamodel.Viewpoints.EmptyViewpoint)
				{
					Manager.Viewpoints[emptyViewpointIndex] = customViewpoint;
					m_viewPoints[emptyViewpointIndex] = vp;
				}
				else
				{
					Manager.Viewpoints.Insert(indexForPLace, customViewpoint);
					m_viewPoints.Insert(indexForPLace, vp);
				}

				OnViewPoints_CollectionChanged(null, System.EventArgs.Empty);
				Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();

				Priteza.Framework.Skin.Controls.ViewpointButton.LastSelectedButton = customViewpoint;
				ActivateViewpoint(customViewpoint);

				//S it remains selctedm bcs it became the first with no mathing
				ChangeListSelection(null, System.EventArgs.Empty);
			}
		}

		//удаление элементов с точками обзора
		//если у точки обзора есть индекс не меньше 10, то удаляем
		//если у элемента индекс меньше 10, то заменяем его
		//на пустышку с индексом, равным индексу удаленного элемента
		private void OnButtonRemoveViewPoint_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (Priteza.Framework.Get.Camera.Initialized && m_selectedViewItem != null)
			{
				RemoveViewpoints(m_selectedViewItems);
			}
		}

		private void OnButtonRefresh_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			m_needRefreshList = true;
			BuildView();
		}

		private void OnListViewMain_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Delete)
				RemoveViewpoints(m_selectedViewItems);
		}

		/// <summary>
		/// Captures the current camera and hidden objects in a temporary viewpoint and hands it,
		/// the target viewpoint and the current room to the manager.
		/// </summary>
		private void ActivateViewpoint(Priteza.Datamodel.Viewpoints.Viewpoint vp)
		{
			Priteza.Datamodel.Viewpoints.Viewpoint currentViewpoint = new Priteza.Datamodel.Viewpoints.Viewpoint("");
			currentViewpoint.Assign(Priteza.Framework.Get.Camera);
			currentViewpoint.SaveInvisibleObjects(Priteza.Framework.Get.CurLevel);
			Manager.ActivateViewpoint(currentViewpoint, vp, Priteza.Framework.Get.CurRoom);
		}

		/// <summary>
		/// Removes every custom viewpoint in items from the document's list. One at a position
		/// below 10 is replaced by an EmptyViewpoint in both lists, so later slots keep their
		/// positions; one at position 10 or later is removed from both. Items that are not custom
		/// viewpoints, or that are not in the document's list, are skipped.
		/// </summary>
		private void RemoveViewpoints(System.Collections.Generic.List<ViewpointItem> items)
		{
			foreach (ViewpointItem item in items)
			{
				if (Priteza.Framework.Get.Document.Viewpoints.Contains(item.SourceType) && item.SourceType is Priteza.Datamodel.Viewpoints.CustomViewpoint)
				{
					int indexToRemove = Priteza.Framework.Get.Document.Viewpoints.IndexOf(item.SourceType);

					if (indexToRemove < 10)
					{
						Priteza.Framework.Get.Document.Viewpoints[indexToRemove] = new Priteza.Datamodel.Viewpoints.EmptyViewpoint();
						m_viewPoints[indexToRemove].SourceType = new Priteza.Datamodel.Viewpoints.EmptyViewpoint();
						m_viewPoints[indexToRemove].IsEmpty = true;
					}
					else
					{
						Priteza.Framework.Get.Document.Viewpoints.Remove(item.SourceType);
						m_viewPoints.Remove(item);
					}

					m_rebuildAfterRemove = false;
				}
			}

			// The selection is cleared even when nothing was removed.
			m_selectedViewItem = null;

			Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
			OnViewPoints_CollectionChanged(null, System.EventArgs.Empty);
			UpdateButtons();
		}

		/// <summary>
		/// Returns the smallest custom index not used by any custom viewpoint. Through
		/// indexForPLace it also returns the list position right after the custom viewpoint with
		/// the largest used index below it. Example: custom indices 0, 1, 3 at positions 2, 3, 5
		/// give index 2 and position 4. With no custom viewpoints both results are 0, and with
		/// indices 0, 1, 2 at positions 4, 5, 6 the loop finds all of them and returns 3 with
		/// position 7.
		/// </summary>
		private int GetFirstEmptyViewPointIndex(out int indexForPLace)
		{
			int maxCustomViewpointIndex = -1;
			indexForPLace = -1;

			foreach (Priteza.Datamodel.Viewpoints.CustomViewpoint viewpoint in Manager.Viewpoints.OfType<Priteza.Datamodel.Viewpoints.CustomViewpoint>())
			{
				if (viewpoint.CustomViewpointIndex > maxCustomViewpointIndex)
				{
					maxCustomViewpointIndex = viewpoint.CustomViewpointIndex;
				}
			}

			Priteza.Datamodel.Viewpoints.CustomViewpoint correctCustomViewpoint = null;

			for (int i = 0; i <= maxCustomViewpointIndex; i++)
			{
				correctCustomViewpoint = Manager.Viewpoints.OfType<Priteza.Datamodel.Viewpoints.CustomViewpoint>().FirstOrDefault(t => t.CustomViewpointIndex == i);

				//вычисляет на какой позиции ставить viewpoint
				if (correctCustomViewpoint != null)
				{
					indexForPLace = Manager.Viewpoints.IndexOf(correctCustomViewpoint) + 1;
				}

				if (correctCustomViewpoint == null)
				{
					if (indexForPLace == -1)
					{
						indexForPLace = 0;
					}

					return i;
				}
			}

			if (indexForPLace == -1)
			{
				indexForPLace = 0;
			}

			return maxCustomViewpointIndex + 1;
		}

		#region ContextMenu

		/// <summary>
		/// The menu is rebuilt on each right click, so enabled and visible states follow the
		/// current selection.
		/// </summary>
		private void OnItemRightMouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ExplorerContextMenu.Items.Clear();

			foreach (System.Windows.Controls.MenuItem contextmenuItem in GetContextmenuItems())
			{
				ExplorerContextMenu.Items.Add(contextmenuItem);
			}
		}

		/// <summary>
		/// Builds five entries in display order: rename, delete, refresh, add to favorites, remove
		/// from favorites. Delete and rename are disabled with no selection or for auto viewpoints.
		/// Only one of the two favorite entries is visible, chosen by the selected viewpoint's
		/// Favorite flag.
		/// </summary>
		private System.Collections.Generic.List<System.Windows.Controls.MenuItem> GetContextmenuItems()
		{
			System.Collections.Generic.List<System.Windows.Controls.MenuItem> items = new System.Collections.Generic.List<System.Windows.Controls.MenuItem>();
			// KeysConverter turns Keys.Delete into the shortcut text shown beside the delete
			// entry.
			System.Windows.Forms.KeysConverter keyConverter = new System.Windows.Forms.KeysConverter();

			System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem
			{
				Header = Priteza.Framework.FrameworkStrings.DELETE,
				Icon = new System.Windows.Controls.Image { Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Priteza.Framework.Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 16)) },
				IsEnabled = m_selectedViewItem != null && !(m_selectedViewItem.SourceType is Priteza.Datamodel.Viewpoints.AutoViewpoint) && !(m_selectedViewItem.SourceType is Priteza.Datamodel.Viewpoints.AutoViewpointEx),
				InputGestureText = keyConverter.ConvertToString(System.Windows.Forms.Keys.Delete)
			};

			System.Windows.Controls.MenuItem renameElement = new System.Windows.Controls.MenuItem
			{
				Header = Priteza.Framework.FrameworkStrings.RENAME,
				IsEnabled = m_selectedViewItem != null && !(m_selectedViewItem.SourceType is Priteza.Datamodel.Viewpoints.AutoViewpoint) && !(m_selectedViewItem.SourceType is Priteza.Datamodel.Viewpoints.AutoViewpointEx),
			};

			System.Windows.Controls.MenuItem refresh = new System.Windows.Controls.MenuItem
			{
				Header = Priteza.Framework.FrameworkStrings.REFRESH,
				Icon = new System.Windows.Controls.Image { Source = Priteza.Utils.WPF.WpfImageUtils.ToImageSource(Priteza.Framework.Get.SkinManager.GetIconById(@"Menu\b_refresh.ico", 16)) },
				IsEnabled = m_selectedViewItem != null
			};

			System.Windows.Controls.MenuItem addToFavorites = new System.Windows.Controls.MenuItem
			{
				Header = Priteza.Framework.FrameworkStrings.ADD_TO_FAVORITES,
				Visibility = (m_selectedViewItem != null && !m_selectedViewItem.SourceType.Favorite) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed
			};

			System.Windows.Controls.MenuItem removeFromFavorites = new System.Windows.Controls.MenuItem
			{
				Header = Priteza.Framework.FrameworkStrings.REMOVE_FROM_FAVORITES,
				Visibility = (m_selectedViewItem != null && m_selectedViewItem.SourceType.Favorite) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed
			};

			items.Add(renameElement);
			items.Add(menuItem);
			items.Add(refresh);
			items.Add(addToFavorites);
			items.Add(removeFromFavorites);
			return items;
		}

		/// <summary>
		/// Tells the entries apart by comparing each header with the localized strings used to
		/// build them, so the headers must be exactly those strings.
		/// m_needRefreshExplorerAfterContextMenu is off only while the rename runs and is set back
		/// afterwards.
		/// </summary>
		private void OnMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Windows.Controls.MenuItem menuitem = e.OriginalSource as System.Windows.Controls.MenuItem;
			m_needRefreshExplorerAfterContextMenu = true;

			if (menuitem.Header.Equals(Priteza.Framework.FrameworkStrings.DELETE))
			{
				RemoveViewpoints(new System.Collections.Generic.List<ViewpointItem> { m_selectedViewItem });
			}
			else if (menuitem.Header.Equals(Priteza.Framework.FrameworkStrings.RENAME))
			{
				m_needRefreshExplorerAfterContextMenu = false;
				RenameViewpoint();
			}
			else if (menuitem.Header.Equals(Priteza.Framework.FrameworkStrings.REFRESH))
			{
				RefreshPreview(m_selectedViewItem, m_selectedViewItem.SourceType);
			}
			else if (menuitem.Header.Equals(Priteza.Framework.FrameworkStrings.ADD_TO_FAVORITES))
			{
				AddOrRemoveFavoriteViewpoint(m_selectedViewItem, true);
			}
			else if (menuitem.Header.Equals(Priteza.Framework.FrameworkStrings.REMOVE_FROM_FAVORITES))
			{
				AddOrRemoveFavoriteViewpoint(m_selectedViewItem, false);
			}

			m_needRefreshExplorerAfterContextMenu = true;
		}

		/// <summary>
		/// Runs the operation named by this string with the selected item's name and viewpoint,
		/// then marks the document modified.
		/// </summary>
		private void RenameViewpoint()
		{
			Priteza.Framework.Get.OperationManager.Execute("void MiroTo::ShowRenameElementDialog(string name, object curObject)",
													 m_selectedViewItem.Name,
													 m_selectedViewItem.SourceType);

			OnViewPoints_CollectionChanged(null, System.EventArgs.Empty);
		}

		/// <summary>
		/// Re-renders one item's thumbnail at the standard proportional preview size.
		/// </summary>
		private void RefreshPreview(ViewpointItem item, Priteza.Datamodel.Viewpoints.Viewpoint correctViewpoint)
		{
			System.Drawing.Size projectedSize = Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetViewProportionalSize(new System.Drawing.Size(PREVIEW_DEFAULT_WIDTH, PREVIEW_DEFAULT_HEIGHT));

			System.Windows.Media.ImageSource thumbnail = GetImage(correctViewpoint, projectedSize);
			item.Thumbnail = thumbnail;
		}

		#endregion //contextMenu

		#region support

		/// <summary>
		/// Меняет статус кнопок добавления и удаления viewpoint
		/// </summary>
		private void UpdateButtons()
		{
			// With no room or an empty list both buttons are off. Otherwise add is on, and remove
			// is on only when the selected item is not an auto viewpoint.
			if (Room == null || m_viewPoints.Count == 0)
			{
				m_addButtomImage.Source = m_AddImageInActive;
				m_buttonAddViewPoint.IsEnabled = false;
				m_removeButtonImage.Source = m_removeImageInActive;
				m_buttonRemoveViewPoint.IsEnabled = false;
			}
			else
			{
				m_addButtomImage.Source = m_AddImageActive;
				m_buttonAddViewPoint.IsEnabled = true;

				if (m_selectedViewItem == null || m_selectedViewItem.SourceType is Priteza.Datamodel.Viewpoints.AutoViewpoint || m_selectedViewItem.SourceType is Priteza.Datamodel.Viewpoints.AutoViewpointEx)
				{
					m_removeButtonImage.Source = m_removeImageInActive;
					m_buttonRemoveViewPoint.IsEnabled = false;
				}
				else
				{
					m_removeButtonImage.Source = m_removeImageActive;
					m_buttonRemoveViewPoint.IsEnabled = true;
				}
			}
		}

		/// <summary>
		/// Shrinks all three sizes by 20, then UpdateViewpointItemSize re-derives width and height
		/// from the new values and the thumbnail ratio. Example: a 208.3x150 tile with a 250x180
		/// thumbnail becomes 188.3x130, then height 130 and width 130 * 250 / 180 ≈ 180.6.
		/// </summary>
		private void OnButtonZoomOut_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			ImageWidth -= ZOOM_KOEF;
			ImageHeight -= ZOOM_KOEF;
			TopPanelWidth -= ZOOM_KOEF;

			UpdateViewpointItemSize();
			UpdateZoomButtons();
		}

		/// <summary>
		/// Example: a 208.3x150 tile with a 250x180 thumbnail becomes 228.3x170, then height 170,
		/// width ≈ 236.1 and panel width ≈ 256.1. Neither side reaches 250, so zoom in stays
		/// enabled.
		/// </summary>
		private void OnButtonZoomIn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			ImageWidth += ZOOM_KOEF;
			ImageHeight += ZOOM_KOEF;
			TopPanelWidth += ZOOM_KOEF;

			UpdateViewpointItemSize();
			UpdateZoomButtons();
		}

		/// <summary>
		/// Zoom in is disabled once either side reaches 250, and zoom out once either side reaches
		/// 50. A disabled button shows its image at half opacity.
		/// </summary>
		private void UpdateZoomButtons()
		{
			if (ImageWidth >= MAXIMUM_PREVIEW_SIZE || ImageHeight >= MAXIMUM_PREVIEW_SIZE)
			{
				m_buttonZoomIn.IsEnabled = false;
				m_zoomInButtonImage.Opacity = 0.5;
			}
			else
			{
				m_buttonZoomIn.IsEnabled = true;
				m_zoomInButtonImage.Opacity = 1;
			}

			if (ImageWidth <= MINIMUM_PREVIEW_SIZE || ImageHeight <= MINIMUM_PREVIEW_SIZE)
			{
				m_buttonZoomOut.IsEnabled = false;
				m_zoomOutButtonImage.Opacity = 0.5;
			}
			else
			{
				m_buttonZoomOut.IsEnabled = true;
				m_zoomOutButtonImage.Opacity = 1;
			}
		}

		/// <summary>
		/// Toggles the favorite flag of m_selectedViewItem and rebinds the clicked image.
		/// </summary>
		private void OnImageFavorite_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;

			if (m_selectedViewItem != null)
			{
				AddOrRemoveFavoriteViewpoint(m_selectedViewItem, !m_selectedViewItem.SourceType.Favorite, image);
			}
		}

		/// <summary>
		/// Writes the favorite flag to the viewpoint and refreshes the item. When an image is
		/// given, only its binding is redone; otherwise the whole list is cleared and refilled with
		/// the same items so it redraws. Under the favorites filter, an item that loses its
		/// favorite flag is recorded and shown as empty.
		/// </summary>
		private void AddOrRemoveFavoriteViewpoint(ViewpointItem vp, bool isFavorite, System.Windows.Controls.Image image = null)
		{
			vp.SourceType.Favorite = isFavorite;
			vp.InitializeMembers();

			if (image != null)
			{
				ChangeFavoriteImageBinding(image);
			}
			else
			{
				System.Collections.ObjectModel.ObservableCollection<ViewpointItem> clone = new System.Collections.ObjectModel.ObservableCollection<ViewpointItem>(m_viewPoints);
				m_viewPoints.Clear();

				foreach (ViewpointItem item in clone)
				{
					m_viewPoints.Add(item);
				}

				m_listViewMain.ItemsSource = m_viewPoints;
			}

			if (!vp.SourceType.Favorite && m_showOnlyFavorites)
			{
				m_notFavoritesItems.Add(vp.SourceType);
				vp.IsEmpty = true;
			}

			OnViewPoints_CollectionChanged(null, System.EventArgs.Empty);
			Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
		}

		private void OnButtonShowFavoritesChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			if (m_reactOnFavoritesCheckedEvent)
			{
				ShowOnlyFavoritesViewpoints();
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowOnlyFavoritesViewpoints = true;
			}
		}

		private void OnButtonShowFavoritesUnchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			ShowAllViewpoints();
			Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowOnlyFavoritesViewpoints = false;
		}

		/// <summary>
		/// Applies the saved show-only-favorites setting after a rebuild. Setting IsChecked raises
		/// Checked, and the flag keeps that handler from filtering a second time.
		/// </summary>
		private void UpdateShowOnlyFavoritesButton()
		{
			if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowOnlyFavoritesViewpoints)
			{
				m_reactOnFavoritesCheckedEvent = false;
				ShowOnlyFavoritesViewpoints();
				m_buttonShowfavorites.IsChecked = true;
				m_reactOnFavoritesCheckedEvent = true;
			}
			else
			{
				m_buttonShowfavorites.IsChecked = false;
			}
		}

		/// <summary>
		/// Turns the filter off. Items hidden by it become non-empty again, auto viewpoints not
		/// enabled for the room are set back to empty, the list is refilled with the same items,
		/// and previews are rendered again for all non-empty items.
		/// </summary>
		private void ShowAllViewpoints()
		{
			m_showOnlyFavorites = false;

			//clone
			System.Collections.ObjectModel.ObservableCollection<ViewpointItem> clone = new System.Collections.ObjectModel.ObservableCollection<ViewpointItem>(m_viewPoints);

			foreach (ViewpointItem item in clone)
			{
				if (m_notFavoritesItems.Contains(item.SourceType))
				{
					item.IsEmpty = false;
				}
			}

			m_needRaiseChangeCollectionEvent = false;
			m_viewPoints.Clear();

			foreach (ViewpointItem item in clone)
			{
				Priteza.Datamodel.Viewpoints.AutoViewpointEx autoViewpointEx = item.SourceType as Priteza.Datamodel.Viewpoints.AutoViewpointEx;

				if (autoViewpointEx != null && !item.IsEmpty && !autoViewpointEx.IsEnabled(Room))
				{
					item.IsEmpty = true;
				}

				m_viewPoints.Add(item);
			}

			m_needRaiseChangeCollectionEvent = true;
			m_listViewMain.ItemsSource = m_viewPoints;
			m_notFavoritesItems.Clear();
			GeneratePreviews();
		}

		/// <summary>
		/// Turns the filter on. Each non-favorite item that is not already empty is recorded in
		/// m_notFavoritesItems and made empty, then the list is refilled with the same items so it
		/// redraws. Items that are already empty, such as disabled auto viewpoints, are not
		/// recorded, so ShowAllViewpoints leaves them empty.
		/// </summary>
		private void ShowOnlyFavoritesViewpoints()
		{
			m_showOnlyFavorites = true;

			//clone
			System.Collections.ObjectModel.ObservableCollection<ViewpointItem> clone = new System.Collections.ObjectModel.ObservableCollection<ViewpointItem>(m_viewPoints);

			foreach (ViewpointItem item in clone)
			{
				//all not favorites - current room viewpoints - became with empty status
				if (!item.IsFavorite && !item.IsEmpty)
				{
					m_notFavoritesItems.Add(item.SourceType);
					item.IsEmpty = true;
				}
			}

			m_needRaiseChangeCollectionEvent = false;
			m_viewPoints.Clear();

			//all favorites - without status - not empty
			//previews will be not generated - placeholders with no scene rendered
			foreach (ViewpointItem item in clone)
			{
				m_viewPoints.Add(item);
			}

			m_needRaiseChangeCollectionEvent = true;
			m_listViewMain.ItemsSource = m_viewPoints;
		}

		private void OnImageFavorite_OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;
			ChangeFavoriteImageBinding(image, true);
		}

		private void OnImageFavorite_OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;
			ChangeFavoriteImageBinding(image);
		}

		/// <summary>
		/// Binds the image source to the item's current IsFavorite value through FavoriteConverter,
		/// passing true as the converter parameter while the mouse is over the image. The binding
		/// holds that value rather than a path, so it has to be redone on each change.
		/// </summary>
		private void ChangeFavoriteImageBinding(System.Windows.Controls.Image image, bool isMouseOver = false)
		{
			ViewpointItem item = image.DataContext as ViewpointItem;

			if (item != null)
			{
				System.Windows.Data.Binding bind = new System.Windows.Data.Binding();
				bind.Source = item.IsFavorite;
				bind.Converter = new FavoriteConverter();

				if (isMouseOver)
				{
					bind.ConverterParameter = true;
				}

				image.SetBinding(System.Windows.Controls.Image.SourceProperty, bind);
			}
		}

		#endregion //support
	}
}
