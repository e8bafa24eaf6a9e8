using System;
using System.Collections.Generic;
using System.Linq;

namespace Alpha
{
    /// <summary>
    /// Predicates are kept untyped because each is typed on its own subtype of T.
    /// </summary>
    public class Matcher<T>
    {
        readonly List<object> predicates;

        public Matcher()
        {
            this.predicates = new List<object>();
        }

        public void Add<TTag>(Func<TTag, bool> test) where TTag : T
        {
            predicates.Add(test);
        }

        public bool Matches(T tag)
        {
            foreach (object predicate in predicates)
            {            
                // The first generic argument of Func<TTag, bool> is TTag, so a predicate fires
                // when the tag's runtime type is TTag or derives from TTag.
                if (predicate.GetType().GetGenericArguments()[0] == tag.GetType() ||
                    predicate.GetType().GetGenericArguments()[0].IsAssignableFrom(tag.GetType()))
                {
                    // DynamicInvoke goes through reflection, so each test is slow compared with a
                    // direct call.
                    if ((bool)(predicate as Delegate).DynamicInvoke(tag))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool MatchesAny(IEnumerable<T> tags)
        {
            return tags.Any(Matches);
        }
    }
}
