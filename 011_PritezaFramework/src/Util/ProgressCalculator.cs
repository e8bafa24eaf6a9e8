using System;
using System.Collections.Generic;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// This class is used to monitor the progress of a complex operation on which
    /// some sequential phases are executed.
    /// </summary>
    public class ProgressCalculator
    {
        private struct PhaseInfo
        {
            public object PhaseKey;
            public float PhaseWeight;
        }

        /// <summary>
        /// Phases are kept in the order they were added. That order defines which phases count as
        /// already completed.
        /// </summary>
        private readonly List<PhaseInfo> m_phases;
        private float m_totalWeight;

        /// <summary>
        /// Constrcutor of <see cref="ProgressCalculator"/>.
        /// </summary>
        public ProgressCalculator()
        {
            m_phases = new List<PhaseInfo>();
        }

        /// <summary>
        /// Adds a new execution phase.
        /// </summary>
        /// <param name="phaseKey">The phase's identity key.</param>
        /// <param name="weight">The weight of the phase in execution.</param>
        public void AddPhase(object phaseKey, float weight)
        {
            // Duplicate keys are not rejected. Only the first match is found when computing
            // progress, but the weight of every duplicate is still added to the total.
            m_phases.Add(new PhaseInfo { PhaseKey = phaseKey, PhaseWeight = weight });
            m_totalWeight += weight;
        }

        /// <summary>
        /// Calculates the overall progress value of the operation.
        /// </summary>
        /// <param name="phaseKey">The identity key of the current phase.</param>
        /// <param name="phaseProgress">The progress of the current phase.</param>
        /// <returns>The overall progress of the operation.</returns>
        public float GetProgress(object phaseKey, float phaseProgress)
        {
            // calculate progress for all phases prior to the phase passed as parameter
            float priorWeight = 0f;
            float phaseWeight = 0f;
            bool phaseFound = false;

            foreach (PhaseInfo phase in m_phases)
            {
                // A null PhaseKey stored in the list throws NullReferenceException here.
                if (phase.PhaseKey.Equals(phaseKey))
                {
                    phaseFound = true;
                    phaseWeight = phase.PhaseWeight;
                    break;
                }

                priorWeight += phase.PhaseWeight;
            }

            if (!phaseFound)
            {
                throw new ArgumentException("phaseKey not found.");
            }

            priorWeight += phaseWeight * phaseProgress;

            // If all weights add up to zero, the float division yields NaN or Infinity rather than
            // an exception.
            return priorWeight / m_totalWeight;
        }
    }
}
