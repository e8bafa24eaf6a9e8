using System;
using System.IO;
using Priteza.Datamodel.Materials;
using Xunit;

namespace Program.Tests.Priteza
{
	/// <summary>
	/// The descriptor library every material parameter list reads its defaults from; it loads the
	/// default.mpdl embedded in Priteza.dll.
	/// </summary>
	public class MaterialParameterDescriptorLibraryTests
	{
		[Fact]
		public void EmbeddedLibraryDescribesTheParametersMaterialReadsWithTheirTypes()
		{
			var library = new MaterialParameterDescriptorLibrary(Path.GetTempPath());

			// Material's typed getters throw unless the default has exactly this type.
			Assert.True(library.IsValidParameter("Name", typeof(MaterialString)));
			Assert.True(library.IsValidParameter("Diffuse", typeof(MaterialColor)));
			Assert.True(library.IsValidParameter("DiffuseMap", typeof(MaterialTexture)));
			Assert.True(library.IsValidParameter("Reflectivity", typeof(MaterialFloat)));
			Assert.True(library.IsValidParameter("TextureWidth", typeof(MaterialFloat)));
			Assert.True(library.IsValidParameter("Doublesided", typeof(MaterialBoolean)));
			Assert.True(library.IsValidParameter("CastShadowOverride", typeof(MaterialString)));
			Assert.Equal("Cast", ((MaterialString)library["CastShadowOverride"].DefaultValue).ValueString);
			Assert.False(library.Contains("NoSuchParameter"));
		}
	}
}
