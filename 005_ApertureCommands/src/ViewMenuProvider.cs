/*
 * Primary menu offers only material copy and paste; it derives from MenuProviderBase directly
 * rather than from DefaultMenuProvider.
 */
using DralaVan;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands;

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
