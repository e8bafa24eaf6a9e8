using System;
using System.Collections.Generic;
using System.IO;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Module.Operations;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
	/// <summary>
	/// The room elements explorer's Properties entry on a mural (MuralActionsWrapper passes the mural).
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ExplorerPropertiesActionTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "ExplorerPropertiesActionTests_" + Guid.NewGuid().ToString("N"));

		public ExplorerPropertiesActionTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>A mural selected in the tree: its Properties open the mural properties dialog on it, with no room object current.</summary>
		[Fact]
		public void MuralProperties_OpenTheMuralPropertiesDialogOnTheMural()
		{
			Level level = SmallLevel.Build(out _, out _);
			Room room = level.Rooms[0];
			level.Rooms.Current = room;
			var mural = new Mural();
			room.Murals.Add(mural);
			Executor.ExecuteSelectElementCommand(mural);
			var shown = new List<object>();
			Get.OperationManager.Register(new Operation("void MiroTo::ShowMuralPropertiesDialog(List<Mural> murals)", p => { shown.AddRange((List<Mural>)p[0]); return null; }, ""));

			var properties = new RoomElementProperties(mural);
			Assert.True(properties.Enabled);
			properties.PerformClick();

			Assert.Equal(new object[] { mural }, shown);
		}
	}
}
