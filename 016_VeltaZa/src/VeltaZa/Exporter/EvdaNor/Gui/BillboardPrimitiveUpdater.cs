/*
 * Mirrors a billboard GUI primitive into an engine scene as one scene entity that carries text,
 * colours, size, position, an optional background texture and an optional font. AddToScene fills
 * the entity's parameters, allocates the texture and font assets and keeps their keys, then adds
 * the entity. RemovesFromScene removes the entity and frees whichever keys are held. Update chains
 * the two, so scene membership and the held keys are shared state that must be released before the
 * next add. Both methods begin a scene edit only when none is already open, and end only an edit
 * they began themselves.
 */
using System;
using System.Drawing;
using ExporterLights;
using Priteza.Geom3D.Gui;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Glyph;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;

namespace VeltaZa.Exporter.EvdaNor.Gui
{
	using Scene = Priteza.JALRILIO.Scene.Scene;
	/// <summary>
	/// Billboard primitive updater.
	/// </summary>
	public class BillboardPrimitiveUpdater : GuiPrimitiveUpdater
	{
		/// <summary>
		/// Scene used to exchange with engine.
		/// </summary>
		protected readonly Scene TargetScene;

		/// <summary>
		/// Billboard primitive.
		/// </summary>
		private readonly BillboardPrimitive billboardPrimitive;

		/// <summary>
		/// Scene entity to represent billboard.
		/// </summary>
		protected readonly SceneEntity BillboardEntity = new SceneEntity();

		/// <summary>
		/// Background image asset key.
		/// </summary>
		private string backgroundTextureKey = string.Empty;

		/// <summary>
		/// Font asset key.
		/// </summary>
		private string fontAssetKey = string.Empty;

		/// <summary>
		/// Billboard primitive updater.
		/// </summary>
		public BillboardPrimitiveUpdater(BillboardPrimitive billboardPrimitive, Scene scene)
			: base(billboardPrimitive)
		{
			// The base keeps the primitive only as a plain GUI primitive; this typed copy gives
			// access to billboard-only values such as text, colours, size, texture and font.
			this.TargetScene = scene;
			this.billboardPrimitive = billboardPrimitive;
		}

		/// <inheritdoc />
		public override void AddToScene()
		{
			// Adding twice is refused, so callers must remove first; Update does this for them.
			if (this.TargetScene.Entities.Contains(this.BillboardEntity))
				throw new InvalidOperationException("Primitive is already added to scene.");

			if (this.Primitive.IsEnabled)
			{
				// Remembered so that, when a caller already has an edit open, this method neither
				// begins a nested edit nor ends the caller's edit.
				bool isAlreadyEditing = this.TargetScene.IsEditing;

				try
				{
					if (!isAlreadyEditing)
						this.TargetScene.BeginEdit();

					// Apply common parameters to scene entity.
					this.BillboardEntity.Parameters.SetParameter("SE_TYPE", "SE_GUI");
					this.BillboardEntity.Parameters.SetParameter("GUI_TYPE", "GUI_BILLBOARD");
					this.BillboardEntity.Parameters.SetParameter("ZOrder", this.Primitive.ZOrder);
					this.BillboardEntity.Parameters.SetParameter("Text", this.billboardPrimitive.Text);
					this.BillboardEntity.Parameters.SetParameter("BackgroundColor", this.billboardPrimitive.BackgroundColor.ToGalmeRelFloat4());
					this.BillboardEntity.Parameters.SetParameter("ForegroundColor", this.billboardPrimitive.ForegroundColor.ToGalmeRelFloat4());

					// Each pool maps to a fixed engine string. An unlisted value throws, the
					// finally block still closes the edit, and the entity is not added.
					switch (this.Primitive.Pool)
					{
						case GuiRenderPool.AntiAliasing:
							this.BillboardEntity.Parameters.SetParameter("Pool", "Pool AA");
							break;
						case GuiRenderPool.PostAntialising:
							this.BillboardEntity.Parameters.SetParameter("Pool", "Pool Post AA");
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					switch (this.Primitive.BlendingMode)
					{
						case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.Overlap:
							this.BillboardEntity.Parameters.SetParameter("BlendingMode", "BM_Overlap");
							break;
						case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaBlend:
							this.BillboardEntity.Parameters.SetParameter("BlendingMode", "BM_AlphaBlend");
							break;
						case Priteza.Datamodel.Priteza.Geom3D.GUI.GuiBlendingMode.AlphaAdd:
							this.BillboardEntity.Parameters.SetParameter("BlendingMode", "BM_AlpahAdd");
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					// The axis is converted into the engine's right-up-forward convention. Auto
					// rotation is switched on and camera facing is switched off for every
					// billboard.
					this.BillboardEntity.Parameters.SetParameter("RotationAxis",this.billboardPrimitive.RotationAxis.ToGalmeRelFloat3RightUpForward());
					this.BillboardEntity.Parameters.SetParameter("KeepTextRightOrder", this.billboardPrimitive.KeepTextRightOrder);
					this.BillboardEntity.Parameters.SetParameter("IsQuadAutoRotationEnabled", true);
					this.BillboardEntity.Parameters.SetParameter("IsCameraFaced", false);

					this.BillboardEntity.Parameters.SetParameter("Width", this.billboardPrimitive.Width);
					this.BillboardEntity.Parameters.SetParameter("Height", this.billboardPrimitive.Height);
					// The matrix holds only a translation; Width and Height go to the engine as
					// parameters and are not scaled into the transform.
					this.BillboardEntity.Transform = GalmeRel.Float4x4.Translation(this.billboardPrimitive.Position.ToGalmeRelFloat3RightUpForward());
					this.BillboardEntity.IsEnabled = true;

					// Manage texture asset.
					if (!string.IsNullOrWhiteSpace(this.backgroundTextureKey))
						throw new InvalidOperationException("Texture asset wasn't free before.");

					// Without a background texture the key becomes null, so the resource parameter
					// below is set to null and removal later has nothing to free.
					if(this.billboardPrimitive.BackgroundTexture != null)
					{
						var fileName = this.billboardPrimitive.BackgroundTexture.GetPreferredExportFilename();
						Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateTexture2D(fileName,this.billboardPrimitive.BackgroundTexture.GetStream(), out this.backgroundTextureKey);
					}
					else
					{
						this.backgroundTextureKey = null;
					}

					this.BillboardEntity.Parameters.SetParameterResourceKey("BackgroundTexture", this.backgroundTextureKey);

					// Manage font.
					if(!string.IsNullOrWhiteSpace(this.fontAssetKey))
						throw new InvalidOperationException("Font asset wasn't free before.");

					// FontScale is written only when a font exists. The glyph is loaded from
					// embedded resources and allocated as a font asset whose key is held until
					// removal.
					if(this.billboardPrimitive.Font != null)
					{
						this.BillboardEntity.Parameters.SetParameter("FontScale", this.billboardPrimitive.FontScale);
						Glyph glyph = GlyphLoader.LoadFromAssemblyEmbededResources(this.billboardPrimitive.Font);
						Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateFont(glyph, out this.fontAssetKey);
					}
					else
					{
						this.fontAssetKey = null;
					}

					this.BillboardEntity.Parameters.SetParameterResourceKey("Font Asset Key", this.fontAssetKey);

					// Add to scene.
					this.BillboardEntity.Pickable = new BoundsBasedPickableCullable(new GalmeRel.BoundingSphere(this.billboardPrimitive.Position.ToGalmeRelFloat3RightUpForward(), (float)Math.Max(this.billboardPrimitive.Width,this.billboardPrimitive.Height)));
					// The pick volume set just above is a sphere at the billboard position whose
					// radius is the larger of width and height; for example, 2 by 0.5 gives radius
					// 2.
					this.TargetScene.Entities.Add(this.BillboardEntity);
				}
				finally
				{
					// There is no catch here. An exception from allocation or from the switches
					// reaches the caller after the edit is closed, the entity is not added, and
					// any key already allocated stays held until RemovesFromScene.
					if (!isAlreadyEditing)
						this.TargetScene.EndEdit(false);
				}
			}

		}

		/// <inheritdoc />
		public override void Update()
		{
			// Removal must come first, because AddToScene throws while the entity is in the scene
			// or while a texture or font key is still held.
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

				// Called whether or not the entity was added; the asset blocks below depend only
				// on the keys, not on scene membership.
				this.TargetScene.Entities.Remove(this.BillboardEntity);

				// Release asset if it was allocated.
				if (!string.IsNullOrWhiteSpace(this.backgroundTextureKey))
				{
					// Freeing the asset, clearing its resource parameter and nulling the key
					// together let the next AddToScene pass its key check.
					Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.Free(this.backgroundTextureKey);
					this.BillboardEntity.Parameters.SetParameterResourceKey("BackgroundTexture", null);
					this.backgroundTextureKey = null;
				}

				if (!string.IsNullOrWhiteSpace(this.fontAssetKey))
				{
					Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.Free(this.fontAssetKey);
					this.BillboardEntity.Parameters.SetParameterResourceKey("Font Asset Key", null);
					this.fontAssetKey = null;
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
			// A hit belongs here only when it is a scene-entity hit for this updater's own entity;
			// any other kind of hit returns false.
			return sceneEntityHit != null && sceneEntityHit.Entity == this.BillboardEntity;
		}
	}
}
