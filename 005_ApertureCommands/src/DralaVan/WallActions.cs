namespace DralaVan
{
	// The wall explorer's menu entries. This version of the program has no command behind any of
	// them (nothing in the commit applies tree data to a ribbon, edits wall attributes or skins, or
	// links to a product page), so each is a named entry whose click does nothing.

	public class ApplyTreeDataOnRibbonAction : CommandAction
	{
		public ApplyTreeDataOnRibbonAction() : base("Apply on ribbon") { }
		public override void Execute() { }
	}

	public class AttributesAction : CommandAction
	{
		public AttributesAction() : base("Attributes") { }
		public override void Execute() { }
	}

	public class OpenInFormDialogAction : CommandAction
	{
		public OpenInFormDialogAction() : base("Open in dialog") { }
		public override void Execute() { }
	}

	public class LoadDefaultsAction : CommandAction
	{
		public LoadDefaultsAction() : base("Load defaults") { }
		public override void Execute() { }
	}

	public class GoToOwnProductAction : CommandAction
	{
		public GoToOwnProductAction() : base("Go to product") { }
		public override void Execute() { }
	}

	public class ManageSkinsAction : CommandAction
	{
		public ManageSkinsAction() : base("Manage skins") { }
		public override void Execute() { }
	}

	public class CreateSkinsWithEdgesAction : CommandAction
	{
		public CreateSkinsWithEdgesAction() : base("Create skins with edges") { }
		public override void Execute() { }
	}
}
