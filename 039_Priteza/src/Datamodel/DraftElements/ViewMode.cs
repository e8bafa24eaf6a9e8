namespace Priteza.Datamodel.DraftElements
{
	/// <summary>
	/// The view modes an <see cref="AssociatedMode"/> stores as its ViewMode number. The numbers
	/// are those of the framework's ViewModes that the user interface hands over.
	/// </summary>
	public static class ViewMode
	{
		/// <summary>The floor plan (ViewModes.Floor).</summary>
		public const int Drawing2D = 0x1;

		/// <summary>The ceiling plan (ViewModes.Ceiling).</summary>
		public const int CeilingDrawing2D = 0x40;

		/// <summary>The elevation of a wall face (ViewModes.Wall).</summary>
		public const int Wall = 0x2;

		/// <summary>The side elevation of a room (ViewModes.SideElevation).</summary>
		public const int SideElevation = 0x2000;

		/// <summary>A custom output page (ViewModes.OutputPlan).</summary>
		public const int CustomPage = 0x1000;
	}
}
