/*
 * Holds an ordered, serializable list of Tile objects and adds tile-specific lookups, filters,
 * sorts and reordering on top of List<Tile>. Adding, removing and clearing through this class
 * raise ElementAdded, ElementRemoved or Cleared. Calls that go straight to inherited List<Tile>
 * members such as Insert, RemoveAt, Reverse and Sort raise nothing. Lookups match tiles in three
 * different ways: by TileID alone, by TileID plus ImageFileName, or by Tile.Equals. Filters return
 * a new TileCollection, or this same instance when the filter value is empty. TileCollectionEx
 * adds TileEx overloads that match by TileID and Choice, and TileAddress is a separate immutable
 * value of four integers.
 */
namespace Priteza.Datamodel.Tiles
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Immutable value of four integers that can be set only through the constructor; the default
	/// value has all four at zero.
	/// </summary>
	public struct TileAddress
	{
		private int m_address1;
		private int m_address2;
		private int m_address3;
		private int m_address4;

		public TileAddress(int address1, int address2, int address3, int address4)
		{
			m_address1 = address1;
			m_address2 = address2;
			m_address3 = address3;
			m_address4 = address4;
		}

		public int Address1
		{
			get { return m_address1; }
		}
		public int Address2
		{
			get { return m_address2; }
		}
		public int Address3
		{
			get { return m_address3; }
		}
		public int Address4
		{
			get { return m_address4; }
		}

	}

	#region TileCollection

	/// <summary>
	/// Summary description for TileCollection.
	/// </summary>
	[Serializable]
	public class TileCollection : List<Tile>, ISerializable
	{
		#region constructors
		public TileCollection()
		{
		}
		#endregion

		#region indexers
		/// <summary>
		/// Hides the List&lt;Tile&gt; indexer but reads and writes the same slot, so setting an
		/// item raises no event.
		/// </summary>
		public virtual Tile this[int index]
		{
			get
			{
				return (Tile)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// Appends first and then raises ElementAdded, so handlers already see the new tile counted
		/// in Count.
		/// </summary>
		public virtual void Add(Tile tile)
		{
			base.Add(tile);
			InvokeAddedEvent();
		}
		/// <summary>
		/// Raises ElementAdded once per call, not once per tile, and raises it even when the range
		/// is empty.
		/// </summary>
		public virtual void AddRange(IEnumerable<Tile> range )
		{
			base.AddRange( range );
			InvokeAddedEvent();
		}

		/// <summary>
		/// Raises ElementRemoved whether or not the tile was found, because the bool returned by
		/// List.Remove is ignored.
		/// </summary>
		public virtual void Remove(Tile tile)
		{
			base.Remove( tile );
			InvokeElementRemoved();
		}

		/// <summary>
		/// Searches with Tile.Equals rather than by TileID, so what counts as a match can differ
		/// from Contains and AddUnique; returns -1 when nothing matches.
		/// </summary>
		public virtual int IndexOf(Tile tile)
		{
			for (int i = 0; i < this.Count; i++)
			{
				Tile t = this[i];
				if (t.Equals(tile) == true)
					return i;
			}
			return -1;
		}
		/// <summary>
		/// If not added return -1 else return added index.
		/// </summary>
		/// <param name="tile"></param>
		/// <returns></returns>
		public virtual int AddUnique(Tile tile)
		{
			foreach (Tile t in this)
				if (t.TileID == tile.TileID)
					return -1;

			Add(tile);
			return (this.Count - 1);
		}
		/// <summary>
		/// Uses Contains, which needs both TileID and ImageFileName to match, so a tile that shares
		/// an ID but not an image is added here even though AddUnique would refuse it. Tiles added
		/// earlier in the loop are checked too, so repeats inside value are added only once.
		/// </summary>
		public virtual void AddRangeUnique(TileCollection value)
		{
			foreach (Tile t in value)
				if (Contains(t) == false)
					Add(t);
		}

		#region weird

		/// <summary>
		/// Two tiles count as the same only when both TileID and ImageFileName are equal; the
		/// strings are compared by value.
		/// </summary>
		public virtual bool Contains(Tile value)
		{
			foreach (Tile t in this)
			{
				if (t.TileID == value.TileID && t.ImageFileName == value.ImageFileName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Raises Cleared, a parameterless Action, rather than an EventHandler like the other two
		/// events.
		/// </summary>
		public virtual void Clear()
		{
			base.Clear();
			InvokeCleared();
		}
		#endregion

		public event EventHandler ElementAdded;
		void InvokeAddedEvent()
		{
			if (ElementAdded != null)
				ElementAdded(this, EventArgs.Empty);
		}

		public event EventHandler ElementRemoved;
		void InvokeElementRemoved()
		{
			if (ElementRemoved != null)
				ElementRemoved(this, EventArgs.Empty);
		}

		public event Action Cleared;
		public void InvokeCleared()
		{
			// Copies the handler to a local first, so it cannot become null between the check and
			// the call.
			Action evt = Cleared;
			if (evt != null)
				evt();
		}


		/// <summary>
		/// Resolves the ID to a tile with GetByID, then finds that tile's position through the
		/// Equals search in IndexOf.
		/// </summary>
		public virtual int IndexOf(uint tileID)
		{
			return IndexOf(GetByID(tileID));
		}
		#endregion

		#region new methods

		/// <summary>
		/// Swaps two positions using inserts and removals, and returns silently when the indexes
		/// are equal or out of range. Trace for [A,B,C,D,E] with indexes 1 and 3: inserting D at 1
		/// gives [A,D,B,C,D,E]; removing at 4 gives [A,D,B,C,E]; inserting B (now at 2) at 4 gives
		/// [A,D,B,C,B,E]; removing at 2 gives [A,D,C,B,E]. No events are raised.
		/// </summary>
		public void SwapValues(int index1, int index2)
		{
			//Cannot swap itself and check for values out of range
			if (index1 == index2 || index1 >= this.Count || index2 >= this.Count || index1 < 0 || index2 < 0)
				return;

			//Take correspondence between indexes
			if (index1 > index2)
			{
				// The steps below need index1 to be the lower index, because inserting at index1
				// shifts the item at index2 to index2 + 1.
				int index3 = index1;
				index1 = index2;
				index2 = index3;
			}

			//Value keeping
			Insert(index1, this[index2]);
			RemoveAt(index2 + 1);
			Insert(index2 + 1, this[index1 + 1]);
			RemoveAt(index1 + 1);
		}

		/// <summary>
		/// Returns the tile based on its identifier, if nothing is found then null is
		/// returned.
		/// </summary>
		/// <param name="value">ID to look for</param>
		/// <returns>Tile or null if nothing was found</returns>
		public Tile GetByID(uint value)
		{
			foreach (Tile tile in this)
			{
				// Null entries are skipped here, which GetByID(Tile) does not do.
				if (tile != null)
				{
					if (tile.TileID == (uint)value)
					{
						return tile;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Matches by TileID only and returns the stored instance, which may be a different object
		/// from value.
		/// </summary>
		public Tile GetByID(Tile value)
		{
			foreach (Tile tile in this)
			{
				if (tile.TileID == value.TileID)
					return tile;
			}
			return null;
		}
		#endregion

		#region sort

		/// <summary>
		/// Every sort method reorders in place through List&lt;Tile&gt;.Sort, which is not stable,
		/// so tiles that compare equal may change their relative order.
		/// </summary>
		public void SortByOrderNumber()
		{
			Sort(new TilesByOrderNumberComparer());
		}

		public void SortBySeriesAndOrderNumber()
		{
			Sort(new TilesBySeriesAndOrderNumberComparer());
		}

		public void SortByType()
		{
			Sort(new TilesByTypeComparer());
		}

		public void SortByColorName()
		{
			Sort(new TilesByColorNameComparer());
		}

		public void SortByFormat()
		{
			Sort(new TilesByFormatComparer());
		}

		public void SortByWidth()
		{
			Sort(new TilesByWidthComparer());
		}

		public void SortByHeight()
		{
			Sort(new SortTilesByHeight());
		}

		public void SortByThickness()
		{
			Sort(new TilesByThicknessComparer());
		}

		public void SortByDestination()
		{
			Sort(new TilesByDestinationComparer());
		}

		public void SortByMaterial()
		{
			Sort(new TilesByMaterialComparer());
		}

		public void SortByUsageArea()
		{
			Sort(new TilesByUsageAreaComparer());
		}

		public void SortByPriceUnit()
		{
			Sort(new TilesByPriceUnitComparer());
		}

		public void SortByPrice()
		{
			Sort(new TilesByPriceComparer());
		}

		public void SortByDescription()
		{
			Sort(new TilesByDescriptionComparer());
		}

		public void SortByEANCode()
		{
			Sort(new TilesByEANCodeComparer());
		}

		private class TilesByOrderNumberComparer : IComparer<Tile>
		{
			public int Compare(Tile x, Tile y)
			{
				return String.Compare(x.OrderNumber, y.OrderNumber);
			}
		}
		/// <summary>
		/// Orders by series name first, then by OrderNumber within the same series name.
		/// </summary>
		private class TilesBySeriesAndOrderNumberComparer : IComparer<Tile>
		{
			public int Compare(Tile x, Tile y)
			{
				if (String.Compare(x.Series.Name, y.Series.Name)==0)
					return String.Compare(x.OrderNumber, y.OrderNumber);
				return String.Compare(x.Series.Name, y.Series.Name);
			}
		}
		private class TilesByDescriptionComparer : IComparer<Tile>
		{
			public int Compare(Tile x, Tile y)
			{
				return String.Compare(x.Description, y.Description);
			}
		}
		private class TilesByEANCodeComparer : IComparer<Tile>
		{
			public int Compare(Tile x, Tile y)
			{
				return String.Compare(x.EANCode, y.EANCode);
			}
		}
		/// <summary>
		/// Tiles without a TileType sort after all tiles that have one, and two missing types
		/// compare equal.
		/// </summary>
		private class TilesByTypeComparer : IComparer<Tile>
		{
			public int Compare(Tile x, Tile y)
			{
				if (x.TileType == null && y.TileType == null)
					return 0;

				if (x.TileType == null)
					return 1;

				if (y.TileType == null)
					return -1;

				return String.Compare(x.TileType.Name, y.TileType.Name);
			}
		}

		/// <summary>
		/// Uses the same nulls-last rule on the color name; the price unit, usage area, destination
		/// and material comparers follow it too.
		/// </summary>
		private class TilesByColorNameComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
				if (t1.TileColor == null && t2.TileColor == null)
				return 0;

				if (t1.TileColor == null)
					return 1;

				if (t2.TileColor == null)
					return -1;

				return String.Compare(t1.TileColor.Name, t2.TileColor.Name);
			}
		}

		private class TilesByPriceUnitComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{

				if (t1.PriceUnit == null && t2.PriceUnit == null)
					return 0;

				if (t1.PriceUnit == null)
					return 1;

				if (t2.PriceUnit == null)
					return -1;

				return String.Compare(t1.PriceUnit.Name, t2.PriceUnit.Name);
			}
		}

		private class TilesByPriceComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
                if (t1.Price == t2.Price)
					return 0;

                if (t1.Price > t2.Price)
					return 1;

				return -1;
			}
		}

		private class TilesByWidthComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
                if (t1.Width == t2.Width)
					return 0;

                if (t1.Width> t2.Width)
					return 1;

				return -1;
			}
		}
		private class SortTilesByHeight : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
                if (t1.Height == t2.Height)
					return 0;

                if (t1.Height > t2.Height)
					return 1;

				return -1;
			}
		}

		private class TilesByThicknessComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{

                if (t1.Thickness == t2.Thickness)
					return 0;

                if (t1.Thickness > t2.Thickness)
					return 1;

				return -1;
			}
		}

		private class TilesByUsageAreaComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
				if (t1.UsageArea == null && t2.UsageArea == null)
					return 0;

				if (t1.UsageArea == null)
					return 1;

				if (t2.UsageArea == null)
					return -1;

				return String.Compare(t1.UsageArea.Name, t2.UsageArea.Name);
			}
		}

		/// <summary>
		/// Orders by Width, then by Height, so 30x60 comes before 30x90, and both come before
		/// 45x45.
		/// </summary>
		private class TilesByFormatComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
                if (t1.Width < t2.Width)
					return -1;

                if (t1.Width > t2.Width)
					return 1;

                if (t1.Height < t2.Height)
					return -1;

                if (t1.Height > t2.Height)
					return 1;

				return 0;
			}
		}

		private class TilesByDestinationComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
				if (t1.Destination == null && t2.Destination == null)
					return 0;

				if (t1.Destination == null)
					return 1;

				if (t2.Destination == null)
					return -1;

				return String.Compare(t1.Destination.Name, t2.Destination.Name);
			}
		}

		private class TilesByMaterialComparer : IComparer<Tile>
		{
			public int Compare(Tile t1, Tile t2)
			{
				if (t1.Material == null && t2.Material == null)
					return 0;

				if (t1.Material == null)
					return 1;

				if (t2.Material == null)
					return -1;

				return String.Compare(t1.Material.Name, t2.Material.Name);
			}
		}

		#endregion

		#region subsets for filtering
		/// <summary>
		/// A null filter returns this very instance, not a copy, so changing that result changes
		/// the collection itself. Format is matched with ==, as TileColor and Series are, while
		/// most other filters compare IDs.
		/// </summary>
		public TileCollection GetSubset(Format format)
		{
			if (format == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				if (tile.Format == format)
				   subset.Add(tile);
			}

			return subset;
		}

		public TileCollection GetSubset(UsageArea usageArea)
		{
			if (usageArea == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				// Like the other filters, this skips tiles that have no UsageArea.
				if (tile.UsageArea != null && tile.UsageArea.UsageAreaID == usageArea.UsageAreaID)
					subset.Add(tile);
			}

			return subset;
		}

		public TileCollection GetSubset(Destination destination)
		{
			if (destination == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				if (tile.Destination != null && tile.Destination.DestinationID == destination.DestinationID)
					subset.Add(tile);
			}

			return subset;
		}


		public TileCollection GetSubset(TileStyle style)
		{
			if (style == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				if (tile.TileStyle != null && tile.TileStyle.StyleID == style.StyleID)
					subset.Add(tile);
			}

			return subset;
		}
		/// <summary>
		/// Has no empty-filter shortcut. A tile matches when its destination equals the requested
		/// one, when it is All, or when one side is WallFloor and the other is Wall or Floor. A
		/// request for Wall keeps tiles marked Wall, All and WallFloor but not Floor; a request for
		/// All keeps only tiles marked All.
		/// </summary>
		public TileCollection GetSubset(Destinations destination)
		{
			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				Destinations tileDestination = tile.GetDestination();
				bool match = false;
				if (tileDestination == destination)
					match = true;
				if (tileDestination == Destinations.All)
					match = true;
				if (tileDestination == Destinations.WallFloor)
				{
					if (destination == Destinations.Wall || destination == Destinations.Floor)
						match = true;
				}

				if (destination == Destinations.WallFloor)
				{
					if (tileDestination == Destinations.Wall || tileDestination == Destinations.Floor)
						match = true;
				}
				if (match == true)
					subset.Add(tile);
			}
			return subset;
		}

		public TileCollection GetSubset(Material material)
		{
			if (material == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
                if (tile.Material != null && tile.Material.MaterialID == material.MaterialID)
					subset.Add(tile);
			}

			return subset;
		}
		public TileCollection GetSubset(TileColor tileColor)
		{
			if (tileColor == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				if (tile.TileColor == tileColor)
					subset.Add(tile);
			}

			return subset;
		}


		public TileCollection GetSubset(TileType tileType)
		{
			if (tileType == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				// Tiles that have no TileType are skipped.
				if (tile.TileType != null && tile.TileType.TyleTypeID == tileType.TyleTypeID)
					subset.Add(tile);
			}

			return subset;
		}

		/// <summary>
		/// Matches on the value from GetTileType, and no value disables the filter, so every call
		/// builds a new collection.
		/// </summary>
		public TileCollection GetSubset(TileTypes tileType)
		{
			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				if (tile.GetTileType() == tileType)
					subset.Add(tile);
			}
			return subset;
		}

		/// <summary>
		/// None means no filter and returns this instance.
		/// </summary>
		public TileCollection GetSubset(Tile.MaterialTemplateTypes surface)
		{
			if (surface == Tile.MaterialTemplateTypes.None)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
					if (tile.MaterialTemplateType == surface)
					subset.Add(tile);
			}

			return subset;
		}
		public TileCollection GetSubset(Brand brand)
		{
			if (brand == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
                if (tile.Brand != null && tile.Brand.BrandID == brand.BrandID)
					subset.Add(tile);
			}

			return subset;
		}
		public TileCollection GetSubset(Series series)
		{
			if (series == null)
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				if (tile.Series == series)
					subset.Add(tile);
			}

			return subset;
		}
		/// <summary>
		/// Subset based on seriesGroup
		/// </summary>
		/// <param name="seriesGroup">Null=All or a specific seriesGroup</param>
		/// <returns></returns>
		public TileCollection GetSubset(SeriesGroup seriesGroup)
		{
			if (seriesGroup == null)	// null is all
				return this;

			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
			{
				// Tiles whose Series or SeriesGroup is missing never match.
				if (tile.Series != null && tile.Series.SeriesGroup != null && tile.Series.SeriesGroup.SeriesGroupID == seriesGroup.SeriesGroupID)
					subset.Add(tile);
			}

			return subset;
		}
		/// <summary>
		/// False means no filter and returns this instance; true keeps only tiles whose Actual flag
		/// is set.
		/// </summary>
		public TileCollection GetSubset(bool actualOnly)
		{
			if (actualOnly == true)
			{
				TileCollection subset = new TileCollection();
				foreach (Tile tile in this)
					if (tile.Actual == true)
						subset.Add(tile);
				return subset;
			}
			else
				return this;
		}

		/// <summary>
		/// Returns a subset of the tiles that are newer than the args date.
		/// </summary>
		/// <param name="newAfter"></param>
		/// <returns></returns>
		public TileCollection GetSubset(DateTime newAfter)
		{
			// Dates more than twenty years before today, such as DateTime.MinValue, disable the
			// filter. Otherwise the bound is inclusive, so a tile updated exactly at newAfter is
			// kept.
			if(newAfter < DateTime.Today.AddYears(-20))
				return this;

			TileCollection subset = new TileCollection();
			foreach(Tile tile in this)
			{
				if(tile.Updated >= newAfter)
					subset.Add(tile);
			}
			return subset;
		}

		/// <summary>
		/// Keeps tiles whose TileType ID appears in types, and drops tiles that have no type.
		/// </summary>
		public TileCollection GetSubset(TileTypeCollection types)
		{
			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
               if (tile.TileType != null && types.ContainsID(tile.TileType.TyleTypeID))
				  subset.Add(tile);

			return subset;
		}

		/// <summary>
		/// Builds an intersection using tiles.Contains, so TileID and ImageFileName must both
		/// match; the result keeps the order of this collection.
		/// </summary>
		public TileCollection GetSubset(TileCollection tiles)
		{
			TileCollection subset = new TileCollection();
			foreach (Tile tile in this)
				if (tiles.Contains(tile))
					subset.Add(tile);

			return subset;
		}
		#endregion

		#region Order Related


		/// <summary>
		/// Swaps the tile with its predecessor by reversing a two-item range: at index 3,
		/// Reverse(2, 2) exchanges items 2 and 3. Returns false for the first tile.
		/// </summary>
		public bool MoveUp(Tile value)
		{
			if (!Contains(value))
				return false;

			int index = IndexOf(value);
			if (index <= 0)
				return false;

			Reverse(index - 1, 2);
			return true;
		}
		/// <summary>
		/// Swaps the tile with its successor the same way, and returns false for the last tile.
		/// </summary>
		public bool MoveDown(Tile value)
		{
			if (!Contains(value))
				return false;

			int index = IndexOf(value);
			if (index + 1 == this.Count)	//Last one
				return false;

			Reverse(index, 2);
			return true;
		}
		public bool MoveToTop(Tile value)
		{
			if (!Contains(value))
				return false;

			if (IndexOf(value) <= 0)	//Not found or already first
				return false;

			// Remove raises ElementRemoved, but the inherited Insert that follows raises no
			// ElementAdded.
			Remove(value);
			Insert(0, value);
			return true;
		}
		public bool MoveToBottom(Tile value)
		{
			if (!Contains(value))
				return false;

			int index = IndexOf(value);
			if (index < 0 || index + 1 == this.Count)	//Not found or already last
				return false;

			// Together these raise ElementRemoved and then ElementAdded.
			Remove(value);
			Add(value);
			return true;
		}

		#endregion

		#region serialization

		/// <summary>
		/// Reads the count under key c and each tile under its index written as text. A
		/// SerializationException stops reading and keeps the tiles read so far, so a missing count
		/// leaves the list empty.
		/// </summary>
		protected TileCollection(SerializationInfo info, StreamingContext context)
		{
			try
			{
				int count = info.GetInt32("c");
				for ( int i = 0; i < count; ++i )
				{
					Add( (Tile) info.GetValue( i + "", typeof(Tile) ) );
				}
			}
			catch ( SerializationException ) {}
		}

		/// <summary>
		/// Writes only the count and the items, so event subscribers are never serialized.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			int count = Count;
			info.AddValue( "c", count );
			for ( int i = 0; i < count; ++i )
			{
				info.AddValue( i + "", this[i] );
			}
		}

		#endregion
	}
	#endregion

	/// <summary>
	/// Summary description for TileCollectionEx.
	/// </summary>
	[Serializable]
	public class TileCollectionEx : TileCollection
	{
		#region constructors
		public TileCollectionEx()
		{
		}
		#endregion

		#region methods

		/// <summary>
		/// Returns the new tile's index, Count - 1, and raises ElementAdded through the base Add.
		/// </summary>
		public int Add(TileEx resource)
		{
			base.Add (resource);
			return (this.Count - 1);
		}

		/// <summary>
		/// Both AddRange overloads pass through TileCollection.AddRange, so ElementAdded is raised
		/// once per call.
		/// </summary>
		public void AddRange(TileEx[] value)
		{
			base.AddRange (value);
		}

		public void AddRange(TileCollectionEx value)
		{
			base.AddRange (value);
		}

		/// <summary>
		/// Matches by TileID and Choice, so the same tile with a different Choice counts as absent.
		/// The foreach casts each element to TileEx, so every element must be one.
		/// </summary>
		public bool Contains(TileEx value)
		{
			foreach (TileEx t in this)
			{
                if (t.TileID == value.TileID && t.Choice == value.Choice)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Matches by TileID alone, ignoring Choice.
		/// </summary>
		public bool Contains(uint tileID)
		{
			foreach (TileEx t in this)
			{
				if (t.TileID == tileID )
					return true;
			}
			return false;
		}
		public TileEx GetByID(TileEx value)
		{
			foreach (TileEx t in this)
			{
                if (t.TileID == value.TileID )
					return t;
			}
			return null;
		}


		#endregion

		#region serialization

		/// <summary>
		/// Delegates entirely to the base constructor, which reads the count and the items.
		/// </summary>
		protected TileCollectionEx(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}

		#endregion
	}
}
