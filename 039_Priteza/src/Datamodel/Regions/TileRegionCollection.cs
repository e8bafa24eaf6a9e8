/*
 * Keeps a list of tile regions in step with their owner link: Add and AddRange point each region
 * at the owning TiledRegion, Remove and Clear set that link back to null, and replacing an item by
 * index is refused.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// Represents a collection of occasional tile regions
	/// </summary>
	public class TileRegionCollection : List<TileRegion>
	{
		private TiledRegion m_tiledRegion;

		internal TileRegionCollection(TiledRegion container)
		{
			m_tiledRegion = container;
		}

		public new TileRegion this[int index]
		{
			get { return base[index]; }
			// Refused because a replacement set by index would skip the owner assignment that Add
			// performs.
			set { throw new NotSupportedException(); }
		}

		public new int Add(TileRegion region)
		{
			region.TiledRegion = this.m_tiledRegion;
			base.Add(region);
			return this.Count - 1;
		}

		public new void AddRange(IEnumerable<TileRegion> tileRegions)
		{
			// The input is copied first, so it is enumerated only once, both for setting owners
			// and for adding.
			var regions = new List<TileRegion>(tileRegions);
			foreach (var tr in regions)
			{
				tr.TiledRegion = this.m_tiledRegion;
			}
			base.AddRange(regions);
		}

		public new void Clear()
		{
			foreach (var tr in this)
			{
				tr.TiledRegion = null;
			}
			base.Clear();
		}

		public new void Remove(TileRegion value)
		{
			value.TiledRegion = null;
			base.Remove(value);
		}
	}
}
