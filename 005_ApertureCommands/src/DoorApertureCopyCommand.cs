/*
 * Copies one door's parameters onto another while leaving out doorleaf windows and handle
 * parameters. It then invalidates the destination door and its owner, and returns an undo command
 * holding a pre-copy snapshot. Run exposes DoCommand to callers inside the assembly.
 */
namespace ApertureCommands
{
	using System;

	using Priteza.Framework.Command;
	using Priteza.Datamodel.Architect.Apertures;
	using Priteza.Datamodel.Architect.Apertures.Elements;
	using Priteza.Framework.ModuleCommunications;

	internal sealed class DoorApertureCopyCommand : Command
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DoorApertureCopyCommand"/> class.
		/// </summary>
		public DoorApertureCopyCommand(DoorAperture sourceDoor, DoorAperture destinationDoor)
			: base("!")
		{
			if(sourceDoor == null)
			{
				throw new ArgumentNullException("sourceDoor");
			}
			if(destinationDoor == null)
			{
				throw new ArgumentNullException("destinationDoor");
			}

			SourceDoor = sourceDoor;
			DestinationDoor = destinationDoor;
		}

		#region Properties
		private DoorAperture SourceDoor { get; set; }
		private DoorAperture DestinationDoor { get; set; }
		#endregion

		/// <summary>
		/// Выполнение команды
		/// </summary>
		protected override Command DoCommand()
		{
			// The snapshot is taken before the copy so the undo command can restore the old door.
			StandardAperture previousState = (StandardAperture)DestinationDoor.Copy();
			// These static flags affect every copy made while they are off. The finally block sets
			// both back to true even if CopyParameters throws.
			Doorleaf.CopyWindows = false;
			StandardAperture.CopyHandleParameters = false;
			try
			{
				SourceDoor.CopyParameters(DestinationDoor);
			}
			finally
			{
				StandardAperture.CopyHandleParameters = true;
				Doorleaf.CopyWindows = true;
			}
			// The door is invalidated for the Invalidate, Construct and Geometry aspects. Its
			// owner is invalidated for Construct.
			ChangeManager.Invalidate(DestinationDoor, ChangeAspect.Invalidate);
			ChangeManager.Invalidate(DestinationDoor, ChangeAspect.Construct);
			ChangeManager.Invalidate(DestinationDoor, ChangeAspect.Geometry);
			ChangeManager.Invalidate(DestinationDoor.Owner, ChangeAspect.Construct);
			return new StandardApertureUndoCommand(this, previousState, DestinationDoor);
		}

		/// <summary>
		/// Returns the undo command directly so ApplyStyleToAllCommand can collect it.
		/// </summary>
		internal Command Run() { return this.DoCommand(); }
	}
}
