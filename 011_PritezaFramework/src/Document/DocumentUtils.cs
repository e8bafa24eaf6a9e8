/*
 * Extension methods that build a document's Pictures, Video and Panoramas subfolder paths. Each
 * joins the document's FolderPath with a folder-name constant from ProjectRecord, and nothing is
 * checked or created on disk.
 */
using System.IO;
using Priteza.Datamodel.Document;

namespace Priteza.Framework.Document
{
	public static class DocumentUtils
	{
		public static string PicturesFolder(this Priteza.Datamodel.Document.Document document)
		{
			return Path.Combine(document.FolderPath, ProjectRecord.PICTURES_FOLDER_NAME);
		}

		public static string VideoFolder(this Priteza.Datamodel.Document.Document document)
		{
			return Path.Combine(document.FolderPath, ProjectRecord.VIDEO_FOLDER_NAME);
		}

		public static string PanoramasFolder(this Priteza.Datamodel.Document.Document document)
		{
			return Path.Combine(document.FolderPath, ProjectRecord.PANORAMAS_FOLDER_NAME);
		}
	}
}
