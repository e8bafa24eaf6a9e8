using System.Linq;
using Priteza.Datamodel.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The interaction log's session end.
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
	}
}
