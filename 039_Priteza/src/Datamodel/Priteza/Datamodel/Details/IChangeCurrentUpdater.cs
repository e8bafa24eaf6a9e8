/*
 * Internal contract for adding and removing CurrentObjectChangeHandler callbacks.
 */
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Priteza.Datamodel.Details
{
    internal interface IChangeCurrentUpdater
    {
        void SubscribeOnCurrentChange(CurrentObjectChangeHandler func);

        void IgnoreOnCurrentChange(CurrentObjectChangeHandler func);
    }
}
