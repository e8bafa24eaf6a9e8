/*
 * Observable that maps an object and a ChangeAspect to the ViewRefreshTypes value a 2D view should
 * apply.
 */
namespace Priteza.Framework.ModuleCommunications
{
	public interface I2DViewObservable:IObservable
	{
		ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect);
	}
}
