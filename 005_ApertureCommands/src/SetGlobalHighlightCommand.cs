/*
 * Sets the document's global highlight factor, pushes the change through the change manager, and
 * returns a command holding the previous value as its undo.
 */
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Класс команды управления глобальной засветкой
	/// </summary>
	class SetGlobalHighlightCommand : LightCommandBase
	{
		private readonly double val;
		#region Constructors
		/// <summary>
		/// Конструктор SetGlobalHighlightCommand.
		/// </summary>
        /// <param name="val">Задаваемый модификатор глобальной засветкой.</param>
		internal SetGlobalHighlightCommand(double val)
		{
			// Zero is stored as 1, so SetGlobalHighlightCommand(0) sets the highlight to 1.
			this.val = val == 0 ? 1 : val;
			Description = CommandsStrings.SET_GLOBAL_HIGHLIGHT;
		}
		#endregion Constructors

		#region Command methods
		/// <summary>
		/// Выполнить команду.
		/// </summary>
		protected override Command DoCommand()
		{
			double prev = Priteza.Framework.Get.Document.GlobalHighlight;
			Priteza.Framework.Get.Document.GlobalHighlight = val;
			// Invalidates the whole document, then runs the update and raises the
			// document-modified event, in that order.
			ChangeManager.Invalidate(Priteza.Framework.Get.Document, ChangeAspect.Document);
			ChangeManager.PerformUpdate();
			ChangeManager.PerformModifyingDocumentEvent();
			return new SetGlobalHighlightCommand(prev);
		}
		#endregion Command methods
	}
}
