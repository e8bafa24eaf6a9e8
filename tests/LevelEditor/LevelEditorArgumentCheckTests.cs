using System;
using System.IO;
using System.Reflection;
using Priteza.Framework;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
	/// <summary>
	/// The level editor's signatures that take one argument of a given type refuse any other argument list (they
	/// return null and do nothing), as the quick-room signature's check does.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class LevelEditorArgumentCheckTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "leveleditor-args-" + Guid.NewGuid().ToString("N"));

		public LevelEditorArgumentCheckTests()
		{
			Directory.CreateDirectory(m_folder);
			SmallLevel.Start(m_folder);
			typeof(global::App.Apertures.LevelEditorModule).GetMethod("RegisterOperations", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(m_folder, true); } catch (IOException) { }
		}

		[Theory]
		[InlineData("void LevelEditor::ShowQuickRoomDialog(string)", 5)]
		[InlineData("void LevelEditor::ShowQuickRoomDialogNew(string)", null)]
		[InlineData("void LevelEditor::GetCapApertures()", null)]
		[InlineData("void LevelEditor::LoadApertureAndEnableTool(ApertureDatabaseObject)", null)]
		[InlineData("void LevelEditor::ShowApertureConstructor(ApertureTypes)", "Door")]
		[InlineData("void LevelEditor::ActivateRoofDormerTool(RoofDormerTypes)", "SelectAperture")]
		public void AWrongArgumentIsRefused(string signature, object argument)
		{
			object[] args = argument == null ? new object[0] : new[] { argument };
			Assert.Null(Get.OperationManager.Execute(signature, args));
		}
	}
}
