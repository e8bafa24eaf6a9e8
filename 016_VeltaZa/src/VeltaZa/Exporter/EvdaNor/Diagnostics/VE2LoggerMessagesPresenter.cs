/*
 * Shows the most recent ten logger messages as text entities drawn over a scene. Each non-blank
 * message goes into a fixed ten-slot array, with the oldest at index 0. A 100 ms timer fades the
 * oldest line's alpha and, once it drops below zero, shifts the array up by one. The ten entities
 * are in the scene only while IsEnabled is true and a message exists; otherwise they are removed.
 * Dispose releases the font key allocated in the constructor and the logger subscription.
 */
using System;
using System.Windows.Forms;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Glyph;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    using Scene = Priteza.JALRILIO.Scene.Scene;
    /// <summary>
    /// Visualize log messages for viexporter.
    /// </summary>
    public class Ve2LoggerMessagesPresenter : IDisposable
    {
        /// <summary>
        /// Slot count for both the message array and the entity array.
        /// </summary>
        private const int m_maxCount = 10;
        private const int m_fadeOutInterval = 100;
        private const int m_lineSpacing = 15;
        private const int m_margin = 50;
        private readonly Scene m_scene;
        private int m_viewportWidth;
        private int m_viewportHeight;
        private readonly string m_fontKey;
        private readonly Timer m_fadeOutTimer;
        private bool m_isEnabled;
        private static readonly GalmeRel.Float4 m_foreground = Util.Yellow;
        private static readonly GalmeRel.Float4 m_background = Util.Transparent;
        private GalmeRel.Float4 m_currentForeground = m_foreground;
        private readonly SceneEntity[] m_sceneEntities = new SceneEntity[m_maxCount];
        private readonly string[] m_messages = new string[m_maxCount];

        public bool IsEnabled
        {
            get => m_isEnabled;
            set
            {
                m_isEnabled = value;
                UpdateState();
            }
        }

        public event EventHandler MessagesChanged;

        /// <summary>
        /// IsEnabled starts false, so no entities enter the scene until it is set and a message has
        /// arrived.
        /// </summary>
        public Ve2LoggerMessagesPresenter(Scene scene, int viewportWidth, int viewportHeight)
        {
            m_viewportWidth = viewportWidth;
            m_viewportHeight = viewportHeight;
            m_scene = scene;

            //load font
            Glyph glyph = GlyphLoader.LoadFromAssemblyEmbededResources("Courier_New_20");
            Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateFont(glyph, out m_fontKey);

            //allocate scene entities for text
            for (int i = 0; i < m_maxCount; ++i)
            {
                var se = new SceneEntity();
                se.IsEnabled = true;
                se.Parameters.SetParameter("SE_TYPE", "SE_GUI");
                se.Parameters.SetParameter("GUI_TYPE", "GUI_TEXTBOX");
                se.Parameters.SetParameter("bgColor", m_background);
                se.Parameters.SetParameter("margin", new GalmeRel.Float4(0, 0, 0, 0));
                se.Parameters.SetParameter("x", m_margin / 2); //bottom-left part of the screen
                se.Parameters.SetParameterResourceKey("fontkey", m_fontKey);
                m_sceneEntities[i] = se;
            }

            //create a fade out timer
            m_fadeOutTimer = new System.Windows.Forms.Timer();
            m_fadeOutTimer.Interval = m_fadeOutInterval;
            m_fadeOutTimer.Tick += FadeOutTimerOnTick;

            VE2Logger.OnWrite += Ve2LoggerOnWrite;
        }

        private void UpdateState()
        {
            // Messages fill from index 0 without gaps, so a null at slot 0 means the list is
            // empty.
            if (IsEnabled && m_messages[0] != null)
            {
                //add scene entities if not added
                for (int i = 0; i < m_maxCount; ++i)
                {
                    if (!m_scene.Entities.Contains(m_sceneEntities[i]))
                        m_scene.Entities.Add(m_sceneEntities[i]);
                }
                UpdateMessages();
            }
            else
            {
                //remove scene entities
                for (int i = 0; i < m_maxCount; ++i)
                    m_scene.Entities.Remove(m_sceneEntities[i]);
            }
        }

        public void UpdateViewportSize(int viewportWidth, int viewportHeight)
        {
            m_viewportWidth = viewportWidth;
            m_viewportHeight = viewportHeight;
            UpdateMessages();
        }

        private void FadeOutTimerOnTick(object sender, EventArgs eventArgs)
        {
            if (IsEnabled)
            {
                // At 0.02 per 100 ms tick, alpha falls from 1.0 below zero after about 50 ticks,
                // so the oldest line lasts roughly five seconds.
                m_currentForeground.A -= 0.02f;
                if (m_currentForeground.A < 0)
                {
                    // Drops the oldest message and moves the rest up one slot. The timer stops
                    // once no messages remain, and the new oldest line starts again at full alpha.
                    for(int i= 0; i < m_maxCount-1; ++i)
                        m_messages[i] = m_messages[i + 1];
                    m_messages[9] = null;
                    if(m_messages[0] == null)
                        m_fadeOutTimer.Stop();
                    m_currentForeground.A = 1.0f;
                }
                UpdateState();
                MessagesChanged?.Invoke(this, EventArgs.Empty);
            }
            else
                m_fadeOutTimer.Stop();
        }

        private void UpdateMessages()
        {
            // Lays out from the newest slot upward. With a 600-pixel viewport, slot 9 gets y 570
            // and each earlier slot 15 less, so slot 0 gets 435.
            int y = m_viewportHeight - 30;
            for (int i = m_maxCount - 1; i >=0; --i)
            {
                m_sceneEntities[i].Parameters.SetParameter("text", m_messages[i]);
                // Only slot 0, the oldest, uses the fading color; the other lines stay fully
                // opaque.
                m_sceneEntities[i].Parameters.SetParameter("fgColor", i == 0 ? m_currentForeground : m_foreground);
                m_sceneEntities[i].Parameters.SetParameter("x", 15); //bottom-left part of the screen
                m_sceneEntities[i].Parameters.SetParameter("y", y);
                m_sceneEntities[i].Parameters.SetParameter("width", m_viewportWidth - 30);
                m_sceneEntities[i].Parameters.SetParameter("height", 150); 
                m_sceneEntities[i].Parameters.SetParameterResourceKey("fontkey", m_fontKey);
                y -= m_lineSpacing;
            }
        }

        private void Ve2LoggerOnWrite(object sender, string args)
        {
            if (IsEnabled && !string.IsNullOrWhiteSpace(args))
            {
                // Puts the message in the first empty slot. When all ten slots are full, the array
                // shifts left, discarding slot 0, and the new message goes in slot 9.
                for (int i = 0; i < m_maxCount; ++i)
                {
                    if (m_messages[i] == null)
                    {
                        m_messages[i] = args;
                        break;
                    }

                    if (i == m_maxCount - 1)
                    {
                        Array.Copy(m_messages, 1, m_messages, 0, m_maxCount - 1);
                        m_messages[i] = args;
                    }
                }
                UpdateMessages();
                // Resetting alpha restarts the fade of the oldest line on every new message. The
                // next tick's UpdateState adds the entities to the scene if they are missing.
                m_fadeOutTimer.Start();
                m_currentForeground.A = 1.0f;
                MessagesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stops the timer before disposing it, then frees the font allocated in the constructor.
        /// </summary>
        public void Dispose()
        {
            m_fadeOutTimer.Stop();
            m_fadeOutTimer.Dispose();
            VE2Logger.OnWrite -= Ve2LoggerOnWrite;
            Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.Free(m_fontKey, false);
        }
    }
}
