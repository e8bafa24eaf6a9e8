/*
 * Copies one window's parameters onto another while leaving out handle parameters. It returns an
 * undo command holding a snapshot of the destination taken before the copy. Run exposes DoCommand
 * so the undo command can be collected by a caller.
 */
namespace ApertureCommands
{
	using System;

	using Priteza.Datamodel.Architect;
	using Priteza.Framework.Command;
	using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Apertures.Constructive;
    using Priteza.Datamodel.Details;
    using Priteza.Framework.ModuleCommunications;

    internal sealed class WindowApertureCopyCommand : Command
    {
        /// <summary>
        /// Sets only the description. The source and destination properties stay unset.
        /// </summary>
        public WindowApertureCopyCommand(String description) : base(description) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="WindowApertureCopyCommand"/> class.
		/// </summary>
		public WindowApertureCopyCommand(WindowAperture destinationWindow, WindowAperture sourceWindow)
			: base("!")
		{
			if(sourceWindow == null)
			{
				throw new ArgumentNullException("sourceWindow");
			}
			if(destinationWindow == null)
			{
				throw new ArgumentNullException("destinationWindow");
			}
			
			SourceWindow = sourceWindow;
			DestinationWindow = destinationWindow;
		}

		#region Properties
		private WindowAperture SourceWindow { get; set; }
		private WindowAperture DestinationWindow { get; set; }
		#endregion

		/// <summary>
		/// Выполнение команды
		/// </summary>
		protected override Command DoCommand()
		{
			// The snapshot is taken before CopyParameters so undo restores the old window.
			StandardAperture previousState = (StandardAperture)DestinationWindow.Copy();
			// The static flag is set back to true in the finally block even if the copy throws.
			StandardAperture.CopyHandleParameters = false;
			try
			{
				SourceWindow.CopyParameters(DestinationWindow);
			}
			finally
			{
				StandardAperture.CopyHandleParameters = true;
			}
			// Only the Invalidate aspect is raised here, unlike the door copy, which also raises
			// Construct and Geometry.
			ChangeManager.Invalidate(DestinationWindow, ChangeAspect.Invalidate);
			return new StandardApertureUndoCommand(this, previousState, DestinationWindow);
		}

        public Command Run() { return this.DoCommand(); }
	}
}
