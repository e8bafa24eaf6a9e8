/*
 * Reversibly scrambles string and integer column values so they can be stored and later restored,
 * and marks the scrambled form so that each value is transformed only once. Strings are shifted
 * character by character using offsets drawn from one shared Generator. Each string call reseeds
 * that generator from a base, which Encode derives from the plain text, column name and row value
 * and then stores in its output. Decode reads that base back, so it needs only the encoded string.
 * Integers are negated and offset by a key built from the column name and row value, so Decode
 * must receive the same two strings that Encode used.
 */
using System;
using System.Text;
using Priteza.Framework.Coding.Machine;

namespace Priteza.Framework.Coding
{
	/// <summary>
	/// This class allows to decode or encode integer or string that <b>must</b> came from a database table.
	/// It's necessary, in order to do the right encoding/decoding, to specify the name of the column
	/// that this integer or string represents.
	/// </summary>
	public class Coder
	{
		//Coding algorithm parameters
		//---------------------------
		//Intervals
		private static readonly String CODED_FLAG = "~";
		/// <summary>
		/// These are the bounds of the shifted range. Only char 65535 falls outside 0..65534 and is
		/// copied unchanged, and wrapping adds or subtracts 65535.
		/// </summary>
		private static readonly char MIN_CHARVALUE = (char) 0;
		private static readonly char MAX_CHARVALUE = (char) 65534;

		/// <summary>
		/// This instance owns the generator and every string call shares it. Encode and Decode
		/// reseed it before use, so each result depends only on its own base and never on earlier
		/// calls.
		/// </summary>
		private Generator mobjGenerator;

		/// <summary>
		/// Decides if a string is encoded or not (using the "~" flag at the end of the string)
		/// </summary>
		/// <param name="str">String to check</param>
		/// <returns><b>True</b> if the string is coded, <b>False</b> otherwise</returns>
		public bool CheckIfEncoded(String str)
		{			
			// A plain string that already ends with the flag counts as encoded, so Encode returns
			// it untouched. A null string throws.
			return str.EndsWith(CODED_FLAG);
		}

		/// <summary>
		/// Decides if an integer is encoded or not (using the negativeness to check the flag)
		/// </summary>
		/// <param name="i">Integer to check</param>
		/// <returns><b>True</b> if the integer is encoded, <b>False</b> otherwise</returns>
		public bool CheckIfEncoded(int i)
		{
			// Encode turns a non-negative value v into -v - key, so an encoded integer is never
			// positive. Zero counts as plain; it only arises when v and key are both zero, and it
			// decodes to zero anyway.
			return i<0;
		}

		/// <summary>
		/// Decodes a string using a key reference following the coding rules (Standard key + Column name + Row table value)
		/// </summary>
		/// <param name="stringEncoded">Encoded string</param>
		/// <param name="columnName">Column name</param>
		/// <returns></returns>
		public String Decode(String stringEncoded, String columnName)
		{
			return Decode(stringEncoded, columnName, "");
		}

		/// <summary>
		/// Decodes a string using a key reference following the coding rules (Standard key + Column name + Row table value)
		/// </summary>
		/// <param name="stringEncoded">Encoded string</param>
		/// <param name="columnName">Column name</param>
		/// <param name="rowValue">Row table value</param>
		/// <returns></returns>
		public String Decode(String stringEncoded, String columnName, String rowValue)
		{
			if (!CheckIfEncoded(stringEncoded))
			{				
				return stringEncoded;
			}

			// The encoded layout is the shifted text, then one character holding the generator
			// base, then the flag. A string shorter than two characters, such as "~" alone, throws
			// here.
			int nRandomBase = stringEncoded[stringEncoded.Length - 2];

			mobjGenerator.Reset(nRandomBase);
			// Only the first Length-2 characters are unshifted; the base and flag characters are
			// dropped.
			StringBuilder sb=decode(stringEncoded, stringEncoded.Length-2);

			return sb.ToString();
		}

		/// <summary>
		/// Decodes an integer field value using a key reference following the coding rules (Standard key + Column name + Row table value.
		/// If the integer sent is not negative, the value sent is returned unchanged)
		/// </summary>
		/// <param name="intEncoded">Encoded integer field value</param>
		/// <param name="columnName">Column name</param>
		/// <returns></returns>
		public int Decode(int intEncoded, String columnName)
		{
			return Decode(intEncoded, columnName, "");
		}

		/// <summary>
		/// Decodes an integer field value using a key reference following the coding rules (Standard key + Column name + Row table value)
		/// If the integer sent is not negative, the value sent is returned unchanged
		/// </summary>
		/// <param name="intEncoded">Encoded integer field value</param>
		/// <param name="columnName">Column name</param>
		/// <param name="rowValue">Row table value</param>
		/// <returns></returns>
		public int Decode(int intEncoded, String columnName, String rowValue)
		{
			if (!CheckIfEncoded(intEncoded))
			{
				return intEncoded;
			}
            
			// This must match the key Encode used. Each part is a character-code sum modulo 64, so
			// the key is 0..126.
			int key = character(columnName) + character(rowValue);
			
			// This inverts Encode. For value 5 and key 7, Encode gave -12, and -(-12) - 7 = 5.
			return (-intEncoded) - key;
		}

		/// <summary>
		/// Undoes encode by drawing the same Next sequence from the same base and subtracting each
		/// offset. The caller must reset the generator to that base first.
		/// </summary>
		private StringBuilder decode(string stringEncoded, int charCount)
		{			
			StringBuilder sb=new StringBuilder();

			for (int i=0; i<charCount; i++)
			{
				int nAsciiCode=stringEncoded[i];

				// The test holds for every char except 65535, which is left as it is, mirroring
				// encode.
				if ((nAsciiCode >= 0) && (nAsciiCode <= 65534))
				{
					nAsciiCode -= mobjGenerator.Next; 
					// Wraps modulo 65535. Encoded 5 with offset 10 gives -5, and adding 65535
					// gives 65530, the character that encode shifted up to 5.
					if (nAsciiCode < MIN_CHARVALUE)
					{
						nAsciiCode += MAX_CHARVALUE - MIN_CHARVALUE + 1;
					}
				}
				sb.Append( (Char)nAsciiCode );
			}

			return sb;
		}
		
		/// <summary>
		/// Encodes a string using a key reference following the coding rules (Standard key + Column name + Row table value)
		/// </summary>
		/// <param name="stringToEncode">String to encode</param>
		/// <param name="columnName">Column name</param>
		/// <returns></returns>
		public String Encode(String stringToEncode, String columnName)
		{
			return Encode(stringToEncode, columnName, "");
		}

		/// <summary>
		/// Encodes a string using a key reference following the coding rules (Standard key + Column name + Row table value)
		/// </summary>
		/// <param name="stringToEncode">String to encode</param>
		/// <param name="columnName">Column name</param>
		/// <param name="rowValue">Row table value</param>
		/// <returns></returns>
		public String Encode(String stringToEncode, String columnName, String rowValue)
		{
			if (CheckIfEncoded(stringToEncode))
			{
				return stringToEncode;
			}

			// Each term is 0..63, so the base is 0..189 and fits in the single char appended
			// below. Including the text's own sum makes the shifts differ from value to value.
			int nRandomBase = character(stringToEncode) + character(columnName) + character(rowValue);

			// The reset must come before encode so the offsets start from this base, which Decode
			// reproduces from the stored character.
			mobjGenerator.Reset(nRandomBase);
			StringBuilder sb=encode(stringToEncode, stringToEncode.Length);
			character(sb.ToString());
            
			//Encoding data
			sb.Append( (Char)nRandomBase);
			// The flag goes last so CheckIfEncoded recognizes the result and a later Encode
			// returns it unchanged.
			sb.Append(CODED_FLAG);

			return sb.ToString();
		}

		/// <summary>
		/// Encodes an integer field value using a key reference following the coding rules (Standard key + Column name + Row table value.
		/// If the integer sent is already encoded, the value sent is returned unchanged)
		/// </summary>
		/// <param name="intToEncode">Integer to encode</param>
		/// <param name="columnName">Column name</param>
		/// <returns></returns>
		public int Encode(int intToEncode, String columnName)
		{
			return Encode(intToEncode, columnName, "");
		}

		/// <summary>
		/// Encodes an integer field value using a key reference following the coding rules (Standard key + Column name + Row table value)
		/// If the integer sent is already encoded, the value sent is returned unchanged
		/// </summary>
		/// <param name="intToEncode">Integer to encode</param>
		/// <param name="columnName">Column name</param>
		/// <param name="rowValue">Row table value</param>
		/// <returns></returns>
		public int Encode(int intToEncode, String columnName, String rowValue)
		{
			// Any negative input counts as already encoded, so a plain negative value is returned
			// as it is.
			if (CheckIfEncoded(intToEncode))
			{
				return intToEncode;
			}            
            
			int key = character(columnName) + character(rowValue);
			
			// A non-negative value v becomes -v - key, which is never positive; for example, 5
			// with key 7 gives -12.
			return (- intToEncode) - key;
		}

		private StringBuilder encode(string stringToEncode, int charCount)
		{			
			StringBuilder sb=new StringBuilder();

			for (int i=0; i<charCount; i++)
			{
				int nAsciiCode=stringToEncode[i];

				if ((nAsciiCode >= (int)MIN_CHARVALUE) && (nAsciiCode <= (int)MAX_CHARVALUE))
				{
					// Adds the next offset, which is 0..30 when the generator parameters are
					// non-negative.
					nAsciiCode += mobjGenerator.Next;
					// Wraps past 65534 back to the bottom: 65530 + 10 = 65540, and subtracting
					// 65535 gives 5.
					if (nAsciiCode > (int)MAX_CHARVALUE)
					{
						nAsciiCode -= MAX_CHARVALUE - MIN_CHARVALUE + 1;
					}
				}
				sb.Append( (Char)nAsciiCode );
			}

			return sb;
		}

		private static int character(String s)
		{
			return character(s, s.Length);
		}

		/// <summary>
		/// Computes a string's checksum as the sum of its char codes modulo 64, so "AB" gives
		/// (65+66) % 64 = 3. An empty string gives 0, and a null string throws at s.Length in the
		/// one-argument overload.
		/// </summary>
		private static int character(String s, int charCount)
		{
			int sum = 0;
			for(int i=0; i<charCount; i++)
			{
				sum +=  s[i];
			}			
			return sum = sum % 64;
		}	

		/// <summary>
		/// Constructs the Coder
		/// </summary>
		/// <param name="multiplier">Random generator multiplier</param>
		/// <param name="increment">Random generator increment</param>
		/// <param name="moduler">Random generator module</param>
		public Coder (int multiplier, int increment, int moduler)
		{
			// These three parameters fix the offset sequence, so a Coder can only decode strings
			// produced by a Coder built with the same values.
			this.mobjGenerator = new Generator (multiplier, increment, moduler);
		}

		private Generator Random
		{
			get
			{
				return this.mobjGenerator;
			}
		}
	}
}
