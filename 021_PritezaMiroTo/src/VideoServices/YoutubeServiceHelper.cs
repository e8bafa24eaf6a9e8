/*
 * Gives static access to the YouTube Data API and to the channel's two playlist ids. One service
 * client, built from an API key, is cached with its creation time and replaced once it is more
 * than 50 minutes old. Callers fetch it under a lock on the key string. GetPlaylistItems pages
 * through a playlist into VideoInfoItem objects and returns null after reporting any error, and
 * UploadVideo sends a file as a new video. Playlist ids come from channel info fetched from an
 * online service and kept in a static property, with built-in ids used when that fetch yields
 * nothing.
 */
using System;
using System.Collections.Generic;
using SIO = System.IO;
namespace Priteza.MiroTo.VideoServices
{
	class YoutubeServiceHelper
	{
		private const string PRITEZA_CHANNEL_ID = "YOUR_YOUTUBE_CHANNEL_ID";
		private const string PRITEZA_API_KEY = "YOUR_YOUTUBE_API_KEY";

		private static Priteza.Web.Services.Model.VideoChannelInfo VideoChannel
		{
			get;
			set;
		}
		/// <summary>
		/// Callers get null on any failure, which is a different result from an empty list for a
		/// playlist with no usable items.
		/// </summary>
		public static List<VideoInfoItem> GetPlaylistItems(string youtubePlaylistId)
		{
			try
			{
				return GetPlaylistItemsInternal(youtubePlaylistId);
			}
			catch(Exception ex)
			{
				Priteza.Framework.Diagnostics.ErrorManager.Report("YoutubeServiceHelper::GetPlaylistItems(string youtubePlaylistId)", ex);
			}
			return null;
		}

		/// <summary>
		/// Item1 is the time the client was created and Item2 is the client.
		/// </summary>
		static Tuple<DateTime, Google.Apis.YouTube.v3.YouTubeService> s_youTubeServiceData;
		static Google.Apis.YouTube.v3.YouTubeService GetYouTubeService()
		{
			if (s_youTubeServiceData != null)
			{
				// A client up to 50 minutes old is reused, and one that is 51 minutes old is
				// replaced.
				if ((DateTime.Now - s_youTubeServiceData.Item1).TotalMinutes <= 50)
					return s_youTubeServiceData.Item2;
			}

			Google.Apis.YouTube.v3.YouTubeService newYT = new  Google.Apis.YouTube.v3.YouTubeService(new Google.Apis.Services.BaseClientService.Initializer()
			{
				ApiKey = PRITEZA_API_KEY,
				ApplicationName = "PriteZa"
			});
			// The old client is disposed only after its replacement has been built.
			if (s_youTubeServiceData != null)
				((Google.Apis.Services.BaseClientService)s_youTubeServiceData.Item2).Dispose();

			s_youTubeServiceData = new Tuple<DateTime, Google.Apis.YouTube.v3.YouTubeService>(DateTime.Now, newYT);
			return newYT;
		}

		/// <summary>
		/// Uploads the video file with its title and description through the videos insert of the
		/// service. The outcome is the upload's: a refused upload ends Failed with the service's
		/// exception.
		/// </summary>
		public static Google.Apis.Upload.IUploadProgress UploadVideo(string videoFile, string title, string description)
		{
			Google.Apis.YouTube.v3.YouTubeService youtubeService;
			// The lock covers only the check-and-replace in GetYouTubeService. The upload itself
			// runs outside it.
			lock(PRITEZA_API_KEY)
			{
				youtubeService = GetYouTubeService();
			}
			var video = new Google.Apis.YouTube.v3.Data.Video();
			video.Snippet = new Google.Apis.YouTube.v3.Data.VideoSnippet() { Title = title, Description = description };
			// The file stays open for the whole upload, and the using block closes it once Upload
			// returns. A missing file throws here and is not caught.
			using (SIO.FileStream stream = SIO.File.OpenRead(videoFile))
			{
				return youtubeService.Videos.Insert(video, "snippet", stream, "video/*").Upload();
			}
		}

		private static List<VideoInfoItem> GetPlaylistItemsInternal(string youtubePlaylistId)
		{
			List<VideoInfoItem> itemArray = new List<VideoInfoItem>();
			Google.Apis.YouTube.v3.YouTubeService youtubeService;
			lock(PRITEZA_API_KEY)
			{
				youtubeService = GetYouTubeService();
			}
			// An empty token requests the first page. The loop ends when a response carries no
			// NextPageToken.
			string next = "";
			while (next != null)
			{
				var playlistItemsListRequest = youtubeService.PlaylistItems.List("snippet, contentDetails");
				playlistItemsListRequest.PlaylistId = youtubePlaylistId;
				playlistItemsListRequest.MaxResults = 50;
				playlistItemsListRequest.PageToken = next;

				var playlistItemsListResponse = playlistItemsListRequest.Execute();

				foreach (var playlistItem in playlistItemsListResponse.Items)
				{
					// Items with none of the four thumbnail sizes are skipped. ImageUrl is taken
					// only from Medium, though, so an item that has just High gets a null ImageUrl
					// and a null Thumbnail.
					if (playlistItem.Snippet.Thumbnails != null && 
						(playlistItem.Snippet.Thumbnails.High != null ||
						playlistItem.Snippet.Thumbnails.Maxres != null ||
						playlistItem.Snippet.Thumbnails.Medium != null ||
						playlistItem.Snippet.Thumbnails.Standard != null))
					{
						itemArray.Add(new VideoInfoItem()
						{
							Id = playlistItem.Snippet.ResourceId.VideoId,
							Title = playlistItem.Snippet.Title,
							ChannelTitle = playlistItem.Snippet.ChannelTitle,
							ImageUrl = playlistItem.Snippet.Thumbnails.Medium?.Url
							,PublishedAt =  playlistItem.Snippet.PublishedAt
						});
					}
				}
				next = playlistItemsListResponse.NextPageToken;
			}
			return  itemArray;
		}
		
		public static String GetTutorialPlayListID(string language)
		{
			// PlayList1ID serves as the tutorial playlist and PlayList2ID as the recent-videos
			// playlist.
			return GetVideoChannel(language).PlayList1ID;
		}

		public static String GetRecentVideosPlayListID(string language)
		{
			return GetVideoChannel(language).PlayList2ID;
		}

		static Priteza.Web.Services.Model.VideoChannelInfo GetVideoChannel(string language)
		{
			// A cached channel is reused only when its LanguageID equals the requested language.
			if (VideoChannel != null && VideoChannel.LanguageID == language)
				return VideoChannel;

			if (VideoChannel == null || VideoChannel.LanguageID != language)
			{
				try
				{
					// The fetch takes no language, so its result is kept whatever its LanguageID
					// is. If the fetch throws, the earlier cached channel stays and is returned
					// below, even though it is for another language.
					VideoChannel = Priteza.MiroTo.OnlineServices.Priteza360Helper.GetVideoChannelInfo();
				}
				catch(Exception ex)
				{
					Priteza.Framework.Diagnostics.ErrorManager.Report("YoutubeServiceHelper::GetVideoChannel", ex);
				}
			}
			// The default channel is not stored, so the next call tries the fetch again.
			if (VideoChannel == null)
				return CreateDefaultVideoChannel(language);

			return VideoChannel;
		}

		static Priteza.Web.Services.Model.VideoChannelInfo CreateDefaultVideoChannel(string language)
		{
			Priteza.Web.Services.Model.VideoChannelInfo retVal = new Priteza.Web.Services.Model.VideoChannelInfo();
			retVal.LanguageID = language;
			String playlist1ID = String.Empty;
			// Only the exact string German picks the German ids, and any other value, null
			// included, gets the other set. The first playlist id is the same in both branches.
			if (language == "German")
				playlist1ID = "PL3ixeK-92_G5Mk_cCrFJYmEMBJiEWwwCz";
			else
				playlist1ID = "PL3ixeK-92_G5Mk_cCrFJYmEMBJiEWwwCz";
			String playlist2ID = String.Empty;
			if (language == "German")
				playlist2ID = "PL3ixeK-92_G4N78TZ85sgvdn534zpxElV";
			else
				playlist2ID = "PL3ixeK-92_G7dyQpRaAajcBXqZUkcVDOO";
			retVal.PlayList1ID = playlist1ID;
			retVal.PlayList2ID = playlist2ID;
			return retVal;
		}
	}
}
