using Priteza.Framework;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// Inch strings as the imperial number boxes give them to Unit.
	/// </summary>
	public class UnitTests
	{
		[Fact]
		public void NegativeMixedInchStringKeepsTheSignForTheFraction()
		{
			Assert.Equal(1.5, Unit.ConvertInchStringToDouble("1 1/2\""));
			Assert.Equal(-1.5, Unit.ConvertInchStringToDouble("-1 1/2\""));
		}
	}
}
