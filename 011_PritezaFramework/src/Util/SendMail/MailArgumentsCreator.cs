using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.VisualBasic;

namespace Priteza.Framework.Util.SendMail{
	/// <summary>
	/// Builds the single command-line string passed to the external mail helper.
	/// </summary>
	public class MailArgumentsCreator{
		private const string W_HANDLE = "---WinHandle:";
		private const string ATTACHMENTS = "---Attachments:";
		private const string RECIPIENT = "---Recipient:";
		private const string SUBJECT = "---Subject:";
		private const string BODY = "---Body:";
		private const string SHOW_MAIL_CLIENT = "---ShowMailClient:";

		private IntPtr MWindowsHandle = IntPtr.Zero;
		private List<string> MAttachments = new List<string>();
		/// <summary>
		/// Default recipient, used unless SetRecipient is called.
		/// </summary>
		private string MRecipient = "report@mailhost.example";
		private string MSubject = "";
		private string MBody = "";

		public MailArgumentsCreator(){
		}

		public bool ShowMailClient{
			get;set;
		}

		/// <summary>
		/// Set the the handle of the main form.
		/// </summary>
		public void SetWinHandle(IntPtr handle){
			MWindowsHandle = handle;
		}

		/// <summary>
		/// Add attachment to the mail. All attachments are joined by the '|' simbol (pipe) in the argument.
		/// </summary>
		public void AddAttachment(string fileName){
			MAttachments.Add(fileName);
		}

		/// <summary>
		/// Set recipient of the e-mail.
		/// </summary>
		public void SetRecipient(string recipient){
			MRecipient = recipient;
		}

		/// <summary>
		/// Set subject of the e-mail.
		/// </summary>
		public void SetSubject(string subject){
			MSubject = subject;
		}

		/// <summary>
		/// Set the body of e-mail.
		/// </summary>
		public void SetBody(string body){
			MBody = body;
		}

		/// <summary>
		/// Get all the created argument to be send to the Send Email program.
		/// </summary>
		public string GetArgument(){
			// Each value is wrapped in double quotes after its marker; a value that itself
			// contains a double quote will break this format.
			return W_HANDLE + "\"" + MWindowsHandle.ToString() + "\" " +
				ATTACHMENTS + "\"" + CreateAttachmentArgument() + "\" " +
				RECIPIENT + "\"" + MRecipient + "\" " +
				SUBJECT + "\"" + MSubject + "\" " +
				BODY + "\"" + MBody + "\" " +
				SHOW_MAIL_CLIENT + "\"" + ShowMailClient.ToString() + "\"";
		}

		/// <summary>
		/// Joins attachment paths with '|', for example "a.log" and "b.ini" give "a.log|b.ini";
		/// with no attachments the result is empty.
		/// </summary>
		private string CreateAttachmentArgument(){
			string att = string.Empty;
			foreach (string file in MAttachments){
				// The check keeps a separator out of the front of the string.
				if (!string.IsNullOrEmpty(att)){
					att += "|";
				}
				att += file;
			}
			return att;
		}
	}
}
