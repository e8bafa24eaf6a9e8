using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Apertures;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
	/// <summary>The wall page's Delete on the small level's two rooms, with one wall selected, then undone and redone.</summary>
	[Collection(FrameworkCollection.Name)]
	public class WallPageDeleteTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "WallPageDeleteTests_" + Guid.NewGuid().ToString("N"));

		public WallPageDeleteTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>What the page's updator, registered with the ChangeManager as every view's is, hears of the walls.</summary>
		internal static List<(object, ChangeAspect)> Heard(WallTabPage page)
		{
			var heard = new List<(object, ChangeAspect)>();
			((PanelUpdator)typeof(PritezaTabPage).GetProperty("Updator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page))
				.ObjectInvalidated += (s, e) => { if (e.Invalidated is Wall) heard.Add((e.Invalidated, e.ChangeAspect1)); };
			return heard;
		}

		/// <summary>
		/// The middle wall, between the rooms, holding the door: only it goes, and each update after the delete, its undo
		/// and its redo runs to its end (the page hears the wall removed, the document is modified).
		/// </summary>
		[Fact]
		public void Delete_RemovesTheSelectedWallOnly_AndEachUpdateTellsTheViews()
		{
			Level level = SmallLevel.Build(out Wall wall, out _);
			level.Walls.DeselectAll();
			level.Walls.Select(wall);
			int modified = 0;
			ModifyingDocumentHandler onModified = () => modified++;
			ChangeManager.ModifyingDocumentEvent += onModified;
			using (var page = new WallTabPage())
			try
			{
				var heard = Heard(page);
				typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(typeof(WallTabPage).GetField("deleteWallButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page), new object[] { EventArgs.Empty });
				SmallLevel.Update();
				Assert.Equal(6, level.Walls.Count);
				Assert.DoesNotContain(wall, level.Walls);

				Command.Processor.Undo(true);
				SmallLevel.Update();
				Assert.Equal(7, level.Walls.Count);

				Command.Processor.Redo(true);
				SmallLevel.Update();
				Assert.DoesNotContain(wall, level.Walls);
				Assert.Equal(2, heard.Count(h => h == (wall, ChangeAspect.Remove)));
				Assert.Equal(3, modified);
			}
			finally
			{
				ChangeManager.ModifyingDocumentEvent -= onModified;
			}
		}
	}
}
