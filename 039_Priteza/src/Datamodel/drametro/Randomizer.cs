/*
 * Linear congruential number generator that starts from its base and returns to it on Reset, so
 * the same sequence repeats after each reset.
 */
namespace Priteza.Datamodel.Drametro
{
    internal struct Randomizer
    {
        private int m_nRandomBase;
        private int m_nLastRandom;

        private int m_a, m_b, m_c;

        internal Randomizer(int nRandomBase, int a, int b, int c)
        {
            m_nRandomBase = nRandomBase;
            m_nLastRandom = nRandomBase;
            m_a = a;
            m_b = b;
            m_c = c;
        }

        internal void Reset()
        {
            m_nLastRandom = m_nRandomBase;
        }

        internal int GetBase()
        {
            return m_nRandomBase;
        }

        internal int GetNextRandom()
        {
            // With a=3, b=1, c=10 and base 2, successive calls return 7, then 2, then 7 again.
            m_nLastRandom = (m_a * m_nLastRandom + m_b) % m_c;
            return m_nLastRandom;
        }
    }
}
