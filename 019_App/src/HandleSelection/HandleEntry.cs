/*
 * Pairs a handle's thumbnail, which may be null, with its database object ID.
 */
using System.Windows.Media.Imaging;

namespace HandleSelection
{
	internal class HandleEntry
	{
		public HandleEntry(BitmapImage preview, uint databaseId)
		{
			Preview = preview;
			DatabaseID = databaseId;
		}

		public BitmapImage Preview {get; set;}

		public uint DatabaseID {get; set;}
	}
}
