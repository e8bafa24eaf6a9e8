// Stand-in for xbim Essentials' Xbim.Ifc (STEP I/O): reads and writes the clear text encoding of
// ISO 10303-21 as IFC files use it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xbim.Common;
using Xbim.Common.Collections;
using Xbim.Common.ExpressValidation;
using Xbim.Common.Metadata;
using Xbim.Common.Step21;

namespace Xbim.Ifc
{
    internal sealed class StepParser
    {
        private readonly string text;
        private int pos;

        public StepParser(string text)
        {
            this.text = text;
        }

        private XbimSchemaException Error(string what)
        {
            int line = 1;
            for (int i = 0; i < pos && i < text.Length; i++)
                if (text[i] == '\n')
                    line++;
            return new XbimSchemaException("Invalid STEP file: " + what + " at line " + line + ".");
        }

        private void Skip()
        {
            while (pos < text.Length)
            {
                if (char.IsWhiteSpace(text[pos]))
                    pos++;
                else if (text[pos] == '/' && pos + 1 < text.Length && text[pos + 1] == '*')
                {
                    int end = text.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                    pos = end < 0 ? text.Length : end + 2;
                }
                else
                    break;
            }
        }

        private bool Peek(char c)
        {
            Skip();
            return pos < text.Length && text[pos] == c;
        }

        private void Expect(char c)
        {
            if (!Peek(c))
                throw Error("'" + c + "' expected");
            pos++;
        }

        private string Keyword()
        {
            Skip();
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '-'))
                pos++;
            return text.Substring(start, pos - start).ToUpperInvariant();
        }

        public StepFileHeader ReadHeader()
        {
            if (Keyword() != "ISO-10303-21")
                throw Error("ISO-10303-21 expected");
            Expect(';');
            if (Keyword() != "HEADER")
                throw Error("HEADER expected");
            Expect(';');
            var header = new StepFileHeader();
            while (true)
            {
                string name = Keyword();
                if (name == "ENDSEC")
                {
                    Expect(';');
                    return header;
                }
                Expect('(');
                var values = Arguments();
                Expect(';');
                if (name == "FILE_DESCRIPTION")
                {
                    header.FileDescription.Description.AddRange(Strings(values, 0));
                    header.FileDescription.ImplementationLevel = values.ElementAtOrDefault(1) as string ?? string.Empty;
                }
                else if (name == "FILE_NAME")
                {
                    header.FileName.Name = values.ElementAtOrDefault(0) as string ?? string.Empty;
                    header.FileName.TimeStamp = values.ElementAtOrDefault(1) as string ?? string.Empty;
                    header.FileName.AuthorName.AddRange(Strings(values, 2));
                    header.FileName.Organization.AddRange(Strings(values, 3));
                    header.FileName.PreprocessorVersion = values.ElementAtOrDefault(4) as string ?? string.Empty;
                    header.FileName.OriginatingSystem = values.ElementAtOrDefault(5) as string ?? string.Empty;
                    header.FileName.AuthorizationName = values.ElementAtOrDefault(6) as string ?? string.Empty;
                }
                else if (name == "FILE_SCHEMA")
                    header.FileSchema.Schemas.AddRange(Strings(values, 0));
            }
        }

        private static IEnumerable<string> Strings(List<object> values, int index)
        {
            return (values.ElementAtOrDefault(index) as List<object> ?? new List<object>()).OfType<string>();
        }

        /// <summary>Reads the DATA section, handing each simple entity record to the handler.</summary>
        public void ReadData(Action<int, string, List<object>> handler, ReportProgressDelegate progress)
        {
            if (Keyword() != "DATA")
                throw Error("DATA expected");
            Skip();
            if (Peek('('))
            {
                // DATA('name', ('schema')) of files with several data sections
                pos++;
                Arguments();
            }
            Expect(';');
            int lastPercent = -1;
            while (true)
            {
                Skip();
                if (pos >= text.Length)
                    throw Error("ENDSEC expected");
                if (text[pos] != '#')
                {
                    if (Keyword() != "ENDSEC")
                        throw Error("entity instance expected");
                    Expect(';');
                    return;
                }
                pos++;
                int label = Integer();
                Expect('=');
                if (Peek('('))
                {
                    // complex instance (several partial records); not modelled: skipped
                    int depth = 0;
                    do
                    {
                        if (text[pos] == '(') depth++;
                        else if (text[pos] == ')') depth--;
                        else if (text[pos] == '\'') String();
                        pos++;
                    } while (depth > 0 && pos < text.Length);
                    Expect(';');
                    continue;
                }
                string name = Keyword();
                Expect('(');
                List<object> values = Arguments();
                Expect(';');
                handler(label, name, values);
                int percent = (int)(100L * pos / Math.Max(1, text.Length));
                if (progress != null && percent != lastPercent)
                {
                    lastPercent = percent;
                    progress(percent, null);
                }
            }
        }

        private int Integer()
        {
            int start = pos;
            while (pos < text.Length && char.IsDigit(text[pos]))
                pos++;
            if (start == pos)
                throw Error("number expected");
            return int.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
        }

        /// <summary>Values up to the closing parenthesis (the opening one is read).</summary>
        private List<object> Arguments()
        {
            var values = new List<object>();
            if (Peek(')'))
            {
                pos++;
                return values;
            }
            while (true)
            {
                values.Add(Value());
                Skip();
                if (pos >= text.Length)
                    throw Error("')' expected");
                char c = text[pos++];
                if (c == ')')
                    return values;
                if (c != ',')
                    throw Error("',' expected");
            }
        }

        private object Value()
        {
            Skip();
            if (pos >= text.Length)
                throw Error("value expected");
            char c = text[pos];
            switch (c)
            {
                case '$':
                    pos++;
                    return null;
                case '*':
                    pos++;
                    return StepValue.Derived.Instance;
                case '#':
                    pos++;
                    return new StepValue.Ref(Integer());
                case '\'':
                    return String();
                case '"':
                    int end = text.IndexOf('"', pos + 1);
                    string binary = text.Substring(pos + 1, end - pos - 1);
                    pos = end + 1;
                    return binary;
                case '.':
                    int close = text.IndexOf('.', pos + 1);
                    string enumeration = text.Substring(pos + 1, close - pos - 1).Trim().ToUpperInvariant();
                    pos = close + 1;
                    return new StepValue.Enumeration(enumeration);
                case '(':
                    pos++;
                    return Arguments();
            }
            if (c == '-' || c == '+' || char.IsDigit(c))
            {
                int start = pos;
                pos++;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == 'E' || text[pos] == 'e'
                       || ((text[pos] == '-' || text[pos] == '+') && (text[pos - 1] == 'E' || text[pos - 1] == 'e'))))
                    pos++;
                string number = text.Substring(start, pos - start);
                if (number.IndexOfAny(new[] { '.', 'E', 'e' }) < 0 && long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out long integer))
                    return integer;
                return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            string typeName = Keyword();
            if (typeName.Length == 0)
                throw Error("value expected");
            Expect('(');
            List<object> inner = Arguments();
            return new StepValue.Typed(typeName, inner.Count == 1 ? inner[0] : inner);
        }

        private string String()
        {
            var sb = new StringBuilder();
            pos++;
            while (true)
            {
                if (pos >= text.Length)
                    throw Error("end of string expected");
                char c = text[pos++];
                if (c == '\'')
                {
                    if (pos < text.Length && text[pos] == '\'')
                    {
                        sb.Append('\'');
                        pos++;
                        continue;
                    }
                    return sb.ToString();
                }
                // Only the \\, \X2\ (closed by \X0\), \X\ and \S\ escapes are decoded in this
                // stub, the last as the next character plus 128; any other ISO 10303-21 directive,
                // such as \X4\ or \P..\, stays in the value as a plain backslash followed by its
                // characters.
                if (c == '\\' && pos < text.Length)
                {
                    if (text[pos] == '\\')
                    {
                        sb.Append('\\');
                        pos++;
                    }
                    else if (Starts("X2\\"))
                    {
                        pos += 3;
                        while (pos + 4 <= text.Length && !Starts("\\X0\\"))
                        {
                            sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                            pos += 4;
                        }
                        pos += 4;
                    }
                    else if (Starts("X\\"))
                    {
                        sb.Append((char)int.Parse(text.Substring(pos + 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        pos += 4;
                    }
                    else if (Starts("S\\"))
                    {
                        sb.Append((char)(text[pos + 2] + 128));
                        pos += 3;
                    }
                    else
                        sb.Append(c);
                    continue;
                }
                if (c != '\r' && c != '\n')
                    sb.Append(c);
            }
        }

        private bool Starts(string s)
        {
            return string.CompareOrdinal(text, pos, s, 0, s.Length) == 0;
        }
    }

    internal sealed class StepWriter
    {
        private readonly TextWriter writer;
        private readonly EntityCollection entities;

        public StepWriter(TextWriter writer, EntityCollection entities)
        {
            this.writer = writer;
            this.entities = entities;
        }

        public void Write(StepFileHeader header)
        {
            writer.Write("ISO-10303-21;\nHEADER;\n");
            writer.Write("FILE_DESCRIPTION((" + string.Join(",", header.FileDescription.Description.Select(Quote)) + ")," + Quote(header.FileDescription.ImplementationLevel) + ");\n");
            string timeStamp = string.IsNullOrEmpty(header.FileName.TimeStamp) ? DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) : header.FileName.TimeStamp;
            writer.Write("FILE_NAME(" + Quote(header.FileName.Name) + "," + Quote(timeStamp) + ",(" + string.Join(",", Or(header.FileName.AuthorName).Select(Quote)) + "),("
                + string.Join(",", Or(header.FileName.Organization).Select(Quote)) + ")," + Quote(header.FileName.PreprocessorVersion) + "," + Quote(header.FileName.OriginatingSystem)
                + "," + Quote(header.FileName.AuthorizationName) + ");\n");
            writer.Write("FILE_SCHEMA((" + string.Join(",", header.FileSchema.Schemas.Select(Quote)) + "));\nENDSEC;\nDATA;\n");
            foreach (PersistEntity entity in entities.All)
            {
                ExpressTypeAttribute type = (ExpressTypeAttribute)Attribute.GetCustomAttribute(entity.GetType(), typeof(ExpressTypeAttribute), false);
                writer.Write("#" + entity.EntityLabel + "=" + entity.GetType().Name.ToUpperInvariant() + "(");
                object[] values = entity.Values;
                for (int i = 0; i < values.Length; i++)
                {
                    if (i > 0)
                        writer.Write(',');
                    writer.Write(type.Derived.Contains(i) ? "*" : Value(values[i], false));
                }
                writer.Write(");\n");
            }
            writer.Write("ENDSEC;\nEND-ISO-10303-21;\n");
        }

        private static IEnumerable<string> Or(List<string> values)
        {
            return values.Count == 0 ? new[] { string.Empty } : (IEnumerable<string>)values;
        }

        private string Value(object value, bool typed)
        {
            switch (value)
            {
                case null:
                    return "$";
                case StepValue.Derived _:
                    return "*";
                case StepValue.Ref reference:
                    return entities[reference.Label] != null ? "#" + reference.Label : "$";
                case IPersistEntity entity:
                    return "#" + entity.EntityLabel;
                case StepValue.Enumeration enumeration:
                    return "." + enumeration.Name + ".";
                case StepValue.Typed t:
                    return t.TypeName + "(" + Value(t.Value is IExpressValueType v ? v.Value : t.Value, false) + ")";
                case IExpressValueType expressValue:
                    return typed ? value.GetType().Name.ToUpperInvariant() + "(" + Value(expressValue.Value, false) + ")" : Value(expressValue.Value, false);
                case string s:
                    return Quote(s);
                case bool b:
                    return b ? ".T." : ".F.";
                case Enum e:
                    return "." + e.ToString() + ".";
                case double d:
                    return Real(d);
                case float f:
                    return Real(f);
                case long _:
                case int _:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case IEnumerable list:
                    bool typedItems = value is IItemSetInternal set && (set.ItemType.IsInterface || set.ItemType == typeof(object));
                    var items = list.Cast<object>().Select(item => Value(item, typedItems)).ToList();
                    return items.Count == 0 ? "$" : "(" + string.Join(",", items) + ")";
                default:
                    throw new XbimSchemaException("A value of type " + value.GetType().Name + " cannot be written to STEP.");
            }
        }

        private static string Real(double d)
        {
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            int e = s.IndexOfAny(new[] { 'E', 'e' });
            string mantissa = e < 0 ? s : s.Substring(0, e);
            if (mantissa.IndexOf('.') < 0)
                mantissa += ".";
            return e < 0 ? mantissa : mantissa + "E" + s.Substring(e + 1);
        }

        /// <summary>STEP string: quotes doubled, backslashes doubled, non-ASCII as \X2\...\X0\.</summary>
        private static string Quote(string s)
        {
            var sb = new StringBuilder("'");
            bool wide = false;
            foreach (char c in s ?? string.Empty)
            {
                bool ascii = c >= 32 && c < 127;
                if (wide && ascii)
                {
                    sb.Append("\\X0\\");
                    wide = false;
                }
                if (c == '\'')
                    sb.Append("''");
                else if (c == '\\')
                    sb.Append("\\\\");
                else if (ascii)
                    sb.Append(c);
                else
                {
                    if (!wide)
                        sb.Append("\\X2\\");
                    wide = true;
                    sb.Append(((int)c).ToString("X4", CultureInfo.InvariantCulture));
                }
            }
            if (wide)
                sb.Append("\\X0\\");
            return sb.Append('\'').ToString();
        }
    }
}
