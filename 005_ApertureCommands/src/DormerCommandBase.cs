/*
 * Abstract base shared by the dormer menu commands; it adds nothing to MenuCommand.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public abstract class DormerCommandBase : MenuCommand
    {
        protected DormerCommandBase()
        {
        }
    }
}
