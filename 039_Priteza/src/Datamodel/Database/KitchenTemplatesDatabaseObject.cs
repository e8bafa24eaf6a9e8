/*
 * Represents one kitchen template file in the database. Path handling, naming and renaming all
 * come from TemplatesDatabaseObject; this subclass only passes the template path and preview to
 * the base constructor and reports KitchenTemplates as its database type.
 */
using System.Collections.Concurrent;
using System.Drawing;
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
    public class KitchenTemplatesDatabaseObject : TemplatesDatabaseObject
    {
        public KitchenTemplatesDatabaseObject(
            string templatePath,
            Image preview) :
            base(templatePath, preview)
        {
        }
        public override DatabaseTypes DatabaseType => DatabaseTypes.KitchenTemplates;
    }
}
