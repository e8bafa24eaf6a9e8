using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Common
{
  /// <summary>
  /// Provides a multiselect collection that holds objects derived from <code>AbstractChild</code>. This collection is a list with a current object and a list with selected objects (subset of the collection). 
  /// </summary>
  /// <typeparam name="TValueType">Type of the object contained in the multiselect collection. This type must inherit from AbstractChild</typeparam>
  [Serializable]
  public abstract class MultiselectCollection<TValueType> : EventedList<TValueType>
                                                             where TValueType : AbstractChild
  {

    #region private member
    private readonly AbstractChild m_owner;
    private TValueType             m_current;
    private CurrentObjectChangeHandler m_onChangeCurrentObjectDelegate;

    protected abstract void OnCurrentChange();
    protected abstract void OnSelChange();
    #endregion

    #region public properties

    /// <summary>
    /// Gets or sets the current object; setting it always runs the change hooks, even when the
    /// value is unchanged.
    /// </summary>
    public TValueType Current
    { 
      get
      {
        return this.InnerCurrent;
      }
    	set
    	{
    	  this.InnerCurrent = value;
    	}
    }
    private Boolean m_sendDataModelEvents = true;

    /// <summary>
    /// Returns -1 when there is no current object; setting an index outside the list throws from
    /// the indexer.
    /// </summary>
    public Int32 CurentIndex
    {
      get
      {
        return base.IndexOf(this.InnerCurrent);
      }
      set
      {
        this.InnerCurrent = base[value];
      }
    }

    /// <summary>
    /// Selected objects in selection order; the last entry becomes current when the current one is
    /// deselected.
    /// </summary>
    private readonly List<TValueType> m_selected = new List<TValueType>();

    /// <summary>
    /// Exposes the live list, so adding through it bypasses the selection events and the current
    /// object.
    /// </summary>
    public ICollection<TValueType> Selected
    {
      get
      {
        return m_selected;
      }
    }
    #endregion

    #region  ctor

    protected MultiselectCollection(AbstractChild owner)
    {
      if (owner == null)
      {
        throw new ArgumentNullException("owner");
      }
      m_owner = owner;
    }

    protected MultiselectCollection()
    {
      m_owner = null;
    }
    #endregion

    #region serialization

    /// <summary>
    /// Reads back the entries written by GetObjectData; the selection is stored as an ArrayList and
    /// converted back to the typed list.
    /// </summary>
    protected MultiselectCollection(
      SerializationInfo info,
      StreamingContext context)
      : base(info, context)
    {
      // Read as Object so that a null current object casts back without a type check.
      m_current = (TValueType) info.GetValue("m_current", typeof (Object));
      m_owner = (AbstractChild) info.GetValue("m_owner", typeof (AbstractChild));
      ArrayList list = (ArrayList) info.GetValue("m_selected", typeof (ArrayList));
      m_selected = new List<TValueType>();
      foreach (var obj in list)
      {
        m_selected.Add((TValueType)obj);
      }
    }

    public override void GetObjectData(
      SerializationInfo info, 
      StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("m_current", m_current);
      info.AddValue("m_owner", m_owner);
      // Copied into an ArrayList so the stored entry matches the type the deserializing
      // constructor reads.
      var list = new ArrayList(m_selected);
      info.AddValue("m_selected", list);
    }

    #endregion


    public override string ToString()
    {
      return this.GetType().FullName + "; Count: " + this.Count;
    }

    public Boolean SendDataModelEvents
    {
      get
      {
        return this.m_sendDataModelEvents;
      }
      set
      {
        this.m_sendDataModelEvents = value;
      }
    }

    protected AbstractChild InnerParent
    {
      get
      {
        return m_owner;
      }
    }

    /// <summary>
    /// The single path through which the current object changes, so subscribers, OnCurrentChange
    /// and OnSetCurrent all run from here.
    /// </summary>
    protected TValueType InnerCurrent
    {
      get
      {
        return m_current;
      }
      set
      {
        // Subscribers are told only when the reference really changes, and before the field is
        // updated, so they still see the old current object.
        if (InnerCurrent != (object)value)
        {
          this.NotifySubscribers(InnerCurrent, value);
          m_current = value;
        }

        // OnCurrentChange and OnSetCurrent run even if the same object is assigned again.
        if (this.SendDataModelEvents == true)
        {
          this.OnCurrentChange();
        }
        this.OnSetCurrent();
      }
    }

    /// <summary>
    /// Clears the field without notifying subscribers or raising OnCurrentChange.
    /// </summary>
    public void ClearCurrent()
    {
      m_current = default(TValueType);
    }

    /// <summary>
    /// Unlike ClearCurrent, this notifies subscribers and raises OnCurrentChange, but only if there
    /// was a current object.
    /// </summary>
    private void ResetCurrent()
    {
      if (m_current != null)
      {
        this.NotifySubscribers(InnerCurrent, null);
        m_current = default(TValueType);
        if (this.SendDataModelEvents == true)
        {
          this.OnCurrentChange();
        }
      }
    }

    protected virtual void OnSetCurrent()
    { }

    /// <summary>
    /// Returns true if the object is selected.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public Boolean IsSelected(Object obj)
    {
      return ((IList)m_selected).Contains(obj);
    }

    /// <summary>
    /// Returns the object at the given index is selected
    /// </summary>
    /// <param name="index"> Index of the object to check</param>
    /// <returns></returns>
    public Boolean IsSelectedAt(Int32 index)
    {
      return m_selected.Contains(this[index]);
    }

    /// <summary>
    /// Select the given object.
    /// </summary>
    /// <param name="obj">The object which should be selected (if it contains in the collection).</param>
    public void Select(TValueType obj)
    {
      if (!m_selected.Contains(obj))
      {
        m_selected.Add(obj);
        this.InnerCurrent = obj;
        if (this.SendDataModelEvents == true)
        {
          this.OnSelChange();
        }
      }
    }

    /// <summary>
    /// Select a range of objects. The objects in the parameter collection will be selected if they exist in the list.
    /// </summary>
    /// <param name="collection"></param>
    public void SelectRange(ICollection<TValueType> collection)
    {
      foreach (TValueType type in collection)
      {
        this.Select(type);
      }
    }

    /// <summary>
    /// Select all objects in the list.
    /// </summary>
    public void SelectAll()
    {
      // Compares counts only, so a selection that holds the same number of objects as the list is
      // left alone.
      if (m_selected.Count != this.Count)
      {
        m_selected.Clear();
        m_selected.AddRange(this);
        if (this.SendDataModelEvents == true)
        {
          this.OnSelChange();
        }
      }
    }

    /// <summary>
    /// Deselect the given object.
    /// </summary>
    /// <param name="obj">The object which should be deselected (if it contains in the collection).</param>
    public void Deselect(TValueType obj)
    {
      if (this.IsSelected(obj))
      {
        m_selected.Remove(obj);
        if (this.SendDataModelEvents == true)
        {
          this.OnSelChange();
        }
        // Moves current to the most recently selected object left; if nothing stays selected,
        // current is kept.
        if (InnerCurrent == (Object)obj)
        {
          Int32 count = m_selected.Count;
          if (count > 0)
          {
            this.InnerCurrent = m_selected[count - 1];
          }
        }
      }
    }

    /// <summary>
    /// Deselect all objects in the list. 
    /// </summary>
    public void DeselectAll()
    {
      if (m_selected.Count > 0)
      {
        // OnSelChange is raised before the list is cleared, so handlers still see the old
        // selection.
        if (this.SendDataModelEvents == true)
        {
          this.OnSelChange();
        }
        m_selected.Clear();
      }
    }

    /// <summary>
    ///  Deselect a range of objects in the list. The objects in the parameter collection will be deeselected if they exist in the list.
    /// </summary>
    /// <param name="collection"></param>
    public void DeselectRange(ICollection<TValueType> collection)
    {
      foreach (TValueType type in collection)
      {
        this.Deselect(type);
      }
    }

    protected override void OnClear()
    {
      base.OnClear();

      // Only an owned collection manages the parent of its items; the copy lets SetParent run
      // while the list is enumerated.
      if (InnerParent != null)
      {
        foreach (TValueType t in new Collection<TValueType>(this))
          t.SetParent(null);
      }
      // An unowned collection clears it without notification; for an owned one OnClearComplete
      // raises the events through ResetCurrent.
      if (InnerParent == null)
        m_current = default(TValueType);
      
    }

    protected override void OnClearComplete()
    {
      if (InnerParent != null)
      {
        this.ResetCurrent();
        this.DeselectAll();
      }
    }

    protected override void OnRemove(TValueType value)
    {
      if (InnerParent != null)
      {
        value.SetParent(null);
      }
    }

    protected override void OnRemoveComplete(TValueType value)
    {
      // When the current object is removed, the last remaining item becomes current, or current is
      // reset when the list is empty.
      if (InnerCurrent == (Object)value)
      {
        var index = this.Count;
        if (index > 0)
        {
          this.InnerCurrent = this[index - 1];
        }
        else
        {
          ResetCurrent();
        }
      }
      if (m_selected.Contains(value))
      {
        m_selected.Remove(value);
        if (this.SendDataModelEvents == true)
        {
          this.OnSelChange();
        }
      }
    }

    /// <summary>
    /// Moves the parent link from the replaced item to the new one before the slot changes.
    /// </summary>
    protected override void OnSet(Int32 index, TValueType oldValue, TValueType newValue)
    {
      if (InnerParent != null)
      {
        oldValue.SetParent(null);
        newValue.SetParent(InnerParent);
      }
    }

    protected override void OnSetComplete(Int32 index, TValueType oldValue, TValueType newValue)
    {
      if (InnerParent != null)
      {
        // The replacement takes over both the current position and the selection slot of the
        // replaced item.
        if (InnerCurrent == (Object)oldValue)
        {
          this.InnerCurrent = newValue;
        }
        var i = m_selected.IndexOf(oldValue);
        if (i >= 0)
        {
          m_selected[i] = newValue;
          if (this.SendDataModelEvents == true)
            this.OnSelChange();
        }
      }
    }

    protected override void OnInsert(TValueType value)
    {
      if (InnerParent != null)
      {
        value.SetParent(InnerParent);
      }
    }

    protected override void OnInsertComplete(TValueType value)
    {
      // The first item inserted into an owned, empty-current collection becomes current.
      if ((InnerParent != null) && (InnerCurrent == null))
      {
        this.InnerCurrent = value;
      }
    }

    #region CurrentObject Change
    /// <summary>
    /// Subscribe to this method if you want to be notified as soon as the current object has changed. The subscribed method is called before the changes become active.
    /// </summary>
    /// <param name="func"></param>
    public void SubscribeOnCurrentChange(CurrentObjectChangeHandler func)
    {
      if (this.OnChangeCurrentObjectDelegate != null)
      {
        if (!this.OnChangeCurrentObjectDelegate.GetInvocationList().Any(del => (Object)del == (Object)func))
        {
          this.OnChangeCurrentObjectDelegate += func;
        }
      }
      else
      {
        this.OnChangeCurrentObjectDelegate += func;
      }
    }

    /// <summary>
    /// Removes a delegate (created for current changes) that has been subscribed with the method <see cref="SubscribeOnCurrentChange"/>.
    /// </summary>
    /// <param name="func"></param>
    public void IgnoreOnCurrentChange(CurrentObjectChangeHandler func)
    {
      this.OnChangeCurrentObjectDelegate -= func;
    }

    /// <summary>
    /// Subscriptions are one-shot: the delegate is dropped after each notification, so handlers
    /// must subscribe again for the next change.
    /// </summary>
    private void NotifySubscribers(Object oldCurrent, Object newCurrent)
    {
      if (this.OnChangeCurrentObjectDelegate != null)
      {
        this.OnChangeCurrentObjectDelegate(oldCurrent, newCurrent);
      }
      this.OnChangeCurrentObjectDelegate = null;
    }

    /// <summary>
    /// Tells subscribers that the current object goes away because the parent's current object
    /// changed.
    /// </summary>
    protected void OnChangeParentCurrent()
    {
      this.NotifySubscribers(this.InnerCurrent, null);
    }

    private CurrentObjectChangeHandler OnChangeCurrentObjectDelegate
    {
      get
      {
        return this.m_onChangeCurrentObjectDelegate;
      }
      set
      {
        this.m_onChangeCurrentObjectDelegate = value;
      }
    }
    #endregion

    /// <summary>
    /// Returns the next object in the collection.
    /// </summary>
    /// <param name="obj">Type in the collection. </param>
    /// <returns>The next object. </returns>
    public AbstractChild Next(TValueType obj)
    {
      if (Count <= 1) return obj;
      var i = IndexOf(obj);
      i++;
      if (i >= Count) i -= Count;
      return this[i];
    }

    /// <summary>
    /// Returns the previous object in the collection.
    /// </summary>
    /// <param name="obj">Type in the collection.</param>
    /// <returns>The previous obj.</returns>
    public AbstractChild Prev(TValueType obj)
    {
      if (Count <= 1) return obj;
      var i = IndexOf(obj);
      i--;
      if (i < 0) i += Count;
      return this[i];
    }
  }
}
