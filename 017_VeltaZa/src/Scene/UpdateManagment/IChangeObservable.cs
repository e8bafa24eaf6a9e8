/*
 * Declares a Changed event that carries ChangedEventArgs to subscribers inside this assembly.
 */
using System;

namespace VeltaZa.Scene.UpdateManagment
{
    internal interface IChangeObservable
    {
        event EventHandler<ChangedEventArgs> Changed;
    }
}
