using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Priteza.Framework;
using Priteza.Framework.UI;
using Xunit;

namespace Program.Tests.Output
{
	public partial class OutputModuleTests
	{
		/// <summary>
		/// The floor plan and the wall view of the level with the two objects, each put on an output
		/// page as the user puts the view he works in, saved to PDF: a PDF page for each output page.
		/// </summary>
		[Fact]
		public void TwoOutputPages_SavedToPdf_GiveAPdfOfTwoPages()
		{
			TiledRoomWithTwoObjects();
			string pdf = Path.Combine(folder, "pages.pdf");
			foreach (ViewModes view in new[] { ViewModes.Floor, ViewModes.Wall })
			{
				Get.UIManager.WorkMode = WorkModes.Walls;
				Get.UIManager.ViewMode = view;
				Get.OperationManager.Execute("void Output::ShowCurrentViewInOutput()");
			}

			Get.OperationManager.Execute("void Output::SaveToPdf(string, string)", pdf, Path.Combine(folder, "Alles.xml"), null);

			Assert.Equal(2, Get.Document.PlanPageNodeSettings.Count);
			string text = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(pdf));
			Assert.Equal(2, Regex.Matches(text, @"/Type\s*/Page\b").Count);
		}
	}
}
