/*
 * Registers the MiroTo module's operations, points the user data path at a temporary folder and
 * sets the hardware id field. It then serves two messages from PremiumStandIn through WcfStandIn
 * at the configured host. The tests drive the InternetMessage:: operations by their signature
 * strings. Receiving asks with the date of the newest message kept, and kept messages are listed
 * and found by id. A Link body comes back as its text, while an Html body comes back as a file
 * path. Showing marks a message read, and removal first marks it deleted, then drops it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework;
using Priteza.MiroTo.OnlineServices;
using Priteza.Web.Services.Model;
using Program.Tests.PritezaWebServices;
using Xunit;

namespace Program.Tests.MiroTo
{
	/// <summary>
	/// The operations "InternetMessage::" that the MiroTo module registers: the PriteZa 360 service's messages,
	/// received from a stand-in at the settings' application services host, kept in the user data folder.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class InternetMessageTests : IDisposable
	{
		private class PremiumStandIn
		{
			/// <summary>
			/// Each maxUpdateDate it was asked with is recorded, so a test can see what the
			/// receiving side remembered between calls.
			/// </summary>
			public readonly List<DateTime> Asked = new List<DateTime>();

			public List<PriteZaMessage> GetPriteZaMessages(CustomerInformation customerInfo, DateTime maxUpdateDate)
			{
				Asked.Add(maxUpdateDate);
				// The same two messages are returned whatever date is asked: one with an Html
				// body, one with a Link body.
				return new List<PriteZaMessage>
				{
					new PriteZaMessage { MessageID = 11, Header = "New tiles", Body = "<b>Tiles</b>", BodyType = PriteZaMessageBodyType.Html, Type = PriteZaMessageType.NewTileSaniUpdate, Date = new DateTime(2025, 3, 1) },
					new PriteZaMessage { MessageID = 12, Header = "Support", Body = "http://127.0.0.1/support", BodyType = PriteZaMessageBodyType.Link, Type = PriteZaMessageType.PublicAnnouncement, Date = new DateTime(2025, 4, 1) },
				};
			}
		}

		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "InternetMessageTests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Read when the fixture is made, before the constructor changes them, so Dispose can write
		/// them back.
		/// </summary>
		private readonly string[] m_saved = { Get.PritezaSettings.UserDataPath, Get.PritezaSettings.PritezaApplicationServicesHost, Get.PritezaSettings.PritezaApplicationServicesHostSecondary };
		/// <summary>
		/// The field is private and static, so it is reached by reflection, and a value set here
		/// stays until Dispose clears it.
		/// </summary>
		private static readonly FieldInfo hardwareID = typeof(Priteza360Helper).GetField("m_strHardwareID", BindingFlags.NonPublic | BindingFlags.Static);

		public InternetMessageTests()
		{
			string descriptor = "[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]";
			object module = Get.ModuleManager.GetModule(descriptor, false);
			// RegisterOperations is non-public, so it is invoked by reflection on the module
			// instance the manager returns.
			typeof(global::Priteza.MiroTo.ModuleImpl).GetMethod("RegisterOperations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);
			Get.PritezaSettings.UserDataPath = m_folder;
			// The services know the customer by the machine's long id, a licence code that this build does not make:
			// the test begins behind it.
			hardwareID.SetValue(null, "HW-LONG-1");
		}

		public void Dispose()
		{
			hardwareID.SetValue(null, null);
			Get.PritezaSettings.UserDataPath = m_saved[0];
			Get.PritezaSettings.PritezaApplicationServicesHost = m_saved[1];
			Get.PritezaSettings.PritezaApplicationServicesHostSecondary = m_saved[2];
			// The folder is the user data path, where the received messages were kept.
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void TwoMessagesAreReceivedOnceAndOneIsShownByItsID()
		{
			PremiumStandIn service = new PremiumStandIn();
			using (WcfStandIn server = new WcfStandIn(service))
			{
				Get.PritezaSettings.PritezaApplicationServicesHost = server.Host;
				// Primary and secondary hosts both point at the server, so either one reaches it.
				Get.PritezaSettings.PritezaApplicationServicesHostSecondary = server.Host;

				Get.OperationManager.Execute("void InternetMessage::RecievePritezaMessages()", null);
				// The first call finds nothing kept and asks from DateTime.MinValue; the second
				// asks from the newest kept date, that of message 12.
				Get.OperationManager.Execute("void InternetMessage::RecievePritezaMessages()", null);

				Assert.Equal(new[] { DateTime.MinValue, new DateTime(2025, 4, 1) }, service.Asked);
			}

			// Read after the server is disposed, so the messages come from what was kept, not from
			// the service.
			List<PritezaMessage> messages = (List<PritezaMessage>)Get.OperationManager.Execute("void InternetMessage::GetAllMessages(void)", null);
			Assert.Equal(new uint[] { 11, 12 }, messages.Select(m => m.MessageID));
			// For a Link body the lookup returns the body text itself.
			Assert.Equal("http://127.0.0.1/support", Get.OperationManager.Execute("string InternetMessage::GetMessageBodyByID(uint)", 12u));

			// The form argument is null, and the message id follows it.
			Get.OperationManager.Execute("void InternetMessage::ShowPritezaInternetMessage(Form, messageID)", null, 11u);
			// The shown form is found by its title, the message header, and is closed so it does
			// not stay open.
			Form shown = Application.OpenForms.Cast<Form>().Single(f => f.Text == "New tiles");
			shown.Close();
			PritezaMessage read = (PritezaMessage)Get.OperationManager.Execute("string InternetMessage::GetMessageByID(uint)", 11u);
			Assert.True(read.IsRead);
			// For an Html body the lookup returns the path of a file holding the body.
			Assert.Equal("<b>Tiles</b>", File.ReadAllText((string)Get.OperationManager.Execute("string InternetMessage::GetMessageBodyByID(uint)", 11u)));
		}

		[Fact]
		public void ARemovedMessageIsFirstMarkedDeletedThenGone()
		{
			using (WcfStandIn server = new WcfStandIn(new PremiumStandIn()))
			{
				// Only the primary host is set in this test.
				Get.PritezaSettings.PritezaApplicationServicesHost = server.Host;
				Get.OperationManager.Execute("void InternetMessage::RecievePritezaMessages()", null);
			}

			PritezaMessage message = (PritezaMessage)Get.OperationManager.Execute("string InternetMessage::GetMessageByID(uint)", 12u);
			// The first removal keeps the message but marks it deleted.
			Get.OperationManager.Execute("string InternetMessage::RemoveMessage(PritezaMessage)", message);
			Assert.True(((PritezaMessage)Get.OperationManager.Execute("string InternetMessage::GetMessageByID(uint)", 12u)).IsDeleted);
			// A second removal of the same message drops it, so the lookup by id then yields null.
			Get.OperationManager.Execute("string InternetMessage::RemoveMessage(PritezaMessage)", message);
			Assert.Null(Get.OperationManager.Execute("string InternetMessage::GetMessageByID(uint)", 12u));
		}
	}
}
