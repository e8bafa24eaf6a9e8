/*
 * Gathers every command issued during one tool operation into a single cumulative command. The
 * command is created at operation start under the current Description and invoked once at
 * operation end, so a whole drag or edit becomes one document change.
 */
using Priteza.Framework.Command;

namespace Priteza.Framework.UI.Tools
{
	// Description: Базовый класс для всех инструментов, изменяющих документ
	public abstract class CommandTool : PritezaTool
	{
		protected CommandTool( PritezaToolManager tooMgr, bool snap )
			: base( tooMgr, snap )
		{
		}

		protected string Description { get; set; }
		protected CumulativeCommand Command
		{
			get
			{
				return command;
			}
		}

		/// <summary>
		/// The group becomes considerable as soon as any added command is; with no considerable
		/// command it stays false. Only valid between start and end of an operation, since the
		/// field is null outside that span.
		/// </summary>
		protected void AddCommand( Command.Command cmd )
		{
			this.Command.Add( cmd );
			this.Command.Considerable |= cmd.Considerable;
		}

		protected override void OnStartOperation()
		{
			base.OnStartOperation();

			// Description is read here, so it must be set before the operation starts.
			this.command = new CumulativeCommand( this.Description );
			this.Command.Considerable = false;
		}

		protected override void OnEndOperation()
		{
			this.Command.Invoke( true );
			this.command = null;
			base.OnEndOperation();
		}

		public override string InternalDescription
		{
			get
			{
				return "Abstract CommandTool";
			}
		}

		private CumulativeCommand command;
	}
}
