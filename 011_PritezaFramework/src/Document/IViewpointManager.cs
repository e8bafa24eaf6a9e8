namespace Priteza.Framework.Document
{
	/// <summary>
	/// Navazne na Listener pattern.
	/// Pouziva se pri zmene aktualniho viewpointu.
	/// </summary>
	public delegate void ChangeCurrentTextureHandler();


	/// <summary>
	/// Navazne na Listener pattern.
	/// Pouziva se pri zmene viewpointu.
	/// </summary>
	public delegate void UpdateViewPointsHandler();


	/// <summary>
	/// Manager of viewpoints.
	/// </summary>
	public interface IViewpointManager
	{
		/// <summary>
		/// Activates the specified viewpoint.
		/// </summary>
		/// <param name="viewpoint">A viewpoint.</param>
		/// <param name="room">A room. Needed for preview.</param>
		void ActivateViewpoint(Datamodel.Viewpoints.Viewpoint viewpoint, Datamodel.Architect.Room room);

		/// <summary>
		/// Activates the specified viewpoint.
		/// </summary>
		/// <param name="startViewpoint">A starting viewpoint.</param>
		/// <param name="endViewpoint">A final viewpoint.</param>
		/// <param name="room">The room. Needed for preview.</param>
		/// <param name="forceAnimateCameraDuringViewpoints">Force the camera to animate during viewpoints</param>
		void ActivateViewpoint(Datamodel.Viewpoints.Viewpoint startViewpoint, Datamodel.Viewpoints.Viewpoint endViewpoint, Datamodel.Architect.Room room, bool forceAnimateCameraDuringViewpoints = false);

		/// <summary>
		/// Moves to viewpoint.
		/// </summary>
		/// <param name="prevViewpoint">The current viewpoint.</param>
		/// <param name="viewpoint">The viewpoint, to which camera will move.</param>
		/// <param name="room">The room. Needed for preview.</param>
		/// <param name="forceAnimateCameraDuringViewpoints">Force the camera to animate during viewpoints</param>
		void MoveToViewpoint(Datamodel.Viewpoints.Viewpoint prevViewpoint, Datamodel.Viewpoints.Viewpoint viewpoint, Datamodel.Architect.Room room, bool forceAnimateCameraDuringViewpoints = false);
	}
}
