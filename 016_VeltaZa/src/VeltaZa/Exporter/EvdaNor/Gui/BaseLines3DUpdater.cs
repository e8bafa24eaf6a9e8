using System;
using System.Windows.Forms;
using ExporterLights;
using GalmeRel;
using Priteza.Geom3D.Gui;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;

namespace VeltaZa.Exporter.EvdaNor.Gui
{
	using Scene = Priteza.JALRILIO.Scene.Scene;
	/// <summary>
	/// Defines a base class for updaters that use lines 3D system to represent a 3d primitive in priteza 2.
	/// </summary>
	public abstract class BaseLines3DUpdater : GuiPrimitiveUpdater
	{
		/// <summary>
		/// Scene used to exchange with engine.
		/// </summary>
		private readonly Scene scene;

		/// <summary>
		/// Asset key to allocated lines.
		/// </summary>
		private string linesAssetKey;

		/// <summary>
		/// Gets data used to build prmitive.
		/// </summary>
		/// <param name="points">Reference to resulted points. Cannot be null.</param>
		/// <param name="colors">Reference to resulted colors. Cannot be null.</param>
		protected abstract void GetData(out Float3[] points, out Float4[] colors);

		/// <summary>
		/// Specify scene entity and applies necessary prameters.
		/// </summary>
		protected abstract void SpecifyEntity();

		/// <summary>
		/// Scene entity to represent line.
		/// </summary>
		protected readonly SceneEntity Entity = new SceneEntity();

		/// <summary>
		/// Colorized lines 3D primitive.
		/// </summary>
		protected BaseLines3DUpdater(GuiPrimitive primitive, Scene scene)
			: base(primitive)
		{
			this.scene = scene;
		}

		/// <inheritdoc />
		public override void AddToScene()
		{
			// Adding twice is refused: the same entity cannot be in the scene twice, and its asset
			// key would be overwritten and never freed.
			if (this.scene.Entities.Contains(Entity))
				throw new InvalidOperationException("Primitive is already added to scene.");
			if (!string.IsNullOrWhiteSpace(this.linesAssetKey))
				throw new InvalidOperationException("Lines asset wasn't free before.");

			// A disabled primitive adds nothing and allocates nothing, so a later RemovesFromScene
			// has nothing to free.
			if (Primitive.IsEnabled)
			{
				Float3[] points;
				Float4[] colors;
				GetData(out points, out colors);
				if(points == null)
					throw new InvalidOperationException("Point array cannot be null. Use empty array instead.");
				// Each point needs exactly one color; a null or shorter color array is rejected
				// before anything is allocated.
				if(colors == null || colors.Length != points.Length)
					throw new InvalidOperationException("Color array should be equal to points array length.");
				// An empty point set is not an error: nothing is allocated or added, and the key
				// stays empty.
				if (points.Length == 0)
					return;

				// Only the call that opened the edit closes it, so this method can run inside an
				// edit the caller already holds.
				bool isAlreadyEditing = this.scene.IsEditing;

				try
				{
					if (!isAlreadyEditing)
						this.scene.BeginEdit();

					// Allocate lines in asset manager.
					Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateLines(points, colors, out this.linesAssetKey);

					// Apply common parameters to scene entity.
					this.Entity.Parameters.SetParameter("SE_TYPE", "SE_GUI");
					this.Entity.Parameters.SetParameter("GUI_TYPE", "GUI_LINES3D");
					this.Entity.Parameters.SetParameter("ZOrder", this.Primitive.ZOrder);
					// The asset key is only known after AllocateLines, so this parameter must be
					// set after the allocation.
					this.Entity.Parameters.SetParameterResourceKey("Lines 3D Asset Key", this.linesAssetKey);

					switch (this.Primitive.Pool)
					{
						case GuiRenderPool.AntiAliasing:
							this.Entity.Parameters.SetParameter("Pool", "Pool AA");
							break;
						case GuiRenderPool.PostAntialising:
							this.Entity.Parameters.SetParameter("Pool", "Pool Post AA");
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					switch (this.Primitive.BlendingMode)
					{
						case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.Overlap:
							this.Entity.Parameters.SetParameter("BlendingMode", "BM_Overlap");
							break;
						case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaBlend:
							this.Entity.Parameters.SetParameter("BlendingMode", "BM_AlphaBlend");
							break;
						case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaAdd:
							this.Entity.Parameters.SetParameter("BlendingMode", "BM_AlpahAdd");
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					this.Entity.IsEnabled = true;
					// Derived classes run after the common parameters are set, so they can
					// override any of them, such as Transform or RotationAxis.
					SpecifyEntity();

					Entity.Pickable = new Lines3DSet(points, true);

					// Add to scene.
					this.scene.Entities.Add(this.Entity);
				}
				catch (Exception ex)
				{
					Priteza.Framework.Diagnostics.ErrorManager.Report("BaseLines3DUpdater::AddToScene()",
						"Unable to allocate lines.", ex);
					// On failure the error is reported and not rethrown; the entity is disabled,
					// and an asset allocated before the failure keeps its key until
					// RemovesFromScene frees it.
					this.Entity.IsEnabled = false;
				}
				finally
				{
					if (!isAlreadyEditing)
						this.scene.EndEdit(false);
				}
			}
		}

		/// <inheritdoc />
		public override void Update()
		{
			// Update always rebuilds: the old asset is freed first, so AddToScene finds an empty
			// key and does not throw.
			this.RemovesFromScene();
			this.AddToScene();
		}

		/// <inheritdoc />
		public override void RemovesFromScene()
		{
			bool isAlreadyEditing = this.scene.IsEditing;

			try
			{
				if (!isAlreadyEditing)
					this.scene.BeginEdit();

				// Removing runs even when the entity was never added, so this method can be called
				// at any time.
				this.scene.Entities.Remove(this.Entity);

				// Release asset if it was allocated.
				if (!string.IsNullOrWhiteSpace(this.linesAssetKey))
				{
					Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.Free(this.linesAssetKey);
					this.Entity.Parameters.SetParameterResourceKey("Lines 3D Asset Key", null);
					this.linesAssetKey = null;
				}
			}
			finally
			{
				if (!isAlreadyEditing)
					this.scene.EndEdit(false);
			}
		}

		/// <inheritdoc />
		public override bool BelongToPrimitive(IntersectHit hit)
		{
			// Only hits on scene entities can match; any other hit type returns false.
			var sceneEntityHit = hit as SceneEntityIntersectHit;
			return sceneEntityHit != null && sceneEntityHit.Entity == this.Entity;
		}
	}
}
