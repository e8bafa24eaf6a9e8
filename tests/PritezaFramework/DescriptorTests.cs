/*
 * Checks that descriptors parse their bracketed stored form and write it back, and that a module
 * descriptor built from a full file location equals one read from an edition entry.
 */
using System;
using System.IO;
using Priteza.Framework.Descriptor;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	public class DescriptorTests
	{
		[Fact]
		public void EditionDescriptorReadsTheStoredForm()
		{
			// The fields are bracketed in order: URL, version, GUID.
			EditionDescriptor edition = new EditionDescriptor("[ViewerEdition.xml][0.0][00000000-0000-0000-0000-000000000000]");

			Assert.Equal("ViewerEdition.xml", edition.URL);
			Assert.Equal(new Version(0, 0), edition.Version);
			Assert.Equal("[ViewerEdition.xml][0.0][00000000-0000-0000-0000-000000000000]", edition.ToString());
		}

		[Fact]
		public void ModuleDescribedByItsLocationMatchesTheEditionEntry()
		{
			Guid guid = new Guid("{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}");
			string location = Path.Combine(Path.GetTempPath(), "modules", "miroto.dll");
			ModuleDescriptor own = new ModuleDescriptor(guid, new Version(1, 0), location);
			// This entry gives only the file name and a lowercase GUID, yet its string, equality
			// and hash agree with the descriptor made from the full location and the braced
			// uppercase GUID.
			ModuleDescriptor fromEdition = new ModuleDescriptor("[miroto.dll][1.0][c7acbfc0-a40a-4528-8439-b1c698fcd3ec]");

			Assert.Equal(fromEdition.ToString(), own.ToString());
			Assert.Equal(fromEdition, own);
			Assert.Equal(fromEdition.GetHashCode(), own.GetHashCode());
			Assert.False(own.IsInternetURL);
			Assert.True(new ModuleDescriptor("[http://host/m.dll][1.0]").IsInternetURL);
		}
	}
}
