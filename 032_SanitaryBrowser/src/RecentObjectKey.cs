/*
 * Holds a brand ID and an object ID as a pair. Two keys with equal pairs compare equal and hash
 * alike, so they can act as one key in dictionaries or sets.
 */
namespace SanitaryBrowser
{
	public class RecentObjectKey
	{
		public string BrandID
		{
			get;
			set;
		}

		public string ObjectID
		{
			get;
			set;
		}

		public RecentObjectKey(string brandID, string objectID)
		{
			BrandID = brandID;
			ObjectID = objectID;
		}

		public override bool Equals(object otherRecentSanitary)
		{
			RecentObjectKey recentObjectKey = otherRecentSanitary as RecentObjectKey;
			if (recentObjectKey != null && BrandID == recentObjectKey.BrandID && ObjectID == recentObjectKey.ObjectID)
			{
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Combines the two hashes as (22 + hash(BrandID)) * 2 + hash(ObjectID).
			return (unchecked(11 * 2) + BrandID.GetHashCode()) * 2 + ObjectID.GetHashCode();
		}
	}
}
