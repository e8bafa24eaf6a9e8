/*
 * Shows a set of sanitary objects as grid columns, one per subcategory, each holding a header and
 * a list box that a background worker fills. Fill groups the objects by subcategory and works out
 * the column order. FillWithItems rebuilds the grid with empty list boxes, and FillListBoxes
 * passes those boxes, the groups and the order to the worker. The worker adds up to 200 items per
 * column through the dispatcher and reports progress; its completion handler either starts a
 * queued fill or hides the progress bar and selects ObjectToSelect. Queries, zoom and selection
 * walk the grid's TypesListBox children, and selecting in one box clears the others.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Document;
using WPFControls.Utils;

namespace WPFControls.LanlaNo.TypesView
{
	/// <summary>
	/// Interaction logic for TypesViewControl.xaml
	/// </summary>
	[NineRays.Obfuscator.NotObfuscate]
	internal partial class TypesViewControl
	{
		#region Singleton property

		/// <summary>
		/// Gets instance of TypesView.TypesViewControl control.
		/// </summary>
		public static TypesViewControl Instance => m_instance ?? (m_instance = new TypesViewControl());

		#endregion

		#region Constructor

		private TypesViewControl()
		{
			InitializeComponent();
			// Cancellation support lets Stop end a running fill, and progress reports drive the
			// progress bar and the loaded-object label.
			m_worker = new BackgroundWorker {WorkerSupportsCancellation = true, WorkerReportsProgress = true};
			m_worker.DoWork += OnWorker_DoFilling;
			m_worker.ProgressChanged += OnWorker_ProgressChanged;
			m_worker.RunWorkerCompleted += OnWorker_FillingCompleted;
		}

		#endregion

		#region Filling listboxes with types

		/// <summary>
		/// Fills listBoxes with the objects of corresponding scene types.
		/// </summary>
		/// <param name="listBoxes">List of listboxes to fill.</param>
		private void FillListBoxes(List<TypesListBox> listBoxes)
		{
			// The progress display is reset and shown even when the request is only queued below.
			m_progressIndicator.Value = 0.0;
			m_progressBarGrid.Visibility = Visibility.Visible;

			// A run that is still finishing is left to complete; this fill starts from its
			// completion handler.
			if (m_worker.IsBusy)
			{
				// Only the latest waiting request is kept, so a second call while busy replaces
				// the first.
				m_pendingListBoxes = listBoxes;
				return;
			}

			// SortByTypes assigns a new dictionary and a new order list rather than changing the
			// old ones, so the references passed here stay as they were when this run started.
			m_worker.RunWorkerAsync(Tuple.Create(listBoxes, SanitaryObjectTypes, m_sortedSubcategoriesList));
		}

		#endregion

		#region SanitaryObject worker

		/// <summary>
		/// Does the filling.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
		private void OnWorker_DoFilling(object sender, DoWorkEventArgs e)
		{
			// The tuple order matches what FillListBoxes packs: list boxes, objects grouped by
			// subcategory, then column order.
			var arguments = (Tuple<List<TypesListBox>, Dictionary<SanitarySubCategoryTypes, SanitaryCollection>,
				List<SanitarySubCategoryTypes>>) e.Argument;
			var listBoxes = arguments.Item1;
			var sanitaryObjectTypes = arguments.Item2;

			// Counts every object, including those beyond the per-column cap, so that skipping
			// them at the cap still lets the percentage reach 100.
			var totalObjectsCount = sanitaryObjectTypes.Values.Sum(sceneObjects => sceneObjects.Count);
			var columnIndex = 0;
			var loadedObject = 0;

			// The i-th subcategory in the order goes into the i-th list box; FillWithItems makes
			// one box per subcategory, so the counts match.
			foreach (var subCatagory in arguments.Item3)
			{
				// Cancellation is checked before each column and before each item, so a stopped
				// run ends within one item.
				if (m_worker.CancellationPending)
				{
					e.Cancel = true;
					return;
				}

				var columnItemCount = 0;
				var listBox = listBoxes[columnIndex];
				var sanitaryObjects = sanitaryObjectTypes[subCatagory];
				foreach (var sanitaryObject in sanitaryObjects)
				{
					if (m_worker.CancellationPending)
					{
						e.Cancel = true;
						return;
					}

					// Example: a column with 250 objects gets 200 items; at the 201st,
					// loadedObject jumps by the remaining 50 and the column ends.
					if (columnItemCount < m_maxObjectsPerColumn)
					{
						var typeObject = new TypeObject(sanitaryObject, sanitaryObject.Name,
														sanitaryObject.Description, sanitaryObject.ThumbnailFileName);
						loadedObject++;
						// Invoke is synchronous, so the worker waits until each item has been
						// added on the UI thread.
						listBox.m_listBox.Dispatcher.Invoke(DispatcherPriority.Normal, new AddItemToListBox(item =>
							{
								listBox.m_listBox.Items.Add(item);
							}), typeObject);

						columnItemCount++;
					}
					else
					{
						loadedObject += sanitaryObjects.Count - columnItemCount;
						break;
					}

					// Example: 30 of 120 objects loaded reports 25 percent, and the raw count 30
					// travels as the user state.
					m_worker.ReportProgress(loadedObject * 100 / totalObjectsCount, loadedObject);
				}
				columnIndex++;
			}
		}

		/// <summary>
		/// Updates the progress bar and the number of loaded objects.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ProgressChangedEventArgs"/> instance containing the event data.</param>
		private void OnWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			m_progressIndicator.Value = e.ProgressPercentage;
			// The user state is the boxed loadedObject count sent by the worker.
			m_labelObjectsLoaded.Content = (int)e.UserState;
		}

		///<summary>
		/// Sets ProgressBar  Hidden when work is completed.
		/// </summary>
		private void OnWorker_FillingCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// This handler also runs after a cancelled run, so a fill queued during that run
			// starts here while the progress bar stays visible and ObjectToSelect waits for it.
			if (m_pendingListBoxes != null)
			{
				var pendingListBoxes = m_pendingListBoxes;
				m_pendingListBoxes = null;
				FillListBoxes(pendingListBoxes);
				return;
			}

			m_progressIndicator.Value = 100;
			m_progressBarGrid.Visibility = Visibility.Hidden;

			// Selection is done only after the items exist, and the request is cleared so it
			// applies to one fill.
			if (ObjectToSelect != null)
			{
				SelectObject(ObjectToSelect);
				ObjectToSelect = null;
			}
		}

		#region Fields

		/// <summary>
		/// Signature used to add one item through the list box's dispatcher.
		/// </summary>
		private delegate void AddItemToListBox(object typeObject);
		/// <summary>
		/// Upper limit on items added to one column; objects beyond it are counted but not shown.
		/// </summary>
		private const int m_maxObjectsPerColumn = 200;
		private readonly BackgroundWorker m_worker;
		/// <summary>
		/// Holds the list boxes of a fill requested while the worker was busy, until the completion
		/// handler starts it.
		/// </summary>
		private List<TypesListBox> m_pendingListBoxes;
		private Dictionary<SanitarySubCategoryTypes, SanitaryCollection> SanitaryObjectTypes { get; set; }
		private ISanitary m_selectedSanitaryObject;
		private static TypesViewControl m_instance;
		/// <summary>
		/// Does nothing; invoking it at Render priority lets pending layout and rendering run
		/// first.
		/// </summary>
		private static readonly Action EmptyDelegate = delegate { };

		#endregion

		#endregion

		#region Current oject

		/// <summary>
		/// Gets SelectedSanitaryObject.
		/// By clicking the object in the scene you can change selected sceneObject.
		/// </summary>
		public ISanitary SelectedSanitaryObject
		{
			// Every path ends with the current list-box selection or null: with no cached value it
			// reads the selection; with one it reads the selection again and re-reads it if the
			// IDs match, because the helper only calls GetSelectedSanitaryObject. The result is
			// also stored in the cache.
			get
			{
				if (m_selectedSanitaryObject == null)
				{
					m_selectedSanitaryObject = GetSanitaryObjectFromCurrentSceneObject();
					if (m_selectedSanitaryObject != null)
					{
						return m_selectedSanitaryObject;
					}
				}

				if (m_selectedSanitaryObject == null)
				{
					return null;
				}

				var selectedSanitaryObject = GetSelectedSanitaryObject();
				if (selectedSanitaryObject == null)
				{
					m_selectedSanitaryObject = null;
					return m_selectedSanitaryObject;
				}

				if (selectedSanitaryObject.EqualsObjectID(m_selectedSanitaryObject))
				{
					m_selectedSanitaryObject = GetSanitaryObjectFromCurrentSceneObject();
				}
				else
				{
					m_selectedSanitaryObject = selectedSanitaryObject;
				}

				return m_selectedSanitaryObject;
			}
		}

		/// <summary>
		/// Returns the same value as GetSelectedSanitaryObject.
		/// </summary>
		private ISanitary GetSanitaryObjectFromCurrentSceneObject()
		{
			return GetSelectedSanitaryObject();
		}

		#endregion

		#region Fill

		public void Fill(List<ISanitary> sanitaryObjects)
		{
			var sanitaryCollection = new SanitaryCollection();
			// Copies the list into a new collection; the cast and the identity select leave the
			// elements unchanged.
			sanitaryCollection.AddRange(sanitaryObjects.Cast<ISanitary>().Select(sanitary => sanitary));
			Fill(sanitaryCollection);
		}

		public void Fill(SanitaryCollection sanitaryObjects)
		{
			// Stop only requests cancellation, so the worker may still be busy when FillListBoxes
			// runs; in that case the new fill is queued until the old run completes.
			Stop();
			SortByTypes(sanitaryObjects);
			FillWithItems();
		}

		#region sort by type/family

		/// <summary>
		/// Groups objects by subcategory; the first object of a subcategory creates its collection.
		/// </summary>
		private void SortByTypes(IEnumerable<ISanitary> sanitaryObjects)
		{
			SanitaryObjectTypes = new Dictionary<SanitarySubCategoryTypes, SanitaryCollection>();
			foreach (var sanitaryObject in sanitaryObjects)
			{
				var subCatagory = sanitaryObject.GetObjectSubcategory();

				if (SanitaryObjectTypes.ContainsKey(subCatagory))
				{
					SanitaryObjectTypes[subCatagory].Add(sanitaryObject);
				}
				else
				{
					SanitaryObjectTypes.Add(subCatagory, new SanitaryCollection {sanitaryObject});
				}
			}
		
			// The order is built from the dictionary keys, so it must be computed after grouping.
			m_sortedSubcategoriesList = GetSortedColumnKeys();
		}

		private List<SanitarySubCategoryTypes> GetSortedColumnKeys()
		{
			// Starts from the dictionary's key order, which Dictionary does not specify.
			var sortedSubcategories = SanitaryObjectTypes.Keys.ToList();

			// Each subcategory present is moved to index 0, so the one moved last ends up first:
			// with all six present they lead the list in reverse of the order checked here,
			// followed by the remaining keys.
			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.ВодоснабжениеИКанализацияВСтроении))
			{
				sortedSubcategories.Remove(SanitarySubCategoryTypes.ВодоснабжениеИКанализацияВСтроении);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.ВодоснабжениеИКанализацияВСтроении);
			}

			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.ВодоснабжениеИКанализацияСнаружиСтроения))
			{
				sortedSubcategories.Remove(SanitarySubCategoryTypes.ВодоснабжениеИКанализацияСнаружиСтроения);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.ВодоснабжениеИКанализацияСнаружиСтроения);
			}

			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.ВодосточныеСистемы))
			{
				sortedSubcategories.Remove(SanitarySubCategoryTypes.ВодосточныеСистемы);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.ВодосточныеСистемы);
			}

			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.Вентиляция))
			{
				sortedSubcategories.Remove(SanitarySubCategoryTypes.Вентиляция);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.Вентиляция);
			}

			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.ДетскоеОборудованиеИИгровыеКомплексы))
			{
				sortedSubcategories.Remove(SanitarySubCategoryTypes.ДетскоеОборудованиеИИгровыеКомплексы);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.ДетскоеОборудованиеИИгровыеКомплексы);
			}

			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.КухоннаяТехника))
			{
				sortedSubcategories.Remove(SanitarySubCategoryTypes.КухоннаяТехника);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.КухоннаяТехника);
			}
			return sortedSubcategories;
		}
		private List<SanitarySubCategoryTypes> m_sortedSubcategoriesList;

		#endregion

		#region Fill with items

		private void FillWithItems()
		{
			// Handlers are detached before the old boxes are removed, so removed boxes no longer
			// call into this control.
			m_grid.ColumnDefinitions.Clear();

			// clear grid
			foreach (var listBox in m_grid.Children.OfType<TypesListBox>())
			{
				listBox.OnObjectSelected			-= OnListBoxSelectionChanged;
				listBox.RightMouseButtonPressed		-= OnListBoxRightMouseButtonPressed;
				listBox.MouseDoubleClick			-= OnMouseDoubleClickHandler;
			}

			m_grid.Children.Clear();

			m_progressIndicator.Value			= 0;
			m_labelObjectsLoaded.Content		= string.Empty;
			m_progressBarGrid.Visibility		= Visibility.Visible;

			// One empty box per subcategory key; the pair itself is not used, so the list has the
			// same length as the column order.
			var listBoxes	=	SanitaryObjectTypes
				.Select(pair => new TypesListBox()).ToList();

			var columnIndex = 0;
			foreach (var subCatagory in m_sortedSubcategoriesList)
			{
				// Columns size to their content but are never narrower than 100.
				m_grid.ColumnDefinitions.Add(new ColumnDefinition {MinWidth = 100.0, Width = GridLength.Auto});

				var typeHeader = new TypeHeaderControl();
				typeHeader.SetType(subCatagory);
				Grid.SetRow(typeHeader, 0);
				Grid.SetColumn(typeHeader, columnIndex);
				m_grid.Children.Add(typeHeader);

				var typesListBox = listBoxes[columnIndex];
				typesListBox.AllowDrop = true;
				Grid.SetRow(typesListBox, 1);
				Grid.SetColumn(typesListBox, columnIndex);
				m_grid.Children.Add(typesListBox);

				// let the UI update. type headers should be filled in time.
				m_grid.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);

				columnIndex ++;
			}

			foreach (var listBox in listBoxes)
			{
				// Handlers are attached only after every box is in the grid.
				listBox.OnObjectSelected		+= OnListBoxSelectionChanged;
				listBox.RightMouseButtonPressed	+= OnListBoxRightMouseButtonPressed;
				listBox.MouseDoubleClick		+= OnMouseDoubleClickHandler;
			}

			// let the UI update. type headers should be filled in time.
			m_grid.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);

			// Box i belongs to the i-th subcategory of the column order, the same pairing the
			// worker uses.
			FillListBoxes(listBoxes);
		}

		#endregion

		#endregion

		#region Selection changed

		/// <summary>
		/// Occurs when selected item changes.
		/// </summary>
		public event SelectionChangedHandler OnSelectionChanged;

		public delegate void SelectionChangedHandler(ISanitary sanitary);

		/// <summary>
		/// Called when [list box selection changed].
		/// </summary>
		/// <param name="listBox">The listbox.</param>
		/// <param name="typeobject">The typeobject.</param>
		private void OnListBoxSelectionChanged(TypesListBox listBox, TypeObject typeobject)
		{
			// Writes a trace line to the console on every call.
			Console.WriteLine($"OnListBoxSelectionChanged. ListBox: {listBox}, TypeObject: {typeobject}");
			// ignore selection changed event if selected item is null,
			// since it could be because of deselection in the listbox
			// and not necessarily because another list box selection changed.
			if (typeobject == null || listBox == null)
			{
				return;
			}

			// Clearing the other boxes keeps at most one item selected across all columns.
			foreach (var child in m_grid.Children)
			{
				var tlb = child as TypesListBox;

				if (tlb != null && tlb != listBox)
				{
					tlb.ClearSelection();
				}
			}

			// Subscribers receive the sanitary object behind the selected item.
			if (OnSelectionChanged != null)
			{
				OnSelectionChanged(typeobject.Sanitary);
			}
		}

		#endregion

		#region Stop

		public void Stop()
		{
			// Only sets the cancellation request; the worker stops at its next check, and a later
			// RunWorkerAsync starts with the request cleared.
			m_worker.CancelAsync();
		}

		#endregion

		#region Scroll

		private void OnMouseWheelHandler(object sender, MouseWheelEventArgs e)
		{
			var wheelDelta = e.Delta;

			var initialOffset = m_scrollViewer.VerticalOffset;
			// Example: a wheel delta of 120 at offset 500 scrolls to 380, so rolling the wheel
			// forward moves the content up by the delta.
			var scrollOffset = initialOffset - wheelDelta;

			m_scrollViewer.ScrollToVerticalOffset(scrollOffset);
		}

		#endregion

		#region Public functions

		#region FindSanitaryObject

		public void FindSanitaryObject(ISanitary sanitaryObject)
		{
			if (sanitaryObject == null)
			{
				return;
			}
			// Any stops at the first box that reports finding the object; its result is not used.
			m_grid.Children.OfType<TypesListBox>().Any(lb => lb.FindSanitaryObject(sanitaryObject));
		}

		#endregion

		#region IsItemPicked

		public bool IsItemPicked(MouseButtonEventArgs e)
		{
			// True when any list box reports an item under the mouse event.
			return m_grid.Children.OfType<TypesListBox>().Any(lb => lb.IsItemPicked(e));
		}

		#endregion

		#region Get selected items

		public ISanitary GetSelectedSanitaryObject()
		{
			// Returns the first non-null selection in grid child order, or null when no box has
			// one.
			return m_grid.Children.OfType<TypesListBox>()
				.Select(lb => lb.GetSelectedItem()).FirstOrDefault(sanitaryObject => sanitaryObject != null);
		}

		public TypeObject GetSelectedTypeObject()
		{
			return m_grid.Children.OfType<TypesListBox>()
				.Select(lb => lb.GetSelectedTypeObject()).FirstOrDefault(typeObject => typeObject != null);
		}

		#endregion

		#region Add Item to the basket

		public void AddItemToBasket()
		{
			// Nothing is added when there is no active basket or no selected object.
			if (SelectionBasketManager.Instance.ActiveBasket == null)
			{
				return;
			}

			var sanitaryObject = SelectedSanitaryObject;
			if (sanitaryObject == null)
			{
				return;
			}
			SelectionBasketManager.Instance.AddItem(SelectionBasketManager.Instance.ActiveBasket,
				new RoomObject(sanitaryObject, true), false, true, "");
		}

		#endregion

		#region Item right button

		public event MouseButtonEventHandler OnItemRightMouseButtonDown;

		private void OnListBoxRightMouseButtonPressed(object sender, MouseButtonEventArgs e)
		{
			var listBox = sender as ListBox;
			if (listBox == null)
			{
				return;
			}

			// The item is found under the cursor, not from the current selection, and selected
			// before the event is raised so handlers see it as selected.
			var pos = e.GetPosition(listBox);
			var typeObject = ListUtils.GetDataFromListBox(listBox, pos) as TypeObject;
			if (typeObject == null)
			{
				return;
			}

			// ItemContainerGenerator returns null when no container exists for the item, and the
			// method then stops.
			var listBoxItem = listBox.ItemContainerGenerator.ContainerFromItem(typeObject) as ListBoxItem;
			if (listBoxItem == null)
			{
				return;
			}

			listBox.SelectedItem = listBoxItem;
			listBoxItem.IsSelected = true;

			if (OnItemRightMouseButtonDown != null)
			{
				// The sender passed on is this control, not the list box.
				OnItemRightMouseButtonDown(this, e);
			}
		}

		#endregion

		#endregion

		#region Zoom

		public void ZoomIn()
		{
			ZoomInOut(true);
		}

		public void ZoomOut()
		{
			ZoomInOut(false);
		}

		private void ZoomInOut(bool zoomIn)
		{
			// Only list-box children are zoomed; headers are skipped.
			foreach (var listBox in m_grid.Children.Cast<object>().Select(child => child as TypesListBox).Where(tlb => tlb != null))
			{
				if (zoomIn)
				{
					listBox.ZoomIn();
				}
				else
				{
					listBox.ZoomOut();
				}
			}
		}

		#endregion

		#region Mouse double click

		public event EventHandler ItemDoubleClicked;

		private void OnMouseDoubleClickHandler(object sender, MouseButtonEventArgs e)
		{
			// Uses the current selection rather than the click position, and passes the sanitary
			// object as the event sender.
			var selectedSanitaryObject = GetSelectedSanitaryObject();
			if (selectedSanitaryObject != null && ItemDoubleClicked != null)
			{
				ItemDoubleClicked(selectedSanitaryObject, EventArgs.Empty);
			}
		}
		#endregion

		#region ObjectToSelect

		/// <summary>
		/// Set before a fill; the completion handler selects it once the items exist and then
		/// clears it.
		/// </summary>
		public ISanitary ObjectToSelect
		{
			get; set;
		}

		private void SelectObject(ISanitary sanitary)
		{
			// Required data is loaded first when the object is not initialized.
			if(!sanitary.IsInitialized())
			{
				sanitary.LoadRequiredData();
			}
			// Any stops at the first box that selects the object.
			m_grid.Children.OfType<TypesListBox>().Any(lb => lb.SelectObject(sanitary));
		}
		#endregion

	}
}
