/*
 * One node of a parsed front division pattern; null SubDivisions marks a leaf.
 */
using System.Collections.Generic;

namespace Priteza.Framework.Sanitary.IDM
{
    public class IdmDivision
    {
        public string CellNumber { get; set; }
        public bool IsHorizontalDivision { get; set; }
        public double Length { get; set; }
        public List<IdmDivision> SubDivisions { get; set; }
    }
}
