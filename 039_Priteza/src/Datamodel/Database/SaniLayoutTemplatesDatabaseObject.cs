/*
 * Represents one sanitary layout template file. TemplatesDatabaseObject supplies the path, the
 * name derivation and renaming; this subclass only forwards its arguments and reports
 * SanitaryLayoutTemplates as its database type.
 */
using System.Drawing;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class SaniLayoutTemplatesDatabaseObject : TemplatesDatabaseObject
    {
        public SaniLayoutTemplatesDatabaseObject(
            string templatePath,
            Image preview) :
            base(templatePath, preview)
        {
        }

        public override DatabaseTypes DatabaseType => DatabaseTypes.SanitaryLayoutTemplates;
    }
}
