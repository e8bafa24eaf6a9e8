/*
 * Serializes System.Drawing Color and Font values for the archive. Color becomes a single text
 * value: empty for Color.Empty, "name=" plus the name for a known color, or "argb=" plus the
 * signed ARGB integer otherwise. Font becomes a node with FontFamily, Style and Size subnodes
 * built through Serializer and is read back by ToFont. The three ICustomSeriaizer methods dispatch
 * on the runtime type and return null or false for null input and for any other type.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Priteza.Framework.Archive
{
	public class DefaultCustomSerializer : ICustomSeriaizer
	{
		private const string COLOR_NODE_NAME = "Color";
		
		public DefaultCustomSerializer()
		{
		}

		public ArchiveNode ToArchiveNode(object o, string nodeName)
		{
			ArchiveNode retVal = null;

            if (o == null) return retVal;

            Type type = o.GetType();

            if (type == typeof(Color))
                retVal = ToArchiveNode((Color)o, nodeName);
            else if (type == typeof(Font))
                retVal = ToArchiveNode((Font)o, nodeName);

			return retVal;
		}

		/// <summary>
		/// For Color and Font, replaces o with its text form and returns true; for other types o is
		/// left unchanged.
		/// </summary>
		public bool ToStringValue(ref object o)
		{
            if (o == null) return false;

            Type type = o.GetType();

            if (type == typeof(Color))
            {
                o = ToString((Color)o);
                return true;
            }
            
            if (type == typeof(Font))
            {
                o = ToString((Font)o);
                return true;
            }

            return false;
		}

		public bool InitObject(ref object o, ArchiveNode node)
		{
			bool retVal = false;

            if (o == null) return retVal;

            Type type = o.GetType();
			// Color is a value type, so it is unboxed into a local, filled by reference and boxed
			// back into o; a Font is replaced by a new instance rather than modified.
			if (type == typeof(Color))
			{
                Color curColor = (Color) o;
				InitObject(ref curColor, node);
                o = curColor;
                retVal = true;
			}
			else if (type == typeof(Font))
			{
				o = ToFont(node);
				retVal = true;
			}

			return retVal;
		}

		#region To/From color

		private ArchiveNode ToArchiveNode(Color color, string nodeName)
		{
			ArchiveNode retVal = new ArchiveNode(nodeName);

			// Example: Color.Red is a known color and gives "name=Red", while Color.FromArgb(255,
			// 0, 0) is not a known color and gives "argb=-65536".
			if (color.IsEmpty)
				retVal.Value = "";
			else if (color.IsKnownColor)
				retVal.Value = "name="+ color.Name;
			else
				retVal.Value = "argb="+color.ToArgb().ToString();

			return retVal;
		}

		/// <summary>
		/// Produces the same text as the node value written for a color.
		/// </summary>
		private string ToString(Color color)
		{
			if (color.IsEmpty)
				return "";
			else if (color.IsKnownColor)
				return "name="+ color.Name;
			else
				return "argb="+color.ToArgb().ToString();
		}

		public void InitObject(ref Color color, ArchiveNode node)
		{
			string colorValue = node.Value;

			if (colorValue  == string.Empty)
			{
				color = Color.Empty;
				return;
			}
			
			// Substring(5) drops the five-character prefix, leaving the color name or the integer.
			if (colorValue.StartsWith("name="))
			{
				color = Color.FromName(colorValue.Substring(5));
				return;
			}
			
			if (colorValue.StartsWith("argb="))
			{
				// int.Parse uses the current culture; any parse failure is rethrown as
				// ArchiveFormatException with the offending text.
				try
				{
					color = Color.FromArgb(int.Parse(colorValue.Substring(5)));
				}
				catch
				{
					throw new ArchiveFormatException("Cannot parse Color as int in (" + 
							colorValue + ")");
				}

			}
			else
				throw new ArchiveFormatException("Illegan color node with wrong value (" + 
				colorValue + ")");	
		}
		#endregion

        #region To/From font

        private ArchiveNode ToArchiveNode(Font font, string nodeName)
        {
            ArchiveNode retVal = new ArchiveNode(nodeName);
            Serializer serializer = Serializer.GetInstance();

            // These subnode names are the ones ToFont looks up by name.
            retVal.SubNodes.Add(serializer.ToArchiveNode(font.FontFamily.Name, "FontFamily", null));
            retVal.SubNodes.Add(serializer.ToArchiveNode(font.Style, "Style", null));
            retVal.SubNodes.Add(serializer.ToArchiveNode(font.Size, "Size", null));

            return retVal;
        }

        private string ToString(Font font)
        {
            // A display string only, e.g. Arial, Bold, 10 gives "Arial FontFamily, Bold Style,
            // 10Size"; Size is formatted with the current culture.
            return font.FontFamily.Name + " FontFamily, " + font.Style + " Style, " + font.Size + "Size";
        }
       
        public void InitObject(Font font, ArchiveNode node)
        {
            string family = node.SubNodes["FontFamily"].Value;
            float size = float.Parse(node.SubNodes["Size"].Value, NumberFormatInfo.InvariantInfo);
            FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), node.SubNodes["Style"].Value);

            font = new Font(family, size, style);
        }

        /// <summary>
        /// Each lookup uses the name indexer, so a missing subnode throws ArchiveFormatException;
        /// Size is parsed with the invariant format and Style with Enum.Parse, which also accepts a
        /// comma-separated list such as "Bold, Italic".
        /// </summary>
        private Font ToFont(ArchiveNode node)
        {
            string family = node.SubNodes["FontFamily"].Value;
            float size = float.Parse(node.SubNodes["Size"].Value, NumberFormatInfo.InvariantInfo);
            FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), node.SubNodes["Style"].Value);

            return new Font(family, size, style);
        }

        #endregion
	}
}
