/*
 * Holds ImageListViewItem objects in a CollectionBase list and exposes typed indexing, adding,
 * searching and enumeration. Add, Insert, Remove, Contains and the indexer go through List, so
 * CollectionBase's validation hooks run; AddRange, IndexOf and CopyTo go straight to InnerList,
 * which skips those hooks.
 */
using System;
using System.Collections	;
using System.Collections.Generic;

namespace Priteza.Framework.Skin.Controls
{
public class ImageListViewItemCollection : CollectionBase,IEnumerable<ImageListViewItem>
{
    public ImageListViewItemCollection() :base()
	{
	}

    public virtual ImageListViewItem this[int index]
    {
        // The cast throws InvalidCastException if the slot holds an object of another type.
        get { return (ImageListViewItem) List[index]; }
        set { List[index] = value; }
    }

	public virtual int Add(ImageListViewItem value)
	{
		return List.Add(value);
	}

    public void AddRange(ImageListViewItem[] value)
	{
		this.InnerList.AddRange(value);
    }

    public void AddRange(ImageListViewItemCollection value)
	{
        this.InnerList.AddRange(value);
    }


	public int IndexOf(ImageListViewItem value) 
	{
		return this.InnerList.IndexOf(value);
    }

	public virtual bool Contains(ImageListViewItem item) 
	{
		// If value is not of type ImageListViewItem, this will return false.
        return (List.Contains(item));
	}

	public virtual void Insert(int index, ImageListViewItem value) 
	{
		List.Insert(index, value);
	}


    public virtual void Remove(ImageListViewItem obj)
	{
        List.Remove(obj);
    }

    public void CopyTo(System.Array array, int index)
    {
        this.InnerList.CopyTo(array, index);
    }

    /// 	<summary>
    /// 		Required method for Enumerator support
    /// 	</summary>
    public new IEnumerator<ImageListViewItem> GetEnumerator()
    {
        foreach (var item in InnerList)
        {
            yield return (ImageListViewItem)item;
        }
    }

}
}
