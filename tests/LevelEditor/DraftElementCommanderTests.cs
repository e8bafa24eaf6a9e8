using System;
using System.IO;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Geom2D.Shapes;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
	/// <summary>
	/// The framework's draft element editing (the selection tools call DraftElementManager.Select) runs through the
	/// commands library's commander, which the level editor module hands in.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class DraftElementCommanderTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "draft-commander-" + Guid.NewGuid().ToString("N"));

		public DraftElementCommanderTests()
		{
			Directory.CreateDirectory(m_folder);
			SmallLevel.Start(m_folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(m_folder, true); } catch (IOException) { }
		}

		/// <summary>The level editor module created (it hands in the commander), then a new document.</summary>
		private static void NewDocumentWithTheModule()
		{
			Get.ModuleManager.GetModule("[" + typeof(global::App.Apertures.LevelEditorModule).Assembly.Location + "][1.0][{5e8f0a52-7d3c-4b8e-9a51-3c2f4d6e7a10}]", false);
			Get.DocumentManager.NewMainDocument();
		}

		[Fact]
		public void WithTheModuleCreated_SelectingALabelMakesItTheDocumentsCurrentElement()
		{
			NewDocumentWithTheModule();
			SimpleLabel label = new SimpleLabel(new AssociatedMode(Get.Document, 1, 2), new Rectangle2D(0, 0, 100, 50));
			Get.Document.DraftElements.Add(label);

			DraftElementManager.Select(label);

			Assert.Same(label, Get.Document.CurrentDraftElement);
		}

		/// <summary>
		/// Removing the automatic dimensions when none is shown (only an automatic label beside the user's current
		/// label) removes nothing: the user's label stays.
		/// </summary>
		[Fact]
		public void RemovingAllButTheUsersElements_WithNoAutomaticDimension_KeepsTheUsersCurrentLabel()
		{
			NewDocumentWithTheModule();
			AssociatedMode mode = new AssociatedMode(Get.Document, 1, 2);
			SimpleLabel automatic = new SimpleLabel(mode, new Rectangle2D(200, 0, 100, 50)) { AutoCreated = true };
			SimpleLabel label = new SimpleLabel(mode, new Rectangle2D(0, 0, 100, 50));
			Get.Document.DraftElements.Add(automatic);
			Get.Document.DraftElements.Add(label);
			DraftElementManager.Select(label);
			var command = (global::Priteza.Framework.Command.Command)Activator.CreateInstance(typeof(global::ApertureCommands.DraftElementCommander).Assembly.GetType("ApertureCommands.RemoveAllExceptCreatedByUserCommand", true), true);

			DraftElementManager.SetCurrentAssociatedMode(mode);
			try { command.Invoke(true); }
			finally { DraftElementManager.SetCurrentAssociatedMode(null); }

			Assert.Contains(label, Get.Document.DraftElements);
		}

		/// <summary>Bold set on a label already bold, then undone: the label stays bold.</summary>
		[Fact]
		public void BoldSetOnABoldLabel_Undone_LeavesItBold()
		{
			NewDocumentWithTheModule();
			SimpleLabel label = new SimpleLabel(new AssociatedMode(Get.Document, 1, 2), new Rectangle2D(0, 0, 100, 50));
			label.FontData.Style = System.Drawing.FontStyle.Bold;
			Get.Document.DraftElements.Add(label);
			DraftElementManager.Select(label);

			global::ApertureCommands.DraftElementCommander.SetFontStyle(System.Drawing.FontStyle.Bold, true);
			global::Priteza.Framework.Command.Command.Processor.Undo(true);

			Assert.Equal(System.Drawing.FontStyle.Bold, label.FontData.Style);
		}
	}
}
