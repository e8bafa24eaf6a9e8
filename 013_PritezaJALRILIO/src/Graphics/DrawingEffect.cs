/*
 * Base for one drawing step in a frame. Perform wraps the subclass's PerformDrawing in a profiling
 * block labelled by ProfileText and skips the drawing when the frame's cancellation token is set.
 * Any exception is logged rather than rethrown. Subclasses supply the drawing code, the profile
 * label and colour, and may override the severity and the number of refining steps.
 */
using System;

using GalmeRel;

using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using static Priteza.JALRILIO.Profiling.FrameProfiler;

namespace Priteza.JALRILIO.Graphics
{    
    public abstract class DrawingEffect : IRenderItem
    {
        protected readonly FrameProfilingSession m_profilingSession;

        protected readonly FrameCancellationToken m_cancellationToken;

        protected abstract string ProfileText { get; }

        protected abstract Float4 ProfileColor { get; }

        protected virtual BlockSeverity ProfileBlockSeverity
        {
            get => BlockSeverity.Medium;
        }

        public virtual int NumberRequestedRefiningSteps 
        { 
            get => 0; 
        }

        protected DrawingEffect(FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken)
        {
            m_profilingSession = profilingSession;
            m_cancellationToken = cancellationToken;
        }

        /// <summary>
        /// The block begins before the cancellation check and ends in finally. Every path, whether
        /// cancelled, thrown or normal, therefore closes the one block it opened, and overrides of
        /// the begin and end hooks must stay paired.
        /// </summary>
        public void Perform()
        {
            BeginProfilingBlockBeforePerformDrawing();
            try
            {
                if (m_cancellationToken.IsCancellationRequested)
                {
                    VE2Logger.WriteLine(ProfileText + " cancelled.");
                    return;
                }
                // The batch name joins the runtime type name with the call site, so each subclass
                // gets its own label. The batch is disposed as soon as PerformDrawing returns or
                // throws.
                using (var batch2 = new ThreadIsolatedOperationBatch(GetType() + "::Perform:PerformDrawing()"))
                    PerformDrawing();                
            }
            catch (Exception ex)
            {
                // Only the message is logged: the stack trace is dropped and the exception does
                // not reach the caller of Perform.
                VE2Logger.WriteLine("Exception occurred during drawing of Effect. Error: " + ex.Message);
            }
            finally
            { EndProfilingBlockAfterPerformDrawing(); }
        }

        protected abstract void PerformDrawing();
        
        protected virtual void BeginProfilingBlockBeforePerformDrawing()
        {
            m_profilingSession.BeginBlock(ProfileText, ProfileBlockSeverity, ProfileColor);
        }

        protected virtual void EndProfilingBlockAfterPerformDrawing()
        {
            m_profilingSession.EndBlock();
        }
    }
}
