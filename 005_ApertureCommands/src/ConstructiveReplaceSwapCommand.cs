/*
 * Copies one constructive aperture's parameters onto another and returns an undo command. The undo
 * command holds a snapshot of the destination taken before the copy. Run exposes DoCommand so a
 * caller such as ApplyStyleToAllCommand can collect the undo commands directly.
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

    internal sealed class ConstructiveReplaceSwapCommand : Command
    {
        /// <summary>
        /// Sets only the description. The source and destination properties stay unset.
        /// </summary>
        public ConstructiveReplaceSwapCommand(String description) : base(description) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConstructiveReplaceSwapCommand"/> class.
		/// </summary>
		public ConstructiveReplaceSwapCommand(ConstructiveAperture sourceConstructive, ConstructiveAperture destinationConstructive)
			: base("!")
		{
			if(sourceConstructive == null)
			{
				throw new ArgumentNullException("sourceConstructive");
			}
			if(destinationConstructive == null)
			{
				throw new ArgumentNullException("destinationConstructive");
			}
			
			SourceWindow = sourceConstructive;
			DestinationWindow = destinationConstructive;
		}

		#region Properties
		private ConstructiveAperture SourceWindow { get; set; }
		private ConstructiveAperture DestinationWindow { get; set; }
		#endregion

		/// <summary>
		/// Выполнение команды
		/// </summary>
		protected override Command DoCommand()
		{
			// The snapshot must be taken before CopyParameters. Otherwise the undo command would
			// hold the already-copied state.
			ConstructiveAperture previousState = (ConstructiveAperture)DestinationWindow.Copy();
			SourceWindow.CopyParameters(DestinationWindow);
			ChangeManager.Invalidate(DestinationWindow, ChangeAspect.Invalidate);
			return new ConstructiveApertureUndoCommand(this, previousState, DestinationWindow);
		}

		/// <summary>
		/// Returns DoCommand's undo command straight to the caller.
		/// </summary>
		public Command Run() {
            return this.DoCommand();
        }
    }
}
