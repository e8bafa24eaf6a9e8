/*
 * Base class for per-draw render state setters. Begin refuses to run once Disposed is set, and the
 * other hooks do nothing at this level. The last scene graph ID and the texture IDs are static, so
 * every wrapper instance shares them, and ResetCache on any instance clears them for all.
 */
using System;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using GalmeRel;
using Material=VeltaZa.Scene.Material;

namespace VeltaZa.Rendering
{
	public class EffectWrapper:IResource, IDisposable
	{
		/// <summary>
		/// -1 means no scene graph is bound, so the first Begin of a derived wrapper sees a
		/// mismatch and sends all scene-wide state.
		/// </summary>
		protected static int m_lastSceneGraphId = -1;
		protected static readonly int[] m_lastTextureId = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };

		public string Name
		{
			get;
			protected set;
		}

		public bool Disposed
		{
			get;
			private set;
		}

		public EffectWrapper(string name)
		{
			Name = name;
		}

		public virtual void Begin(SceneGraph sceneGraph, DrawingObject drawingObject)
		{
			if (Disposed)
				throw new InvalidOperationException("Effects wrapper is already disposed.");
		}

		public virtual void End()
		{
		}

		public virtual void SetTexture(SceneGraph sceneGraph, Texture2DHolder texture2D)
		{
		}

		public virtual void SetGlobalAbmientColor(SceneGraph sceneGraph, Float4 color4)
		{
		    // does nothing
		}

		public virtual void SetLights(SceneGraph sceneGraph)
		{
		    // does nothing
		}

		public virtual void SetLight(SceneGraph sceneGraph, Light light, LightData lightData)
		{
		    // does nothing
		}

		public virtual void Initialize(GraphicsDeviceManager graphicsDeviceManager)
		{
			Disposed = false;
		}

		public virtual void OnLoadContent()
		{
			ResetCache();
		}

		public virtual void OnUnloadContent()
		{
			// does nothing
		}

		public virtual void Dispose()
		{
			Disposed = true;
		}

		public virtual void ResetCache()
		{
			for (int i = 0; i < m_lastTextureId.Length; i++)
				m_lastTextureId[i] = -2;

			m_lastSceneGraphId = -1;
		}
	}
}
