/*
 * Checks the file name, then hands loading to Area.FromFile. A null or empty name throws
 * ArgumentNullException, and a missing file throws FileNotFoundException.
 */
using System;
using System.IO;
using Priteza.Geom2D.Shapes;

namespace ApertureMaterialTools
{
    /// <summary>
    /// The custom Area save file extenssion.
    /// </summary>
    public static class AreaLoader
    {
        public static Area LoadArea(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName)) throw new FileNotFoundException();

            return Area.FromFile(fileName);
        }
    }
}
