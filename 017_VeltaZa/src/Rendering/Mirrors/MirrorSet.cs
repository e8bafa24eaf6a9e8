namespace VeltaZa.Rendering.Mirrors
{
   using System;
   using System.Collections.ObjectModel;
   using System.Linq;
   using Core.Rendering;
   using Mediate;
   using Rendering.DrawingEffects;
   using Scene.Culling;
   using SlimDX.Direct3D9;
   using GalmeRel;

   /// <summary>
   /// Represents a set of mirrors.
   /// </summary>
   public class MirrorSet : IDisposable
   {
      /// <summary>
      /// Generation, which owns this mirror set.
      /// </summary>
      private readonly EffectsGeneration m_generation;
      
      /// <summary>
      /// List of mirrors in this set.
      /// </summary>
      private readonly MirrorsList m_mirrors;
      
      /// <summary>
      /// Gets all mirrors in this set.
      /// </summary>
      public ReadOnlyCollection<Mirror> Mirrors
      {
         get
         {
            // A new wrapper is built on each call; it reflects later adds and removes, but callers
            // cannot change the set through it.
            return new ReadOnlyCollection<Mirror>(m_mirrors);
         }
      }

      /// <summary>
      /// Gets the mirror plane.
      /// </summary>
      public Plane MirrorPlane
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets the mirror matrix.
      /// </summary>
      public Float4x4 MirrorMatrix
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets a value indicating whether this set is opaque.
      /// </summary>
      public bool IsOpaque
      {
         get;
         private set;
      }

      /// <summary>
      /// Creates an instance of the <see cref="MirrorSet"/>.
      /// </summary>
      /// <param name="mirrorPlane">
      /// Plane, which defines the position of mirror set.
      /// </param>
      /// <param name="generation">
      /// Generation, which owns this mirror set.
      /// </param>
      public MirrorSet(Plane mirrorPlane, EffectsGeneration generation)
      {
         m_generation = generation;
         MirrorPlane = mirrorPlane;
         m_mirrors = new MirrorsList();

         // The mirror plane never changes after construction, so the matrix is computed once here
         // and stays valid for the life of the set.
         CalculateMirrorMatrix();
      }

      /// <summary>
      /// Removes mirror with it's drawing object ID.
      /// </summary>
      /// <param name="id">
      /// Mirror's drawing object ID to remove.
      /// </param>
      /// <returns>
      /// Value indicating whether mirror has been removed.
      /// </returns>
      public bool RemoveMirror(int id)
      {
         // Returning inside the loop stops the enumeration right after the first removal, so the
         // list is never enumerated again after it was modified. Only the first mirror with a
         // matching ID is removed.
         foreach (Mirror mirror in m_mirrors.Where(m => m.DrawingObject.ID == id))
         {
            m_mirrors.Remove(mirror);
            // Removing a translucent mirror can make the whole set opaque, so the flag is
            // recomputed after every change.
            UpdateIsOpaque();
            
            return true;
         }

         return false;
      }

      /// <summary>
      /// Adds new mirror to set.
      /// </summary>
      /// <param name="mirror">
      /// Mirror to add.
      /// </param>
      public void AddMirror(Mirror mirror)
      {
         m_mirrors.Add(mirror);
         UpdateIsOpaque();
      }

      /// <summary>
      /// Updates the opaque value.
      /// </summary>
      private void UpdateIsOpaque()
      {
         // The set is opaque only if every mirror has full material alpha and no alpha-channel
         // texture. An empty set counts as opaque because All returns true on an empty sequence.
         IsOpaque = m_mirrors.All(mr => mr.DrawingObject.Material.Color.A >= 1.0f && (mr.DrawingObject.TextureHolder == null || !mr.DrawingObject.TextureHolder.HasAlphaChannel));
      }

      /// <summary>
      /// Gets a bounding sphere containing all mirros.
      /// </summary>
      /// <param name="camera">
      /// Camera, used for creating this bounding sphere.
      /// </param>
      /// <returns>
      /// Bounding sphere, containing all mirrors.
      /// </returns>
      public BoundingSphere GetBoundingSphere(Scene.Camera camera)
      {
         // An empty set yields a default sphere rather than a merged one, so callers get a value
         // with no mirror behind it.
         if (m_mirrors.Count == 0)
         {
            return new BoundingSphere();
         }

         BoundingSphere boundingSphere = m_mirrors[0].DrawingObject.GetBoundingSphereInWorldSpace(camera);

         for (int i = 1; i < m_mirrors.Count; i++)
         {
            boundingSphere = BoundingSphere.Merge(boundingSphere, m_mirrors[i].DrawingObject.GetBoundingSphereInWorldSpace(camera));
         }

         return boundingSphere;
      }

      /// <summary>
      /// Draws this mirror set with mirror drawing effects.
      /// </summary>
      /// <param name="frustum">
      /// Frustum, containing all meshes to draw.
      /// </param>
      public void DrawEffect(ViewFrustum frustum)
      {
         // Transparent mirrors are drawn without depth writes so they do not hide geometry drawn
         // after them; depth writes are turned back on after each one.
         foreach (Mirror mirror in m_mirrors)
         {
            bool isTransparent = mirror.DrawingObject.Effect.Kind == DrawingEffectKind.Transparent;

            if (isTransparent)
            {
               m_generation.GraphicsDeviceManager.Direct3D9.ZWriteEnable = false;
            }

            mirror.DrawingObject.Effect.OnRender(frustum);

            if (isTransparent)
            {
               m_generation.GraphicsDeviceManager.Direct3D9.ZWriteEnable = true;
            }
         }
      }

      /// <summary>
      /// Draws mirror set as a reflection stencil mask.
      /// </summary>
      /// <param name="frustum">
      /// Frustum, containing all meshes to draw.
      /// </param>
      /// <param name="index">
      /// Index of the current stencil value to draw with.
      /// </param>
      public void DrawStencilMask(ViewFrustum frustum, int index)
      {
         foreach (Mirror mirror in m_mirrors)
         {
            // A negative index leaves the current stencil reference value unchanged for every
            // mirror in the set.
            if (index >= 0)
            {
               m_generation.GraphicsDeviceManager.Direct3D9.StencilRef = Tools.Util.GetStencilRef(index, Tools.Util.GetStencilReflectionMatAmount(mirror.DrawingObject));
            }

            mirror.DrawingObject.Effect.OnRender(frustum);
         }
      }

      /// <summary>
      /// Draws all mohrived opaque drawing objects.
      /// </summary>
      /// <param name="frustum">
      /// Frustum, containing all meshes to draw.
      /// </param>
      public void DrawOpaque(ViewFrustum frustum)
      {
         foreach (Mirror mirror in m_mirrors)
         {
            // Totals count every drawable mirror, while the Actual counters below count only those
            // that pass the frustum test.
            if (m_generation.CanBeDrawn(mirror.DrawingObject))
            {
               m_generation.SceneGraph.m_TotalDrawedObjects++;
               m_generation.SceneGraph.m_TotalDrawedPolygons += mirror.DrawingObject.Mesh.PolygonsCount;

               if (frustum.IsSphereInside(mirror.DrawingObject.GetBoundingSphereInWorldSpace(m_generation.SceneGraph.Camera)))
               {
                  m_generation.Wrapper.Begin(m_generation.SceneGraph, mirror.DrawingObject);
                  mirror.DrawingObject.Mesh.Render();
                  m_generation.Wrapper.End();

                  m_generation.SceneGraph.m_ActualDrawedObjects++;
                  m_generation.SceneGraph.m_ActualDrawedPolygons += mirror.DrawingObject.Mesh.PolygonsCount;
               }
            }
         }
      }

      /// <summary>
      /// Draws all mohrived transparent drawing objects.
      /// </summary>
      /// <param name="frustum">
      /// Frustum, containing all meshes to draw.
      /// </param>
      public void DrawTransparent(ViewFrustum frustum)
      {
         // This reads the device manager from the engine singleton, not from the owning generation
         // as the other draw methods do.
         Direct3D9Manager deviceManager = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9;
         deviceManager.AlphaBlendEnable = true;

         deviceManager.SourceBlend = Blend.SourceAlpha;
         deviceManager.DestinationBlend = Blend.InverseSourceAlpha;

         foreach (Mirror mirror in m_mirrors)
         {
            if (m_generation.CanBeDrawn(mirror.DrawingObject))
            {
               m_generation.SceneGraph.m_TotalDrawedObjects++;
               m_generation.SceneGraph.m_TotalDrawedPolygons += mirror.DrawingObject.Mesh.PolygonsCount;

               if (frustum.IsSphereInside(mirror.DrawingObject.GetBoundingSphereInWorldSpace(m_generation.SceneGraph.Camera)))
               {
                  Float4 color = mirror.DrawingObject.Material.Color;
                  // Alpha becomes one minus the reflection amount, so a mirror with Reflection
                  // 0.75 draws at alpha 0.25 over the reflected image.
                  var withReflection = new Float4(color.R, color.G, color.B, 1.0f - mirror.DrawingObject.Material.Reflection);

                  // The material color is swapped only for this draw and restored before EndEdit,
                  // so the stored material keeps its own alpha.
                  mirror.DrawingObject.Material.BeginEdit();
                  mirror.DrawingObject.Material.Color = withReflection;

                  m_generation.Wrapper.Begin(m_generation.SceneGraph, mirror.DrawingObject);
                  mirror.DrawingObject.Mesh.Render();
                  m_generation.Wrapper.End();

                  mirror.DrawingObject.Material.Color = color;
                  mirror.DrawingObject.Material.EndEdit();

                  m_generation.SceneGraph.m_ActualDrawedObjects++;
                  m_generation.SceneGraph.m_ActualDrawedPolygons += mirror.DrawingObject.Mesh.PolygonsCount;
               }
            }
         }

         // Blending is switched off again, but the source and destination blend modes are left as
         // set above.
         deviceManager.AlphaBlendEnable = false;
      }

      /// <summary>
      /// Calculates the mirror matrix.
      /// </summary>
      private void CalculateMirrorMatrix()
      {
         // This builds a reflection across the plane n·p + d = 0 in row-vector layout, with
         // translation in the fourth row. For the plane y = 0, with normal (0, 1, 0) and d = 0,
         // M22 becomes -1 and every other diagonal entry stays 1, which flips Y. The formula
         // assumes a unit-length normal.
         var mat = new Float4x4();

         // D is widened to double, so the translation terms are computed in double and then cast
         // back to float.
         double d = MirrorPlane.D;
         mat.M11 = 1.0f - 2.0f * MirrorPlane.Normal.X * MirrorPlane.Normal.X;
         mat.M21 = -2.0f * MirrorPlane.Normal.X * MirrorPlane.Normal.Y;
         mat.M31 = -2.0f * MirrorPlane.Normal.X * MirrorPlane.Normal.Z;
         mat.M41 = (float)(-2.0f * d * MirrorPlane.Normal.X);

         mat.M12 = -2.0f * MirrorPlane.Normal.Y * MirrorPlane.Normal.X;
         mat.M22 = 1.0f - 2.0f * MirrorPlane.Normal.Y * MirrorPlane.Normal.Y;
         mat.M32 = -2.0f * MirrorPlane.Normal.Y * MirrorPlane.Normal.Z;
         mat.M42 = (float)(-2.0f * d * MirrorPlane.Normal.Y);

         mat.M13 = -2.0f * MirrorPlane.Normal.Z * MirrorPlane.Normal.X;
         mat.M23 = -2.0f * MirrorPlane.Normal.Z * MirrorPlane.Normal.Y;
         mat.M33 = 1.0f - 2.0f * MirrorPlane.Normal.Z * MirrorPlane.Normal.Z;
         mat.M43 = (float)(-2.0f * d * MirrorPlane.Normal.Z);

         mat.M14 = 0.0f;
         mat.M24 = 0.0f;
         mat.M34 = 0.0f;
         mat.M44 = 1.0f;

         MirrorMatrix = mat;
      }

      /// <summary>
      /// Checks visibility of this set in the view frustum.
      /// </summary>
      /// <param name="frustum">
      /// View frustum to check in.
      /// </param>
      /// <returns>
      /// Value indicating whether the mirror set is visible.
      /// </returns>
      public bool IsVisible(ViewFrustum frustum)
      {
         // The set counts as visible if at least one drawable mirror's world bounding sphere is
         // inside the frustum.
         return m_mirrors.Any(m => m_generation.CanBeDrawn(m.DrawingObject) && frustum.IsSphereInside(m.DrawingObject.GetBoundingSphereInWorldSpace(m_generation.SceneGraph.Camera)));
      }

      /// <summary>
      /// Gets the mirror by its drawing object ID.
      /// </summary>
      /// <param name="id">
      /// Drawing object ID.
      /// </param>
      /// <returns>
      /// Mirror with specified drawing object ID.
      /// </returns>
      public Mirror GetMirrorByDrawingObjectID(int id)
      {
         return m_mirrors.FirstOrDefault(m => m.DrawingObject.ID == id);
      }

      /// <summary>
      /// Disposes this instance.
      /// </summary>
      public void Dispose()
      {
         // This only empties the list; the mirrors and their drawing objects are not disposed
         // here.
         m_mirrors.Clear();
      }
   }
}
