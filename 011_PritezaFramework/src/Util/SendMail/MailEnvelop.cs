/*
 * Plain public-field record summarising one mail message, including an unread flag.
 */
using System;

namespace Priteza.Framework.Util.SendMail{
	public class MailEnvelop{
		public string id;
		public DateTime date;
		public string from;
		public string subject;
		public bool unread;
		public int atts;
	}
}
