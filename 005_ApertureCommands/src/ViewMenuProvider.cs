using Priteza.Chronos.Services;
using DralaVan;
using DralaVan.CustomObjectCommands;
using Priteza.Datamodel.Architect.Decorations;
using Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands;

/// <summary>
/// Derives from MenuProviderBase directly; it offers only copying and pasting of materials.
/// </summary>
public class ViewMenuProvider : MenuProviderBase
{
	protected override EntryGroup BuildPrimaryMenu(ViewModes viewMode)
	{
		return new EntryGroup
		{
			new CopyMaterialCommand(),
			new PasteMaterialCommand()
		};
	}
}
