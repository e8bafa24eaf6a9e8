/*
 * Evaluates an arithmetic string with +, -, *, /, unary signs, parentheses and decimal numbers.
 * Eval builds an ExpressionParser, which reads left to right through one recursive method per
 * grammar level, all advancing the shared position pos and returning a double. Eval then requires
 * that only whitespace remains, so "2 3" fails with "Unexpected: 3". Null input throws
 * ArgumentNullException; other syntax errors throw plain Exception.
 */
using System;
using System.Globalization;

namespace Priteza.Framework.Util
{
    public static class VCalc
    {
        public static double Eval(string expression)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            var parser = new ExpressionParser(expression);
            double res = parser.ParseExpression();
            parser.SkipSpaces();

            if (!parser.End)
                throw new Exception("Unexpected: " + parser.Peek());

            return res;
        }

        private sealed class ExpressionParser
        {
            private readonly string s;
            private int pos;

            public ExpressionParser(string s)
            {
                this.s = s;
            }

            public bool End => pos >= s.Length;

            /// <summary>
            /// Returns '\0' at the end so an error message can still show a character.
            /// </summary>
            public char Peek()
            {
                return End ? '\0' : s[pos];
            }

            public void SkipSpaces()
            {
                while (!End && char.IsWhiteSpace(s[pos]))
                    pos++;
            }

            // ---------------------------------------------------------
            //  Grammar
            // ---------------------------------------------------------

            // Expression := Term (('+' | '-') Term)*
            public double ParseExpression()
            {
                // The loop folds operands left to right, so "8 - 3 - 2" gives 3.
                double value = ParseTerm();

                while (true)
                {
                    SkipSpaces();

                    if (Match('+'))
                        value += ParseTerm();
                    else if (Match('-'))
                        value -= ParseTerm();
                    else
                        break;
                }

                return value;
            }

            // Term := Factor (('*' | '/') Factor)*
            private double ParseTerm()
            {
                // Products bind tighter because each operand of + or - is a whole term; "2 + 3 *
                // 4" gives 14.
                double value = ParseFactor();

                while (true)
                {
                    SkipSpaces();

                    // Division follows double rules, so "1/0" yields infinity rather than
                    // throwing.
                    if (Match('*'))
                        value *= ParseFactor();
                    else if (Match('/'))
                        value /= ParseFactor();
                    else
                        break;
                }

                return value;
            }

            // Factor := ('+' | '-') Factor | Number | '(' Expression ')'
            private double ParseFactor()
            {
                SkipSpaces();

                // Signs recurse, so "--2" gives 2 and "-2*3" reads -2 as the factor, then
                // multiplies to -6.
                if (Match('+'))
                    return ParseFactor();
                if (Match('-'))
                    return -ParseFactor();

                if (Match('('))
                {
                    // The bracketed part restarts at the lowest precedence level.
                    double v = ParseExpression();
                    SkipSpaces();
                    if (!Match(')'))
                        throw new Exception("Missing ')'");
                    return v;
                }

                return ParseNumber();
            }

            private double ParseNumber()
            {
                SkipSpaces();

                int start = pos;
                bool hasDot = false;

                // Only one separator is taken; "1.2.3" reads 1.2 and Eval then reports the second
                // '.'.
                while (!End)
                {
                    char ch = s[pos];
                    if (char.IsDigit(ch))
                    {
                        pos++;
                    }
                    else if ((ch == '.' || ch == ',') && !hasDot)
                    {
                        hasDot = true;
                        pos++;
                    }
                    else
                    {
                        break;
                    }
                }

                // Reached for empty input or an operator where a number belongs; "" reports
                // position 0.
                if (start == pos)
                    throw new Exception("Number expected at position " + pos);

                // Comma and dot both act as the decimal point, so "1,5" gives 1.5 and "1,000"
                // gives 1.
                string numberText = s.Substring(start, pos - start).Replace(',', '.');
                return double.Parse(numberText, CultureInfo.InvariantCulture);
            }

            private bool Match(char c)
            {
                // Skipping whitespace here allows spaces between any tokens.
                SkipSpaces();
                if (!End && s[pos] == c)
                {
                    pos++;
                    return true;
                }
                return false;
            }
        }
    }
}
