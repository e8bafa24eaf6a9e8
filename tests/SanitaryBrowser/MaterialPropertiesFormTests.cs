using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The material properties dialog of the IDM material list: OK writes the dialog's fields back to the material.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MaterialPropertiesFormTests
	{
		[Fact]
		public void OkKeepsTheLeadingZerosOfTheMaterialNumber()
		{
			IDMMaterial material = new IDMMaterial { MATERIAL_NO = "00123", TextureFileName = "oak.jpg" };
			using (global::SanitaryBrowser.MaterialPropertiesForm form = new global::SanitaryBrowser.MaterialPropertiesForm())
			{
				form.LoadMaterial(material, null, true);
				form.Show();

				((Button)form.Controls.Find("m_buttonOk", true).Single()).PerformClick();

				Assert.Equal("00123", material.MATERIAL_NO);
				form.Hide();
			}
		}
	}
}
