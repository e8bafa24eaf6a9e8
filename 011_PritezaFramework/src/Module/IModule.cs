/*
 * Contract a module implements. Init receives the IFramework and ProcessControls receives a Skin.
 * FinishLoadProperties and ResourceInitCompleted take no arguments. The module exposes its
 * descriptor and display name, a general Resources collection, and one typed collection for each
 * kind of resource: strings, controls, forms, menus, toolbar items and properties.
 */
using Priteza.Framework.Descriptor;
using Priteza.Framework.Module.Resource;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Module
{
	public interface IModule
	{
		void Init(IFramework framework);
		void ProcessControls(Skin.Skin skin);

		void FinishLoadProperties();
        ModuleDescriptor Descriptor { get; }
        string DisplayName { get; }
        void ResourceInitCompleted();

        ResourceCollection Resources { get; }
        StringResourceCollection StringResources { get; }
        ControlResourceCollection ControlResources { get; }
        FormResourceCollection FormResources { get; }
        MenuResourceCollection MenuResources { get; }
        ToolbarItemResourceCollection ToolbarItemResources { get; }
        PropertiesResourceCollection PropertiesResources { get; }
    }
}
