/*
 * Pairs a VariationProperty, fixed after construction, with a NummernSchema and the changeable
 * unsigned values Position and AnzZeichen, which the constructor stores as given.
 */
using Priteza.Datamodel.Drametro;

using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;

namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Summary description for HatVariation.
	/// </summary>
	public class HatVariation
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="variation"></param>
		/// <param name="nummernSchema"></param>
		/// <param name="position"></param>
		/// <param name="anzZeichen"></param>
		public HatVariation(VariationProperty variation, NummernSchema nummernSchema, uint position, uint anzZeichen)
		{
			this.m_variation = variation;
			this.NummernSchema = nummernSchema;
			this.m_position = position;
			this.m_anzZeichen = anzZeichen;
		}

		private VariationProperty m_variation;
		private uint m_position;
		private uint m_anzZeichen;

		public VariationProperty Variation { get { return this.m_variation; } }
		public NummernSchema NummernSchema{get;set;}

		public uint Position { get { return this.m_position; } set { this.m_position = value; } }
		public uint AnzZeichen { get { return this.m_anzZeichen; } set { this.m_anzZeichen = value; } }

		public override string ToString()
		{
			// Appends the variation's own string form to a fixed label.
			return "HatVariation: " + this.m_variation;
		}

	}
}
