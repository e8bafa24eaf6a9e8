using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using System.Collections;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom3D
{
	/// <summary>
	/// This class represents a typed collections of LightPlane objects
	/// </summary>    
	[Serializable]
    public class LightPlaneCollection : System.Collections.CollectionBase
    {

        /// <summary>
        /// Returns LightPlane on specified position
        /// </summary>
        public LightPlane this[int index]
        {
            get
            {
                // The cast throws if a non-LightPlane was put in through the base list.
                return ((LightPlane)InnerList[index]);
            }
            set
            {
                InnerList[index] = value;
            }
        }

        /// <summary>
        /// Adds new LightPlane object to collection
        /// </summary>
        public int Add(LightPlane value)
        {
            return (InnerList.Add(value));
        }

        /// <summary>
        /// Adds new plane built from a point and a normal to Collection
        /// </summary>
        public int Add(Point3D p, Vector3D n)
        {
            return (InnerList.Add(new LightPlane(p, n)));
        }

        public void AddRange(LightPlaneCollection points)
        {
            // Copies only the references, so both collections share the same plane objects.
            InnerList.AddRange(points);
        }

        public void AddRange(LightPlane[] points)
        {
            InnerList.AddRange(points);
        }

        /// <summary>
        /// Checks for item existence in collection
        /// </summary>
        public bool Contains(LightPlane item)
        {
            // Uses the reference equality of LightPlane.
            return InnerList.Contains(item);
        }

        /// <summary>
        /// Inserts new LightPlane object into collection
        /// </summary>
        public void Insert(int index, LightPlane value)
        {
            InnerList.Insert(index, value);
        }

        /// <summary>
        /// Removes obj from collection
        /// </summary>
        public void Remove(LightPlane obj)
        {
            InnerList.Remove(obj);
        }

        public void CopyTo(Array array)
        {
            List.CopyTo(array, 0);
        }
    }
}
