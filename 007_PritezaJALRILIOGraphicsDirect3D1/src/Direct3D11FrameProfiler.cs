/*
 * Wraps profiling blocks. On the frame render master thread each block also opens a PIX event and
 * uses a GPU timing token; on other threads it uses a CPU token. UpdateLastResults keeps finished
 * sessions in a five-slot ring and publishes the one passed in four calls earlier.
 */
using SharpDX.Direct3D;
using System.Threading;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class Direct3D11FrameProfiler : FrameProfiler
    {
        /// <summary>
        /// The first four calls to UpdateLastResults find an empty slot and leave LastResults
        /// unchanged.
        /// </summary>
        const int QUERY_LATENCY = 5;
        
        readonly SharpDX.Direct3D11.DeviceContext m_deviceContext;
        int m_currFrame;
        readonly FrameProfilingSession[] m_profilingSessions = new FrameProfilingSession[QUERY_LATENCY];

        public Direct3D11FrameProfiler(SharpDX.Direct3D11.DeviceContext deviceContext)
        {
            m_deviceContext = deviceContext;
        }

        protected override IProfilingToken OnBeginBlock(string name, Float4 color)
        {
            IProfilingToken token;
            if (Evdanor.Instance.ThreadsSynchronizer.IsFrameRenderMasterThread(Thread.CurrentThread))
            {
                PixHelper.BeginEvent(color.ToSharpDXColor(), name);
                token = new Direct3D11GpuProfilingToken(m_deviceContext);
            }
            else
            {
                token = new CpuProfilingToken();
            }
            token.BeginEvent();

            return token;
        }

        protected override void OnEndBlock(IProfilingToken token)
        {
            if (Evdanor.Instance.ThreadsSynchronizer.IsFrameRenderMasterThread(Thread.CurrentThread))
            {
                PixHelper.EndEvent();
            }
            token.EndEvent();
        }

        protected override void UpdateLastResults(FrameProfilingSession profilingSession)
        {
            // Trace: call 0 fills slot 0 and reads slot 1, which is empty; call 4 fills slot 4,
            // wraps to slot 0 and reports call 0's session.
            m_profilingSessions[m_currFrame] = profilingSession;
            m_currFrame = ((m_currFrame + 1) % QUERY_LATENCY);

            var session = m_profilingSessions[m_currFrame];
            if (session == null) return;

            int NumThreads = session.Stacks.Length;
            LastResults = new Block[NumThreads];
            for (int i = 0; i < NumThreads; ++i)
            {
                // Closes each thread's top block and builds its result. The slot is cleared
                // afterwards, so a session is reported only once.
                Block.Builder builder = session.Stacks[i].Pop();

                OnEndBlock(builder.ProfilingToken);

                LastResults[i] = builder.Build();
                builder.Dispose();
            }

            m_profilingSessions[m_currFrame] = null;
        }
    }
}
