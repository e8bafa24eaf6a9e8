using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// Command that changes the filling schema.
	/// </summary>
	internal class FreeBorderTilingCommand : UndoCommand
	{
		private FreeBorderRegion _borderRegion;

		private TilingSchema _filledTilingSchema;

		/// <summary>
		/// Constructor taking parent command, FreeBorderRegion, and filling TilingSchema
		/// </summary>
		/// <param name="parent">Command: the parent command.</param>
		/// <param name="borderRegion">FreeBorderRegion: the applicable region.</param>
		/// <param name="filledTilingSchema">TilingSchema: the type of filling.</param>
		public FreeBorderTilingCommand(Command parent, FreeBorderRegion borderRegion,
		                               TilingSchema filledTilingSchema) : base(parent)
		{
			_borderRegion = borderRegion;
			_filledTilingSchema = filledTilingSchema;
		}

		/// <summary>
		/// Sets the region's filling tiling schema.
		/// </summary>
		/// <returns>Command: the new current command.</returns>
		protected override Command DoCommand()
		{
			// Only the border schema is replaced; the region's other tiling is left unchanged.
			_borderRegion.BorderTS = _filledTilingSchema;
			// The base call runs after the schema is set, so the command it returns sees the new
			// schema.
			return base.DoCommand();
		}
	}
}
