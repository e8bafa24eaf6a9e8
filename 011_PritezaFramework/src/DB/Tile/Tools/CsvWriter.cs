/*
 * Writes delimited text to a new file in UTF-16 (Encoding.Unicode), tab-separated by default.
 * Every value is followed by the separator, including the last one on a line, and rows end through
 * the WriteLine overloads. The file is created or truncated in the constructor, and Close must be
 * called to flush and release it.
 */
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace Priteza.Framework.DB.Tile.Tools
{
   public class CsvWriter
   {
      private readonly TextWriter writer;

      /// <summary>
      /// FileMode.Create truncates an existing file; the constructor throws if the file cannot be
      /// created.
      /// </summary>
      public CsvWriter(string fileName)
      {
         FileStream fs = new FileStream(fileName, FileMode.Create);
         writer = new StreamWriter(fs, Encoding.Unicode);
      }

      private TextWriter Writer
      {
         get { return writer; }
      }

      private string valueSeparator = "\t";
      public string ValueSeparator
      {
         get { return valueSeparator; }
         set { valueSeparator = value; }
      }

      public void Write(string value)
      {
         Write(value, true);
      }

		public void WriteNumeric(string value)
		{
			// Wraps the value as ="value", which spreadsheets read as a formula giving the literal
			// text, so number-like strings are not reformatted.
			Write("=\"" + value + "\"", true);
		}
	
      public void Write(string value, bool separator)
      {
         if (Writer == null)
         {
            throw new IOException("Internal writer failed to create");
         }

         Writer.Write(value);
         if (separator) { Writer.Write(ValueSeparator); }
      }

      public void Write(string value, int columnIndex)
      {
         Writer.Write(ValueString(columnIndex, value));
      }

      public void WriteLine(string value, int columnIndex)
      {
         Writer.WriteLine(ValueString(columnIndex, value));
      }
      public void WriteLine()
      {
         Writer.WriteLine();
      }

      /// <summary>
      /// Puts columnIndex separators before the value and one after it; columnIndex 2 and "x" give
      /// "\t\tx\t", placing the value in the third column.
      /// </summary>
      private string ValueString(int columnIndex, string value)
      {
         StringBuilder sb = new StringBuilder();
         for (int i = 0; i < columnIndex; i++)
         {
            sb.Append(ValueSeparator);
         }
         sb.Append(value);
         sb.Append(ValueSeparator);

         return sb.ToString();
      }

      public void Write(StringCollection values)
      {
         if (Writer == null)
         {
            throw new IOException("Internal writer failed to create");
         }

         foreach (string value in values)
         {
            Write(value);
         }
      }

      public void WriteLine(string value)
      {
         if (Writer == null)
         {
            throw new IOException("Internal writer failed to create");
         }

         Writer.WriteLine(value + ValueSeparator);
      }

      /// <summary>
      /// Writes all but the last value with trailing separators, then ends the row with the last
      /// value. An empty collection makes values[-1] throw ArgumentOutOfRangeException.
      /// </summary>
      public void WriteLine(StringCollection values)
      {
         if (Writer == null)
         {
            throw new IOException("Internal writer failed to create");
         }

         for (int i = 0; i < (values.Count - 1); i++)
         {
            Write(values[i]);
         }

         WriteLine(values[values.Count - 1]);
      }

      public void Close()
      {
         Writer.Close();
      }
   }
}
