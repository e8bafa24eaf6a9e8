/*
 * Holds a Gaussian's mean and standard deviation and evaluates its density. The constructor
 * rejects a zero or negative deviation, so PDF never divides by zero.
 */
using System;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>Normal (Gaussian) distribution of a mean and a standard deviation.</summary>
    public class NormalDist
    {
        public double Mean { get; }
        public double StandardDeviation { get; }

        public NormalDist(double mean, double standardDeviation)
        {
            if (standardDeviation <= 0)
                throw new ArgumentOutOfRangeException(nameof(standardDeviation));
            Mean = mean;
            StandardDeviation = standardDeviation;
        }

        /// <summary>Probability density at x.</summary>
        public double PDF(double x)
        {
            // z is the distance from the mean in deviations: with mean 0 and deviation 2, x = 4
            // gives z = 2.
            double z = (x - Mean) / StandardDeviation;
            return Math.Exp(-0.5 * z * z) / (StandardDeviation * Math.Sqrt(2 * Math.PI));
        }
    }
}
