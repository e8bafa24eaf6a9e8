/*
 * Supplies a model geometry to the mesh base class as engine-ready arrays, and sets colour,
 * transform, texture and a numbered list of other entities' mesh keys and transforms on the mesh
 * entity. The base AddToScene calls GetData first. If a mesh was allocated, it then calls
 * SpecifyEntity, which loads the texture last through SetTexture. The texture key is held here,
 * apart from the base's mesh key, so RemovesFromScene frees both. Associated objects are turned
 * into runtime ids through a callback, and those ids are matched by name against entities already
 * in the target scene.
 */
using System;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Parameters;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using GalmeRel;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using System.Windows.Forms;
using System.Linq;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using System.Globalization;

namespace VeltaZa.Exporter.EvdaNor.Gui
{
	using Scene = Priteza.JALRILIO.Scene.Scene;
	/// <summary>
	/// Colored mesh 3d primitive updater.
	/// </summary>
	public class GeometryPrimitiveUpdater : BaseMeshPrmitiveUpdater
	{
		/// <summary>
		/// Geometry 3d primitive to update.
		/// </summary>
		private readonly GeometryPrimitive geometryPrimitive;

		/// <summary>
		/// Callback to receive objects ids associated the material.
		/// </summary>
		private readonly GetObjectsIdsByAssociatiation getObjectsIdsCallback;

		/// <summary>
		/// Asset representing the texture.
		/// </summary>
		private string textureAssetKey;

		/// <summary>
		/// Updater for colored geometry. Takes assets generation.
		/// </summary>
		public GeometryPrimitiveUpdater(GeometryPrimitive geometryPrimitive, 
			GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiationCallback,
			Scene scene)
			: base(geometryPrimitive, scene)
		{
			// The callback is kept for SpecifyEntity, which uses it every time the entity is
			// rebuilt.
			this.geometryPrimitive = geometryPrimitive;
			this.getObjectsIdsCallback = getObjectsIdsByAssociatiationCallback;
		}


		/// <inheritdoc />
		protected override void GetData(out UInt16[] indexes16, out Int32[] indexes32, out bool areIndexes32Bit,
			out Float3[] vertices, out Float3[] normals, out Float2[] texCoords)
		{
			// Check for empty geometry.
			if (this.geometryPrimitive.Geometry == null)
			{
				// An empty vertex array makes the base skip allocation, so no entity is added when
				// there is no geometry.
				indexes16 = new UInt16[0];
				indexes32 = null;
				areIndexes32Bit = false;
				vertices = new Float3[0];
				normals = new Float3[0];
				texCoords = new Float2[0];
				return;
			}

			// 16-bit indexes are used only while the vertex count fits: 65535 coords stay at 16
			// bits, and 65536 coords switch to 32.
			var geometry = this.geometryPrimitive.Geometry;

			// Determine if indexes should be 32 bit
			areIndexes32Bit = geometry.Coords.Count > UInt16.MaxValue;
			// Zero indexes geometry check.
			if (geometry.Indexes == null || geometry.Indexes.Count <= 0)
			{
				// With no indexes, both arrays are null, which the base also treats as an empty
				// mesh.
				areIndexes32Bit = false;
				indexes16 = null;
				indexes32 = null;
			}
			else if (areIndexes32Bit)
			{
				indexes16 = null;
				indexes32 = new Int32[geometry.Indexes.Count];
				for (int i = 0; i < geometry.Indexes.Count; i++)
				{
					indexes32[i] = geometry.Indexes[i];
				}
			}
			else
			{
				indexes16 = new UInt16[geometry.Indexes.Count];
				for (int i = 0; i < geometry.Indexes.Count; i++)
					indexes16[i] = (UInt16) geometry.Indexes[i];
				indexes32 = null;
			}

			// Copy geometry vertices data.
			vertices = new Float3[geometry.Coords.Count];
			for (int i = 0; i < geometry.Coords.Count; i++)
				vertices[i] = geometry.Coords[i].ToGalmeRelFloat3RightUpForward();

			// Copy normals data.
			if (geometry.Normals == null || geometry.Normals.Count == 0)
				normals = null;
			else
			{
				// An empty normals list is passed on as null, while an empty texture-coordinate
				// list below becomes an empty array.
				normals = new Float3[geometry.Normals.Count];
				for (int i = 0; i < geometry.Normals.Count; i++)
					normals[i] = geometry.Normals[i].ToGalmeRelFloat3RightUpForward();
			}

			// Copy texcoords data.
			if (geometry.TexCoords == null)
				texCoords = null;
			else
			{
				texCoords = new Float2[geometry.TexCoords.Count];
				for (int i = 0; i < geometry.TexCoords.Count; i++)
					texCoords[i] = geometry.TexCoords[i].ToGalmeRelFloat2(false);
			}
		}

		/// <summary>
		/// Updates current texture.
		/// </summary>
		private void SetTexture()
		{
			var textureSource = this.geometryPrimitive.Texture;
			if (textureSource == null)
				return;

			var parameters = MeshEntity.Parameters;
			try
			{
				// A failure while decoding or allocating is reported and swallowed, so the mesh is
				// still added without a texture; a null stream also leaves ImageKey unset.
				var stream = TextureImageLoader.GetDecodedTextureStream(textureSource,true,true);

				if (stream != null)
				{
					Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateTexture2D(textureSource.GetPreferredExportFilename(), stream, out this.textureAssetKey);
					parameters.SetParameterResourceKey("ImageKey", this.textureAssetKey);
				}
			}
			catch (Exception ex)
			{
				Priteza.Framework.Diagnostics.ErrorManager.Report("GeometryPrimitiveUpdater::SetTexture()", "Unable to load texture", ex); 
			}
		}

		/// <inheritdoc />
		protected override void SpecifyEntity()
		{
			// Called by the base inside its scene edit, after the common parameters are set and
			// before the pick mesh is built and the entity is added.
			MeshEntity.Parameters.SetParameter("ZEnabled", !geometryPrimitive.IsVisibleBehindObjectsInSpace);
			MeshEntity.Parameters.SetParameter("Color", geometryPrimitive.Color.ToGalmeRelFloat4());
			
			MeshEntity.Parameters.SetParameter("IsUnboundProjectionMode", geometryPrimitive.IsUnboundProjectionMode);
			MeshEntity.Parameters.SetParameter("IsAnisotropeTextureFiltering", geometryPrimitive.IsAnisotropeTextureFiltering);
			MeshEntity.Parameters.SetParameter("RotationAxis", geometryPrimitive.RotationAxis.ToGalmeRelFloat3RightUpForward());

			// Setup unoccludable assocaited objects
			int index = 0;
			if (geometryPrimitive.UnoccludableAssociatedObjects != null)
				foreach (AbstractChild child in geometryPrimitive.UnoccludableAssociatedObjects)
				{
					// One associated child can yield several runtime ids; each id is matched to a
					// scene entity whose name is that id written in invariant digits.
					foreach (int runtimeObjectId in getObjectsIdsCallback(child, null))
					{
						string idStr = runtimeObjectId.ToString(CultureInfo.InvariantCulture);
						var entity = TargetScene.Entities.FirstOrDefault((a) => a.Name == idStr);
						string meshKey;
						// Entities that are missing, disabled or without a meshKey resource are
						// skipped without using a slot, so slot numbers stay consecutive. For
						// example, three ids with the middle one skipped fill #0 and #1.
						if (entity == null || !entity.IsEnabled || !entity.Parameters.TryGetParameterResourceKey("meshKey", out meshKey))
							continue;

						string keyparameter = string.Format("UOCCMHS #{0} name", index);
						MeshEntity.Parameters.SetParameterResourceKey(keyparameter, meshKey);
						keyparameter = string.Format("UOCCMHS #{0} transfrom", index);
						MeshEntity.Parameters.SetParameter(keyparameter, entity.Transform);
						index++;
					}
				}

			// The count written is the number of slots filled.
			MeshEntity.Parameters.SetParameter("UOCCMHS number", index);

			// Apply transform.
			MeshEntity.Transform = this.geometryPrimitive.Transform != null ? this.geometryPrimitive.Transform.BuildMatrix().ToGalmeRelFloat4x4RightUpForward() : Float4x4.Identity;

			// Setup geometry texture.
			SetTexture();
		}

		/// <inheritdoc />
		public override void RemovesFromScene()
		{
			// The base removes the entity and frees the mesh first. The texture is freed here so
			// that Update, which removes before adding, does not leave the previous texture
			// allocated.
			base.RemovesFromScene();

			// Release asset if it was allocated.
			if (!string.IsNullOrEmpty(this.textureAssetKey))
			{
				Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.Free(this.textureAssetKey);
				this.textureAssetKey = null;
			}
		}
	}
}
