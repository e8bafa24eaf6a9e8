/*
 * Writes one front division template into the user's kitchen template folder, as a BinaryFormatter
 * file with a PNG preview beside it. It then opens TemplatesDialog and checks that the dialog
 * lists that file and returns its deserialized divisions once the item is selected. The file name
 * carries a new GUID so it can be told apart from templates already in the folder. Dispose deletes
 * both files but leaves the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The front division templates of the kitchen browser: the templates dialog lists the templates saved in the
	/// user's template folder (written here as the template manager writes them) and hands back the one chosen.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class FrontDivisionTemplatesTests : IDisposable
	{
		private readonly string folder = Path.Combine(Get.PritezaSettings.UserDataPath, "Kitchen", "FrontDivisionTemplates");
		private readonly string template;

		public FrontDivisionTemplatesTests()
		{
			Directory.CreateDirectory(folder);
			template = Path.Combine(folder, "Two doors " + Guid.NewGuid().ToString("N") + ".fdtmp");
			var divisions = new IDMFrontDivisions();
			var group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
			// One group holding one division of two cells. After the round trip the test checks
			// the definition string, the cell numbers 1 and 2, and the first cell's handle
			// position 3.
			var division = new IDMFrontDivision { FRONT_DIVISION_DEF = "Z720(S300[1]S300[2])" };
			division.FRONT_CELL.Add(new IDMFrontCell { FRONT_CELL_NO = 1, FRONT_TYPE = 101, HANDLE_POSITION_1 = 3 });
			division.FRONT_CELL.Add(new IDMFrontCell { FRONT_CELL_NO = 2, FRONT_TYPE = 101, HANDLE_POSITION_1 = 1 });
			group.FRONT_DIVISION.Add(division);
			divisions.FRONT_GROUP.Add(group);
			using (FileStream stream = new FileStream(template, FileMode.Create))
				new BinaryFormatter().Serialize(stream, divisions);
			// The preview shares the template's name, with a .png extension.
			using (Bitmap preview = new Bitmap(16, 16))
				preview.Save(Path.ChangeExtension(template, ".png"), System.Drawing.Imaging.ImageFormat.Png);
		}

		public void Dispose()
		{
			File.Delete(template);
			File.Delete(Path.ChangeExtension(template, ".png"));
		}

		[Fact]
		public void TheDialogListsTheSavedTemplatesAndHandsBackTheChosenOne()
		{
			using (TemplatesDialog dialog = new TemplatesDialog())
			{
				// Showing the dialog loads it (OnLoad lists the templates); no message pumping is needed.
				dialog.Show();
				// The list control is a private field, so it is read by reflection; renaming that
				// field breaks this line.
				ImageListView list = (ImageListView)typeof(TemplatesDialog).GetField("m_listViewFrontDivisionTemplates", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				// With nothing selected, the dialog returns null.
				Assert.Null(dialog.GetSelectedFrontDivisions());

				ImageListViewItem item = null;
				// Items are matched by their Tag, which holds the full template path.
				foreach (ImageListViewItem listed in list.Items)
					if ((string)listed.Tag == template)
						item = listed;
				Assert.NotNull(item);
				Assert.Equal(Path.GetFileNameWithoutExtension(template), item.Text);

				list.SetSelectedItem(item);
				// Selecting the item is enough for the dialog to deserialize the chosen file.
				IDMFrontDivision division = dialog.GetSelectedFrontDivisions().FRONT_GROUP[0].FRONT_DIVISION[0];
				Assert.Equal("Z720(S300[1]S300[2])", division.FRONT_DIVISION_DEF);
				Assert.Equal(new uint[] { 1, 2 }, division.FRONT_CELL.ConvertAll(c => c.FRONT_CELL_NO));
				Assert.Equal(3, division.FRONT_CELL[0].HANDLE_POSITION_1);
			}
		}
	}
}
