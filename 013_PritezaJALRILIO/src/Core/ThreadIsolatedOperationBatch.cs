/*
 * A disposable scope object that records only a name; its Dispose does nothing, so ending a using
 * block with it performs no work.
 */
using System;

namespace Priteza.JALRILIO.Core
{
    public class ThreadIsolatedOperationBatch :
        IDisposable
    {
        public String Name
        {
            get;
            private set;
        }

        public ThreadIsolatedOperationBatch(String name)
        {
            Name = name;
        }

        public void Dispose()
        {
        }
    }
}
