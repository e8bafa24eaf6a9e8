/*
 * Raises a parameterless Action event named for the application exiting.
 */
using System;

namespace Priteza.Framework.Util
{
    public interface IApplicationExitNotifier
    {
        event Action ApplicationExit;
    }
}
