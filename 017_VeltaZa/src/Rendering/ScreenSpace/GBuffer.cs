namespace VeltaZa.Rendering.ScreenSpace
{
   using System;
   using Core.Rendering;
   using SlimDX;
   using SlimDX.Direct3D9;

   /// <summary>
   /// Represents the G-buffer.
   /// </summary>
   public class GBuffer : IDisposable
   {
      /// <summary>
      /// Generation, which owns this G-buffer.
      /// </summary>
      private readonly EffectsGeneration m_generation;
      
      /// <summary>
      /// Value indicating whether MSAA is used.
      /// </summary>
      private readonly bool m_isMsaaUsed;

      /// <summary>
      /// Gets the color target.
      /// </summary>
      public Surface ColorRt
      {
         get
         {
            // The color target is the generation's back buffer itself, not a surface owned by this
            // G-buffer.
            return m_generation.BackBuffer;
         }
      }

      /// <summary>
      /// Gets the position target.
      /// </summary>
      public Surface PositionRt
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets the normal target.
      /// </summary>
      public Surface NormalRt
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets the color texture.
      /// </summary>
      public Texture Color
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets the position texture.
      /// </summary>
      public Texture Position
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets the normal texture.
      /// </summary>
      public Texture Normal
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets a value indicating whether this instance has been disposed.
      /// </summary>
      public bool Disposed
      {
         get;
         private set;
      }

      /// <summary>
      /// Gets the desription of the color target.
      /// </summary>
      public SurfaceDescription ColorDesc
      {
         get;
         private set;
      }

      /// <summary>
      /// Initializes an instance of the <see cref="GBuffer"/>.
      /// </summary>
      /// <param name="generation">
      /// Generation, which owns this G-buffer.
      /// </param>
      public GBuffer(EffectsGeneration generation)
      {
         m_generation = generation;

         // All G-buffer targets take their size from the back buffer and must match it for the
         // copies in Update.
         ColorDesc = ColorRt.Description;
         m_isMsaaUsed = ColorDesc.MultisampleType != MultisampleType.None;

         Direct3D9Manager device = generation.GraphicsDeviceManager.Direct3D9;

         Color = device.CreateRenderTargetTexture(ColorDesc.Width, ColorDesc.Height, ColorDesc.Format);
         Position = device.CreateRenderTargetTexture(ColorDesc.Width, ColorDesc.Height, Format.A16B16G16R16F);
         Normal = device.CreateRenderTargetTexture(ColorDesc.Width, ColorDesc.Height, Format.X8R8G8B8);

         // A multisampled surface cannot be bound as a texture, so under MSAA separate targets are
         // rendered to and resolved into the textures in Update. Without MSAA, the targets are
         // level 0 of the textures themselves.
         if (m_isMsaaUsed)
         {
            PositionRt = device.CreateRenderTarget(ColorDesc.Width, ColorDesc.Height, Format.A16B16G16R16F, true);
            NormalRt = device.CreateRenderTarget(ColorDesc.Width, ColorDesc.Height, Format.X8R8G8B8, true);
         }
         else
         {
            PositionRt = Position.GetSurfaceLevel(0);
            NormalRt = Normal.GetSurfaceLevel(0);
         }
      }

      /// <summary>
      /// Updates the G-buffer by replacing textures with surfaces.
      /// </summary>
      public void Update()
      {
         Device device = m_generation.GraphicsDeviceManager.Direct3D9.Device;

         // Color is always copied from the back buffer, with or without MSAA.
         using (Surface colorLevel = Color.GetSurfaceLevel(0))
         {
            device.StretchRectangle(m_generation.BackBuffer, colorLevel, TextureFilter.None);
         }

         if (m_isMsaaUsed)
         {
            using (Surface positionLevel = Position.GetSurfaceLevel(0))
            {
               device.StretchRectangle(PositionRt, positionLevel, TextureFilter.None);
            }

            using (Surface normalLevel = Normal.GetSurfaceLevel(0))
            {
               device.StretchRectangle(NormalRt, normalLevel, TextureFilter.None);
            }
         }
      }

      /// <summary>
      /// Clears the G-buffer.
      /// </summary>
      public void Clear()
      {
         m_generation.GraphicsDeviceManager.Direct3D9.Device.ColorFill(PositionRt, new Color4(0));
         m_generation.GraphicsDeviceManager.Direct3D9.Device.ColorFill(NormalRt, new Color4(0));
      }

      /// <summary>
      /// Disposes this instance.
      /// </summary>
      public void Dispose()
      {
         // The targets are disposed in both cases; in the non-MSAA case they are surface level
         // references of the textures.
         PositionRt.Dispose();
         NormalRt.Dispose();

         Color.Dispose();
         Position.Dispose();
         Normal.Dispose();

         Disposed = true;
      }
   }
}
