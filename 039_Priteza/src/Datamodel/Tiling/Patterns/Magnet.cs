/*
 * An attachment point on a pattern element, used to decide which points of neighbouring elements
 * are close enough to snap and how strongly they attract. A magnet's weight is set at construction
 * from where it sits on its parent's bounding rectangle, and the static helpers compare pairs of
 * magnets by distance.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiling.Patterns
{
	[Serializable]
	public class Magnet: ISerializable
	{

		public Magnet(PatternElement parent,float x, float y, int No)
		{
			m_parent = parent;
			m_location = new PointF(x,y);
			m_number = No;
			// CalcWeight reads Parent and Location, so both must be assigned before it runs.
			CalcWeight();
		}

		private PatternElement m_parent = null;
		private double m_weight = 1;
		private PointF m_location = new PointF(0,0);
		private int m_number = 0;

		private static int m_radius = 6;
		
		public static int RADIUS 
		{
			get{return m_radius;}
		}
		public PatternElement Parent
		{
			set{m_parent = value;}
			get{return m_parent;}
		}
		public double Weight
		{
			set{m_weight = value;}
			get{return m_weight;}
		}
		public PointF Location
		{
			set{m_location = value;}
			get{return m_location;}
		}
		public int Number
		{
			get{return m_number;}
		}
		private void CalcWeight()
		{
			// A magnet exactly on one of the four corners of the parent's rectangle weighs the
			// square root of the parent's area, for example 36 for a 9x144 element. Any other
			// position weighs 0.8.
			if((Location.X == Parent.BoundingBoxLocation.X && Location.Y == Parent.BoundingBoxLocation.Y) || (Location.X == Parent.BoundingBoxLocation.X + Parent.Size.Width && Location.Y == Parent.BoundingBoxLocation.Y) 
			  || (Location.X == Parent.BoundingBoxLocation.X + Parent.Size.Width && Location.Y == Parent.BoundingBoxLocation.Y + Parent.Size.Height) 
			  || (Location.X == Parent.BoundingBoxLocation.X && Location.Y == Parent.BoundingBoxLocation.Y + Parent.Size.Height))
			{
				Weight = 1 * Math.Sqrt(Parent.Size.Width * Parent.Size.Height);
			}
			else
			{
				Weight = 0.8;
			}
		}
		public static bool AreNear(Magnet magnet1, Magnet magnet2)
		{
			// Two magnets count as near when they are at most two radii apart, which is 12 units
			// with a radius of 6.
			return (GetDistance(magnet1.m_location,magnet2.m_location) <= (Magnet.RADIUS * 2))?true:false;
		}
		public static double GetDistance(PointF point1, PointF point2)
		{
			return Math.Sqrt(Math.Pow((point1.X-point2.X),2)+Math.Pow((point1.Y-point2.Y),2));	
		}
		public static double GetAttraction(Magnet magnet1, Magnet magnet2)
		{
			double dist = Magnet.GetDistance(magnet1.m_location, magnet2.m_location);
			// Attraction falls with distance raised to the power RADIUS, so at distance 2 it is
			// the product of the weights divided by 64. Coincident magnets use a factor of 1
			// instead of dividing by zero.
			return (((dist==0)?1:(1/Math.Pow(dist,Convert.ToDouble(Magnet.RADIUS))))*magnet1.Weight*magnet2.Weight);
		}
		#region Object serialization
		protected Magnet(SerializationInfo info, StreamingContext context) 
		{
			// Fields are read under the same names GetObjectData writes. The parent element is
			// serialized along with the magnet, and the weight is restored rather than recomputed.
			m_location = (PointF)info.GetValue("m_location", typeof(System.Drawing.PointF));
			m_number = info.GetInt32("m_number");
			m_parent = (PatternElement)info.GetValue("m_parent", typeof(global::Priteza.Datamodel.Tiling.Patterns.PatternElement));
			m_weight = info.GetDouble("m_weight");
			return ;
		}
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("m_location",m_location);
			info.AddValue("m_number",m_number);
			info.AddValue("m_parent",m_parent);
			info.AddValue("m_weight",m_weight);
			return ;
		}
		#endregion
	}
}
