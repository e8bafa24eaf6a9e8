/*
 * Holds the plain data for one video: id, titles, details, image URL and publish time. Thumbnail
 * builds a bitmap from ImageUrl on first read and keeps it for later reads.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Priteza.MiroTo.VideoServices
{
	public class VideoInfoItem
	{
		public VideoInfoItem()
		{
		}

		public VideoInfoItem(string id, string title, string details, string imageUrl)
		{
			Id = id;
			Title = title;
			Details = details;
			ImageUrl = imageUrl;
		}

		public string Id
		{
			get;
			set;
		}

		public string Title
		{
			get;
			set;
		}

		public string ChannelTitle
		{
			get;
			set;
		}

		public string Details
		{
			get;
			set;
		}

		public string ImageUrl
		{
			get;
			set;
		}

		public DateTime? PublishedAt
		{
			get;
			set;
		}

		ImageSource m_casheImage;

		public ImageSource Thumbnail
		{
			get
			{
				// Only a bitmap that was built without error is cached. A null or empty URL, or
				// one that throws, returns null and is tried again on the next read.
				if (m_casheImage != null)
					return m_casheImage;
				BitmapImage bitmapImage = new BitmapImage();
				if (String.IsNullOrEmpty(ImageUrl) != true)
				{
					try
					{
						bitmapImage.BeginInit();
						bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.Default;
						// Only the height is set, so WPF scales the decoded width to keep the
						// aspect ratio.
						bitmapImage.DecodePixelHeight = 150;
						// UriKind.Absolute makes a relative or malformed URL throw, and the catch
						// turns that into null.
						bitmapImage.UriSource = new Uri(ImageUrl, UriKind.Absolute);
						bitmapImage.EndInit();
						m_casheImage = bitmapImage;
					}
					catch (Exception)
					{
						return null;
					}
				}
				else
				{
					return null;
				}
				return bitmapImage;
			}
		}
	}
}
