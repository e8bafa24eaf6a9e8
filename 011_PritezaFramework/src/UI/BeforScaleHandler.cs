/*
 * Delegate signature that takes a scale as a double and returns nothing.
 */
namespace Priteza.Framework.UI
{
	public delegate void BeforScaleHandler(double scale);
}
