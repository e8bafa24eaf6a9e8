// Stand-in for Google.Apis.YouTube.v3 (YouTubeService, its playlist items and videos resources): only the
// members that MiroTo (021) calls. The service is a real Google.Apis BaseClientService, but it is
// not signed in: executing a request throws GoogleApiException with HTTP status 401
// (Unauthorized) and sends nothing; a video upload (the real Google.Apis ResumableUpload) ends
// failed with that exception.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Services;
using Google.Apis.Upload;
using Google.Apis.YouTube.v3.Data;

namespace Google.Apis.YouTube.v3
{
    public class YouTubeService : BaseClientService
    {
        public YouTubeService(Initializer initializer)
            : base(initializer)
        {
            this.PlaylistItems = new PlaylistItemsResource(this);
            this.Videos = new VideosResource(this);
        }

        public override string Name => "youtube";

        public override string BaseUri => "https://youtube.googleapis.com/";

        public override string BasePath => "";

        public override IList<string> Features => new string[0];

        public virtual PlaylistItemsResource PlaylistItems { get; }

        public virtual VideosResource Videos { get; }

        /// <summary>The failure of every request: the client holds no credential that YouTube accepts.</summary>
        internal GoogleApiException NotAuthorised()
        {
            return new GoogleApiException(this.Name, "The YouTube client is not signed in: the request is not authorised.")
            {
                HttpStatusCode = HttpStatusCode.Unauthorized,
            };
        }
    }

    public class PlaylistItemsResource
    {
        private readonly YouTubeService m_service;

        public PlaylistItemsResource(YouTubeService service)
        {
            this.m_service = service;
        }

        /// <summary>Lists the items of a playlist; part names the item parts to return.</summary>
        public virtual ListRequest List(string part)
        {
            return new ListRequest(this.m_service, part);
        }

        public class ListRequest
        {
            private readonly YouTubeService m_service;

            public ListRequest(YouTubeService service, string part)
            {
                this.m_service = service;
                this.Part = part;
            }

            public virtual string Part { get; private set; }

            public virtual string PlaylistId { get; set; }

            public virtual long? MaxResults { get; set; }

            public virtual string PageToken { get; set; }

            public PlaylistItemListResponse Execute()
            {
                throw this.m_service.NotAuthorised();
            }
        }
    }

    public class VideosResource
    {
        private readonly YouTubeService m_service;

        public VideosResource(YouTubeService service)
        {
            this.m_service = service;
        }

        /// <summary>Uploads a video (the stream, of the given content type) with its metadata; part names the parts of body that are set.</summary>
        public virtual InsertMediaUpload Insert(Video body, string part, Stream stream, string contentType)
        {
            return new InsertMediaUpload(this.m_service, body, part, stream, contentType);
        }

        public class InsertMediaUpload : ResumableUpload<Video, Video>
        {
            private readonly YouTubeService m_service;

            public InsertMediaUpload(YouTubeService service, Video body, string part, Stream stream, string contentType)
                : base(service, "/upload/youtube/v3/videos", "POST", stream, contentType)
            {
                this.m_service = service;
                this.Body = body;
                this.Part = part;
            }

            public virtual string Part { get; private set; }

            /// <summary>The upload session is never opened: the upload fails before it sends anything.</summary>
            public override Task<Uri> InitiateSessionAsync(CancellationToken cancellationToken)
            {
                throw this.m_service.NotAuthorised();
            }
        }
    }
}

namespace Google.Apis.YouTube.v3.Data
{
    public class PlaylistItemListResponse
    {
        public virtual IList<PlaylistItem> Items { get; set; }

        public virtual string NextPageToken { get; set; }
    }

    public class PlaylistItem
    {
        public virtual PlaylistItemSnippet Snippet { get; set; }
    }

    public class PlaylistItemSnippet
    {
        public virtual string Title { get; set; }

        public virtual string ChannelTitle { get; set; }

        public virtual System.DateTime? PublishedAt { get; set; }

        public virtual ResourceId ResourceId { get; set; }

        public virtual ThumbnailDetails Thumbnails { get; set; }
    }

    public class ResourceId
    {
        public virtual string VideoId { get; set; }
    }

    public class ThumbnailDetails
    {
        public virtual Thumbnail High { get; set; }

        public virtual Thumbnail Maxres { get; set; }

        public virtual Thumbnail Medium { get; set; }

        public virtual Thumbnail Standard { get; set; }
    }

    public class Thumbnail
    {
        public virtual string Url { get; set; }
    }

    public class Video
    {
        public virtual VideoSnippet Snippet { get; set; }
    }

    public class VideoSnippet
    {
        public virtual string Title { get; set; }

        public virtual string Description { get; set; }
    }
}
