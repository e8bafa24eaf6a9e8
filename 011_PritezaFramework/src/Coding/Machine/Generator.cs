/*
 * A linear congruential number source that Coder reseeds and draws shift offsets from. Each read
 * of Next advances the internal state and returns that state modulo 31, so calling Reset again
 * with the same base replays the same offsets.
 */
using System;
namespace Priteza.Framework.Coding.Machine
{
	/// <summary>
	/// Random number generator class (utilizes a specific numberic algorithm).
	/// </summary>
	internal class Generator
	{
		// Generator parameters
		private int seed,randomBase,multiplier;
		private int increment,moduler;

		/// <summary>
		/// Resets the sequence to the nRandomBase base value
		/// </summary>
		/// <param name="nRandomBase">Base value</param>
		public void Reset(int nRandomBase)
		{
			// Changes only the current state; seed keeps the constructor value that the
			// parameterless Reset restores.
			this.randomBase = nRandomBase;
		}
		/// <summary>
		/// Resets the sequence to the Random generator istanciation seed
		/// </summary>
		public void Reset()
		{
			this.Reset(this.seed);
		}

		/// <summary>
		/// Initialize the Random generator istance, with the sequence step set to 0
		/// </summary>
		/// <param name="multiplier">Multiplier specific for the random generator</param>
		/// <param name="increment">Increment specific for the random generator</param>
		/// <param name="moduler">Module specific for the random generator</param>
		public Generator(int multiplier, int increment, int moduler) : this(0, multiplier, increment, moduler)
		{
		}

		/// <summary>
		/// Initialize the Random generator istance, with the specified sequence step
		/// </summary>
		/// <param name="nRandomBase">Sequence step</param>
		/// <param name="multiplier">Multiplier specific for the random generator</param>
		/// <param name="increment">Increment specific for the random generator</param>
		/// <param name="moduler">Module specific for the random generator</param>
		public Generator(int nRandomBase, int multiplier, int increment, int moduler)
		{
			this.randomBase   = nRandomBase;
			this.seed = nRandomBase;

			this.multiplier = multiplier;
			this.increment  = increment;
			this.moduler    = moduler;
		}

		/// <summary>
		/// Gets the next random number in the sequence
		/// </summary>
		/// <remarks>To iterate a step, this property needs to be called by the caller</remarks>
		public int Next
		{
			get
			{
				// Every get advances the state, so each read of Next shifts the sequence for later
				// reads. For example, multiplier 3, increment 1, moduler 7 and state 2 give
				// (3*2+1) % 7 = 0.
				randomBase = (multiplier*randomBase + increment) % moduler;

				// When the parameters are non-negative, the result is 0..30.
				return (randomBase % 31); 
			}
		}
	}
}
