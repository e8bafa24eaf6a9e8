using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The front division editor of the kitchen browser: the rows show the object's divisions, give them back as
	/// they stand, and a cell added by the user joins them as a new row under the next free number.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class FrontDivisionEditingTests : IDisposable
	{
		// The rows put the copy and paste icons on their menu: the tests' skin has none, blank ones stand in.
		private readonly string icons = Path.Combine(Get.PritezaSettings.PritezaPath, "Skin", "Default", "Icons", "Menu");

		public FrontDivisionEditingTests()
		{
			Directory.CreateDirectory(icons);
			foreach (string name in new[] { "copy.ico", "paste.ico" })
				using (FileStream stream = File.Create(Path.Combine(icons, name)))
					SystemIcons.Application.Save(stream);
		}

		public void Dispose()
		{
			foreach (string name in new[] { "copy.ico", "paste.ico" })
				File.Delete(Path.Combine(icons, name));
		}

		[Fact]
		public void TheRowsGiveBackTheDivisionsAndTakeANewCell()
		{
			var division = new IDMFrontDivision { FRONT_DIVISION_DEF = "Z360[1]Z360(S300[2]S300[3])" };
			for (uint no = 1; no <= 3; no++)
				division.FRONT_CELL.Add(new IDMFrontCell { FRONT_CELL_NO = no, FRONT_TYPE = 101, HANDLE_ORIENTATION_1 = 2, HANDLE_POSITION_1 = (int)no });
			var group = new IDMFrontGroup();
			group.FRONT_DIVISION.Add(division);
			var idmObject = new IDMObject { FrontDivisions = new IDMFrontDivisions() };
			idmObject.FrontDivisions.FRONT_GROUP.Add(group);
			// As the editor dialog does before it loads an object.
			((IDictionary)typeof(FrontDivisionControl).Assembly.GetType("SanitaryBrowser.DivisionCache").GetField("RowCells").GetValue(null)).Clear();

			using (FrontDivisionControl control = new FrontDivisionControl())
			{
				control.LoadDivisions(idmObject);
				IDMFrontDivision shown = control.GetFrontDivisions().FRONT_GROUP[0].FRONT_DIVISION[0];
				Assert.Equal("Z360[1]Z360(S300[2]S300[3])", shown.FRONT_DIVISION_DEF);
				Assert.Equal(new uint[] { 1, 2, 3 }, shown.FRONT_CELL.ConvertAll(c => c.FRONT_CELL_NO));
				Assert.Equal(new[] { 2, 2, 2 }, shown.FRONT_CELL.ConvertAll(c => c.HANDLE_ORIENTATION_1));
				Assert.Equal(3, shown.FRONT_CELL[2].HANDLE_POSITION_1);

				uint changed = 0;
				control.DivisionChanged += (sender, no) => changed = no;
				typeof(FrontDivisionControl).GetMethod("m_buttonAddFrontDivisionCell_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { null, EventArgs.Empty });
				Assert.Equal(4u, changed);
				IDMFrontDivision edited = control.GetFrontDivisions().FRONT_GROUP[0].FRONT_DIVISION[0];
				Assert.Equal("Z360[1]Z360(S300[2]S300[3])Z250[4]", edited.FRONT_DIVISION_DEF);
				Assert.Equal(4u, edited.FRONT_CELL[3].FRONT_CELL_NO);
			}
		}
	}
}
