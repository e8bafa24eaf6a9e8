/*
 * Point or vector of three coordinates kept as float but read and written as double, so each write
 * narrows the value: 0.1 is stored as 0.100000001490116. Equality compares the stored floats
 * exactly, and GetHashCode weights them 1, 37 and 91.
 */
using System;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Drametro.Geo
{
	[Serializable]
	public class XYZ
	{

		private float m_x;
		private float m_y;
		private float m_z;

        public XYZ(double x, double y, double z)
        {
            m_x = (float)x;
            m_y = (float)y;
            m_z = (float)z;
        }
        /// <summary>
        /// Copies through the double properties and narrows back, which loses nothing because the
        /// values were floats already.
        /// </summary>
        public XYZ(XYZ xyz)
        {
            m_x = (float)xyz.X;
            m_y = (float)xyz.Y;
            m_z = (float)xyz.Z;
        }

        public double X
        {
            get { return m_x; }
            set { m_x = (float)value; }
        }

        public double Y
        {
            get { return m_y; }
            set { m_y = (float)value; }
        }

        public double Z
        {
            get { return m_z; }
            set { m_z = (float)value; }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is XYZ)) { return false; }
	
	        XYZ xyz = (XYZ) obj;
	        return m_x == xyz.m_x && m_y == xyz.m_y && m_z == xyz.m_z;
        }

        public override int GetHashCode()
        {
            return m_x.GetHashCode() + m_y.GetHashCode() * 37 + m_z.GetHashCode() * 91;
        }
        /// <summary>
        /// Both checks compare the stored floats exactly, with no tolerance.
        /// </summary>
        public bool IsZero()
        {
            return m_x == 0 && m_y == 0 && m_z == 0;
        }
        public bool Is111()
        {
            return m_x == 1 && m_y == 1 && m_z == 1;
        }

        /// <summary>
        /// Returns 1 whatever the coordinates are.
        /// </summary>
        public Int32 Sign()
        {
            return 1;
        }
    }
}
