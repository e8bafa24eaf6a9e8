using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Details.Common
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A collection-like class, that raises events when
    /// specific operations on it occur.
    /// </summary>
    /// <typeparam name="T">Type of elements.</typeparam>
    [Serializable]
    public class EventedList<T> : CollectionBaseEx<T>
        where T : class
    {
        #region event handlers

        /// <summary>
        /// These events are internal, so only code in this assembly can subscribe. Every raise
        /// checks for null first, so having no subscribers is allowed.
        /// </summary>
        internal delegate void ClearedHandler();
        internal event ClearedHandler Cleared;

        internal delegate void ElementChangedHandler(T element);
        internal event ElementChangedHandler Added;
        internal event ElementChangedHandler Removed;

        internal delegate void ElementSetHandler(int index, T oldValue, T newValue);
        internal event ElementSetHandler SetByIndex;

        internal delegate void ExchangeElementSetHandler(int index, T newValue);
        internal event ExchangeElementSetHandler ExchangeElement;

        internal delegate void CollectionChangeHandler();
        internal event CollectionChangeHandler CollectionChanged;
        #endregion

        #region	Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EventedList&lt;T&gt;"/> class.
        /// </summary>
        public EventedList()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="EventedList&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected EventedList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region	public properties methods Add, AddRange, Remove, RemoveAt, Insert, Clear, this

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <value></value>
        public T this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                T old_value = base[index];
                T new_value = value;

                // OnSet sees the old element still in place. OnSetComplete runs after the store,
                // and only then are the events raised.
                OnSet(index,
                             old_value,
                             new_value);

                base[index] = value;

                OnSetComplete(index,
                                       old_value,
                                       new_value);

                RaiseSetByIndex(index, old_value, new_value);
                RaiseCollectionChanged();
            }
        }

        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public void Add(T value)
        {
            OnInsert(value);

            // If the base Add throws, OnInsert has already run but OnInsertComplete and the events
            // have not.
            base.Add(value);

            OnInsertComplete(value);

            RaiseAdded(value);
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Adds the specified value silently.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public void AddSilent(T value)
        {
            // This bypasses the OnInsert and OnInsertComplete hooks, but subscribers are still
            // notified through Added and CollectionChanged.
            base.Add(value);
            RaiseAdded(value);
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Adds the range of elements to this list.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public void AddRange(IEnumerable<T> list)
        {
            foreach (T elem in list)
            {
                // Added fires once per element and CollectionChanged fires once at the end.
                OnInsert(elem);
                base.Add(elem);
                OnInsertComplete(elem);
                RaiseAdded(elem);
            }
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        /// <returns></returns>
        public void Clear()
        {
            OnClear();

            base.Clear();

            OnClearComplete();

            RaiseClear();
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        /// <returns></returns>
        public void ClearSilent()
        {
            // Like AddSilent, this skips the OnClear hooks but still raises Cleared and
            // CollectionChanged.
            base.Clear();

            RaiseClear();
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public void Insert(int index, T value)
        {
            OnInsert(value);

            base.Insert(index, value);

            OnInsertComplete(value);

            RaiseAdded(value);
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Exchanges the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public void Exchange(int index, T value)
        {
            OnInsert(value);

            // The value is inserted at index, and the element that was there shifts up rather than
            // being replaced. Subscribers receive ExchangeElement instead of Added.
            base.Insert(index, value);

            OnInsertComplete(value);

            RaiseExchange(index, value);
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Removes at.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public void RemoveAt(int index)
        {
            // The element is looked up and then removed by value, so a duplicate that appears
            // earlier in the list is the one removed.
            T value = this[index];
            OnRemove(value);
            base.Remove(value);
            OnRemoveComplete(value);

            // Removed and CollectionChanged are raised once for a RemoveAt call.
            RaiseRemoved(value);
            RaiseCollectionChanged();
        }

        /// <summary>
        /// Remove.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public void Remove(T value)
        {
            OnRemove(value);

            // The hooks and events run even if the value was not present and nothing was removed.
            base.Remove(value);

            OnRemoveComplete(value);

            RaiseRemoved(value);
            RaiseCollectionChanged();
        }
        #endregion

        #region private methods

        private void RaiseCollectionChanged()
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged();
            }
        }

        private void RaiseAdded(T value)
        {
            if (this.Added != null)
            {
                this.Added(value);
            }
        }

        private void RaiseRemoved(T value)
        {
            if (this.Removed != null)
            {
                this.Removed(value);
            }
        }

        private void RaiseClear()
        {
            if (this.Cleared != null)
            {
                this.Cleared();
            }
        }

        private void RaiseSetByIndex(int index,
                                               T oldValue, T newValue)
        {
            if (this.SetByIndex != null)
            {
                this.SetByIndex(index, oldValue, newValue);
            }
        }

        private void RaiseExchange(int index, T newValue)
        {

            if (this.ExchangeElement != null)
            {
                this.ExchangeElement(index, newValue);
            }
        }

        #endregion

        #region functions to override

        /// <summary>
        /// Called when [reset elements]. Inherit this function to do additional work before resetting.
        /// </summary>
        protected virtual void OnClear()
        {
            // do nothing in base function
        }
        /// <summary>
        /// Called when [reset elements complete]. Inherit this function to do additional work after resetting.
        /// </summary>
        protected virtual void OnClearComplete()
        {
            // do nothing in base function
        }
        /// <summary>
        /// Called when [insert element]. Inherit this function to do additional work before insertion.
        /// </summary>
        /// <param name="value">The value.</param>
        protected virtual void OnInsert(T value)
        {
            // do nothing in base function
        }
        /// <summary>
        /// Called when [insert element complete]. Inherit this function to do additional work after insertion.
        /// </summary>
        /// <param name="value">The value.</param>
        protected virtual void OnInsertComplete(T value)
        {
            // do nothing in base function
        }

        /// <summary>
        /// Called when [remove element]. Inherit this function to do additional work before removal.
        /// </summary>
        /// <param name="value">The value.</param>
        protected virtual void OnRemove(T value)
        {
            // do nothing in base function
        }
        /// <summary>
        /// Called when [remove element complete]. Inherit this function to do additional work after removal.
        /// </summary>
        /// <param name="value">The value.</param>
        protected virtual void OnRemoveComplete(T value)
        {
            // do nothing in base function
        }
        /// <summary>
        /// Called when [set element]. Inherit this function to do additional work before setting the value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSet(int index, T oldValue, T newValue)
        {
            // do nothing in base function
        }
        /// <summary>
        /// Called when [set element complete]. Inherit this function to do additional work after setting the value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSetComplete(int index, T oldValue, T newValue)
        {
            // do nothing in base function
        }
        #endregion

    }
}
