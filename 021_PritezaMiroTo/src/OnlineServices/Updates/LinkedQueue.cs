/*
 * A first-in, first-out queue built on a LinkedList, with extra operations to push an item to the
 * front, remove an item from anywhere and find update items by their ID. Items are added at the
 * tail and taken from the head.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using System.Windows;
using System.Web;
using Priteza.Datamodel.Architect.SanitaryObjects;
using System.Linq;
using System.IO.Compression;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.DB.MaterialLibrary;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    internal class LinkedQueue<T>
    {
        public int Count
        {
            get { return _list.Count; }
        }

        public void Enqueue(T item)
        {
            this._list.AddLast(item);
        }

        /// <summary>
        /// Throws InvalidOperationException when the queue is empty, rather than returning a
        /// default value.
        /// </summary>
        public T Dequeue()
        {
            if (_list.First == null)
                throw new InvalidOperationException("...");

            T element = this._list.First.Value;

            this._list.RemoveFirst();

            return element;
        }

        /// <summary>
        /// Removes the first matching occurrence, searching from the head. An item that is not
        /// present is ignored.
        /// </summary>
        public void Remove(T item)
        {
            this._list.Remove(item);
        }

        public void AddFirst(T item)
        {
            this._list.AddFirst(item);
        }

        /// <summary>
        /// Compares each element, viewed as object, with the reference operator, so it matches only
        /// the very same instance.
        /// </summary>
        public bool Contains(Object item)
        {
            foreach (var val in this._list)
            {
                Object obj = val;
                if (obj == item)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Matches by ID rather than by instance and skips elements that are not UpdateItemInfo.
        /// GetByID below uses the same test and returns the matching queued instance, or null.
        /// </summary>
        public bool Contains(Priteza.Web.Services.Model.UpdateItemInfo item)
        {
            foreach (var val in this._list)
            {
                Object obj = val;
                Priteza.Web.Services.Model.UpdateItemInfo objItem = obj as Priteza.Web.Services.Model.UpdateItemInfo;
                if (objItem != null && objItem.ID == item.ID)
                    return true;
            }

            return false;
        }

        public Priteza.Web.Services.Model.UpdateItemInfo GetByID(Priteza.Web.Services.Model.UpdateItemInfo item)
        {
            foreach (var val in this._list)
            {
                Object obj = val;
                var objItem = obj as Priteza.Web.Services.Model.UpdateItemInfo;
                if (objItem != null && objItem.ID == item.ID)
                    return objItem;
            }

            return null;
        }

        /// <summary>
        /// Walks index elements from the head, then removes by value, which takes out the first
        /// element equal to the one at that position. An index past the end makes First() throw
        /// InvalidOperationException.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.Remove(this._list.Skip(index).First());
        }

        public void Clear()
        {
            this._list.Clear();
        }


        private LinkedList<T> _list = new LinkedList<T>();
    }
}
