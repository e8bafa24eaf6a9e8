/*
 * Pairs an exported light with the list of scene entities built for it, and passes the light, its
 * direction and its id to the base element.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Geom3D;
using VeltaZa.Exporter;
using Priteza.JALRILIO.Scene;

namespace ExporterLights
{
	internal class SceneLightElement : ExportedLightElement
	{
		public List<SceneEntity> SceneLight { get; }

		public SceneLightElement(ICommonLightPropertiesProvider light, List<SceneEntity> sceneLight, Vector3D originalDirection, int id) : 
			base(light, originalDirection, id)
		{
			SceneLight = sceneLight;
		}
	}
}
