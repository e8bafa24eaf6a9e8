/*
 * Observable that maps an object and a ChangeAspect to the PanelRefreshTypes value a panel should
 * apply.
 */
namespace Priteza.Framework.ModuleCommunications
{
	public interface IPanelObservable:IObservable
	{
		PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect);
	}
}
