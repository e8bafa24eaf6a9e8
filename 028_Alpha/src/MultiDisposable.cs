/*
 * Disposes a fixed set of disposables as one, collecting failures instead of stopping at the
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alpha
{
    /// <summary>
    /// Automatically aggregates all exceptions for multiple disposables.
    /// </summary>
    public class MultiDisposable: IDisposable
    {
        readonly IDisposable[] children;

        public MultiDisposable(params IDisposable[] children): this((IEnumerable<IDisposable>)children)
        {}

        public MultiDisposable(IEnumerable<IDisposable> children)
        {
            if (children == null)
            {
                throw new ArgumentNullException("children");
            }

            // ToArray snapshots the children, so later changes to the passed sequence do not
            // affect which objects get disposed.
            this.children = children.ToArray();

            // Null entries are rejected up front, so Dispose needs no null check.
            if (this.children.Any(e => e == null))
            {
                throw new ArgumentNullException("children");
            }
        }

        public void Dispose()
        {
            List<Exception> exceptions = new List<Exception>();
            foreach (IDisposable child in children)
            {
                try
                {
                    child.Dispose();
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                }
            }
            // Every child gets its Dispose call before this throws. If two of three children fail,
            // the AggregateException holds both exceptions.
            if (exceptions.Any())
            {
                throw new AggregateException(exceptions);
            }
        }
    }
}
