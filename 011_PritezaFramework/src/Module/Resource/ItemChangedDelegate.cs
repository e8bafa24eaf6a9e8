/*
 * Delegate signature that carries the sender, the changed item's key and its new string value.
 */
namespace Priteza.Framework.Module.Resource
{
	public delegate void ItemChangedDelegate(object sender, string key, string newValue);
}
