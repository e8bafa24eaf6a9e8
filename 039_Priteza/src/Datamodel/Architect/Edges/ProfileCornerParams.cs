/*
 * Holds the immutable result of ProfileCornerCalculator: whether the profile needs a cut at the
 * corner, the signed change to its length, and the surface the calculation was projected on.
 */
namespace Priteza.Datamodel.Architect.Edges {
    internal sealed class ProfileCornerParams {
        private bool m_needCut = false;
        private double m_lengthChange = 0;
        private PlaneSurface m_commonSurface = null;

        public ProfileCornerParams(bool needCut, double lengthChange, PlaneSurface commonSurface) {
            this.m_needCut = needCut;
            this.m_lengthChange = lengthChange;
            this.m_commonSurface = commonSurface;
        }

        /// <summary>
        /// Each access builds a new instance with no cut, zero change and no surface.
        /// </summary>
        public static ProfileCornerParams Empty {
            get { return new ProfileCornerParams(false, 0, null); }
        }

        public bool NeedCut {
            get { return this.m_needCut; }
        }

        public double LengthChange {
            get { return this.m_lengthChange; }
        }

        /// <summary>
        /// Null for Empty and for results from the path without a common surface.
        /// </summary>
        public PlaneSurface CommonSurface {
            get { return this.m_commonSurface; }
        }
    }
}
