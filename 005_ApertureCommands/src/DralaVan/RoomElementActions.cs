using System.Drawing;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Geom2D;

namespace DralaVan.Containers
{
	/// <summary>
	/// A titled submenu of the room elements explorer.
	/// </summary>
	public class CommandContainer : CommandGroup
	{
		public CommandContainer(string description, Icon icon) : base(description, icon?.ToBitmap()) { }
	}
}

namespace DralaVan
{
	// The room elements explorer's entries. Those with a command of the same job in this version
	// run it; the others (billboard, update/compose/expand from the database, collections,
	// acts, sketch vertices, wall and 3D parameter editors, mural scaling and picture export) have
	// no command here and are named entries whose click does nothing.

	/// <summary>
	/// The element's properties: a mural's in the mural properties dialog, as the mural's menu shows
	/// them, otherwise the current room object's.
	/// </summary>
	public class RoomElementProperties : ActionItem
	{
		public RoomElementProperties(RoomElement element = null) : base(CommandsStrings.PROPERTIES, element is Mural mural ? new ShowMuralPropertiesCommand(mural) : (MenuCommand)new RoomObjectPropertiesAction()) { }
	}

	public class ActionCopy : ActionItem
	{
		public ActionCopy() : base(CommandsStrings.COPY, new CopyElementCommand()) { }
	}

	public class ActionCopyRoomObject : ActionCopy { }

	public class ActionCopyGroup : ActionCopy { }

	public class ActionCopyToClipboard : ActionCopy { }

	public class ActionPaste : ActionItem
	{
		public ActionPaste() : base(CommandsStrings.PASTE, new PasteCommand()) { }
	}

	public class ActionPasteRoomObject : ActionPaste
	{
		public ActionPasteRoomObject(RoomObject roomObject) { }
	}

	public class ActionPasteMultiple : ActionPaste { }

	public class ActionPasteFromClipboard : ActionPaste { }

	public class CommandUnGroup : ActionItem
	{
		public CommandUnGroup() : base(CommandsStrings.UNGROUP, new UngroupSelectedCommand()) { }
	}

	/// <summary>
	/// Removes the current room object.
	/// </summary>
	public class ActionDeleteRoomObject : CommandAction
	{
		public ActionDeleteRoomObject() : base(CommandsStrings.DELETE) { }

		public override bool Enabled => Get.CurRoomObject != null;

		public override void Execute()
		{
			Executor.ExecuteDeleteObjectCommand();
		}
	}

	public class CommandRemove : ActionDeleteRoomObject
	{
		public void Initialize() { }
	}

	/// <summary>
	/// Mirrors the room's selected elements about the axis.
	/// </summary>
	public class ActionMirror : CommandAction
	{
		private readonly Vector2D m_axis;

		public ActionMirror() : this(Vector2D.OrtX, CommandsStrings.MIRROR) { }

		public ActionMirror(Vector2D axis, string description) : base(description)
		{
			m_axis = axis;
		}

		public bool CanExecute()
		{
			return Get.CurRoom != null && Get.CurRoom.GetSelectedElements().Count > 0;
		}

		public override bool Enabled => CanExecute();

		public override void Execute()
		{
			new MirrorCommand(m_axis).Invoke(true);
		}
	}

	public class ActionMirrorRoomObject : ActionMirror { }

	/// <summary>
	/// Mirrors the current room object by the flip step's axis.
	/// </summary>
	public class MirrorRoomObject : CommandAction
	{
		private readonly RotateFlipStep m_step;

		public MirrorRoomObject(RotateFlipStep step) : base(step.Vector.X != 0 ? "X" : "Y")
		{
			m_step = step;
		}

		public override bool Enabled => Get.CurRoomObject != null;

		public override void Execute()
		{
			new MirrorCommand(Get.CurRoomObject, new Vector2D(m_step.Vector.X, m_step.Vector.Y)).Invoke(true);
		}
	}

	/// <summary>
	/// A named entry of the room elements explorer with no command in this version.
	/// </summary>
	public class NamedAction : CommandAction
	{
		public NamedAction(string description) : base(description) { }

		public override bool Enabled => false;

		public override void Execute() { }

		public void Initialize() { }

		public bool IsAvailable() { return false; }

		public void SaveParameters() { }
	}

	/// <summary>
	/// Cuts the room's selected elements: they are copied as Copy copies them and, once on the
	/// clipboard, removed, the removal one undo step.
	/// </summary>
	public class ActionCut : ActionItem
	{
		public ActionCut() : base("Cut", new CopyElementCommand()) { }

		public override void Execute()
		{
			object copied = Priteza.Framework.Clipboard.Clipboard.GetDataReference();
			base.Execute();
			// The copy waits for the select tool; while another tool is busy nothing is copied.
			if (Priteza.Framework.Clipboard.Clipboard.GetDataReference() != copied)
				new RemoveSelectedCommand().Invoke(true);
		}
	}

	public class ActionCutGroup : ActionCut { }

	public class ActionCutToClipboard : ActionCut { }

	/// <summary>
	/// Takes the current room object out of its group into the room.
	/// </summary>
	public class ActionDeleteRemoveGroup : CommandAction
	{
		public ActionDeleteRemoveGroup() : base("Remove from group") { }

		public override bool Enabled => Get.CurRoomObject?.Group != null;

		public override void Execute()
		{
			Executor.RemoveRoomObjectFromGroup(Get.CurRoomObject);
		}
	}

	public class ActionBillboard : NamedAction { public ActionBillboard() : base("Billboard") { } }
	public class CommandUpdate : NamedAction { public CommandUpdate(RoomElement element = null) : base("Update") { } }
	public class CommandCompose : NamedAction { public CommandCompose(RoomElement element = null) : base("Compose") { } }
	public class CommandExpand : NamedAction { public CommandExpand() : base("Expand") { } }
	public class CommandExportCollections : NamedAction { public CommandExportCollections() : base("Export collections") { } }
	public class CommandPropertyCollectionManagement : NamedAction { public CommandPropertyCollectionManagement() : base("Property collections") { } }
	public class CommandEditActsGlobal : NamedAction { public CommandEditActsGlobal() : base("Edit acts") { } }
	public class CommandCreateNewItem : NamedAction { public CommandCreateNewItem() : base("Create new item") { } }
	public class CommandEditSketchVertex : NamedAction { public CommandEditSketchVertex() : base("Edit sketch vertices") { } }
	public class CommandEditWalls : NamedAction { public CommandEditWalls() : base("Edit walls") { } }
	public class CommandEdit3DParams : NamedAction { public CommandEdit3DParams() : base("Edit 3D parameters") { } }
	public class CommandVis2DPropertiesSelectWalls : NamedAction { public CommandVis2DPropertiesSelectWalls() : base("Select walls") { } }
	public class CommandVis3DPropertiesEditWalls : NamedAction { public CommandVis3DPropertiesEditWalls() : base("Edit walls") { } }
	public class ScaleMural : NamedAction { public ScaleMural() : base("Scale") { } }
	public class ActionMuralExportToPdf : NamedAction { public ActionMuralExportToPdf(bool geometry2D) : base("PDF") { } }
	public class ActionMuralExportToPdf2 : NamedAction { public ActionMuralExportToPdf2(bool geometry2D) : base("PDF (2)") { } }
	public class ActionMuralExportToJpeg : NamedAction { public ActionMuralExportToJpeg(bool geometry2D) : base("JPEG") { } }
}
