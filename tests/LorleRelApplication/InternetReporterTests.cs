using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Xml.Linq;
using LorleRelApplication;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Program.Tests.CommonInternet;
using Xunit;

namespace Program.Tests.LorleRelApplication
{
	/// <summary>
	/// The program's reporter sends the errors that the error manager sends online, and the program's close, to
	/// the error-report service at the settings' address, after authenticating there.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class InternetReporterTests
	{
		/// <summary>
		/// Each step runs when the calls before it have reached the service (with the reporter off, when a second has
		/// gone by without a call).
		/// </summary>
		private static List<string> Run(Func<string, XElement, XElement> answer, params Action[] steps)
		{
			return Run(true, answer, steps);
		}

		private static List<string> Run(bool enable, Func<string, XElement, XElement> answer, params Action[] steps)
		{
			List<string> actions = new List<string>();
			string saved = Get.PritezaSettings.WebServiceURL;
			using (SoapStandIn service = new SoapStandIn((action, request) =>
			{
				lock (actions)
				{
					actions.Add(action.Substring(action.LastIndexOf('/') + 1));
				}
				return answer(action, request) ?? new XElement(request.Name.Namespace + (request.Name.LocalName + "Response"));
			}))
			{
				Get.PritezaSettings.WebServiceURL = service.Url;
				InternetReporter.Instance.Enable = enable;
				try
				{
					foreach (Action step in steps)
					{
						int before = actions.Count, count = before;
						step();
						// Until the step's first call has come and a second has gone by without another.
						Stopwatch waited = Stopwatch.StartNew();
						Stopwatch quiet = Stopwatch.StartNew();
						while (waited.Elapsed < TimeSpan.FromSeconds(20) && (count == before && enable || quiet.Elapsed < TimeSpan.FromSeconds(1)))
						{
							if (actions.Count != count)
							{
								count = actions.Count;
								quiet.Restart();
							}
							Thread.Sleep(50);
						}
					}
				}
				finally
				{
					InternetReporter.Instance.Enable = false;
					Get.PritezaSettings.WebServiceURL = saved;
				}
			}
			return actions;
		}

		[Fact]
		public void AnErrorAndTheProgramCloseReachTheServiceAfterAuthentication()
		{
			XElement error = null;
			List<string> actions = Run((action, request) =>
			{
				if (action.EndsWith("/ReportError"))
				{
					error = request.Element(request.Name.Namespace + "error");
				}
				return null;
			}, () => ErrorManager.Report("Viewer::Open", "cannot open", new InvalidOperationException("broken file")),
				() => InternetReporter.Instance.ReportProgramClose());

			Assert.Equal(new[] { "SimpleAuthentication", "ReportError", "ReportProgramClose" }, actions);
			XNamespace ns = error.Name.Namespace;
			Assert.EndsWith("::Viewer::Open", error.Element(ns + "Location").Value);
			Assert.Equal("broken file", error.Element(ns + "ExceptionMessage").Value);
		}

		[Fact]
		public void NothingIsReportedWhenTheServiceRefusesTheAuthentication()
		{
			List<string> actions = Run((action, request) =>
			{
				XNamespace ns = request.Name.Namespace;
				return action.EndsWith("/SimpleAuthentication")
					? new XElement(ns + "SimpleAuthenticationResponse", new XElement(ns + "SimpleAuthenticationResult",
						new XElement(ns + "Type", "EndSupportDate"), new XElement(ns + "Date", "2020-01-31T00:00:00")))
					: null;
			}, () => InternetReporter.Instance.ReportProgramClose());

			Assert.Equal(new[] { "SimpleAuthentication" }, actions);
		}

		/// <summary>
		/// With the reporter off, neither the start's authentication (the customer's data) nor an error nor the close
		/// reaches the service.
		/// </summary>
		[Fact]
		public void NothingIsSentWhileTheReporterIsOff()
		{
			List<string> actions = Run(false, (action, request) => null,
				() => InternetReporter.Instance.Authentication(),
				() => ErrorManager.Report("Viewer::Open", "cannot open", new InvalidOperationException("broken file")),
				() => InternetReporter.Instance.ReportProgramClose());

			Assert.Empty(actions);
		}
	}
}
