namespace VeltaZa.Scene.UpdateManagment
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;

	/// <summary>
	///    Change tracking observable collection. 
	///    Fire collection change and items changes.
	/// </summary>
	/// <typeparam name="T">
	///    Item type. 
	/// </typeparam>
	public class ChangeObservableCollection<T> : Collection<T>
	{
		private readonly SceneGraph m_sceneGraph;

		public ChangeObservableCollection(SceneGraph sceneGraph)
		{
			m_sceneGraph = sceneGraph;
		}

		#region Collection<T> Members

		// Describes what to do when an item is to be replaced
		//
		protected override void SetItem(int index, T item)
		{
			// Membership uses Equals, so replacing a slot with the item it already holds also
			// throws.
			if (Contains(item))
			{
				throw new InvalidOperationException("Cannot add duplicates to the collection.");
			}

			// Unsubscribe from the old item before it leaves the slot, so it cannot forward
			// changes after removal.
			var changeObservable = Items[index] as IChangeObservable;
			if (changeObservable != null)
			{
				changeObservable.Changed -= OnChangeObservableItem_Changed;
			}
			
			base.SetItem(index, item);

			changeObservable = item as IChangeObservable;

			if (changeObservable != null)
			{
				changeObservable.Changed += OnChangeObservableItem_Changed;
			}

			/// Notify parent node that change has ocured.

			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection_ItemManipulation, null, item);
			m_sceneGraph.NotifyChange(change);

		}

		// Describes what to do when an item is to be inserted
		//
		protected override void InsertItem(int index, T item)
		{
			// No duplicates are allowed, so each item has a single Changed subscription, and
			// removing it drops that subscription.
			if (Contains(item))
			{
				throw new InvalidOperationException("Cannot add duplicates to the collection.");
			}

			base.InsertItem(index, item);

			var changeObservable = item as IChangeObservable;
			if (changeObservable != null)
			{
				changeObservable.Changed += OnChangeObservableItem_Changed;
			}

			/// Notify parent node that change has ocured.

			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection_ItemManipulation, null, item);
			m_sceneGraph.NotifyChange(change);
		}

		// Describes what to do when an item is to be removed.
		//
		protected override void RemoveItem(int index)
		{

			object oldItem = null;
			// Always true for a valid index; an out-of-range index still throws on the read below.
			if (Items.Count >= index)
			{
				oldItem = Items[index];
			}

			// Unsubscribe before base removal, while the item is still reachable by index.
			var changeObservable = Items[index] as IChangeObservable;
			if (changeObservable != null)
			{
				changeObservable.Changed -= OnChangeObservableItem_Changed;
			}
			
			base.RemoveItem(index);

			/// Notify parent node that change has ocured.

			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection_ItemManipulation, oldItem, null);
			m_sceneGraph.NotifyChange(change);
		}

		protected override void ClearItems()
		{
			// The handlers are detached before clearing, because once the items are gone they can
			// no longer be reached.
			foreach (var changeObservable in Items.OfType<IChangeObservable>())
			{
				// Event unsubscribe.
				//
				changeObservable.Changed -= OnChangeObservableItem_Changed;
			}

			base.ClearItems();

			// A clear is reported as a single collection change with no items named, not as one
			// change per item.
			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection, null, null);
			m_sceneGraph.NotifyChange(change);
		}

		#endregion

		public ReadOnlyCollection<T> AsReadOnly()
		{
			// A live wrapper: later changes to this collection show through it.
			return new ReadOnlyCollection<T>(this);
		}

		/// <summary>	Event fired when observable item changed. </summary>
		/// <param name="sender">	The sender. </param>
		/// <param name="e">		The ChangedEventArgs to process (containing the change). </param>
		private void OnChangeObservableItem_Changed(object sender, ChangedEventArgs e)
		{
			var change = e.Change;
			if (change.Owner == null)
			{
				// A change with no owner is assigned this scene graph before it is forwarded; an
				// existing owner is kept.
				change.Owner = m_sceneGraph;
			}

			m_sceneGraph.NotifyChange(change);
		}
	}
}
