/*
 * Shows one collection of sanitary objects in a list box, loading them in batches of 40 on a
 * BackgroundWorker and handing each built item to the UI thread. SetSanitary must be called before
 * Fill, because the worker and the load-more button read SanitaryObjects. The loaded count and the
 * target carry over between runs, so each Fill continues where the last one stopped. Mouse
 * handlers select on press, optionally deselect on release, and start a drag when the pointer
 * moves with the left button held.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using static Priteza.Framework.Util.ImageUtil;
using WPFControls.LanlaNo.TypesView;
using WinFormsApplication = System.Windows.Forms.Application;


namespace WPFControls.ObjectTypesViewer {
    /// <summary>
    /// Interaction logic for TypeList.xaml
    /// </summary>
    public partial class TypeList : UserControl {
		public TypeList(SanitarySubCategoryTypes subcategory) {
			this.SubcategoryType = subcategory;
			this.InitializeComponent();
			this.InitWorker();
		}
		#region DependencyProperties
		public static DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(TypeList),
			new PropertyMetadata(100.0));

		public static DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(TypeList),
			new PropertyMetadata(100.0));
		#endregion DependencyProperties
		#region Properties

		private const int ObjectsIncrementNumber = 40;
		private SanitarySubCategoryTypes SubcategoryType { get; set; }
		/// <summary>
		/// Cumulative target for the number of processed objects. Each load-more click raises it by
		/// ObjectsIncrementNumber, capped at the collection count.
		/// </summary>
		private int ObjectsToLoad = ObjectsIncrementNumber;
		/// <summary>
		/// Set on mouse down when an already selected item is pressed and DeselectItemOnClick is
		/// on; MouseUpHandler then clears the selection.
		/// </summary>
		private bool m_deselectObject = false;

		public double ItemWidth {
			get {
				return (double)GetValue(ItemWidthProperty);
			}
			set {
				SetValue(ItemWidthProperty, value);
			}
		}

		public double ItemHeight {
			get {
				return (double)GetValue(ItemHeightProperty);
			}
			set {
				SetValue(ItemHeightProperty, value);
			}
		}

		private BackgroundWorker Worker { get; set; }
		/// <summary>
		/// Counts processed objects, including ones whose item failed to build, so the next run
		/// starts after them.
		/// </summary>
		private int NumberObjectsLoaded { get; set; }
		private SanitaryCollection SanitaryObjects { get; set; }
		#endregion Properties

		#region Initialize

		private void InitWorker() {
			this.Worker = new BackgroundWorker() {
				WorkerSupportsCancellation = true,
				WorkerReportsProgress = true
			};
			this.Worker.DoWork += this.OnWorker_DoFilling;
			this.Worker.ProgressChanged += this.OnWorker_ProgressChanged;
			this.Worker.RunWorkerCompleted += this.OnWorker_FillingCompleted;
		}
		#endregion Initialize

		#region SetSanitary
		/// <summary>
		/// Only the reference is stored; list items and the loaded count are left as they are.
		/// </summary>
		public void SetSanitary(SanitaryCollection objects) {
			if (objects == null) {
				throw new ArgumentNullException("objects");
			}
			this.SanitaryObjects = objects;
		}
		#endregion SetSanitary

		#region Fill

		/// <summary>
		/// A call while the worker is running is ignored, not queued.
		/// </summary>
		public void Fill() {
			if (this.Worker.IsBusy == false) {
				this.Worker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Only requests a stop. The loop checks CancellationPending before each object, so the
		/// object in progress is still added.
		/// </summary>
		public void StopLoading() {
			this.Worker.CancelAsync();
		}

		/// <summary>
		/// Walks the collection from NumberObjectsLoaded until the count reaches ObjectsToLoad or
		/// the collection ends. With 50 objects, the first run adds indices 0 to 39 and stops at a
		/// count of 40. A load-more click then raises the target to 80, caps it at 50, and the next
		/// run adds indices 40 to 49.
		/// </summary>
		private void OnWorker_DoFilling(object sender, DoWorkEventArgs e) {
			for (int index = this.NumberObjectsLoaded; index <= this.ObjectsToLoad; index++) {
				// no more objects
				if (index >= this.SanitaryObjects.Count) {
					break;
				}
				ISanitary saniObject = this.SanitaryObjects[index];
				if (this.Worker.CancellationPending) {
					e.Cancel = true;
					break;
				}
				try {
					// if object has idm, name is orderNumber
					string name = saniObject.Name;
					if (saniObject.GetIDMObjectData() != null) {
						name = saniObject.OrderNumber;
					}
					SaniObject item = new SaniObject(saniObject, name, saniObject.Description, saniObject.ThumbnailFileName);

					// Invoke waits for the UI thread, so the item is in the list box before the
					// count and progress move on.
					this.m_listBox.Dispatcher.Invoke(DispatcherPriority.Normal, new AddItemToListBox((SaniObject saniObj) => {
						this.m_listBox.Items.Add(saniObj);
					}), item);
					this.NumberObjectsLoaded++;
					// The percentage is relative to the current target, not the whole collection:
					// 50 of a target of 80 gives 5000 / 80 = 62 by integer division.
					int percent = this.NumberObjectsLoaded * 100 / this.ObjectsToLoad;
					this.Worker.ReportProgress(percent, this.NumberObjectsLoaded);
					// End thread if all objects loaded (or set to load)
					if (this.NumberObjectsLoaded >= this.ObjectsToLoad) {
						break;
					}
				}
				catch (OutOfMemoryException exp) {
					// Running out of memory counts the object and ends the run. Other failures
					// skip the object and continue, but still use up a slot of the target.
					System.Diagnostics.Trace.WriteLine(exp);
					this.NumberObjectsLoaded++;
					break;
				}
				catch (ImageDecoderException exp) {
					System.Diagnostics.Trace.WriteLine(exp);
					if (++this.NumberObjectsLoaded >= this.ObjectsToLoad) {
						break;
					}
				}
				catch (Exception exp) {
					System.Diagnostics.Trace.WriteLine(exp);
					if (++this.NumberObjectsLoaded >= this.ObjectsToLoad) {
						break;
					}
				}
			}
		}

		/// <summary>
		/// Ignored while loading. The target grows by 40 and is capped at the collection count; for
		/// 50 objects, 40 + 40 = 80 becomes 50.
		/// </summary>
		private void OnButtonLoadMoreObjects_Click(object sender, RoutedEventArgs e) {
			if (this.Worker.IsBusy) {
				return;
			}
			this.ObjectsToLoad += ObjectsIncrementNumber;
			if (this.ObjectsToLoad > this.SanitaryObjects.Count) {
				this.ObjectsToLoad = this.SanitaryObjects.Count;
			}
			Fill();
		}
		#endregion Fill
		#region ProgressChanged
		public event ReportProgressHandler ProgressChanged;

		private void OnWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			if (this.ProgressChanged != null) {
				// UserState is the loaded count that the worker passed to ReportProgress.
				this.ProgressChanged(this, e.ProgressPercentage, (int)e.UserState);
			}
		}
		#endregion ProgressChanged
		#region FillingCompleted
		public event LoadingCompletedHandler LoadingCompleted;

		/// <summary>
		/// Runs after a normal end, a cancellation or an exception alike, so the button reflects
		/// whatever count was reached.
		/// </summary>
		private void OnWorker_FillingCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Show Load button if not all SaniObjects loaded
			this.m_buttonLoadMoreObjects.Visibility = this.SanitaryObjects.Count > this.NumberObjectsLoaded ? Visibility.Visible : Visibility.Collapsed;

			if (this.LoadingCompleted != null) {
				this.LoadingCompleted(this);
			}
		}
		#endregion FillingCompleted
		#region ObjectSelected
		public event ObjectSelectedHandler OnObjectSelected;
		/// <summary>
		/// Listeners read the choice through GetSelectedObject, since the event passes only the
		/// list.
		/// </summary>
		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
			if (this.OnObjectSelected != null) {
				this.OnObjectSelected(this);
			}
		}

		/// <summary>
		/// Odznaci vsechny objekty
		/// </summary>
		public void DeselectObjects() {
			this.m_listBox.SelectedItem = null;
		}

		public ISanitary GetSelectedObject() {
			SaniObject selected = this.m_listBox.SelectedItem as SaniObject;
			if (selected == null) {
				return null;
			}
			return selected.Sanitary;
		}
		#endregion ObjectSelected
		#region ItemDoubleClicked
		public event EventHandler ItemDoubleClicked;
		private void OnMouse_DoubleClick(object sender, MouseButtonEventArgs e) {
			if (this.ItemDoubleClicked != null) {
				this.ItemDoubleClicked(this, EventArgs.Empty);
			}
		}
		#endregion ItemDoubleClicked
		#region OnMouse_ItemDrag
		private Point MouseDownPoint {
			get {
				return this.m_mousePoint;
			}
			set {
				this.m_mousePoint = value;
			}
		}
		/// <summary>
		/// NaN in both coordinates means no press is recorded; MouseMoveHandler starts no drag
		/// until MouseDownHandler stores a real point.
		/// </summary>
		private Point m_mousePoint = new Point(Double.NaN, Double.NaN);
		/// <summary>
		/// A press off any item, or on an item without a generated container, returns before the
		/// point is stored. Pressing a selected item with DeselectItemOnClick on defers the
		/// deselection to mouse up, so that item can still be dragged.
		/// </summary>
		private void MouseDownHandler(object sender, MouseButtonEventArgs e) {
			Point mouseDownPoint = e.GetPosition(this);
			SaniObject item = WPFControls.Utils.ListUtils.GetDataFromListBox(m_listBox, mouseDownPoint) as SaniObject;
			if (item == null) {
				return;
			}
			ListBoxItem listItem = m_listBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
			if (listItem == null) {
				return;
			}
			
			this.m_deselectObject = false;
			if (this.DeselectItemOnClick && listItem.IsSelected) {
				this.m_deselectObject = true;
			}
			else {
				listItem.IsSelected = true;
			}
			// Store the mouse position
			this.MouseDownPoint = e.GetPosition(this);
			return;
		}

		public bool DeselectItemOnClick {get;set;}

		/// <summary>
		/// Zatahnuti prvku ze seznamu goes here
		/// </summary>
		public event DragEventHandler ItemDrag;
		private void MouseMoveHandler(object sender, MouseEventArgs e) {
			// Get the current mouse position
			if (Double.IsNaN(this.MouseDownPoint.X) || Double.IsNaN(this.MouseDownPoint.Y)) {
				return;
			}
			Point mousePos = e.GetPosition(this);
			Vector diff = this.MouseDownPoint - mousePos;
			double distance = diff.Length;
			SaniObject item = this.m_listBox.SelectedItem as SaniObject;
			// Any move of more than 0.1 units with the left button down counts as a drag of the
			// current selection.
			if (item != null && distance > 0.1 && e.LeftButton == MouseButtonState.Pressed) {
				// The selector's list is replaced with just the dragged object before the drag
				// starts.
				Get.SaniSelector.SanitaryBrowserSelectedObjects.Clear();
				Get.SaniSelector.SanitaryBrowserSelectedObjects.Add(item.Sanitary);
				// Clear object after drag and drop
				DragDropManager.Instance.StartDragHandler(mousePos, item);
				// Resetting the point allows only one drag per press.
				this.MouseDownPoint = new Point(double.NaN, double.NaN);

				// this notification is needed, all places in apps were found by search in files
				if (this.ItemDrag != null) {
					this.ItemDrag(this, null);
				}

			}

		}

		private void MouseUpHandler(object sender, MouseButtonEventArgs e) {
			this.MouseDownPoint = new Point(double.NaN, double.NaN);
			// Deselection happens only for the left button, and the event is then marked handled.
			if (this.m_deselectObject && e.ChangedButton == MouseButton.Left) {
				e.Handled = true;
				this.DeselectObjects();
			}
		}
		#endregion OnMouse_ItemDrag
		#region Helping methods

		private delegate void AddItemToListBox(SaniObject saniObject);

		public delegate void LoadingCompletedHandler(TypeList list);

		public delegate void ObjectSelectedHandler(TypeList list);

		public delegate void ReportProgressHandler(TypeList list, int percents, int objectsLoaded);

		/// <summary>
		/// Waits until the background worker completes the task
		/// </summary>
		public void WaitForCompletion() {
			// Spins until the worker is no longer busy, pumping pending messages on each pass
			// instead of blocking the thread.
			while (this.Worker.IsBusy) {
				WinFormsApplication.DoEvents();
			}
		}

		/// <summary>
		/// Select the item from the view
		/// </summary>
		/// <param name="sanitaryObject">Object to select</param>
		/// <returns>true if selected</returns>
		public bool SelectObject(ISanitary sanitaryObject) {
			if (sanitaryObject == null) {
				return false;
			}
			// Only items already loaded are searched, compared by EqualsObjectID. An object not
			// loaded yet gives false, and the first match is the one selected.
			foreach (SaniObject item in m_listBox.Items) {
				if (item.Sanitary.EqualsObjectID(sanitaryObject)) {
					this.m_listBox.SelectedItem = item;
					return true;
				}
			}
			return false;
		}

		public bool IsLoading() {
			return this.Worker.IsBusy;
		}
		#endregion Helping methods
	}
}
