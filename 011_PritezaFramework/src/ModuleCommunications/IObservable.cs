/*
 * Observable contract with an active flag, a full update, its DataRepresentation and an Activating
 * event. The file also declares a parameterless delegate for modifying the document.
 */
using System;
using Priteza.Framework.Module;

namespace Priteza.Framework.ModuleCommunications
{
	public interface IObservable
	{
        bool IsActive { get;}
		void UpdateAll();
        DataRepresentation Data { get; }
        event EventHandler Activating;
	}
    public delegate void ModifyingDocumentHandler();
}
