/*
 * Keeps one shared registry of logo images, loaded from a "Logotypes" subfolder of the program
 * data folder and of the user data folder. LoadLogos scans both folders and turns every .png and
 * .jpg file into a Logo. It also fills the three numbered slot images from names stored in the
 * current user settings, and writes a name back into a slot whose setting is empty. The settings
 * use one naming rule throughout: a data-folder logo is stored as its bare name, and a user-folder
 * logo as its name plus ".png". Selection, removal and slot lookup all work on the shared Logos
 * list and the three slot images.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Framework.Forms;
using Priteza.Framework.Settings;

using Priteza.Framework.Diagnostics;
using ImageUI = System.Drawing.Image;

using Priteza.Framework.Util;
using Priteza.Datamodel;
using System.Windows.Forms.VisualStyles;
using Priteza.Framework.Document;

using debug = System.Diagnostics.Debug;

namespace Priteza.Framework.Document
{
    public class LogoManager
    {

        #region singleton pattern

        static LogoManager _Instance;

        public static LogoManager Instance
        {
            // Created on the first read of Instance and reused on every later read.
            get { return _Instance ?? (_Instance = new LogoManager()); }
        }

        protected LogoManager()
        {
            Logo3Image = null;
            Logo2Image = null;
            Logo1Image = null;
        }

        #endregion

        /// <summary>
        /// Stays null until LoadLogos runs; GetLogoByName loads on demand when it finds it null,
        /// and RemoveLogo expects it loaded.
        /// </summary>
        List<Logo> _Logos;

        public List<Logo> Logos
        {
            get { return _Logos; }
            set { _Logos = value; }
        }

        /// <summary>
        /// Rebuilds the list from scratch. The three found-flags are shared by both folder passes,
        /// so once a slot is filled from the data folder the user-folder pass cannot refill it.
        /// </summary>
        public void LoadLogos()
        {
            bool isLogoFoundLoaded1 = false;
            bool isLogoFoundLoaded2 = false;
            bool isLogoFoundLoaded3 = false;
            _Logos = new List<Logo>();
            if (Directory.Exists(LogosPath))
            {
                LoadLogos(LogosPath, ref isLogoFoundLoaded1, ref isLogoFoundLoaded2, ref isLogoFoundLoaded3);
            }

            // When both settings give the same path, that folder is scanned only once, and
            // GetLogoByName and CreateLogo then treat every logo in it as a data-folder logo.
            if (LogosPath != UserLogosPath)
            {
                // The user folder may not exist yet; GetFilenamesFromDirectory then returns null
                // and nothing is loaded from it.
                LoadLogos(UserLogosPath, ref isLogoFoundLoaded1, ref isLogoFoundLoaded2, ref isLogoFoundLoaded3);
            }
        }

        private void LoadLogos(string Path, ref bool isLogoFoundLoaded1, ref bool isLogoFoundLoaded2, ref bool isLogoFoundLoaded3)
        {
            // PNG files are read before JPG files, and LoadLogosHelper skips a name already loaded
            // from the same kind of folder, so "a.png" wins over "a.jpg"; a lone "b.jpg" is copied
            // to "b.png" by CreateLogo.
            string[] filenames = GetFilenamesFromDirectory(Path, "*." + LogoImageExtension);
            if (filenames != null && filenames.Length > 0)
            {
                LoadLogosHelper(filenames, ref isLogoFoundLoaded1, ref isLogoFoundLoaded2, ref isLogoFoundLoaded3);
            }

            filenames = GetFilenamesFromDirectory(Path, "*.jpg");
            if (filenames != null && filenames.Length > 0)
            {
                LoadLogosHelper(filenames, ref isLogoFoundLoaded1, ref isLogoFoundLoaded2, ref isLogoFoundLoaded3);
                // By this point CreateLogo has tried to copy each JPG under a .png name, and the
                // JPG originals are handed to Recycler.Delete.
                MoveJpgFilesToRecycleBin(filenames);
            }
        }

        private void MoveJpgFilesToRecycleBin(string[] filenames)
        {
            // Each file is tried on its own; a failure on one is swallowed and does not stop the
            // rest.
            for (int i = filenames.Length - 1; i >= 0; i--)
            {
                try
                {
                    File.SetAttributes(filenames[i], FileAttributes.Normal);
                    Recycler.Delete(filenames[i]);
                }
                catch (Exception)
                { }
            }
        }

        public string LogosFolderName
        {
            get
            {
                return "Logotypes";
            }
        }

        public string LogosPath
        {
            get
            {
                return Path.Combine(Get.PritezaSettings.PritezaDataPath, LogosFolderName);
            }
        }

        public string UserLogosPath
        {
            get
            {
                return Path.Combine(Get.PritezaSettings.UserDataPath, LogosFolderName);
            }
        }

        public string LogoImageExtension
        {
            get
            {
                return "png";
            }
        }

        /// <summary>
        /// Returns the matching paths, or null when the directory is missing or listing it throws
        /// an IOException, which is reported; callers check for both null and an empty array.
        /// </summary>
        private string[] GetFilenamesFromDirectory(string path, string searchPattern)
        {
            try
            {
                if (!Directory.Exists(path))
                    return null;

                string[] filenames = Directory.GetFiles(path, searchPattern);
                return filenames;
            }
            catch (IOException exc)
            {
                ErrorManager.Report("LogoManager::LoadLogos", "", exc, "Can't get filenames from the directory. " + LogosPath, true);
                return null;
            }
        }
        private void LoadLogosHelper(string[] filenames, ref bool isLogoFoundLoaded1, ref bool isLogoFoundLoaded2, ref bool isLogoFoundLoaded3)
        {
            if (filenames.Length == 0)
                return;
            // All paths in a batch come from one directory, so the first one decides the origin
            // for the whole batch: anything outside LogosPath counts as a user logo. When both
            // folders are the same path this is false.
            bool isUserLogo = !filenames[0].StartsWith(LogosPath);
            string Logo1FileName = Get.PritezaSettings.CurrentUserSettings.Logo1FileName;
            string Logo2FileName = Get.PritezaSettings.CurrentUserSettings.Logo2FileName;
            string Logo3FileName = Get.PritezaSettings.CurrentUserSettings.Logo3FileName;
            // With no slot configured at all, the first file whose bare name starts with "vilogo"
            // becomes the candidate for all three slots, for this batch only;
            // IsLogoDefinedInSettings still decides whether it may take them.
            if (String.IsNullOrEmpty(Logo1FileName) && String.IsNullOrEmpty(Logo2FileName) && String.IsNullOrEmpty(Logo3FileName))
            {
                foreach (string file in filenames)
                {
                    string filename = Path.GetFileNameWithoutExtension(file);
                    if (!string.IsNullOrEmpty(filename) && filename.StartsWith("vilogo"))
                    {
                        Logo1FileName = filename;
                        Logo2FileName = filename;
                        Logo3FileName = filename;
                        break;
                    }
                }
            }
            foreach (string file in filenames)
            {
                string filename = Path.GetFileNameWithoutExtension(file);
                // Files named AR or QRCODE, in any letter case, are left out only in the data
                // folder; a user-folder file with those names is loaded like any other.
                if (!isUserLogo)
                {
                    if (filename.ToUpper() == "AR")
                        continue;
                    if (filename.ToUpper() == "QRCODE")
                        continue;
                }
                // A name already loaded from the same kind of folder is skipped, which keeps a PNG
                // over a JPG of the same name and stops the second helper call for a folder from
                // adding duplicates.
                Logo logo = GetLogoByName(filename, isUserLogo);
                if (logo != null)
                    continue;

                Logo newLogo = CreateLogo(file, isUserLogo);

                Logos.Add(newLogo);

                // Each slot takes the first logo that matches its setting and is then closed, for
                // the rest of this batch and through the ref flags for later batches. One logo may
                // fill several slots.
                if (!isLogoFoundLoaded1)
                {
                    isLogoFoundLoaded1 = IsLogoDefinedInSettings(newLogo, Logo1FileName, 1);
                    if (isLogoFoundLoaded1)
                        Logo1Image = newLogo.Image;
                }
                if (!isLogoFoundLoaded2)
                {
                    isLogoFoundLoaded2 = IsLogoDefinedInSettings(newLogo, Logo2FileName, 2);
                    if (isLogoFoundLoaded2)
                        Logo2Image = newLogo.Image;
                }
                if (!isLogoFoundLoaded3)
                {
                    isLogoFoundLoaded3 = IsLogoDefinedInSettings(newLogo, Logo3FileName, 3);
                    if (isLogoFoundLoaded3)
                        Logo3Image = newLogo.Image;
                }
            }
        }

        bool IsLogoDefinedInSettings(Logo logo, string fileName, int number)
        {
            // A null name is treated like an empty one and has no image extension.
            bool IsImageFileName = !string.IsNullOrEmpty(fileName) && fileName.EndsWith(LogoImageExtension);
            // A setting ending in the image extension can only name a user logo, and one without
            // it only a data-folder logo; any other pairing is no match. Example: setting
            // "corp.png" against user logo "corp" gives "corp.png" from GetLogoSettingsFileName, a
            // match, while a data-folder "corp" is rejected here. The test looks only at the
            // trailing "png" text.
            if (!logo.IsUserLogo && IsImageFileName || logo.IsUserLogo && !IsImageFileName)
                return false;
            if (string.IsNullOrEmpty(fileName))
            {
                // An empty setting lets this logo claim the slot, and its name is written into the
                // settings. Only data-folder logos reach this point, because the check above
                // rejects a user logo when the name is empty.
                return SaveLogoToSettings(logo, number);
            }
            else if (IsImageFileName)
                return GetLogoSettingsFileName(logo) == fileName;
            else
                return logo.Name == fileName;
        }

        /// <summary>
        /// Forcing the flag to false when both folders coincide matches how CreateLogo marks logos
        /// in that case, so lookups still find them. Returns null when no logo matches both name
        /// and origin.
        /// </summary>
        public Logo GetLogoByName(string name, bool isUserLogo = false)
        {
            if (LogosPath == UserLogosPath)
            {
                isUserLogo = false;
            }
            if (Logos == null)
                LoadLogos();
            return Logos.FirstOrDefault(l => l.Name == name && l.IsUserLogo == isUserLogo);
        }

        public Logo CreateLogo(string imagePath, bool isUserLogo)
        {
            if (LogosPath == UserLogosPath)
            {
                isUserLogo = false;
            }
            string name = Path.GetFileNameWithoutExtension(imagePath);
            // The logo's file is always "<name>.png" in the folder for its origin, whatever the
            // source extension; File.Copy copies the bytes unchanged.
            string pngpath = Path.Combine(isUserLogo ? UserLogosPath : LogosPath, name + "." + LogoImageExtension);
            Logo logo = new Logo();
            // An existing PNG is left alone and imagePath stays the source path. If copying fails,
            // the error is swallowed and the image is read from the source path instead.
            if (!File.Exists(pngpath))
            {
                try
                {
                    if (isUserLogo && !Directory.Exists(UserLogosPath))
                        Directory.CreateDirectory(UserLogosPath);
                    File.Copy(imagePath, pngpath);
                    imagePath = pngpath;
                }
                catch (Exception)
                { }
            }

            try
            {
                // Image.FromFile keeps the file open until the image is disposed, which is why
                // RemoveLogo disposes it before deleting the file.
                logo.Image = ImageUI.FromFile(imagePath);
            }
            catch (Exception)
            {
                // An unreadable file still yields a Logo, shown with the skin's NothingFound
                // image.
                logo.Image = Get.SkinManager.GetImageById("NothingFound.png");
            }
            logo.Name = name;
            logo.IsUserLogo = isUserLogo;

            return logo;
        }

        /// <summary>
        /// Writes the logo's settings name into slot 1, 2 or 3 and records the slot on the logo;
        /// any other index changes nothing and returns false. Example: user logo "corp" is stored
        /// as "corp.png", a data-folder "corp" as "corp".
        /// </summary>
        public bool SaveLogoToSettings(Logo logo, int index)
        {
            if (index < 1 || index > 3)
                return false;
            logo.Number = index;
            string fileName = logo.IsUserLogo ? logo.Name + "." + LogoImageExtension : logo.Name;
            switch (index)
            {
                case 1:
                    Get.PritezaSettings.CurrentUserSettings.Logo1FileName = fileName;
                    return true;
                case 2:
                    Get.PritezaSettings.CurrentUserSettings.Logo2FileName = fileName;
                    return true;
                case 3:
                    Get.PritezaSettings.CurrentUserSettings.Logo3FileName = fileName;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Slots are numbered 1 to 3; any other index throws NotSupportedException, here and in
        /// SetPredefinedImage.
        /// </summary>
        public ImageUI GetPredefinedImage(int index)
        {
            switch (index)
            {
                case 1:
                    return Logo1Image;
                case 2:
                    return Logo2Image;
                case 3:
                    return Logo3Image;
                default:
                    throw new System.NotSupportedException("index == " + index);
            }
        }

        public void SetPredefinedImage(int index, ImageUI image)
        {
            switch (index)
            {
                case 1:
                    Logo1Image = image;
                    break;
                case 2:
                    Logo2Image = image;
                    break;
                case 3:
                    Logo3Image = image;
                    break;
                default:
                    throw new System.NotSupportedException("index == " + index);
            }
        }

        public ImageUI Logo1Image { get; set; }

        public ImageUI Logo2Image { get; set; }

        public ImageUI Logo3Image { get; set; }

        public Logo SelectedLogo { get; set; }

        /// <summary>
        /// Reverses the settings naming: "corp.png" looks up user logo "corp", while "corp" looks
        /// up a data-folder logo. SelectedLogo becomes null when nothing matches.
        /// </summary>
        public void SelectLogoByName(string name)
        {
            var isUserLogo = name.EndsWith(LogoImageExtension);
            name = isUserLogo ? Path.GetFileNameWithoutExtension(name) : name;
            SelectedLogo = GetLogoByName(name, isUserLogo);
        }

        /// <summary>
        /// Cleared first so that a cancelled dialog leaves no selection; the shared dialog is
        /// pointed at this manager before it is shown.
        /// </summary>
        public void SelectLogo()
        {
            SelectedLogo = null;

            SelectLogoForm dlg = Priteza.Framework.Forms.CommonForms.Instance.SelectLogoForm;
            dlg.LogoManager = this;

            if (dlg.ShowDialog() == DialogResult.OK)
                SelectedLogo = dlg.SelectedLogo;
        }

        /// <summary>
        /// Only the in-memory slot images whose setting names this logo are cleared; the setting
        /// strings themselves are not changed.
        /// </summary>
        public void RemoveLogo(Logo logo)
        {
            string fileName = GetLogoSettingsFileName(logo);
            if (Get.PritezaSettings.CurrentUserSettings.Logo1FileName == fileName)
                Logo1Image = null;
            if (Get.PritezaSettings.CurrentUserSettings.Logo2FileName == fileName)
                Logo2Image = null;
            if (Get.PritezaSettings.CurrentUserSettings.Logo3FileName == fileName)
                Logo3Image = null;

            if (SelectedLogo != null && SelectedLogo == logo)
                SelectedLogo = null;

            // Disposing releases the file held open since Image.FromFile, so that file handle does
            // not block the delete below.
            logo.Image.Dispose();
            Logos.Remove(logo);
            // Built from the folder the logo was loaded from.
            string fullPath = Path.Combine(logo.IsUserLogo ? UserLogosPath : LogosPath, logo.Name + "." + LogoImageExtension);
            try
            {
                File.SetAttributes(fullPath, FileAttributes.Normal);
                Recycler.Delete(fullPath);

                // A JPG of the same name, if one is still present, is removed as well.
                string jpgPath = Path.Combine(logo.IsUserLogo ? UserLogosPath : LogosPath, logo.Name + ".jpg");
                if (File.Exists(jpgPath))
                {
                    File.SetAttributes(jpgPath, FileAttributes.Normal);
                    Recycler.Delete(jpgPath);
                }
            }
            catch (Exception exc)
            {
                // Any failure is reported; by then the logo is already gone from the list and its
                // image disposed.
                ErrorManager.Report("SelectLogoForm::OnButtonDelete_Click", "", exc, "Cannot remove file: " + fullPath + "\nbecause ", true);
            }
        }
        /// <summary>
        /// Uses the same naming as SaveLogoToSettings, so RemoveLogo and IsLogoDefinedInSettings
        /// can compare against the stored settings.
        /// </summary>
        private string GetLogoSettingsFileName(Logo logo)
        {
            if (!logo.IsUserLogo)
                return logo.Name;
            else
                return logo.Name + "." + LogoImageExtension;
        }
    }
}
