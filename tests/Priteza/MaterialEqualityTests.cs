using System.Drawing;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Xunit;
using Material = Priteza.Datamodel.Materials.Material;

namespace Program.Tests.Priteza
{
	/// <summary>
	/// Materials that hold the same values count as equal and hash alike, and a copied region
	/// material keeps its details and parameters in step.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MaterialEqualityTests
	{
		[Fact]
		public void MaterialsWithTheSameValuesAreEqualAndHashAlike()
		{
			Material first = new Material(Color.White) { Reflectivity = 0.4f, Glossiness = 0.6f };
			Material second = new Material(Color.White) { Glossiness = 0.6f, Reflectivity = 0.4f };
			Assert.True(first.Parameters.Equals(second.Parameters));
			Assert.Equal(first.Parameters.GetHashCode(), second.Parameters.GetHashCode());

			byte[] image = { 1, 2, 3, 4, 5 };
			Assert.Equal(new MemoryTextureSource(image), new MemoryTextureSource((byte[])image.Clone()));
		}

		[Fact]
		public void ACopiedRegionMaterialFollowsTheReflectionOfItsDetails()
		{
			RegionMaterial copy = (RegionMaterial)new RegionMaterial(Color.White).Copy();

			copy.Details.Reflection = 30;

			Assert.Equal(0.3f, copy.Reflectivity, 3);
		}
	}
}
