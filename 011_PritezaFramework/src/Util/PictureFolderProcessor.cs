using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Priteza.Datamodel.Tiles;
using static Priteza.Framework.Get;

namespace Priteza.Framework.Util
{
	/// <summary>
	/// This class reads the folder structure and returns the picture names with their real path.
	/// The folder will be defined by the series using its brand and name.
	/// </summary>
	public class PictureFolderProcessor
	{
		#region Private members
		
		/// <summary>
		/// Every list and the folder name are static and reused across calls. This is not
		/// thread-safe, and each call clears the list returned by the previous call of the same
		/// kind.
		/// </summary>
		private static string m_sFolderName;
        private static ArrayList m_PictureNameList = new ArrayList();
        private static readonly List<string> m_BoardNameList = new List<string>();
        private static ArrayList m_PatternNameList = new ArrayList();
		#endregion Private members

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		private PictureFolderProcessor()
		{
		}
		#endregion Constructors

		#region Public methods of class
		
		/// <summary>
		/// Returns the name of the first picture which is in the folder which is defined by the series.
		/// </summary>
		/// <param name="series">The series which will be used to build the folder.</param>
		/// <returns></returns>
		public static string GetFirstPictureName(Series series)
		{
			string sPictureName = "";

			if (series == null)
				return sPictureName;

			// Plain string concatenation: RoomPicturesPath must already end with a separator.
			m_sFolderName = PritezaSettings.RoomPicturesPath + series.Brand.FolderName + "\\" + series.FolderName;

			// The returned list is the shared static one and is cleared on the next call, so copy
			// it if it must be kept.
			ArrayList arrayNameList = PictureNameList(m_sFolderName);
			
			// Which file is "first" depends on the order Directory.GetFiles returns. The files of
			// the root folder come before those of its subfolders.
			if (arrayNameList.Count > 0)
				sPictureName = arrayNameList[0].ToString();

			return sPictureName;
		}

        /// <summary>
        /// Returns an <see cref="ArrayList"/> object which contains picture names in the folder.
        /// If the <c>picturesFolderName</c> contains folders then this routine will be
        /// called recursively by itself.
        /// </summary>
        public static ArrayList PictureNameList(string picturesFolderName)
		{
			m_PictureNameList.Clear();

			m_sFolderName = picturesFolderName;

			if (Directory.Exists(m_sFolderName))
				FillFileNames(m_sFolderName);

			return m_PictureNameList;
		}

        /// <summary>
        /// Fetches the list of board names at the given <paramref name="picturesFolderName"/> and all
        /// of its subfolders.
        /// </summary>
        /// <param name="picturesFolderName">If <c>null</c> or empty string, an empty list is returned.
        /// Otherwise paths to board files (<c>BRD</c> and <c>WBOARD</c> types) are returned
        /// recursively.</param>
        /// <returns>A list of board file names or an empty list, never <c>null</c>.</returns>
        public static IList<string> BoardNameList(string picturesFolderName)
        {
            m_BoardNameList.Clear();

            m_sFolderName = picturesFolderName;

            if (Directory.Exists(m_sFolderName))
                FillBoardNames(m_sFolderName);

            return m_BoardNameList;
        }

        /// <summary>
        /// Fetches the list of pattern names at the given <paramref name="picturesFolderName"/> and all
        /// of its subfolders.
        /// </summary>
        /// <param name="picturesFolderName">If <c>null</c> or empty string, an empty list is returned.
        /// Otherwise paths to pattern files (<c>PAT</c>, and <c>TPAT</c> types) are returned
        /// recursively.</param>
        /// <returns>A list of pattern file names or an empty list, never <c>null</c>.</returns>
        public static ArrayList PatternNameList(string picturesFolderName)
        {
            m_PatternNameList.Clear();

            m_sFolderName = picturesFolderName;

            if (Directory.Exists(m_sFolderName))
                FillPatternNames(m_sFolderName);

            return m_PatternNameList;
        }
        #endregion methodsOfClass

        #region Private methods (file lists)

        private static void FillFileNames(string path)
        {
            FillPictureNames(path);

            // and now the folders
            string[] folders = Directory.GetDirectories(path);

            // if there are no folders return
            if (Directory.GetDirectories(path).Length == 0)
                return;

            foreach (string folder in folders)
                FillFileNames(folder);
        }

        /// <summary>
        /// Recursion descends through every subfolder, so a deep tree or a junction cycle can
        /// recurse without bound.
        /// </summary>
        private static void FillBoardNames(string path)
        {
            // Files directly in the boards root itself are skipped, but its subfolders are still
            // scanned. The comparison is an exact string match, so a trailing separator or
            // different casing defeats it.
            if (PritezaSettings.BoardsPath != path)
                FillBoardNamesImpl(path);

            // and now the folders
            string[] folders = Directory.GetDirectories(path);

            // if there are no folders return
            if (Directory.GetDirectories(path).Length == 0)
                return;

            foreach (string folder in folders)
                FillBoardNames(folder);
        }

        private static void FillPatternNames(string path)
        {
            // Fill pattern picture names
            FillPatternNamesImpl(path);

            // Then recursively iterate over picture directories
            string[] folders = Directory.GetDirectories(path);

            // if there are no folders return
            if (Directory.GetDirectories(path).Length == 0)
                return;

            foreach (string folder in folders)
                FillPatternNames(folder);
        }

        private static void FillPictureNames(string path)
        {
            string[] files = Directory.GetFiles(path);
            if (files.Length == 0)
                return;

            foreach (string fileName in files)
                if (IsPictureExtensionGood(fileName))
                    m_PictureNameList.Add(fileName);
        }

        private static void FillBoardNamesImpl(string path)
        {
            string[] files = Directory.GetFiles(path);
            if (files.Length == 0)
                return;

            foreach (string filename in files)
                if (IsBoard(filename))
                    m_BoardNameList.Add(filename);
        }

        private static void FillPatternNamesImpl(string path)
        {
            string[] files = Directory.GetFiles(path);
            if (files.Length == 0)
                return;

            foreach (string fileName in files)
                if (IsPattern(fileName))
                    m_PatternNameList.Add(fileName);
        }

        /// <summary>
        /// Only .bmp, .jpg, .gif and .png count as pictures, case-insensitively. .jpeg and .tif are
        /// not included.
        /// </summary>
        private static bool IsPictureExtensionGood(string filename)
        {
            if (Path.GetExtension(filename).Length == 0)
            {
                // extension length 0 means no extension
                return false;
            }

            bool bIsPicture = false;
            switch (Path.GetExtension(filename).ToLower(CultureInfo.InvariantCulture))
            {
                case ".bmp":
                    bIsPicture = true;
                    break;
                case ".jpg":
                    bIsPicture = true;
                    break;
                case ".gif":
                    bIsPicture = true;
                    break;
                case ".png":
                    bIsPicture = true;
                    break;

                default:
                    bIsPicture = false;
                    break;
            }
            return bIsPicture;
        }

        public static bool IsBoard(string filename)
        {
            // Path.GetExtension keeps only the last dot, so "a.brd.bak" is not a board.
            if (Path.GetExtension(filename).Length == 0)
            {
                // extension length 0 means no extension
                return false;
            }

            bool isBoard = false;
            switch (Path.GetExtension(filename).ToLower(CultureInfo.InvariantCulture))
            {
                case ".brd":
                case ".wboard":
                    isBoard = true;
                    break;

                default:
                    isBoard = false;
                    break;
            }
            return isBoard;
        }

        public static bool IsPattern(string filename)
        {
            if (Path.GetExtension(filename).Length == 0)
            {
                // extension length 0 means no extension
                return false;
            }

            bool isPattern = false;
            switch (Path.GetExtension(filename).ToLower(CultureInfo.InvariantCulture))
            {
                case ".pat":
                case ".tpat":
                    isPattern = true;
                    break;
                default:
                    isPattern = false;
                    break;
            }
            return isPattern;
        }
        #endregion
	}
}
