/*
 * Pairs a language ID with a video channel ID and two playlist IDs, all held as plain strings.
 */
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model
{
	[DataContract]
	public class VideoChannelInfo
	{
		[DataMember]
		public string LanguageID { get; set; }

		[DataMember]
		public string ChannelID { get; set; }

		[DataMember]
		public string PlayList1ID { get; set; }

		[DataMember]
		public string PlayList2ID { get; set; }
	}
}
