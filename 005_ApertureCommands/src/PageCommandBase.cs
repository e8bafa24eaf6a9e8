/*
 * Base for page commands; it starts with an empty description that each subclass sets in its
 * constructor.
 */
using Priteza.Framework.Command;

namespace ApertureCommands
{
	abstract class PageCommandBase : Command
	{
		protected PageCommandBase()
			: base(string.Empty)
		{ }
	}
}
