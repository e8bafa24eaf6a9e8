using ApertureCommands;

namespace DralaVan
{
	// The wall explorer's menu entries. "Attributes" and "Open in dialog" open the current wall's
	// properties dialog, as the wall's context menu does. This version of the program has no command
	// behind the others (nothing in the commit applies tree data to a ribbon, loads wall defaults,
	// edits skins, or links to a product page), so each is a named entry shown disabled.

	public class ApplyTreeDataOnRibbonAction : CommandAction
	{
		public ApplyTreeDataOnRibbonAction() : base("Apply on ribbon") { }
		public override bool Enabled => false;
		public override void Execute() { }
	}

	public class AttributesAction : ActionItem
	{
		public AttributesAction() : base("Attributes", new WallPropertiesAction()) { }
	}

	public class OpenInFormDialogAction : ActionItem
	{
		public OpenInFormDialogAction() : base("Open in dialog", new WallPropertiesAction()) { }
	}

	public class LoadDefaultsAction : CommandAction
	{
		public LoadDefaultsAction() : base("Load defaults") { }
		public override bool Enabled => false;
		public override void Execute() { }
	}

	public class GoToOwnProductAction : CommandAction
	{
		public GoToOwnProductAction() : base("Go to product") { }
		public override bool Enabled => false;
		public override void Execute() { }
	}

	public class ManageSkinsAction : CommandAction
	{
		public ManageSkinsAction() : base("Manage skins") { }
		public override bool Enabled => false;
		public override void Execute() { }
	}

	public class CreateSkinsWithEdgesAction : CommandAction
	{
		public CreateSkinsWithEdgesAction() : base("Create skins with edges") { }
		public override bool Enabled => false;
		public override void Execute() { }
	}
}
