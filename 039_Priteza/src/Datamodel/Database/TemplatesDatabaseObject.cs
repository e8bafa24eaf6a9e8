/*
 * Base for database entries that stand for a template file on disk. The constructor requires a
 * non-empty path and derives Name from the file name without its extension. ID, OrderNumber,
 * Description and ThumbnailFileName all return that Name, so they always agree. Subclasses supply
 * only the database type, and Rename changes the name and path together.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public abstract class TemplatesDatabaseObject : IDatabaseObject
    {
        public TemplatesDatabaseObject(
            string templatePath,
            Image preview)
        {
            if (string.IsNullOrEmpty(templatePath))
            {
                throw new ArgumentException("filepath");
            }

            TemplatePath = templatePath;
            Preview = preview;
            // For example, a path "folder/Kitchen A.xml" gives the name "Kitchen A".
            Name = Path.GetFileNameWithoutExtension(templatePath);
        }

        public string ID => Name;

        public string OrderNumber => Name;

        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name { get; private set; }

        public string Description => Name;

        public string TemplatePath { get; private set; }

        public string ThumbnailFileName => Name;

        public Image Preview { get; private set; }

        public IDatabaseSeries Series { get { return null; } }

        public abstract DatabaseTypes DatabaseType { get; }

        public virtual string GetToolTipText()
        {
            return string.Empty;
        }

        public void SetName(string name)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Changes only the stored path and name and keeps the directory; no file is moved. The
        /// extension must include its leading dot, because it is appended directly: newName "B"
        /// with ".xml" in folder "t" gives "t/B.xml".
        /// </summary>
        public void Rename(string newName, string extension)
        {
            var dirPath = Path.GetDirectoryName(TemplatePath);
            TemplatePath = Path.Combine(dirPath, newName + extension);

            Name = newName;
        }
    }
}
