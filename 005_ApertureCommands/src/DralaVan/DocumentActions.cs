using ApertureCommands;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D;

namespace DralaVan
{
	/// <summary>
	/// The explorers' actions on the document's elements, each running the program's command of
	/// the same job.
	/// </summary>
	public static partial class DocumentActions
	{
		public class ApertureDeleteAction : ActionItem
		{
			public ApertureDeleteAction() : base(CommandsStrings.DELETE, new DeleteApertureCommand()) { }
		}

		public class ApertureReverseAction : ActionItem
		{
			public ApertureReverseAction() : base(CommandsStrings.MIRROR, new MirrorApertureCommand2(Vector2D.OrtY, CommandsStrings.MIRROR)) { }
		}

		public class ApertureEditAction : ActionItem
		{
			public ApertureEditAction() : base(CommandsStrings.PROPERTIES, new ShowAperturePropertiesCommand()) { }
		}

		public class OpeningEditAction : ActionItem
		{
			public OpeningEditAction() : base(CommandsStrings.EDIT, new SwitchApertureModeCommand()) { }
		}

		public class ApertureOpenAction : ActionItem
		{
			public ApertureOpenAction() : base("Open", new FrontViewOfApertureCommand()) { }
		}

		/// <summary>
		/// Moves the camera to the front of the aperture, which the explorer has made current.
		/// </summary>
		public class ApertureFocusAction : ActionItem
		{
			public ApertureFocusAction(Aperture aperture) : base("Focus", new FrontViewOfApertureCommand()) { }
		}

		// This version's apertures have no transom: both entries do nothing.
		public class TransomEditAction : ActionItem
		{
			public TransomEditAction() : base("Edit transom", null) { }
		}

		public class TransomDeleteAction : ActionItem
		{
			public TransomDeleteAction() : base("Delete transom", null) { }
		}
	}
}
