/*
 * Packs board and pattern folders into zip archives with a ".bor" or ".pats" extension, and
 * unpacks them again. A full export zips the whole boards or patterns root. A brand or series
 * export goes through DoExport, which first copies the sub-folder into a temporary tree shaped
 * "name\brand\series". The archive therefore keeps the brand and series folders relative to the
 * root. Imports extract into a temporary folder named after the archive, copy that folder into the
 * root, then delete it. CompareFiles is a byte-for-byte file comparison, and MergeDirectory calls
 * it to skip copies of identical files.
 */
using System;
using System.IO;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework.DB.Tile.Tools
{
   public class BoardPaternDataManager
   {
      /// <summary>
      /// Extensions are appended to the caller's path on export, and added on import only when the
      /// given path has none.
      /// </summary>
      const string boardExt = ".bor";
      const string paternExt = ".pats";

      /// <summary>
      /// Zips the entire BoardsPath folder into pathToFile with ".bor" appended, so pathToFile
      /// should be given without an extension.
      /// </summary>
      public static void ExportBoards(string pathToFile)
      {
         Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper zip = new Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper();
         zip.CreateZip(pathToFile + boardExt, Get.PritezaSettings.BoardsPath, true, "", "*", false);
      }

      public static void ExportBoards(Priteza.Datamodel.Tiles.Series series, string pathToFile)
      {
			// BoardsPath is joined by plain concatenation, so it must end with a separator; e.g.
			// "C:\B\" plus brand "BrandA" and series "S1" gives "C:\B\BrandA\S1".
			string path = Get.PritezaSettings.BoardsPath + series.Brand.FolderName + @"\" + series.FolderName;
         DoExport(series.Brand.FolderName, series.FolderName, path, pathToFile, boardExt);
      }

		public static void ExportBoards(Priteza.Datamodel.Tiles.Brand brand, string pathToFile)
      {
			string path = Get.PritezaSettings.BoardsPath + brand.FolderName;
         // An empty series name makes DoExport stop the temporary tree at the brand folder,
         // because Path.Combine(x, "") returns x.
         DoExport(brand.FolderName, "", path, pathToFile, boardExt);
      }

      /// <summary>
      /// Same as the full board export, but zips PatternsPath and uses the ".pats" extension.
      /// </summary>
      public static void ExportPatterns( string pathToFile)
      {
         Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper zip = new Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper();
         zip.CreateZip(pathToFile+ paternExt, Get.PritezaSettings.PatternsPath, true, "", "*", false);
      }

		public static void ExportPatterns(Priteza.Datamodel.Tiles.Brand brand, string pathToFile)
      {
			// As with boards, PatternsPath must end with a separator for this concatenation to
			// form a valid path.
			string path = Get.PritezaSettings.PatternsPath + brand.FolderName;
         DoExport(brand.FolderName, "", path, pathToFile, paternExt);
      }

      public static void ExportPatterns(Priteza.Datamodel.Tiles.Series series, string pathToFile)
      {
			string path = Get.PritezaSettings.PatternsPath + series.Brand.FolderName + @"\" + series.FolderName;
         DoExport(series.Brand.FolderName, series.FolderName, path, pathToFile, paternExt);
      }

      public static void ImportBoards(string pathToFile)
      {
         // Lets callers pass a bare name; "set1" becomes "set1.bor" before extraction.
         if (Path.GetExtension(pathToFile) == string.Empty)
         {
            pathToFile += boardExt;
         }

         // The temporary folder is named after the archive without its extension, e.g.
         // TempPath\set1 for "D:\in\set1.bor".
         string tempPath = Path.Combine(Get.PritezaSettings.TempPath, Path.GetFileNameWithoutExtension(pathToFile));
         if (Directory.Exists(tempPath))
         {
            // Clears leftovers from an earlier import, so that only this archive's contents are
            // copied into the boards root.
            new DeleteDirectoryOperation(tempPath, false).Run();
         }

         Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper zip = new Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper();
         zip.ExtractZip(pathToFile, tempPath, "", "*");

         // The extracted tree mirrors the boards root, so brand and series folders from the
         // archive land in their matching places under BoardsPath.
         new CopyDirectoryOperation(tempPath, Get.PritezaSettings.BoardsPath, ExistingFilesBehavior.OverwriteOlder,
                                    ExistingFilesBehavior.PromptUser, ExistingFilesBehavior.OverwriteOlder).Run();

         new DeleteDirectoryOperation(tempPath, false).Run();
      }

      public static void ImportPatterns(string pathToFile)
      {
         if (Path.GetExtension(pathToFile) == string.Empty)
         {
            pathToFile += paternExt;
         }

         string tempPath = Path.Combine(Get.PritezaSettings.TempPath, Path.GetFileNameWithoutExtension(pathToFile));
         if (Directory.Exists(tempPath))
         {
            new DeleteDirectoryOperation(tempPath, false).Run();
         }

         Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper zip = new Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper();
         zip.ExtractZip(pathToFile, tempPath, "", "*");


         // If extraction produced no folder, the copy and the cleanup are both skipped, and
         // nothing is changed under PatternsPath.
         if (Directory.Exists(tempPath))
         {
            new CopyDirectoryOperation(tempPath, Get.PritezaSettings.PatternsPath, ExistingFilesBehavior.OverwriteOlder,
                                       ExistingFilesBehavior.PromptUser, ExistingFilesBehavior.OverwriteOlder).Run();

            new DeleteDirectoryOperation(tempPath, false).Run();
         }
      }

		/// <summary>
		/// Builds TempPath\folderName\brand\series, copies sourcePath into it, zips
		/// TempPath\folderName into the target directory, then deletes TempPath\folderName. With
		/// targetFile "D:\out\set1", brand "BrandA" and series "S1", the archive becomes
		/// "D:\out\set1.bor" and holds BrandA\S1\....
		/// </summary>
		private static void DoExport(string brand, string series, string sourcePath, string targetFile, string extension)
		{
			string directoryPath = Path.GetDirectoryName(targetFile);
			// Any extension on targetFile is dropped here; only the extension argument is used for
			// the archive name.
			string folderName = Path.GetFileNameWithoutExtension(targetFile);

			//create a temp folder structure
			string internalFolder = Path.Combine(Get.PritezaSettings.TempPath, Path.Combine(Path.Combine(folderName, brand), series));
			if (Directory.Exists(internalFolder))
			{
				Directory.Delete(internalFolder, true);
			}

			// If sourcePath does not exist, CopyDirectory still creates the empty internal folder,
			// so the archive holds only the empty brand or series folders.
			CopyDirectory(sourcePath, internalFolder);

			//create zip
			Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper zip = new Priteza.Framework.Util.ZipCompression.Zip.ZipCompressionHelper();
			string sourceFolder = Path.Combine(Get.PritezaSettings.TempPath, folderName);
			zip.CreateZip(Path.Combine(directoryPath, folderName + extension), sourceFolder, true, "", "*", false);
			// The temporary tree is deleted after zipping, so it is gone once the export finishes
			// normally.
			Directory.Delete(sourceFolder, true);
		}

		/// <summary>
		/// Recursive copy that overwrites existing files in the target; subfolders recurse with the
		/// target extended by the entry's name.
		/// </summary>
		private static void CopyDirectory(string sourcePath, string targetPath)
		{
			// A trailing separator is ensured because child paths are built by plain string
			// concatenation with Path.GetFileName.
			if (targetPath[targetPath.Length - 1] != Path.DirectorySeparatorChar)
			{
				targetPath += Path.DirectorySeparatorChar;
			}

			if (!Directory.Exists(targetPath))
			{
				Directory.CreateDirectory(targetPath);
			}

			// The target is created before this check, so a missing source still leaves an empty
			// target folder.
			if (!Directory.Exists(sourcePath))
			{
				return;
			}

			string[] fileList = Directory.GetFileSystemEntries(sourcePath);
			foreach (string file in fileList)
			{
				if (Directory.Exists(file))
				{
					CopyDirectory(file, targetPath + Path.GetFileName(file));
				}
				else
				{
					File.Copy(file, targetPath + Path.GetFileName(file), true);
				}
			}
		}

      /// <summary>
      /// Copies files from sourcePath into targetPath. A file is skipped when an identical one is
      /// found there. A name clash with a different file is resolved by copying under a name from
      /// FileNameGenerator, so no existing file is replaced. Subfolders are handed to
      /// CopyDirectory, which overwrites.
      /// </summary>
      private static void MergeDirectory(string sourcePath, string targetPath)
      {
         if (targetPath[targetPath.Length - 1] != Path.DirectorySeparatorChar)
         {
            targetPath += Path.DirectorySeparatorChar;
         }

         if (!Directory.Exists(targetPath))
         {
            Directory.CreateDirectory(targetPath);
         }

         if (!Directory.Exists(sourcePath))
         {
            return;
         }

         string[] fileList = Directory.GetFileSystemEntries(sourcePath);
         foreach (string file in fileList)
         {
            if (Directory.Exists(file))
            {
					CopyDirectory(file, targetPath + Path.GetFileName(file));
            }
            else
            {
               //compare if the files are equal
               bool identicalFound = false;
               foreach (string currfile in Directory.GetFiles(targetPath, file))
               {
                  if (CompareFiles(file, currfile))
                  {
                     identicalFound = true;
                     break;
                  }
               }

               if (!identicalFound)
               {
                  // When a same-named but different file exists, GenerateNextFileName supplies the
                  // alternative target name.
                  string targetFile = targetPath + Path.GetFileName(file);
                  if (File.Exists(targetFile))
                  {
                     targetFile = FileNameGenerator.GenerateNextFileName(targetFile);
                  }

                  File.Copy(file, targetFile, true);
               }
            }
         }
      }


      /// <summary>
      /// Returns true only when both files open, have equal length and match in every 1024-byte
      /// block. An open failure gives false. An IOException while reading is reported to
      /// ErrorManager and also gives false.
      /// </summary>
      public static bool CompareFiles(string file1, string file2)
      {
         int file1byte;

         // Open the two files.
         FileStream fs1;
         try
         {
            fs1 = new FileStream(file1, FileMode.Open);
         }
         catch (FileNotFoundException)
         {
            return false;
         }
         catch (Exception)
         {
            return false;
         }

         FileStream fs2;
         try
         {
            fs2 = new FileStream(file2, FileMode.Open);
         }
         catch (FileNotFoundException)
         {
            fs1.Close();
            return false;
         }
         catch (Exception)
         {
            return false;
         }

         try
         {
            // Check the file sizes. If they are not the same, the files
            // are not the same.
            if (fs1.Length != fs2.Length)
            {
               return false;
            }

            // Read and compare a block from each file until either a
            // non-matching set of bytes is found or until the end of
            // file1 is reached.
            byte[] buff1 = new byte[1024];
            byte[] buff2 = new byte[1024];
            do
            {
               // Only the bytes actually read from file1 are compared. The loop ends when that
               // read returns 0 at end of file, so two empty files compare as equal.
               file1byte = fs1.Read(buff1, 0, 1024);
               fs2.Read(buff2, 0, 1024);
               for (int i = 0; i < file1byte; i++)
               {
                  if (buff1[i] != buff2[i])
                  {
                     return false;
                  }
               }
            }
            while (file1byte != 0);
         }
         catch (IOException ex)
         {
            Priteza.Framework.Diagnostics.ErrorManager.Report("BoardPaternDataManager.cs", ex);
            return false;
         }
         finally
         {

            // Closing here also runs after the early returns inside the try, for size mismatches
            // and differing bytes.
            fs1.Close();
            fs2.Close();
         }
         // Return the success of the comparison.
         return true;
      }

   }
}
