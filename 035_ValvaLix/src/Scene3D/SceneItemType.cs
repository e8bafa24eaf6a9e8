/*
 * Enumerates every scene item kind. Values count up implicitly from Camera at zero, so inserting a
 * member shifts the numbers of all later ones.
 */
namespace ValvaLix.Scene3D
{
	/// <summary>
	/// Unified type of any of the scene items.
	/// </summary>
	public enum SceneItemType
	{
		Camera = 0,
		Instance,
		Light,
		Material,
		MaterialObject,
		Texture,
		TriangleMesh,
		Options,

		PointLight,
		SpotLight,
		PortalLight,
		SunLight,

		// iRay-specific
		Environment,
		PhysicalSky,
		WorldBox,
		WorldSphere,
		PlanarLight,
		InstanceLight,
		SphereLight,
		Constants,

		// mental ray-specific
		PartialEnvironment
	};
}
