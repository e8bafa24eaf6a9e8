/*
 * Abstract contract for views updated per change or refreshed entirely.
 */
using Priteza.Datamodel.Document;

namespace Priteza.Framework.ModuleCommunications
{
	public abstract class DataRepresentation
	{
		public abstract void Update(object sender, object obj, ChangeAspect aspect);

		public abstract void UpdateAll();
	}
}
