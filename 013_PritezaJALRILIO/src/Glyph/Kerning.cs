/*
 * Records one kerning pair from a kerning element: the first and second character IDs and the
 * adjustment Amount. It provides value equality and a copy. VertexDataBuilder does not read this
 * list when building vertices.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priteza.JALRILIO.Glyph
{
    [DebuggerDisplay("first:{First} second:{Second} amount:{Amount}")]
    public class Kerning
    {
        [XmlAttribute("first")]
        public int First;

        [XmlAttribute("second")]
        public int Second;

        [XmlAttribute("amount")]
        public int Amount;

        /// <summary>
        /// Hash and Equals cover all three fields in order, so the pair (65, 86, -2) is distinct
        /// from (86, 65, -2).
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode = hashCode * 23 + First.GetHashCode();
            hashCode = hashCode * 23 + Second.GetHashCode();
            hashCode = hashCode * 23 + Amount.GetHashCode();
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(obj, this))
                return true;
            if (!(obj is Kerning kerning))
                return false;
            if (!First.Equals(kerning.First))
                return false;
            if (!Second.Equals(kerning.Second))
                return false;
            return Amount.Equals(kerning.Amount);
        }

        public Kerning Clone()
        {
            return new Kerning
            {
                Amount = Amount,
                Second = Second,
                First = First
            };
        }
    }
}
