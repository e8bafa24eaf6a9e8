using System;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Collection of AdvancedTabPageEx pages.
    /// </summary>
    public class AdvancedTabPageExCollection : System.Collections.CollectionBase
    {

        public AdvancedTabPageExCollection() : base()
        {
        }

        /// <summary>
        /// Delegate to create event for setting when the collection is changed
        /// </summary>
        public delegate void AddPageHandler();

        public AdvancedTabPageEx this[int index]
        {
            get
            {
                // Returns null, rather than throwing, when the stored item is not an
                // AdvancedTabPageEx.
                return this.InnerList[index] as AdvancedTabPageEx;
            }
            set
            {
                // Replacing a page by index raises no event, so the owning control is not rebuilt.
                this.InnerList[index] = value;
            }
        }

        public int Add(AdvancedTabPageEx resource)
        {
            int listSize = InnerList.Add(resource);
            //Notify listeners that a page was added
            if(OnAddTabPageEvent != null) OnAddTabPageEvent();

            return listSize;
        } 

        /// <summary>
        /// Event to hook to for listening when items are added to this class
        /// </summary>
        public event AddPageHandler OnAddTabPageEvent;

        public void AddRange(AdvancedTabPageEx[] value)
        {
            InnerList.AddRange(value);
            if(OnAddTabPageEvent != null) OnAddTabPageEvent();
        }
		
        /// <summary>
        /// Like the array version, this overload raises the add event, so the owner's buttons are
        /// rebuilt.
        /// </summary>
        public void AddRange(AdvancedTabPageExCollection value)
        {
            InnerList.AddRange(value);
            if(OnAddTabPageEvent != null) OnAddTabPageEvent();
        }
			
        public bool Contains(AdvancedTabPageEx value)
        {
            return InnerList.Contains(value);
        }
			
        public int IndexOf(AdvancedTabPageEx value)
        {
            return InnerList.IndexOf(value);
        }
			
        /// <summary>
        /// Removing raises no event. Button Tags are then stale page indices until the
        /// next Add.
        /// </summary>
        public void Insert(int index, AdvancedTabPageEx value)
        {
            InnerList.Insert(index, value);
            if(OnAddTabPageEvent != null) OnAddTabPageEvent();
        }
			
        public void Remove(AdvancedTabPageEx value)
        {
            InnerList.Remove(value);
        }
    }
}
