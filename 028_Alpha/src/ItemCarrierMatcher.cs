using System;

namespace Alpha
{
    /// <summary>
    /// Matches only carriers whose runtime type is TCarrier or derives from it and that pass the
    /// predicate; a match exposes the carried item.
    /// </summary>
    public class ItemCarrierMatcher<TCarrierBase, TCarrier, TItem> : Matcher<TCarrierBase> where  TCarrier : IItemCarrier<TItem>, TCarrierBase
    {
        public ItemCarrierMatcher(Func<TCarrier, bool> predicate = null)
        {
            if (predicate == null)
            {
                // A missing predicate accepts every TCarrier.
                predicate = e => true;
            }

            Add<TCarrier>(e => predicate(e));
        }

        public bool TryMatch(TCarrierBase carrierBase, out TItem item)
        {
            if (Matches(carrierBase))
            {
                // The cast holds because the matcher only registers a TCarrier predicate, so a
                // match implies that type.
                TCarrier carrier = (TCarrier) carrierBase;
                item = carrier.Item;
                return true;
            }
            else
            {
                // On no match the item is the type's default, so callers must check the result
                // first.
                item = default(TItem);
                return false;
            }
        }
    }
}
