/*
 * Converts between LM-63 photometric text and IesLightMap objects in both directions. Reading
 * loads every line and picks the format version from the first line. It then collects bracketed
 * keywords up to the TILT line and flattens everything after it into one queue of number tokens,
 * which Next consumes strictly in file order. Writing rebuilds the same layout from the map,
 * taking the grid size from the AngleCandelas array. Every number is formatted with the invariant
 * culture, so the text parses back the same way on any locale.
 */
namespace Priteza.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using Priteza.Datamodel.Architect.Lights;

    /// <summary>
    /// Reads and writes photometric files in the IESNA LM-63 format: a version line, "[KEYWORD]
    /// value" lines, a TILT line, then the lamp data, the vertical and horizontal angles and one
    /// row of candela values per horizontal angle.
    /// </summary>
    public static class IesFileParser
    {
        /// <summary>
        /// The map of the file, its id the file name without extension; null when the file cannot
        /// be read or is not a valid LM-63 file.
        /// </summary>
        public static IesLightMap ReadIesFile(string path)
        {
            // Any failure becomes null rather than a partial map: an I/O error, a missing TILT
            // line, a token that is not a number, or too few values (all thrown from Parse or
            // Next).
            try
            {
                return Parse(File.ReadAllLines(path), Path.GetFileNameWithoutExtension(path));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the map as "&lt;folder&gt;\&lt;unique id&gt;.ies" in LM-63-2002 form, with no tilt data,
        /// so that ReadIesFile gives it back under the same id.
        /// </summary>
        public static void SaveToFile(IesLightMap map, string folder)
        {
            // Creates the folder and any missing parents, and does nothing if it already exists.
            Directory.CreateDirectory(folder);
            // Grid sizes come from the array itself, dimension 0 vertical and 1 horizontal, not
            // from the map's count properties, so the header always matches the rows written
            // below.
            int verticalCount = map.AngleCandelas.GetLength(0);
            int horizontalCount = map.AngleCandelas.GetLength(1);
            StringBuilder text = new StringBuilder();
            text.AppendLine("IESNA:LM-63-2002");
            foreach (KeyValuePair<string, string> keyword in map.Keywords)
            {
                text.AppendLine("[" + keyword.Key + "] " + keyword.Value);
            }
            text.AppendLine("TILT=NONE");
            // Thirteen header values over two lines, in the order Parse reads them: ten here, then
            // ballast factor, a fixed 1 and input watts. Enums are written as their integer
            // values.
            text.AppendLine(Join(map.LampCount, map.LumensPerLamp, map.CandelaMultiplier, verticalCount, horizontalCount,
                (int)map.PhotometryType, (int)map.Units, map.SizeX, map.SizeY, map.SizeZ));
            text.AppendLine(Join(map.BallastFactor, 1, map.InputWatts));
            object[] verticalAngles = new object[verticalCount];
            for (int v = 0; v < verticalCount; v++)
            {
                // Each vertical angle is read from column 0 and each horizontal angle from row 0,
                // because Parse gives every cell of a row or column the same angle.
                verticalAngles[v] = map.AngleCandelas[v, 0].verticalAngle;
            }
            text.AppendLine(Join(verticalAngles));
            object[] horizontalAngles = new object[horizontalCount];
            for (int h = 0; h < horizontalCount; h++)
            {
                horizontalAngles[h] = map.AngleCandelas[0, h].horizontalAngle;
            }
            text.AppendLine(Join(horizontalAngles));
            // One line per horizontal angle, its candelas in vertical order, the same order Parse
            // fills them. Three vertical and two horizontal angles give two lines of three values.
            for (int h = 0; h < horizontalCount; h++)
            {
                object[] candelas = new object[verticalCount];
                for (int v = 0; v < verticalCount; v++)
                {
                    candelas[v] = map.AngleCandelas[v, h].candela;
                }
                text.AppendLine(Join(candelas));
            }
            // Overwrites any existing file of that name.
            File.WriteAllText(Path.Combine(folder, map.UniqueId + ".ies"), text.ToString());
        }

        private static IesLightMap Parse(string[] lines, string uniqueId)
        {
            IesLightMap map = new IesLightMap(uniqueId);
            int index = 0;
            // An empty file yields an empty first line, which counts as 1986, so parsing reaches
            // the TILT check with no lines and throws.
            map.Specification = GetSpecification(lines.Length > 0 ? lines[0].Trim() : string.Empty);
            if (map.Specification != IesSpecificationType.LM631986)
            {
                // Every version except 1986 has a version line to skip, and an IESNA line of an
                // unrecognised version (Unknown) is skipped too.
                index = 1;
            }

            // Keyword lines up to the TILT line; [MORE] continues the keyword before it.
            string lastKey = null;
            while (index < lines.Length && !lines[index].TrimStart().StartsWith("TILT", StringComparison.OrdinalIgnoreCase))
            {
                string line = lines[index++].Trim();
                int close = line.IndexOf(']');
                // Lines not in "[KEY] value" form are passed over, and a repeated key keeps only
                // its last value.
                if (line.StartsWith("[") && close > 0)
                {
                    string key = line.Substring(1, close - 1);
                    string value = line.Substring(close + 1).Trim();
                    // A [MORE] line with no keyword before it is stored under the key MORE itself.
                    if (key == "MORE" && lastKey != null)
                    {
                        map.Keywords[lastKey] += " " + value;
                    }
                    else
                    {
                        map.Keywords[key] = value;
                        lastKey = key;
                    }
                }
            }
            if (index >= lines.Length)
            {
                throw new InvalidDataException("TILT line missing");
            }
            string tilt = lines[index++].Trim();

            // Line breaks carry no meaning after TILT, since spaces, tabs and commas all separate
            // values: "1 1000,-1" gives three tokens.
            Queue<string> numbers = new Queue<string>();
            for (; index < lines.Length; index++)
            {
                foreach (string token in lines[index].Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    numbers.Enqueue(token);
                }
            }

            // TILT=INCLUDE carries the lamp geometry, a count and that many angles and factors;
            // they do not enter the map.
            if (tilt.EndsWith("INCLUDE", StringComparison.OrdinalIgnoreCase))
            {
                // With INCLUDE the queue starts with the geometry value and the count. A count of
                // 3 then means 6 more values, so 8 tokens in all are dropped.
                Next(numbers);
                int tiltCount = (int)Next(numbers);
                for (int i = 0; i < 2 * tiltCount; i++)
                {
                    Next(numbers);
                }
            }

            // Integer fields are parsed as float and truncated by the cast, so "2.7" gives 2.
            map.LampCount = (uint)Next(numbers);
            map.LumensPerLamp = Next(numbers);
            map.CandelaMultiplier = Next(numbers);
            map.VerticalAnglesCount = (uint)Next(numbers);
            map.HorizontalAnglesCount = (uint)Next(numbers);
            map.PhotometryType = (PhotometryType)(int)Next(numbers);
            map.Units = (Units)(int)Next(numbers);
            map.SizeX = Next(numbers);
            map.SizeY = Next(numbers);
            map.SizeZ = Next(numbers);
            map.BallastFactor = Next(numbers);
            // The middle value of the ballast line is read and dropped, and SaveToFile writes 1 in
            // its place.
            Next(numbers);
            map.InputWatts = Next(numbers);

            int verticalCount = (int)map.VerticalAnglesCount;
            int horizontalCount = (int)map.HorizontalAnglesCount;
            float[] verticalAngles = new float[verticalCount];
            for (int v = 0; v < verticalCount; v++)
            {
                verticalAngles[v] = Next(numbers);
            }
            float[] horizontalAngles = new float[horizontalCount];
            for (int h = 0; h < horizontalCount; h++)
            {
                horizontalAngles[h] = Next(numbers);
            }
            AngleCandela[,] angleCandelas = new AngleCandela[verticalCount, horizontalCount];
            // Candelas come row by row per horizontal angle, with the vertical index inner. With 2
            // vertical and 3 horizontal angles, the fifth value lands in [0, 2]. Every cell also
            // gets a copy of its two angles.
            for (int h = 0; h < horizontalCount; h++)
            {
                for (int v = 0; v < verticalCount; v++)
                {
                    angleCandelas[v, h].verticalAngle = verticalAngles[v];
                    angleCandelas[v, h].horizontalAngle = horizontalAngles[h];
                    angleCandelas[v, h].candela = Next(numbers);
                }
            }
            map.AngleCandelas = angleCandelas;
            return map;
        }

        private static IesSpecificationType GetSpecification(string firstLine)
        {
            // Version strings compare case-insensitively.
            switch (firstLine.ToUpperInvariant())
            {
                case "IESNA91":
                    return IesSpecificationType.LM631991;
                case "IESNA:LM-63-1995":
                    return IesSpecificationType.LM631995;
                case "IESNA:LM-63-2002":
                    return IesSpecificationType.LM632002;
                default:
                    // Files of 1986 start right away with keywords or the TILT line.
                    return firstLine.StartsWith("IESNA", StringComparison.OrdinalIgnoreCase) ? IesSpecificationType.Unknown : IesSpecificationType.LM631986;
            }
        }

        private static float Next(Queue<string> numbers)
        {
            if (numbers.Count == 0)
            {
                throw new InvalidDataException("IES data ends early");
            }
            // Invariant culture makes "." the decimal mark whatever the machine locale. A token
            // such as "abc" throws, and ReadIesFile returns null.
            return float.Parse(numbers.Dequeue(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Join(params object[] values)
        {
            // Values are separated by single spaces and formatted in the invariant culture, so
            // Next parses them back unchanged.
            return string.Join(" ", Array.ConvertAll(values, v => Convert.ToString(v, CultureInfo.InvariantCulture)));
        }
    }
}
