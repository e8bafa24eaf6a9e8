using System;
using ExporterLights;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Parameters;
using Priteza.JALRILIO.Scene;
using GalmeRel;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using System.Windows.Forms;
using System.Linq;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;

namespace VeltaZa.Exporter.EvdaNor.Gui
{
	using Scene = Priteza.JALRILIO.Scene.Scene;
	/// <summary>
	/// Provides base implementation for mesh based primitives updater. 
	/// </summary>
	public abstract class BaseMeshPrmitiveUpdater : GuiPrimitiveUpdater
	{
		/// <summary>
		/// Scene used to exchange with engine.
		/// </summary>
		protected readonly Scene TargetScene;

		/// <summary>
		/// Asset key to allocated mesh.
		/// </summary>
		private string meshAssetKey;

		/// <summary>
		/// Gets data used to build prmitive.
		/// </summary>
		/// <param name="indexes16">Reference to resulted 16 bit indexes. Can be null.</param>
		/// <param name="indexes32">Reference to resulted indexes. Can be null.</param>
		/// <param name="areIndexes32Bit">Is meshs indexes are 32 bit.</param>
		/// <param name="vertices">Reference to resulted vertices. Cannot be null.</param>
		/// <param name="normals">Reference to resulted normals. Can be null.</param>
		/// <param name="texCoords">Reference to resulted texture coordinates. Can be null.</param>
		protected abstract void GetData(out UInt16[] indexes16,out Int32[] indexes32, out bool areIndexes32Bit, out Float3[] vertices, out Float3[] normals, out Float2[] texCoords);

		/// <summary>
		/// Specify scene entity and applies necessary prameters.
		/// </summary>
		protected abstract void SpecifyEntity();

		/// <summary>
		/// Scene entity to represent triangle mesh.
		/// </summary>
		protected readonly SceneEntity MeshEntity = new SceneEntity();

		/// <summary>
		/// Colorized mesh primitive.
		/// </summary>
		protected BaseMeshPrmitiveUpdater(GuiPrimitive primitive, Scene scene)
			: base(primitive)
		{
			this.TargetScene = scene;
		}

		/// <inheritdoc />
		public override void AddToScene()
		{
			// The same checks as the lines updater: adding twice or with a key still held throws.
			if (this.TargetScene.Entities.Contains(MeshEntity))
				throw new InvalidOperationException("Primitive is already added to scene.");
			if (!string.IsNullOrWhiteSpace(this.meshAssetKey))
				throw new InvalidOperationException("Geometry asset wasn't free before.");

			if (Primitive.IsEnabled)
			{
				// The edit is opened before GetData, so geometry building also runs inside the
				// edit.
				bool isAlreadyEditing = this.TargetScene.IsEditing;

				try
				{
					if (!isAlreadyEditing)
						this.TargetScene.BeginEdit();

					bool areIndexes32Bit;
					UInt16[] indexes16;
					Int32[] indexes32;
					Float3[] vertices;
					Float3[] normals;
					Float2[] texCoords;

					GetData(out indexes16, out indexes32, out areIndexes32Bit, out vertices, out normals, out texCoords);

					// Check if mesh is empty.
					if (vertices.Length == 0 || (indexes16 == null && indexes32 == null))
					{
						this.meshAssetKey = null;
					}
					else
					{
						// Allocate mesh in asset manager.
						if (areIndexes32Bit)
							Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(indexes32, vertices, normals, texCoords, out this.meshAssetKey);
						else
							Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(indexes16, vertices, normals, texCoords, out this.meshAssetKey);
					}

					// Only an allocated mesh gets an entity, so an empty mesh leaves nothing in
					// the scene.
					if (!string.IsNullOrWhiteSpace(this.meshAssetKey))
					{
						Int32[] indexes;
						if (areIndexes32Bit)
							indexes = indexes32;
						else
						{
							// The pick mesh needs 32-bit indexes, so 16-bit indexes are widened
							// one by one, for example 65535 stays 65535.
							indexes = new Int32[indexes16.Length];
							for (int i = 0; i < indexes16.Length; i++)
								indexes[i] = indexes16[i];
						}

						// Apply common parameters to scene entity.
						this.MeshEntity.Parameters.SetParameter("SE_TYPE", "SE_GUI");
						this.MeshEntity.Parameters.SetParameter("GUI_TYPE", "GUI_COLOREDMESH");
						this.MeshEntity.Parameters.SetParameter("ZOrder", this.Primitive.ZOrder);
						this.MeshEntity.Parameters.SetParameterResourceKey("Mesh Asset Key", this.meshAssetKey);

						switch (this.Primitive.Pool)
						{
							case GuiRenderPool.AntiAliasing:
								this.MeshEntity.Parameters.SetParameter("Pool", "Pool AA");
								break;
							case GuiRenderPool.PostAntialising:
								this.MeshEntity.Parameters.SetParameter("Pool", "Pool Post AA");
								break;
							default:
								throw new ArgumentOutOfRangeException();
						}

						switch (Primitive.BlendingMode)
						{
							case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.Overlap:
								this.MeshEntity.Parameters.SetParameter("BlendingMode", "BM_Overlap");
								break;
							case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaBlend:
								this.MeshEntity.Parameters.SetParameter("BlendingMode", "BM_AlphaBlend");
								break;
							case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaAdd:
								this.MeshEntity.Parameters.SetParameter("BlendingMode", "BM_AlpahAdd");
								break;
							default:
								throw new ArgumentOutOfRangeException();
						}

						this.MeshEntity.IsEnabled = true;
						// SpecifyEntity runs after the common parameters, so derived settings
						// override them.
						SpecifyEntity();
						// The pick mesh is built from the same data as the render asset, so picks
						// match what is drawn.
						this.MeshEntity.Pickable = new TriangleMesh(vertices, normals, texCoords,indexes);

						// Add to scene.
						this.TargetScene.Entities.Add(this.MeshEntity);
					}
				}
				finally
				{
					if (!isAlreadyEditing)
						this.TargetScene.EndEdit(false);
				}
			}

		}

		/// <inheritdoc />
		public override void Update()
		{
			// Update frees the old mesh before allocating the new one.
			this.RemovesFromScene();
			this.AddToScene();
		}

		/// <inheritdoc />
		public override void RemovesFromScene()
		{
			bool isAlreadyEditing = this.TargetScene.IsEditing;

			try
			{
				if (!isAlreadyEditing)
					this.TargetScene.BeginEdit();

				// Removing an entity that is not in the scene is allowed, so this can run after a
				// failed or empty add.
				this.TargetScene.Entities.Remove(this.MeshEntity);

				// Release asset if it was allocated.
				if (!string.IsNullOrWhiteSpace(this.meshAssetKey))
				{
					Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.Free(this.meshAssetKey);
					this.MeshEntity.Parameters.SetParameterResourceKey("Lines 3D Asset Key", null);
					this.meshAssetKey = null;
				}
			}
			finally
			{
				if (!isAlreadyEditing)
					this.TargetScene.EndEdit(false);
			}
		}

		/// <inheritdoc />
		public override bool BelongToPrimitive(IntersectHit hit)
		{
			var sceneEntityHit = hit as SceneEntityIntersectHit;
			// A hit counts only when it is on this updater's own mesh entity.
			return sceneEntityHit != null && sceneEntityHit.Entity == this.MeshEntity;
		}
	}
}
