using System.Linq;
using Priteza.Datamodel.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Resource;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The interaction log's session end and the merge of toolbar item collections.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedFrameworkPartsTests
	{
		/// <summary>
		/// A begun and ended application session leaves its end event, with the session's id, in the log file.
		/// </summary>
		[Fact]
		public void EndingTheApplicationSessionWritesItsEndToTheLog()
		{
			UserInteractionAnalyzer analyzer = UserInteractionAnalyzer.Instance;

			analyzer.BeginApplicationSession();
			analyzer.EndApplicationSession();

			Assert.Contains(UserInteractionFileWriter.GetFileInfos().SelectMany(f => UserInteractionFileWriter.ReadMessages(f.FullName)),
				i => i.EventType == ViSofInteractionEventTypes.SYS_APPLICATION_SESSION_END && i.FunctionalityID == analyzer.CurrentApplicationSessionId);
		}

		/// <summary>
		/// The toolbar items of one collection merged into another are found there by their descriptor.
		/// </summary>
		[Fact]
		public void ToolbarItemsOfOneCollectionMergeIntoAnother()
		{
			IModule module = new global::Priteza.InternetUpdate.ModuleImpl();
			ToolbarItemResourceCollection items = new ToolbarItemResourceCollection();
			items.Add(new PritezaToolbarItem { Text = "Save" }, module, 7, "Save", "Saves the project");
			ToolbarItemResourceCollection merged = new ToolbarItemResourceCollection();

			merged.AddRange(items);

			Assert.Equal("Save", merged["toolbaritem_7"].ToolbarItem.Text);
		}
	}
}
