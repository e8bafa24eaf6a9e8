/*
 * Shares Direct3D9 fonts between callers by System.Drawing.Font key and keeps a reference count
 * for each. CreateFont builds the device font on the first request and only raises the count after
 * that; RemoveFont lowers it and disposes the font once the last reference goes. Initialize must
 * run before the first CreateFont because the device comes from the stored graphics device
 * manager. Load and unload pass device reset and loss on to each font, and Dispose releases every
 * font whatever its count.
 */
using System.Collections.Generic;
using SlimDX.Direct3D9;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using DrawingFont = System.Drawing.Font;

namespace VeltaZa.Rendering
{
    public class FontManager : IResource
    {
        /// <summary>
        /// Tuple is immutable, so each count change stores a new tuple under the same key.
        /// </summary>
        private readonly Dictionary<DrawingFont, System.Tuple<Font, int>> m_fonts = new Dictionary<DrawingFont, System.Tuple<Font, int>>();
        private GraphicsDeviceManager m_graphicsDeviceManager;

        public FontHolder CreateFont(DrawingFont font)
        {
            Font fontObj;
            System.Tuple<Font, int> data;
            if (m_fonts.TryGetValue(font, out data))
            {
                m_fonts[font] = new System.Tuple<Font, int>(data.Item1, data.Item2 + 1);
                fontObj = data.Item1;
            }
            else
            {
                fontObj = new Font(m_graphicsDeviceManager.Direct3D9.Device, font);
                m_fonts[font] = new System.Tuple<Font, int>(fontObj, 1);
            }

            // Each call wraps the shared font in a new holder; the holder does not release
            // anything, so each CreateFont needs a matching RemoveFont with an equal key.
            return new FontHolder(fontObj);
        }

        public void RemoveFont(DrawingFont key)
        {
            System.Tuple<Font, int> data;
            if (m_fonts.TryGetValue(key, out data))
            {
                if (data.Item2 > 1)
                {
                    m_fonts[key] = new System.Tuple<Font, int>(data.Item1, data.Item2 - 1);
                }
                else
                {
                    m_fonts.Remove(key);
                    data.Item1.Dispose();
                }
            }
            else
            {
                // Unknown keys throw, including a RemoveFont after the count has already reached
                // zero and the entry was removed.
                throw new System.ArgumentOutOfRangeException("key");
            }
        }

        #region IResource Implementation

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        /// <summary>
        /// Fonts keep their objects across a lost device and are only reset here, so no font is
        /// recreated.
        /// </summary>
        public void OnLoadContent()
        {
            foreach (var item in m_fonts.Values)
            {
                item.Item1.OnResetDevice();
            }
        }

        public void OnUnloadContent()
        {
            foreach (var item in m_fonts.Values)
            {
                item.Item1.OnLostDevice();
            }
        }

        /// <summary>
        /// Выполняет освобождение, высвобождение или сброс неуправляемых ресурсов.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in m_fonts.Values)
            {
                item.Item1.Dispose();
            }
            m_fonts.Clear();
        }


        #endregion
    }
}
