using System.Drawing;
using PritezaAPIs.GalmeRel;
using Priteza.Datamodel.Actions;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.SanitaryObjects.Combinations;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.Events;
using Priteza.Datamodel.GlobalVariables;
using Priteza.Datamodel.Interfaces;
using Priteza.Datamodel.Plan;
using Priteza.Datamodel.SanitaryLayout.SaniLayout;
using Priteza.Datamodel.ShowerDrains;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Utils;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Device;
using Priteza.Datamodel.Priteza.Datamodel.Events;

namespace Priteza.Datamodel.Database
{
    /// <summary>
    /// Sanitary layout template file; only the reported DatabaseType differs from the base.
    /// </summary>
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
