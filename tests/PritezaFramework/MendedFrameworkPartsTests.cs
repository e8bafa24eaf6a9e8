using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Resource;
using Priteza.Framework.Panorama;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The interaction log's session end, the merge of toolbar item collections, and the dates of a panorama
	/// description read under another culture.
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

		/// <summary>
		/// A description saved under en-US reads back under de-DE with its whole created time and kind; a date
		/// stored in the culture's own format, as before, still reads back there.
		/// </summary>
		[Fact]
		public void PanoramaDatesReadBackUnderAnotherCulture()
		{
			DateTime created = new DateTime(2024, 5, 1, 10, 20, 30, 123, DateTimeKind.Utc);
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				string xml = XmlSerializer.SerializeToString("PanoramaDescription", new PanoramaFileDescriptor { CreatedTime = created });
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

				DateTime read = XmlSerializer.Deserialize<PanoramaFileDescriptor>(xml, "PanoramaDescription").CreatedTime;
				string oldXml = xml.Replace(created.ToString("o", CultureInfo.InvariantCulture), created.ToString());

				Assert.Equal(created, read);
				Assert.Equal(DateTimeKind.Utc, read.Kind);
				Assert.Equal(new DateTime(2024, 5, 1, 10, 20, 30), XmlSerializer.Deserialize<PanoramaFileDescriptor>(oldXml, "PanoramaDescription").CreatedTime);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
