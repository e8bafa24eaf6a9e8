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

		[Fact]
		public void WithTheModuleCreated_SelectingALabelMakesItTheDocumentsCurrentElement()
		{
			Get.ModuleManager.GetModule("[" + typeof(global::App.Apertures.LevelEditorModule).Assembly.Location + "][1.0][{5e8f0a52-7d3c-4b8e-9a51-3c2f4d6e7a10}]", false);
			Get.DocumentManager.NewMainDocument();
			SimpleLabel label = new SimpleLabel(new AssociatedMode(Get.Document, 1, 2), new Rectangle2D(0, 0, 100, 50));
			Get.Document.DraftElements.Add(label);

			DraftElementManager.Select(label);

			Assert.Same(label, Get.Document.CurrentDraftElement);
		}
	}
}
