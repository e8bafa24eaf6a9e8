/*
 * Adds nothing to MenuProviderBase; it is the factory's fallback and the base of most providers
 * here.
 */
using DralaVan;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands;

public class DefaultMenuProvider : MenuProviderBase
{
}
