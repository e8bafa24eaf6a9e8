using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Shared base type for the mural context commands.
    /// </summary>
    public abstract class MuralCommandBase : CommandBase
    {
        #region Constructors
        #endregion //Constructors

    }

    /// <summary>
    /// Menu command whose state is asked as preconditions: it is shown while IsActive, HasView and
    /// NoCurrentGroup hold, enabled while CanExecute holds, and running it calls Execute.
    /// </summary>
    public abstract class CommandBase : MenuCommand
    {
        public virtual bool IsActive => true;

        public virtual bool HasView => true;

        public virtual bool NoCurrentGroup => true;

        public virtual bool CanExecute => true;

        public override bool IsAvailable => IsActive && HasView && NoCurrentGroup;

        public override bool IsEnabled => CanExecute;

        /// <summary>
        /// Forgets what the last click left behind; derived commands clear their own targets.
        /// </summary>
        public virtual void ResetState()
        {
            base.Reset();
        }

        public override void Reset()
        {
            ResetState();
        }

        protected virtual void Execute()
        {
        }

        protected override void OnInitialize()
        {
            if (CanExecute)
            {
                Execute();
            }
        }
    }
}
