/*
 * Base for managers whose items are template files in one folder, each optionally paired with a
 * .jpg preview of the same base name. Subclasses supply the folder and the template extension.
 * This class builds a list of (file path, preview image) pairs that subclasses keep as their
 * cache. It loads the list from disk, optionally converting .xml files to the binary format first.
 * It keeps files and list in step on insert, rename and delete. Templates have no series and no
 * filter support.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Database;
using Priteza.Framework.UI;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
    public abstract class TemplateDatabaseManager : BaseDBManager
    {
        protected string PreviewExtension => ".jpg";
        protected abstract string Extension { get; }

        protected abstract string GetRootPath();

        public abstract TemplatesDatabaseObject CreateNewDatabaseObject(string path, Image preview);

        /// <summary>
        /// Templates have no series: series queries give an empty list or null, and the filter
        /// overload returns null.
        /// </summary>
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }

        /// <summary>
        /// Cuts Extension.Length characters off the end and appends .jpg: with Extension ".bin",
        /// "a.bin" becomes "a.jpg". It relies on the path ending in Extension.
        /// </summary>
        protected string ConvertToPreviewItem(string path)
        {
            return path.Remove(path.Length - Extension.Length) + PreviewExtension;
        }

        /// <summary>
        /// An existing list is returned untouched, so the disk is read only while the cache is
        /// null; v is handed on to GetTemplatesList to convert .xml files first.
        /// </summary>
        protected List<(string filePath, Image preview)> GetItems(List<(string, Image)> list, bool v = false)
        {
            if (list != null)
            {
                return list;
            }
            else
            {
                string[] templates = GetTemplatesList(v);

                list = new List<(string, Image)>();

                foreach (string file in templates)
                {
                    // The last four characters, the length of ".bin", are swapped for .jpg; when
                    // no such file exists the preview stays null.
                    string previewImgPath = file.Remove(file.Length - 4) + PreviewExtension;
                    Image previewImg = null;
                    if (File.Exists(previewImgPath))
                    {
                        // The file is loaded, copied into a second bitmap and the first disposed,
                        // so the kept image does not hold the .jpg open and the preview can later
                        // be moved or deleted.
                        Bitmap bmp = new Bitmap(previewImgPath);
                        previewImg = new Bitmap(bmp);
                        bmp.Dispose();
                    }

                    list.Add((file, previewImg));
                }
            }

            return list;
        }

        protected string[] GetTemplatesList(bool v = false)
        {
            // The folder is created when missing, so the listing below never fails for a fresh
            // install.
            string templatesDirPath = GetRootPath();

            if (!Directory.Exists(templatesDirPath))
            {
                Directory.CreateDirectory(templatesDirPath);
            }

            string[] files = Directory.GetFiles(templatesDirPath, "*" + Extension);
            List<string> list = new List<string>();
            list.AddRange(files);

            // Άμεσο convert στο format του project
            if (v)
            {
                // Each .xml file is encoded to a .bin of the same name and then deleted, so later
                // listings find only the .bin. The new path is added by hand because the earlier
                // GetFiles ran before it existed.
                string[] array = Directory.GetFiles(templatesDirPath, "*.xml");

                for (int l = 0; l < array.Length; l++)
                {
                    string text = array[l];

                    string text2 = text.Replace(".xml", ".bin");
                    Priteza.Framework.DB.IDM.IDMManufacturerDBManager.EncodeXmlToBin(text, text2);
                    File.Delete(text);

                    list.Add(text2);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Returns the index the entry had, or -1 when the list is null, the path is not listed or
        /// deletion throws. On failure the error is reported and the entry stays in the list.
        /// </summary>
        public int RemoveTemplate(List<(string filePath, Image preview)> items, string path)
        {
            if (items == null)
                return -1;

            string previewPath = ConvertToPreviewItem(path);

            for (int i = 0; i < items.Count; i++)
            {
                var itemTuple = items[i];

                if (itemTuple.filePath == path)
                {
                    try
                    {
                        // The template is deleted before its preview, the image and the entry; if
                        // a step throws, the later ones are skipped.
                        File.Delete(path);
                        if (File.Exists(previewPath))
                        {
                            File.Delete(previewPath);
                        }

                        if (itemTuple.preview != null)
                        {
                            itemTuple.preview.Dispose();
                        }

                        items.RemoveAt(i);
                        return i;
                    }
                    catch (Exception ex)
                    {
                        Priteza.Framework.Diagnostics.ErrorManager.Report("Error deleting template: " + path, ex);
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Moves the template to newName plus Extension in the root folder, moves its preview
        /// alongside and updates the entry in place so its position holds. Returns false after a
        /// message box when the target already exists, and false when the item is not listed or a
        /// move throws.
        /// </summary>
        public bool RenameDatabaseObject(TemplatesDatabaseObject templateObject, List<(string filePath, Image preview)> items, string newName, bool replaceBin = false)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var itemTuple = items[i];

                if (itemTuple.filePath == templateObject.TemplatePath)
                {
                    string templateDirectory = GetRootPath();
                    string fullPath = Path.Combine(templateDirectory, newName + Extension);

                    if (File.Exists(fullPath))
                    {
                        PritezaMessageBox.Show(FrameworkStrings.ALREADY_EXIST);
                        return false;
                    }

                    try
                    {
                        string oldPath = itemTuple.filePath;
                        if (replaceBin)
                        {
                            // GetTemplatesList replaces converted .xml files with .bin ones, so an
                            // .xml path in the list is moved from its .bin counterpart.
                            if (oldPath.EndsWith(".xml"))
                            {
                                oldPath = oldPath.Replace(".xml", ".bin");
                            }
                        }

                        File.Move(oldPath, fullPath);
                        templateObject.Rename(newName, Extension);

                        // The preview path comes from the old listed path, and its move is skipped
                        // when no preview file exists.
                        string oldPreview = ConvertToPreviewItem(itemTuple.filePath);
                        if (File.Exists(oldPreview))
                        {
                            File.Move(oldPreview, Path.Combine(templateDirectory, newName + PreviewExtension));
                        }

                        // Replacing the tuple at i keeps the same preview image and the list
                        // order.
                        items.RemoveAt(i);
                        items.Insert(i, (fullPath, itemTuple.preview));
                    }
                    catch (Exception ex)
                    {
                        Priteza.Framework.Diagnostics.ErrorManager.Report("Error renaming template: " + itemTuple.filePath, ex);
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the first entry with the same path in place and returns its index; otherwise
        /// inserts the pair at the front and returns 0.
        /// </summary>
        protected int GetOrInsertItem(List<(string filePath, Image preview)> list, string path, Image previewImg)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException();
            }

            int index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].filePath == path)
                {
                    index = i;
                    break;
                }
            }

            if (index != -1)
            {
                list.RemoveAt(index);
                list.Insert(index, (path, previewImg));
            }
            else
            {
                index = 0;
                list.Insert(0, (path, previewImg));
            }

            return index;
        }

        /// <summary>
        /// Disposes every non-null preview; the list and its entries are left in place, so callers
        /// drop their own reference, as ClearItems does.
        /// </summary>
        protected static void Dispose(List<(string filePath, Image preview)> items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                if (item.preview != null)
                {
                    item.preview.Dispose();
                }
            }
            items = null;
        }
    }
}
