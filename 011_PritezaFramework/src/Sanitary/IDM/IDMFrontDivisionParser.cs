/*
 * Converts front division pattern strings into IdmDivision lists and back. Top-level sections are
 * separated by 'Z' and subdivisions by 'S'; each section starts with its length digits, optionally
 * followed by a bracketed cell number. RecalculateSubDivisionWidth parses the first division's
 * pattern, resets subdivision widths and writes the pattern back with FrontDivisionToPattern.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.Sanitary.IDM
{
    public class IDMFrontDivisionParser
    {
        /// <summary>
        /// Example: "Z300[1]Z400(S200[2]S200[3])" gives a 300 division with cell "1" and a
        /// horizontal 400 division whose subdivisions are 200 "2" and 200 "3"; a null pattern gives
        /// an empty list.
        /// </summary>
        public static List<IdmDivision> ParseDivisionPattern(string divisionPattern, char separator = 'Z')
        {
            List<IdmDivision> result = new List<IdmDivision>();
            if (divisionPattern == null)
            {
                return result;
            }
            List<string> items = divisionPattern.Split(separator).ToList();
            // Drops empty pieces, such as the one before a leading separator.
            items.RemoveAll(a => !a.Any());

            foreach (var sectionPatternDef in items)
            {
                IdmDivision divisionItem = new IdmDivision();
                // only numbers
                string number = new string(sectionPatternDef.TakeWhile(a => char.IsDigit(a)).ToArray());
                // Sections not starting with a digit are skipped; this drops the "(" piece left
                // when a subdivision list is split on 'S'.
                if (string.IsNullOrEmpty(number))
                {
                    continue;
                }
                double length = 0;
                double.TryParse(number, out length);
                divisionItem.Length = length;
                divisionItem.IsHorizontalDivision = sectionPatternDef.Contains("S");
                // Recursion happens only one level deep: inside a subdivision list the separator
                // is 'S', so its parts are not split again.
                if (separator != 'S' && sectionPatternDef.Contains('S'))
                {
                    List<IdmDivision> subDivisions = ParseDivisionPattern(sectionPatternDef.Remove(0, number.Count()), 'S');
                    divisionItem.SubDivisions = subDivisions;
                }
                // Only non-horizontal sections take a cell number; for "300[1]" the start index is
                // 4 and the end value 5, giving "1".
                if (sectionPatternDef.IndexOf($"{length}[") != -1 && !divisionItem.IsHorizontalDivision)
                {
                    int sIndex = sectionPatternDef.IndexOf($"{length}[") + $"{length}[".Length;
                    int eIndex = sectionPatternDef.IndexOf(']') - sectionPatternDef.IndexOf($"{length}[");
                    string cellNumber = sectionPatternDef.Substring(sIndex, eIndex - sIndex);
                    divisionItem.CellNumber = cellNumber;
                }
                result.Add(divisionItem);
            }
            return result;
        }

        public static string FrontDivisionToPattern(List<IdmDivision> divisions)
        {
            string frontDivisionString = string.Empty;
            foreach (IdmDivision division in divisions)
            {
                if (division.SubDivisions == null)
                {
                    // Leaf divisions become Z, length and bracketed cell number, e.g. "Z300[1]".
                    frontDivisionString += "Z" + division.Length + "[" + division.CellNumber + "]";
                }
                else if (division.SubDivisions != null)
                {
                    // Subdivisions are wrapped in parentheses after the length, e.g.
                    // "Z400(S200[2]S200[3])"; levels below that are not written.
                    frontDivisionString += "Z" + division.Length + "(";
                    foreach (var subDivision in division.SubDivisions)
                    {
                        frontDivisionString += "S" + subDivision.Length + "[" + subDivision.CellNumber + "]";
                    }
                    frontDivisionString += ")";
                }
            }
            return frontDivisionString;
        }

        public static IDMFrontDivisions RecalculateSubDivisionWidth(IDMFrontDivisions frontDivisions,
            int newWidth)
        {
            // Only the first front group's first division is changed; when there is none, the
            // input is returned unchanged.
            var group = frontDivisions.FRONT_GROUP.FirstOrDefault();
            var frontDivision = group?.FRONT_DIVISION.FirstOrDefault();
            if (frontDivision == null)
            {
                return frontDivisions;
            }
            List<IdmDivision> divs = ParseDivisionPattern(frontDivision.FRONT_DIVISION_DEF);
            bool found = false;
            foreach (IdmDivision div in divs)
            {
                // Only divisions with at least two subdivisions are changed.
                if (div.SubDivisions != null && div.SubDivisions.Count > 1)
                {
                    foreach (IdmDivision subDivision in div.SubDivisions)
                    {
                        // Each subdivision gets half of newWidth by integer division, so 601 gives
                        // 300.
                        subDivision.Length = newWidth / 2;
                        found = true;
                    }
                }
            }
            // The definition is rewritten only when a subdivision changed; the same object is
            // returned either way.
            if (found)
            {
                string newDef = FrontDivisionToPattern(divs);
                frontDivision.FRONT_DIVISION_DEF = newDef;
            }
            return frontDivisions;
        }
    }
}
