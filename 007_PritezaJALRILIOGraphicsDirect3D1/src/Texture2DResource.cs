/*
 * Wraps a 2D texture together with a shader-resource view, its width and height, and a flag taken
 * from its name, and generates mipmaps at construction when the texture has more than one mip
 * level. Whether the texture has transparency is either supplied by the caller or computed from
 * the pixels on first request and then cached.
 */
using GalmeRel;
using SharpDX.Direct3D11;
using System;
using System.Diagnostics;
namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    [DebuggerDisplay("{Name}")]
    public class Texture2DResource : IDisposable
    {
        public string Name { get; protected set; }
        public Texture2D Texture { get; private set; }
        public ShaderResourceView ShaderResourceView { get; private set; }
		public Float2 Dimensions { get; private set; }
		/// <summary>
		/// When no value was supplied, this is computed from the texture contents through the
		/// immediate context on first read only; later reads return the cached answer.
		/// </summary>
		public virtual bool HasAlphaChannel
        {
            get
            {
                if (!m_hasAlphaChannel.HasValue)
                {
                    m_hasAlphaChannel = Util.ContainsTransparentPixel(Name, Texture.Device.ImmediateContext, Texture);
                }
                return m_hasAlphaChannel.Value;
            }
        }
        private bool? m_hasAlphaChannel = null; 
        public bool IsBh16 { get; private set; }

        /// <summary>
        /// Chains to the two-argument constructor first, then overrides the cached alpha flag;
        /// passing null keeps lazy detection.
        /// </summary>
        public Texture2DResource(Texture2D texture, String name, bool? hasAlphaChannel):this(texture, name)
        {
            m_hasAlphaChannel = hasAlphaChannel;
		}
		public Texture2DResource(Texture2D texture, String name)
		{
			if (texture == null)
			{
				throw new ArgumentNullException("texture");
			}
			Name = name;
			Texture = texture;
			ShaderResourceView = new ShaderResourceView(texture.Device, texture);
			IsBh16 = Name.Contains("_bh16");
			var description = Texture.Description;
			Dimensions = new Float2(description.Width, description.Height);
			// The lower mip levels are generated right away on the immediate context from whatever
			// the top level holds at this moment.
			if (description.MipLevels != 1)
			{
				Texture.Device.ImmediateContext.GenerateMips(ShaderResourceView);
			}
			Tools.VE2Logger.WriteLine("Texture allocated: " + name);
		}
		#region IDisposable
		public virtual void Dispose()
        {
            // Texture is set to null after disposal, so a second Dispose call does nothing.
            if (Texture != null)
            {
                ShaderResourceView.Dispose();
                Texture.Dispose();
                ShaderResourceView = null;
                Texture = null;
            }
        }
        #endregion
    }
}
