using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Xunit;

namespace Program.Tests.Priteza
{
	/// <summary>
	/// The plinth built under a kitchen cabinet carries the type key the plinth commands (rebuild
	/// plinths, bridge, kitchen styling) and the manufacturer plinth look-up test for.
	/// </summary>
	public class IDMPlinthObjectTests
	{
		[Fact]
		public void ACabinetsPlinthIsFoundAsAPlinth()
		{
			IDMObject cabinet = new IDMObject("cabinet");
			IDMPlinthObject plinth = new IDMPlinthObject(cabinet, IDMPlinthObject.PlinthSideTypes.FrontLeft);

			Assert.Equal(IDMTypeKeys.Plinth, plinth.BaseType);
			Assert.Equal((uint)IDMTypeKeys.Plinths, plinth.TypeKey.TK_TYPE);
			Assert.Equal("PriteZaPlinth_FrontLeft", plinth.ID);
		}
	}
}
