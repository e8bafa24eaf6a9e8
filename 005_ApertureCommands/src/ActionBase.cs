/*
 * Abstract base that adds nothing to MenuCommand except a protected parameterless constructor, so
 * only subclasses create instances.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public abstract class ActionBase : MenuCommand
    {
        protected ActionBase() { }
    }
}
