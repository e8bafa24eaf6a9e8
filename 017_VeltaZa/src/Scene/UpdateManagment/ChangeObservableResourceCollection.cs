namespace VeltaZa.Scene.UpdateManagment
{
	using System;
	using System.Collections.ObjectModel;
	using Core.Components;

	/// <summary>
	/// Tracks resource collections.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class ChangeObservableResourceCollection<T> : ResourceCollection<T> where T : IResource
	{
		private readonly SceneGraph m_sceneGraph;

		public ChangeObservableResourceCollection(SceneGraph sceneGraph)
		{
			m_sceneGraph = sceneGraph;
		}

		#region Collection<T> Members

		// Describes what to do when an item is to be replaced
		//
		protected override void SetItem(int index, T item)
		{
			// Unlike the item collection, no Changed events are hooked here; only membership
			// changes are reported.
			if (Contains(item))
			{
				throw new InvalidOperationException("Cannot add duplicates to the collection.");
			}
			base.SetItem(index, item);

			/// Notify parent node that change has ocured.

			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection_ItemManipulation, null, item);
			m_sceneGraph.NotifyChange(change);

		}

		// Describes what to do when an item is to be inserted
		//
		protected override void InsertItem(int index, T item)
		{
			if (Contains(item))
			{
				throw new InvalidOperationException("Cannot add duplicates to the collection.");
			}

			base.InsertItem(index, item);

			/// Notify parent node that change has ocured.

			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection_ItemManipulation, null, item);
			m_sceneGraph.NotifyChange(change);
		}

		// Describes what to do when an item is to be removed.
		//
		protected override void RemoveItem(int index)
		{
			object oldItem = null;
			// Always true for a valid index; an out-of-range index throws on the read.
			if (Items.Count >= index)
			{
				oldItem = Items[index];
			}

			base.RemoveItem(index);

			/// Notify parent node that change has ocured.

			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection_ItemManipulation, oldItem, null);
			m_sceneGraph.NotifyChange(change);
		}

		protected override void ClearItems()
		{
			base.ClearItems();

			// A clear is reported once, with neither old nor new item.
			Change change = new Change(m_sceneGraph, this, ChangeKind.ChangeObservableCollection, null, null);
			m_sceneGraph.NotifyChange(change);
		}

		#endregion

		public ReadOnlyCollection<T> AsReadOnly()
		{
			// A live wrapper over this collection, not a snapshot.
			return new ReadOnlyCollection<T>(this);
		}

	}
}
