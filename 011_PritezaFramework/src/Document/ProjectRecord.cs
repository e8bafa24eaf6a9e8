/*
 * Describes one saved project by its name and folder, and derives its paths from them: the .vpr
 * file, the preview image, and subfolders under the project folder or under its Data folder. The
 * cached preview image and the last-write time are non-serialized and filled on first read.
 * ProjectFolder must be set before any path property, Exists or GetNameForDisplay is used.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Priteza.Framework.UI;

namespace Priteza.Framework.Document
{
	[Serializable()]
	public class ProjectRecord
	{
		private string m_name;
		private string m_projectFolder;
		[NonSerialized()]
		private System.Drawing.Image m_previeImageCash;
		public const string PICTURES_FOLDER_NAME = "Pictures";
		public const string DATA_FOLDER_NAME = "Data";
		public const string VIDEO_FOLDER_NAME = "Video";
		public const string TILE_IMAGES_FOLDER_NAME = "TileImages";
		public const string TEXTURE_IMAGES_FOLDER_NAME = "TextureImages";
		public const string OUTPUT = "Output";
		public const string UNTITLED_PROJECT_NAME = "Untitled";
		public const string CUSTOMER_PHOTOS_NAME = "CustomerPhotos";
		public const string BASKET_FOLDER_NAME = "Basket";
		public const string VARIATIONS_FOLDER_NAME = "Variations";
		public const string TILE_VARIATIONS_FOLDER_NAME = "Tiling";
		public const string SANI_VARIATIONS_FOLDER_NAME = "Sanitary";
		public const string PANORAMAS_FOLDER_NAME = "Panoramas";
	
		/// <summary>
		/// DateTime.MinValue means not yet read; a deserialized record gets the default DateTime,
		/// which equals MinValue, so LastWriteTime reads the file again.
		/// </summary>
		[NonSerialized()]
		private DateTime ivm = DateTime.MinValue;

		#region Constructors/Destructor

		public ProjectRecord(string name)
		{
			m_name = name;
		}
		//-------------------

		public ProjectRecord(System.IO.FileInfo fileInfo)
		{
			m_name = Path.GetFileNameWithoutExtension(fileInfo.Name);
			// Taking the time from the FileInfo lets LastWriteTime skip the disk read for records
			// built from a file listing.
			ivm = fileInfo.LastWriteTime;
		}
		#endregion

		#region Properties

		public string Name
		{
			get { return m_name;}
			set { m_name = value; }
		}
		public string ProjectFileName
		{
			// Joined with a literal backslash, so folder D:\Work\Bath and name Bath give
			// D:\Work\Bath\Bath.vpr.
			get { return this.ProjectFolder + @"\" + this.Name + ".vpr"; }
		}
		//-------------------

		public string ThumbnailFilename
		{
			get 
			{
				return Path.Combine(ProjectFolder, "preview.jpg");
			}
		}

		public string ProjectFolder
		{
			get { return m_projectFolder; }
			set { m_projectFolder = value; }
		}

		public string GetRelativeProjectFolder()
		{
			// Removes the full projects root from the full folder path by string replacement: root
			// D:\Work and folder D:\Work\Bath give \Bath, while a folder outside the root comes
			// back whole.
			string full = Path.GetFullPath(Get.PritezaSettings.ProjectsPath);

			string relative = Path.GetFullPath(ProjectFolder).Replace(full, "");
			return relative;
		}
		
		//--------------

		public Image PreviewImage
		{
			get
			{
				// Once loaded, the image stays cached, so later changes to preview.jpg are not
				// seen by this record.
				if (m_previeImageCash == null)
				{					
					try
					{
						string imFile = ProjectFolder + @"\preview.jpg";
								
						using (Stream strOpen = System.IO.File.OpenRead(imFile))
						using (Image loaded = Image.FromStream(strOpen))
						{
							// Copying into a new Bitmap lets the stream and decoded image be
							// disposed, releasing the file.
							m_previeImageCash = new Bitmap(loaded);
						}
					}
					catch (System.IO.IOException)
					{
						// A missing or unreadable file (IOException) or invalid image data
						// (ArgumentException) yields the skin placeholder, which is then cached
						// like a real preview.
						m_previeImageCash = Get.SkinManager.GetImageById(@"\ImageListView\NA_big.jpg");
					}
					catch (System.ArgumentException)
					{
						m_previeImageCash = Get.SkinManager.GetImageById(@"\ImageListView\NA_big.jpg");
					}
				}
				return m_previeImageCash;
			}
		}

		public DateTime LastWriteTime {
			get
			{
				if (ivm == DateTime.MinValue)
				{
					FileInfo fi = new FileInfo(ProjectFileName);
					ivm = fi.LastWriteTime;
				}
				return ivm;
			}
		}

		public string VariationsFolder
		{
			get	{return Path.Combine(ProjectFolder, VARIATIONS_FOLDER_NAME);}
		}

		public string SanitaryVariationsFolder
		{
			get{return Path.Combine(ProjectFolder, VARIATIONS_FOLDER_NAME, SANI_VARIATIONS_FOLDER_NAME);}
		}
		public string TilingVariationsFolder
		{
			get{return Path.Combine(ProjectFolder, VARIATIONS_FOLDER_NAME, TILE_VARIATIONS_FOLDER_NAME);}
		}

		public string PicturesFolder
		{
			get { return Path.Combine(this.ProjectFolder, PICTURES_FOLDER_NAME); }
		}
		public string PanoramasFolder
		{
			get { return Path.Combine(this.ProjectFolder, PANORAMAS_FOLDER_NAME); }
		}	

		public string DataFolder
		{
			get { return Path.Combine(this.ProjectFolder, DATA_FOLDER_NAME) ; }
		}

		public string VideoFolder
		{
			get { return Path.Combine(this.ProjectFolder, VIDEO_FOLDER_NAME); }
		}

		public string TileImagesFolder
		{
			get { return Path.Combine(this.DataFolder, TILE_IMAGES_FOLDER_NAME); }
		}

		public string TextureImagesFolder
		{
			get { return Path.Combine(this.DataFolder, TEXTURE_IMAGES_FOLDER_NAME); }
		}

		public string OutputFolder
		{
			get { return Path.Combine(this.DataFolder, OUTPUT); }
		}

		public string BasketFolder
		{
			get { return Path.Combine(this.DataFolder, BASKET_FOLDER_NAME); }
		}

		public string CustomerPhotos
		{
			get { return Path.Combine(this.DataFolder, CUSTOMER_PHOTOS_NAME); }
		}
		#endregion

		#region Methods
		public bool Exists()
		{
			// A record exists only when both the folder and its .vpr file are present.
			if (!Directory.Exists(ProjectFolder))
			{
				return false;
			}
			if (!System.IO.File.Exists(ProjectFileName))
			{
				return false;
			}
			return true;
		}
		

		/// <summary>
		/// Лок в юникоде - \x1F512
		/// </summary>
		public static string GetLockSymbol()
		{
			// The hex text is read two characters at a time, each pair parsed as a base-16 byte,
			// and the bytes decoded as UTF-8.
			string hex = "f09f9492";
			int numChars = hex.Length;
			byte[] bytes = new byte[numChars / 2];
			for (int i = 0; i < numChars; i += 2)
				bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
			return new string(Encoding.UTF8.GetChars(bytes));
		}

		public string GetNameForDisplay()
		{
			// Read-only projects show as the symbol, a space and the name; others as the name
			// alone.
			if (DocumentReadOnlyManager.CheckProjectIsReadOnly(ProjectFileName, false))
			{
				return GetLockSymbol() + " " + Name;
			}
			else
			{
				return Name;
			}
		}
		#endregion
	}
}
